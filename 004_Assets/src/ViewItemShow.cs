/*
 * Shows one item full screen, with a back button, a grid of action buttons supplied later by an
 * event, and a brief loading cover on return. InitData reads the item id from a RyEventData, and
 * DrawFixedView shows a cube's extra description only for McItem items. RegisterFixedEvent
 * subscribes to Logic_ViewItemShowButtonInfo, whose payload fills the grid and the title and
 * description labels; CloseClean removes that subscription and turns touch effects back on after
 * InitCompleted turned them off. Going back shows the loading widget for half a second, then
 * returns to the main scene or to the play scene recorded in ExtraData, restoring the saved camera
 * and cube pose.
 */
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using System;
using System.Collections.Generic;
using Velmelor.Frame;
using Rycommon;
using UnityEngine;
using Assets.mccode.Item.Abs;
using System.Linq;
using System.Collections;
using Velmelor.Il8n;
using Implement;
using Implement.View;

public class ViewItemShow : RyViewBase
{
    [ThreadStatic]
    private static ViewItemShow _instance;
    RyUEButton button_back;
    Rygrid rygrid_button;
    UILabel label_title;
    UILabel label_desc;
    UILabel label_self_desc;
    /// <summary>
    /// Key into ItemManager.ItemDic for the item being shown.
    /// </summary>
    private int ItemID;
    UIWidget widget_loading;

    private ViewItemShow()
        : base("view_item_show", false,
                RyViewType.Normal,
                ImplViewId.ViewItemShow, ViewHasFixedType.Have,true,false,false,null)
    {
    }

    public static ViewItemShow Instance => _instance ?? (_instance = new ViewItemShow());


