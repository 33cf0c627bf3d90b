/**
 * 这是ngui框架的ui界面类
 * 界面名:view_pay_activity_notice
 * 类功能:充值活动内容展示类
 */

using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Velmelor;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using System.Linq;
using UnityEngine;

/// <summary>
/// Shows a short notice about the first-pay recharge activity, with a recharge button. When the
/// view opens, InitData finds the first activity that has a first-pay quest and keeps that quest.
/// The title and button text are set through the language system. Clicking the button closes this
/// view and then issues an event to open the activity view with the stored quest.
/// </summary>
public class ViewPayActivityNotice : RyViewBase
{
    [ThreadStatic]
    private static ViewPayActivityNotice _instance;
    private UILabel label_title;
    private UILabel label_ok;
    private RyUEButton button_ok;
    private DtoActivityInfo activityInfo;
    private DtoActivityQuestInfo qusetInfo;

    private ViewPayActivityNotice() : base("view_pay_activity_notice", false, RyViewType.Normal, Implement.View.ImplViewId.ViewPayActivityNotice, ViewHasFixedType.Ignore, false, true, false, null)
    {
    }

    public static ViewPayActivityNotice Instance
    {
        get { return _instance ?? (_instance = new ViewPayActivityNotice()); }
    }

    protected override void InitData()
    {
        // First throws an InvalidOperationException when no activity has a first-pay quest, so
        // this view should only open while such an activity exists, as the first-pay button's
        // click checks.
        activityInfo = RyAbsFrame.GetRyManager<ActivityManager>().ActivityList.First(ac => ac.ActivityQuestList.Any(quest => quest.ActivityQuestEnumNum == (int)ActivityType.FirstPay));
        // Picks from the activity found above, so a first-pay quest is always present here.
        qusetInfo = activityInfo.ActivityQuestList.First(info => info.ActivityQuestEnumNum == (int)ActivityType.FirstPay);
    }

    protected override void InitExternalUiElement()
    {

    }

    protected override void InitFixdeElement()
    {
        label_title = GetElement<UILabel>("label_title");
        label_ok = GetElement<UILabel>("label_ok");
        button_ok = GetElement<RyUEButton>("button_ok");
    }

    protected override void InitDynamicElement()
    {

    }

    protected override void RegisterFixedEvent()
    {
        button_ok.OnClicked = OnclickOK;
        //显示多语言
        SetRyLabelForIl8n("label_ok", "立即充值");
        SetRyLabelForIl8n("label_title", "充值活动");
    }

    protected override void RegisterDynamicEvent()
    {

    }

    protected override void RegisterExternalEvent()
    {

    }

    protected override void DrawFixedView()
    {
    }

    protected override void DrawDynamicView()
    {
    }

    void OnclickOK()
    {
        CloseAndReturn();
        // The view is closed before the activity view is opened, and the quest is passed as that
        // event's data.
        this.ExIssueEvent(EventCode.View_OpenActivity,qusetInfo);
    }
}
