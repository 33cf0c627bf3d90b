/*
 * Shows a general dialog on the Top layer, configured by a RyViewDialogInfo passed as Init data.
 * The base load sequence finds the buttons and labels by fixed prefab names. The draw step then
 * fills the title, message and button texts, shows or hides the buttons, and wires their clicks.
 * OK and Cancel issue View_Close through CloseAndReturn; Skip runs only the caller's delegate.
 */
using Velmelor.UIExtendFrame.Ngui;
using Rycommon;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;

namespace Velmelor.View.Ngui
{
    /// <summary>
    /// 系统最大通用组件 弹窗
    /// </summary>
    public class RyViewDialog : RyViewBase
    {
        /// <summary>
        /// 这一层类控制所有dialog_viewStack视图的公开控件 比如打开方式 数据,也可以写ui公共函数
        /// 模态窗口的父层打开方式必须用Top
        /// </summary>
        static readonly RyViewDialog mInstance;

        /// <summary>
        /// Mounts as a non-main Top view with HasFixed set to Ignore. The base defaults apply
        /// otherwise: other views are not hidden, a blank click closes, and the top view is not
        /// displaced.
        /// </summary>
        protected RyViewDialog()
            : base("view_dialog", false, Velmelor.View.RyViewType.Top, Velmelor.View.RyViewId.view_dialog, ViewHasFixedType.Ignore)
        {
        }

        protected RyViewDialog(string name, bool ismain, RyViewType type, RyViewId id, ViewHasFixedType hasFixedType, bool ishide, bool isblank,
            bool isclose)
            : base(name, ismain, type, id, hasFixedType, ishide, isblank, isclose)
        {
        }

        public static RyViewDialog Instance
        {
            get { return mInstance ?? (new RyViewDialog()); }
        }

        /// <summary>
        /// 视图动态元素
        /// </summary>
        public RyViewDialogInfo DialogInfo { get; protected set; }

        public RyUEButton ButtonOK { get; protected set; }
        public RyUEButton ButtonCancel { get; protected set; }
        public RyUEButton ButtonSkip { get; protected set; }

        public UILabel LabelTitle { get; protected set; }
        public UILabel LabelMessage { get; protected set; }
        public UILabel LabelOk { get; protected set; }
        public UILabel LabelEnsure { get; protected set; }
        public UILabel LabelCancel { get; protected set; }

        /// <summary>
        /// The getter reports whether the button component is enabled and active in the hierarchy.
        /// The setter toggles the button's GameObject.
        /// </summary>
        public bool HasOkButton
        {
            get { return ButtonOK.isActiveAndEnabled; }
            private set { ButtonOK.gameObject.SetActive(value); }
        }

        public bool HasButtonCancel
        {
            get { return ButtonCancel.isActiveAndEnabled; }
            private set { ButtonCancel.gameObject.SetActive(value); }
        }

        public bool HasSkipButton
        {
            get { return ButtonSkip.isActiveAndEnabled; }
            private set { ButtonSkip.gameObject.SetActive(value); }
        }
        #region 重写初始化方法
        protected override void InitData()
        {
            // Any Data that is not a RyViewDialogInfo gives null here, and DrawFixedView then
            // fails when it reads DialogInfo.
            DialogInfo = Data as RyViewDialogInfo;
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            ButtonCancel = GetElement<RyUEButton>("button_cancel");
            ButtonOK = GetElement<RyUEButton>("button_ok");
            ButtonSkip = GetElement<RyUEButton>("button_skip");
            LabelTitle = GetElement<UILabel>("label_title");
            LabelMessage = GetElement<UILabel>("label_message");
            LabelCancel = GetElement<UILabel>("label_cancel");
            LabelOk = GetElement<UILabel>("label_ok");
            LabelEnsure = GetElement<UILabel>("label_ok");
        }

        protected override void InitDynamicElement()
        {
        }
        #endregion
        #region 重写事件方法

        protected override void RegisterFixedEvent()
        {
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }
        #endregion

        #region 重写绘制方法
        /// <summary>
        /// For the title, a localisation object is used first, then the plain title as the text
        /// key, and otherwise the label is hidden. The message follows the same order, but when
        /// neither is set the label keeps its prefab text.
        /// </summary>
        protected override void DrawFixedView()
        {
            if (DialogInfo.Title_Il8n != null)
            {
                SetRyLabelForIl8n("label_title", DialogInfo.Title_Il8n.MainString, DialogInfo.Title_Il8n.ParamsString);
            }
            else if (!DialogInfo.Title.IsNullOrEmpty())
            {
                SetRyLabelForIl8n("label_title", DialogInfo.Title);
            }
            else
            {
                LabelTitle.gameObject.SetActive(false);
            }
            if (DialogInfo.Message_Il8n != null)
            {
                SetRyLabelForIl8n("label_message", DialogInfo.Message_Il8n.MainString, DialogInfo.Message_Il8n.ParamsString);
            }
            else if (!DialogInfo.Message.IsNullOrEmpty())
            {
                SetRyLabelForIl8n("label_message", DialogInfo.Message);
            }
            // The confirm and cancel texts are always applied, even when the cancel button is
            // hidden later.
            SetRyLabelForIl8n("label_ok", DialogInfo.ConfirmTxt);
            SetRyLabelForIl8n("label_cancel", DialogInfo.CancelTxt);
            // The OK button is shown in both branches. Assignment sets CloseAndReturn first and +=
            // appends the caller's delegate, so View_Close is issued before OkDelegate runs.
            if (DialogInfo.OkDelegate != null)
            {
                HasOkButton = true;
                ButtonOK.OnClicked = CloseAndReturn;
                ButtonOK.OnClicked += DialogInfo.OkDelegate;
            }
            else
            {
                HasOkButton = true;
                ButtonOK.OnClicked = CloseAndReturn;
            }
            // Cancel is shown only when HasCancel is true, and clicking it issues View_Close
            // without running any caller delegate.
            HasButtonCancel = DialogInfo.HasCancel;
            ButtonCancel.OnClicked = CloseAndReturn;
            // Skip appears only with a SkipDelegate and runs only that delegate; it does not issue
            // View_Close.
            if (DialogInfo.SkipDelegate != null)
            {
                HasSkipButton = true;
                ButtonSkip.OnClicked = DialogInfo.SkipDelegate;
            }
            else
            {
                HasSkipButton = false;
            }
        }

        protected override void DrawDynamicView()
        {

        }

        #endregion

        /// <summary>
        /// View_ClickWigetRoot is issued only when IsBanClickRootClose is true; otherwise a click
        /// on widget_root does nothing.
        /// </summary>
        protected override void OnClickWidgetRoot()
        {
            if (DialogInfo.IsBanClickRootClose)
            {
                RyAbsFrame.StaticIssueEvent(RyEventCode.View_ClickWigetRoot, null);
            }
        }
    }
}
