/*
 * Skin item for a character, bought and applied through server requests. Init copies the table row
 * from an InvisibleItem_Skin and builds the buy and use dialogs. ClickInBag stores the caller's
 * success callbacks and an optional jump and source pair, then shows the item scene itself when
 * opened from the bag, or defers to the base class. A successful buy refreshes the user data and
 * lists, then runs the stored callback or reopens the item; a successful use may offer a jump into
 * a level select.
 */
using Assets.mccode.Item.Abs;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using System;
using System.Collections.Generic;
using System.Linq;
using Velmelor;
using UnityEngine;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.Extend;
using Share_mc.Protocol;
using Implement;
using Implement.View;
using Manager;

public class Item_McSkin : AbsInvisibleItem
{
    private InvisibleItem_Skin invisibleSkin;
    private Action OnBuySuccess;
    private Action OnUseSuccess;

    /// <summary>
    /// Both values come from ClickInBag's extra string. OnBuyItem keeps them so it can rebuild that
    /// string, and OnUseItem uses isJump to decide whether to offer a jump.
    /// </summary>
    private string isJump;
    private string isFromBag;

    public override string ItemType
    {
        get
        {
            return Com.Dorvilio.Model.McProtobufMessage.ItemType.McSkin.ToString();
        }
    }

    public override IItem Init(object item)
    {
        this.invisibleSkin = item as InvisibleItem_Skin;
        this.ItemTable = invisibleSkin.ItemTable;

        this.InitBuyDialogInfo();
        this.InitUseDialogInfo();
        return this;
    }

    public override void ClickInBag(Action onBuySuccess = null, Action onBuyCancel = null, Action onUseSuccess = null, Action onUseCancel = null, object obj = null)
    {

        OnBuySuccess = onBuySuccess;
        OnUseSuccess = onUseSuccess;

        // obj holds two parts joined by an underscore. For example, "JumpToLevelSelect_Bag" gives
        // isJump "JumpToLevelSelect" and isFromBag "Bag"; a null or empty obj clears both.
        string exdata = obj as string;
        if (!exdata.IsNullOrEmpty())
        {
            string[] temexdatas = exdata.Split(new char[] { '_' });
            isJump = temexdatas[0];
            isFromBag = temexdatas[1];
        }
        else
        {
            isJump = string.Empty;
            isFromBag = string.Empty;
        }

        // Only the exact text Bag takes this path. It shows the item scene and raises an event
        // carrying the use buttons if the skin is owned, else the buy buttons, instead of opening
        // the base dialog.
        if (!isFromBag.IsNullOrEmpty() && isFromBag.Equals("Bag"))
        {
            RyAbsFrame.GetRyManager<ItemManager>().TryShowItemScene(invisibleSkin.ItemTable.ID);

            this.ExIssueEvent(EventCode.Logic_ViewItemShowButtonInfo, this.IsOwnItem ? this.UseInfo : this.BuyInfo);
        }
        else
        {
            base.ClickInBag(onBuySuccess, onBuyCancel, onUseSuccess, onUseCancel);
        }
    }

    protected override bool IsOwnItem
    {
        get
        {
            // The original skin counts as owned without any record. Any other skin is owned when
            // an entry's SkinID equals ItemExtra parsed as an int.
            if (McUsing.isSkinOriginal(invisibleSkin))
                return true;

            return staticItemData.OwnSkinList.Any(item => item.SkinID == Convert.ToInt32(this.invisibleSkin.ItemTable.ItemExtra));
        }
    }

    protected override void InitUseDialogInfo()
    {
        List<itemDialogInfoSingle> infolist = new List<itemDialogInfoSingle>();
        // Builds a single button that calls OnUseItem. The title is the character name looked up
        // by ItemTable.Mc.
        infolist.Add(new itemDialogInfoSingle("使用", OnUseItem));

        UseInfo = new ItemDialogInfo(McUsing.GetIl8N(RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(ItemTable.Mc)), McUsing.TryGetIl8nContentFromJson(ItemTable.Desc), ItemTable, infolist);
    }

