/*
 * Card that lets the player try a skin, with sell and use buttons. Using it checks whether the
 * skin named in ItemExtra is already really owned. If so, it sells the card through TrueSell,
 * applies the skin locally and opens a dialog showing the refund; otherwise it asks the server
 * through RequireUsedItem. After a use, OnUsedItem offers classic and dare modes, and each one
 * sets the skin and requests the matching level select.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Assets.mccode.Item.Abs;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Extend;
using Share_mc.Protocol;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Velmelor.Net;
using Com.Dorvilio.Model;
using Velmelor.Frame;
using Implement;
using Manager;

//皮肤体验卡
public class Item_McSkinExperienceCard : AbsItem
{
    public override string ItemType
    {
        get
        {
            return Com.Dorvilio.Model.McProtobufMessage.ItemType.McSkinExperienceCard.ToString();
        }
    }

    public override void OnUsedItem()
    {
        List<itemDialogInfoSingle> infolist = new List<itemDialogInfoSingle>();
        infolist.Add(new itemDialogInfoSingle("经典模式", OnClassic));
        infolist.Add(new itemDialogInfoSingle("挑战模式", OnDare));

        ItemDialogInfo info = new ItemDialogInfo("详情", "成功替换皮肤，是否立即体验？", ItemTable, infolist);
        this.ExIssueEvent(EventCode.View_OpenItemDialog, info);
    }

    protected override void InitInfoSingleList()
    {
        AddInfoList("出售", Sell);
        AddInfoList("使用", RequestUseSkinEC);
    }

    private void RequestUseSkinEC()
    {
        // ItemExtra holds comma-separated values, and the skin id is the second one; for example,
        // "5,12" gives 12.
        var skinid = int.Parse(ItemTable.ItemExtra.Split(char.Parse(","))[1]);

        // Only entries with isRealOwn set count as owned here.
        var isOwned = this.staticItemData.OwnSkinList.Any(sk => sk.isRealOwn && sk.SkinID == skinid);
        if (isOwned)
        {
            this.TrueSell(() =>
            {
                SetSkin();

                List<itemDialogInfoSingle> infolist = new List<itemDialogInfoSingle>();
                infolist.Add(new itemDialogInfoSingle("经典模式", OnClassic));
                infolist.Add(new itemDialogInfoSingle("挑战模式", OnDare));
                // The refund shown is the sell gold, or the sell intellect when the gold is 0. For
                // example, gold 0 and intellect 30 show 30 with the intellect word.
                var golds = staticItemData.ItemPriceDic[ItemTable.ID].Sell_Gold;
                var idests = staticItemData.ItemPriceDic[ItemTable.ID].Sell_Intellect;
                var il8n = McUsing.GetIl8N("你已经拥有该{0}，使用该体验卡获得{1}{2}", ItemType == Com.Dorvilio.Model.McProtobufMessage.ItemType.McExperienceCard.ToString() ? "魔方" : "皮肤", (golds == 0 ? idests : golds).ToString(), golds == 0 ? "智力" : "金币");
                il8n += "\r\n" + McUsing.GetIl8N("点击按钮立即体验");
                ItemDialogInfo info = new ItemDialogInfo("详情", il8n, ItemTable, infolist);

                this.ExIssueEvent(EventCode.View_OpenItemDialog, info);
            });
        }
        else
        {
            this.RequireUsedItem();
        }
    }

    private LD_StaticItemTable SetSkin()
    {
        var skinData = RyAbsFrame.GetRyData<SkinData>();
        var str = ItemTable.ItemExtra.Split(char.Parse(","));
        // Picks the skin whose ItemExtra equals the card's second value and makes it current. It
        // returns the card's own table row, whose Mc the callers use to build the scene name.
        var data = staticItemData.InvisibleItemSkinList.Find(skin => skin.ItemTable.ItemExtra.Equals(str[1]));
        skinData.SetCurrentSkin(data);
        return ItemTable;
    }

    protected override void OnOtherErrcode(RyAbsProtocol protocol)
    {
        if (protocol.ErrorCode == McErrorCode.Item_OwnedMcSkinAlready.Value)
        {
        }
    }

    private void OnClassic()
    {
        var skindata = SetSkin();
        var t = new McLevelDataInfo(skindata.Mc + "_ice_level_select", PassLevelType.Classisc, -99, McLoadType.Normal);
        RyAbsFrame.GetRyManager<McSceneClickManager>().SendRequestMcLevel(t);
    }

    private void OnDare()
    {
        var skindata = SetSkin();
        var t = new McLevelDataInfo(skindata.Mc + "_fire_level_select", PassLevelType.Dare, -99, McLoadType.Normal);
        RyAbsFrame.GetRyManager<McSceneClickManager>().SendRequestMcLevel(t);
    }

}
