/*
 * Builds the bag screen's four grids (heads with head rings, Mc items, skins, experience cards) by
 * pairing static item table rows with the player's owned records, and redraws them when item
 * events arrive. The base view drives the overrides: InitData reads the opening payload,
 * InitFixdeElement looks widgets up by name, RegisterFixedEvent wires buttons, labels and four
 * event watchers, and DrawFixedView fills every grid. Each grid fill sets a template, attaches a
 * cell component to every effective child and routes cell clicks to ItemManager. CloseClean
 * removes the same four watchers that RegisterFixedEvent adds.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.View;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using UnityEngine;

public class ViewBag : RyViewBase
{
    /// <summary>
    /// Each thread gets its own instance, created lazily the first time Instance is read on that
    /// thread.
    /// </summary>
    [ThreadStatic]
    private static ViewBag _instance;

    /// <summary>
    /// These table lists are read from StaticItemData once, when the instance is constructed.
    /// </summary>
    private readonly List<LD_StaticItemTable> SkinList =
        RyAbsFrame.GetRyData<StaticItemData>().SkinList;

    private readonly List<LD_StaticItemTable> McList =
        RyAbsFrame.GetRyData<StaticItemData>().McList;

    private readonly List<LD_StaticItemTable> HeadRingList =
        RyAbsFrame.GetRyData<StaticItemData>().HeadRingList;

    private readonly List<LD_StaticItemTable> HeadList =
        RyAbsFrame.GetRyData<StaticItemData>().HeadList;

    private RyUEButton button_return;
    private RyUEButton button_head;
    private RyUEButton button_experience_card;
    private RyUEButton button_mc;
    private RyUEButton button_skin;
    private UIToggle toggle_head;
    private UIToggle toggle_mc;
    private UIToggle toggle_skin;
    private UIToggle toggle_other;
    private UIToggle toggle_mc_experience_card;
    private UIScrollView scroll_view_experience_card;
    private UIScrollView scroll_view_mc;
    private UIScrollView scroll_view_skin;
    private UIScrollView scroll_view_head;
    private Rygrid rygrid_skin;
    private Rygrid rygrid_mc;
    private Rygrid rygrid_experience_card;
    private Rygrid rygrid_head;
    private UIWidget widget_loading;
    private DtoItemListAndPriceList dtoItemListAndPriceList;
    private StaticItemData staticItemData = RyAbsFrame.GetRyData<StaticItemData>();
    private ItemManager itemManager = RyAbsFrame.GetRyManager<ItemManager>();

    /// <summary>
    /// The constructor is private, so the Instance getter is the only way to create the view.
    /// </summary>
    private ViewBag() : base("view_bag", false, RyViewType.Normal, ImplViewId.ViewBag)
    {
    }

    public static ViewBag Instance
    {
        get { return _instance ?? (_instance = new ViewBag()); }
    }

    protected override void InitData()
    {
        // If Data is not a RyEventData, eventData is null and reading its Data throws.
        var eventData = Data as RyEventData;
        dtoItemListAndPriceList = eventData.Data as DtoItemListAndPriceList;
    }

    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        button_return = GetElement<RyUEButton>("button_return");
        button_head = GetElement<RyUEButton>("button_head");
        button_experience_card = GetElement<RyUEButton>("button_experience_card");
        button_mc = GetElement<RyUEButton>("button_mc");
        button_skin = GetElement<RyUEButton>("button_skin");
        // The toggles are fetched under the same element names as the buttons, so one name yields
        // both a button and a toggle; "button_other" has no matching button field.
        toggle_head = GetElement<UIToggle>("button_head");
        toggle_mc = GetElement<UIToggle>("button_mc");
        toggle_skin = GetElement<UIToggle>("button_skin");
        toggle_other = GetElement<UIToggle>("button_other");
        toggle_mc_experience_card = GetElement<UIToggle>("button_experience_card");
        scroll_view_experience_card = GetElement<UIScrollView>("scroll_view_experience_card");
        scroll_view_mc = GetElement<UIScrollView>("scroll_view_mc");
        scroll_view_skin = GetElement<UIScrollView>("scroll_view_skin");
        scroll_view_head = GetElement<UIScrollView>("scroll_view_head");
        rygrid_skin = GetElement<Rygrid>("rygrid_skin");
        rygrid_mc = GetElement<Rygrid>("rygrid_mc");
        rygrid_experience_card = GetElement<Rygrid>("rygrid_experience_card");
        rygrid_head = GetElement<Rygrid>("rygrid_head");
        widget_loading = GetElement<UIWidget>("widget_loading");
    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        // OnClicked is assigned rather than added to, so any handler set earlier on these buttons
        // is replaced.
        button_return.OnClicked = CloseAndReturn;
        button_head.OnClicked = OnClickHead;
        button_mc.OnClicked = OnClickMc;
        button_skin.OnClicked = OnClickSkin;
        button_experience_card.OnClicked = OnClickExperienceCard;
        SetRyLabelForIl8n("label_head", "头像");
        SetRyLabelForIl8n("label_mc", "魔方");
        SetRyLabelForIl8n("label_skin", "皮肤");
        SetRyLabelForIl8n("label_experience_card", "体验卡");
        // These four watchers must stay in step with the removals in CloseClean.
        this.ExWatchEvent(EventCode.Data_ItemListUpdate, OnItemListUpdate);
        this.ExWatchEvent(EventCode.View_BagInvisiableItemUpdate, OnInvisiableItemUpdate);
        this.ExWatchEvent(EventCode.View_BagChangeTab, ChangeTab);
        this.ExWatchEvent(EventCode.View_RequestBagOpenSelfLoading, OpenSelfLoading);
    }

    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }

    protected override void DrawFixedView()
    {
        SetHeadAndRingGrid();
        SetMcGrid();
        SetSkinGrid();
        SetExperienceCardGrid();
    }

    protected override void DrawDynamicView()
    {
    }

    protected override void CloseClean()
    {
        this.ExRemoveEvent(EventCode.View_BagChangeTab, ChangeTab);
        this.ExRemoveEvent(EventCode.Data_ItemListUpdate, OnItemListUpdate);
        this.ExRemoveEvent(EventCode.View_BagInvisiableItemUpdate, OnInvisiableItemUpdate);
        this.ExRemoveEvent(EventCode.View_RequestBagOpenSelfLoading, OpenSelfLoading);
    }

    private void OnInvisiableItemUpdate(RyEventData eventData)
    {
        // The payload is compared with ItemType names; a null payload makes Equals throw, and
        // names that match no branch redraw nothing.
        var type = eventData.Data as String;
        if (type.Equals(ItemType.HeadRing.ToString()))
        {
            SetHeadAndRingGrid();
        }

        else if (type.Equals(ItemType.Head.ToString()))
        {
            SetHeadAndRingGrid();
        }

        else if (type.Equals(ItemType.McItem.ToString()))
        {
            SetMcGrid();
        }

        else if (type.Equals(ItemType.McSkin.ToString()))
        {
            SetSkinGrid();
        }
    }
    private void OnClickHead()
    {
    }

    private void OnClickMc()
    {
    }

    private void OnClickSkin()
    {
    }

    private void OnClickOther()
    {
    }

    private void OnClickExperienceCard()
    {
    }

    private void OnItemListUpdate(RyEventData eventData)
    {
        // Any change to the item list redraws all four grids, not just the affected one.
        SetHeadAndRingGrid();
        SetMcGrid();
        SetSkinGrid();
        SetExperienceCardGrid();
    }

    /// <summary>
    /// A null tempList means all owned items are used; in the shown calls no list is ever passed.
    /// </summary>
    private void SetExperienceCardGrid(List<DtoItem> tempList = null)
    {
        if (tempList == null)
        {
            tempList = staticItemData.OwnItems;
        }

        // The match is a substring test on the table's ItemType, so a type such as
        // "McExperienceCard" would also pass.
        tempList = tempList.Where(t => McUsing.GetItemTable(t).ItemType.Contains("ExperienceCard"))
            .ToList();

        rygrid_experience_card.SetTemplate(
            tempList, "button_experience_card_cell", "button_experience_card_cell", null);
        rygrid_experience_card.OnItemClick = OnClickItem; //调用接口

        var ls = rygrid_experience_card.GetEffectiveChildsList;
        // Every effective child gets a fresh ExperienceCardInBagCell initialized with the view
        // root's name.
        foreach (var experienceCardInBagCell in ls.Select(son => son.gameObject.AddComponent<ExperienceCardInBagCell>()))
        {
            experienceCardInBagCell.Init(ViewRoot.name);
        }

        scroll_view_experience_card.DisableSpring();
    }

    private void OnClickItem(GridItemBase itemBase)
    {
        var dtoItem = itemBase.data as DtoItem;
        // Only the item ID reaches ItemManager; the second argument is passed as null.
        itemManager.ClickItem(dtoItem.ItemID, null);
    }

    private void SetMcGrid()
    {
        // Every Mc table row becomes a cell; Find returns null when no owned record has a matching
        // Content, which leaves isOwn false.
        var datas = McList.Select(mc => new InvisibleItem(mc
            , staticItemData.OwnMcList
                .Find(item => { return item.Content.Equals(mc.Mc); })))
            .ToList();
        // ToDictionary throws on a duplicate McAssestName, and the sort below throws
        // KeyNotFoundException if a row's Mc is missing from AllMcDetails.
        var sortDic = RyAbsFrame.GetRyData<McDetailData>().AllMcDetails
            .ToDictionary(d => d.McAssestName, d => d.OrderIndex);
        // Cells are ordered by OrderIndex ascending: a row with index 1 comes before one with
        // index 3.
        datas.Sort((a, b) => sortDic[a.ItemTable.Mc].CompareTo(sortDic[b.ItemTable.Mc]));
        rygrid_mc.SetTemplate(datas
            , "button_mc_cell", "button_mc_cell", null);
        rygrid_mc.OnItemClick = OnClickMcCell; //调用接口

        var ls = rygrid_mc.GetEffectiveChildsList;
        foreach (var mcInBagCell in ls.Select(son => son.gameObject.AddComponent<McInBagCell>()))
        {
            mcInBagCell.Init(ViewRoot.name);
        }

        scroll_view_mc.DisableSpring();
    }

    private void OnClickMcCell(GridItemBase itemBase)
    {
        var item = itemBase.data as InvisibleItem;
        // The ItemDic indexer throws if the table ID has no entry; "ComeFrom" is saved only when
        // the use succeeds.
        itemManager.ItemDic[item.ItemTable.ID].ClickInBag(null,
            onUseSuccess: () =>
            {
                RyAbsFrame.GetRyData<ExtraData>().SaveData("ComeFrom", ImplViewId.ViewBag.Literals);
            }, obj: "Bag");
        // The tab is recorded right after ClickInBag returns, whether or not the use succeeded.
        RyAbsFrame.GetRyData<ExtraData>().SaveData("OriBagTab", BagTabType.Mc);
    }

    private void SetSkinGrid()
    {
        // Unlike the other grids, the skin data comes ready-built from StaticItemData instead of
        // being paired here.
        rygrid_skin.SetTemplate(staticItemData.InvisibleItemSkinList
            , "button_skin_cell", "button_skin_cell", null);
        rygrid_skin.OnItemClick = OnClickSkinCell; //调用接口

        var ls = rygrid_skin.GetEffectiveChildsList;
        foreach (var skinInBagCell in ls.Select(son => son.gameObject.AddComponent<SkinInBagCell>()))
        {
            skinInBagCell.Init(ViewRoot.name);
        }

        scroll_view_skin.DisableSpring();
    }

    private void OnClickSkinCell(GridItemBase itemBase)
    {
        var item = itemBase.data as InvisibleItem_Skin;
        itemManager.ItemDic[item.ItemTable.ID].ClickInBag(null,
            onUseSuccess: () =>
            {
                // On success the clicked skin entry itself is handed to McSkinManager.
                RyAbsFrame.GetRyManager<McSkinManager>().OnAbleToChooseSkin(item);
            }, obj: "JumpToLevelSelect_Bag");

        RyAbsFrame.GetRyData<ExtraData>().SaveData("OriBagTab", BagTabType.McSkin);
    }

    #region 头像

    private void SetHeadAndRingGrid()
    {
        // Head rows come first and head ring rows are appended after them; both are matched on
        // ItemExtra against the owned record's Content.
        var datas =
            HeadList.Select(headR => new InvisibleItem(headR,
                staticItemData.OwnHeadList.Find(item => item.Content.Equals(headR.ItemExtra))))
                .ToList();
        datas.AddRange(HeadRingList.Select(headR => new InvisibleItem(headR,
            staticItemData.OwnHeadRingList.Find(item => item.Content.Equals(headR.ItemExtra)))));
        rygrid_head.SetTemplate(datas, "button_headandring_cell",
            "button_headandring_cell", null);
        rygrid_head.OnItemClick = OnClickHeadCell; //调用接口

        var ls = rygrid_head.GetEffectiveChildsList;
        foreach (var headandringBagCell in
            ls.Select(son =>
                son.gameObject
                    .AddComponent<HeadAndRingInBagCell>()))
        {
            headandringBagCell.Init(ViewRoot.name);
        }

        scroll_view_head.DisableSpring();
    }

    private void OnClickHeadCell(GridItemBase itemBase)
    {
        var item = itemBase.data as InvisibleItem;
        // Unlike OnClickItem, this calls ClickItem with the ID alone.
        itemManager.ClickItem(item.ItemTable.ID);
    }

    #endregion
    private void ChangeTab(RyEventData eventData)
    {
        // The currently active toggle in the Mc toggle's group is switched off; if none is active,
        // GetActiveToggle returns null and this line throws.
        UIToggle.GetActiveToggle(toggle_mc.group).value = false;
        // This is an unboxing cast, so a payload that is not a BagTabType throws.
        var type = (BagTabType)eventData.Data;
        // Choosing the new tab runs as a coroutine so that it happens later than the switch-off
        // above.
        RyAbsFrame.StaticStartCoroutine(SetTab(type));
    }

    private IEnumerator SetTab(BagTabType type)
    {
        // The new toggle is switched on at the end of the frame, after the deactivation; a value
        // outside the four cases leaves every tab off.
        yield return new WaitForEndOfFrame();
        switch (type)
        {
            case BagTabType.HeadAndRing:
                toggle_head.value = true;
                break;
            case BagTabType.Mc:
                toggle_mc.value = true;
                break;
            case BagTabType.McSkin:
                toggle_skin.value = true;
                break;
            case BagTabType.ExperienceCard:
                toggle_mc_experience_card.value = true;
                break;
        }
    }

    private void OpenSelfLoading(RyEventData eventData)
    {
        // TryCover is not started now but once the view raises its Active life event.
        AddLifeEventHandle(RyViewLifeEventType.Active,
            ir => { RyAbsFrame.StaticStartCoroutine(TryCover()); });
    }

    /// <summary>
    /// The loading widget is shown for half a second of scaled game time and then hidden before
    /// onFinish runs; the shown caller passes no onFinish.
    /// </summary>
    private IEnumerator TryCover(Action onFinish = null)
    {
        widget_loading.gameObject.SetActive(true);
        yield return new WaitForSeconds(.5f);
        widget_loading.gameObject.SetActive(false);
        if (onFinish != null)
        {
            onFinish();
        }
    }    
}

/// <summary>
/// Pairs one static item table row with the player's owned record for it, if there is one.
/// </summary>
public class InvisibleItem
{
    public LD_StaticItemTable ItemTable;
    public bool isOwn;
    public DtoOwnInvisibleItem dtoOwnInvisibleItem;

    public InvisibleItem()
    {
    }

    public InvisibleItem(LD_StaticItemTable item, DtoOwnInvisibleItem own)
    {
        ItemTable = item;
        // Ownership is derived only from whether an owned record was supplied.
        isOwn = own != null;
        dtoOwnInvisibleItem = own;
    }
}

/// <summary>
/// The skin variant of InvisibleItem, which also carries the ID of the Mc the skin belongs to.
/// </summary>
public class InvisibleItem_Skin
{
    public LD_StaticItemTable ItemTable;
    public bool isOwn;
    public DtoOwnMcSkinItem dtoOwnInvisibleItem;
    public int McID;

    public InvisibleItem_Skin()
    {
    }

    public InvisibleItem_Skin(LD_StaticItemTable item, DtoOwnMcSkinItem own)
    {
        ItemTable = item;
        isOwn = own != null;
        dtoOwnInvisibleItem = own;
        // McInfoDic is keyed by the row's Mc value; a missing key throws KeyNotFoundException
        // during construction.
        McID = RyAbsFrame.GetRyData<McDetailData>().McInfoDic[ItemTable.Mc].Id;
    }
}
