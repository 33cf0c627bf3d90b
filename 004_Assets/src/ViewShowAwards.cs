/*
 * Pops up a list of awards passed in by the opener and, when the popup closes, follows up on any
 * item among them. InitData takes the List<AwardInfo> from the RyEventData payload, DrawFixedView
 * fills the grid with it, and the ensure button closes the view. CloseClean looks up each item
 * award in StaticItemData.ItemDic. The first award whose item is an McItem or McSkin has its scene
 * made usable through ItemManager and triggers an item dialog event.
 */
using Velmelor.UIExtendFrame.Ngui;
using System;
using System.Collections.Generic;
using System.Linq;
using Velmelor.Extend;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Frame;

public class ViewShowAwards : Velmelor.View.Ngui.RyViewBase
{
    #region Fields
    /// <summary>
    /// ThreadStatic, so there is one lazily created instance per thread that reads Instance.
    /// </summary>
    [ThreadStaticAttribute]
    private static ViewShowAwards _instance;

    private RyUEButton button_ensure;
    private Rygrid rygrid_award;
    private List<AwardInfo> awardInfoList;
    #endregion

    #region Properties
    /// <summary>
    /// 单例实例
    /// </summary>
    public static ViewShowAwards Instance
    {
        get
        {
            return _instance ?? (_instance = new ViewShowAwards());
        }
    }
    #endregion

    #region Constructors
    private ViewShowAwards() : base("view_show_awards", false, Velmelor.View.RyViewType.Popup, Implement.View.ImplViewId.ViewShowAwards, ViewHasFixedType.Have, false, true, false)
    {
    }
    #endregion

    #region override
    protected override void InitData()
    {
        RyEventData eventData = Data as RyEventData;
        // Cast with as, so a payload of another type leaves awardInfoList null.
        awardInfoList = eventData.Data as List<AwardInfo>;
    }
    protected override void InitExternalUiElement()
    {
    }
    protected override void InitFixdeElement()
    {
        button_ensure = this.GetElement<RyUEButton>("button_ensure");
        rygrid_award = this.GetElement<Rygrid>("rygrid_award");
    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        button_ensure.OnClicked = CloseAndReturn;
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
        SetRyLabelForIl8n("label_title", "奖励");
        SetRyGrid();
    }
    protected override void DrawDynamicView()
    {
    }
    #endregion
    protected override void CloseClean()
    {
        var dic = RyAbsFrame.GetRyData<Implement.StaticItemData>().ItemDic;
        //判断奖励中是否有道具
        if(awardInfoList.Any(award => award.ItemAward != null && (dic[award.ItemAward.ItemID].ItemType == ItemType.McItem.ToString() || dic[award.ItemAward.ItemID].ItemType == ItemType.McSkin.ToString())))
        {
            // Only the first matching award gets the scene and the dialog, even when several items
            // are awarded.
            var sceneId = awardInfoList.First(award => award.ItemAward != null && (dic[award.ItemAward.ItemID].ItemType == ItemType.McItem.ToString() || dic[award.ItemAward.ItemID].ItemType == ItemType.McSkin.ToString())).ItemAward.ItemID;
            //把场景置为可使用
            RyAbsFrame.GetRyManager<Implement.ItemManager>().TryShowItemScene(sceneId);
            //弹出将要使用的对话框
            ItemDialogInfo info = new ItemDialogInfo();

            var item = dic[sceneId];
            // McItem titles use the name McDetailData gives for item.Mc; any other type reaching
            // here is McSkin and uses its Desc through TryGetIl8nContentFromJson.
            info.Title = item.ItemType == ItemType.McItem.ToString() ? McUsing.GetIl8N("获得新魔方") + "\r\n" + McUsing.GetIl8N(RyAbsFrame.GetRyData<Implement.McDetailData>().GetCHNByAssest(item.Mc)) : McUsing.GetIl8N("获得新皮肤") + "\r\n" + McUsing.TryGetIl8nContentFromJson(item.Desc);
            info.SetNeedIl8n(false, false);
            ExIssueEvent(global::EventCode.Logic_ViewItemShowButtonInfo, info);
        } 
    }
    #region private method
    private void SetRyGrid()
    {
        rygrid_award.SetTemplate(awardInfoList, "button_award_cell", "button_award_cell");
        //刷新出来的显示
        var eff = rygrid_award.GetEffectiveChildsList;
        // Only effective children are visited, and Init runs only for cells that did not already
        // have an AwardCell.
        for (int i = 0; i < eff.Count; i++)
        {
            var cell_trans = eff[i];
            var awardCell = cell_trans.GetComponent<Implement.AwardCell>();
            if (awardCell == null)
            {
                awardCell = cell_trans.gameObject.AddComponent<Implement.AwardCell>();
                awardCell.Init(ViewRoot.name);
            }

        }
    }
    #endregion
}
