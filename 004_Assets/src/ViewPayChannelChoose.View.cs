/**
 * 这是ngui框架的ui界面类
 * 界面名:view_pay_channel_choose
 * 类功能:支付渠道选择界面
 */

using System;
using Velmelor;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Velmelor.Frame;
using Rycommon.Event;
using UnityEngine;

/// <summary>
/// Lists the available payment channels in a grid and passes the player's choice to PayManager. The
/// channel list is the data of the RyEventData that opened the view. DrawFixedView binds the list
/// to the grid, hooks the item click, and makes sure each grid child has a PayChannelCell. The
/// close button simply closes the view and returns.
/// </summary>
public class ViewPayChannelChoose : RyViewBase
{
    [ThreadStatic]
    private static ViewPayChannelChoose _instance;
    private RyUEButton button_close;
    private Rygrid rygrid_pay_channel;
    private List<Dto_PayChannel> ChannelList;

    private ViewPayChannelChoose() : base("view_pay_channel_choose", false, RyViewType.Normal, Implement.View.ImplViewId.ViewPayChannelChoose, ViewHasFixedType.Have, false, false, false, null)
    {
    }

    public static ViewPayChannelChoose Instance
    {
        get { return _instance ?? (_instance = new ViewPayChannelChoose()); }
    }

    protected override void InitData()
    {
        RyEventData ryEventData = Data as RyEventData;
        // InitData expects the view's Data to be a RyEventData. A payload that is not a
        // List<Dto_PayChannel> leaves ChannelList null, and that null is what the grid then
        // receives.
        ChannelList = ryEventData.Data as List<Dto_PayChannel>;
    }

    protected override void InitExternalUiElement()
    {

    }

    protected override void InitFixdeElement()
    {
        button_close = GetElement<RyUEButton>("button_close");
        rygrid_pay_channel = GetElement<Rygrid>("rygrid_pay_channel");
    }

    protected override void InitDynamicElement()
    {

    }

    protected override void RegisterFixedEvent()
    {
        button_close.OnClicked = OnClickClose;
    }

    protected override void RegisterDynamicEvent()
    {

    }

    protected override void RegisterExternalEvent()
    {

    }

    protected override void DrawFixedView()
    {
        SetRyGrid();
    }

    protected override void DrawDynamicView()
    {

    }

    void SetRyGrid()
    {
        // The same cell prefab name is passed for both template arguments; the grid creates one
        // child per channel.
        rygrid_pay_channel.SetTemplate(ChannelList, "button_pay_channel_cell", "button_pay_channel_cell", null);
        rygrid_pay_channel.OnItemClick = OnClickPayCell;
        int childCount = rygrid_pay_channel.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            Transform child = rygrid_pay_channel.transform.GetChild(i);
            PayChannelCell payChannelCell = child.GetComponent<PayChannelCell>();
            // A PayChannelCell is only added where one is missing, so redrawing the view does not
            // stack duplicate components on reused children.
            if (payChannelCell == null)
            {
                payChannelCell = child.gameObject.AddComponent<PayChannelCell>();
                // Each new cell is initialised with the view root's name.
                payChannelCell.Init(ViewRoot.name);
            }
        }
    }

    void OnClickPayCell(GridItemBase itemBase)
    {
        Dto_PayChannel dto = (Dto_PayChannel)itemBase.data;
        // The cell's data is cast back to Dto_PayChannel, which holds because the grid was filled
        // from ChannelList; the view stays open after the choice.
        RyAbsFrame.GetRyManager<PayManager>().ChoosePayChannel(dto);
    }

    void OnClickClose()
    {
        CloseAndReturn();
    }
}
