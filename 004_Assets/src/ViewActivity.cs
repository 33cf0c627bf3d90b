/*
 * Builds and drives a two-tab screen that lists activities and notices, keeping the selected entry
 * of each and drawing its detail panel. The activity list is copied from ActivityManager and a
 * placeholder entry with ActivityID -1 is put at index 0, so the first title cell opens a
 * thumbnail overview of all activities. Choosing an activity cell, a thumbnail or an incoming
 * quest event sets CurrentActivity and goes through DrawActivityQuest, which picks one of three
 * layouts. Notices come from NoticeData and are drawn by DrawNoticeDetail. Two watched events keep
 * the red-point badge and the whole activity side current until CloseClean removes them.
 */
using UnityEngine;
using Velmelor.View;
using Velmelor.View.Ngui;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.Manager;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Net;
using Velmelor.Extend;
using Velmelor.Enum;
using Rycommon;
using Rycommon.BaseType;
using Rycommon.Event;
using Rycommon.BaseType.InheritEnum;
using System;
using System.Collections.Generic;
using System.Linq;
using DG.Tweening;
using static Com.Dorvilio.Model.McProtobufMessage;
using Share_mc.Protocol;
using Implement;
using Implement.View;

public class ViewActivity : RyViewBase
{

    #region field
    /// <summary>
    /// ThreadStatic gives each thread its own cached instance, so the lazy getter below creates one
    /// per thread that asks for it.
    /// </summary>
    [ThreadStatic]
    static ViewActivity _instance;

    ActivityManager activityManager = RyAbsFrame.GetRyManager<ActivityManager>();

    UILabel label_activity_title;
    UILabel label_time_region;
    UILabel label_activity_desc;
    UILabel label_notice_title;
    UILabel label_notice_desc;
    UILabel label_activity_red_point_num;

    UILabel label_notice_title_pw;
    UILabel label_notice_desc_pw;

    UISprite sprite_activity_red_point;

    UITexture texture_activity_mc;
    UITexture texture_notice;

    RyUEButton button_return;
    RyUEButton button_activity_quest_cell;
    RyUEButton button_notice_detail;
    RyUEButton button_ranking_billboard;
    RyUEButton button_ranking_go_play;

    UIScrollView scroll_view_activity;
    UIScrollView scroll_view_activity_quest;

    Rygrid rygrid_activity;
    Rygrid rygrid_notice;
    Rygrid rygrid_activity_quest;
    Rygrid rygrid_activity_thumbnail;
    Rygrid rygrid_ranking_match;

    UIWidget widget_no_activity;
    UIWidget widget_bottom;
    UIWidget widget_top;
    UIWidget widget_notice_detail;
    UIWidget widget_no_notice;
    UIWidget widget_notiec_pure_writing;
    UIWidget widget_notice_texture;
    UIWidget widget_all_activity;
    UIWidget widget_activity_detail;
    UIWidget widget_dare_ranking_match;

    UIToggle toggle_activity;
    UIToggle toggle_notice;

    /// <summary>
    /// Working copy of the manager's activities; once DrawFirstActivity has run with any activity,
    /// index 0 holds the placeholder with ActivityID -1, and title-grid child i is matched to entry
    /// i.
    /// </summary>
    List<DtoActivityInfo> ActivityList;

    /// <summary>
    /// The activity whose detail is shown; a value set before drawing makes DrawFirstActivity
    /// preselect that activity instead of index 0.
    /// </summary>
    public DtoActivityInfo CurrentActivity;

    /// <summary>
    /// Cell components of the notice grid in child order, so OnClickNoticeCell can match them to
    /// DataIndex.
    /// </summary>
    List<NoticeInViewActivityCell> NoticeCellList;

    /// <summary>
    /// Notice shown in the detail panel, read by the detail-link button.
    /// </summary>
    LocalNotice CurrentNotice;

    #endregion

    ViewActivity()
        : base("view_activity", false, RyViewType.Normal, ImplViewId.ViewActivity, ViewHasFixedType.Have)
    {

    }

    public static ViewActivity Instance
    {
        get
        {
            // Creates the view on first access and returns the same object afterwards.
            return _instance = _instance ?? new ViewActivity();
        }
    }

    #region 事件

