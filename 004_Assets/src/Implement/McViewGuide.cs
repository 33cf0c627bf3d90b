/*
 * Drives the new-player tutorial overlay: one lazily created view that, when opened over a target
 * view, shows that view's first hint widget and then steps through further hints as the player
 * presses the guide buttons. The constructor fills two tables. One maps target view id strings to
 * entry handlers, and the other maps GuideStatus steps to handlers for the shared Next button.
 * InitFixdeElement reads the target id, which only InitData sets. Closing steps set the app status
 * to Running, send a Guide_Update protocol keyed by section and reinitialize McGuideManager on the
 * reply. The play-tutorial steps hook input drag and swipe events, and CloseCompleted unhooks
 * them.
 */
#region Using

using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.Manager;
using Implement.Mc.AbsBaseClass;
using Implement.View;
using Manager;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Input;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;
using Velmelor.View;
using Share_mc.Protocol;
using UnityEngine;

#endregion

namespace Implement
{
    public sealed class McViewGuide : RyViewBase
    {
        #region Fields

        /// <summary>
        /// ThreadStatic gives each thread its own copy of this field, so Instance creates one guide
        /// per thread that asks for it.
        /// </summary>
        [ThreadStatic]
        private static McViewGuide m_Instance;

        /// <summary>
        /// Step marker read by OnNextClick. Only the values registered in InitOnClickDc have a Next
        /// handler, and several steps advance through their own buttons without changing it.
        /// </summary>
        private enum GuideStatus
        {
            Defualt,
            LoginFrist,
            LoginSecond,
            BillboardFirst,
            BillboardSecond,
            BillboardThird,
            BillboardForth,
            BillboardFifth,
            MainFirst,
            MainSecond,
            MainThird,
            MainForth,
            MainFifth,
            MainSixth,
            Main7,
            Main8_Rotate,
            Main9,
            Main10,
            Main11,
        }

        /// <summary>
        /// view的打开
        /// </summary>
        private readonly Dictionary<string, Action> onEnterViewDc = new Dictionary<string, Action>();

        /// <summary>
        /// Fetched once per instance; DragJiaokuai and DragRotate are added to and removed from its
        /// events.
        /// </summary>
        private readonly RyAbsInputModule inputModule = RyAbsFrame.GetRyModule<RyAbsInputModule>();

        /// <summary>
        /// Next-button handlers keyed by the current step, filled once in InitOnClickDc.
        /// </summary>
        private readonly Dictionary<GuideStatus, Action> guideDelDc = new Dictionary<GuideStatus, Action>();

        /// <summary>
        /// String id of the view the guide was opened over, taken from the open data; it selects
        /// the entry handler in onEnterViewDc.
        /// </summary>
        private string targetViewId;
        private UIWidget widget_login;
        private UIWidget widget_login_first;
        private UIWidget widget_login_second;
        private UIWidget widget_billboard_first;
        private UIWidget widget_billboard_second;
        private UIWidget widget_billboard_third;
        private UIWidget widget_billboard_forth;
        private UIWidget widget_billboard_fifth;
        private UIWidget widget_main_first;
        private UIWidget widget_main_second;
        private UIWidget widget_main_third;
        private UIWidget widget_main_forth;
        private UIWidget widget_select_mc;
        private UIWidget widget_main_sixth;
        private UIWidget widget_drag_mc;
        private UIWidget widget_enter_blank_rotate;
        private UIWidget widget_click_start;
        private UIWidget widget_click_help;
        private UIWidget widget_click_restart;
        private UIWidget widget_main_over;
        private UIWidget widget_enter_dare;
        private UIWidget widget_friend_first;
        private UIWidget widget_friend_second;

