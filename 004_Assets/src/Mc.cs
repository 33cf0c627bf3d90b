/*
 * Cube item built on AbsInvisibleItem; it counts as owned when an OwnMcList entry has Content
 * equal to the row's Mc value. Its use dialog replaces the single use button with two buttons that
 * request a classic or a challenge level for that cube. ClickInBag stores the caller's success
 * callbacks and context; with the context "Bag" it shows the item scene and raises
 * Logic_ViewItemShowButtonInfo instead of opening a dialog. After a successful purchase it calls
 * the stored buy callback, or else runs ClickInBag again with the stored context.
 */
using System.Collections.Generic;
using System.Linq;
using Velmelor.Extend;
using Velmelor.Frame;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Net;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Manager;
using Rycommon;

public class Item_Mc : AbsInvisibleItem
{
    public Item_Mc()
    { }
    public override string ItemType { get { return Com.Dorvilio.Model.McProtobufMessage.ItemType.McItem.ToString(); } }

    /// <summary>
    /// These persist across calls: ClickInBag only overwrites them with non-null values, so an
    /// earlier callback stays active when later calls pass null.
    /// </summary>
    System.Action OnBuySuccess;
    System.Action OnUseSuccess;
    protected override bool IsOwnItem
    {
        get { 
            return staticItemData.OwnMcList.Any(item=>item.Content.Equals(ItemTable.Mc));
        }
    }

    protected override void OnBuyItem()
    {
        RyAbsProtocol.Init( Share_mc.Protocol.McLogicCode.Item_BuyInvisibleItem )
            .AppendData( "itemID", ItemTable.ID )
            .AppendData( "itemType", ItemType )
            .AppendData("itemExtra",ItemTable.Mc)
            .SetIsCloseOpsat( false )
            .SendProtocol( p =>
            {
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
                            this.ExIssueEvent( EventCode.Data_InvisiableItemMcListUpdate, dto.OwnInvisibleList );
                            this.ExIssueEvent( EventCode.View_BagInvisiableItemUpdate, ItemType );
                            // UseInfo is sent directly here rather than chosen through IsOwnItem.
                            this.ExIssueEvent(EventCode.Logic_ViewItemShowButtonInfo, UseInfo);

                            if (OnBuySuccess != null)
                            {
                                OnBuySuccess();
                            }
                            else
                            {
                                // isFromBag holds the context from the last ClickInBag, so a
                                // purchase started from the bag returns to the bag view.
                                ClickInBag(OnBuySuccess, null, OnUseSuccess, null, isFromBag);
                            }
                            
                        } )
                    .Default();
            } );
    }

    string isFromBag;

    public override void ClickInBag(System.Action onBuySuccess = null, System.Action onBuyCancel = null, System.Action onUseSuccess = null, System.Action onUseCancel = null, object obj = null)
    {
        if (onBuySuccess!=null)
        {
            OnBuySuccess = onBuySuccess;
        }
        if (onUseSuccess != null)
        {
            OnUseSuccess = onUseSuccess;
        }
        isFromBag = obj as string;
        // Anything other than exactly the string "Bag", including null or a non-string object,
        // falls through to the base dialog.
        if (!isFromBag.IsNullOrEmpty() && isFromBag.Equals("Bag"))
        {
            RyAbsFrame.GetRyManager<ItemManager>().TryShowItemScene(ItemTable.ID);
             this.ExIssueEvent( EventCode.Logic_ViewItemShowButtonInfo, IsOwnItem ? UseInfo : BuyInfo );
        }
        else
        {
            // obj is not passed on, so the base call receives its default null.
            base.ClickInBag(onBuySuccess, onBuyCancel, onUseSuccess, onUseCancel);
        }
    }

    protected override void OnUseItem()
    {
    }
    

    /// <summary>
    /// Replaces the base single "使用" button, so OnUseItem is never attached to a dialog for this
    /// item.
    /// </summary>
    protected override void InitUseDialogInfo()
    {
        List<itemDialogInfoSingle> items = new List<itemDialogInfoSingle>();
        items.Add(new itemDialogInfoSingle("经典教学",OnClassic));
        items.Add(new itemDialogInfoSingle("挑战升级",OnDare));
        UseInfo = new ItemDialogInfo(McUsing.GetIl8N(RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(ItemTable.Mc)), McUsing.GetIl8N("点击按钮立即体验"), ItemTable, items);
    }

    void OnClassic()
    {
        // The success callback fires before the level request is sent.
        if (OnUseSuccess!=null)
        {
            OnUseSuccess();
        }
        // The level name is built from the Mc value; for example, Mc "abc" gives
        // "abc_ice_level_select". OnDare uses "_fire_level_select" with PassLevelType.Dare.
        McLevelDataInfo iceLevelInfo = new McLevelDataInfo( string.Format( "{0}_ice_level_select",ItemTable.Mc ), PassLevelType.Classisc, -99, McLoadType.Normal );
		RyAbsFrame.GetRyManager<McSceneClickManager>().SendRequestMcLevel( iceLevelInfo );
    }

    void OnDare()
    {
        if (OnUseSuccess != null)
        {
            OnUseSuccess();
        }
        McLevelDataInfo fireLevelInfo = new McLevelDataInfo( string.Format( "{0}_fire_level_select",ItemTable.Mc ), PassLevelType.Dare, -99, McLoadType.Normal );
		RyAbsFrame.GetRyManager<McSceneClickManager>().SendRequestMcLevel( fireLevelInfo );
    }
}
