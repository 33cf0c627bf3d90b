/*
 * A popup confirmation dialog whose title, message and OK action come from a RyViewDialogInfo
 * carried inside the RyEventData set as the view's Data. InitData unpacks that info,
 * InitFixdeElement looks up the buttons and title label, RegisterFixedEvent wires the buttons, and
 * DrawFixedView fills in the labels. dialogInfo must be assigned before DrawFixedView runs or the
 * OK button is clicked, because both read it without a null check.
 */
using Rycommon;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Implement.View;
namespace Implement
{
    /// <summary>
    /// 试剂对话框<空>
    /// </summary>
    public sealed class ViewFormulaDialog : RyViewBase
    {
        /// <summary>
        /// ThreadStatic gives each thread its own field, so Instance creates one dialog per thread
        /// that asks for it.
        /// </summary>
        [System.ThreadStatic]
        private static ViewFormulaDialog _instance;

        /// <summary>
        /// Set only by InitData; null until then.
        /// </summary>
        private RyViewDialogInfo dialogInfo;

        private ViewFormulaDialog()
            : base(
                "view_formula_dialog", false, RyViewType.Popup, ImplViewId.ViewFormulaDialog,
                ViewHasFixedType.Have)
        {
        }

        public static ViewFormulaDialog Instance
        {
            // Creates the dialog on first access; the constructor is private, so this is the only
            // way to get one.
            get { return ViewFormulaDialog._instance ?? (_instance = new ViewFormulaDialog()); }
        }

        private RyUEButton button_ok;
        private RyUEButton button_cancel;

        private UILabel LabelTitle;

        protected override void InitData()
        {
            // Both casts use 'as': if Data is not a RyEventData, this line throws, and if its
            // inner Data is another type, dialogInfo becomes null.
            dialogInfo = (this.Data as RyEventData).Data as RyViewDialogInfo;
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            button_cancel = GetElement<RyUEButton>("button_cancel");
            button_ok = GetElement<RyUEButton>("button_ok");
            LabelTitle = GetElement<UILabel>("label_title");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            button_cancel.OnClicked = OnClickWidgetRoot;
            // OK first runs the same handler as Cancel, then calls OkDelegate, so the caller's
            // action runs after that handler.
            button_ok.OnClicked = () =>
            {
                OnClickWidgetRoot();
                dialogInfo.OkDelegate();
            };
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }


        protected override void DrawFixedView()
        {
            // Title order is the localized text first, then the plain Title string, and otherwise
            // the title label is hidden.
            if (dialogInfo.Title_Il8n != null)
            {
                SetRyLabelForIl8n("label_title", dialogInfo.Title_Il8n.MainString, dialogInfo.Title_Il8n.ParamsString);
            }
            else if (!dialogInfo.Title.IsNullOrEmpty())
            {
                SetRyLabelForIl8n("label_title", dialogInfo.Title);
            }
            else
            {
                LabelTitle.gameObject.SetActive(false);
            }

            // Message follows the same order but has no hide branch, so with neither set,
            // label_message keeps its existing text.
            if (dialogInfo.Message_Il8n != null)
            {
                SetRyLabelForIl8n("label_message", dialogInfo.Message_Il8n.MainString, dialogInfo.Message_Il8n.ParamsString);
            }
            else if (!dialogInfo.Message.IsNullOrEmpty())
            {
                SetRyLabelForIl8n("label_message", dialogInfo.Message);
            }

            SetRyLabelForIl8n("label_ok", "确定");
            SetRyLabelForIl8n("label_cancel", "取消");
        }

        protected override void DrawDynamicView()
        {

        }
        
    }
}