        private RyUEButton button_billboard_first_guide;
        private RyUEButton button_billboard_second_guide;
        private RyUEButton button_billboard_third_guide;
        private RyUEButton button_billboard_forth_guide;
        private RyUEButton button_billboard_fifth_guide;
        private RyUEButton button_click_enter_dare_guide;
        private RyUEButton button_next_guide;
        private RyUEButton button_exit_guide;
        private RyUEButton button_main_second_guide;
        private RyUEButton button_main_third_guide;
        private RyUEButton button_main_forth_guide;
        private RyUEButton button_click_select_mc_guide;
        private RyUEButton button_click_select_level_guide;
        private RyUEButton button_click_start_play_guide;
        private RyUEButton button_click_help_guide;
        private RyUEButton button_click_restart_guide;
        private RyUEButton button_continue_guide;
        private RyUEButton button_backto_main_guide;
        private RyUEButton button_friend_over_guide;
        private RyUEButton button_friend_recommend_guide;
        private RyUEButton button_friend_add_guide;
        /// <summary>
        /// Kept from SetAllIl8n so OnClickRestart can hide it once the guide award is already
        /// marked as received.
        /// </summary>
        private RyLabel label_reward;
        /// <summary>
        /// True only while the two login events are watched, so CloseClean removes them once and
        /// skips closes that never added them.
        /// </summary>
        private bool isRegisterLoginEvent;
        /// <summary>
        /// Set by the login, billboard and main entry handlers, by the Next handlers, and by
        /// OnMainForthClick and OnMainFifthClick.
        /// </summary>
        private GuideStatus currentStatus;
        /// <summary>
        /// Latch set once the correct piece is dragged; it keeps DragJiaokuai from starting a
        /// second guided rotation until ResetState clears it.
        /// </summary>
        private bool isRorate;
        /// <summary>
        /// Matching latch for the free-view step in DragRotate.
        /// </summary>
        private bool isFreeViewRotate;
        #endregion

        #region Constructors

        /// <summary>
        /// Both tables are built here, once per instance; Dictionary.Add throws on a repeated key,
        /// so they must not be refilled when the view reopens.
        /// </summary>
        private McViewGuide() : base("view_guide", false, RyViewType.Top, ImplViewId.ViewGuide, ViewHasFixedType.Ignore)
        {
            InitOnClickDc();
            InitOnEnterViewDc();
        }

        #endregion

        #region Properties

        public static McViewGuide Instance
        {
            // Creates the instance on first access and reuses it afterwards on the same thread, so
            // currentStatus and the latches keep their values between openings.
            get { return m_Instance ?? (m_Instance = new McViewGuide()); }
        }

        #endregion

        #region Methods

        protected override void InitData()
        {
            // Data is cast to RyEventData, which throws for any other type; its payload is read
            // with as, so a non-string payload gives null.
            targetViewId = ((RyEventData)Data).Data as string;
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
            SetAllIl8n();
        }

        protected override void DrawDynamicView()
        {
        }

