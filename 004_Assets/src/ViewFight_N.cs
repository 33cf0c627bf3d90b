/*
 * Drives a fight screen with three tabs (incoming requests, requests the player sent, and history)
 * and a sliding friend panel from which the player starts a new challenge. InitData loads the
 * sorted Mc entries, the friend list and the two request lists from FightManager. InitFixdeElement
 * caches every widget by name, and the later hooks and draw methods depend on those cached fields.
 * Challenge selection lives in two indices, where -1 means nothing is selected; once a friend and
 * then an Mc cell are both chosen, the pair goes to FightManager. View_FightUpdate events redraw
 * the request lists and their count badges, and View_FightChangeTab events switch the visible tab.
 */
using Rycommon.BaseType.InheritEnum;
using Rycommon;
using Rycommon.Debug;
using Rycommon.Event;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Manager;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Implement;
using Implement.Data;
using Implement.Manager;
using Implement.Mc.AbsBaseClass;
using Implement.View;
using Share_mc.Protocol;
using UnityEngine;
using Implement.View.ViewCell;

/// <summary>
/// 窗口的类型为Normal模式,该窗口不隐藏分辨率适配
/// </summary>

public class ViewFight_N : RyViewBase {

    #region

    /// <summary>
    /// Because the field is ThreadStatic, each thread that reads Instance gets its own lazily
    /// created view object.
    /// </summary>
    [ThreadStatic] private static ViewFight_N _instance;

    public static ViewFight_N Instance {

        get { return _instance ?? (_instance = new ViewFight_N()); }

    }

    /// <summary>
    /// The constructor is private, so the view can only be obtained through Instance; "view_fight"
    /// is the name passed to the base view.
    /// </summary>
    private ViewFight_N() : base("view_fight", false, RyViewType.Normal, ImplViewId.ViewFight, ViewHasFixedType.Have, false, false, false, null) { }

    #endregion


    #region 本地变量


    /// <summary>
    /// Holds one cell component per friend grid child, in the same order as allDtoFriends, so a
    /// grid DataIndex can index it directly in OnClickFriendCell.
    /// </summary>
    private List<FriendInFightCell> friendInFightCellList = new List<FriendInFightCell>();

    /// <summary>
    /// Incoming requests, reloaded from FightManager in InitData and again on every ViewUpdate.
    /// </summary>
    private List<DtoFightRecord> AllAcceptList = new List<DtoFightRecord>();

    /// <summary>
    /// Requests the player sent, reloaded together with AllAcceptList.
    /// </summary>
    private List<DtoFightRecord> AllSponsorList = new List<DtoFightRecord>();

    /// <summary>
    /// Filled and sorted by OrderIndex in InitData; the index of an entry must match the matching
    /// cell in mcInFightCellList and the grid's DataIndex.
    /// </summary>
    private List<McCellData> McList = new List<McCellData>();

    /// <summary>
    /// One cell component per Mc grid child, index-aligned with McList, and rebuilt by SetMcGrid.
    /// </summary>
    private List<McInFightCell> mcInFightCellList = new List<McInFightCell>();

    private FightManager fightManager = Ry.GetRyManager<FightManager>();

    #region

    /// <summary>
    /// A value of -1 means no friend is selected; otherwise it indexes allDtoFriends and
    /// friendInFightCellList.
    /// </summary>
    private int CurrentSelectFriendIndex = -1;
    /// <summary>
    /// A value of -1 means no Mc cell is selected; it is reset to -1 right after a challenge is
    /// handed to FightManager.
    /// </summary>
    private int CurrentSelectMcIndex = -1;

    #endregion

    #endregion

    #region 对象缓存

    #region UILabel

    private UILabel label_fight_accept_chn;
    private UILabel label_fight_accept_eng;
    private UILabel label_fight_sponsor_chn;
    private UILabel label_fight_sponsor_eng;
    private UILabel label_fight_histroy_chn;
    private UILabel label_fight_histroy_eng;
    private UILabel label_fight_title;
    private UILabel label_fight_sponsor_num;
    private UILabel label_fight_accept_num;

    #endregion

    #region UITexture

    private UITexture texture_fight_friend_title_background;

    #endregion

    #region UIRyUEButton

    private RyUEButton button_return;
    private RyUEButton button_fight_accept;
    private RyUEButton button_fight_sponsor;
    private RyUEButton button_fight_histroy;
    private RyUEButton button_friend_title;

    #endregion

    #region UIScrollView

    private UIScrollView scroll_view_fight_sponsor;
    private UIScrollView scroll_view_friend;
    private UIScrollView scroll_view_fight_histroy;
    private UIScrollView scroll_view_fight_accepter;

    #endregion

    #region Rygrid

    private Rygrid rygrid_fight_sponsor;
    private Rygrid rygrid_fight_accepter;
    private Rygrid rygrid_fight_histroy;
    private Rygrid rygrid_friend;
    private Rygrid rygrid_mc;

    #endregion

    #region UIWidget

