/*
 * Pops up a purchase result showing how much intellect and stamina was received, and reports the
 * shown goods as seen once the user confirms. The list and the counts come from GetGoodsData.
 * InitData reads its seen-goods list, RegisterFixedEvent subscribes UpdateView to its
 * EventDataChanged so the popup redraws when that data changes, and CloseClean unsubscribes. The
 * ensure button runs OnClickWidgetRoot, which does the base handling and then passes the current
 * list to PayManager.SendHaveSeen.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using System;
using UnityEngine;
using Implement;
using Rycommon.Data;
using Rycommon.BaseType.InheritEnum;

public class ViewShowGetGoods : RyViewBase
{
    #region Fields

    /// <summary>
    /// ThreadStatic, so each thread that reads Instance gets its own lazily created popup.
    /// </summary>
    [ThreadStaticAttribute]
    private static ViewShowGetGoods _instance;
    private UISprite sprite_left;
    private UISprite sprite_right;
    private UILabel label_left;
    private UILabel label_right;
    private RyUEButton button_ensure;
    private UIWidget widget_tween;
    private System.Collections.Generic.List<DtoSeenGoods> GetGoodsList;
    /// <summary>
    /// Left icon position when both currencies are shown; ORI_POS centres a single icon instead.
    /// </summary>
    private readonly Vector3 LEFT_POS = new Vector3(-160, 30, 0);
    private readonly Vector3 ORI_POS = new Vector3(0, 30, 0);
    #endregion

    #region Properties

    public static ViewShowGetGoods Instance
    {
        get
        {
            return _instance ?? (_instance = new ViewShowGetGoods());
        }
    }
    #endregion

    #region Constructors
    private ViewShowGetGoods() : base("view_show_get_goods", false, RyViewType.Popup, Implement.View.ImplViewId.ViewShowGetGoods, ViewHasFixedType.Have, false, true, false)
    {
    }
    #endregion

    #region override
    protected override void InitData()
    {
        GetGoodsList = RyAbsFrame.GetRyData<GetGoodsData>().GetSeenGoodsList;
    }
    protected override void InitExternalUiElement()
    {
    }
    protected override void InitFixdeElement()
    {
        sprite_left = GetElement<UISprite>("sprite_left");
        sprite_right = GetElement<UISprite>("sprite_right");

        label_left = GetElement<UILabel>("label_left");
        label_right = GetElement<UILabel>("label_right");

        button_ensure = GetElement<RyUEButton>("button_ensure");
    }
    protected override void InitDynamicElement()
    {
    }
    protected override void RegisterFixedEvent()
    {
        SetRyLabelForIl8n("label_title", "购买成功");
        SetRyLabelForIl8n("label_ensure", "确定");
        RyAbsFrame.GetRyData<GetGoodsData>().EventDataChanged += UpdateView;
        button_ensure.OnClicked = OnClickWidgetRoot;
    }
    protected override void RegisterDynamicEvent()
    {
    }
    protected override void RegisterExternalEvent()
    {

    }
    protected override void DrawFixedView()
    {
        ShowGoods();
    }
    protected override void DrawDynamicView()
    {
    }
    protected override void InitCompleted()
    {
    }
    /// <summary>
    /// 关闭时移除数据变化监听
    /// </summary>
    protected override void CloseClean()
    {
        RyAbsFrame.GetRyData<GetGoodsData>().EventDataChanged -= UpdateView;
    }
    /// <summary>
    /// 点击确定后发送已查看消息
    /// </summary>
    protected override void OnClickWidgetRoot()
    {
        base.OnClickWidgetRoot();
        SendHaveSeen();
    }
    #endregion

    #region Private Methods
    private void UpdateView(RyDataBase dataBase)
    {
        var data = dataBase as GetGoodsData;
        // The list is replaced from the changed data object before redrawing, so SendHaveSeen
        // reports the latest list.
        GetGoodsList = data.GetSeenGoodsList;
        ShowGoods();
    }

    /// <summary>
    /// 显示列表中的可见物品
    /// </summary>
    private void ShowGoods()
    {
       // The counts are read from the stored GetGoodsData on every draw, not worked out from the
       // goods list.
       var intellect_num = RyAbsFrame.GetRyData<GetGoodsData>().intellect_num;
        var stamina_num = RyAbsFrame.GetRyData<GetGoodsData>().stamina_num;

        // When both counts are nonzero, intellect sits on the left at x = -160 and stamina on the
        // right; otherwise one centred icon is shown.
        if (stamina_num != 0 && intellect_num != 0)
        {
            sprite_left.transform.localPosition = LEFT_POS;
            sprite_right.gameObject.SetActive(true);
            label_left.text = "x " + intellect_num;
            label_right.text = "x " + stamina_num;
        }
        else
        {
            sprite_left.transform.localPosition = ORI_POS;
            sprite_right.gameObject.SetActive(false);
            // For example, intellect 0 and stamina 5 show the stamina icon with "x 5"; when both
            // are 0, this branch shows the intellect icon with "x 0".
            if (stamina_num == 0)//只有智力
            {
                sprite_left.spriteName = "intellect";
                label_left.text = "x " + intellect_num;
            }
            else//只有体力
            {
                sprite_left.spriteName = "stamina";
                label_left.text = "x " + stamina_num;
            }
        }
    }
    /// <summary>
    /// 发送已经看见了的消息
    /// </summary>
    private void SendHaveSeen()
    {
        // Sends the whole current list, including any goods loaded by UpdateView after the popup
        // opened.
        RyAbsFrame.GetRyManager<PayManager>().SendHaveSeen(GetGoodsList);
    }
    #endregion
  
}