    /// <summary>
    /// Takes a snapshot of the manager's activities and, when the view was opened with an event
    /// carrying a quest, remembers that quest's activity so it is chosen first; Find leaves
    /// CurrentActivity null if no activity has that ID.
    /// </summary>
    protected override void InitData()
    {
        ActivityList = new List<DtoActivityInfo>();
        ActivityList.AddRange(activityManager.ActivityList);
        var evt = Data as RyEventData;
        if (evt != null)
        {
            var quest = evt.Data as DtoActivityQuestInfo;
            if (quest != null)
            {
                CurrentActivity = ActivityList.Find(ac => ac.ActivityID == quest.ActivityID);
            }
        }
        
    }

    protected override void InitExternalUiElement()
    {

    }

    protected override void InitFixdeElement()
    {
        label_activity_title = GetElement<UILabel>("label_activity_title");
        label_time_region = GetElement<UILabel>("label_time_region");
        label_activity_desc = GetElement<UILabel>("label_activity_desc");
        label_notice_title = GetElement<UILabel>("label_notice_title");
        label_notice_desc = GetElement<UILabel>("label_notice_desc");

        label_notice_title_pw = GetElement<UILabel>("label_notice_title_pw");
        label_notice_desc_pw = GetElement<UILabel>("label_notice_desc_pw");

        label_activity_red_point_num = GetElement<UILabel>("label_activity_red_point_num");
        sprite_activity_red_point = GetElement<UISprite>("sprite_activity_red_point");
        texture_activity_mc = GetElement<UITexture>("texture_activity_mc");
        texture_notice = GetElement<UITexture>("texture_notice");
        button_return = GetElement<RyUEButton>("button_return");
        button_notice_detail = GetElement<RyUEButton>("button_notice_detail");

        button_ranking_billboard = GetElement<RyUEButton>("button_ranking_billboard");
        button_ranking_go_play = GetElement<RyUEButton>("button_ranking_go_play");

        scroll_view_activity = GetElement<UIScrollView>("scroll_view_activity");
        scroll_view_activity_quest = GetElement<UIScrollView>("scroll_view_activity_quest");
        rygrid_activity = GetElement<Rygrid>("rygrid_activity");
        rygrid_notice = GetElement<Rygrid>("rygrid_notice");
        rygrid_activity_quest = GetElement<Rygrid>("rygrid_activity_quest");
        rygrid_activity_thumbnail = GetElement<Rygrid>("rygrid_activity_thumbnail");
        rygrid_ranking_match = GetElement<Rygrid>("rygrid_ranking_match");

        widget_no_activity = GetElement<UIWidget>("widget_no_activity");
        widget_bottom = GetElement<UIWidget>("widget_bottom");
        widget_top = GetElement<UIWidget>("widget_top");
        widget_notice_detail = GetElement<UIWidget>("widget_notice_detail");
        widget_no_notice = GetElement<UIWidget>("widget_no_notice");
        widget_notiec_pure_writing = GetElement<UIWidget>("widget_notiec_pure_writing");
        widget_notice_texture = GetElement<UIWidget>("widget_notice_texture");
        widget_all_activity = GetElement<UIWidget>("widget_all_activity");
        widget_activity_detail = GetElement<UIWidget>("widget_activity_detail");
        widget_dare_ranking_match = GetElement<UIWidget>("widget_dare_ranking_match");

        toggle_activity = GetElement<UIToggle>("button_activity");
        toggle_notice = GetElement<UIToggle>("button_notice");
    }

    protected override void InitDynamicElement()
    {

    }

    protected override void RegisterFixedEvent()
    {
        button_return.OnClicked = OnClickReturn;
        button_notice_detail.OnClicked = OnClickNoticeDetail;
        button_ranking_billboard.OnClicked = OnClickDareRanikngMatchBillboard;
        button_ranking_go_play.OnClicked = OnClickGoPlay;

        // The all-quest update rebuilds the whole activity side, while the quest-data update only
        // refreshes the red-point badge.
        RyAbsFrame.StaticWatchEvent(EventCode.Data_ActivityAllQuestUpdate, OnActivityUpdate);
        RyAbsFrame.StaticWatchEvent(EventCode.Data_ActivityQuestDataUpdate, ActivityUpdate);

        AddAutoDestroyObject(rygrid_activity_quest);
        AddAutoDestroyObject(rygrid_activity);
    }

