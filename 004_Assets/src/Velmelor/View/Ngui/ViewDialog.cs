/*
 * Drives a dialog view with OK, Cancel and Skip buttons whose texts and handlers come from a
 * ViewDialogInfoCancel payload. InitData unpacks that payload, InitFixdeElement looks up the
 * buttons and labels by element name, and DrawFixedView then fills the labels and decides which
 * buttons show and what each click does. The remaining lifecycle overrides are empty.
 */
using Rycommon;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.Frame;

namespace Velmelor.View.Ngui
{
    public class RyViewDialogCancel : RyViewBase
    {
        private static readonly RyViewDialogCancel mInstance;
        
        protected RyViewDialogCancel() : base("view_dialog", false, RyViewType.Top, Implement.View.ImplViewId.ViewDIalogWithCancel, ViewHasFixedType.Ignore,false,true,false)
        {
        }

        public static RyViewDialogCancel Instance
        {
            get { return mInstance ?? new RyViewDialogCancel(); }
        }

        public global::View.ViewDialogInfoCancel DialogInfo { get; protected set; }
        public RyUEButton ButtonOK { get; protected set; }
        public RyUEButton ButtonCancel { get; protected set; }
        public RyUEButton ButtonSkip { get; protected set; }
        public UILabel LabelTitle { get; protected set; }
        public UILabel LabelMessage { get; protected set; }
        public UILabel LabelOk { get; protected set; }
        public UILabel LabelEnsure { get; protected set; }
        public UILabel LabelCancel { get; protected set; }

        /// <summary>
        /// Each visibility property reads isActiveAndEnabled and writes by toggling the button's
        /// GameObject; the setters are private, so only this class changes them.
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

        protected override void InitData()
        {
            // Precondition: Data must be a RyEventData carrying a ViewDialogInfoCancel. Otherwise
            // eventData.Data throws here, or DialogInfo ends up null and DrawFixedView throws on
            // its first access.
            var eventData = Data as Rycommon.Event.RyEventData;
            DialogInfo = eventData.Data as global::View.ViewDialogInfoCancel;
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

        protected override void RegisterFixedEvent()
        {
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        /// <summary>
        /// Relies on InitData and InitFixdeElement having already set DialogInfo and the button and
        /// label properties.
        /// </summary>
        protected override void DrawFixedView()
        {
            // Title source order: the localized key with parameters, then the plain Title string;
            // with neither, the title label is hidden.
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

            // Unlike the title, an absent message leaves the message label visible with whatever
            // text it already had.
            if (DialogInfo.Message_Il8n != null)
            {
                SetRyLabelForIl8n("label_message", DialogInfo.Message_Il8n.MainString, DialogInfo.Message_Il8n.ParamsString);
            }
            else if (!DialogInfo.Message.IsNullOrEmpty())
            {
                SetRyLabelForIl8n("label_message", DialogInfo.Message);
            }

            // Both button captions are set unconditionally, even when the texts are empty.
            SetRyLabelForIl8n("label_ok", DialogInfo.ConfirmTxt);
            SetRyLabelForIl8n("label_cancel", DialogInfo.CancelTxt);

            if (DialogInfo.OkDelegate != null)
            {
                HasOkButton = true;
                // Plain assignment drops any handlers left from an earlier draw, and
                // CloseAndReturn is attached first, so the dialog closes before OkDelegate runs.
                ButtonOK.OnClicked = CloseAndReturn;
                ButtonOK.OnClicked += DialogInfo.OkDelegate;
            }
            else
            {
                HasOkButton = true;
                ButtonOK.OnClicked = CloseAndReturn;
            }

            // Visible when either a cancel action or a caption exists; for example, a null
            // CancelAction with CancelTxt "No" still shows the button. The click handler is
            // assigned either way.
            HasButtonCancel = DialogInfo.CancelAction != null || !DialogInfo.CancelTxt.IsNullOrEmpty();
            ButtonCancel.OnClicked = delegate
            {
                CloseAndReturn();
                DialogInfo.CancelAction?.Invoke();
            };
            if (DialogInfo.SkipDelegate != null)
            {
                HasSkipButton = true;
                // The skip handler is only the caller's delegate, so clicking Skip does not close
                // the dialog by itself.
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

        protected override void OnClickWidgetRoot()
        {
            // The View_ClickWigetRoot event is raised only when IsBanClickRootClose is true;
            // otherwise a root click does nothing here.
            if (DialogInfo.IsBanClickRootClose)
            {
                RyAbsFrame.StaticIssueEvent(Rycommon.Event.RyEventCode.View_ClickWigetRoot);
            }
        }
    }
}
