/*
 * Routes UI events to the opening and closing of panels. A per-thread singleton view module
 * registers itself with the frame through SetToFrame, and its RegisterCareEvent override
 * subscribes one handler per event code. Most handlers are a single call to the inherited
 * CreateView with a view id, a payload and the matching view's Init, sometimes with an extra
 * callback. Closing goes through ClosePreViewReturn, which uses the inherited _noFixedViewStack
 * and fixedViewStack: it closes the top view or a named popup, reactivates the new top, and shows
 * or hides the top fixed panel according to the new top's HasFixed value. ReturnInit closes
 * everything in both stacks and reissues the login-mode event, and ProcessOtherLogin leads there
 * through a dialog.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Implement;
using Implement.View;
using Rycommon.Debug;
using Rycommon.Event;
using Rycommon.Frame;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.View;
using Velmelor.View.Ngui;
using UnityEngine;
using View.ViewScript;
using Com.Dorvilio.Game;


namespace Implement
{
	//视图管理器
	/// <summary>
	/// 玩家面板管理器
	/// </summary>
	public sealed class McViewModule : RyAbsViewModule
	{
	    /// <summary>
	    /// ThreadStatic gives every thread its own copy of this field. Reading Instance from a
	    /// second thread therefore builds a separate module that has not gone through Init, while
	    /// the frame keeps whichever module SetToFrame registered first.
	    /// </summary>
	    [ThreadStatic] private static McViewModule _instance;
        #region 单例模式

        /// <summary>
        /// Creates the module lazily on first read and returns the same object on that thread
        /// afterwards. Because the constructor is private, no code outside this class can create
        /// another instance.
        /// </summary>
        private static McViewModule Instance { get { return _instance ?? (_instance = new McViewModule()); } }
        private McViewModule()
        {
        }

        /// <summary>
        /// Registers the module with the frame only when no RyAbsViewModule service is set yet.
        /// Later calls create nothing and only log a message.
        /// </summary>
        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsViewModule>())
            {
                RyAbsViewModule viewModule = Instance;
                // Init runs before SetRyModule, so the frame never receives a module that has not
                // been initialized.
                viewModule.Init();
                RyAbsFrame.SetRyModule(viewModule);
            }
            else 
            {
                // The message formats Instance through its ToString. On a thread that never
                // created the module, reading Instance here also constructs one.
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }

        #endregion

        #region 成员函数

        /// <summary>
        /// 重置服务类的Id
        /// </summary>
        protected override void ResetServiceId()
        {
            // Overrides the base reset so that the inherited RyModuleId always reads View for this
            // module.
            RyModuleId = RyModuleId.View;
        }

        protected override void CreateFixed()
        {
            // The payment panel is built here with no payload, using the same CreateView pattern
            // as the event handlers below, rather than in response to an event.
            CreateView(ImplViewId.ViewPay, null, ViewPay.Instance.Init);
        }
        //函数集合
        /// <summary>
        /// 键盘优先级选择的注册事件
        /// </summary>
        public override void RegisterCareEvent()
        {
            // Calling the base first keeps whatever subscriptions the base class makes. Each
            // ExWatchEvent below binds one event code to one method of this module.
            base.RegisterCareEvent();
            #region RyuEvent


            // Framework codes from RyEventCode come first: startup, mounting, dialog creation,
            // taps outside a panel, closing, loading, float tips, duplicate login and the return
            // to the initial state.
            this.ExWatchEvent(RyEventCode.View_InitFirst, ViewInit);
            this.ExWatchEvent(RyEventCode.View_Mount, MountView);//View_Mount
            this.ExWatchEvent(RyEventCode.View_CreateDialog, CreateViewDialog);
            this.ExWatchEvent(RyEventCode.View_ClickWigetRoot, ClickWidgetRoot);
            // View_Close and every per-view return code further down end in ClosePreViewReturn, so
            // all of them close views by the same rules.
            this.ExWatchEvent(RyEventCode.View_Close, ClosePreViewReturn);
            this.ExWatchEvent(RyEventCode.View_CreateOpsat, CreateOPSAT);
            this.ExWatchEvent(RyEventCode.View_CreateLoading,CreateLoading);
            this.ExWatchEvent(RyEventCode.View_CreateFloatTip, CreateFloatTip);
            // App_OtherLogin opens a dialog whose callback issues App_ReturnInit. That code is
            // watched a few lines below by ReturnInit, which closes every view.
            this.ExWatchEvent(RyEventCode.App_OtherLogin, ProcessOtherLogin);
            this.ExWatchEvent(RyEventCode.View_CloseAllSkip, OnCloseAllSkip);
            this.ExWatchEvent(RyEventCode.App_ReturnInit, ReturnInit);

            // Game-specific codes from EventCode follow. Each opens one panel through CreateView
            // or, for the return codes, closes one through ClosePreViewReturn.
            this.ExWatchEvent(EventCode.View_OpenMask, View_OpenMask);
            this.ExWatchEvent(EventCode.View_OpenLogin, OpenViewLogin);
            this.ExWatchEvent(EventCode.View_EnterGame, OpenViewMian);
            this.ExWatchEvent(EventCode.View_OpenFriend, OpenViewFriend);
            this.ExWatchEvent(EventCode.View_OpenUserDetail, OpenViewUserDetailInfo);
            this.ExWatchEvent(EventCode.View_FriendReturn, ViewFriendReturn);
            this.ExWatchEvent(EventCode.View_UserDetailReturn, ViewUserDetailReturn);
            this.ExWatchEvent(EventCode.View_OpenTask, OpenViewTask);
            this.ExWatchEvent(EventCode.View_TaskReturn, ViewTaskReturn);
            this.ExWatchEvent(EventCode.View_OpenMcSelect, OpenMcSelect);
            this.ExWatchEvent(EventCode.View_OpenMail, OpenViewMail);
            this.ExWatchEvent(EventCode.View_OpenBillboard, OpenViewBillboard);
            this.ExWatchEvent(EventCode.View_BillboardRetrun, ViewBillboardReturn);
            this.ExWatchEvent(EventCode.View_OpenMailSendGift, OpenViewMailSendGift);
            this.ExWatchEvent(EventCode.View_OpenFriendRequestOption, OpenViewFriendRequestOption);
            this.ExWatchEvent(EventCode.View_OpenOption, OpenViewOption);
            this.ExWatchEvent(EventCode.View_OptionReturn, ViewOptionReturn);
            this.ExWatchEvent(EventCode.View_OpenSignup, OpenViewSignup);
            this.ExWatchEvent(EventCode.View_SignupReturn, ViewSignupReturn);
            this.ExWatchEvent(EventCode.View_ShopReturn, ViewShopReturn);
            this.ExWatchEvent(EventCode.View_OpenShop, OpenViewShop);
            this.ExWatchEvent(EventCode.View_OpenPlayClassic, OpenViewPlayClassic);
            this.ExWatchEvent(EventCode.View_PlayClassicReturn, ViewPlayClassicReturn);
            this.ExWatchEvent(EventCode.View_OpenLevelFinish, OpenViewLevelFinish);
            this.ExWatchEvent(EventCode.View_OpenVrRoom, OpenViewVrRoom);
            this.ExWatchEvent(EventCode.View_OpenChallangeDiffcultyChose, OpenChallangeDiffcultyChose);
            this.ExWatchEvent(EventCode.View_LevelFinishReturn, LevelFinishReturn);
            this.ExWatchEvent(EventCode.View_OpenFight, OpenViewFight);
            this.ExWatchEvent(EventCode.View_OpenFightDialog, OpenVIewFightDialog);
            this.ExWatchEvent(EventCode.View_FightReturn, ViewFightReturn);
            this.ExWatchEvent(EventCode.View_OpenFightFinish, OpenViewFightFinish);
            this.ExWatchEvent(EventCode.View_FightFinishReturn, ViewFightFinishReturn);
            this.ExWatchEvent(EventCode.View_FightDialogReturn, ViewFightDialogReturn);
            this.ExWatchEvent(EventCode.View_OpenFeedback, OpenFeedback);
            this.ExWatchEvent(EventCode.View_OpenDialogWithSprite, OpenViewDialogWithSprite);
            this.ExWatchEvent(EventCode.View_OpenMcList, OpenViewMcList);
            this.ExWatchEvent(EventCode.View_OpenNotice, OpenViewNotice);
            this.ExWatchEvent(EventCode.View_SignUpReturn, OnSignUpReturn);
            this.ExWatchEvent(EventCode.View_OpenPlayTarget, OpenViewPlayTarget);
            this.ExWatchEvent(EventCode.View_OpenGuide,OpenViewGuide);
            this.ExWatchEvent(EventCode.View_OpenChangeHead, OpenChangeHead);
            this.ExWatchEvent(EventCode.View_OpenMcFormula, OpenFormula);
            this.ExWatchEvent(EventCode.View_OpenLoopNotice, OpenLoopNotice);
            this.ExWatchEvent(EventCode.View_OpenLoopNoticeNoFixed, OpenLoopNoticeNoFixed);
            this.ExWatchEvent(EventCode.View_OpenFormulaDialog, OpenFormulaDialog);
            this.ExWatchEvent(EventCode.View_OpenMcSkin, OpenMcSkin);
            this.ExWatchEvent(EventCode.View_OpenVisitingCard, OnOpenVisitingCard);
            this.ExWatchEvent(EventCode.View_OpenUserNationality,OnOpenUserNationality);
            this.ExWatchEvent(EventCode.View_OpenDareBuyDialog,OnOpenDareBuyDialog);
            this.ExWatchEvent(EventCode.View_OpenLoadSlot,OnOpenLoadSlot);
            this.ExWatchEvent(EventCode.View_OpenSavedSlot, OnOpenSaveSlot);
            this.ExWatchEvent(EventCode.View_OpenOtherVisitingCard, OpenOtherVistingCard);
            this.ExWatchEvent(EventCode.View_OpenBuyMcDialog, OnOpenBuyMcDialog);
            this.ExWatchEvent(EventCode.View_OpenPlayTargetShort, OnOpenPlayTargetShort);
            this.ExWatchEvent(EventCode.View_OpenViewDialogWithCancel,OnOpenViewDialogWithCancel);
            this.ExWatchEvent(EventCode.View_OpenViewMcDetailList,OpenViewMcDetailList);
            this.ExWatchEvent(EventCode.View_OpenViewFightRoomList,OpenViewFightRoomList);
            //Socket部分
            this.ExWatchEvent(EventCode.View_OpenSocketFightRequestDialogSender, OpenSocketFightRequestDialogSender); 
            // The socket room and match panels are opened like every other panel here. The event
            // object is forwarded unchanged.
            this.ExWatchEvent(EventCode.View_OpenSocketFightRoom, OpenSocketFightRoom);   
            this.ExWatchEvent(EventCode.View_OpenViewSocketFightMcPlaying, OpenSocketMcPlaying);
            this.ExWatchEvent(EventCode.View_OpenGetNewMc, OpenViewGetNewMc);   
            this.ExWatchEvent(EventCode.View_OpenLoginModeChoose, OpenViewLoginModeChoose); 
            this.ExWatchEvent(EventCode.View_OpenFightSponsor, OpenViewFightSponsor); 
            this.ExWatchEvent(EventCode.View_OpenFormulaTranscribe,OpenViewFormulaTranscribe);
            this.ExWatchEvent(EventCode.View_OpenPluralityColorCorner,OpenPluralityColorCorner);
            this.ExWatchEvent(EventCode.View_OpenCustomFormulaDepot,OpenCustomFormulaDepot);
            this.ExWatchEvent(EventCode.View_OpenCustomFormulaAdminChangeStatus,OpenCustomFormulaAdminChangeStatus);
            this.ExWatchEvent(EventCode.View_OpenCustomFormula,OpenCustomFormula);
            this.ExWatchEvent(EventCode.View_OpenCustomFormulaTrianscribePriceList,OpenCustomFormulaTrianscribePriceList);
            this.ExWatchEvent(EventCode.View_OpenSendMailContent, OpenSendMailContent);
            this.ExWatchEvent(EventCode.View_OpenMailContent, OpenMailContent);
            this.ExWatchEvent(EventCode.View_OpenShowGetGoods, OpenShowGetGoods);
            this.ExWatchEvent(EventCode.View_OpenPayChannelChoose,OpenPayChannelChoose);
            this.ExWatchEvent(EventCode.View_OpenNewPlayerGift,OpenNewPlayerGift);
            this.ExWatchEvent(EventCode.View_OpenPlayTargetFight,OpenPlayTargetFight);
            this.ExWatchEvent(EventCode.View_OpenActivity,OpenActivity);
            this.ExWatchEvent(EventCode.View_OpenShowAwards,OpenShowAwards);
            this.ExWatchEvent(EventCode.View_OpenSystemMailContent, View_OpenSystemMailContent);
            this.ExWatchEvent(EventCode.View_OpenFirstPay, OpenFirstPay);
            this.ExWatchEvent(EventCode.View_OpenNoticeInMain,OpenNoticeInMain);
            this.ExWatchEvent(EventCode.View_OpenItemDialog,OpenItemDialog);
            this.ExWatchEvent(EventCode.View_OpenBag,OpenBag);
            this.ExWatchEvent(EventCode.View_OpenDialogWithBlueBackground, OpenDialogWithBlueBackground);          //重制的视图
            this.ExWatchEvent(EventCode.View_OpenPayActivityNotice,OpenPayActivityNotice);
            this.ExWatchEvent(EventCode.View_OpenMcSkinListForFormulaTranscribe, OpenMcSkinListForFormulaTranscribe);
            this.ExWatchEvent(EventCode.View_OpenDareRankingMatchBillboard,OpenDareRankingMatchBillboard);
            this.ExWatchEvent(EventCode.View_OpenClassicMcIntroduce,OpenClassicMcIntroduce);       
            this.ExWatchEvent(EventCode.View_OpenClassicLevelDetail,OpenClassicLevelDetail);  
            this.ExWatchEvent(EventCode.View_OpenUpdateGame,OpenUpdateGame);
            this.ExWatchEvent(EventCode.View_OpenItemShow,OpenItemShow);
            //打开无尽模式视图
            this.ExWatchEvent(EventCode.View_OpenPlayEndless,OpenPlayEndless);

            #endregion
        }

        /// <summary>
        /// Clears the whole UI and then goes back to choosing a login mode. ProcessOtherLogin's
        /// dialog reaches this through App_ReturnInit.
        /// </summary>
        protected override void ReturnInit(RyEventData ryEventData)
        {
            //关闭栈中的所有视图
            var list1 = new List<IRyNguiViewBase>();
            // Both stacks are copied into one list before any Close runs, so the loop never
            // enumerates a stack that Close may change. Non-fixed views are closed first, then
            // fixed ones, each in its stack's enumeration order.
            list1.AddRange(_noFixedViewStack.ToList());
            list1.AddRange(fixedViewStack.ToList());
            foreach (var item in list1)
            {
                Close(item);
            }

            // After the stacks are cleared, this event carries ShowLoginModeChoose as its data.
            // OpenViewLoginModeChoose in this module receives it and forwards the whole event to
            // the login-mode view.
            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLoginModeChoose,ViewLoginModeChoose.DefaultShowLoginMode.ShowLoginModeChoose);
        }

        
        private void View_OpenMask(RyEventData ryEventData)
        {
            // The mask view is created with no payload, so any data carried by View_OpenMask is
            // dropped.
            CreateView(ImplViewId.ViewMask, null, mc_view_mask.Instance.Init);
        }

        /// <summary>
        /// 初始化文件
        /// </summary>
        protected override void ViewInit(RyEventData eventData)
        {
            // Startup begins with the flash logo, created on View_InitFirst without a payload.
            CreateView(ImplViewId.ViewFlashLogo, null, ViewFlashLogo.Instance.Init);
        }

        /// <summary>
        /// 关闭当前视图返回到上一个界面
        /// </summary>
        private void ClosePreViewReturn(RyEventData eventData)
        {
            //事件指明的弹出视图（非常规视图，其上可能已压入常规视图）关闭它自己，否则销毁当前视图
            var currentView = _noFixedViewStack.FirstOrDefault(view => view == eventData.Data && view.RyViewInfo.ViewType != RyViewType.Normal) ?? _noFixedViewStack.Peek();
            // currentView comes from FirstOrDefault falling back to Peek. If Data is null, or
            // refers to a Normal view, nothing matches and the top of the stack is closed. If Data
            // refers to a non-Normal view lower in the stack, that view is closed even though it
            // is not on top. The match uses the == operator against the event's Data object.
            Debug.LogWarning("当前即将关闭的视图为："+currentView.AssetName);

            // The closed view is gone before Peek is called again, so the next line reactivates
            // the view that is now on top, not the one just closed.
            Close(currentView);
            _noFixedViewStack.Peek().Active();
            
            //关于判断是否有常驻面板的代码块
            if(fixedViewStack.Count<=0)
            {
                // With no fixed panel on its stack, there is nothing to show or hide, so the
                // method ends after reactivating the top view.
                return;
            }
            // The top fixed panel's visibility is decided by the HasFixed value of the view now on
            // top of the non-fixed stack, not by the view that was just closed.
            var viewHasFixedType = _noFixedViewStack.Peek().HasFixed;
            var checkFixed = fixedViewStack.Peek();

            //如果判断依据是UNdefine
            if (viewHasFixedType == ViewHasFixedType.Ignore)
            {
                // Ignore means the top view defers. The first view in the stack's enumeration
                // order whose HasFixed is not Ignore decides instead. For views enumerated as
                // Ignore, Ignore, NotHave, the third one decides and the fixed panel is hidden.
                // LINQ First throws InvalidOperationException when every view in the stack is
                // Ignore.
                var judge =
                    _noFixedViewStack.ToList()
                        .First(view => view.HasFixed != ViewHasFixedType.Ignore);
                JudgeHaveFixedView(checkFixed,judge.HasFixed);
            }
            else
            {
                // A top view marked Have or NotHave is applied directly, without looking further
                // down the stack.
                JudgeHaveFixedView(checkFixed, viewHasFixedType);
            }

            
        }

        /// <summary>
        /// 根据前一个界面处理新界面的常驻性
        /// </summary>
        private void JudgeHaveFixedView(IRyViewBase iRyViewBase, ViewHasFixedType type)
        {
            // NotHave hides the given panel and Have activates it. Any other value, such as
            // Ignore, leaves the panel as it was, so calling this with Ignore is a no-op.
            if (type == ViewHasFixedType.NotHave)
            {
                iRyViewBase.Hide();
            }
            else if(type == ViewHasFixedType.Have)
            {
                iRyViewBase.Active();
            }
        }

        /// <summary>
        /// 有其他相同账号登录的情况
        /// </summary>
        private void ProcessOtherLogin(RyEventData eventData)
        {
            // The lambda is the dialog's callback. It issues App_ReturnInit, which makes
            // ReturnInit close every view and reopen login-mode selection. The boolean flags and
            // null slots are options defined by RyViewDialogInfo.
            var viewInfo = new RyViewDialogInfo("账号在其他地方登录了", null, null,
            () =>
            {
                //暴力型操作
                this.ExIssueEvent(RyEventCode.App_ReturnInit);
            }, true, false, false);
            // Localized texts fetched by numeric index from IliNModule are attached to the dialog
            // info before it is sent.
            viewInfo.SetIl8n(IliNModule.GetIl8NTxtByIndex(10010001), IliNModule.GetIl8NTxtByIndex(10010002));
            // The dialog is not created directly here. It is sent as View_CreateDialog, which
            // CreateViewDialog in this module receives and passes to CreateView.
            this.ExIssueEvent(RyEventCode.View_CreateDialog, viewInfo);
        }

        /// <summary>
        /// 点击周围的空白关闭界面
        /// </summary>
        private void ClickWidgetRoot(RyEventData eventData)
        {
            // A tap outside a panel closes it only when the top view's info sets
            // IsClickWidgetRootClose, and is ignored otherwise. The event data is forwarded
            // unchanged, so a non-Normal view named in Data is closed instead of the top one.
            if (_noFixedViewStack.Peek().RyViewInfo.IsClickWidgetRootClose)
            {
                ClosePreViewReturn(eventData);
            }
        }

        /// <summary>
        /// 视图，包含警告弹窗
        /// </summary>
        private void CreateViewDialog(RyEventData eventData)
        {
            var viewInfo = eventData.GetEventData<RyViewDialogInfo>();
            // The payload is read as a RyViewDialogInfo, such as the one built in
            // ProcessOtherLogin, and becomes the data given to the generic dialog view.
            CreateView(RyViewId.view_dialog, viewInfo, RyViewDialog.Instance.Init);
        }
        private void CreateFloatTip(RyEventData eventData)
        {
            var reason = eventData.Data as string;
            // The as cast yields null for any payload that is not a string, so such a payload
            // reaches CreateView as null rather than throwing.
            CreateView(RyViewId.ViewFloatTip, reason, RyViewFloatTip.Instance.Init);
        }
        private void CreateOPSAT(RyEventData eventData)
        {
            // The OPSAT and loading views below are framework ids created with no payload. Each is
            // paired with its own view class's Init.
            CreateView(RyViewId.ViewOpsat, null, RyViewOPSAT.Instance.Init);
        }

        private void CreateLoading(RyEventData eventData)
        {
            CreateView(RyViewId.view_loading, null, mc_view_loading.Instance.Init);
        }


        #region Login

        private void OpenViewLogin(RyEventData eventData)
        {
            // The login view is created without the event payload.
            CreateView(ImplViewId.ViewLogin, null, ViewLogin.Instance.Init);
        }

        #endregion

        #region Main
        private void OpenViewMian(RyEventData eventData)
        {
            // The main view also takes no payload. It is opened by View_EnterGame.
            CreateView(ImplViewId.ViewMain, null, ViewMain.Instance.Init);
        }
        #endregion

        #region Friend
        private void OpenViewFriend(RyEventData eventData)
        {
            // Friend, task, mail, billboard, request and option views receive only eventData.Data.
            // From the shop section on, most handlers pass the whole RyEventData instead, so the
            // two groups hand CreateView different kinds of object.
            CreateView(ImplViewId.ViewFriend, eventData.Data, ViewFriend.Instance.Init);
        }
        private void ViewFriendReturn(RyEventData eventData)
        {
            // Both the friend and the user-detail return codes close through ClosePreViewReturn
            // with no extra work.
            ClosePreViewReturn(eventData);
        }
        private void ViewUserDetailReturn(RyEventData eventData)
        {
            ClosePreViewReturn(eventData);
        }
        #endregion

        #region UserDetail
        private void OpenViewUserDetailInfo(RyEventData eventData)
        {
            // User details open with null data, unlike the friend view next to it, which receives
            // the payload.
            CreateView(ImplViewId.ViewUserDetailInfo, null, ViewUserDetailInfo.Instance.Init);
        }
        #endregion

        #region Task
        private void OpenViewTask(RyEventData eventData)
        {
            // The task view receives the payload, and its return code closes it through the shared
            // close path.
            CreateView(ImplViewId.ViewTask, eventData.Data, ViewTask.Instance.Init);
        }
        private void ViewTaskReturn(RyEventData eventData)
        {
            ClosePreViewReturn(eventData);
        }
        #endregion

        #region McSelect
        private void OpenMcSelect(RyEventData eventData)
        {
            // The selection view receives only the payload object.
            CreateView(ImplViewId.ViewMcSelect, eventData.Data, ViewMcSelect.Instance.Init);
        }
        #endregion

        #region Mail

        private void OpenViewMail(RyEventData eventData)
        {
            // Mail and gift-sending views both receive eventData.Data rather than the event
            // wrapper.
            CreateView(ImplViewId.ViewMail, eventData.Data, ViewMail.Instance.Init);
        }

        private void OpenViewMailSendGift(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewMailSendGift, eventData.Data, ViewMailSendGift.Instance.Init);
        }
        #endregion

        #region Billboard

        private void OpenViewBillboard(RyEventData eventData)
        {
            // The billboard gets only the payload. Its return code closes it through
            // ClosePreViewReturn.
            CreateView(ImplViewId.ViewBillboard, eventData.Data, ViewBillboard.Instance.Init);
        }
        private void ViewBillboardReturn(RyEventData eventData)
        {
            ClosePreViewReturn(eventData);
        }

        #endregion
        
        #region Request

        private void OpenViewFriendRequestOption(RyEventData eventData)
        {
            // The request-option view receives the payload object.
            CreateView(ImplViewId.ViewFriendRequestOption, eventData.Data, ViewFriendRequestOption.Instance.Init);
        }

        #endregion

        #region Option

        private void OpenViewOption(RyEventData eventData)
        {
            // Option and signup views follow the same pattern: the open handler forwards the
            // payload and the return handler closes the view.
            CreateView(ImplViewId.ViewOption, eventData.Data, ViewOption.Instance.Init);
        }

        private void ViewOptionReturn(RyEventData eventData)
        {
            ClosePreViewReturn(eventData);
        }

        #endregion

        #region Signup

        private void OpenViewSignup(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewSignup, eventData.Data, ViewSignup.Instance.Init);
        }

        private void ViewSignupReturn(RyEventData eventData)
        {
            ClosePreViewReturn(eventData);
        }

        #endregion

        #region Shop

        private void ViewShopReturn(RyEventData eventData)
        {
            ClosePreViewReturn(eventData);
        }

        private void OpenViewShop(RyEventData eventData)
        {
            // From here on, handlers pass the whole RyEventData as CreateView's data argument, so
            // the view's Init receives the wrapper rather than eventData.Data.
            CreateView(ImplViewId.ViewShop, eventData, ViewShop.Instance.Init);
        }


        private void OpenViewPlayClassic(RyEventData eventData)
        {

            // Classic play opens with the full event object, and its return code closes through
            // the shared path.
            CreateView(ImplViewId.ViewPlayClassic, eventData, ViewPlayClassic.Instance.Init);
        }

        private void ViewPlayClassicReturn(RyEventData eventData)
        {

            ClosePreViewReturn(eventData);
        }


        #endregion

        #region LevelFinish

        private void OpenViewLevelFinish(RyEventData eventData)
        {
            // Level finish and difficulty choice both forward the event object. LevelFinishReturn
            // closes the current or named view.
            CreateView(ImplViewId.ViewLevelFinish, eventData, ViewLevelFinish.Instance.Init);
        }
        private void OpenChallangeDiffcultyChose(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewMcDiffcultyChose, eventData, ViewMcDiffcultyChose.Instance.Init);
        }

        private void LevelFinishReturn(RyEventData eventData)
        {
            ClosePreViewReturn(eventData);
        }

        #endregion

        #region Fight 主视图界面

        private void OpenViewFight(RyEventData eventData)
        {
            // The ViewFight id is initialized with ViewFight_N's Init.
            CreateView(ImplViewId.ViewFight, eventData, ViewFight_N.Instance.Init);
        }

        #endregion

        #region 宠物反馈
        private void OpenFeedback(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewFeedback, eventData, ViewFeedback.Instance.Init);
        }
        #endregion

        #region ViewFightDialog FightDialog

        private void OpenVIewFightDialog(RyEventData eventData)
        {
            // The fight dialog, fight view and fight finish each have their own return code, and
            // every one of them just calls ClosePreViewReturn.
            CreateView(ImplViewId.ViewFightDialog, eventData, ViewFightDialog.Instance.Init);
        }

        private void ViewFightReturn(RyEventData eventData)
        {
            ClosePreViewReturn(eventData);
        }

        #endregion


        #region ViewFightFinish FightFinish
        private void OpenViewFightFinish(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewFightFinish, eventData, ViewFightFinish.Instance.Init);
        }
        private void ViewFightFinishReturn(RyEventData eventData)
        {
            ClosePreViewReturn(eventData);
        }
        private void ViewFightDialogReturn(RyEventData eventData)
        {
            ClosePreViewReturn(eventData);
        }
        #endregion

        #region 图片Dialog
        private void OpenViewDialogWithSprite(RyEventData eventData)
        {
            // Reuses the generic view_dialog id from CreateViewDialog but initializes it with
            // ViewDialogSprite, and passes the whole event instead of a RyViewDialogInfo.
            CreateView(RyViewId.view_dialog, eventData, ViewDialogSprite.Instance.Init);
        }
        #endregion

        #region 宠物列表
        private void OpenViewMcList(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewMcList, eventData, ViewMcList.Instance.Init);
        }
        #endregion

        #region View_Nottice
        private void OpenViewNotice(RyEventData eventData)
        {
            // The notice view uses a framework RyViewId paired with this project's McViewNotice
            // initializer.
            CreateView(RyViewId.view_notice, eventData, McViewNotice.Instance.Init);
        }
        #endregion

        #region SignUp 注册界面退出
        private void OnSignUpReturn(RyEventData eventData)
        {
            // View_SignUpReturn is a different code from View_SignupReturn, but both close through
            // ClosePreViewReturn.
            ClosePreViewReturn(eventData);
        }
        #endregion

        #region PlayTarget
        private void OpenViewPlayTarget(RyEventData eventData)
        {
            // The play-target view receives the event object.
            CreateView(ImplViewId.ViewPlayTarget, eventData, ViewPlayTarget.Instance.Init);
        }
        #endregion

        #region Guide
        private void OpenViewGuide(RyEventData eventData)
        {
            // The guide view is opened with McViewGuide's Init and the full event.
            CreateView(ImplViewId.ViewGuide, eventData, McViewGuide.Instance.Init);
        }
        #endregion

        #region ChangeHead
        private void OpenChangeHead(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewChangeHead, eventData, ViewChangeHead.Instance.Init);
        }
        #endregion

        #region Formula
        private void OpenFormula(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewMcFormula, eventData, ViewMcFormula.Instance.Init);
        }
        #endregion
        #region Notice
        private void OpenLoopNotice(RyEventData eventData)
        {
            // The two loop-notice handlers use separate ids and separate view classes. Each
            // receives the event object.
            CreateView(ImplViewId.ViewLoopNotice, eventData, ViewLoopNotice.Instance.Init);
        }

        private void OpenLoopNoticeNoFixed(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewLoopNoticeNoFixed, eventData, ViewLoopNoticeNoFixed.Instance.Init);
        }

        private void OpenFormulaDialog(RyEventData eventData)
        {
            // The formula dialog sits in the notice region but is opened like any other panel.
            CreateView(ImplViewId.ViewFormulaDialog, eventData, ViewFormulaDialog.Instance.Init);
        }
        #endregion

        #region McSkin
        //宠物皮肤列表
        private void OpenMcSkin(RyEventData eventData)
        {
            // Shares the ViewMcSkinList id with OpenMcSkinListForFormulaTranscribe. Only the
            // initializer differs between the two handlers.
            CreateView(ImplViewId.ViewMcSkinList, eventData, ViewMcSkinList.Instance.Init);
        }
        #endregion

        #region VisitingCard

        //打开个人名片
        private void OnOpenVisitingCard(RyEventData eventData)
        {
            // Besides Init, ViewVisitingCard.Instance.Redraw is passed to CreateView as a fourth
            // argument. The depot and activity handlers pass lambdas in that position instead.
            CreateView(ImplViewId.ViewVisitingCard, eventData, ViewVisitingCard.Instance.Init, ViewVisitingCard.Instance.Redraw);
        }

        #endregion

        #region NationList
        //打开国旗列表
        private void OnOpenUserNationality(RyEventData eventData)
        {
            // The nationality list, paid-challenge dialog and save-slot views below all forward
            // the event object with their own Init.
            CreateView(ImplViewId.ViewUserNationality,eventData,ViewUserNationality.Instance.Init);
        }
        #endregion

        #region DareBuy
        //打开挑战付费专属购买视图
        private void OnOpenDareBuyDialog(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewDareBuyDialog,eventData,ViewDareBuyDialog.Instance.Init);
        }
        #endregion

        #region Slot
        //加载存档栏位
        private void OnOpenLoadSlot(RyEventData eventData)
        {
            // Loading and saving slots are separate view ids with separate view classes.
            CreateView(ImplViewId.ViewLoadSlot, eventData, ViewLoadSlot.Instance.Init);
        }
        //保存存档栏位
        private void OnOpenSaveSlot(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewSaveSlot, eventData, ViewSaveSlot.Instance.Init);
        }
        #endregion

        #region OtherVisitingCard

        //打开其他名片的界面
        private void OpenOtherVistingCard(RyEventData eventData)
        {

            // The other player's card is a different id and class from the user's own visiting
            // card, and is created without a fourth argument.
            CreateView(ImplViewId.ViewOtherVisitingCard, eventData, ViewOtherVisitingCard.Instance.Init);

        }

        #endregion

        #region Mc收集界面
        private void OnOpenBuyMcDialog(RyEventData eventData)
        {
            // The event object is forwarded to the purchase dialog.
            CreateView(ImplViewId.ViewBuyMcDialog,eventData,ViewBuyMcDialog.Instance.Init);
        }
        #endregion

        #region 渡劫短版视图
        private void OnOpenPlayTargetShort(RyEventData eventData)
        {
            // The short play-target variant has its own id and view class.
            CreateView(ImplViewId.ViewPlayTargetShort,eventData,ViewPlayTargetShort.Instance.Init);
        }
        #endregion

        #region ViewDialogWithCancel

        private void OnOpenViewDialogWithCancel(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewBuyMcDialog, eventData, RyViewDialogCancel.Instance.Init);
        }

        #endregion

        #region View_MC详细体验

        private void OpenViewMcDetailList(RyEventData eventData)
        {
            // The detail list and fight-room list each get the event object.
            CreateView(ImplViewId.ViewMcDetailList, eventData, ViewMcDetailList.Instance.Init);
        }
        #endregion

        #region ViewFightRoomList

        private void OpenViewFightRoomList(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewFightRoomList, eventData, ViewFightRoomList.Instance.Init);
        }

        #endregion

        #region Server-Socket面板  房间系统

        private void OpenSocketFightRequestDialogSender(RyEventData eventData)
        {
            // The sender dialog is created with the event object.
            CreateView(ImplViewId.ViewSocketFightRequestDialogSender, eventData, ViewSocketFightRequestDialogSender.Instance.Init);
        }

        private void OpenSocketFightRoom(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewSocketFightRoom, eventData, ViewSocketFightRoom.Instance.Init);
        }

        private void OpenSocketMcPlaying(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewSocketFightMcPlaying, eventData,
                ViewSocketFightMcPlaying.Instance.Init);
        }
        #endregion

        #region ViewModuleVr

        private void OpenViewVrRoom(RyEventData eventData)
        {
            // The VR room receives the full event.
            CreateView(ImplViewId.ViewVrRoom, eventData, ViewVrRoom.Instance.Init);
        }
        #endregion

        #region Ig收集视图

        private void OpenViewGetNewMc(RyEventData eventData)
        {
            // The get-new view is opened with the event object.
            CreateView(ImplViewId.ViewGetNewMc,eventData,ViewGetNewMc.Instance.Init);
        }

        #endregion

        #region Server寻找对局-MC选择

        private void OpenViewLoginModeChoose(RyEventData eventData)
        {
            // Also reached from ReturnInit, whose event carries ShowLoginModeChoose as its data.
            // The whole event is forwarded to the view.
            CreateView(ImplViewId.ViewLoginModeChoose, eventData, ViewLoginModeChoose.Instance.Init);
        }

        #endregion

        #region ServerMC续战发起界面

        private void OpenViewFightSponsor(RyEventData eventData)
        {
            // The sponsor view receives the full event.
            CreateView(ImplViewId.ViewFightSponsor, eventData, ViewFightSponsor.Instance.Init);
        }

        #endregion

        #region 誊写配方界面

        private void OpenViewFormulaTranscribe(RyEventData eventData)
        {
            // This transcribe view uses ViewFormulaTranscribe. OpenCustomFormula further down
            // opens a separate ViewCustomFormula id.
            CreateView(ImplViewId.ViewFormulaTranscribe, eventData, ViewFormulaTranscribe.Instance.Init);
        }

        #endregion

        #region 多色边角

        private void OpenPluralityColorCorner(RyEventData eventData)
        {
            // The event object is forwarded to the corner view.
            CreateView(ImplViewId.ViewPluralityColorCorner, eventData, ViewPluralityColorCorner.Instance.Init);
        }

        #endregion

        #region 配方库子视图

        private void OpenCustomFormulaDepot(RyEventData eventData)
        {
            //如果库已经打开的情况

            CreateView(ImplViewId.ViewCustomFormulaDepot, eventData, ViewCustomFormulaDepot.Instance.Init, () =>
            {
                // The lambda captures this call's eventData, so ReflashView receives the same
                // event that opened the depot.
                ViewCustomFormulaDepot.Instance.ReflashView(eventData);
            });
        }


        #endregion



        #region 管理员配方库子视图

        private void OpenCustomFormulaAdminChangeStatus(RyEventData eventData)
        {
            // The admin status view is opened with its own id and the event object.
            CreateView(ImplViewId.ViewCustomFormulaAdminChangeStatus, eventData, ViewCustomFormulaAdminChangeStatus.Instance.Init);
        }
        #endregion

        #region 新的誊写配方界面

        private void OpenCustomFormula(RyEventData eventData)
        {
            // The custom formula view is created with the event object.
            CreateView(ImplViewId.ViewCustomFormula, eventData, ViewCustomFormula.Instance.Init);
        }

        #endregion


        #region 新的易购视图

        private void OpenCustomFormulaTrianscribePriceList(RyEventData eventData)
        {
            // The price-list view takes the full event like its neighbours.
            CreateView(ImplViewId.ViewCustomFormulaTrianscribePriceList, eventData,
                ViewCustomFormulaTrianscribePriceList.Instance.Init);
        }


        #endregion

        #region 发送邮件视图

        private void OpenSendMailContent(RyEventData eventData)
        {
            // Sending mail and reading mail content are separate ids. System mail content further
            // down has a third id.
            CreateView(ImplViewId.ViewSendMailContent, eventData, ViewSendMailContent.Instance.Init);
        }

        #endregion
        
        #region 邮件正文

        private void OpenMailContent(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewMailContent, eventData, ViewMailContent.Instance.Init);
        }
        #endregion

        #region 展示获得物品
        private void OpenShowGetGoods(RyEventData eventData)
        {
            // The goods display receives the event object.
            CreateView(ImplViewId.ViewShowGetGoods,eventData,ViewShowGetGoods.Instance.Init);
        }
        #endregion

        #region 支付选择
        private void OpenPayChannelChoose(RyEventData eventData)
        {
            // The pay-channel choice is created with the full event.
            CreateView(ImplViewId.ViewPayChannelChoose,eventData,ViewPayChannelChoose.Instance.Init);
        }
        #endregion

        #region 新服礼包
        private void OpenNewPlayerGift(RyEventData eventData)
        {
            // The gift view is opened with the event object.
            CreateView(ImplViewId.ViewNewPlayerGift,eventData,ViewNewPlayerGift.Instance.Init);
        }
        #endregion

        #region 竞技场随机界面

        private void OpenPlayTargetFight(RyEventData eventData)
        {
            // The random arena view gets the full event.
            CreateView(ImplViewId.ViewPlayTargetFight, eventData, ViewPlayTargetFight.Instance.Init);
        }

        #endregion

        #region 活动界面

        private void OpenActivity(RyEventData eventData)
        {
            // Like the depot handler, this passes a lambda that captures eventData and hands it to
            // OnRequestUpdateView.
            CreateView(ImplViewId.ViewActivity,eventData,ViewActivity.Instance.Init,()=>{ViewActivity.Instance.OnRequestUpdateView(eventData);});
        }
        #endregion

        #region 查看活动奖励

        private void OpenShowAwards(RyEventData eventData)
        {
            // The awards view is opened with the event object.
            CreateView(ImplViewId.ViewShowAwards,eventData,ViewShowAwards.Instance.Init);
        }
        #endregion

        #region 系统邮件

        private void View_OpenSystemMailContent(RyEventData eventData)
        {
            // System mail uses its own id, separate from the player mail content view.
            CreateView(ImplViewId.ViewSystemMailContent, eventData, ViewSystemMailContent.Instance.Init);
        }
        #endregion

        #region FirstPay
        //ViewFirstPay,这个是首充礼包
        private void OpenFirstPay(RyEventData eventData)
        {
            // The first-pay view receives the full event.
            CreateView(ImplViewId.ViewFirstPay, eventData, ViewFirstPay.Instance.Init);
        }
        #endregion

        #region ViewNoticeInMain
        private void OpenNoticeInMain(RyEventData eventData)
        {
            // The main-screen notice has its own id, apart from the loop notices and the framework
            // notice.
            CreateView(ImplViewId.ViewNoticeInMain, eventData, ViewNoticeInMain.Instance.Init);
        }
        #endregion

        #region 开启道具使用视图，道具合成
        private void OpenItemDialog(RyEventData eventData)
        {
            // The item dialog receives the event object.
            CreateView(ImplViewId.ViewItemDialog,eventData,ViewItemDialog.Instance.Init);
        }
        #endregion

        #region 道具界面

        //道具界面
        private void OpenBag(RyEventData eventData)
        {
            
            // The bag view is created with the full event.
            CreateView(ImplViewId.ViewBag,eventData,ViewBag.Instance.Init);
            
        }


        #endregion

        #region 运营相关

        #region NoticeLoading
        //运营相关视图
        //通用的活动视图

        private void OpenDialogWithBlueBackground(RyEventData eventData)
        {
            // Unlike the handlers around it, this forwards only eventData.Data, so the view
            // receives the payload without the event wrapper.
            CreateView(ImplViewId.ViewDialogWithBlueBackground,eventData.Data,ViewDialogWithBlueBackground.Instance.Init);
        }
        #endregion

        #region PayActivity
        private void OpenPayActivityNotice(RyEventData eventData)
        {
            // The pay-activity notice receives the whole event object.
            CreateView(ImplViewId.ViewPayActivityNotice, eventData, ViewPayActivityNotice.Instance.Init);
        }
        #endregion


        #endregion

        #region 誊写配方选择手自变化
        private void OpenMcSkinListForFormulaTranscribe(RyEventData eventData)
        {
            // Opens the shared ViewMcSkinList id with ViewMcSkinListForFormulaTranscribe's Init,
            // so which initializer runs depends on which event opened the skin list.
            CreateView(ImplViewId.ViewMcSkinList, eventData, ViewMcSkinListForFormulaTranscribe.Instance.Init);
        }
        #endregion

        #region 打开丛株挑战赛的排行榜
        /// <summary>
        /// 打开丛株挑战赛的排行榜
        /// </summary>
        /// <param name="eventData"></param>
        private void OpenDareRankingMatchBillboard(RyEventData eventData)
        {
            // The ranking billboard has its own id, distinct from the general ViewBillboard.
            CreateView(ImplViewId.ViewDareRankingMatchBillboard,eventData,ViewDareRankingMatchBillboard.Instance.Init);
        }


        #endregion

        #region 七剑门
        private void OpenClassicMcIntroduce(RyEventData eventData)
        {
            // The introduction and level-detail views both forward the event object.
            CreateView(ImplViewId.ViewClassicMcIntroduce,eventData,ViewClassicMcIntroduce.Instance.Init);
        }

        private void OpenClassicLevelDetail(RyEventData eventData)
        {
            CreateView(ImplViewId.ViewClassicLevelDetail, eventData, ViewClassicLevelDetail.Instance.Init);
        }

        private void OpenUpdateGame(RyEventData eventData)
        {
            // The update view is opened through the same CreateView path as other panels, with the
            // full event.
            CreateView(ImplViewId.ViewUpdateGame,eventData,ViewUpdateGame.Instance.Init);
        }

        private void OpenItemShow(RyEventData eventData)
        {
            // The item-show view receives the event object.
            CreateView(ImplViewId.ViewItemShow,eventData,ViewItemShow.Instance.Init);
        }
        #endregion

        #region 无尽模式相关

        private void OpenPlayEndless(RyEventData eventData)
        {
            // Endless mode is opened like every other panel: its id, the full event and its view's
            // Init.
            CreateView(ImplViewId.ViewPlayEndless,eventData,ViewPlayEndless.Instance.Init);
        }

        #endregion

        #endregion
    }
}