    private UIWidget widget_no_friend;
    private UIWidget widget_no_fight_sponsor;
    private UIWidget widget_no_fight_accepter;
    private UIWidget widget_no_fight_histroy;
    private UIWidget widget_mc;
    private UIWidget widget_sponsor_red_point;
    private UIWidget widget_accept_red_point;

    #endregion


    private UIToggle toggleAccept;

    private UIToggle toggleSponsor;

    private UIToggle toggleHistroy;

    private UISprite sprite_go_tip_left;

    private UISprite sprite_go_tip_right;

    #endregion

    #region 回调函数

    private List<DtoFriend> allDtoFriends;

    #endregion

    #region ui坐标

    /// <summary>
    /// Local position read from the widget_top_friend_pos marker; it is the target of the upward
    /// slide tween and the reference InitIsTop compares against.
    /// </summary>
    private Vector3 topVector3;

    /// <summary>
    /// Local position read from the widget_bot_friend_pos marker; it is the target of the downward
    /// slide tween.
    /// </summary>
    private Vector3 botVector3;

    /// <summary>
    /// An Euler rotation of zero leaves the arrow sprites unrotated.
    /// </summary>
    private readonly Vector3 ARROW_GO_UP = new Vector3(0, 0, 0);

    /// <summary>
    /// Rotating 180 degrees around Z turns the arrow sprites upside down compared with ARROW_GO_UP.
    /// </summary>
    private readonly Vector3 ARROW_GO_DOWN = new Vector3(0, 0, 180);

    #endregion

    #region Move

    /// <summary>
    /// Set in a slide tween's OnPlay and cleared in its OnComplete; while it is true, title and
    /// friend-cell clicks are ignored so that tweens do not overlap.
    /// </summary>
    private bool isMoving;

    /// <summary>
    /// True when the friend panel rests at topVector3; it decides which tween the title button
    /// restarts.
    /// </summary>
    private bool isTop;


    /// <summary>
    /// Holds the two reusable slide tweens built in InitAnim.
    /// </summary>
    private AnimAndPos Anim;

    /// <summary>
    /// Duration in seconds shared by the panel slide and the arrow rotation, so both finish
    /// together.
    /// </summary>
    private const float AnimTime = 0.8F;

    #endregion

    #region 逻辑

    /// <summary>
    /// Rebuilds McList from scratch on every call, so calling it again does not duplicate entries.
    /// </summary>
    protected override void InitData() {
        McList.Clear();
        // Maps asset name to OrderIndex for the sort; Dictionary.Add throws if two details share a
        // McAssestName.
        Dictionary<string, int> dic = new Dictionary<string, int>();
        Ry.GetRyData<McDetailData>().AllMcDetails.ForEach(detail => {
            McList.Add(new McCellData(detail.McAssestName, detail.NameCHN));
            dic.Add(detail.McAssestName, detail.OrderIndex);
        });
        // Sorts ascending by OrderIndex; for example, details A with order 2 and B with order 1
        // end up as B, A. List.Sort is not stable, so entries with equal OrderIndex may come out
        // in any order.
        McList.Sort((a, b) => dic[a.McName].CompareTo(dic[b.McName]));
        allDtoFriends = Ry.GetRyData<AbsFriendData>().FriendsData;
        AllAcceptList = fightManager.GetAcceptList();
        AllSponsorList = fightManager.GetSponsorList();
    }

    protected override void InitExternalUiElement() { }

