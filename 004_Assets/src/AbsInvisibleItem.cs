/*
 * Base for shop items that come as an InvisibleItem with a static table row. Init takes the row
 * from the InvisibleItem and builds two dialog descriptions up front, one for buying and one for
 * using. ClickInBag raises View_OpenItemDialog with the use dialog when the subclass reports the
 * item as owned, and with the buy dialog otherwise. Subclasses supply the ownership test and the
 * buy and use actions.
 */
using System.Collections.Generic;
using Assets.mccode.Item.Abs;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Velmelor.Extend;
using Velmelor.Frame;
using Rycommon.Event;

public abstract class AbsInvisibleItem : IItem
{
    protected LD_StaticItemTable ItemTable;

    protected InvisibleItem invisibleItem;

    protected ItemDialogInfo BuyInfo, UseInfo;
    public abstract string ItemType	{ get; }
    /// <summary>
    /// Resolved once per instance at construction from the frame's data registry; subclasses read
    /// their ownership lists from it.
    /// </summary>
    protected StaticItemData staticItemData = RyAbsFrame.GetRyData<StaticItemData>();
    protected abstract bool IsOwnItem { get; }

    protected AbsInvisibleItem()
    {

    }

    public int StaticItemID
    {
        get { return ItemTable.ID; }
    }

    public virtual IItem Init( object item )
    {
        // The argument must be an InvisibleItem; any other type makes the cast yield null, and the
        // next line then throws.
        invisibleItem = item as InvisibleItem;
        ItemTable = invisibleItem.ItemTable;
        // Both dialogs are built here, so the price and name text reflect the table at Init time,
        // not at click time.
        InitBuyDialogInfo();
        InitUseDialogInfo();
        return this;
    }

    /// <summary>
    /// 购买该道具
    /// </summary>
    protected abstract void OnBuyItem();
    protected virtual void InitBuyDialogInfo()
    {
        List<itemDialogInfoSingle> items = new List<itemDialogInfoSingle>();
        items.Add( new itemDialogInfoSingle( "购买", OnBuyItem ) );
        DtoItemPrice itemPrice = staticItemData.TryGetPrice( ItemTable.ID );
        // When there is no price row, "@" fills both format slots; otherwise GetPriceStringList
        // supplies the two values.
        string content = McUsing.GetIl8N( "购买需要花费：{0} {1}", itemPrice == null ? new string[] { "@", "@" } : McUsing.GetPriceStringList( itemPrice ) );
        BuyInfo = new ItemDialogInfo( McUsing.TryGetIl8nContentFromJson( ItemTable.Name ), content, ItemTable, items );
    }
    /// <summary>
    /// 使用道具
    /// </summary>
    protected abstract void OnUseItem();
    protected virtual void InitUseDialogInfo()
    {
        List<itemDialogInfoSingle> items = new List<itemDialogInfoSingle>();
        items.Add( new itemDialogInfoSingle( "使用", OnUseItem ) );
        UseInfo = new ItemDialogInfo( McUsing.TryGetIl8nContentFromJson( ItemTable.Name ), McUsing.TryGetIl8nContentFromJson( ItemTable.Desc ), ItemTable, items );
    }

    public void UseItem()
    {
       
    }
    public virtual void ClickInBag( System.Action onBuySuccess = null, System.Action onBuyCancel = null, System.Action onUseSuccess = null, System.Action onUseCancel = null, object obj = null)
    {
        // Ownership is checked on every click, so an item bought after Init gets the use dialog
        // without rebuilding.
        this.ExIssueEvent( EventCode.View_OpenItemDialog, IsOwnItem ? UseInfo : BuyInfo );
    }

    public void Sell()
    {
    }
    /// <summary>
    /// Invisible items never carry a DtoItem.
    /// </summary>
    public bool isDtoItem
    {
        get { return false; }
    }
    protected virtual void OnSee()
    {
        RyAbsFrame.GetRyManager<ItemManager>().TryShowItemScene( ItemTable.ID );
    }
}
