/*
 * A normal view that prompts for a first recharge. DrawFixedView sets its title and button text.
 * Its only button closes the view and then issues View_OpenShop. Instances are created lazily, one
 * per thread.
 */
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Implement.View;

public class ViewFirstPay : RyViewBase
{
    [System.ThreadStatic]
    private static ViewFirstPay _instance;

    private ViewFirstPay()
        : base("view_first_pay", false, RyViewType.Normal, ImplViewId.ViewFirstPay,
              ViewHasFixedType.Have)
    {
    }

    public static ViewFirstPay Instance
    {
        // The constructor is private, so Instance is the only way to obtain the view.
        get { return _instance ?? (_instance = new ViewFirstPay()); }
    }

    private RyUEButton button_ok;

    protected override void InitData()
    {
    }

    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        button_ok = GetElement<RyUEButton>("button_ok");
    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        // OK is the only button wired; no cancel element is looked up.
        button_ok.OnClicked = OnClickOk;
    }

    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }

    protected override void DrawFixedView()
    {
        SetRyLabelForIl8n("label_title", "首次充值翻倍奖励");
        SetRyLabelForIl8n("label_ok", "立即充值");

    }

    protected override void DrawDynamicView()
    {
    }

    private void OnClickOk()
    {
        // The view closes before the shop-opening event is issued.
        CloseAndReturn();
        this.ExIssueEvent(EventCode.View_OpenShop);
    }

}