    //初始化静态ui元素,给予ui元素初始数据
    protected override void InitFixdeElement() {
        // Each string must match an element name in the view prefab, because every later hook uses
        // these fields without checks.
        label_fight_title = GetElement<UILabel>("label_fight_title");
        label_fight_accept_chn = GetElement<UILabel>("label_fight_accept_chn");
        label_fight_histroy_chn = GetElement<UILabel>("label_fight_histroy_chn");
        label_fight_sponsor_chn = GetElement<UILabel>("label_fight_sponsor_chn");

        label_fight_accept_eng = GetElement<UILabel>("label_fight_accept_eng");
        label_fight_histroy_eng = GetElement<UILabel>("label_fight_histroy_eng");
        label_fight_sponsor_eng = GetElement<UILabel>("label_fight_sponsor_eng");

        label_fight_sponsor_num = GetElement<UILabel>("label_fight_sponsor_num");
        label_fight_accept_num = GetElement<UILabel>("label_fight_accept_num");
        texture_fight_friend_title_background = GetElement<UITexture>("texture_fight_friend_title_background");
        button_return = GetElement<RyUEButton>("button_return");
        button_fight_accept = GetElement<RyUEButton>("button_fight_accept");
        button_fight_sponsor = GetElement<RyUEButton>("button_fight_sponsor");
        button_fight_histroy = GetElement<RyUEButton>("button_fight_histroy");
        button_friend_title = GetElement<RyUEButton>("button_friend_title");
        scroll_view_fight_sponsor = GetElement<UIScrollView>("scroll_view_fight_sponsor");
        scroll_view_friend = GetElement<UIScrollView>("scroll_view_friend");
        scroll_view_fight_histroy = GetElement<UIScrollView>("scroll_view_fight_histroy");
        scroll_view_fight_accepter = GetElement<UIScrollView>("scroll_view_fight_accepter");
        rygrid_fight_sponsor = GetElement<Rygrid>("rygrid_fight_sponsor");
        rygrid_friend = GetElement<Rygrid>("rygrid_friend");
        rygrid_mc = GetElement<Rygrid>("rygrid_mc");
        rygrid_fight_accepter = GetElement<Rygrid>("rygrid_fight_accepter");
        rygrid_fight_histroy = GetElement<Rygrid>("rygrid_fight_histroy");
        widget_no_friend = GetElement<UIWidget>("widget_no_friend");
        widget_mc = GetElement<UIWidget>("widget_mc");
        widget_no_fight_sponsor = GetElement<UIWidget>("widget_no_fight_sponsor");
        widget_no_fight_accepter = GetElement<UIWidget>("widget_no_fight_accepter");
        widget_no_fight_histroy = GetElement<UIWidget>("widget_no_fight_histroy");
        widget_sponsor_red_point = GetElement<UIWidget>("widget_sponsor_red_point");
        widget_accept_red_point = GetElement<UIWidget>("widget_accept_red_point");
        // The two marker widgets only supply positions; they must be read before InitAnim and
        // InitIsTop run.
        topVector3 = GetElement<UIWidget>("widget_top_friend_pos").transform.localPosition;
        botVector3 = GetElement<UIWidget>("widget_bot_friend_pos").transform.localPosition;
        // The tab toggles come from the same objects as the tab buttons, so ChangeTab can set
        // their state directly.
        toggleAccept = GetElement<UIToggle>("button_fight_accept");
        toggleSponsor = GetElement<UIToggle>("button_fight_sponsor");
        toggleHistroy = GetElement<UIToggle>("button_fight_histroy");
        sprite_go_tip_left = GetElement<UISprite>("sprite_go_tip_left");
        sprite_go_tip_right = GetElement<UISprite>("sprite_go_tip_right");
    }

    //初始化动态UI元素
    protected override void InitDynamicElement() {
        // Depends on topVector3, botVector3 and the title background texture, which
        // InitFixdeElement caches first.
        InitAnim();
    }

    //初始化普通UI事件
    protected override void RegisterFixedEvent() {
        // Handlers are assigned with = rather than +=, so each button keeps exactly one click
        // handler.
        button_friend_title.OnClicked = OnClickFriendTitle;
        button_fight_accept.OnClicked = OnClickAccepter;
        button_fight_sponsor.OnClicked = OnClickSponsor;
        button_fight_histroy.OnClicked = OnClickHistroy;
        button_return.OnClicked = OnClickReturn;
        // The title starts on the incoming-requests text, which matches the default tab in
        // ChangeTab.
        label_fight_title.text = McUsing.GetIl8N("对战申请");
        this.SetRyLabelForIl8n("label_no_friends", "目前没有好友");
        this.SetRyLabelForIl8n("label_no_fight_sponsor", "你没有发起任何对战");
        this.SetRyLabelForIl8n("label_no_fight_accepter", "没有人向您发起对战");
        this.SetRyLabelForIl8n("label_no_fight_histroy", "没有对战历史记录");
        this.SetRyLabelForIl8n("label_friend_title", "好友");
        // These two subscriptions are removed in CloseClean; without that, a closed view would
        // keep receiving tab and update events.
        Ry.StaticWatchEvent(EventCode.View_FightChangeTab, OnChangeTab);
        Ry.StaticWatchEvent(EventCode.View_FightUpdate, ViewUpdate);

        //自动销毁
        AddAutoDestroyObject(rygrid_fight_accepter);
        AddAutoDestroyObject(rygrid_fight_histroy);
        AddAutoDestroyObject(rygrid_fight_sponsor);
        AddAutoDestroyObject(rygrid_friend);
        // Must run after InitFixdeElement, because it reads the cached texture and topVector3.
        InitIsTop();
    }

    //初始化动态UI事件
    protected override void RegisterDynamicEvent() { }

    //外部事件回调。eventCode表示游戏逻辑定义的事件代码。
    protected override void RegisterExternalEvent() { }

    //绘制静态ui
    protected override void DrawFixedView() {
        // Builds the Mc grid first, so mcInFightCellList is filled before any friend or Mc click
        // can index it.
        SetMcGrid();
        DrawFriendWidget();
        DrawSponsorWidget();
        DrawAccepterWidget();
        DrawHistroyWidget();
        // Shows the Chinese tab labels only for the Chinese version; every other version gets the
        // English labels.
        RyIl8nVersion version = Ry.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
        if (version == RyIl8nVersion.Chinese) {
            SetLabelChnOrEng(true);
        }
        else {
            SetLabelChnOrEng(false);
        }
    }

    //绘制动态UI
    protected override void DrawDynamicView() { }