        protected override void InitFixdeElement()
        {
            // Each hint widget and button is looked up by the same name as its field.
            widget_login = GetElement<UIWidget>("widget_login");
            widget_login_first = GetElement<UIWidget>("widget_login_first");
            widget_login_second = GetElement<UIWidget>("widget_login_second");
            widget_billboard_first = GetElement<UIWidget>("widget_billboard_first");
            widget_billboard_second = GetElement<UIWidget>("widget_billboard_second");
            widget_billboard_third = GetElement<UIWidget>("widget_billboard_third");
            widget_billboard_forth = GetElement<UIWidget>("widget_billboard_forth");
            widget_billboard_fifth = GetElement<UIWidget>("widget_billboard_fifth");
            widget_main_first = GetElement<UIWidget>("widget_main_first");
            widget_main_second = GetElement<UIWidget>("widget_main_second");
            widget_main_third = GetElement<UIWidget>("widget_main_third");
            widget_main_forth = GetElement<UIWidget>("widget_main_forth");
            widget_select_mc = GetElement<UIWidget>("widget_select_mc");
            widget_main_sixth = GetElement<UIWidget>("widget_main_sixth");
            widget_drag_mc = GetElement<UIWidget>("widget_drag_mc");
            widget_enter_blank_rotate = GetElement<UIWidget>("widget_enter_blank_rotate");
            widget_click_help = GetElement<UIWidget>("widget_click_help");
            widget_click_restart = GetElement<UIWidget>("widget_click_restart");
            widget_main_over = GetElement<UIWidget>("widget_main_over");
            widget_enter_dare = GetElement<UIWidget>("widget_enter_dare");
            widget_click_start = GetElement<UIWidget>("widget_click_start");
            widget_friend_first = GetElement<UIWidget>("widget_friend_first");
            widget_friend_second = GetElement<UIWidget>("widget_friend_second");

            button_next_guide = GetElement<RyUEButton>("button_next_guide");
            button_exit_guide = GetElement<RyUEButton>("button_exit_guide");
            button_main_second_guide = GetElement<RyUEButton>("button_main_second_guide");
            button_main_third_guide = GetElement<RyUEButton>("button_main_third_guide");
            button_main_forth_guide = GetElement<RyUEButton>("button_main_forth_guide");
            button_click_select_mc_guide = GetElement<RyUEButton>("button_click_select_mc_guide");
            button_click_select_level_guide = GetElement<RyUEButton>("button_click_select_level_guide");
            button_click_start_play_guide = GetElement<RyUEButton>("button_click_start_play_guide");
            button_click_restart_guide = GetElement<RyUEButton>("button_click_restart_guide");
            button_click_help_guide = GetElement<RyUEButton>("button_click_help_guide");
            button_continue_guide = GetElement<RyUEButton>("button_continue_guide");
            button_backto_main_guide = GetElement<RyUEButton>("button_backto_main_guide");
            button_friend_recommend_guide = GetElement<RyUEButton>("button_friend_recommend_guide");
            button_friend_add_guide = GetElement<RyUEButton>("button_friend_recommend_guide");
            button_friend_over_guide = GetElement<RyUEButton>("button_friend_over_guide");
            button_billboard_first_guide = GetElement<RyUEButton>("button_billboard_first_guide");
            button_billboard_second_guide = GetElement<RyUEButton>("button_billboard_second_guide");
            button_billboard_third_guide = GetElement<RyUEButton>("button_billboard_third_guide");
            button_billboard_forth_guide = GetElement<RyUEButton>("button_billboard_forth_guide");
            button_billboard_fifth_guide = GetElement<RyUEButton>("button_billboard_fifth_guide");
            button_click_enter_dare_guide = GetElement<RyUEButton>("button_click_enter_dare_guide");

            // Most guide buttons are bound directly to their step handler; only button_next_guide
            // dispatches through currentStatus.
            button_main_second_guide.OnClicked = OnClickMainSecond;
            button_main_third_guide.OnClicked = OnClickMainThird;
            button_main_forth_guide.OnClicked = OnClickMainForth;
            button_next_guide.OnClicked = OnNextClick;
            button_exit_guide.OnClicked = OnExitClick;
            button_click_select_mc_guide.OnClicked = OnSelectMcClick;
            button_click_select_level_guide.OnClicked = OnMainFifthClick;
            button_click_start_play_guide.OnClicked  = OnClickStartClick;
            button_click_help_guide.OnClicked = OnClickHelp;
            button_click_restart_guide.OnClicked = OnClickRestart;
            button_continue_guide.OnClicked = OnContinuePlayClick;
            button_backto_main_guide.OnClicked = OnBackToMainClick;
            button_click_enter_dare_guide.OnClicked = OnMainForthClick;
            button_friend_recommend_guide.OnClicked = OnRecommendClick;
            button_friend_over_guide.OnClicked = OnFriendOverClick;
            button_billboard_first_guide.OnClicked = OnCLickBillboardFirst;
            button_billboard_second_guide.OnClicked = OnCLickBillboardSecond;
            button_billboard_third_guide.OnClicked = OnCLickBillboardThid;
            button_billboard_forth_guide.OnClicked = OnCLickBillboardForth;
            button_billboard_fifth_guide.OnClicked = OnCLickBillboardFifth;

            // Runs after all lookups and bindings, because the entry handler toggles these
            // widgets; a target id with no entry leaves every hint as it is.
            if (onEnterViewDc.ContainsKey(targetViewId))
            {
                onEnterViewDc[targetViewId]();
            }
        }

        protected override void CloseClean()
        {
            // Only removes the login events when OnEnterLogin added them, then clears the flag so
            // a later close does not remove them again.
            if (isRegisterLoginEvent)
            {
                RyAbsFrame.ExRemoveEvent(EventCode.View_LoginGuideActive, OnLoginGuideActive);
                RyAbsFrame.ExRemoveEvent(EventCode.View_LoginGuideUnActive, OnLoginGuideUnActive);
                isRegisterLoginEvent = false;
            }
        }

        protected override void InitCompleted()
        {
        }

