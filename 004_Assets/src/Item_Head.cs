/*
 * Head item whose purchase and use both go through server requests. OnBuyItem sends the table id
 * and ItemExtra, and on success stores the returned user extension, raises list and bag update
 * events and reopens the item. OnUseItem sends the owned record's id and stores the returned user
 * extension. Ownership is read from the static data's owned head list.
 */
using Assets.mccode.Item.Abs;
using Com.Dorvilio.Model;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using System;
using System.Linq;
using Velmelor;
using Velmelor.Frame;
using Velmelor.Net;
using Implement;
using Implement.View;
using Velmelor.Extend;
using Share_mc.Protocol;

public class Item_Head : AbsInvisibleItem
{
    public override string ItemType
    {
        get
        {
            return Com.Dorvilio.Model.McProtobufMessage.ItemType.Head.ToString();
        }
    }

    protected override bool IsOwnItem
    {
        get
        {
            // The item counts as owned when any entry's Content equals this row's ItemExtra; an
            // empty list gives false.
            return staticItemData.OwnHeadList.Any(item => item.Content.Equals(this.ItemTable.ItemExtra));
        }
    }

    protected override void OnBuyItem()
    {
        // The reply callback closes the HTTP module with ForceClose before it branches on the
        // error code.
        RyAbsProtocol.Init(McLogicCode.Item_BuyInvisibleItem, null)
            .AppendData("itemID", ItemTable.ID)
            .AppendData("itemType", ItemType)
            .AppendData("itemExtra", ItemTable.ItemExtra)
            .SetIsCloseOpsat(false)
            .SendProtocol(p =>
            {
                RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                // A gold or intellect shortage only shows a floating tip; any other code falls to
                // Default.
                p.ErrorCode.Swith(p)
                    .Case(RyErrorCode.Common_GoldNotEnought.Value, gne =>
                    {
                        this.CreateFloatTipView("金币不足");
                    })
                    .Case(RyErrorCode.Common_IntellectNotEnought.Value, ine =>
                    {
                        this.CreateFloatTipView("智力不足");
                    })
                    .Case(RyErrorCode.Common_Success.Value, success =>
                    {
                        Dto_AfterUseInvisibleItem dto = success.GetMessage<Dto_AfterUseInvisibleItem>();
                        RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dto.UserExtend;
                        this.ExIssueEvent(EventCode.Data_InvisiableItemHeadListUpdate, dto.OwnInvisibleList);
                        this.ExIssueEvent(EventCode.View_BagInvisiableItemUpdate, ItemType);
                        // Runs only after the user data and both events are updated, and passes
                        // null for every callback.
                        ClickInBag(null, null, null, null);
                    })
                    .Default();
            });
    }

    protected override void OnUseItem()
    {
        // Sends the owned record's id rather than the table id used when buying, and leaves out
        // ItemExtra.
        RyAbsProtocol.Init(McLogicCode.Item_UseInvisibleItem, null)
                .AppendData("itemID", invisibleItem.dtoOwnInvisibleItem.Id)
                .AppendData("itemType", ItemType)
                .SetIsCloseOpsat(false)
                .SendProtocol(p =>
                {
                    RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                    p.ErrorCode.Swith(p)
                        .Case(RyErrorCode.Common_Success.Value, success =>
                        {
                            // On a use, the server returns the user extension itself, not wrapped
                            // as it is in the buy reply.
                            DtoUserExtend dto = success.GetMessage<DtoUserExtend>();
                            RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dto;
                            this.CreateFloatTipView("成功更换头像");
                        })
                        .Case(Share_mc.Protocol.McErrorCode.Item_DontExit.Value, de =>
                        {
                            // Item_DontExit means the head is not held, so only a tip is shown and
                            // the user data stays unchanged.
                            this.CreateFloatTipView("未拥有头像");
                        })
                        .Default();
                });
    }
}
