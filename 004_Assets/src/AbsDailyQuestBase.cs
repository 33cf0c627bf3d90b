/*
 * Base for daily quests holding one DtoDailyQuest, which Init or ResetData set and every getter
 * reads. Subclasses supply the target type and hooks, and call DoneOne when a matching action
 * succeeds.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Extend;
using Velmelor.Net;

public abstract class AbsDailyQuestBase
{
    public QuestType questType
    {
        get { return QuestType.Daily; }
    }

    protected DtoDailyQuest dtoDailyQuest;
    public int QuestID
    {
        get { return dtoDailyQuest.Id; }
    }

    public abstract QuestTargetType questTargetType { get; }

    public int Progess
    {
        get
        {
            return dtoDailyQuest.ProgessNum;
        }
    }

    public int Id
    {
        get { return dtoDailyQuest.Id; }
    }

    public QuestStatus Status
    {
        get
        {
            return dtoDailyQuest.Status;
        }
    }

    public void Init(QuestType questType, QuestTargetType targetType, object data)
    {
        // The as-cast leaves the field null for any object that is not a DtoDailyQuest, after
        // which every getter throws; the quest and target type arguments are not stored.
        dtoDailyQuest = data as DtoDailyQuest;
    }

    public virtual bool CheckProgess()
    {
        // The quest is done once progress reaches the target: ProgessNum 5 with TargetNum 5 gives
        // true, and 4 gives false.
        return dtoDailyQuest.ProgessNum >= dtoDailyQuest.TargetNum;
    }

    public abstract void OnClickJump();

    public abstract void AopHandle(RyAbsProtocol protocol);

    public abstract void OnFinish();

    public object Data
    {
        get { return dtoDailyQuest; }
    }

    public void ResetData(object data)
    {
        dtoDailyQuest = data as DtoDailyQuest;
    }

    protected void DoneOne()
    {
        // Only a quest still NotFinish advances, so a finished record is never counted again.
        if (dtoDailyQuest.Status != QuestStatus.NotFinish)
        {
            return;
        }
        McUsing.AddOne(dtoDailyQuest);
        // The update event is raised before the done-one event, and both carry the same record.
        this.ExIssueEvent(EventCode.Quest_DailyDataUpdate, dtoDailyQuest);
        this.ExIssueEvent(EventCode.Quest_DailyDoneOne, dtoDailyQuest);
    }
}