        /// <summary>
        /// Gives each label its default text by name. label_reward gets a format string with {0}
        /// filled by " X 5", and its reference is kept for OnClickRestart.
        /// </summary>
        private void SetAllIl8n()
        {
            SetRyLabelForIl8n("label_click_start_tip","点击开始游戏");
            SetRyLabelForIl8n("label_main_first_tip", "经典模式内可逐步通关\n在游戏过程中不知不觉学会魔方");
            SetRyLabelForIl8n("label_main_second_tip", "挑战模式设有简单、中等、困难\n三个关卡挑战并提升自己的速度");
            SetRyLabelForIl8n("label_main_second_guide", "朕知道了");
            SetRyLabelForIl8n("label_main_third_tip", "对战模式可向好友发起挑战享受好友间Pk的刺激");
            SetRyLabelForIl8n("label_main_third_exit", "朕知道了");
            SetRyLabelForIl8n("label_main_forth_tip", "长按场景建筑可以放大缩小查看模型");
            SetRyLabelForIl8n("label_select_mc_tip", "点击选择魔方");
            SetRyLabelForIl8n("label_main_forth_guide", "朕知道了");
            SetRyLabelForIl8n("label_main_sixth_tip", "点击第一关");
            SetRyLabelForIl8n("label_drag_mc_tip", "拖拽这个角块");
            SetRyLabelForIl8n("label_blank_rotate_tip", "拖拽魔方外任意位置可随意旋转魔方");
            SetRyLabelForIl8n("label_click_help_tip", "点击可请求帮助观看系统解法");
            SetRyLabelForIl8n("label_click_restart_tip", "点击重新开始游戏");
            SetRyLabelForIl8n("label_over_title", "恭喜完成新手指引");
            SetRyLabelForIl8n("label_continue_guide", "继续完成挑战");
            SetRyLabelForIl8n("label_backto_main_guide", "返回主场景");
            SetRyLabelForIl8n("label_friend_first_tip", "点击这里可以看到系统自动推荐的好友");
            SetRyLabelForIl8n("label_friend_second_tip", "此处可向对方发起好友申请");
            SetRyLabelForIl8n("label_friend_over_guide", "朕知道了");
            SetRyLabelForIl8n("label_next_guide", "朕知道了");
            SetRyLabelForIl8n("label_exit_guide", "退出");
            SetRyLabelForIl8n("label_enter_dare", "点击进入挑战模式");
            SetRyLabelForIl8n("label_billboard_first_tip", "此处可直接向对方发起挑战");
            SetRyLabelForIl8n("label_billboard_first_guide", "朕知道了");
            SetRyLabelForIl8n("label_billboard_second_tip", "在这里可以查看到所有用户的排名情况");
            SetRyLabelForIl8n("label_billboard_second_guide", "朕知道了");
            SetRyLabelForIl8n("label_billboard_third_tip", "在这里可以查看好友的经验值排行");
            SetRyLabelForIl8n("label_billboard_third_guide", "朕知道了");
            SetRyLabelForIl8n("label_billboard_forth_tip", "在这里可以查看所有魔方的时间排行");
            SetRyLabelForIl8n("label_billboard_forth_guide", "朕知道了");
            SetRyLabelForIl8n("label_billboard_fifth_tip", "在这里可以查看到所有用户的段位排名情况");
            SetRyLabelForIl8n("label_billboard_fifth_guide", "朕知道了");
            SetRyLabelForIl8n("label_register", "输入账号和密码\n点击即可注册");
            SetRyLabelForIl8n("label_login", "注册成功后\n点击直接登录进入");
            label_reward = this.SetRyLabelForIl8n("label_reward", "智力{0}", " X 5");
        }

        #region 排行榜

        /// <summary>
        /// Billboard hints advance through their own buttons, each hiding the current panel and
        /// showing the next; unlike the Next handlers further down, these leave currentStatus
        /// unchanged.
        /// </summary>
        private void OnCLickBillboardFirst()
        {
            widget_billboard_first.gameObject.SetActive(false);
            widget_billboard_second.gameObject.SetActive(true);
        }
        private void OnCLickBillboardSecond()
        {
            widget_billboard_second.gameObject.SetActive(false);
            widget_billboard_third.gameObject.SetActive(true);
        }
        private void OnCLickBillboardThid()
        {
            widget_billboard_third.gameObject.SetActive(false);
            widget_billboard_forth.gameObject.SetActive(true);
        }
        private void OnCLickBillboardForth()
        {
            widget_billboard_forth.gameObject.SetActive(false);
            widget_billboard_fifth.gameObject.SetActive(true);
        }
        /// <summary>
        /// Last billboard step: closes the guide and reports the "Billboard" section. The callback
        /// reinitializes McGuideManager's guide without checking the reply's error code.
        /// </summary>
        private void OnCLickBillboardFifth()
        {
            CloseAndReturn();
            RyAbsProtocol.Init(McLogicCode.Guide_Update).AppendData("key", "Billboard").SendProtocol(p =>
            {
                RyAbsFrame.GetRyManager<McGuideManager>().InitGuide();
            });
        }
        #endregion
        #region 按钮点击时间Dc
        /// <summary>
        /// Only these eight steps respond to Next; for any other currentStatus, OnNextClick does
        /// nothing.
        /// </summary>
        private void InitOnClickDc()
        {
            guideDelDc.Add(GuideStatus.BillboardFirst, BillboardFirstClick);
            guideDelDc.Add(GuideStatus.BillboardSecond, BillboardSecondClick);
            guideDelDc.Add(GuideStatus.BillboardThird, BillboardThirdClick);
            guideDelDc.Add(GuideStatus.BillboardForth, BillboardForthClick);
            guideDelDc.Add(GuideStatus.MainFirst, OnMainFirstClick);
            guideDelDc.Add(GuideStatus.MainSecond, OnMainSecondClick);
            guideDelDc.Add(GuideStatus.MainThird, OnMainThirdClick);
            guideDelDc.Add(GuideStatus.MainForth, OnMainForthClick);
        }
        #endregion