    protected override void RegisterDynamicEvent()
    {

    }

    protected override void RegisterExternalEvent()
    {

    }

    protected override void DrawFixedView()
    {
        SetRyLabelForIl8n("label_no_activity", "当前没有活动");
        SetRyLabelForIl8n("label_no_notice", "当前没有公告");
        SetRyLabelForIl8n("label_notice_detail", "查看详情");
        SetRyLabelForIl8n("label_notice", "公告");
        SetRyLabelForIl8n("label_activity", "活动");
        SetRyLabelForIl8n("label_ranking_go_play", "马上参与");
        SetRyLabelForIl8n("label_ranking_billboard", "排行榜");
        // With no notices, the detail panel is hidden and the empty-state widget shown; otherwise
        // the grid is built and the first notice is drawn as number 1 and highlighted.
        var listNotice = RyAbsFrame.GetRyData<NoticeData>().NoticeList;
        if (listNotice == null || listNotice.Count == 0)
        {
            widget_notice_detail.gameObject.SetActive(false);
            widget_no_notice.gameObject.SetActive(true);
        }
        else
        {
            widget_notice_detail.gameObject.SetActive(true);
            widget_no_notice.gameObject.SetActive(false);
            SetNoticeGrid();
            DrawNoticeDetail(listNotice[0], 1);
            rygrid_notice.GetEffectiveChildsList[0].GetComponent<NoticeInViewActivityCell>().OnChoose();
        }
        // Draws the activity side and the badge through the same path the update event uses, with
        // no event data.
        OnActivityUpdate(null);
    }
    /// <summary>
    /// Rebuilds ActivityList from the manager and redraws the title grid, choosing CurrentActivity
    /// if it is still present and the placeholder at index 0 otherwise.
    /// </summary>
    void DrawFirstActivity()
    {
        ActivityList = new List<DtoActivityInfo>();
        ActivityList.AddRange(activityManager.ActivityList);
        // Empty list: only the no-activity widget stays visible.
        if (ActivityList == null || ActivityList.Count == 0)
        {
            widget_no_activity.gameObject.SetActive(true);
            scroll_view_activity.gameObject.SetActive(false);
            widget_top.gameObject.SetActive(false);
            widget_bottom.gameObject.SetActive(false);
            widget_activity_detail.gameObject.SetActive(false);
            widget_all_activity.gameObject.SetActive(false);
        }
        else
        {
            // The placeholder goes in front, so with two real activities A and B the list becomes
            // [placeholder, A, B] and the title grid gets three cells.
            var fakeInfo = CreatFakeDtoNotice();
            ActivityList.Insert(0, fakeInfo);
            widget_no_activity.gameObject.SetActive(false);
            scroll_view_activity.gameObject.SetActive(true);
            widget_top.gameObject.SetActive(true);
            widget_bottom.gameObject.SetActive(true);
            widget_activity_detail.gameObject.SetActive(true);
            widget_all_activity.gameObject.SetActive(true);
            SetActivityTitleGrid();
            if (CurrentActivity == null)
            {
                DrawActivityQuest(ActivityList[0]);
                rygrid_activity.GetEffectiveChildsList[0].GetComponent<ActivityTitleCell>().OnChoose();
            }
            else
            {
                // If CurrentActivity is no longer in the list, FindIndex gives -1 and both the
                // drawing and the highlight fall back to index 0, the overview.
                var index = ActivityList.FindIndex(item => item.ActivityID == CurrentActivity.ActivityID);
                DrawActivityQuest((index == -1) ? ActivityList[0] : ActivityList[index]);
                rygrid_activity.GetEffectiveChildsList[index == -1 ? 0 : index].GetComponent<ActivityTitleCell>().OnChoose();
            }
        }
    }
    protected override void DrawDynamicView()
    {

    }

    /// <summary>
    /// Clearing CurrentActivity makes the next opening without a quest event start on the overview;
    /// the two watchers added in RegisterFixedEvent are removed here.
    /// </summary>
    protected override void CloseClean()
    {
        CurrentActivity = null;
        RyAbsFrame.ExRemoveEvent(EventCode.Data_ActivityAllQuestUpdate, OnActivityUpdate);
        RyAbsFrame.ExRemoveEvent(EventCode.Data_ActivityQuestDataUpdate, ActivityUpdate);
    }

