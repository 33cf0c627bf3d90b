/*
 * Holds the static item table plus the player's owned items and prices. InitData loads every table
 * row into ItemDic and sorts the rows into skin, head ring, head and Mc lists by their ItemType
 * text. The handlers registered in RegisterCareEvent replace the owned lists and the price map
 * with server data. Each time the owned Mc list is replaced, the three free Mc entries are
 * appended to it. Assigning OwnSkinList rebuilds InvisibleItemSkinList.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.LocalData;

namespace Implement
{
public sealed class StaticItemData : RyDataBase
{
    [ThreadStaticAttribute]
    private static StaticItemData _instance;

    private ItemManager _itemManager;
    /// <summary>
    /// Resolved from the frame on first use and then cached.
    /// </summary>
    private ItemManager itemManager
    {
        get { return _itemManager ?? (_itemManager = RyAbsFrame.GetRyManager<ItemManager>()); }
    }

    public Dictionary<int, LD_StaticItemTable> ItemDic;
    public List<LD_StaticItemTable> SkinList;
    public List<LD_StaticItemTable> HeadRingList;
    public List<LD_StaticItemTable> HeadList;
    public List<LD_StaticItemTable> McList;

    public List<DtoOwnInvisibleItem> OwnHeadList;
    public List<DtoOwnInvisibleItem> OwnHeadRingList;
    public List<DtoOwnInvisibleItem> OwnMcList;
    private List<DtoOwnMcSkinItem> _OwnSkinList;

    public List<DtoOwnMcSkinItem> OwnSkinList
    {
        get { return _OwnSkinList; }
        // The setter runs CombineSkinList, so every new owned-skin list refreshes the combined
        // view at once. SkinList from InitData must already exist by then.
        private set { _OwnSkinList = value; CombineSkinList(); }
    }

    public List<InvisibleItem_Skin> InvisibleItemSkinList;

    public List<DtoItem> OwnItems;

    /// <summary>
    /// 前三个魔体不需要花钱，视为已购买
    /// </summary>
    private readonly List<DtoOwnInvisibleItem> ThreeFreeMc;

    public Dictionary<int, DtoItemPrice> ItemPriceDic;


    private StaticItemData()
    {
        ItemDic = new Dictionary<int, LD_StaticItemTable>();
        InvisibleItemSkinList = new List<InvisibleItem_Skin>();
        var tempList=new List<DtoOwnInvisibleItem>();
        // These three entries, marked isRealOwn, are appended to every owned Mc list the handlers
        // receive.
        tempList.Add(new DtoOwnInvisibleItem{Content = "mc_double_triangle",isRealOwn = true});
        tempList.Add(new DtoOwnInvisibleItem{Content = "mc_triple_triangle",isRealOwn = true});
        tempList.Add(new DtoOwnInvisibleItem{Content = "mc_triple_cube",isRealOwn = true});
        ThreeFreeMc = tempList;
    }
    public static StaticItemData Instance
    {
        get { return _instance ?? (_instance = new StaticItemData()); }
    }

    protected override void RegisterCareEvent()
    {
        RyAbsFrame.StaticWatchEvent(EventCode.Data_GetUserAllItem, OnGetUserAllItem);
        RyAbsFrame.StaticWatchEvent(EventCode.Data_AfterUseItem, OnAfterUseItem);
        RyAbsFrame.StaticWatchEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);

        RyAbsFrame.StaticWatchEvent(EventCode.Data_InvisiableItemHeadListUpdate,UpdateInvisiableItem_Head);
        RyAbsFrame.StaticWatchEvent(EventCode.Data_InvisiableItemHeadRingListUpdate, UpdateInvisiableItem_HeadRing);
        RyAbsFrame.StaticWatchEvent(EventCode.Data_InvisiableItemMcListUpdate, UpdateInvisiableItem_Mc);
        RyAbsFrame.StaticWatchEvent(EventCode.Data_InvisiableItemSkinListUpdate, UpdateInvisiableItem_McSkin);
    }

    protected override void InitData()
    {
        // ToDictionary throws if two rows share an ID. Rows whose ItemType matches none of the
        // four names stay only in ItemDic.
        ItemDic = RyLocalDataWrapper<LD_StaticItemTable>.AllData.ToDictionary(item => item.ID, item => item);
        HeadList = new List<LD_StaticItemTable>();
        HeadRingList = new List<LD_StaticItemTable>();
        SkinList = new List<LD_StaticItemTable>();
        McList = new List<LD_StaticItemTable>();
        foreach (var item in ItemDic.Values)
        {
            if (item.ItemType == ItemType.McSkin.ToString()) SkinList.Add(item);
            else if (item.ItemType == ItemType.HeadRing.ToString()) HeadRingList.Add(item);
            else if (item.ItemType == ItemType.Head.ToString()) HeadList.Add(item);
            else if (item.ItemType == ItemType.McItem.ToString()) McList.Add(item);
        }
    }

    private void OnGetUserAllItem(RyEventData eventData)
    {
        // The event data must be a DtoItemListAndPriceList. OnAfterUseItem also passes its own
        // event data here.
        var model = eventData.Data as DtoItemListAndPriceList;
        ItemPriceDic = model.PriceList.ToDictionary(item => item.ItemID, item => item);
        OwnHeadList = model.HeadList;
        OwnHeadRingList = model.HeadRingList;
        OwnMcList = model.McList;
        // AddRange writes into the list object taken from the event, so that object itself grows
        // by three.
        OwnMcList.AddRange(ThreeFreeMc);
        OwnItems = model.OwnItemList;
        OwnSkinList = model.McSkinList;
    }

    private void OnAfterUseItem(RyEventData eventData)
    {
        OnGetUserAllItem(eventData);
        this.ExIssueEvent(EventCode.Data_ItemListUpdate);
    }

    private void OnLoopUpdate(RyEventData eventData)
    {
        var dto = eventData.Data as DtoLoopUpdate;
        // Refreshes prices and the owned Mc, skin and head lists, but leaves head rings and
        // general owned items unchanged. It then has ItemManager set up its Mc and skin interface
        // before announcing the item list update.
        ItemPriceDic = dto.ItemPriceList.ToDictionary(item => item.ItemID, item => item);
        OwnMcList = dto.OwnMcList;
        OwnMcList.AddRange(ThreeFreeMc);
        OwnSkinList = dto.OwnMcSkinList;
        OwnHeadList = dto.OwnHeadList;
        itemManager.OnFirstInitMcAndSkinItnerface();
        this.ExIssueEvent(EventCode.Data_ItemListUpdate);
    }

    private void CombineSkinList()
    {
        // Each table skin is paired with the owned record whose SkinID equals its ItemExtra read
        // as an integer, or with null if the skin is not owned. For example, ItemExtra "200" pairs
        // with owned SkinID 200. Clear empties the previous list object before a new one is
        // assigned.
        InvisibleItemSkinList.Clear();
        InvisibleItemSkinList = SkinList.Select(skin => new InvisibleItem_Skin(skin, OwnSkinList.Find(own => own.SkinID == Convert.ToInt32(skin.ItemExtra)))).ToList();
    }
    private void UpdateInvisiableItem_Head(RyEventData eventData)
    {
        var dtoList = eventData.Data as List<DtoOwnInvisibleItem>;
        OwnHeadList = dtoList;
    }
    private void UpdateInvisiableItem_HeadRing(RyEventData eventData)
    {
        var dtoList = eventData.Data as List<DtoOwnInvisibleItem>;
        OwnHeadRingList = dtoList;
    }
    private void UpdateInvisiableItem_Mc(RyEventData eventData)
    {
        var dtoList = eventData.Data as List<DtoOwnInvisibleItem>;
        OwnMcList = dtoList;
        OwnMcList.AddRange(ThreeFreeMc);
    }
    private void UpdateInvisiableItem_McSkin(RyEventData eventData)
    {
        var dtoList = eventData.Data as List<DtoOwnMcSkinItem>;
        OwnSkinList = dtoList;
    }

    public DtoItemPrice TryGetPrice(int id)
    {
        // Returns null for an unknown id. ItemPriceDic is set only by the loop-update and
        // all-items handlers, so one of them must have run first.
        return ItemPriceDic.ContainsKey(id) ? ItemPriceDic[id] : null;
    }
}
}
