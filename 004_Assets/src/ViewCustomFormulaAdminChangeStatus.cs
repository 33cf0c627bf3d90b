/*
 * Popup in which an admin picks a review status for one formula and sends it to the server. The
 * view's Data must be an RyEventData wrapping CF_Admin_ChangeStatus_Info, which supplies the
 * formula ID and an optional callback. On confirm, the chosen label is mapped to a status code
 * through dic and sent. On success the callback receives the label and the popup closes; on
 * failure it stays open.
 */
using System.Collections.Generic;
using Rycommon.Event;
using Velmelor.Net;
using Velmelor.View.Ngui;
using Velmelor.UIExtendFrame.Ngui;
using Share_mc.Protocol;
using Rycommon.BaseType.InheritEnum;
using UnityEngine;
using Rycommon.Debug;
using System;

public class ViewCustomFormulaAdminChangeStatus : RyViewBase
{
    private ViewCustomFormulaAdminChangeStatus() : base("view_custom_formula_admin_change_status", false, Velmelor.View.RyViewType.Popup, Implement.View.ImplViewId.ViewCustomFormulaAdminChangeStatus, ViewHasFixedType.Ignore) { }

    [ThreadStatic]
    private static ViewCustomFormulaAdminChangeStatus _instance;
    RyUEButton button_close;
    RyUEButton button_ensure;
    CF_Admin_ChangeStatus_Info info;
    UIPopupList PopupList;

    public static ViewCustomFormulaAdminChangeStatus Instance
    {
        get { return _instance ?? (_instance = new ViewCustomFormulaAdminChangeStatus()); }
    }

    protected override void InitData()
    {
        // If Data is not an RyEventData carrying this info type, info stays null and OnEnsure
        // cannot send.
        var data = Data as RyEventData;
        info = data.Data as CF_Admin_ChangeStatus_Info;
    }


    protected override void InitExternalUiElement()
    {

    }

    protected override void InitFixdeElement()
    {
        button_close = GetElement<RyUEButton>("button_close");
        button_ensure = GetElement<RyUEButton>("button_ensure");
        PopupList = GetElement<UIPopupList>("PopupList");
    }

    protected override void InitDynamicElement()
    {

    }

    protected override void RegisterFixedEvent()
    {

        button_close.OnClicked = CloseAndReturn;
        button_ensure.OnClicked = OnEnsure;

    }

    protected override void RegisterDynamicEvent()
    {

    }

    protected override void RegisterExternalEvent()
    {

    }

    protected override void DrawFixedView()
    {
        // Items must match the keys of dic exactly, because OnEnsure looks up the chosen label;
        // the default is the unreviewed entry.
        PopupList.items = new List<string>() { "未审核", "审核通过", "审核失败-公式不成立", "审核失败-描述非法", "标记删除" };
        PopupList.value = "未审核";
    }

    protected override void DrawDynamicView()
    {

    }

    /// <summary>
    /// Choosing the last item, for example, sends Status -1. The protocol is reset before data is
    /// appended, and unlike the main view's admin panel, no IsOpen field is sent.
    /// </summary>
    void OnEnsure()
    {
        string desc = PopupList.value;
        int index = dic[desc];

        RyAbsProtocol.Init(McLogicCode.CustomFormula_ChangeStatusByAdmin)
        .Reset(true)
        .AppendData("ID", info.ID)
        .AppendData("Status", index)
        .AppendData("admin", "admin")
        .SendProtocol((p) =>
        {
            if (p.ErrorCode == RyErrorCode.Common_Success.Value)
            {
                if (info.onchange != null) { info.onchange(desc); }
                CloseAndReturn();
                RyDebuger.LogError(string.Format
                    ("成功！公式ID为【{0}】的状态,当前状态为：{1}（{2}）"
                    , info.ID, desc, index));
            }
        });


    }


    readonly Dictionary<string, int> dic = new Dictionary<string, int>()
    {
        {"未审核",0 },
        {"审核通过",1 },
        {"审核失败-公式不成立",2 },
        {"审核失败-描述非法",3 },
        {"标记删除",-1 },

    };
}

/// <summary>
/// ID selects the formula. onchange, which may be null, receives the chosen label after the server
/// accepts it.
/// </summary>
public class CF_Admin_ChangeStatus_Info
{
    public int ID;
    public System.Action<string> onchange;

    public CF_Admin_ChangeStatus_Info()
    {
    }

    public CF_Admin_ChangeStatus_Info(int id, Action<string> action) : this()
    {
        ID = id;
        onchange = action;
    }
}