    //窗口关闭清理操作
    protected override void CloseClean() {
        // Pairs with the two watches made in RegisterFixedEvent.
        Ry.ExRemoveEvent(EventCode.View_FightUpdate, ViewUpdate);
        Ry.ExRemoveEvent(EventCode.View_FightChangeTab, OnChangeTab);
    }

    //窗口加载完成
    protected override void InitCompleted() {
        // Starts the battle track once loading is done; OnClickReturn switches back to the main
        // track.
        this.ExIssueEvent(RyEventCode.Music_Play, "music_battle");
    }

    #endregion

    #region

    #region 动画所需

    /// <summary>
    /// 设置显示方向
    /// </summary>
    /// <param name="v3"></param>
    /// <param name="isAnim"></param>
    private void SetArrowDirection(Vector3 v3, bool isAnim = false) {
        // When animated, DOTween rotates both arrows over AnimTime so they turn together with the
        // panel slide; otherwise the rotation is set at once.
        if (isAnim) {
            sprite_go_tip_left.transform.DOLocalRotate(v3, AnimTime).Play();
            sprite_go_tip_right.transform.DOLocalRotate(v3, AnimTime).Play();
        }
        else {
            sprite_go_tip_left.transform.localRotation = Quaternion.Euler(v3);
            sprite_go_tip_right.transform.localRotation = Quaternion.Euler(v3);
        }
    }

    /// <summary>
    /// 初始化本地坐标的位置
    /// </summary>
    private void InitIsTop() {
        // Works out the panel's starting side by comparing its current local position with
        // topVector3 within a 0.1 tolerance, then points the arrows to match without animating.
        Vector3 currentPostion = texture_fight_friend_title_background.transform.localPosition;
        isTop = McUsing.Vector3Equal(currentPostion, topVector3, 0.1f);
        SetArrowDirection(isTop ? ARROW_GO_DOWN : ARROW_GO_UP);
    }


    /// <summary>
    /// 设置中英文
    /// </summary>
    /// <param name="isCHN"></param>
    private void SetLabelChnOrEng(bool isCHN) {
        // Exactly one language set of the three tab labels stays active: the Chinese ones when
        // isCHN is true, the English ones otherwise.
        label_fight_accept_chn.gameObject.SetActive(isCHN);
        label_fight_histroy_chn.gameObject.SetActive(isCHN);
        label_fight_sponsor_chn.gameObject.SetActive(isCHN);
        bool isENG = !isCHN;
        label_fight_accept_eng.gameObject.SetActive(isENG);
        label_fight_histroy_eng.gameObject.SetActive(isENG);
        label_fight_sponsor_eng.gameObject.SetActive(isENG);
    }

    #endregion

    #region 回调

    /// <summary>
    /// Called by RyCustomHeadManager with the fetched head data; it stores the data in
    /// McThridHeadData and then raises Data_GetThridHeadSuccess for listeners.
    /// </summary>
    private void GetThridHeadCallBack(List<RyCustomHeadManager.Response_CustomHeadInfo> list) {
        Ry.GetRyData<McThridHeadData>().SaveThridHead(list);
        this.ExIssueEvent(EventCode.Data_GetThridHeadSuccess);
    }

    #endregion

    #region

    /// <summary>
    /// A null or empty friend list shows the placeholder and hides the scroll view; otherwise the
    /// cells are built before the head request is sent.
    /// </summary>
    private void DrawFriendWidget() {
        if (allDtoFriends == null || allDtoFriends.Count == 0) {
            widget_no_friend.gameObject.SetActive(true);
            scroll_view_friend.gameObject.SetActive(false);
        }
        else {
            widget_no_friend.gameObject.SetActive(false);
            scroll_view_friend.gameObject.SetActive(true);
            List<RyCustomHeadManager.Request_CustomHeadInfo> tlist =
                new List<RyCustomHeadManager.Request_CustomHeadInfo>();
            allDtoFriends.ForEach(f => {
                // Only friends with a non-empty PngMd5 are queued, keyed by UserId.
                if (!f.PngMd5.IsNullOrEmpty()) {
                    McUsing.AddNoRepeat(tlist, f.UserId, f.PngMd5);
                }
            });
            SetFriendCell();
            Ry.GetRyManager<RyCustomHeadManager>().GetHeads(tlist, GetThridHeadCallBack);
        }
    }

    /// <summary>
    /// Shows the placeholder when there are no sent requests; otherwise it builds the grid and
    /// requests heads.
    /// </summary>
    private void DrawSponsorWidget() {
        if (AllSponsorList == null || AllSponsorList.Count == 0) {
            scroll_view_fight_sponsor.gameObject.SetActive(false);
            widget_no_fight_sponsor.gameObject.SetActive(true);
        }
        else {
            scroll_view_fight_sponsor.gameObject.SetActive(true);
            widget_no_fight_sponsor.gameObject.SetActive(false);
            List<RyCustomHeadManager.Request_CustomHeadInfo> tlist =
                new List<RyCustomHeadManager.Request_CustomHeadInfo>();
            AllSponsorList.ForEach(ac => {
                // A sponsor head is requested only when the record has no SponsorHead value yet.
                if (ac.SponsorHead.IsNullOrEmpty()) {
                    McUsing.AddNoRepeat(tlist, ac.SponsorId, ac.SponsorHeadMd5);
                }
            });
            SetGridSponsor();
            Ry.GetRyManager<RyCustomHeadManager>().GetHeads(tlist, GetThridHeadCallBack);
        }
    }