        #region OnEnter初始化
        /// <summary>
        /// Keys are the Literals strings of the view ids, so they match the string id passed in the
        /// open data.
        /// </summary>
        private void InitOnEnterViewDc()
        {
            onEnterViewDc.Add(ImplViewId.ViewLogin.Literals, OnEnterLogin);
            onEnterViewDc.Add(ImplViewId.ViewBillboard.Literals, OnEnterBillboard);
            onEnterViewDc.Add(ImplViewId.ViewMain.Literals, OnEnterMain);
            onEnterViewDc.Add(ImplViewId.ViewMcSelect.Literals, OnEnterMcSelect);
            onEnterViewDc.Add(ImplViewId.ViewPlayClassic.Literals, OnEnterPlayClassic);
            onEnterViewDc.Add(ImplViewId.ViewFriend.Literals, OnEnterFriend);
        }
        #endregion

        #region OnClick事件
        /// <summary>
        /// Sets the app status to Running before closing, as the other closing steps do.
        /// </summary>
        private void OnExitClick()
        {
            RyApp.Status = RyAppStatus.Running;
            CloseAndReturn();
        }

        /// <summary>
        /// The hint swap runs in the callback, after McSceneClickManager has moved into level
        /// selection.
        /// </summary>
        private void OnSelectMcClick()
        {
            McSceneClickManager.Instance.GuideGoInSelectLevel(() =>
            {
                widget_select_mc.gameObject.SetActive(false);
                widget_main_sixth.gameObject.SetActive(true);
            });
        }
        #endregion

        #region OnEnter事件

        private void OnEnterLogin()
        {
            // These two events show and hide the first login hint while the guide sits over the
            // login view; the flag lets CloseClean undo the watch.
            RyAbsFrame.StaticWatchEvent(EventCode.View_LoginGuideActive, OnLoginGuideActive);
            RyAbsFrame.StaticWatchEvent(EventCode.View_LoginGuideUnActive, OnLoginGuideUnActive);
            isRegisterLoginEvent = true;
            // Turns off the BoxCollider on widget_root, so the root stops taking touches while the
            // login hints are shown.
            ViewRoot.transform.FindChild("widget_root").GetComponent<BoxCollider>().enabled = false;
            widget_login.gameObject.SetActive(true);
            widget_login_first.gameObject.SetActive(true);
            button_next_guide.gameObject.SetActive(false);
            currentStatus = GuideStatus.LoginFrist;
        }

        /// <summary>
        /// Next and Exit are hidden, so the billboard hints advance only through their own buttons.
        /// </summary>
        private void OnEnterBillboard()
        {
            widget_billboard_first.gameObject.SetActive(true);
            button_next_guide.gameObject.SetActive(false);
            button_exit_guide.gameObject.SetActive(false);
            currentStatus = GuideStatus.BillboardFirst;
        }

        /// <summary>
        /// Next is left as it is here; with status MainFirst, pressing it runs OnMainFirstClick.
        /// </summary>
        private void OnEnterMain()
        {
            widget_main_first.gameObject.SetActive(true);
            currentStatus = GuideStatus.MainFirst;
        }

        /// <summary>
        /// currentStatus is not set here; the select, play and friend steps advance only through
        /// their own buttons.
        /// </summary>
        private void OnEnterMcSelect()
        {
            widget_select_mc.gameObject.SetActive(true);
            button_exit_guide.gameObject.SetActive(false);
            button_next_guide.gameObject.SetActive(false);
        }

        private void OnEnterPlayClassic()
        {
            widget_click_start.gameObject.SetActive(true);
            button_exit_guide.gameObject.SetActive(false);
            button_next_guide.gameObject.SetActive(false);
        }

        private void OnEnterFriend()
        {
            widget_friend_first.gameObject.SetActive(true);
            button_exit_guide.gameObject.SetActive(false);
            button_next_guide.gameObject.SetActive(false);
        }
        #endregion

