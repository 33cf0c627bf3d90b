/*
 * Shows a top-level new-player gift dialog whose confirm button requests the gift from the server.
 * GetGift sends User_GetNewPlayerGift. On success it stores the returned user extension,
 * force-closes the HTTP module and closes the view. When the gift is reported as not existing, it
 * closes the view and shows a failure tip.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;
using UnityEngine;
using Implement;
using Implement.View;
using Share_mc.Protocol;
using Velmelor.Net;
using Velmelor.Frame;
using Velmelor.Extend;
using Velmelor.View;
using Rycommon;
using Rycommon.BaseType.InheritEnum;

public class ViewNewPlayerGift : RyViewBase
{

    [ThreadStatic]
    private static ViewNewPlayerGift _instance;
    private RyUEButton button_ensure;

    /// <summary>
    /// Private, so the view is reached only through Instance.
    /// </summary>
    private ViewNewPlayerGift() : base("view_new_player_gift", false, RyViewType.Top, ImplViewId.ViewNewPlayerGift)
    {
    }


    public static ViewNewPlayerGift Instance
    {
        get { return _instance ?? (_instance = new ViewNewPlayerGift()); }
    }

    protected override void InitData()
    {

    }

    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        button_ensure = GetElement<RyUEButton>("button_ensure");
    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        // The only handler hooked here; each press sends a new gift request.
        button_ensure.OnClicked = GetGift;
    }

    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }

    protected override void DrawFixedView()
    {
        SetRyLabelForIl8n("label_ensure", "确定");
        SetRyLabelForIl8n("label_title", "新手礼包");
    }

    protected override void DrawDynamicView()
    {
    }

    private void GetGift(){
        RyAbsProtocol.Init(McLogicCode.User_GetNewPlayerGift)
            .SetIsCloseOpsat(false)
            .SendProtocol(protocol =>{
                // Routes on the response error code: only success and the not-exists code have
                // handlers, and any other code reaches Default with null passed.
                protocol.ErrorCode.Swith(protocol)
                .Case(RyErrorCode.Common_Success.Value,s =>{
                    // Replaces the stored user extension with the one carried in the response
                    // message.
                    RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = s.GetMessage<DtoUserExtend>();
                    RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                    CloseAndReturn();
                })
                .Case(McErrorCode.USER_UnGetNewPlayerGift_DontExists.Value,n =>{
                    RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();    
                    CloseAndReturn();
                    this.ExIssueEvent(Rycommon.Event.RyEventCode.View_CreateFloatTip,"领取失败");
                })
                .Default(null);
            });
    }
}
