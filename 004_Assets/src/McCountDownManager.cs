/*
 * Tracks a time limit and a step limit, each the sum of a base value and purchased extra, and
 * serializes purchase dialogs so only one is open at a time. RequestBuyWindow raises a dialog
 * event, or stores the request if a dialog is already open. After a confirmed purchase, NextAsk
 * waits and hands the stored request to the rotate manager's step-finish event, where ExcuteAsk
 * opens it. isAskingBuy and WaitDareBuyDialog carry this state between the dialog callbacks.
 */
using Implement.Mc.AbsBaseClass;
using Manager;
using System;
using System.Collections;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using static UpdateList;
using UnityEngine;

public class McCountDownManager : RyAbsManager
{
    /// <summary>
    /// Being ThreadStatic, each thread that reads Instance lazily creates its own separate manager.
    /// </summary>
    [ThreadStatic]
    static McCountDownManager _instance;

    public bool isSetTimeRoof;
    public bool isSetStepRoof;

    public bool isAskingBuy = false;
    private DareBuyDialogInfo WaitDareBuyDialog = null;

    static McCountDownManager()
    {

    }
    private McCountDownManager()
    {

    }
    protected override void RegisterCareEvent()
    {
    }
    public static McCountDownManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new McCountDownManager();
            }
            return _instance;
        }
    }

    /// <summary>
    /// Registers the singleton with the frame only once, calling Init before registration; later
    /// calls just log.
    /// </summary>
    public static void SetToFrame()
    {
        if (!RyAbsFrame.IsSetManager<McCountDownManager>())
        {
            McCountDownManager cdmanager = Instance;
            cdmanager.Init();
            RyAbsFrame.SetRyManager<McCountDownManager>(cdmanager);
        }
        else
        {
            RyDebuger.Log(string.Format("{0} is inited,", Instance));
        }
    }

    /// <summary>
    /// Effective limit is base plus bought: base 3000 with BuyTime 500 gives 3500.
    /// </summary>
    public int TimeRoof { get { return OriginalTimeRoof+BuyTime;} }
     public int StepRoof { get { return OriginalStepRoof + BuyStep; } }
    public int OriginalTimeRoof {  get; private set;}
     public int OriginalStepRoof {  get; private set;}
    public int BuyTime {  get; private set;}
     public int BuyStep { get; private set; }

    /// <summary>
    /// Accumulates rather than replaces the purchased amount, always returns true, and is reset
    /// only by OnMcReStart.
    /// </summary>
    public bool BuyTimeRoof(int buyTime)
    {
        BuyTime += buyTime;
        return true;
    }

    public bool BuyStepRoof(int buyStep)
    {
        BuyStep += buyStep;
        return true;
    }

    public void SetDareRoof(DtoDareAward dtoDareRule)
    {
        OriginalStepRoof = dtoDareRule.SpendStep;
        // SpendTime is scaled by 100, so 30 becomes 3000; SetDareRoof_TimeNotHundred stores its
        // time unscaled.
        OriginalTimeRoof = dtoDareRule.SpendTime * 100;
    }

    public void SetTimeRoof(int time)
    {
        OriginalTimeRoof = time;
    }
    public void SetDareRoof_TimeNotHundred(int time, int step)
    {
        OriginalTimeRoof = time;
        OriginalStepRoof = step;
    }
    /// <summary>
    /// Besides what OnMcReStart clears, also zeroes the base limits, so both roofs end at 0.
    /// </summary>
    public void ClearAllData()
    {
        RyDebuger.LogError("倒数管理器上限清洗");
        OnMcReStart();
        OriginalStepRoof = 0;
        OriginalTimeRoof = 0;
    }

    public void OnMcReStart()
    {
        RyDebuger.LogError("倒数管理器清除数据");
        isSetStepRoof = false;
        isSetTimeRoof = false;
        BuyTime = 0;
        BuyStep = 0;
    }


    /// <summary>
    /// While a dialog is open, a new request overwrites any waiting one, so at most one request is
    /// queued.
    /// </summary>
    public void RequestBuyWindow(DareBuyDialogInfo dareBuyDialogInfo)
    {
        if (!isAskingBuy)
        {
            this.ExIssueEvent(EventCode.View_OpenDareBuyDialog, new DareBuyDialogInfo(dareBuyDialogInfo.isBuyTime, () =>
            {
                // If a request is waiting, isAskingBuy stays set so further requests keep queueing
                // until NextAsk shows it.
                if (WaitDareBuyDialog == null)
                {
                    isAskingBuy = false;
                }
                dareBuyDialogInfo.OnSuccess();
                RyAbsFrame.StaticStartCoroutine(NextAsk());
            }, () =>
            {
                WaitDareBuyDialog = null;
                isAskingBuy = false;
                dareBuyDialogInfo.OnCancel();
            }));
            isAskingBuy = true;
        }
        else { WaitDareBuyDialog = dareBuyDialogInfo; }
    }

    /// <summary>
    /// After 0.6 seconds, the waiting dialog is deferred to the next finished step instead of
    /// opening immediately.
    /// </summary>
    IEnumerator NextAsk()
    {
        yield return new WaitForSeconds(0.6f);
        if (WaitDareBuyDialog != null)
        {
            isAskingBuy = true;
            var bindingEvent = new BindingEvent(WaitDareBuyDialog.isBuyTime ? "购买时间" : "购买步数", ExcuteAsk, true);
            McRotateManager.Instance.BindingStepFinishEvent(bindingEvent);
        }
    }
    void ExcuteAsk()
    {
        //在询问的过程中，如果魔方完成了则不再询问
        if (McRotateManager.Instance.isFinish)
        {
            Rycommon.Debug.RyDebuger.LogError("魔方完成不再询问");
            isAskingBuy = false;
            WaitDareBuyDialog = null;
            return;
        }
        // Both callbacks clear the flag and the waiting request, so the next request opens
        // directly.
        this.ExIssueEvent(EventCode.View_OpenDareBuyDialog, new DareBuyDialogInfo(WaitDareBuyDialog.isBuyTime, () =>
        {
            WaitDareBuyDialog.OnSuccess();
            isAskingBuy = false;
            WaitDareBuyDialog = null;
        }, () =>
        {
            WaitDareBuyDialog.OnCancel();
            isAskingBuy = false;
            WaitDareBuyDialog = null;
        }));
    }
    
}
