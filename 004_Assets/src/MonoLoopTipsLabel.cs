/*
 * Cycles tips on a label. StartShow picks a tip, writes its text and starts an 8-second one-shot
 * timer; when that timer ends the label is hidden and a 20-second wait timer starts, whose end
 * calls StartShow again. Timers are made through Timer_Create events, and a fixed text given to
 * Init replaces the tip lookup. Stop and Start only set whether the label reappears.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using UnityEngine;
using Rycommon;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Il8n;
using Velmelor.Timer;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.Frame;
using Rycommon.Debug;

public class MonoLoopTipsLabel : MonoBehaviour, IRyRecycle
{
    string ViewName;
    UILabel label;

    Dto_TipsInfo tipsInfo;

    const float SHOW_TIME = 8f;
    const float WAIT_TIME = 20f;
    RyTimer ShowTimer = null;
    RyTimer WaitTimer = null;


    public string InstanceName
    {
        get
        {
            // Timer names are built from this name; for example, view "Main" on object "Tips"
            // gives "MainTips_LoopTips", and "_Show" or "_Wait" is then appended.
            return ViewName + gameObject.name + "_LoopTips";
        }
    }

    public void Destroy()
    {
        RemoveTimer();
        this.ExRemoveEvent(RyEventCode.App_Il8nChange, OnIl8nChange);
    }

    /// <summary>
    /// 停止显示
    /// </summary>
    public void Stop()
    {
        label.gameObject.SetActive(false);
        isShow = false;
    }

    /// <summary>
    /// 开始显示
    /// </summary>
    public void Start()
    {
        isShow = true;
    }

    void RemoveTimer()
    {
        // Destroy events go out only for timers still running, and the fields keep their old
        // references.
        if (ShowTimer != null && ShowTimer.RunToggle)
        {
            RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Destroy, ShowTimer.TimerInfo);
        }

        if (WaitTimer != null && WaitTimer.RunToggle)
        {
            RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Destroy, WaitTimer.TimerInfo);
        }
    }

    string staticShowDesc = string.Empty;
    public void Init()
    {
        RegisterEvent();
    }
    
    /// <summary>
    /// Starts the cycle at once; a non-empty onlyShowTips is shown through GetIl8N instead of a
    /// looked-up tip.
    /// </summary>
    public void Init(UILabel label, string viewName, string onlyShowTips = null)
    {
        this.ViewName = viewName;
        this.label = label;
        this.staticShowDesc = onlyShowTips;
        StartShow();
    }

    void RegisterEvent()
    {
        RyAbsFrame.StaticWatchEvent(RyEventCode.App_Il8nChange, this.OnIl8nChange);
    }

    void OnIl8nChange(RyEventData eventData)
    {
        if (this.staticShowDesc.IsNullOrEmpty())
        {
            // With no tip yet there is nothing to translate, so the label is left as it is.
            if (tipsInfo == null)
            {
                return;
            }
            var il8n = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            label.text = McUsing.TryGetContent(tipsInfo.TipDesc, il8n);
        }
        else
        {
            label.text = this.staticShowDesc.GetIl8N();
        }
    }

    void OnShowEnd(RyTimer timer)
    {
        label.gameObject.SetActive(false);
        StartEnd();
    }

    void OnWaitEnd(RyTimer timer)
    {
        // After Stop the label stays hidden here, but StartShow still runs, so the timers keep
        // cycling until Start is called.
        if (isShow)
        {
            label.gameObject.SetActive(true);
        }
        StartShow();
    }

    bool isShow = true;

    void StartShow()
    {
        if (this.staticShowDesc.IsNullOrEmpty() && isShow)
        {
            // Passes the Id of the tip just shown, or -1 on the first call, to GetSingleTips.
            tipsInfo = RyAbsFrame.GetRyData<TipsData>().GetSingleTips(ViewName, tipsInfo == null ? -1 : tipsInfo.Id);
            if (tipsInfo == null)
            {
                // When no tip is found the cycle ends: the label is hidden and no timer is
                // created.
                OnTipsNULL();
                return;
            }
        }
        OnIl8nChange(null);

        RyCreateTimerInfo info = new RyCreateTimerInfo(InstanceName + "_Show", (timer) =>
        {
            ShowTimer = timer;
            timer.Start();
        }, OnShowEnd, SHOW_TIME, 0, RyTimerType.ONCE);
        this.ExIssueEvent(RyEventCode.Timer_Create, info);
    }

    void StartEnd()
    {
        label.gameObject.SetActive(false);

        RyCreateTimerInfo info = new RyCreateTimerInfo(InstanceName + "_Wait", (timer) =>
        {
            WaitTimer = timer;
            timer.Start();
        }, OnWaitEnd, WAIT_TIME, 0, RyTimerType.ONCE);
        this.ExIssueEvent(RyEventCode.Timer_Create, info);
    }

    public void ReStart()
    {
        // A running show timer is restarted through StartByCoverTime(0); otherwise any running
        // timers are destroyed and a fresh cycle starts with the label visible.
        if (ShowTimer != null && ShowTimer.RunToggle)
        {
            ShowTimer.StartByCoverTime(0);
        }
        else
        {
            RemoveTimer();
            label.gameObject.SetActive(true);
            StartShow();
        }
    }

    void OnTipsNULL()
    {
        label.gameObject.SetActive(false);
    }
}
