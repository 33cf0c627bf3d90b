/*
 * Shows a confirm dialog that buys either extra time or extra steps in a dare challenge, chosen by
 * the DareBuyDialogInfo taken from the event data in InitData. DrawFixedView sets the title and
 * message for the chosen mode, and the OK button routes to the matching purchase method. Each
 * purchase checks the cached gold count locally, then sends a protocol request; on success the
 * reply's user extension replaces the cached one, the dialog closes and the caller's OnSuccess
 * runs. Return closes the dialog and runs OnCancel, while the shop button only raises an open-shop
 * event and leaves the dialog open.
 */
using Implement;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using System;

namespace View.ViewScript
{
    /// <summary>
    /// 集锦挑战购买时间购买步数的package
    /// </summary>
    public sealed class ViewDareBuyDialog : RyViewBase
    {
        /// <summary>
        /// ThreadStatic makes the lazily created instance per thread, so a view created on one
        /// thread is not the one returned on another.
        /// </summary>
        [ThreadStatic]
        private static ViewDareBuyDialog _instance;

        private ViewDareBuyDialog()
            : base("view_dare_buy_dialog", false, RyViewType.Normal, Implement.View.ImplViewId.ViewDareBuyDialog, ViewHasFixedType.Ignore, false, false, false, null)
        {
        }

        public static ViewDareBuyDialog Instance
        {
            get { return _instance ?? (_instance = new ViewDareBuyDialog()); }
        }

        private RyUEButton button_ok;

        private RyUEButton button_return;

        private RyUEButton button_go_shop;

        /// <summary>
        /// Set by InitData from the event data; DrawFixedView and every click handler read it, so
        /// the opener must supply it.
        /// </summary>
        DareBuyDialogInfo buyInfo;        

        #region 事件响应
        void OnClickReturn()
        {
            // The cancel callback runs after the dialog has already been closed.
            CloseAndReturn();
            buyInfo.OnCancel();
        }

        void OnClickGoShop()
        {
            // Only raises the event with the gold currency type; this dialog stays open and
            // buyInfo is untouched.
            this.ExIssueEvent(EventCode.View_OpenShop,  Com.Dorvilio.Model.McProtobufMessage.CurrencyType.Gold);
        }

        void OnClickOK()
        {
            if (buyInfo.isBuyTime)
            {
                OnBuyTime();
            }
            else
            {
                OnBuyStep();
            }
        }

        void OnBuyTime()
        {
            var userData = Velmelor.Frame.RyAbsFrame.GetRyData<AbsUserData>();
            var dtoUserExtend = userData.DtoUserExtend;
            // Local pre-check against the 100 gold price shown by DrawBuyTime: with 99 gold the
            // not-enough-gold dialog appears and no request is sent.
            if (dtoUserExtend.GoldCount < 100)
            {
                this.CreateDialogView("金币不足");
                return;
            }
            var request = RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Pass_BuySpendTime);
            request.SendProtocol(p =>
            {
                p.ErrorCode
                .Swith(p)
                .Case(RyErrorCode.Common_Success.Value, s =>
                  {
                      // Replaces the cached user extension with the one in the reply, so later
                      // gold checks see the new balance before OnSuccess runs.
                      userData.DtoUserExtend = s.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend>();
                      CloseAndReturn();
                      buyInfo.OnSuccess();
                  })
                .Case(Share_mc.Protocol.McErrorCode.Pass_BuySpendTimeNotEnough.Value, f =>
                    {
                        // A server rejection for lack of gold shows the same message as the local
                        // check; any other error code goes to Default(null) with no handling.
                        this.CreateDialogView("金币不足");
                        return;
                    })
                .Default(null);
            });
        }

        void OnBuyStep()
        {
            var userData = Velmelor.Frame.RyAbsFrame.GetRyData<AbsUserData>();
            var dtoUserExtend = userData.DtoUserExtend;
            // Same flow as OnBuyTime, with a 50 gold threshold matching the price in DrawBuyStep.
            if (dtoUserExtend.GoldCount < 50)
            {
                this.CreateDialogView("金币不足");
                return;
            }
            var request = RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Pass_BuySpendStep);
            request.SendProtocol(p =>
            {
                p.ErrorCode
                .Swith(p)
                .Case(RyErrorCode.Common_Success.Value, s =>
                {
                    userData.DtoUserExtend = s.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend>();
                    CloseAndReturn();
                    buyInfo.OnSuccess();
                })
                .Case(Share_mc.Protocol.McErrorCode.Pass_BuySpendStepNotEnough.Value, f =>
                {
                    this.CreateDialogView("金币不足");
                    return;
                })
                .Default(null);
            });
        }
        #endregion

        protected override void InitData()
        {
            var eventData = Data as Rycommon.Event.RyEventData;
            // Expects a DareBuyDialogInfo in the event payload; everything that draws or handles
            // clicks dereferences buyInfo.
            buyInfo = eventData.GetEventData<DareBuyDialogInfo>();

        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            button_ok = GetElement<RyUEButton>("button_ok");
            button_return = GetElement<RyUEButton>("button_return");
            button_go_shop = GetElement<RyUEButton>("button_go_shop");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            button_return.OnClicked = OnClickReturn;
            button_go_shop.OnClicked = OnClickGoShop;
            button_ok.OnClicked = OnClickOK;
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
            // The same flag later picks the purchase in OnClickOK, so the text shown always
            // matches what OK buys.
            if (buyInfo.isBuyTime)
            {
                DrawBuyTime();
            }
            else
            {
                DrawBuyStep();
            }
            SetRyLabelForIl8n("label_ok", "确定");
            SetRyLabelForIl8n("label_return", "放弃");
            SetRyLabelForIl8n("label_go_shop", "去商店");
        }

        protected override void DrawDynamicView()
        {
        }

        void DrawBuyTime()
        {
            SetRyLabelForIl8n("label_message", "是否花费100金币购买30秒");
            SetRyLabelForIl8n("label_title", "购买时间");
        }

        void DrawBuyStep()
        {
            SetRyLabelForIl8n("label_message", "是否花费50金币购买10步");
            SetRyLabelForIl8n("label_title", "购买步数");
        }
    }
}
