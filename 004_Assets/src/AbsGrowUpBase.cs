/*
 * Base for grow-up quests wrapping one DtoMcGrowUpInfo, which Init and ResetData replace and which
 * the Id, Progess, Status and Data getters read directly.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Net;

/// <summary>
/// 成长任务基类
/// </summary>
public abstract class AbsGrowUpBase
{
    public DtoMcGrowUpInfo dtoQuestInfo;
    public int Id
    {
        get { return dtoQuestInfo.Id; }
    }

    public abstract QuestTargetType questTargetType { get; }

    public virtual int Progess
    {
        get
        {
            return dtoQuestInfo.Progess;
        }
    }

    public QuestStatus Status
    {
        get
        {
            return dtoQuestInfo.Status;
        }
    }

    public abstract QuestType questType { get; }

    public void Init(QuestType questType, QuestTargetType taragetType, object data)
    {
        // The as-cast leaves the field null for any other data type, so later getters throw; the
        // type arguments are not stored.
        dtoQuestInfo = data as DtoMcGrowUpInfo;
    }

    public abstract void OnClickJump();

    public abstract bool CheckProgess();

    public abstract void AopHandle(RyAbsProtocol protocol);

    public abstract void OnFinish();

    public void ResetData(object data)
    {
        dtoQuestInfo = data as DtoMcGrowUpInfo;
    }

    public object Data
    {
        get { return dtoQuestInfo; }
    }
}
