/*
 * Shows a popup fight request with a ten-second countdown on the refuse label. InitCompleted
 * starts a once-only timer and a per-frame update that redraws the remaining seconds. When the
 * timer fires, the update is detached, the refuse handler runs and the popup closes.
 */
using Velmelor.Frame;
using Velmelor.View;
using Velmelor.View.Ngui;
using Share_mc.Protocol;
using Dorvilio.Socket;
using Implement;
using Velmelor.Extend;
using Velmelor.Enum;
using Velmelor.Timer;
using Rycommon.BaseType;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using System;
using Share_mc;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Net;
using Implement.Mc.AbsBaseClass;
using UnityEngine;
using Implement.View;
using Velmelor.UIExtendFrame.Ngui;

public class ViewSocketFightRequestDialogSender : RyViewBase
{

    [ThreadStatic]
    private static ViewSocketFightRequestDialogSender _instance;


    public static ViewSocketFightRequestDialogSender Instance
    {
        get { return _instance ?? (_instance = new ViewSocketFightRequestDialogSender()); }
    }

    #region Data
    RyTimer ryTimer;
    /// <summary>
    /// Last whole second shown; reset to TimeCountDownNum in InitCompleted so a reopened popup
    /// counts from 10 again.
    /// </summary>
    int index = 10;
    readonly int TimeCountDownNum = 10;
    #endregion

    #region Element
    UILabel label_ensure;
    private UILabel label_refuse;


    private RyUEButton button_ensure;
    private RyUEButton button_refuse;

    #endregion

    #region Public Method
    public ViewSocketFightRequestDialogSender()
        : base("view_socket_fight_request_dialog", false, RyViewType.Popup, ImplViewId.ViewSocketFightRequestDialogSender, ViewHasFixedType.Have, false, false, false)
    { }

    #endregion

    #region Override Method
    protected override void InitData()
    {
    }
    protected override void InitExternalUiElement()
    { }
    protected override void InitFixdeElement()
    {
        label_ensure = GetElement<UILabel>("label_ensure");
        label_refuse = GetElement<UILabel>("label_refuse");
        button_ensure = GetElement<RyUEButton>("button_ensure");
        button_refuse = GetElement<RyUEButton>("button_refuse");

    }
    protected override void InitDynamicElement()
    { }
    protected override void RegisterFixedEvent()
    {
        button_ensure.OnClicked = OnClickEnsure;
        button_refuse.OnClicked = OnClickRefuse;
    }
    protected override void RegisterDynamicEvent()
    { }
    protected override void RegisterExternalEvent()
    { }
    protected override void DrawFixedView()
    { }
    protected override void DrawDynamicView()
    { }

    /// <summary>
    /// Resets the counter, then builds the timer from a ONCE timer info with OnTick as its tick. It
    /// registers the timer through Timer_Create, hooks the per-frame update and starts the timer.
    /// </summary>
    protected override void InitCompleted()
    {
        RyCreateTimerInfo timeCountDownInfo = new RyCreateTimerInfo(
                  "CountDown",
                  null,
                  OnTick,
                  11f,
                  0f,
                  Velmelor.Enum.RyTimerType.ONCE
                  );

        index = TimeCountDownNum;
        ryTimer = new RyTimer(timeCountDownInfo);
        RyAbsFrame.StaticIssueEvent(Rycommon.Event.RyEventCode.Timer_Create, ryTimer.TimerInfo);
        RyAbsFrame.RyMonoAssist.EventUpdate += OnlabelTimeUpdate;
        ryTimer.Start();
    }

    /// <summary>
    /// Remaining seconds are 10 minus RunTime times 100, integer-divided by 100: RunTime 2.5 gives
    /// 250, then 2, so the label reads "8s". The label is only rewritten when that value drops
    /// below index, which happens once per whole second.
    /// </summary>
    private void OnlabelTimeUpdate()
    {
        int time = (int)(ryTimer.RunTime * 100);

        if ((TimeCountDownNum - time / 100 < index))
        {
            index = TimeCountDownNum - time / 100;
            label_refuse.text = string.Format("{0}s",index);
        }
    }

    /// <summary>
    /// Detaches the per-frame update, runs the refuse handler as if the player had refused, then
    /// closes the popup.
    /// </summary>
    void OnTick(RyTimer timer)
    {
        RyAbsFrame.RyMonoAssist.EventUpdate -= OnlabelTimeUpdate;
        OnClickRefuse();
        CloseAndReturn();
    }

    private void OnClickRefuse()
    {

    }

    private void OnClickEnsure()
    {

    }
    #endregion
}