    protected override void InitData()
    {
        RyEventData ryEventData = Data as RyEventData;
        // The event payload must be a boxed int, because the cast throws for any other type.
        ItemID = (int)ryEventData.Data;

    }







    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        button_back = GetElement<RyUEButton>("button_back");
        rygrid_button = GetElement<Rygrid>("rygrid_button");
        label_title = GetElement<UILabel>("label_title");
        label_desc = GetElement<UILabel>("label_desc");
        label_self_desc = GetElement<UILabel>("label_self_desc");
        widget_loading = GetElement<UIWidget>("widget_loading");
    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        button_back.OnClicked = OnClickReturn;
        // Paired with the ExRemoveEvent call in CloseClean.
        this.ExWatchEvent(EventCode.Logic_ViewItemShowButtonInfo, OnButtonInfo);
        AddAutoDestroyObject(rygrid_button);
       
        
        
        
    }

    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }

    protected override void DrawFixedView()
    {
       
        DrawItemSelfDesc();


    }

    protected override void DrawDynamicView()
    {
    }
    protected override void InitCompleted()
    {
        base.InitCompleted();
        // Touch effects stay off while the view is open; CloseClean turns them back on.
        this.ExIssueEvent(EventCode.Logic_SetTouchEffectAble, false);
    }
    protected override void CloseClean()
    {
        this.ExRemoveEvent(EventCode.Logic_ViewItemShowButtonInfo, OnButtonInfo);
        this.ExIssueEvent(EventCode.Logic_SetTouchEffectAble, true);
        
    }

    /// <summary>
    /// Only an existing McItem item gets its self description; an unknown id or any other item type
    /// hides the label.
    /// </summary>
    void DrawItemSelfDesc()
    {
        ItemManager itemManager = RyAbsFrame.GetRyManager<ItemManager>();
        if (itemManager.ItemDic.ContainsKey(ItemID))
        {
            IItem item = RyAbsFrame.GetRyManager<ItemManager>().ItemDic[ItemID];
            if (item.ItemType == Com.Dorvilio.Model.McProtobufMessage.ItemType.McItem.ToString())
            {
                // The introduction is keyed by the name of SceneItemShow's root object, so that
                // name must match an entry in StaticClassicLevelData.
                string ObjName = SceneItemShow.Instance.Root.name;
                var mcData = RyAbsFrame.GetRyData<StaticClassicLevelData>();
                McStructureIntroduceWithLD m_structure = mcData.GetMcInTroduce(ObjName);
                // A CurrentVersion of 0 selects ExtraCHN, and any other value selects ExtraENG.
                label_self_desc.text = (int)RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion == 0 ?   m_structure.ExtraCHN : m_structure.ExtraENG;
                return;
            }
        }
        label_self_desc.gameObject.SetActive(false);


    }
    private void OnButtonInfo(RyEventData eventData)
    {
        ItemDialogInfo infoData = eventData.Data as ItemDialogInfo;
        // A null or non-ItemDialogInfo payload clears the grid and hides both the title and the
        // description.
        if (infoData == null)
        {
            rygrid_button.SetTemplate<ItemDialogInfo>(new List<ItemDialogInfo>(), "button_cell", "button_cell");
            label_desc.gameObject.SetActive(false);
            label_title.gameObject.SetActive(false);
            return;
        }

        rygrid_button.SetTemplate<itemDialogInfoSingle>(infoData.InfoList,
                                                           "button_cell",
                                                           "button_cell");
        rygrid_button.OnItemClick = OnButtonClick;
      
        // Each built cell gets an ItemDialogActionCell initialised with the root name, the same as
        // in ViewItemDialog.
        List<Transform> list = rygrid_button.GetEffectiveChildsList;
        foreach (var item in list.Select(son => son.gameObject.AddComponent<ItemDialogActionCell>()))
        {
            item.Init(ViewRoot.name);

        }
        label_desc.text = infoData.Desc;
        label_title.text = infoData.Title;

    }



    /// <summary>
    /// Cells close the view only when NeedToCloseView is set; a cell whose data is not
    /// itemDialogInfoSingle throws with its DataIndex.
    /// </summary>
    private void OnButtonClick(GridItemBase itemBase)
    {
        itemDialogInfoSingle m_data = itemBase.data as itemDialogInfoSingle;
        if (m_data == null)
        {
            throw new Exception($"{itemBase.DataIndex}号cell出错");
            
        }
        if (m_data.NeedToCloseView)
        {
            // OnClickReturn only starts the half-second cover, so ClickAction below runs before
            // the close and the scene change actually happen.
            OnClickReturn();
        }
        if (m_data.ClickAction != null)
        {
            
            m_data.ClickAction();
           
        }
    }

    

    void OnClickReturn()
    {
        // ItemShowFrom decides where to go: empty means reopen the bag and return to the main
        // scene, the SCENE_MC_PLAY name means return to play, and any other value only shows the
        // cover.
        ExtraData extraData = RyAbsFrame.GetRyData<ExtraData>();
        string from = extraData.GetData<string>("ItemShowFrom");
        DoCoverLoading(delegate
        {
            if (from.IsNullOrEmpty())
            {
                this.ExIssueEvent(EventCode.View_RequestBagOpenSelfLoading);
                CloseAndReturn();
                ReturnMain();
            }
            else if(from == SceneID.SCENE_MC_PLAY.ToString())
            {
                CloseAndReturn();
                Vector3 rotation = extraData.GetData<Vector3>("ItemShowFormScenePlay_Rotation");
                Vector3 C_Position = extraData.GetData<Vector3>("ItemShowFormScenePlay_C_Position");
                Vector3 C_Rotation = extraData.GetData<Vector3>("ItemShowFormScenePlay_C_Rotation");
                float camersSize = extraData.GetData<float>("ItemShowFromScenePlay_CameraSize");
                McLevelDataInfo levelinfo = ViewPlayClassic.Instance.mcLevelDataInfo;
                // Copies the asset, type and index of the current play level, with a load type
                // that marks a return from the item show.
                McLevelDataInfo loadLevelDataInfo = new McLevelDataInfo(levelinfo.McAssetName, levelinfo.LevelType, levelinfo.LevelIndex,McLoadType.ReInitInterfaceCuzItemShow);
                this.ExIssueEvent(EventCode.Scene_EnterPlay,loadLevelDataInfo);
                // The camera and cube pose that the play scene stored in ExtraData are reapplied
                // after play is re-entered.
                RyAbsFrame.GetRyManager<McVisualManager>().RequestSetVisual(rotation,C_Position,C_Rotation,camersSize);
                ViewPlayClassic.Instance.ViewRoot.gameObject.SetActive(true);
                Implement.Mc.AbsBaseClass.McRotateManager mcRotate = RyAbsFrame.GetRyManager<Implement.Mc.AbsBaseClass.McRotateManager>();
                // Passes true only when the level type is Classisc.
                mcRotate.BackOriangleMaterials(ViewPlayClassic.Instance.mcLevelDataInfo.LevelType == Com.Dorvilio.Model.McProtobufMessage.PassLevelType.Classisc ? true : false);
            }
            
        });
        
    }


    private void ReturnMain()
    {
        this.ExIssueEvent(EventCode.Scene_EnterMain);
        
    }


   








    /// <summary>
    /// Shows the loading widget for 0.5 seconds of scaled time, hides it, then invokes onFinish if
    /// one was given.
    /// </summary>
    IEnumerator TryCoverLoadingBySelf(Action onFinish)
    {
        widget_loading.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        widget_loading.gameObject.SetActive(false);
        if (onFinish != null)
        {
            onFinish();
        }

    }


    void DoCoverLoading(Action onFinish = null)
    {
        // The coroutine runs on the framework's runner instead of on this view's own object.
        RyAbsFrame.StaticStartCoroutine(TryCoverLoadingBySelf(onFinish));
    }



   






}
