/*
 * Experience-card bag item whose dialog offers sell and use, with use going through
 * AbsItem.RequireUsedItem. It overrides the handling of the use reply. When the cube is already
 * owned it shows a tip. On success it opens a dialog that launches a classic or challenge level
 * for the card's cube and then publishes the updated item list.
 */
using System.Collections.Generic;
using Assets.mccode.Item.Abs;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Manager;
using Rycommon;
using Velmelor.Extend;
using Velmelor.Frame;
using Share_mc.Protocol;
using Rycommon.Event;
using Rycommon.Debug;

public class Item_McExperienceCard : AbsItem
{
    public Item_McExperienceCard()
    { }
    public override string ItemType { get { return Com.Dorvilio.Model.McProtobufMessage.ItemType.McExperienceCard.ToString(); } }
    public override void OnUsedItem()
    {
        List<itemDialogInfoSingle> items = new List<itemDialogInfoSingle>();
        items.Add(new itemDialogInfoSingle("经典模式", OnClassic));
        items.Add(new itemDialogInfoSingle("挑战模式", OnDare));
        ItemDialogInfo info = new ItemDialogInfo("详情", "成功使用魔方体验卡，是否立即体验？", ItemTable, items);
        this.ExIssueEvent(EventCode.View_OpenItemDialog, info);

    }
    protected override void InitInfoSingleList()
    {
        // The buttons appear in this order: sell, then use.
        AddInfoList( "出售", Sell );
        AddInfoList( "使用", RequireUsedItem );
    }
    void OnClassic()
    {
        McLevelDataInfo iceLevelInfo = new McLevelDataInfo(string.Format("{0}_ice_level_select", ItemTable.Mc), PassLevelType.Classisc, -99, McLoadType.Normal);
        RyAbsFrame.GetRyManager<McSceneClickManager>().SendRequestMcLevel(iceLevelInfo);
    }

    void OnDare()
    {
        McLevelDataInfo fireLevelInfo = new McLevelDataInfo(string.Format("{0}_fire_level_select", ItemTable.Mc), PassLevelType.Dare, -99, McLoadType.Normal);
        RyAbsFrame.GetRyManager<McSceneClickManager>().SendRequestMcLevel(fireLevelInfo);
    }

    protected override void OnSendUseItemProtocol( Velmelor.Net.RyAbsProtocol protocol )
    {
        // Only the two cases below are handled here; the base class's overtime and missing-item
        // tips are not shown for this item.
        protocol.ErrorCode.Swith(protocol)
            .Case( McErrorCode.Item_OwnedMcAlready.Value, already =>
            {
                this.ExIssueEvent( RyEventCode.View_CreateFloatTip, "已经拥有魔方" );
            })
            .Case( Rycommon.BaseType.InheritEnum.RyErrorCode.Common_Success.Value,success =>
            {
                RyDebuger.LogError( "使用魔方体验卡成功" );
                // Calls OnUsedItem directly rather than UseItem, which has the same effect because
                // the base UseItem only forwards to it.
                OnUsedItem();
                SendUpdateItemList( protocol );
            })
            .Default();
    }
}