    protected override void CloseCompleted()
    {
        RyAbsFrame.GetRyManager<McGuideManager>().TryStartGuide("ViewMain");
    }

    protected override void InitCompleted()
    {
        // An empty activity list makes the notice tab the starting tab; any activity makes the
        // activity tab start active.
        bool activity = ActivityList == null || ActivityList.Count == 0;

        toggle_notice.startsActive = activity;
        toggle_activity.startsActive = !activity;
    }
    #endregion

    #region 活动公告
    /// <summary>
    /// Builds the overview placeholder; -1 is the ID that DrawActivityQuest tests to show the
    /// thumbnail layout.
    /// </summary>
    DtoActivityInfo CreatFakeDtoNotice()
    {
        var info = new DtoActivityInfo();
        info.ActivityID = -1;
        return info;
    }
    void OnActivityUpdate(RyEventData eventData)
    {
        ActivityUpdate(null);
        DrawFirstActivity();
    }
    void ActivityUpdate(RyEventData eventData)
    {
        // The badge shows only for a non-zero count, and the label is written only when it is
        // visible.
        if (activityManager.RedPointNum == 0)
        {
            sprite_activity_red_point.gameObject.SetActive(false);
        }
        else
        {
            sprite_activity_red_point.gameObject.SetActive(true);
            label_activity_red_point_num.text = activityManager.RedPointNum.ToString();
        }
    }

    void OnClickReturn()
    {
        CloseAndReturn();
    }
    /// <summary>
    /// Fills the detail panel: picture from the activity's Mc name, the period as both dates parsed
    /// from text and written yyyy.MM.dd, and name and description resolved for the current language
    /// version.
    /// </summary>
    void DrawActivity(DtoActivityInfo info)
    {
        var mcName = activityManager.GetActivityMcName(info.ActivityID);
        texture_activity_mc.mainTexture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(mcName);
        label_time_region.text = McUsing.GetIl8N("活动时间：") + "\r\n" + DateTime.Parse(info.BeginTime).ToString("yyyy.MM.dd") + " — " + DateTime.Parse(info.EndTime).ToString("yyyy.MM.dd");
        var currentVersion = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
        label_activity_title.text = McUsing.TryGetContent(info.ActivityName, currentVersion);
        label_activity_desc.text = McUsing.GetIl8N("活动内容：") + "\r\n" + McUsing.TryGetContent(info.ActivityDeac, currentVersion);
    }
    /// <summary>
    /// Ignores a click on the activity already shown; otherwise highlights only the clicked cell by
    /// matching child index to DataIndex and redraws the detail.
    /// </summary>
    void OnClickActivityCell(GridItemBase itemBase)
    {
        var info = itemBase.data as DtoActivityInfo;
        if (info.ActivityID != CurrentActivity.ActivityID)
        {
            var childList = rygrid_activity.GetEffectiveChildsList;
            for (int i = 0; i < childList.Count; i++)
            {
                var cell = childList[i].GetComponent<ActivityTitleCell>();
                if (i == itemBase.DataIndex)
                {
                    cell.OnChoose();
                }
                else
                {
                    cell.OnNotChoose();
                }
            }
            DrawActivityQuest(info);
        }

    }

