/*
 * Maps each activity quest type to the screen where the player can complete it. Every sealed
 * subclass returns its own distinct ActivityType, and GoDoQuest performs the jump. Seven of them
 * go through the shared GoToMc: two use classic levels and five use challenge levels. The rest
 * share a screenshot, query the custom formula depot, open the fight or shop view, or show a tip.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Manager;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Share_mc.Protocol;
using UnityEngine;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Net;

/// <summary>
/// 活动任务的“前往”：ActivityManager 按 ActivityType 反射找到这些实现，点击未完成的活动任务时跳到完成它的界面
/// </summary>
public abstract class AbsActivityQuest : IActivityQuest
{
    public abstract ActivityType activityType { get; }

    public abstract void GoDoQuest(DtoActivityQuestInfo questInfo);

    /// <summary>
    /// 进入活动魔方的选关（经典为冰、挑战为火），与 ViewActivity.JumpToDare 相同
    /// </summary>
    protected void GoToMc(DtoActivityQuestInfo questInfo, PassLevelType levelType)
    {
        // Builds the level-select name from the activity's cube name plus a suffix. For a name
        // "m", Dare gives "m_fire_level_select" and any other level type gives
        // "m_ice_level_select".
        string mcName = RyAbsFrame.GetRyManager<ActivityManager>().GetActivityMcName(questInfo.ActivityID);
        string suffix = levelType == PassLevelType.Dare ? "_fire_level_select" : "_ice_level_select";
        // The loading view is requested before the level request is sent, so it is already shown
        // while the level loads.
        this.ExIssueEvent(RyEventCode.View_CreateLoading, null);
        var info = new McLevelDataInfo(mcName + suffix, levelType, -99, McLoadType.Normal);
        RyAbsFrame.GetRyManager<McSceneClickManager>().SendRequestMcLevel(info);
    }
}

public sealed class ActivityUnLockMcQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.UnLockMc; } }

    /// <summary>
    /// Uses classic levels, as does FinishMcAllClassicLevel.
    /// </summary>
    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        GoToMc(questInfo, PassLevelType.Classisc);
    }
}

public sealed class ActivityFinishMcAllClassicLevelQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.FinishMcAllClassicLevel; } }

    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        GoToMc(questInfo, PassLevelType.Classisc);
    }
}

public sealed class ActivityFinishMcAllDareLevelQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.FinishMcAllDareLevel; } }

    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        GoToMc(questInfo, PassLevelType.Dare);
    }
}

public sealed class ActivityWinDarePvPQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.WinDarePvP; } }

    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        GoToMc(questInfo, PassLevelType.Dare);
    }
}

public sealed class ActivityBreakNationalityRecordQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.BreakNationalityRecord; } }

    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        GoToMc(questInfo, PassLevelType.Dare);
    }
}

public sealed class ActivityBreakWorldRecordQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.BreakWorldRecord; } }

    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        GoToMc(questInfo, PassLevelType.Dare);
    }
}

public sealed class ActivityDareRankingMatchQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.DareRankingMatch; } }

    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        GoToMc(questInfo, PassLevelType.Dare);
    }
}

public sealed class ActivityShareMcQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.ShareMc; } }

    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        // 与每日分享任务相同：分享游戏截图
        var filePath = Application.persistentDataPath + "/ThirdShare/Img/";
        // A Chinese version picks 1_Chinese.jpg; any other version falls back to 1_English.jpg,
        // from the same ThirdShare/Img folder.
        RyIl8nVersion version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
        // ShareSdkUtil.Init runs on every call before Insatnce is used.
        ShareSdkUtil.Init();
        ShareSdkUtil.Insatnce.ExecuteShare(filePath + (version == RyIl8nVersion.Chinese ? "1_Chinese.jpg" : "1_English.jpg"));
    }
}

public sealed class ActivityCustomFormulaTranscribePassQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.CustomFormulaTranscribePass; } }

    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        // 打开活动魔方的公式库
        string mcName = RyAbsFrame.GetRyManager<ActivityManager>().GetActivityMcName(questInfo.ActivityID);
        // Asks the server for the formula list of the activity's cube, passing its name under the
        // key McName.
        RyAbsProtocol.Init(McLogicCode.CustomFormula_Query).AppendData("McName", mcName).SendProtocol(protocol =>
        {
            // Only a Common_Success reply opens the depot.
            protocol.ErrorCode.Swith(protocol).Case(RyErrorCode.Common_Success.Value, s =>
            {
                // The source is set to Main before the open event is raised, so it is already in
                // place when the event's handlers run.
                McCustomFormulaManager.Instance.DepotComeFrom = ViewCustomFormulaDepot.ComeFrom.Main;
                this.ExIssueEvent(EventCode.View_OpenCustomFormulaDepot, s.GetMessage<DtoCustomFormulaQuery>());
            }).Default(null);
        });
    }
}

public sealed class ActivityFightWinQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.FightWin; } }

    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        this.ExIssueEvent(EventCode.View_OpenFight);
    }
}

public sealed class ActivityFinishAllActivityQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.FinishAllActivityQuest; } }

    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        // 完成本活动的其余任务即完成，没有单独的去处
        this.CreateFloatTipView("完成本活动的其他任务即可领取");
    }
}

public sealed class ActivityFirstPayQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.FirstPay; } }

    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        // FirstPay and AddUpPay both open the shop on the Intellect currency.
        this.ExIssueEvent(EventCode.View_OpenShop, CurrencyType.Intellect);
    }
}

public sealed class ActivityAddUpPayQuest : AbsActivityQuest
{
    public override ActivityType activityType { get { return ActivityType.AddUpPay; } }

    public override void GoDoQuest(DtoActivityQuestInfo questInfo)
    {
        this.ExIssueEvent(EventCode.View_OpenShop, CurrencyType.Intellect);
    }
}
