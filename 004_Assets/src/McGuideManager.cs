/*
 * Tracks which tutorial guides the player has finished and decides, as each view opens, whether to
 * raise the event that opens the guide. Completion data comes from a Guide_CompleteData request,
 * sent on the Net_SaveTempToken event or by a direct InitGuide call, and is kept in gc.
 * TryStartGuide looks up the opened view's id in openDc, which initManager fills, and runs that
 * view's check. Every check except the login one reads gc, so it needs a successful response
 * first. Statuses are compared as the strings "true" and "false".
 */
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.View;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Share_mc.Protocol;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.Net;
using Velmelor.View.Ngui;

public sealed class McGuideManager : RyAbsManager
{
    /// <summary>
    /// ThreadStatic gives each thread its own instance, created lazily by Instance.
    /// </summary>
    [System.ThreadStatic]
    static McGuideManager _instance;
    public bool isGetGuideAward;

    /// <summary>
    /// Maps a view id string to the check run when that view opens.
    /// </summary>
    readonly Dictionary<string, System.Action> openDc = new Dictionary<string, System.Action>();

    RyAbsViewModule _viewModule;

    /// <summary>
    /// Null until a Guide_CompleteData response succeeds; later successes replace it.
    /// </summary>
    DtoGuideComplete gc;

    McGuideManager()
    {
    }

    static McGuideManager Instance
    {
        get { return _instance ?? (_instance = new McGuideManager()); }
    }

    /// <summary>
    /// Registers the singleton with the frame once; later calls only log.
    /// </summary>
    public static void SetToFrame()
    {
        if (!RyAbsFrame.IsSetManager<McGuideManager>())
        {
            var i = Instance;
            i.Init();
            RyAbsFrame.SetRyManager(i);
        }
        else
        {
            Rycommon.Debug.RyDebuger.Log(string.Format("{0} is inited,", Instance));
        }
    }

    protected override void initManager()
    {
        base.initManager();

        _viewModule = RyAbsFrame.GetRyModule<RyAbsViewModule>();

        InitOpenDc();
    }

    /// <summary>
    /// Event-handler variant of InitGuide; a failed response leaves gc as it was.
    /// </summary>
    void InitGuide(RyEventData ryEventData)
    {
        RyAbsProtocol.Init(McLogicCode.Guide_CompleteData).SendProtocol(p => {
            if (p.ErrorCode == RyErrorCode.Common_Success.Value)
            {
                gc = p.GetMessage<DtoGuideComplete>();
            }
        });
    }

    public void InitGuide(System.Action action = null)
    {
        RyAbsProtocol.Init(McLogicCode.Guide_CompleteData).SendProtocol(p => {
            if (p.ErrorCode == RyErrorCode.Common_Success.Value)
            {
                gc = p.GetMessage<DtoGuideComplete>();
                if (action != null)
                {
                    action();
                }
            }
        });
    }

    /// <summary>
    /// Throws while gc is null, so read it only after InitGuide has succeeded. Any MainStatus other
    /// than exactly "true" counts as unfinished.
    /// </summary>
    public bool isMainGuideFinish
    {
        get
        {
            if (gc == null)
            {
                throw new System.Exception("此时不应该获取这个布尔值");
            }
            return gc.MainStatus.Equals("true");
        }
    }

    protected override void RegisterCareEvent()
    {
        RyAbsFrame.StaticWatchEvent(EventCode.Data_EnterGameCompleted, OnEnterGame);
        RyAbsFrame.StaticWatchEvent(RyEventCode.Net_SaveTempToken, InitGuide);
    }

    void OnEnterGame(RyEventData eventData)
    {
        DtoEnterGame user = eventData.GetEventData<DtoEnterGame>();
        isGetGuideAward = user.OtherUserQuery.IsGetGuideAward;
    }

    string currentId;

    public void TryStartGuide(string id)
    {
        // Stored before the check runs because each check sends it with View_OpenGuide; ids
        // without an entry do nothing.
        currentId = id;

        if (openDc.ContainsKey(id))
            openDc[id]();
    }

    /// <summary>
    /// Dictionary.Add throws on a duplicate key, so this may run only once per instance.
    /// </summary>
    void InitOpenDc()
    {
        openDc.Add(ImplViewId.ViewLogin.Literals, OnOpenLogin);
        openDc.Add(ImplViewId.ViewBillboard.Literals, OnOpenBillboard);
        openDc.Add(ImplViewId.ViewMain.Literals, OnOpenMain);
        openDc.Add(ImplViewId.ViewMcSelect.Literals, OnOpenMcSelect);
        openDc.Add(ImplViewId.ViewPlayClassic.Literals, OpenPlayClassic);
        openDc.Add(ImplViewId.ViewFriend.Literals, OnOpenFriend);
    }

    void OnOpenLogin()
    {
        // Reads only the runtime config, not gc, so this check works before guide data arrives.
        if (RyCommonExtend.IsNullOrEmpty(U3dRunTimeConfiger.Instance.RtConfig.LastUserName))
            this.ExIssueEvent(EventCode.View_OpenGuide, currentId);
    }

    void OnOpenBillboard()
    {
        // Unlike the other gc checks, this leaves RyApp.Status unchanged.
        if (gc.BillboardStatus == "false")
            this.ExIssueEvent(EventCode.View_OpenGuide, currentId);
    }

    void OnOpenMain()
    {
        // When the guide view is already current, status becomes Running even if the main guide is
        // unfinished.
        if (gc.MainStatus == "false" && _viewModule.CurrentView != ImplViewId.ViewGuide)
        {
            RyApp.Status = RyAppStatus.Guide;
            this.ExIssueEvent(EventCode.View_OpenGuide, currentId);
        }
        else
            RyApp.Status = RyAppStatus.Running;
    }

    void OnOpenMcSelect()
    {
        // Same rule as the main view but without the current-view check.
        if (gc.MainStatus == "false")
        {
            RyApp.Status = RyAppStatus.Guide;
            this.ExIssueEvent(EventCode.View_OpenGuide, currentId);
        }
        else
            RyApp.Status = RyAppStatus.Running;
    }

    void OpenPlayClassic()
    {
        if (gc.MainStatus == "false")
        {
            RyApp.Status = RyAppStatus.Guide;
            this.ExIssueEvent(EventCode.View_OpenGuide, currentId);
        }
        else
            RyApp.Status = RyAppStatus.Running;
    }

    void OnOpenFriend()
    {
        // Uses its own FriendStatus, so it can show even after the main guide is finished.
        if (gc.FriendStatus == "false")
        {
            RyApp.Status = RyAppStatus.Guide;
            this.ExIssueEvent(EventCode.View_OpenGuide, currentId);
        }
        else
            RyApp.Status = RyAppStatus.Running;
    }
}