    /// <summary>
    /// Sets the current activity and chooses the layout: the placeholder shows the thumbnail grid,
    /// an activity whose only quest is a dare ranking match shows its award rules and the ranking
    /// buttons, and any other shows the quest list.
    /// </summary>
    void DrawActivityQuest(DtoActivityInfo info)
    {
        CurrentActivity = info;
        widget_bottom.gameObject.SetActive(true);
        // The ranking widget is hidden first and the bottom widget shown, so each call starts from
        // the same state before a branch changes them.
        widget_dare_ranking_match.gameObject.SetActive(false);
        if (info.ActivityID == -1)
        {
            widget_all_activity.gameObject.SetActive(true);
            widget_activity_detail.gameObject.SetActive(false);
            // Thumbnails come from the manager's local texture list; each cell gets a thumbnail
            // component initialised with the view root name.
            rygrid_activity_thumbnail.SetTemplate(activityManager.LocalActivityTextureList, "button_activity_thumbnail_cell", "button_activity_thumbnail_cell");
            rygrid_activity_thumbnail.OnItemClick = OnActivityThumbNailCellCLick;
            var childs = rygrid_activity_thumbnail.GetEffectiveChildsList;
            foreach (var item in childs.Select(son => son.gameObject.AddComponent<ActivityThumbnailCell>()))
            {
                item.Init(ViewRoot.name);
            }
        }
        else if (info.ActivityQuestList.Count == 1 && info.ActivityQuestList[0].ActivityQuestEnumNum == (int)ActivityType.DareRankingMatch) 
        {
            widget_all_activity.gameObject.SetActive(false);
            widget_activity_detail.gameObject.SetActive(true);
            widget_dare_ranking_match.gameObject.SetActive(true);
            widget_bottom.gameObject.SetActive(false);

            // The award rules are read from the quest's ExtraData JSON and each rule becomes one
            // ranking cell.
            var awardRuleList = info.ActivityQuestList[0].ExtraData.FromJson<RankingMatchAwardRuleList>();
            rygrid_ranking_match.SetTemplate(awardRuleList.AwardRuleList, "button_ranking_match_cell", "button_ranking_match_cell");
            var childs = rygrid_ranking_match.GetEffectiveChildsList;
            foreach (var item in childs.Select(son => son.gameObject.AddComponent<RankingMatchInActivityCell>()))
            {
                item.Init(ViewRoot.name);
            }
            DrawActivity(info);
        }
        else
        {
            widget_all_activity.gameObject.SetActive(false);
            widget_activity_detail.gameObject.SetActive(true);
            SetActivityQuestCell(info.ActivityQuestList);
            DrawActivity(info);
        }

    }

    /// <summary>
    /// Maps a thumbnail back to its activity by ID; because ActivityList includes the placeholder
    /// at 0, the list index is also the index of the matching title cell to highlight.
    /// </summary>
    void OnActivityThumbNailCellCLick(GridItemBase itemBase)
    {
        var data = itemBase.data as LocalActivityTexture;
        var info = ActivityList.Find(ac => ac.ActivityID == data.activityID);
        var index = ActivityList.IndexOf(info);
        var childList = rygrid_activity.GetEffectiveChildsList;
        for (int i = 0; i < childList.Count; i++)
        {
            var cell = childList[i].GetComponent<ActivityTitleCell>();
            if (i == index)
            {
                cell.OnChoose();
            }
            else
            {
                cell.OnNotChoose();
            }
        }
        DrawActivityQuest(info);
    }

    /// <summary>
    /// Fills the title grid from ActivityList, placeholder included, and adds a title-cell
    /// component to each child; OnChoose and OnNotChoose elsewhere act on these components.
    /// </summary>
    void SetActivityTitleGrid()
    {
        rygrid_activity.SetTemplate(ActivityList, "button_activity_cell", "button_activity_cell");
        rygrid_activity.OnItemClick = OnClickActivityCell;
        var childs = rygrid_activity.GetEffectiveChildsList;
        foreach (var item in childs.Select(son => son.gameObject.AddComponent<ActivityTitleCell>()))
        {
            item.Init(ViewRoot.name);
        }
    }

    void SetActivityQuestCell(List<DtoActivityQuestInfo> questList)
    {
        // Works on a copy so removing and reordering never change the activity's own quest list.
        questList = new List<DtoActivityQuestInfo>(questList);
        // Of several cumulative-pay quests only the first is kept; with three such quests A, B and
        // C, B and C are removed and A stays in place.
        if (questList.Count(quest => quest.ActivityQuestEnumNum == (int)ActivityType.AddUpPay) > 1)
        {
            var item = questList.First(quest => quest.ActivityQuestEnumNum == (int)ActivityType.AddUpPay);
            questList.RemoveAll(quest => quest.ActivityQuestEnumNum == (int)ActivityType.AddUpPay && quest != item);
        }
        SortList(ref questList);
        rygrid_activity_quest.SetTemplate(questList, "button_activity_quest_cell", "button_activity_quest_cell");
        var childs = rygrid_activity_quest.GetEffectiveChildsList;
        foreach (var item in childs.Select(son => son.gameObject.AddComponent<ActivityQuestCell>()))
        {
            item.Init(ViewRoot.name);
        }
        // Resets the quest scroll view after the grid is refilled.
        McUsing.ResetPos(scroll_view_activity_quest);
    }

