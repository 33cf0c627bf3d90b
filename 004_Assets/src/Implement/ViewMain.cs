/*
 * Runs the main home screen: it finds its widgets by name, wires button clicks and toggle changes
 * to handlers, and subscribes to red-point, sign-up and recording events. Most handlers either
 * issue a view-opening event directly, or first send a protocol request and issue the event from
 * its callback with the returned message. Red-point badges for friends, tasks, activities and
 * sign-up are shown or hidden from counts read from data objects and managers. A combined routine
 * badge is recomputed after every task, activity or sign-up update. Three sliding buttons get
 * tweener factories that move a background and rotate an arrow, and the click-effect widget list
 * is registered with a manager under the view root's name and unregistered in CloseClean. The
 * event handlers and draw methods read fields that InitFixdeElement fills, so it must have run
 * before them.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.View.Ngui;
using Velmelor.View;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.UIExtendFrame;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.BaseType;
using Velmelor.Net;
using Com.Dorvilio.Model;
using Implement.View;
using Rycommon.Debug;
using Rycommon.Event;
using static Com.Dorvilio.Model.McProtobufMessage;
using UnityEngine;
using DG.Tweening;
using DoTween = DG.Tweening;
using Share_mc.Protocol;

namespace Implement
{
    /// <summary>
    /// //HomeView，基础的场景界面，不可缺少
    /// </summary>
    public sealed class ViewMain : RyViewBase
    {
        #region 内置变量
        /// <summary>
        /// ThreadStatic gives each thread its own copy of this field, so every thread that reads
        /// Instance lazily creates and keeps its own view object.
        /// </summary>
        [ThreadStatic]
        private static ViewMain m_Instance;
        #endregion

        #region 按钮
        /// <summary>
        /// Head sprite whose spriteName is set from the user's HeadImage in DrawFixedView.
        /// </summary>
        private UISprite sprite_head;
        private RyUEButton button_friend;
        private RyUEButton button_head;
        private RyUEButton button_task;
        private RyUEButton button_mail;
        private RyUEButton button_billboard;
        private RyUEButton button_shop;
        private RyUEButton button_option;
        private RyUEButton button_custom_formula_depot;
        private RyUEButton button_feedback;

        /// <summary>
        /// Test buttons wired in RegisterFixedEvent to Buy_6, Buy_20, Buy_60 and Buy_250 in that
        /// order; their labels are set there as well.
        /// </summary>
        private RyUEButton button_wx_test;
        private RyUEButton button_achievement;
        private RyUEButton button_custom_formula;
        private RyUEButton button_send_mail_admin;
        private RyUEButton button_activity;
        private RyUEButton button_much_more;
        private RyUEButton button_sign_up;
        private RyUEButton button_backpack;
        private RyUEButton button_formula;

        /// <summary>
        /// Fetched from the same objects as button_backpack and button_formula; each toggle's value
        /// drives the matching click-effect widget, and HideAllClickEffect forces both to false.
        /// </summary>
        private UIToggle toggle_backpack;
        private UIToggle toggle_formula;

        /// <summary>
        /// Shown only when running in the Windows editor; see JudgeAdminMode.
        /// </summary>
        private UIWidget widget_admin;
        private UIWidget widget_puzzlers_click_effect;
        private UIWidget widget_routine_click_effect;
        private UIWidget widget_system_click_effect;

        /// <summary>
        /// Filled with seven click-effect widgets in InitTweenButton, and this same list instance
        /// is handed to ClickEffectViewBottomManager. OnMouseDown searches it by name, OnMouseUp
        /// and HideAllClickEffect hide its entries, and CloseClean clears it.
        /// </summary>
        private List<UIWidget> ClickEffectWidgetList = new List<UIWidget>();
        /// <summary>
        /// Filled by GetTweenButton, one entry per sliding button; HideAllClickEffect calls
        /// NotChoose on each entry.
        /// </summary>
        private List<MonoTweenSecPageButton> MonoTweenSecPageButtonList = new List<MonoTweenSecPageButton>();

        private UIWidget widget_formula_click_effect;
        private UIWidget widget_backpack_click_effect;
        /// <summary>
        /// Panel toggled by OnClickMuchMore; while it is active in the hierarchy, OnMouseUp keeps
        /// lit any click-effect widget whose name contains "much_more".
        /// </summary>
        private UIWidget widget_much_more;
        private RyUEButton button_reset_guide;
        private RyUEButton button_wx_test_1;
        private RyUEButton button_wx_test_2;
        private RyUEButton button_wx_test_3;
     
        private UILabel label_loop_tips;

        private UILabel label_much_more;

        /// <summary>
        /// Arrow rotated to 180 degrees on z when the much-more panel opens and back to 0 when it
        /// closes.
        /// </summary>
        private UISprite sprite_button_up_triangle;


        /// <summary>
        /// The three sliding buttons, each set up in InitTweenButton with open, close and two arrow
        /// tweener factories.
        /// </summary>
        private MonoTweenSecPageButton secPageButton_button_puzzlers;
        private MonoTweenSecPageButton secPageButton_button_routine;
        private MonoTweenSecPageButton secPageButton_button_system;
        #endregion

        #region 逻辑变量
        private DtoCheckInStatus checkInStatus;
        /// <summary>
        /// friendRedPointNumber holds the last count from RedPoint_FriendUpdate, and OnClickFriend
        /// uses it to decide whether to pass 1 with the open event; both counters are reset to 0 in
        /// CloseClean.
        /// </summary>
        private int mailRedPointNumber = 0;
        private int friendRedPointNumber = 0;
        #endregion

        #region 红点变量
        /// <summary>
        /// Badge backgrounds; the task and activity ones are also read back through activeSelf by
        /// CurrentTaskRedPointNum and CurrentActivityRedPointNum.
        /// </summary>
        private UISprite sprite_redpoint_bg_activity;
        private UISprite sprite_redpoint_bg_task;
        private UISprite sprite_redpoint_bg_friend;

        /// <summary>
        /// The puzzlers badge mirrors the friend count, and the routine badge shows the total
        /// computed by CalRoutineRedPoint.
        /// </summary>
        private UISprite sprite_puzzlers_red_point;
        private UISprite sprite_routine_red_point;
        private UISprite sprite_backpack_red_point;


        private UISprite sprite_redpoint_bg_sign_up;


       
        /// <summary>
        /// Count labels; the task and activity label texts are parsed back to integers when the
        /// other badge needs to know whether it is still showing.
        /// </summary>
        private UILabel label_redpoint_number_friend;
        private UILabel label_redpoint_number_task;
        private UILabel label_redpoint_number_activity;
        private UILabel label_puzzlers_rp_num;
        private UILabel label_routine_rp_num;
        private UILabel label_backpack_rp_num;


        private UILabel label_redpoint_number_sign_up;
        #endregion

        #region 获取属性
        /// <summary>
        /// Creates the view on the first read from the current thread and returns that same object
        /// on later reads.
        /// </summary>
        public static ViewMain Instance
        {
            get
            {
                return m_Instance == null ? m_Instance = new ViewMain() : m_Instance;
            }
        }
        #endregion

        #region 重写父类方法部分
        /// <summary>
        /// Private, so instances come only through Instance; the base receives the resource name
        /// view_main and the id ImplViewId.ViewMain along with its flags.
        /// </summary>
        private ViewMain() : base("view_main", true, RyViewType.Normal, ImplViewId.ViewMain, ViewHasFixedType.Have, true, false, true) { }
        protected override void InitData()
        {
        }
        protected override void InitExternalUiElement()
        {
        }

        /// <summary>
        /// Resolves every fixed element by its name in the view; the three calls at the end must
        /// run after the lookups above, because InitTweenButton registers the click-effect list
        /// with the manager.
        /// </summary>
        protected override void InitFixdeElement()
        {
            sprite_head = GetElement<UISprite>("sprite_head");
            button_friend = GetElement<RyUEButton>("button_friend");
            button_head = GetElement<RyUEButton>("button_head");
            button_task = GetElement<RyUEButton>("button_task");
            button_mail = GetElement<RyUEButton>("button_mail");
            button_billboard = GetElement<RyUEButton>("button_billboard");
            button_shop = GetElement<RyUEButton>("button_shop");
            button_custom_formula_depot = GetElement<RyUEButton>("button_custom_formula_depot");
            button_option = GetElement<RyUEButton>("button_option");
            button_feedback = GetElement<RyUEButton>("button_feedback");
            button_activity = GetElement<RyUEButton>("button_activity");
            button_much_more = GetElement<RyUEButton>("button_much_more");
            button_sign_up = GetElement<RyUEButton>("button_sign_up");
            button_backpack = GetElement<RyUEButton>("button_backpack");
            button_formula = GetElement<RyUEButton>("button_formula");

            widget_admin = GetElement<UIWidget>("widget_admin");
            widget_much_more = GetElement<UIWidget>("widget_much_more");
            widget_formula_click_effect = GetElement<UIWidget>("widget_formula_click_effect");
            widget_backpack_click_effect = GetElement<UIWidget>("widget_backpack_click_effect");

            button_wx_test = GetElement<RyUEButton>("button_wx_test");
            button_wx_test_1 = GetElement<RyUEButton>("button_wx_test_1");
            button_wx_test_2 = GetElement<RyUEButton>("button_wx_test_2");
            button_wx_test_3 = GetElement<RyUEButton>("button_wx_test_3");
            button_achievement = GetElement<RyUEButton>("button_achievement");
            button_reset_guide = GetElement<RyUEButton>("button_reset_guide");
            button_custom_formula = GetElement<RyUEButton>("button_custom_formula");
            button_send_mail_admin = GetElement<RyUEButton>("button_send_mail_admin");

            label_much_more = GetElement<UILabel>("label_much_more");
            sprite_button_up_triangle = GetElement<UISprite>("sprite_button_up_triangle");
            // The toggles share names with the backpack and formula buttons, so clicking those
            // buttons also flips these toggles.
            toggle_backpack = GetElement<UIToggle>("button_backpack");
            toggle_formula = GetElement<UIToggle>("button_formula");

            // InitCloneObj hands the currency roots to the shop data, InitRedPorintComponents
            // finds the badges, and InitTweenButton builds the sliding buttons and the
            // click-effect list.
            InitCloneObj();
            InitRedPorintComponents();
            InitTweenButton();
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            // Each OnClicked assignment replaces any earlier handler instead of adding one, so
            // every button runs exactly one handler.
            button_friend.OnClicked = OnClickFriend;
            button_head.OnClicked = OnClickUserDetailInfoButton;
            button_task.OnClicked = OnClickTask;
            button_mail.OnClicked = OnClickMail;
            button_billboard.OnClicked = OnClickBillboard;
            button_custom_formula_depot.OnClicked = OnClickCustomFormula;
            button_option.OnClicked = OnClickButtonOption;
            button_shop.OnClicked = OnClickButtonShop;
            button_sign_up.OnClicked = OnClickSignUp;
            button_much_more.OnClicked = OnClickMuchMore;
            button_formula.OnClicked = OnClickNewFormula;
            button_backpack.OnClicked = OnClickBackPack;

            // The reset-guide button runs OnTest, which performs the admin formula query.
            button_reset_guide.OnClicked = OnTest;
            button_custom_formula.OnClicked = OnClickCustomFormula;
            // Feedback needs no request, so it issues the open event inline.
            button_feedback.OnClicked = delegate { StaticIssueEvent(EventCode.View_OpenFeedback); };
            button_achievement.OnClicked = OnClickAchievement;
            button_send_mail_admin.OnClicked = SendMailByAmdin;
            button_activity.OnClicked = OnClickButtonActivity;
            button_wx_test.OnClicked = Buy_6;
            button_wx_test_1.OnClicked = Buy_20;
            button_wx_test_2.OnClicked = Buy_60;
            button_wx_test_3.OnClicked = Buy_250;

            // Each named label is set through SetRyLabelForIl8n with the given Chinese text, which
            // covers the floating mode tips and the four test button captions.
            SetRyLabelForIl8n("label_float_classic_tip", "经典模式");
            SetRyLabelForIl8n("label_float_dare_tip", "挑战模式");
            SetRyLabelForIl8n("label_float_vrroom_tip", "Vr空间");
            SetRyLabelForIl8n("label_not_yet_tip", "敬请期待");
            SetRyLabelForIl8n("label_fight_tip", "对战模式");
            SetRyLabelForIl8n("label_test", "6智力");
            SetRyLabelForIl8n("label_test_1", "20智力");
            SetRyLabelForIl8n("label_test_2", "60智力");
            SetRyLabelForIl8n("label_test_3", "250智力");



            // NGUI calls these onChange delegates when a toggle's value changes, including changes
            // made from code in HideAllClickEffect.
            EventDelegate.Add(toggle_backpack.onChange, OnBackPachToggleValueChange);
            EventDelegate.Add(toggle_formula.onChange, OnFormulaToggleValueChange);

            // Sign-up success is watched through the ExWatchEvent extension on this view and the
            // rest through StaticWatchEvent; CloseClean removes all of them with ExRemoveEvent.
            this.ExWatchEvent(EventCode.Logic_SignUpSuccess, UpdateSignUpRedPoint);
            StaticWatchEvent(EventCode.RedPoint_FriendUpdate, OnFriendRedUpdate);
            StaticWatchEvent(EventCode.RedPoint_TaskUpdate, OnTaskRedUpdate);
            StaticWatchEvent(EventCode.Data_ActivityAllQuestUpdate, OnActivityUpdate);
            StaticWatchEvent(EventCode.Logic_StartREC, OnRECStart);
            StaticWatchEvent(EventCode.Logic_EndREC, OnRECEnd);

        }
        protected override void RegisterDynamicEvent()
        {
        }
        protected override void RegisterExternalEvent()
        {
        }
        /// <summary>
        /// Draws the head image and labels, sets admin-widget visibility, and sets the sign-up
        /// badge, which also refreshes the routine total.
        /// </summary>
        protected override void DrawFixedView()
        {
            DtoUserExtend user = GetRyData<AbsUserData>().DtoUserExtend;
            sprite_head.spriteName = user.HeadImage;
            SetAllil8nLabel();
            JudgeAdminMode();
            UpdateSignUpRedPoint();

        }
        protected override void DrawDynamicView()
        {
        }

        /// <summary>
        /// Runs after initialisation: it asks mail and friend data for their red points, recomputes
        /// the task and activity badges directly, and asks RegularNextViewManager to open whatever
        /// view follows this one.
        /// </summary>
        protected override void InitCompleted()
        {
            GetAllRedPoint();
            GetRyManager<RegularNextViewManager>().OpenNextView(RyViewId);

            // The loop-tips component is created for the label_loop_tips label and registered with
            // AddAutoDestroyObject so it is destroyed along with the view.
            var monoLoopTipsLabel = McUsing.CreatMonoLoopTipsLabel(GetElement<UILabel>("label_loop_tips"),ImplViewId.ViewMain.Literals);
            AddAutoDestroyObject(monoLoopTipsLabel);
        }

        /// <summary>
        /// Undoes the setup so the view can be rebuilt cleanly: it removes the event handlers,
        /// resets the counters, empties both lists and unregisters the click-effect list.
        /// </summary>
        protected override void CloseClean()
        {
            ExRemoveEvent(EventCode.RedPoint_FriendUpdate, OnFriendRedUpdate);
            ExRemoveEvent(EventCode.RedPoint_TaskUpdate, OnTaskRedUpdate);
            ExRemoveEvent(EventCode.Data_ActivityAllQuestUpdate, OnActivityUpdate);
            ExRemoveEvent(EventCode.Logic_StartREC, OnRECStart);
            ExRemoveEvent(EventCode.Logic_EndREC, OnRECEnd);
            ExRemoveEvent(EventCode.Logic_MouseDown, OnMouseDown);
            ExRemoveEvent(EventCode.Logic_MouseUp, OnMouseUp);
            this.ExRemoveEvent(EventCode.Logic_SignUpSuccess, UpdateSignUpRedPoint);
            friendRedPointNumber = 0;
            mailRedPointNumber = 0;
            ClickEffectWidgetList.Clear();
            MonoTweenSecPageButtonList.Clear();
            // The key must match the ViewRoot.name used by RegisterViewIntoDic in InitTweenButton,
            // or the entry stays registered.
            GetRyManager<ClickEffectViewBottomManager>().RemoveViewFromDic(ViewRoot.name);
        }
        #endregion

        #region button组件事件
        
        /// <summary>
        /// Keeps each highlight widget in step with its toggle: true shows the effect and false
        /// hides it.
        /// </summary>
        private void OnBackPachToggleValueChange()
        {
            widget_backpack_click_effect.gameObject.SetActive(toggle_backpack.value);
        }
        private void OnFormulaToggleValueChange()
        {
            widget_formula_click_effect.gameObject.SetActive(toggle_formula.value);
        }
        //处理新版本公式的点击事件
        private void OnClickNewFormula()
        {
            // Logs at error level before running the same query as the formula-library button, for
            // the cube name mc_triple_cube.
            RyDebuger.LogError("点击了新版公式，需要弹窗");
            OnChooseMc("mc_triple_cube");
        }
        //处理新版本背包的点击事件
        private void OnClickBackPack()
        {
            RyDebuger.LogError("点击了新版背包，需要弹窗");
            // Requests all items; the callback publishes the list as Data_GetUserAllItem before
            // opening the bag with the same message, so bag data is updated before the bag view
            // opens, and the backpack highlight is hidden in between.
            RyAbsProtocol.Init(McLogicCode.Item_GetAllItem).SendProtocol(p =>
            {
                DtoItemListAndPriceList itemAllMessage = p.GetMessage<DtoItemListAndPriceList>();
                this.ExIssueEvent(EventCode.Data_GetUserAllItem, itemAllMessage);
                widget_backpack_click_effect.gameObject.SetActive(false);
                this.ExIssueEvent(EventCode.View_OpenBag, itemAllMessage);
            });
        }
        #endregion

        #region 初始化与流程
        /// <summary>
        /// Sets the captions of the main buttons through SetRyLabelForIl8n; label_achievement is
        /// given the same text as the backpack.
        /// </summary>
        private void SetAllil8nLabel()
        {
            SetRyLabelForIl8n("label_mail", "邮件");
            SetRyLabelForIl8n("label_friend", "好友");
            SetRyLabelForIl8n("label_billboard", "排行榜");
            SetRyLabelForIl8n("label_task", "任务");
            SetRyLabelForIl8n("label_achievement", "背包");
            SetRyLabelForIl8n("label_shop_title", "商城");
            SetRyLabelForIl8n("label_option", "设置");
            SetRyLabelForIl8n("label_custom_formula_depot", "公式库");
            SetRyLabelForIl8n("label_feedback", "反馈");
            SetRyLabelForIl8n("label_activity", "活动");
            SetRyLabelForIl8n("label_signup", "签到");
            SetRyLabelForIl8n("label_much_more", "其他");
        }
        private void GetAllRedPoint()
        {
            // Mail and friend data are asked to fetch their red points, while task and activity
            // badges are recomputed at once from their managers.
            GetRyData<AbsMailData>().GetRedPoint();
            GetRyData<AbsFriendData>().GetRedPoint();
            OnTaskRedUpdate();
            OnActivityUpdate();
        }

        private void InitCloneObj()
        {
            // The clone roots are looked up as stamina, gold and intellect, but SaveCloneRoot
            // receives them in the order gold, intellect, stamina.
            UnityEngine.Transform stamina = GetElement<Transform>("empty_clone_root_stamina");
            UnityEngine.Transform gold = GetElement<Transform>("empty_clone_root_gold");
            UnityEngine.Transform intellect = GetElement<Transform>("empty_clone_root_intellect");
            GetRyData<StaticShopData>().SaveCloneRoot(gold, intellect, stamina);
        }
        /// <summary>
        /// 返回内置控制的admin模式的桌面
        /// </summary>
        private void JudgeAdminMode()
        {
            // True only for RuntimePlatform.WindowsEditor, so other editor platforms and every
            // built player hide widget_admin.
            bool isEditor = UnityEngine.Application.platform == RuntimePlatform.WindowsEditor ? true : false;
            widget_admin.gameObject.SetActive(isEditor);
        }
        #endregion

        #region 事件回调
        /// <summary>
        /// Maps a button name to its effect widget name, for example "button_friend" becomes
        /// "widget_friend_click_effect", and shows that widget if it is in ClickEffectWidgetList.
        /// Replace changes every "button_" in the name, and a non-string Data makes temp null, so
        /// the Replace call then throws NullReferenceException.
        /// </summary>
        private void OnMouseDown(RyEventData eventData)
        {
            string temp = eventData.Data as string;
            temp = temp.Replace("button_", "widget_") + "_click_effect";
            var widget = ClickEffectWidgetList.Find(t => t.name.Equals(temp));
            if (widget != null)
            {
                widget.gameObject.SetActive(true);
            }
        }
        private void OnMouseUp(RyEventData eventData)
        {
            // Hides every click effect on release, except much_more effects while the much-more
            // panel is open, so that button stays highlighted as long as its panel shows.
            ClickEffectWidgetList.ForEach(widget => {
                if (widget.name.Contains("much_more"))
                {                
                    if (!widget_much_more.gameObject.activeInHierarchy)
                    {
                        widget.gameObject.SetActive(false);
                    }
                }
                else
                {
                    widget.gameObject.SetActive(false);
                } 
            });
        }
        /// <summary>
        /// 点击玩家详细信息按钮
        /// </summary>
        private void OnClickUserDetailInfoButton()
        {
            StaticIssueEvent(EventCode.View_OpenUserDetail);
        }
        private void OnClickTask()
        {
            // Task data is requested through an event whose callback opens the task view; if the
            // callback data is not a List<DtoTaskDay>, the cast passes null.
            StaticIssueEvent(EventCode.Data_RequestTaskDay, null, (data)=> {
                StaticIssueEvent(EventCode.View_OpenTask, data as List<DtoTaskDay>);
            });
        }
        private void OnClickMail()
        {
            StaticIssueEvent(EventCode.View_OpenMail);
        }

        private void OnClickFriend()
        {
            // With no pending friend red points the view opens with no argument; otherwise it
            // opens with 1.
            if (friendRedPointNumber == 0)
            {
                StaticIssueEvent(EventCode.View_OpenFriend);
            }
            else
            {
                StaticIssueEvent(EventCode.View_OpenFriend, 1);
            }
        }
        private void OnClickBillboard()
        {
            this.ExIssueEvent(EventCode.View_OpenBillboard);
        }
        /// <summary>
        /// 点击成就信息按钮
        /// </summary>
        private void OnClickAchievement()
        {
            // SetIsCloseOpsat(false) keeps the HTTP module's indicator open, and ForceClose shuts
            // it in the callback whatever the result. Only Common_Success shows loading, stores
            // the items and opens the bag.
            RyAbsProtocol.Init(McLogicCode.Item_GetAllItem).SetIsCloseOpsat(false).SendProtocol(p =>
             {
                 GetRyModule<RyAbsHttpModule>().ForceClose();
                 if (p.ErrorCode == RyErrorCode.Common_Success.Value)
                 {
                     this.ExIssueEvent(RyEventCode.View_CreateLoading);                 
                     DtoItemListAndPriceList itemAllMessage = p.GetMessage<DtoItemListAndPriceList>();
                     this.ExIssueEvent(EventCode.Data_GetUserAllItem, itemAllMessage);
                     this.ExIssueEvent(EventCode.View_OpenBag, itemAllMessage);
                 
                 }
             });
        }
        /// <summary>
        /// 点击设置按钮
        /// </summary>
        private void OnClickButtonOption()
        {
            StaticIssueEvent(EventCode.View_OpenOption);
        }
        /// <summary>
        /// 点击商店按钮
        /// </summary>
        private void OnClickButtonShop()
        {
            StaticIssueEvent(EventCode.View_OpenShop);
        }
       
        /// <summary>
        /// 点击活动按钮
        /// </summary>
        private void OnClickButtonActivity()
        {
            // The loading view is shown before the activity textures are fetched, and is closed
            // with View_Close in the completion callback before the activity view opens.
            this.ExIssueEvent(RyEventCode.View_CreateLoading);
            GetRyManager<ActivityManager>().GetActivityTexture(() =>
            {
                this.ExIssueEvent(RyEventCode.View_Close);
                this.ExIssueEvent(EventCode.View_OpenActivity);
            });
        }
        /// <summary>
        /// 点击公式库按钮，打开公式库
        /// </summary>
        private void OnClickCustomFormula()
        {
            // Opens the formula library for the fixed cube name mc_triple_cube.
            OnChooseMc("mc_triple_cube");
        }       
        /// <summary>
        /// 选择创意公式
        /// </summary>
        private void OnChooseMc(string mcName)
        {          

            // Queries custom formulas for mcName. On Common_Success the depot is told it came from
            // the main view, the formula highlight is hidden and the depot opens with the result;
            // every other error code falls to Default(null).
            RyAbsProtocol.Init(McLogicCode.CustomFormula_Query).AppendData("McName", mcName).SendProtocol(protocol =>
            {
                protocol.ErrorCode.Swith(protocol).Case(RyErrorCode.Common_Success.Value, s =>
                    {
                        DtoCustomFormulaQuery user = s.GetMessage<DtoCustomFormulaQuery>();
                        McCustomFormulaManager.Instance.DepotComeFrom = ViewCustomFormulaDepot.ComeFrom.Main;
                        widget_formula_click_effect.gameObject.SetActive(false);
                        this.ExIssueEvent(EventCode.View_OpenCustomFormulaDepot, user);
                    }
                ).Default(null);
            });
        }
        /// <summary>
        /// 点击签到按钮，打开签到界面
        /// </summary>
        private void OnClickSignUp()
        {
            // Opens the sign-up view; the badge changes only when Logic_SignUpSuccess later fires
            // UpdateSignUpRedPoint.
            this.ExIssueEvent(EventCode.View_OpenSignup);
        }
        /// <summary>
        /// 点击更多按钮，显示
        /// </summary>
        private void OnClickMuchMore()
        {
            // Toggles the panel on its hierarchy state and turns the arrow with it: closing sets z
            // to 0 and opening sets z to 180.
            if (widget_much_more.gameObject.activeInHierarchy)
            {
                widget_much_more.gameObject.SetActive(false);
                this.sprite_button_up_triangle.transform.localRotation = Quaternion.Euler(0,0,0);
            }
            else
            {
                widget_much_more.gameObject.SetActive(true);
                this.sprite_button_up_triangle.transform.localRotation = Quaternion.Euler(0,0,180);
            }
            
        }
        private void WxPay()
        {
        }
        #endregion
        #region 红点
        /// <summary>
        /// Finds the badge sprites and count labels by name; InitFixdeElement calls this before any
        /// red-point handler can run.
        /// </summary>
        private void InitRedPorintComponents()
        {
            sprite_redpoint_bg_friend = GetElement<UISprite>("sprite_redpoint_bg_friend");
            sprite_redpoint_bg_task = GetElement<UISprite>("sprite_redpoint_bg_task");
            sprite_redpoint_bg_activity = GetElement<UISprite>("sprite_redpoint_bg_activity");
            //红点
            sprite_puzzlers_red_point = GetElement<UISprite>("sprite_puzzlers_red_point");
            sprite_routine_red_point = GetElement<UISprite>("sprite_routine_red_point");
            sprite_backpack_red_point = GetElement<UISprite>("sprite_backpack_red_point");



            sprite_redpoint_bg_sign_up = GetElement<UISprite>("sprite_redpoint_bg_sign_up");

            label_redpoint_number_friend = GetElement<UILabel>("label_redpoint_number_friend");
            label_redpoint_number_task = GetElement<UILabel>("label_redpoint_number_task");
            label_redpoint_number_activity = GetElement<UILabel>("label_redpoint_number_activity");

            label_puzzlers_rp_num = GetElement<UILabel>("label_puzzlers_rp_num");
            label_routine_rp_num = GetElement<UILabel>("label_routine_rp_num");
            label_backpack_rp_num = GetElement<UILabel>("label_backpack_rp_num");

            label_redpoint_number_sign_up = GetElement<UILabel>("label_redpoint_number_sign_up");
        }
        private void OnFriendRedUpdate(RyEventData ryEventData)
        {
            // The event data is unboxed straight to int, so any payload other than a boxed int
            // throws InvalidCastException.
            var number = (int)ryEventData.Data;
            // The same count drives both the friend badge and the puzzlers badge; for example 3
            // shows both and sets both labels to "3", while 0 hides both.
            friendRedPointNumber = number;
            if (friendRedPointNumber == 0)
            {
                sprite_redpoint_bg_friend.gameObject.SetActive(false);
                sprite_puzzlers_red_point.gameObject.SetActive(false);
            }
            else
            {
                sprite_redpoint_bg_friend.gameObject.SetActive(true);
                sprite_puzzlers_red_point.gameObject.SetActive(true);
                label_redpoint_number_friend.text = friendRedPointNumber.ToString();
                label_puzzlers_rp_num.text = friendRedPointNumber.ToString();
            }

        }
        private void OnTaskRedUpdate(RyEventData eventData = null)
        {
            // The count comes from QuestManager.AddUpRedPoind rather than from the event data, so
            // this can also be called with no argument.
            var number = GetRyManager<QuestManager>().AddUpRedPoind;
            if (number == 0)
            {
                sprite_redpoint_bg_task.gameObject.SetActive(false);
                // Hides the routine badge only if the activity badge is not showing a nonzero
                // count; for example task 0 with activity label "2" leaves it visible.
                if (CurrentActivityRedPointNum == 0)// 如果存在活动的红点，那么不删除routine的图标
                {
                    sprite_routine_red_point.gameObject.SetActive(false);
                }


            }
            else
            {
                sprite_redpoint_bg_task.gameObject.SetActive(true);
                label_redpoint_number_task.text = number.ToString();

            }
            // The routine badge is then set again from the full total, which settles its final
            // state whatever the branch above did.
            CalRoutineRedPoint();
        }
        private void OnActivityUpdate(RyEventData eventData = null)
        {
            // Mirrors OnTaskRedUpdate, using ActivityManager.RedPointNum and checking the task
            // badge before hiding the routine badge.
            var number = GetRyManager<ActivityManager>().RedPointNum;
            if (number == 0)
            {
                sprite_redpoint_bg_activity.gameObject.SetActive(false);
                if (CurrentTaskRedPointNum == 0) // 与task同理，若果task存在，那么集合的红点显示出来
                {
                    sprite_routine_red_point.gameObject.SetActive(false);
                }

            }
            else
            {
                sprite_redpoint_bg_activity.gameObject.SetActive(true);
                label_redpoint_number_activity.gameObject.SetActive(true);
                label_redpoint_number_activity.text = number.ToString();

            }
            CalRoutineRedPoint();
        }

        private void UpdateSignUpRedPoint(RyEventData eventData = null)
        {
            // A day not yet signed shows the badge with a fixed count of "1".
            var isSignUpYet = GetRyData<AbsUserData>().TodaySignUpYet;
            if (isSignUpYet)
            {
                sprite_redpoint_bg_sign_up.gameObject.SetActive(false);
            }
            else
            {
                sprite_redpoint_bg_sign_up.gameObject.SetActive(true);
                label_redpoint_number_sign_up.text = "1";
            }
            CalRoutineRedPoint();

        }
        /// <summary>
        /// Sums ActivityManager.RedPointNum, QuestManager.AddUpRedPoind and 1 if today's sign-up is
        /// not done; for example 2, 3 and unsigned give 6, so the badge shows "6", while 0, 0 and
        /// signed hide it.
        /// </summary>
        private void CalRoutineRedPoint()
        {
            var taskCount = GetRyManager<ActivityManager>().RedPointNum;
            var activityCount = GetRyManager<QuestManager>().AddUpRedPoind;
            var signCount = GetRyData<AbsUserData>().TodaySignUpYet == true ? 0 : 1;
            var total = taskCount + activityCount + signCount;
            if (total == 0)
            {
                sprite_routine_red_point.gameObject.SetActive(false);
            }
            else
            {
                sprite_routine_red_point.gameObject.SetActive(true);
                label_routine_rp_num.text = total.ToString();
            }
        }
        /// <summary>
        /// Reads the activity count back from the UI: 0 if its badge sprite is inactive or the
        /// label is empty, otherwise Convert.ToInt32 of the text, which throws FormatException on
        /// non-numeric text.
        /// </summary>
        int CurrentActivityRedPointNum
        {
            get
            {
                if (!sprite_redpoint_bg_activity.gameObject.activeSelf) return 0;

                return label_redpoint_number_activity.text.IsNullOrEmpty() ? 0 : Convert.ToInt32(label_redpoint_number_activity.text);
            }
        }
        /// <summary>
        /// Reads the task count back from the UI the same way as CurrentActivityRedPointNum.
        /// </summary>
        int CurrentTaskRedPointNum
        {
            get
            {
                if (!sprite_redpoint_bg_task.gameObject.activeSelf) return 0;
                return label_redpoint_number_task.text.IsNullOrEmpty() ? 0 : Convert.ToInt32(label_redpoint_number_task.text);
            }
        }
        #endregion

        #region reset guide
        private void OnTest()
        {
            // Runs the admin formula query; on success it saves "AdminMode" to ExtraData with 11
            // and true, opens the depot with the result and then switches the depot instance into
            // AdminMode; any other code goes to Default(null).
            RyAbsProtocol.Init(McLogicCode.CustomFormula_QueryByAdmin).AppendData("admin", "admin").SendProtocol(protocol =>
            {
                protocol.ErrorCode.Swith(protocol).Case(RyErrorCode.Common_Success.Value, s =>
                    {
                        DtoCustomFormulaQuery user = s.GetMessage<DtoCustomFormulaQuery>();
                        GetRyData<ExtraData>().SaveData("AdminMode", 11, true);                    
                        this.ExIssueEvent(EventCode.View_OpenCustomFormulaDepot, user);

                        ViewCustomFormulaDepot.Instance.AdminMode();


                    }).Default(null);
            });
        }
        #endregion

        #region 微信群分享
        /// <summary>
        /// admin模式下可以发测试的邮件，完成走测试服的目标，正式发邮件的时候记得修改编辑模式下的逻辑
        /// </summary>
        private void SendMailByAmdin()
        {

            // Fixed announcement text that is sent as the mail content.
            string content = "各位亲爱的魔宝好！本次“魔方创意拼的活动”的投稿日期截至18日哦！在玩游戏但还未参与的魔宝可以抓住活动最后的小尾巴，进入到公式库中录制您的图案并提交审核！如果您还未关注我们，切记搜索并关注公众号：example_official  时刻查看该活动进程。";
            RyAbsProtocol.Init(McLogicCode.Mail_SendMailByAdmin).AppendData("content", content)
                .SendProtocol(p => {
                    // Only success gives feedback as a float tip; a failure shows nothing.
                    if (p.ErrorCode == RyErrorCode.Common_Success.Value)
                    {
                        this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "发送成功");                          
                    }
                });
        }
        #endregion
        #region buy
        /// <summary>
        /// Wired to button_wx_test but has an empty body, so clicking it does nothing.
        /// </summary>
        private void Buy_6()
        {
        }

        private void Buy_20()
        {
            // Issues the level-detail event and then the introduce event, both for
            // mc_double_triangle.
            this.ExIssueEvent(EventCode.View_OpenClassicLevelDetail, "mc_double_triangle");
            this.ExIssueEvent(EventCode.View_OpenClassicMcIntroduce, "mc_double_triangle");
        }
        private void Buy_60()
        {
            // Same indicator handling as OnClickAchievement: it keeps the indicator open, calls
            // ForceClose in the callback, and shows a float tip only on success.
            RyAbsProtocol.Init(McLogicCode.Item_AdminGetAllItem).AppendData("admin","admin").SetIsCloseOpsat(false).SendProtocol(p =>
            {
                GetRyModule<RyAbsHttpModule>().ForceClose();
                if (p.ErrorCode == RyErrorCode.Common_Success.Value)
                {
                    this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "获取成功，请等待邮件");
                }
            });
        }
        /// <summary>
        /// Wired to button_wx_test_3 but has an empty body.
        /// </summary>
        private void Buy_250()
        {
        }
        #endregion

        #region AutherDo
        /// <summary>
        /// Watched on Logic_StartREC and Logic_EndREC but has empty bodies, so recording events
        /// change nothing here.
        /// </summary>
        private void OnRECStart(RyEventData eventData)
        {

        }
        private void OnRECEnd(RyEventData eventData)
        {
        }
        #endregion
        #region sliding button
        /// <summary>
        /// For each sliding button it builds four factories, passed to Init in the order open move,
        /// close move, arrow to 180 and arrow to 0. The open/close y positions are 136/-58 for
        /// puzzlers and system and 183/-100 for routine.
        /// </summary>
        void InitTweenButton()
        {
            SetRyLabelForIl8n("label_puzzlers", "魔友");
            SetRyLabelForIl8n("label_routine", "日常");
            SetRyLabelForIl8n("label_formula", "公式库");
            SetRyLabelForIl8n("label_backpack", "背包");
            SetRyLabelForIl8n("label_system", "系统");
            widget_puzzlers_click_effect = GetElement<UIWidget>("widget_puzzlers_click_effect");
            widget_routine_click_effect = GetElement<UIWidget>("widget_routine_click_effect");
            widget_system_click_effect = GetElement<UIWidget>("widget_system_click_effect");
            UISprite arrow_puzzles = GetElement<UISprite>("sprite_arrow_puzzles");
            UISprite arrow_routine = GetElement<UISprite>("sprite_arrow_routine");
            UISprite arrow_system = GetElement<UISprite>("sprite_arrow_system");

            secPageButton_button_puzzlers = GetTweenButton("button_puzzlers");
            UISprite sprite_puzzlers = GetElement<UISprite>("sprite_puzzlers_sec_page_background");
            // Each factory creates a tweener only when invoked, so the element lookups above are
            // captured by the lambdas and reused on every call.
            var q1 = new CreatTweenerForSecPageButton(() => { return CreaterTweenerForMoNoButton(sprite_puzzlers, 136,() => {                
                widget_puzzlers_click_effect.gameObject.SetActive(true);
            }); 
            
            });
            var q2 = new CreatTweenerForSecPageButton(() => { return CreaterTweenerForMoNoButton(sprite_puzzlers, -58, () => { widget_puzzlers_click_effect.gameObject.SetActive(false); }); });
            var q3 = new CreatTweenerForSecPageButton(() => { return CreatSpriteArrowTweenFormMonoButton(arrow_puzzles, false); });
            var q4 = new CreatTweenerForSecPageButton(() => { return CreatSpriteArrowTweenFormMonoButton(arrow_puzzles, true); });

            secPageButton_button_puzzlers.Init(q1, q2, q3, q4);

            secPageButton_button_routine = GetTweenButton("button_routine");
            UISprite sprite_routine = GetElement<UISprite>("sprite_routine_sec_page_background");
            var q5 = new CreatTweenerForSecPageButton(() => { return CreaterTweenerForMoNoButton(sprite_routine, 183,()=> { widget_routine_click_effect.gameObject.SetActive(true); }); });
            var q6 = new CreatTweenerForSecPageButton(() => { return CreaterTweenerForMoNoButton(sprite_routine, -100,() => { widget_routine_click_effect.gameObject.SetActive(false); }); });
            var q7 = new CreatTweenerForSecPageButton(() => { return CreatSpriteArrowTweenFormMonoButton(arrow_routine, false); });
            var q8 = new CreatTweenerForSecPageButton(() => { return CreatSpriteArrowTweenFormMonoButton(arrow_routine, true); });
            secPageButton_button_routine.Init(q5, q6, q7, q8);
            secPageButton_button_system = GetTweenButton("button_system");
            UISprite sprite_system = GetElement<UISprite>("sprite_system_sec_page_background");
            var q9 = new CreatTweenerForSecPageButton(() => { return CreaterTweenerForMoNoButton(sprite_system, 136,() => { widget_system_click_effect.gameObject.SetActive(true); }); });
            var q10 = new CreatTweenerForSecPageButton(() => { return CreaterTweenerForMoNoButton(sprite_system, -58,() => { widget_system_click_effect.gameObject.SetActive(false); }); });
            var q11 = new CreatTweenerForSecPageButton(() => { return CreatSpriteArrowTweenFormMonoButton(arrow_system, false); });
            var q12 = new CreatTweenerForSecPageButton(() => { return CreatSpriteArrowTweenFormMonoButton(arrow_system, true); });
            secPageButton_button_system.Init(q9, q10, q11, q12);


            // Only these seven widgets go into the list, so the puzzlers, routine, system, formula
            // and backpack effects are handled by their own tween callbacks and toggles instead.
            ClickEffectWidgetList.Add(GetElement<UIWidget>("widget_friend_click_effect"));
            ClickEffectWidgetList.Add(GetElement<UIWidget>("widget_billboard_click_effect"));
            ClickEffectWidgetList.Add(GetElement<UIWidget>("widget_sign_up_click_effect"));
            ClickEffectWidgetList.Add(GetElement<UIWidget>("widget_activity_click_effect"));
            ClickEffectWidgetList.Add(GetElement<UIWidget>("widget_task_click_effect"));
            ClickEffectWidgetList.Add(GetElement<UIWidget>("widget_feedback_click_effect"));
            ClickEffectWidgetList.Add(GetElement<UIWidget>("widget_option_click_effect"));

            // Registered under ViewRoot.name; CloseClean removes the entry with the same key.
            GetRyManager<ClickEffectViewBottomManager>().RegisterViewIntoDic(ViewRoot.name,ClickEffectWidgetList);
        }
        /// <summary>
        /// 归零按钮上的动作
        /// </summary>
        public void HideAllClickEffect()
        {
            ClickEffectWidgetList.ForEach(widget => widget.gameObject.SetActive(false));
            MonoTweenSecPageButtonList.ForEach(mono => mono.NotChoose());
            toggle_backpack.value = false;
            toggle_formula.value = false;
        }
        /// <summary>
        /// 获得一个伸缩按钮
        /// </summary>
        /// <param name="buttonName"></param>
        /// <returns></returns>
        MonoTweenSecPageButton GetTweenButton(string buttonName)
        {
            // Each call adds the button to MonoTweenSecPageButtonList, so fetching the same name
            // twice adds it twice.
            MonoTweenSecPageButton returnValue = GetElement<MonoTweenSecPageButton>(buttonName);
            MonoTweenSecPageButtonList.Add(returnValue);
            return returnValue;
        }
        DoTween.Tweener CreaterTweenerForMoNoButton(UISprite background, float y, Action alsoDo = null, float duration = 0.2f)
        {
            // DOTween's SetAutoKill(false) keeps the tweener alive after it completes, so it can
            // be replayed; with the default duration of 0.2 the background slides to the local y
            // value in 0.2 seconds.
            var tweener = background.transform.DOLocalMoveY(y, duration).SetAutoKill(false);
            // alsoDo runs at once when the tweener is created, not when it finishes, so the click
            // effect switches as soon as the factory is invoked.
            if (alsoDo != null) alsoDo();
            return tweener;
        }
        /// <summary>
        /// 制作一个旋转动作
        /// </summary>
        /// <param name="sprite"></param>
        /// <param name="isUP"></param>
        /// <param name="duration"></param>
        /// <returns></returns>
        DoTween.Tweener CreatSpriteArrowTweenFormMonoButton(UISprite sprite, bool isUP, float duration = 0.2f)
        {
            // isUP true rotates to z 0 and false to z 180, the same convention the much-more arrow
            // uses; SetAutoKill(false) keeps the tween reusable.
            var tween = sprite.transform.DOLocalRotate(new Vector3(0, 0, isUP ? 0 : 180), duration).SetAutoKill(false);
            return tween;
        }
        #endregion
    }
}