        #region 新手指引的Click事件

        /// <summary>
        /// Example: with currentStatus MainFirst, Next runs OnMainFirstClick, which swaps
        /// main_first for main_second, hides Next and Exit, and sets MainSecond.
        /// </summary>
        private void OnNextClick()
        {
            if (guideDelDc.ContainsKey(currentStatus))
            {
                  var onClick = guideDelDc[currentStatus];
                  onClick();
            }
        }

        /// <summary>
        /// Main hints two to four advance through their own buttons and leave currentStatus alone.
        /// The last one reveals the enter-challenge hint, whose button runs OnMainForthClick.
        /// </summary>
        private void OnClickMainSecond()
        {
            widget_main_second.gameObject.SetActive(false);
            widget_main_third.gameObject.SetActive(true);
        }

        private void OnClickMainThird()
        {
            widget_main_third.gameObject.SetActive(false);
            widget_main_forth.gameObject.SetActive(true);
        }

        private void OnClickMainForth()
        {
            widget_main_forth.gameObject.SetActive(false);
            widget_enter_dare.gameObject.SetActive(true);
        }

        private void OnLoginFristClick()
        {
            widget_login_first.gameObject.SetActive(false);
            widget_login_second.gameObject.SetActive(true);
            button_next_guide.gameObject.SetActive(false);
        }

        private void OnLoginSecondClick()
        {
            CloseAndReturn();

        }

        private void BillboardFirstClick()
        {
            widget_billboard_first.gameObject.SetActive(false);
            widget_billboard_second.gameObject.SetActive(true);
            currentStatus = GuideStatus.BillboardSecond;
        }

        private void BillboardSecondClick()
        {
            widget_billboard_second.gameObject.SetActive(false);
            widget_billboard_third.gameObject.SetActive(true);
            currentStatus = GuideStatus.BillboardThird;
        }

        private void BillboardThirdClick()
        {
            widget_billboard_third.gameObject.SetActive(false);
            widget_billboard_forth.gameObject.SetActive(true);
            currentStatus = GuideStatus.BillboardForth;
        }

        /// <summary>
        /// Hides the fourth panel without showing another. BillboardFifth has no Next handler, so
        /// Next does nothing after this.
        /// </summary>
        private void BillboardForthClick()
        {
            widget_billboard_forth.gameObject.SetActive(false);
            currentStatus = GuideStatus.BillboardFifth;
        }

        private void OnMainFirstClick()
        {
            widget_main_first.gameObject.SetActive(false);
            widget_main_second.gameObject.SetActive(true);
            button_next_guide.gameObject.SetActive(false);
            button_exit_guide.gameObject.SetActive(false);
            currentStatus = GuideStatus.MainSecond;
        }

        private void OnMainSecondClick()
        {
            widget_main_second.gameObject.SetActive(false);
            widget_main_third.gameObject.SetActive(true);
            currentStatus = GuideStatus.MainThird;
        }

        private void OnMainThirdClick()
        {
            widget_main_third.gameObject.SetActive(false);
            widget_main_forth.gameObject.SetActive(true);
            currentStatus = GuideStatus.MainForth;
        }

        /// <summary>
        /// Moves to the cube-select scene in classic mode. The status becomes MainFifth and the
        /// guide closes, then the leave-main and loading events are raised. SelectLevelType is set
        /// before Scene_Enter_Mc_Select is issued.
        /// </summary>
        private void OnMainForthClick()
        {
            currentStatus = GuideStatus.MainFifth;
            CloseAndReturn();
            this.ExIssueEvent(EventCode.View_LeaveMain);
            this.ExIssueEvent(RyEventCode.View_CreateLoading);
            RyAbsFrame.GetRyManager<McSceneClickManager>().SelectLevelType = PassLevelType.Classisc;
            this.ExIssueEvent(EventCode.Scene_Enter_Mc_Select);
        }

        /// <summary>
        /// Starts the level through ViewPlayClassic, then listens for drags; DragJiaokuai stays on
        /// On_Drag until CloseCompleted removes it.
        /// </summary>
        private void OnClickStartClick()
        {
            widget_click_start.gameObject.SetActive(false);
            widget_drag_mc.gameObject.SetActive(true);
            ViewPlayClassic.Instance.OnClickButtonStartPlaying();
            inputModule.On_Drag += DragJiaokuai;
        }