    /// <summary>
    /// 排序逻辑
    /// 头： 可领取奖励的
    /// 中： 未完成活动
    /// 尾： 已完成活动
    /// 等于10的永远保持在末尾
    /// </summary>
    void SortList(ref List<DtoActivityQuestInfo> list)
    {
        // Splits into three buckets and refills the list in order, keeping each bucket's original
        // order: statuses [NotFinish, Finish, GotAward, Finish] become [Finish, Finish, NotFinish,
        // GotAward].
        var headlist = new List<DtoActivityQuestInfo>();
        var midlist = new List<DtoActivityQuestInfo>();
        var taillist = new List<DtoActivityQuestInfo>();
        list.ForEach(item =>
        {
            // A finish-all quest goes to the tail whatever its status, so it follows every
            // claimable and unfinished quest.
            if (item.ActivityQuestEnumNum != (int)ActivityType.FinishAllActivityQuest)
            {
                if (item.Status == QuestStatus.Finish)
                {
                    headlist.Add(item);
                }
                else if (item.Status == QuestStatus.NotFinish)
                {
                    midlist.Add(item);
                }
                else if (item.Status == QuestStatus.GotAward)
                {
                    taillist.Add(item);
                }
            }
            else
            {
                taillist.Add(item);
            }
        });
        // Only quests placed in a bucket are written back, so a status other than the three tested
        // here leaves that quest out of the list.
        list.Clear();
        list.AddRange(headlist);
        list.AddRange(midlist);
        list.AddRange(taillist);
    }
    #endregion

    #region 公告
    void OnClickNoticeDetail()
    {
        Application.OpenURL(CurrentNotice.notice.DetailUrl);
    }


    //点击排行榜
    void OnClickDareRanikngMatchBillboard()
    {
        // Asks the server for the ranking of the shown activity; on success with entries, the
        // activity ID is saved under a fixed key before the billboard event is sent with the
        // entries, an empty result shows a tip, and any other error code leaves the screen as it
        // is.
        RyAbsProtocol.Init(McLogicCode.Activity_GetDareRankMatcingRanking).AppendData("activityID", CurrentActivity.ActivityID).SendProtocol(p =>
        {
            if (p.ErrorCode == RyErrorCode.Common_Success.Value)
            {
                var data = p.GetMessage<List<Dto_DareRankMatchBillboard>>();
                if (data != null && data.Count > 0)
                {
                    RyAbsFrame.GetRyData<ExtraData>().SaveData("DareRankingMatchActivityID", CurrentActivity.ActivityID, true);
                    this.ExIssueEvent(EventCode.View_OpenDareRankingMatchBillboard, data);

                }
                else
                {
                    this.CreateFloatTipView("没有数据");
                }

            }
        });

    }

    /// <summary>
    /// 点击排行榜马上参与
    /// </summary>
    public void OnClickGoPlay()
    {
        // If the player already owns the activity's Mc, the jump happens at once; otherwise the
        // matching item is found by Mc name and clicked in the bag with JumpToDare as the
        // callback.
        bool electAD = RyAbsFrame.GetRyData<StaticItemData>().OwnMcList.Any(own => own.Content.Equals(CurrentActivity.McName));
        if (electAD)
        {
            JumpToDare();
        }
        else
        {
            var itemId = RyAbsFrame.GetRyData<StaticItemData>().McList.Find(ld => ld.Mc.Equals(CurrentActivity.McName)).ID;
            RyAbsFrame.GetRyManager<ItemManager>().ItemDic[itemId].ClickInBag(JumpToDare, null, null, null, null);
        }

    }

    /// <summary>
    /// Shows loading, records this view as the origin under the key ComeFrom, and requests the
    /// activity Mc's level-select scene with the dare pass type.
    /// </summary>
    void JumpToDare()
    {
        this.ExIssueEvent(RyEventCode.View_CreateLoading, null);
        RyAbsFrame.GetRyData<ExtraData>().SaveData("ComeFrom", ImplViewId.ViewActivity.Literals, true);
        var info = new McLevelDataInfo(CurrentActivity.McName + "_fire_level_select", PassLevelType.Dare, -99, McLoadType.Normal);
        RyAbsFrame.GetRyManager<Manager.McSceneClickManager>().SendRequestMcLevel(info);
    }

