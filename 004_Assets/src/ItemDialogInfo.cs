/*
 * Plain data holders for an item dialog: a title, a description, the item's table row and a list
 * of buttons. Each button has a label, a click callback and a flag for closing the view.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using System;
using System.Collections.Generic;

public class ItemDialogInfo
{
    public string Title;
    public string Desc;
    public LD_StaticItemTable ItemTable;
    public List<itemDialogInfoSingle> InfoList;

    /// <summary>
    /// Both flags default to true, and SetNeedIl8n sets them together.
    /// </summary>
    public bool isTitleIl8n = true;
    public bool isDescIl8n = true;

    public ItemDialogInfo(string title, string desc, LD_StaticItemTable itemTable, List<itemDialogInfoSingle> infoList)
    {
        Title = title;
        Desc = desc;
        InfoList = infoList;
        ItemTable = itemTable;
    }

    /// <summary>
    /// Leaves every field at its default, so the strings, table row and button list stay null until
    /// assigned.
    /// </summary>
    public ItemDialogInfo()
    { }

    public void SetNeedIl8n(bool title, bool desc)
    {
        this.isTitleIl8n = title;
        this.isDescIl8n = desc;
    }
}

public class itemDialogInfoSingle
{
    public string ButtonName;
    public Action ClickAction;
    public bool NeedToCloseView;

    public itemDialogInfoSingle(string name, Action click, bool closeView = false)
    {
        ButtonName = name;
        ClickAction = click;
        NeedToCloseView = closeView;
    }
}