        /// <summary>
        /// The help hint hides at once, and the restart hint appears only after McRotateManager
        /// finishes its guided help.
        /// </summary>
        private void OnClickHelp()
        {
            widget_click_help.gameObject.SetActive(false);
            McRotateManager.Instance.GuideMcHelp(()=> 
            {
                widget_click_restart.gameObject.SetActive(true);
            });
        }

        /// <summary>
        /// In the restart callback, the reward label is shown only if McGuideManager's award flag
        /// was still false, and the flag is then set. Example: flag false makes the label visible
        /// and sets the flag to true; a later run finds true and hides the label.
        /// </summary>
        private void OnClickRestart()
        {
            McRotateManager.Instance.GuideMcReStart(() => 
            {
                widget_click_restart.gameObject.SetActive(false);
                widget_main_over.gameObject.SetActive(true);
                var isHasGuide = RyAbsFrame.GetRyManager<McGuideManager>().isGetGuideAward;
                label_reward.SetActive(!isHasGuide);
                RyAbsFrame.GetRyManager<McGuideManager>().isGetGuideAward = true;
            });
        }

        /// <summary>
        /// Closes and sets Running at once, then reports "Main". Only a Common_Success reply stores
        /// the returned DtoUserExtend, reinitializes the guide and sets IsAllowStart; other codes
        /// fall to Default(null).
        /// </summary>
        private void OnContinuePlayClick()
        {
            CloseAndReturn();
            RyApp.Status = RyAppStatus.Running;
            RyAbsProtocol.Init(McLogicCode.Guide_Update).AppendData("key", "Main").SendProtocol(p =>
            {
                p.ErrorCode.Swith(p)
                  .Case(RyErrorCode.Common_Success.Value, protocol =>
                  {
                      var userData = protocol.GetMessage<DtoUserExtend>();
                      RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = userData;
                      RyAbsFrame.GetRyManager<McGuideManager>().InitGuide();
                      RyAbsFrame.GetRyManager<McRotateManager>().IsAllowStart = true;
                  })
                  .Default(null);
            });
        }

        /// <summary>
        /// The hint swap waits for ViewFriend to finish switching to its recommend tab.
        /// </summary>
        private void OnRecommendClick()
        {
            ViewFriend.Instance.GuideRecommendTab(() =>
            {
                widget_friend_first.gameObject.SetActive(false);
                widget_friend_second.gameObject.SetActive(true);
            });
        }

        /// <summary>
        /// The guide is closed and Running is set before the reply arrives; only a Common_Success
        /// reply reinitializes the guide.
        /// </summary>
        private void OnFriendOverClick()
        {
            CloseAndReturn();
            RyApp.Status = RyAppStatus.Running;
            RyAbsProtocol.Init(McLogicCode.Guide_Update).AppendData("key", "Friend").SendProtocol(protocol =>
            {
                if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                {
                    RyAbsFrame.GetRyManager<McGuideManager>().InitGuide();
                }
            });
        }

        /// <summary>
        /// Makes three CloseAndReturn calls, then clears McRotateManager's data and init path,
        /// closes the pyraminx scene and enters main, all before the "Main" report is sent with
        /// SetIsCloseOpsat(false). On success the user data is stored, and once InitGuide finishes,
        /// RegularNextViewManager opens the view that follows ViewMain.
        /// </summary>
        private void OnBackToMainClick()
        {
            CloseAndReturn();
            CloseAndReturn();
            CloseAndReturn();
            RyAbsFrame.GetRyManager<McRotateManager>().CleanAllData(false);
            RyAbsFrame.GetRyManager<McRotateManager>().ClearInitPath();
            this.ExIssueEvent(RyEventCode.Scene_Close, ScenePyraminx.Instance);
            this.ExIssueEvent(EventCode.Scene_EnterMain);
            RyApp.Status = RyAppStatus.Running;

            RyAbsProtocol.Init(McLogicCode.Guide_Update).AppendData("key", "Main").SetIsCloseOpsat(false).SendProtocol(p =>
            {
                p.ErrorCode.Swith(p)
                  .Case(RyErrorCode.Common_Success.Value, protocol =>
                  {
                      var userData = protocol.GetMessage<DtoUserExtend>();
                      RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = userData;
                      RyAbsFrame.GetRyManager<McGuideManager>().InitGuide(() =>
                      {
                          RyAbsFrame.GetRyManager<RegularNextViewManager>().OpenNextView(ImplViewId.ViewMain);
                      });
                  })
                  .Default(null);
            });
        }