    /// <summary>
    /// The highlight changes only when a different notice is clicked, but the detail is redrawn on
    /// every click, numbered from one (DataIndex 0 shows as notice 1).
    /// </summary>
    void OnClickNoticeCell(GridItemBase itemBase)
    {
        var data = itemBase.data as LocalNotice;
        if (data.notice.NoticeID != CurrentNotice.notice.NoticeID)
        {
            for (int i = 0; i < NoticeCellList.Count; i++)
            {
                if (i == itemBase.DataIndex)
                {
                    NoticeCellList[i].OnChoose();
                }
                else
                {
                    NoticeCellList[i].OnNotChoose();
                }
            }
        }
        DrawNoticeDetail(data, itemBase.DataIndex + 1);

    }

    void DrawNoticeDetail(LocalNotice notice, int index)
    {
        CurrentNotice = notice;
        // The literal text NULL counts as no link, the same as an empty value, and hides the
        // detail button.
        button_notice_detail.gameObject.SetActive(!notice.notice.DetailUrl.IsNullOrEmpty() && !notice.notice.DetailUrl.Equals("NULL"));

        // An empty title falls back to a numbered text built from the one-based index; otherwise
        // the title is read as localised JSON.
        label_notice_title.text = notice.notice.Title.IsNullOrEmpty() ?
               McUsing.GetIl8N("公告{0}", index + "") :
               McUsing.TryGetIl8nContentFromJson(notice.notice.Title);
        // A texture name of NULL chooses the text-only layout; any other name chooses the picture
        // layout, and the detail button is moved to fit each one.
        if (notice.notice.TextureName.Equals("NULL"))
        {
            widget_notiec_pure_writing.gameObject.SetActive(true);
            widget_notice_texture.gameObject.SetActive(false);
            button_notice_detail.transform.localPosition = new Vector3(143, -229, 0);
            label_notice_title_pw.text = McUsing.TryGetIl8nContentFromJson(notice.notice.Title);
            label_notice_desc_pw.text = McUsing.TryGetIl8nContentFromJson(notice.notice.Desc);
        }
        else
        {
            widget_notice_texture.gameObject.SetActive(true);
            widget_notiec_pure_writing.gameObject.SetActive(false);
            texture_notice.mainTexture = notice.GetTexture();
            button_notice_detail.transform.localPosition = new Vector3(143, -35, 0);
            // In the picture layout an empty description hides its label instead of showing blank
            // text.
            if (notice.notice.Desc.IsNullOrEmpty())
            {
                label_notice_desc.gameObject.SetActive(false);
            }
            else
            {
                label_notice_desc.gameObject.SetActive(true);
                label_notice_desc.text = McUsing.TryGetIl8nContentFromJson(notice.notice.Desc);
            }
        }
    }

    /// <summary>
    /// Builds the notice grid from NoticeData and records each cell component in child order, so
    /// NoticeCellList[i] and DataIndex i match.
    /// </summary>
    void SetNoticeGrid()
    {
        NoticeCellList = new List<NoticeInViewActivityCell>();
        List<LocalNotice> list = RyAbsFrame.GetRyData<NoticeData>().NoticeList;
        rygrid_notice.SetTemplate(list, "button_notice_cell", "button_notice_cell");
        rygrid_notice.OnItemClick = OnClickNoticeCell;
        var childs = rygrid_notice.GetEffectiveChildsList;
        foreach (var item in childs.Select(son => son.gameObject.AddComponent<NoticeInViewActivityCell>()))
        {
            NoticeCellList.Add(item);
            item.Init(ViewRoot.name);
        }
    }
    #endregion
    /// <summary>
    /// Reselects the activity of the quest carried by the event and redraws the whole activity side
    /// so the selection lands on it; an event without a quest is ignored.
    /// </summary>
    public void OnRequestUpdateView(RyEventData eventData)
    {
        var info = eventData.Data as DtoActivityQuestInfo;
        if (info == null) return;
        CurrentActivity = ActivityList.Find(ac => ac.ActivityID == info.ActivityID);
        OnActivityUpdate(eventData);
    }
}
