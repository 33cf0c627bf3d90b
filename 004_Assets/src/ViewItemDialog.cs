/*
 * Shows an item dialog with a title, description, item image and a grid of action buttons, all
 * built from an ItemDialogInfo. InitData unwraps that info from a RyEventData held in Data.
 * DrawFixedView translates the text, loads the image into either the sprite or the texture through
 * McUsing.TryGetImg, and fills the grid. Clicking a cell closes the dialog, plays a click sound
 * and then runs the cell's action, if it has one.
 */
using Assets.mccode.Item.Abs;
using Implement;
using Implement.View;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using System;
using System.Linq;
using System.Collections.Generic;
using UnityEngine;

public class ViewItemDialog : RyViewBase
{
    /// <summary>
    /// Per-thread singleton created on first access through Instance.
    /// </summary>
    [ThreadStatic]
    private static ViewItemDialog _instance;

    UILabel label_title;
    UILabel label_desc;
    UISprite sprite_item;
    UITexture texture_item;
    RyUEButton button_action_cell;
    Rygrid rygrid_signup_bottom;

    ItemDialogInfo itemDialogInfo;

    private ViewItemDialog()
        : base("view_item_dialog", false,
                RyViewType.Normal,
                ImplViewId.ViewItemDialog, ViewHasFixedType.Ignore)
    {
    }

    public static ViewItemDialog Instance => _instance ?? (_instance = new ViewItemDialog());


    protected override void InitData()
    {
        // Data must be a RyEventData whose own Data is an ItemDialogInfo, because DrawFixedView
        // reads the result without checking it.
        RyEventData ryEventData = Data as RyEventData;
        itemDialogInfo = ryEventData.Data as ItemDialogInfo;

    }







    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        label_title = GetElement<UILabel>("label_title");
        label_desc = GetElement<UILabel>("label_desc");
        sprite_item = GetElement<UISprite>("sprite_item");
        texture_item = GetElement<UITexture>("texture_item");
        button_action_cell = GetElement<RyUEButton>("button_action_cell");
        rygrid_signup_bottom = GetElement<Rygrid>("rygrid_signup_bottom");

    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
    }

    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }

    protected override void DrawFixedView()
    {
        label_title.text = McUsing.GetIl8N(itemDialogInfo.Title);
        label_desc.text = McUsing.GetIl8N(itemDialogInfo.Desc);
        McUsing.TryGetImg(itemDialogInfo.ItemTable, sprite_item, texture_item);
        SetRygrid();







    }
    void SetRygrid()
    {
        // Builds one cell for each entry of InfoList from the "button_action_cell" template.
        rygrid_signup_bottom.SetTemplate<itemDialogInfoSingle>(itemDialogInfo.InfoList,
                                                           "button_action_cell",
                                                           "button_action_cell");
        rygrid_signup_bottom.OnItemClick = OnSingleItemClick;



        // Once the grid is built, each effective child gets a new ItemDialogActionCell,
        // initialised with the name of this view's root.
        List<Transform> list = rygrid_signup_bottom.GetEffectiveChildsList;
        foreach (var item in list.Select(item => item.gameObject.AddComponent<ItemDialogActionCell>()))
        {
            item.Init(ViewRoot.name);

        }
    }

    private void OnSingleItemClick(GridItemBase itemBase)
    {
        itemDialogInfoSingle m_data = itemBase.data as itemDialogInfoSingle;
        // The dialog is closed and the sound is issued before the action runs.
        CloseAndReturn();
        this.ExIssueEvent(EventCode.SoundEffect_Play, "soundeffect_click_new");
        // A cell without a ClickAction only closes the dialog.
        if (m_data.ClickAction != null)
        {

            m_data.ClickAction();

        }
    }



    protected override void DrawDynamicView()
    {
    }
}