        /// <summary>
        /// Requests level 1 of mc_double_triangle in classic mode through the stamina protocol. The
        /// first callback handles success: it records MainSixth, stores the returned user data and
        /// dare award, closes this guide and the select view, and starts the play scene. The second
        /// callback shows a dialog about lacking stamina and lets levels be clicked again.
        /// </summary>
        private void OnMainFifthClick()
        {
            McUsing.SendSoundEffect(this, McSoundEffectType.soundeffect_click_new.ToString());
            var dtoPass = CreatDtoPass("mc_double_triangle", 1);
            RyAbsFrame.GetRyManager<McLevelManager>().SendStaminaProtocol(dtoPass, s =>
            {
                currentStatus = GuideStatus.MainSixth;
                var enterDare = s.GetMessage<DtoEnterDare>();
                RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = enterDare.UserExtend;
                FightManager.Instance.SaveDareRule(enterDare.DareAward);
                // Describes the same cube name, mode and level index as the DtoPass sent above.
                McLevelDataInfo levelDataInfo = new McLevelDataInfo("mc_double_triangle", PassLevelType.Classisc, 1, McLoadType.Normal);
                //先关闭选魔方界面上的指引，再关闭选魔方界面（关卡内会重新打开指引）
                CloseAndReturn();
                this.ExIssueEvent(RyEventCode.View_Close, ViewMcSelect.Instance);
                RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateLoading);
                RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterPlay, levelDataInfo);
            }, () =>
            {
                this.CreateDialogView("没有足够体力", null, null, null, true, false, true);
                RyAbsFrame.GetRyManager<McSceneClickManager>().SetLevelAllowClick(true);
            }, null);
        }

        /// <summary>
        /// Any drag hides the drag hint, but only a drag on a piece whose parent object is named
        /// "C" starts the guided rotation, and isRorate then blocks later drags. When the rotation
        /// finishes, the free-rotate hint appears and DragRotate is hooked to swipe ends.
        /// </summary>
        private void DragJiaokuai(Gesture gesture)
        {
            if (isRorate)
            {
                return ;
            }
            widget_drag_mc.gameObject.SetActive(false);
            Debug.Log("新手滑动角块！");
            if (gesture.pickedObject.gameObject.transform.parent.name.Equals("C"))
            {
                isRorate = true;
                RyAbsFrame.GetRyManager<McRotateManager>().GuideMcRotate(gesture, () =>
                {
                    widget_enter_blank_rotate.gameObject.SetActive(true);
                    inputModule.On_SwipeEnd += DragRotate;
                });
            }
        }

        /// <summary>
        /// Clears both latches so the drag step and the free-view step can run again.
        /// </summary>
        public void ResetState()
        {
            isRorate = false;
            isFreeViewRotate = false;
        }

        /// <summary>
        /// The first swipe end after the guided rotation runs the free-view demo, and the latch
        /// turns later swipes into no-ops. When the demo finishes, the help hint appears.
        /// </summary>
        private void DragRotate(Gesture gesture)
        {
            if (isFreeViewRotate)
            {
                return;
            }
            Debug.Log("新手旋转魔方！");
            isFreeViewRotate = true;
            McRotateManager.Instance.GuideMcFreeView(()=> 
            {
                widget_enter_blank_rotate.gameObject.SetActive(false);
                widget_click_help.gameObject.SetActive(true);
            });
        }

        /// <summary>
        /// Builds a classic-mode pass request for the given cube name and level index.
        /// </summary>
        private DtoPass CreatDtoPass(string McName, int levelIndex)
        {
            var dtoPass = new DtoPass()
            {
                McName = McName,
                PassLevelType = PassLevelType.Classisc,
                LevelIndex = levelIndex
            };

            return dtoPass;
        }

        /// <summary>
        /// Unhooks both input handlers on every close, whatever step the guide reached; removing a
        /// handler that was never added leaves the event unchanged.
        /// </summary>
        protected override void CloseCompleted()
        {
            base.CloseCompleted();
            inputModule.On_SwipeEnd -= DragRotate;
            inputModule.On_Drag -= DragJiaokuai;
        }
        #endregion

        #region 新手引导情况下观察登录框事件
        /// <summary>
        /// Called for the events watched in OnEnterLogin; they show or hide only the first login
        /// hint.
        /// </summary>
        private void OnLoginGuideActive(RyEventData eventData)
        {
            widget_login_first.gameObject.SetActive(true);
        }
        private void OnLoginGuideUnActive(RyEventData eventData)
        {
            widget_login_first.gameObject.SetActive(false);
        }
        #endregion
        #endregion
    }
}