    /// <summary>
    /// Binds AllSponsorList to the grid and attaches a FightHistroyCell to each effective child;
    /// Select is lazy, so AddComponent runs once per child as the foreach enumerates.
    /// </summary>
    private void SetGridSponsor() {
        rygrid_fight_sponsor.SetTemplate(AllSponsorList, "button_fight_sponsor_cell", "button_fight_sponsor_cell");
        rygrid_fight_sponsor.OnItemClick = OnClickFightSponsorItem;
        List<Transform> lt = rygrid_fight_sponsor.GetEffectiveChildsList;
        foreach (FightHistroyCell fib in
            lt.Select(item => item.gameObject.AddComponent<FightHistroyCell>())) {
            fib.Init(ViewRoot.name);
        }
    }


    /// <summary>
    /// Same flow as DrawSponsorWidget, but for AllAcceptList and its own scroll view and
    /// placeholder.
    /// </summary>
    private void DrawAccepterWidget() {
        if (AllAcceptList == null || AllAcceptList.Count == 0) {
            scroll_view_fight_accepter.gameObject.SetActive(false);
            widget_no_fight_accepter.gameObject.SetActive(true);
        }
        else {
            scroll_view_fight_accepter.gameObject.SetActive(true);
            widget_no_fight_accepter.gameObject.SetActive(false);
            List<RyCustomHeadManager.Request_CustomHeadInfo> tlist =
                new List<RyCustomHeadManager.Request_CustomHeadInfo>();
            AllAcceptList.ForEach(ac => {
                if (ac.SponsorHead.IsNullOrEmpty()) {
                    McUsing.AddNoRepeat(tlist, ac.SponsorId, ac.SponsorHeadMd5);
                }
            });
            SetGridAccepter();
            Ry.GetRyManager<RyCustomHeadManager>().GetHeads(tlist, GetThridHeadCallBack);
        }
    }

    /// <summary>
    /// Binds the incoming-request grid, whose clicks go to OnClickFightAcceptItem.
    /// </summary>
    private void SetGridAccepter() {
        rygrid_fight_accepter.SetTemplate(AllAcceptList, "button_fight_accept_cell", "button_fight_accept_cell");
        rygrid_fight_accepter.OnItemClick = OnClickFightAcceptItem;
        List<Transform> lt = rygrid_fight_accepter.GetEffectiveChildsList;
        foreach (FightHistroyCell fib in lt.Select(item => item.gameObject.AddComponent<FightHistroyCell>())) {
            fib.Init(ViewRoot.name);
        }
    }


    /// <summary>
    /// History is read from FightManager on every draw rather than kept in a field; a single
    /// request list covers both participants of each record.
    /// </summary>
    private void DrawHistroyWidget() {
        List<DtoFightRecord> records = fightManager.GetHistroyList();
        if (records == null || records.Count == 0) {
            scroll_view_fight_histroy.gameObject.SetActive(false);
            widget_no_fight_histroy.gameObject.SetActive(true);
        }
        else {
            scroll_view_fight_histroy.gameObject.SetActive(true);
            widget_no_fight_histroy.gameObject.SetActive(false);
            List<RyCustomHeadManager.Request_CustomHeadInfo> tList =
                new List<RyCustomHeadManager.Request_CustomHeadInfo>();
            records.ForEach(his => {
                if (!his.AccpeterHeadMd5.IsNullOrEmpty()) {
                    McUsing.AddNoRepeat(tList, his.AccpeterId, his.AccpeterHeadMd5);
                }
                if (!his.SponsorHeadMd5.IsNullOrEmpty()) {
                    McUsing.AddNoRepeat(tList, his.SponsorId, his.SponsorHeadMd5);
                }
            });
            SetHisTroyGird(records);
            Ry.GetRyManager<RyCustomHeadManager>().GetHeads(tList, GetThridHeadCallBack);
        }
    }

    /// <summary>
    /// Binds the history records to the grid; its click handler, OnClickHistroyCellItem, does
    /// nothing.
    /// </summary>
    private void SetHisTroyGird(List<DtoFightRecord> records) {
        rygrid_fight_histroy.SetTemplate(records, "button_fight_histroy_cell", "button_fight_histroy_cell");
        rygrid_fight_histroy.OnItemClick = OnClickHistroyCellItem;
        List<Transform> lt = rygrid_fight_histroy.GetEffectiveChildsList;
        foreach (FightHistroyCell fib in
            lt.Select(son => son.gameObject.AddComponent<FightHistroyCell>())) {
            fib.Init(ViewRoot.name);
        }
    }