    protected override void OnBuyItem()
    {

        RyAbsProtocol.Init(McLogicCode.Item_BuyInvisibleItem, null)
            .AppendData("itemID", ItemTable.ID)
            .AppendData("itemType", ItemType)
            .AppendData("itemExtra", ItemTable.ItemExtra)
            .AppendData("mcName", ItemTable.Mc)
            .SetIsCloseOpsat(false)
            .SendProtocol(p =>
            {
                RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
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
                        Dto_AfterUseInvisibleItem_Skin dto = success.GetMessage<Dto_AfterUseInvisibleItem_Skin>();
                        RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dto.UserExtend;
                        this.ExIssueEvent(EventCode.Data_InvisiableItemSkinListUpdate, dto.OwnSkinList);
                        this.ExIssueEvent(EventCode.View_BagInvisiableItemUpdate, ItemType);

                        // A caller's callback replaces the reopening. Without one, ClickInBag runs
                        // again with the stored values rejoined; for example, an empty isJump and
                        // isFromBag "Bag" give "_Bag", which splits back to the same values.
                        if (OnBuySuccess != null)
                            OnBuySuccess();
                        else
                            ClickInBag(OnBuySuccess, null, OnUseSuccess, null, isJump + "_" + isFromBag);
                    })
                    .Default();
            });
    }

    protected override void OnUseItem()
    {
        SendChangeCurrentSkin(() =>
        {
            if (OnUseSuccess != null)
                OnUseSuccess();

            // Only the exact text JumpToLevelSelect opens the follow-up dialog, and only after the
            // skin change succeeded.
            if (!isJump.IsNullOrEmpty() && isJump.Equals("JumpToLevelSelect"))
                JumpDialog();
        });
    }

    private void SendChangeCurrentSkin(Action action)
    {
        // The original skin is sent with item id -1 because it has no owned record, and the
        // character id is sent as mcId. The action runs only on a success reply.
        RyAbsProtocol.Init(McLogicCode.Item_UseInvisibleItem, null)
                .AppendData("itemID", McUsing.isSkinOriginal(invisibleSkin) ? -1 : invisibleSkin.dtoOwnInvisibleItem.Id)
                .AppendData("itemType", ItemType)
                .AppendData("mcId", invisibleSkin.McID)
                .SetIsCloseOpsat(false)
                .SendProtocol(p =>
                {
                    RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                    p.ErrorCode.Swith(p)
                        .Case(RyErrorCode.Common_Success.Value, success =>
                        {
                            if (action != null)
                                action();
                        })
                        .Case(McErrorCode.Item_DontExit.Value, de =>
                        {
                            this.CreateFloatTipView("没有找到皮肤");
                        })
                        .Default();
                });
    }

    private void JumpDialog()
    {
        List<itemDialogInfoSingle> infolist = new List<itemDialogInfoSingle>();
        infolist.Add(new itemDialogInfoSingle("经典教学", OnClassic));
        infolist.Add(new itemDialogInfoSingle("挑战升级", OnDare));

        // Builds two buttons that lead to the classic and dare level selects; each one re-sends
        // the skin change before the level request.
        ItemDialogInfo info = new ItemDialogInfo(McUsing.GetIl8N(RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(ItemTable.Mc)), McUsing.GetIl8N("点击按钮立即体验"), ItemTable, infolist);
        this.ExIssueEvent(EventCode.View_OpenItemDialog, info);
    }

    private void OnClassic()
    {
        SendChangeCurrentSkin(() =>
        {
            if (OnUseSuccess != null)
                OnUseSuccess();

            // Saves the bag view under the key ComeFrom before requesting the level.
            RyAbsFrame.GetRyData<ExtraData>().SaveData<string>("ComeFrom", Implement.View.ImplViewId.ViewBag.Literals, true);
            // The scene name is the character name plus a mode suffix; for example, Mc "abc" gives
            // "abc_ice_level_select" with the Classisc pass type.
            var t = new McLevelDataInfo(ItemTable.Mc + "_ice_level_select", PassLevelType.Classisc, -99, McLoadType.Normal);
            RyAbsFrame.GetRyManager<McSceneClickManager>().SendRequestMcLevel(t);
        });
    }

    private void OnDare()
    {
        SendChangeCurrentSkin(() =>
        {
            if (OnUseSuccess != null)
                OnUseSuccess();

            RyAbsFrame.GetRyData<ExtraData>().SaveData<string>("ComeFrom", Implement.View.ImplViewId.ViewBag.Literals, true);
            // Same steps as OnClassic, but with the fire level select and the Dare pass type.
            var t = new McLevelDataInfo(ItemTable.Mc + "_fire_level_select", PassLevelType.Dare, -99, McLoadType.Normal);
            RyAbsFrame.GetRyManager<McSceneClickManager>().SendRequestMcLevel(t);
        });
    }
}
