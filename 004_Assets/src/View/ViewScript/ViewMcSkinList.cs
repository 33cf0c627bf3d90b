/*
 * Lists the skins of one cube, lets the player pick one, and blocks free-view dragging of the
 * scene while a swipe starts over UI. InitData reads the cube name from the open event and saves
 * the scene's free-view flag, and InitFixdeElement fetches the widgets; SetRyGrid needs both
 * before it fills the grid from GetSkinDataList. The swipe and skin-update handlers are hooked in
 * RegisterFixedEvent and unhooked in CloseClean. CloseClean also restores the saved free-view flag
 * and the rotate cell's allowSend.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Implement;
using Implement.Mc.AbsBaseClass;
using Implement.View;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;
using Rycommon.Event;
using Rycommon.Debug;
using Velmelor.Extend;
using UnityEngine;
using Velmelor.Frame;
using Velmelor.Input;
using Velmelor.View;
using Velmelor.Sound;

namespace View.ViewScript
{
    public class ViewMcSkinList : RyViewBase
    {
        /// <summary>
        /// One lazily created instance per thread; the subclass keeps its own separate field, so
        /// the two views never share an instance.
        /// </summary>
        [System.ThreadStatic]
        private static ViewMcSkinList _instance;

        private StaticItemData staticItemData = RyAbsFrame.GetRyData<StaticItemData>();
        private McRotateManager mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
        private Rygrid rygrid_skin_list;
        protected string McName;
        private RyUEButton button_return;
        private bool OriginAllowFV;

        private CornerRotateCell mcRotateCell;
        private UIScrollView scroll_view_mc_list;

        protected ViewMcSkinList() : base("view_skin_list", false, RyViewType.Normal, ImplViewId.ViewMcSkinList, ViewHasFixedType.NotHave, false, true, false, null)
        {
        }

        public static ViewMcSkinList Instance
        {
            get { return _instance ?? (_instance = new ViewMcSkinList()); }
        }

        /// <summary>
        /// Rebinds the grid to a fresh data list on every call, so it serves both the first draw
        /// and each skin-list update; it returns early when no view root exists.
        /// </summary>
        private void SetRyGrid()
        {
            if (ViewRoot == null) return;
            var mcskinDataList = GetSkinDataList();

            rygrid_skin_list.SetTemplate(mcskinDataList
                , "button_skin_cell"
                , "button_skin_cell");
            rygrid_skin_list.OnItemClick = OnClickMcListItem;
            InitSkinCell(rygrid_skin_list.GetEffectiveChildsList);

            scroll_view_mc_list.DisableSpring();
        }

        /// <summary>
        /// Keeps every static skin whose Mc equals McName, except those flagged isChangeModel in
        /// the local extras. Each is paired with the owned-skin record whose SkinID equals
        /// ItemExtra converted to an int, and Find yields null when none matches. Example: a skin
        /// with an ItemExtra of 12 pairs with the owned entry whose SkinID is 12.
        /// </summary>
        protected virtual List<InvisibleItem_Skin> GetSkinDataList()
        {
            var mcskinDataList = new List<InvisibleItem_Skin>();
            var ChangeModelList = RyAbsFrame.GetRyManager<McSkinManager>().SkinExtraLocalDic.Where(kvp => kvp.Value.isChangeModel).Select(kvp => kvp.Key).ToList();

            staticItemData.SkinList.Where(table => table.Mc.Equals(McName)).ToList().ForEach(skin =>
            {
                if (!ChangeModelList.Contains(skin.ID))
                    mcskinDataList.Add(new InvisibleItem_Skin(skin, staticItemData.OwnSkinList.Find(temp => temp.SkinID == Convert.ToInt32(skin.ItemExtra))));
            });
            return mcskinDataList;
        }

        protected virtual void InitSkinCell(List<Transform> sonList)
        {
            sonList.Select(son => son.gameObject.AddComponent<McSkinCell>()).ForEach(scw => { scw.Init(ViewRoot.name); });
        }

        /// <summary>
        /// Closes the view before the skin choice completes; the callback then refreshes the grid
        /// and sets the rotate manager's strict finish judging to match the chosen skin.
        /// </summary>
        protected virtual void OnClickMcListItem(GridItemBase gridItemBase)
        {
            PlayClickSoundEffect();
            var skin = gridItemBase.data as InvisibleItem_Skin;

            CloseAndReturn();

            RyAbsFrame.GetRyManager<McSkinManager>().ChoseSkin(skin, () =>
            {
                SetRyGrid();           //图标的特有标识重新显示
                var isStrictMcSkin = RyAbsFrame.GetRyManager<McSkinManager>().isCurrentSkinStrictJudge;
                if (isStrictMcSkin)
                    mcRotateManager.RequestStrictMcFinishJudge();
                else
                    mcRotateManager.UnUseStrictMcFinishJudge();
            });
        }
        protected void PlayClickSoundEffect()
        {
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
        }
        /// <summary>
        /// Raycasts through the UI camera at the touch point, and more than one hit is taken as UI
        /// covering the touch. Example: 2 hits turn free view off, while 0 or 1 hit restores the
        /// flag saved in InitData.
        /// </summary>
        private void OnDragStart(BaseFinger baseFinger)
        {
            var uiCamera = RyAbsFrame.GetRyManager<McCameraManager>().UICamera;
            var ray = uiCamera.ScreenPointToRay(baseFinger.position);
            var contactList = Physics.RaycastAll(ray);
            RyDebuger.LogError(string.Format("是否ui覆盖：{0}，触碰层数：{1}", contactList.Length > 1, contactList.Length));
            if (contactList.Length > 1)
                SetSceneIsFreeView(false);
            else
                SetSceneIsFreeView(OriginAllowFV);
        }

        private void SetSceneIsFreeView(bool isAllowFV)
        {
            ScenePyraminx.Instance.IsAllowFreeView = isAllowFV;
        }

        private void SkinListUpdate(RyEventData eventData)
        {
            SetRyGrid();

        }

        /// <summary>
        /// Data must be a RyEventData whose payload is the cube name as a string; if Data is not a
        /// RyEventData, the member access throws.
        /// </summary>
        protected override void InitData()
        {
            McName = (Data as RyEventData).Data as string;
            OriginAllowFV = ScenePyraminx.Instance.IsAllowFreeView;

            GameObject obj = RyAbsFrame.GetRyManager<McRotateManager>().Core;
            mcRotateCell = obj.GetComponent<CornerRotateCell>();
            // Stops the core rotate cell from sending while this list is open; CloseClean sets it
            // back to true.
            mcRotateCell.allowSend = false;
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            rygrid_skin_list = GetElement<Rygrid>("rygrid_skin_list");
            button_return = GetElement<RyUEButton>("button_return");
            scroll_view_mc_list = GetElement<UIScrollView>("scroll_view_mc_list");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            button_return.OnClicked = OnClickWidgetRoot;
            // The swipe and event subscriptions made here are removed in CloseClean, so a closed
            // view stops reacting.
            RyAbsFrame.GetRyModule<RyAbsInputModule>().On_SwipeStart += OnDragStart;
            this.ExWatchEvent(EventCode.Data_InvisiableItemSkinListUpdate, SkinListUpdate);
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
            SetRyGrid();
            SetRyLabelForIl8n("label_skin_title", "魔方皮肤列表");
            SetRyLabelForIl8n("label_return", "返回");
        }

        protected override void DrawDynamicView()
        {
        }

        protected override void CloseCompleted()
        {
        }

        /// <summary>
        /// Undoes RegisterFixedEvent and InitData. Restoring the saved free-view flag is needed
        /// because OnDragStart may have left it false, and the rotate cell reference is dropped so
        /// InitData fetches it again on the next open.
        /// </summary>
        protected override void CloseClean()
        {
            RyAbsFrame.GetRyModule<RyAbsInputModule>().On_SwipeStart -= OnDragStart;
            this.ExRemoveEvent(EventCode.Data_InvisiableItemSkinListUpdate, SkinListUpdate);
            SetSceneIsFreeView(OriginAllowFV);

            mcRotateCell.allowSend = true;
            mcRotateCell = null;
        }
    }
}