    /// <summary>
    /// 设置好友列表Cell
    /// </summary>
    private void SetFriendCell() {
        // The friend grid children come out in allDtoFriends order, so index i in
        // friendInFightCellList refers to friend i.
        friendInFightCellList.Clear();
        //有序列表直接通过下标取值
        rygrid_friend.SetTemplate(allDtoFriends, "button_friend_cell", "button_friend_cell");
        rygrid_friend.OnItemClick = OnClickFriendCell;
        List<Transform> lt = rygrid_friend.GetEffectiveChildsList;
        friendInFightCellList = new List<FriendInFightCell>();
        for (int i = 0; i < lt.Count; i++) {
            FriendInFightCell cfi = lt[i].gameObject.AddComponent<FriendInFightCell>();
            cfi.Init(ViewRoot.name);
            friendInFightCellList.Add(cfi);
        }
    }

    #endregion

    #region 点击事件

    /// <summary>
    /// Shared click sound played by the request-list handlers.
    /// </summary>
    private void PlayClickSoundEffect() {
        McUsing.SendSoundEffect(this, "soundeffect_click_new");
    }

    /// <summary>
    /// Works as a toggle. Clicking a new cell selects it, deselects every other cell and tries to
    /// start a fight; clicking the selected cell clears the selection. For example, with the
    /// selection at -1, clicking cell 2 chooses cell 2, releases the rest and then calls
    /// CheckOpenFight.
    /// </summary>
    private void OnClickMcCell(GridItemBase itemBase) {
        if (itemBase.DataIndex != CurrentSelectMcIndex) {
            CurrentSelectMcIndex = itemBase.DataIndex;
            // Loops over the grid child count but indexes mcInFightCellList, so both must have the
            // same length, which SetMcGrid sets up.
            for (int i = 0; i < rygrid_mc.GetEffectiveChildsList.Count; i++) {
                McInFightCell mif = mcInFightCellList[i];
                if (i == CurrentSelectMcIndex) {
                    mif.OnChoose();
                }
                else {
                    mif.OnNotChoose();
                }
            }
            CheckOpenFight();
        }
        else {
            CurrentSelectMcIndex = -1;
            mcInFightCellList[itemBase.DataIndex].OnNotChoose();
        }
    }

    /// <summary>
    /// 选择好友之后，重置魔方，并关闭魔方的那个窗口
    /// </summary>
    private void ReSetMcWidget() {
        widget_mc.gameObject.SetActive(false);
        if (CurrentSelectMcIndex != -1) {
            mcInFightCellList[CurrentSelectMcIndex].OnNotChoose();
            CurrentSelectMcIndex = -1;
        }
    }


    /// <summary>
    /// Toggles friend selection the same way OnClickMcCell toggles Mc selection. Selecting a friend
    /// opens the Mc picker; clicking the selected friend again closes and resets the picker and
    /// clears the friend selection.
    /// </summary>
    private void OnClickFriendCell(GridItemBase gridItemBase) {
        if (isMoving) return;
        if (gridItemBase.DataIndex != CurrentSelectFriendIndex) {
            CurrentSelectFriendIndex = gridItemBase.DataIndex;
            for (int i = 0; i < rygrid_friend.GetEffectiveChildsList.Count; i++) {
                FriendInFightCell fif = friendInFightCellList[i];
                if (i == CurrentSelectFriendIndex) {
                    fif.OnChoose();
                }
                else {
                    fif.OnNotChoose();
                }
            }
            widget_mc.gameObject.SetActive(true);
        }
        else {
            ReSetMcWidget();
            CurrentSelectFriendIndex = -1;
            friendInFightCellList[gridItemBase.DataIndex].OnNotChoose();
        }
    }

    /// <summary>
    /// 检查是否打开发起挑战 
    /// </summary>
    private void CheckOpenFight() {
        // Acts only when both indices are set. It hands the friend and the Mc name to FightManager
        // and clears only the Mc selection, so the friend stays selected for another pick.
        if (CurrentSelectFriendIndex != -1 && CurrentSelectMcIndex != -1) {
            //直接发起
            fightManager.SaveFighter(allDtoFriends[CurrentSelectFriendIndex]);
            fightManager.ForViewMcList(McList[CurrentSelectMcIndex].McName);
            //由于该魔方需要 不会点击类似的事件发生
            mcInFightCellList[CurrentSelectMcIndex].OnNotChoose();
            CurrentSelectMcIndex = -1;
        }
    }

    /// <summary>
    /// 设置魔方列表
    /// </summary>
    private void SetMcGrid() {
        // Rebuilds the Mc cells so that each cell's index matches its McList entry and DataIndex.
        mcInFightCellList.Clear();
        rygrid_mc.SetTemplate(McList, "button_mc_cell", "button_mc_cell");
        rygrid_mc.OnItemClick = OnClickMcCell;
        List<Transform> lt = rygrid_mc.GetEffectiveChildsList;
        for (int i = 0; i < lt.Count; i++) {
            McInFightCell cmi = lt[i].gameObject.AddComponent<McInFightCell>();
            cmi.Init(ViewRoot.name);
            mcInFightCellList.Add(cmi);
        }
    }

