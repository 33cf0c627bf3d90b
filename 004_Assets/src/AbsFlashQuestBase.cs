/*
 * Base for flash-style quests wrapping one DtoQuestInfo, which Init or ResetData store; subclasses
 * give the quest type, target type, progress check and hooks.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Extend;
using Velmelor.Net;
public abstract class AbsFlashQuestBase
{
    public DtoQuestInfo questInfo;
    public int Id
    {
        get { return questInfo.Id; }
    }

    public abstract QuestTargetType questTargetType { get; }

    public virtual int Progess
    {
        get
        {
            // Progress is binary here: 0 while NotFinish and 1 for any other status, unless a
            // subclass overrides it.
            return questInfo.Status == QuestStatus.NotFinish ? 0 : 1;
        }
    }

    public QuestStatus Status
    {
        get { return questInfo.Status; }
    }

    public abstract QuestType questType { get; }

    public void Init(QuestType questType, QuestTargetType targetType, object data)
    {
        questInfo = data as DtoQuestInfo;
    }

    public abstract void OnClickJump();

    public abstract bool CheckProgess();

    public abstract void AopHandle(RyAbsProtocol protocol);

    public abstract void OnFinish();

    public void ResetData(object data)
    {
        questInfo = data as DtoQuestInfo;
    }

    protected void SendChange()
    {
        // Events go out only when the subclass reports QuestType.Flash; for any other type
        // SendChange does nothing.
        if (questType == QuestType.Flash)
        {
            this.ExIssueEvent(EventCode.Quest_FlashUpdate, questInfo);
            this.ExIssueEvent(EventCode.Quest_FlashDoneOne, questInfo);
        }
    }

    public object Data
    {
        get { return questInfo; }
    }
}
