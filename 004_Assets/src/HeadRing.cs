/*
 * Head-ring frame item built on AbsInvisibleItem; it counts as owned when some entry in
 * OwnHeadRingList has Content equal to the row's ItemExtra. Buying sends Item_BuyInvisibleItem
 * with the id, type and ItemExtra. On success it stores the returned user extension, raises the
 * list and bag updates, and reopens the item dialog. Using sends Item_UseInvisibleItem for the
 * owned record and stores the returned user extension.
 */
using System.Linq;
using Velmelor.Extend;
using Velmelor.Frame;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Net;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Share_mc.Protocol;

public class Item_HeadRing : AbsInvisibleItem
{
    public Item_HeadRing()
    { }
    public override string ItemType { get { return Com.Dorvilio.Model.McProtobufMessage.ItemType.HeadRing.ToString(); } }

    protected override bool IsOwnItem
    {
        get { 
            // Matching is by ItemExtra, not by table ID, so two rows with the same ItemExtra count
            // as the same owned frame.
            return staticItemData.OwnHeadRingList.Any(item=>item.Content.Equals(ItemTable.ItemExtra));
        }
    }

    protected override void OnBuyItem()
    {
        RyAbsProtocol.Init( Share_mc.Protocol.McLogicCode.Item_BuyInvisibleItem )
            .AppendData( "itemID", ItemTable.ID )
            .AppendData( "itemType", ItemType )
            .AppendData( "itemExtra", ItemTable.ItemExtra )
            .SetIsCloseOpsat( false )
            .SendProtocol( p =>
            {
                // ForceClose runs before the error-code switch, so it happens for every reply
                // code, handled or not.
                RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                p.ErrorCode.Swith(p)
                    .Case( RyErrorCode.Common_GoldNotEnought.Value,gne =>
                    {
                        
                        this.CreateFloatTipView( "金币不足" );
                    })
                    .Case( RyErrorCode.Common_IntellectNotEnought.Value, ine =>
                    {
                        this.CreateFloatTipView( "智力不足" );
                    })
                    .Case( RyErrorCode.Common_Success.Value,success =>
                    {
                        Dto_AfterUseInvisibleItem dto = success.GetMessage<Dto_AfterUseInvisibleItem>();
                        RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dto.UserExtend;
                        this.ExIssueEvent( EventCode.Data_InvisiableItemHeadRingListUpdate, dto.OwnInvisibleList );
                        this.ExIssueEvent( EventCode.View_BagInvisiableItemUpdate, ItemType );
                        // Reopens through the base ClickInBag, which checks IsOwnItem again
                        // against the current OwnHeadRingList.
                        ClickInBag();
                    } )
                    .Default();
            } );
    }
    protected override void OnUseItem()
    {
        // The request carries the owned record's Id, not the table ID, so invisibleItem must hold
        // an owned record.
        RyAbsProtocol.Init( Share_mc.Protocol.McLogicCode.Item_UseInvisibleItem )
            .AppendData( "itemID", invisibleItem.dtoOwnInvisibleItem.Id )
            .AppendData( "itemType", ItemType )
            .SetIsCloseOpsat( false )
            .SendProtocol( p =>
            {
                RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                p.ErrorCode.Swith(p)
                    .Case( RyErrorCode.Common_Success.Value,success =>
                    {
                        DtoUserExtend dto = success.GetMessage<DtoUserExtend>();
                        RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dto;
                        this.CreateFloatTipView( "成功更换头像框" );
                    } )
                    .Case( McErrorCode.Item_DontExit.Value,de =>
                    {
                        this.CreateFloatTipView( "未拥有头像框" );
                    })
                    .Default();
            } );
    }
    
}