    /// <summary>
    /// Restarts one of the paused slide tweens based on isTop; the isMoving guard stops a second
    /// click from restarting a tween halfway through.
    /// </summary>
    private void OnClickFriendTitle() {
        if (isMoving) return;
        if (isTop) {
            Anim.SlideOutAnim.Restart();
        }
        else {
            Anim.SlideInAnim.Restart();
        }
    }

    /// <summary>
    /// Only changes the title; the tab content follows the toggle state of the clicked button.
    /// </summary>
    private void OnClickSponsor() {
        label_fight_title.text = McUsing.GetIl8N("我的申请");
    }

    private void OnClickAccepter() {
        label_fight_title.text = McUsing.GetIl8N("对战申请");
    }

    private void OnClickHistroy() {
        label_fight_title.text = McUsing.GetIl8N("历史记录");
    }

    /// <summary>
    /// Clears the fight selection held in FightManager before the view closes, so the next visit
    /// does not reuse an old opponent or Mc.
    /// </summary>
    private void OnClickReturn() {
        fightManager.IsSponsor = false;
        fightManager.SelectedRecord = null;
        //必须清除
        fightManager.FightMcName = string.Empty;
        fightManager.FighterName = string.Empty;
        CloseAndReturn();
        // Raises Scene_EnterMain only when the main scene root is inactive in the hierarchy.
        if (!SceneMain.Instance.Root.gameObject.activeInHierarchy) {
            Ry.StaticIssueEvent(EventCode.Scene_EnterMain);
        }
        this.ExIssueEvent(RyEventCode.Music_Play, "music_main");
    }

    /// <summary>
    /// Stores the clicked sent request in FightManager. Defualt and Accept statuses also show a
    /// waiting tip; any other status only stores the record.
    /// </summary>
    private void OnClickFightSponsorItem(GridItemBase gridItemBase) {
        PlayClickSoundEffect();
        DtoFightRecord record = gridItemBase.data as DtoFightRecord;
        fightManager.SelectedRecord = record;
        switch (record.AcceptStatus) {
            case FightAcceptStatus.Defualt:
                Ry.StaticIssueEvent(RyEventCode.View_CreateFloatTip, "正在等待对方接受挑战");
                break;
            case FightAcceptStatus.Accept:
                Ry.StaticIssueEvent(RyEventCode.View_CreateFloatTip, "正在等待对方完成魔方");
                break;
            default:
                break;
        }
    }

    /// <summary>
    /// First asks the server whether the player owns the request's Mc. An owned Mc, or an unowned
    /// one that McRotateManager does not report as new, goes straight to OnSuccess; otherwise a buy
    /// dialog opens whose purchase path also ends in OnSuccess.
    /// </summary>
    private void OnClickFightAcceptItem(GridItemBase gridItemBase) {
        PlayClickSoundEffect();
        DtoFightRecord fightRecord = gridItemBase.data as DtoFightRecord;
        //接受对战

        Action OnSuccess = () => {
            // Reacts only to requests still in the Defualt status; it copies the sponsor's details
            // into FightManager as the opponent before opening the fight dialog.
            if (fightRecord.AcceptStatus == FightAcceptStatus.Defualt) {
                // 发送挑战请求 然后关掉 选魔方界面
                fightManager.SelectedRecord = fightRecord;
                fightManager.FighterAvatarBox = fightRecord.SponsorAvatarBox;
                fightManager.FighterName = fightRecord.SponsorNickName;
                fightManager.FightMcName = fightRecord.McName;
                fightManager.FighterHeadImage = fightRecord.SponsorHead;
                fightManager.FighterHeadMd5 = fightRecord.SponsorHeadMd5;
                fightManager.FighterUID = fightRecord.SponsorId;
                //不能关闭 关闭会调用offfadingcomple 然后退出
                Ry.StaticIssueEvent(EventCode.View_OpenFightDialog, fightRecord);
            }
        };
        string mcName = fightRecord.McName;
        RyAbsProtocol.Init(McLogicCode.Pass_OwnMcQuery)
            .AppendData("mcname", mcName)
            .SendProtocol(p => {
                p.ErrorCode.Swith(p).Case(RyErrorCode.Common_Success.Value, s => {
                        if (!s.GetBool("IsOwn").Value && Ry.GetRyManager<McRotateManager>().CheckIsNewMc(mcName)) {
                            DtoMcInfo mcInfo = Ry.GetRyData<McDetailData>().GetMccInfo(mcName);
                            BuyMcDialogInfo info = new BuyMcDialogInfo(mcInfo, () => {
                                // The purchase is refused with a tip when IntellectCount is below
                                // the price; for example, 40 against a price of 50 shows the tip
                                // and sends no request.
                                if (Ry.GetRyData<AbsUserData>().DtoUserExtend.IntellectCount < mcInfo.Price) {
                                    this.CreateFloatTipView("智力不足");
                                }
                                else {
                                    RyDebuger.LogError("执行购买");
                                    Ry.GetRyManager<ItemManager>().RequestBuyMc(mcName, OnSuccess);
                                }
                            });
                            // Only for this Mc does a successful share also count as success and
                            // continue the fight flow.
                            if (mcInfo.McName.Equals("mc_skewb_cube")) {
                                info.OnShareSuccess = OnSuccess;
                            }
                            this.ExIssueEvent(EventCode.View_OpenBuyMcDialog, info);
                        }
                        else {
                            RyDebuger.LogError("拥有魔方、允许进入");
                            OnSuccess();
                        }
                    })
                    .Default(null);
            });
    }

    private void OnClickHistroyCellItem(GridItemBase itemBase) {
    }

    #endregion

    #region 事件回调

    /// <summary>
    /// The event data must be a FightTab. The switch runs as a coroutine because ChangeTab waits a
    /// frame.
    /// </summary>
    private void OnChangeTab(RyEventData eventData) {
        FightTab fightTab = (FightTab) eventData.Data;
        Ry.StaticStartCoroutine(ChangeTab(fightTab));
    }

    /// <summary>
    /// 因为这些窗口被标记为SingleRe所以不会重新加载 这样值会出现紊乱的情况 然后列表定位就怪怪的 力排众义 等下个协程跑完才定义位置
    /// </summary>
    /// <param name="fightTab"></param>
    /// <returns></returns>
    private IEnumerator ChangeTab(FightTab fightTab) {
        // All three toggles are cleared first and the chosen one is set only after the frame ends;
        // for Histroy, for example, all three go false, then the history toggle turns on and the
        // title changes.
        toggleSponsor.value = false;
        toggleAccept.value = false;
        toggleHistroy.value = false;
        yield return new WaitForEndOfFrame();
        switch (fightTab) {
            case FightTab.Accepter:
                toggleAccept.value = true;
                OnClickAccepter();
                break;
            case FightTab.Sponsor:
                toggleSponsor.value = true;
                OnClickSponsor();
                break;
            case FightTab.Histroy:
                toggleHistroy.value = true;
                OnClickHistroy();
                break;
            // Any unrecognised tab falls back to the incoming-requests tab.
            default:
                toggleAccept.value = true;
                OnClickAccepter();
                break;
        }
    }

    /// <summary>
    /// Refreshes the count badges, reloads both request lists and redraws the three request grids;
    /// the friend and Mc grids are left as they are.
    /// </summary>
    private void ViewUpdate(RyEventData eventData) {
        RyDebuger.LogError("对战视图刷新");
        AccepterRedPoint();
        SponsorRedPoint();
        AllAcceptList = fightManager.GetAcceptList();
        AllSponsorList = fightManager.GetSponsorList();
        DrawSponsorWidget();
        DrawAccepterWidget();
        DrawHistroyWidget();
    }

    /// <summary>
    /// A count of zero hides the badge; the label text is still updated.
    /// </summary>
    private void SponsorRedPoint() {
        int sponsor = fightManager.GetSponsorNum();
        widget_sponsor_red_point.gameObject.SetActive(sponsor != 0);
        label_fight_sponsor_num.text = sponsor.ToString();
    }

    private void AccepterRedPoint() {
        int accepter = fightManager.GetAccepterNum();
        widget_accept_red_point.gameObject.SetActive(accepter != 0);
        label_fight_accept_num.text = accepter.ToString();
    }

    #endregion

    #region 动画

    /// <summary>
    /// Builds two tweens on the title background's local position, one toward topVector3 and one
    /// toward botVector3. SetAutoKill(false) keeps them alive so OnClickFriendTitle can Restart
    /// them. Pause stops them from playing when created. OnPlay sets isMoving and rotates the
    /// arrows, and OnComplete clears isMoving and records which side the panel reached.
    /// </summary>
    private void InitAnim() {
        Anim = new AnimAndPos(botVector3,
            DOTween.To(() => texture_fight_friend_title_background.transform.localPosition, pos =>
                    texture_fight_friend_title_background.transform.localPosition = pos,
                topVector3, AnimTime)
                .SetAutoKill(false)
                .OnComplete(() => {
                    isMoving = false;
                    isTop = true;
                })
                .OnPlay(() => {
                    isMoving = true;
                    SetArrowDirection(ARROW_GO_DOWN, true);
                })
                .Pause(),

            DOTween.To(() => texture_fight_friend_title_background.transform.localPosition, pos =>
                    texture_fight_friend_title_background.transform.localPosition = pos, botVector3,
                    AnimTime)
                .SetAutoKill(false)
                .OnComplete(() => {
                    isMoving = false;
                    isTop = false;
                })
                .OnPlay(() => {
                    isMoving = true;
                    SetArrowDirection(ARROW_GO_UP, true);
                })
                .Pause()
        );
    }

    #endregion

    #endregion
}
