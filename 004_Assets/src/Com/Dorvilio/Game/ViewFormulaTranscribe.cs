/*
 * Drives the screen for recording a custom move formula on the loaded cube model, from choosing a
 * colour brush or skin through recording, adding hints and submitting. Before recording, a grid of
 * materials (the normal list or a two-entry skin list, chosen by isNormalMode) feeds the selected
 * material to the transcribe manager. Start switches the UI to recording mode, Stop locks the view
 * and rotation and opens the name and description form, and submit passes the data to the manager
 * with a callback that opens the formula depot. Manager events about hint boundaries and skin
 * choice update the hint panel and the grid. InitData must fill MaterialList before DrawFixedView
 * builds the grid, and CloseClean undoes the subscriptions and the locks.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.View;
using Implement.Mc.AbsBaseClass;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using UnityEngine;
using Velmelor.View;
using Velmelor.View.Ngui;
using Velmelor.Extend;
using Rycommon.Event;
using ViewDialogInfoCancel = View.ViewDialogInfoCancel;
namespace Com.Dorvilio.Game
{
    /// <summary>
    /// Singleton view reached through Instance; the private constructor only hands a view name
    /// string, its ImplViewId and configuration flags to the base class.
    /// </summary>
    public class ViewFormulaTranscribe : RyViewBase
    {
        /// <summary>
        /// ThreadStatic gives each thread its own _instance, so Instance creates one view per
        /// thread on that thread's first access.
        /// </summary>
        [System.ThreadStaticAttribute]
        private static ViewFormulaTranscribe _instance;
        private UIWidget widget_input_desc, widget_change_color, widget_input_formula_desc;
        private UIWidget widget_admin, widget_admin_visual;
        private UILabel label_status, label_change_desc, label_is_open;
        private UISprite sprite_is_open_mark;

        private RyUEButton button_return, button_stop, button_start,
            button_go_back, button_close_color_choose,
            button_insert_desc, button_end_desc, button_choose_color,
            button_origin_color, button_all_gray,
            button_ensure_input, button_ensure_input_formula_desc, button_change_desc,
            button_cancel_input,
            button_submit_by_admin,
            button_skin,
            button_submit_classic_admin,
            button_add_visual_admin;
        private Rygrid rygrid_change_color;
        private UIInput input_desc, input_formula_desc, input_formula_title_name,input_extra_classic;
        private UIScrollBar scroll_bar_vertical_formula;
        private UIScrollView scroll_view_input_desc_formula;
        private UIToggle toggle_is_open;
        private UIButton uibutton_is_open;
        /// <summary>
        /// Sprite names shared by the marker sprite and the toggle button's idle sprite in
        /// OnOpenToggleChange.
        /// </summary>
        private const string ICON_PUBLIC = "custom_formula_public";
        private const string ICON_PRIVATE = "custom_formula_private";
        /// <summary>
        /// The three managers are fetched once, when the view object is constructed, and reused by
        /// every handler.
        /// </summary>
        private McRotateManager mcRotateManager = RyAbsFrame.GetRyManager<McRotateManager>();
        private McFormulaTranscribeManager formulaTranscribeManager = RyAbsFrame.GetRyManager<McFormulaTranscribeManager>();
        private McCustomFormulaManager mcCustomFormulaManager = RyAbsFrame.GetRyManager<McCustomFormulaManager>();
        /// <summary>
        /// Replaced in InitData; in normal mode grid cell i maps to MaterialList[i].
        /// </summary>
        private List<Material> MaterialList = new List<Material>();
        /// <summary>
        /// 皮肤模式的材质列表
        /// 1.原有材质  2.皮肤材质
        /// </summary>
        private List<Material> SkinModeMaterialList = new List<Material>();
        /// <summary>
        /// Cell components in grid child order, so CellList[i] belongs to the item whose DataIndex
        /// is i.
        /// </summary>
        private List<FormulaChangeColorCell> CellList = new List<FormulaChangeColorCell>();
        /// <summary>
        /// -1 means no cell is chosen; OnClickOpenColorChoose uses it to preselect the first cell
        /// only once per grid build.
        /// </summary>
        private int CurrentCellIndex = -1;
        /// <summary>
        /// Chooses which list OnClickColorItem indexes: MaterialList when true,
        /// SkinModeMaterialList when false.
        /// </summary>
        private bool isNormalMode = true;
        private InvisibleItem_Skin _skin;
        /// <summary>
        /// True when the hint panel was opened for a new hint, false when editing an existing one;
        /// OnClickEnsureInput branches on it.
        /// </summary>
        private bool isEnsureInputDesc = false;

        private ViewFormulaTranscribe()
            : base("view_formula_transcribe", false, RyViewType.Normal, ImplViewId.ViewFormulaTranscribe, ViewHasFixedType.Have, true, false, true)
        {
        }

        /// <summary>
        /// Callback signatures taking one recorded path step or one vector and returning a bool.
        /// </summary>
        public delegate bool RequestRotateCallBack(DtoPathOfMc dtoPathOfMc);
        public delegate bool RequestVisualCallBack(Vector3 vector3);

        public static ViewFormulaTranscribe Instance { get { return _instance ?? (_instance = new ViewFormulaTranscribe()); } }

        /// <summary>
        /// Reads the allowed materials for the current model root; this must run before
        /// DrawFixedView, which builds the grid from MaterialList.
        /// </summary>
        protected override void InitData()
        {
            GameObject mcRoot = mcRotateManager.McRoot;
            MaterialList = RyAbsFrame.GetRyData<McDetailData>().GetAllowTextureList(mcRoot);
        }

        protected override void InitExternalUiElement()
        {
        }

        /// <summary>
        /// Every lookup is by element name, so the names must match the view hierarchy.
        /// </summary>
        protected override void InitFixdeElement()
        {
            widget_change_color = GetElement<UIWidget>("widget_change_color");
            widget_input_desc = GetElement<UIWidget>("widget_input_desc");
            widget_input_formula_desc = GetElement<UIWidget>("widget_input_formula_desc");
            widget_admin = GetElement<UIWidget>("widget_admin");
            widget_admin_visual = GetElement<UIWidget>("widget_admin_visual");
            label_status = GetElement<UILabel>("label_status");
            label_change_desc = GetElement<UILabel>("label_change_desc");
            label_is_open = GetElement<UILabel>("label_is_open");
            sprite_is_open_mark = GetElement<UISprite>("sprite_is_open_mark");
            button_return = GetElement<RyUEButton>("button_return");
            button_stop = GetElement<RyUEButton>("button_stop");
            button_start = GetElement<RyUEButton>("button_start");
            button_go_back = GetElement<RyUEButton>("button_go_back");
            button_close_color_choose = GetElement<RyUEButton>("button_close_color_choose");
            button_insert_desc = GetElement<RyUEButton>("button_insert_desc");
            button_end_desc = GetElement<RyUEButton>("button_end_desc");
            button_choose_color = GetElement<RyUEButton>("button_choose_color");
            button_origin_color = GetElement<RyUEButton>("button_origin_color");
            button_all_gray = GetElement<RyUEButton>("button_all_gray");
            button_ensure_input = GetElement<RyUEButton>("button_ensure_input");
            button_ensure_input_formula_desc = GetElement<RyUEButton>("button_ensure_input_formula_desc");
            button_change_desc = GetElement<RyUEButton>("button_change_desc");
            button_cancel_input = GetElement<RyUEButton>("button_cancel_input");
            button_submit_by_admin = GetElement<RyUEButton>("button_submit_by_admin");
            button_submit_classic_admin = GetElement<RyUEButton>("button_submit_classic_admin");
            button_add_visual_admin = GetElement<RyUEButton>("button_add_visual_admin");
            button_skin = GetElement<RyUEButton>("button_skin");
            rygrid_change_color = GetElement<Rygrid>("rygrid_change_color");
            input_desc = GetElement<UIInput>("input_desc");
            input_formula_desc = GetElement<UIInput>("input_formula_desc");
            input_formula_title_name = GetElement<UIInput>("input_formula_title_name");
            input_extra_classic = GetElement<UIInput>("input_extra_classic");
            scroll_bar_vertical_formula = GetElement<UIScrollBar>("scroll_bar_vertical_formula");
            scroll_view_input_desc_formula = GetElement<UIScrollView>("scroll_view_input_desc_formula");
            toggle_is_open = GetElement<UIToggle>("toggle_is_open");
            // The toggle's GameObject needs a UIButton, since OnOpenToggleChange writes its
            // normalSprite.
            uibutton_is_open = toggle_is_open.GetComponent<UIButton>();
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            // Button handlers are assigned, not added, so each button has exactly one click
            // handler from this view.
            button_close_color_choose.OnClicked = OnClickCloseColorChoose;
            button_choose_color.OnClicked = OnClickOpenColorChoose;

            button_all_gray.OnClicked = OnClickAllGray;
            button_origin_color.OnClicked = OnClickOriColor;

            button_start.OnClicked = OnClickStart;
            button_stop.OnClicked = OnClickStop;

            button_ensure_input.OnClicked = OnClickEnsureInput;
            button_cancel_input.OnClicked = OnClickCancelInput;
            button_ensure_input_formula_desc.OnClicked = OnSubmit;
            button_insert_desc.OnClicked = OnClickInsertDesc;
            button_end_desc.OnClicked = OnClickEndDesc;
            button_go_back.OnClicked = OnClickGoBack;
            button_change_desc.OnClicked = OnClickChangeDesc;

            button_return.OnClicked = OnClickReturn;
            button_skin.OnClicked = OnClickSkin;
            button_submit_by_admin.OnClicked = OnClickSubmitByAdmin;
            button_submit_classic_admin.OnClicked = OnClickExtraClassicAdmin;
            button_add_visual_admin.OnClicked = OnClickAddVisualByAdmin;

            // Each edit of the description re-checks whether the vertical scrollbar is needed.
            EventDelegate.Add(input_formula_desc.onChange, onInputFormulaDescChange);

            EventDelegate.Add(toggle_is_open.onChange, OnOpenToggleChange);

            // These three subscriptions are removed again in CloseClean.
            this.ExWatchEvent(EventCode.Logic_FormulaTranscribeTouchDescStart, OnTouchDescStart);
            this.ExWatchEvent(EventCode.Logic_FormulaTranscribeTouchDescEnd, OnTouchDescEnd);
            this.ExWatchEvent(EventCode.Logic_FormulaTranscribeChooseSkin, OnChooseSkin);

            // Static labels are set through the localisation lookup by key.
            SetRyLabelForIl8n("label_formula_name_input_title", "输入公式名");
            SetRyLabelForIl8n("label_formula_desc_title", "输入公式简介");
            SetRyLabelForIl8n("label_choose_color", "颜色调整");
            SetRyLabelForIl8n("label_ensure_input_formula_desc", "提交");
            SetRyLabelForIl8n("label_end_desc", "结束提示");
            SetRyLabelForIl8n("label_insert_desc", "插入提示");
            SetRyLabelForIl8n("label_all_gray", "全灰");
            SetRyLabelForIl8n("label_origin_color", "原色");
            SetRyLabelForIl8n("label_input_title", "提示");
            SetRyLabelForIl8n("label_start", "开始");
            SetRyLabelForIl8n("label_stop", "完成");
            SetRyLabelForIl8n("label_close_color_choose", "关闭");
            SetRyLabelForIl8n("label_skin", "皮肤");

            input_desc.defaultText = McUsing.GetIl8N("输入公式提示");
            input_formula_desc.defaultText = McUsing.GetIl8N("这里输入公式描述");
            input_formula_title_name.defaultText = McUsing.GetIl8N("这里输入公式名");
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
            SetColorGrid(MaterialList);
            BeforeStartUIActive();
            toggle_is_open.value = false;
            // The admin widgets are shown only when running inside the Unity editor on Windows.
            bool isAdmin = Application.platform == RuntimePlatform.WindowsEditor;
            widget_admin.gameObject.SetActive(isAdmin);
            widget_admin_visual.gameObject.SetActive(isAdmin);
        }

        protected override void DrawDynamicView()
        {
        }

        protected override void CloseClean()
        {
            // Unsubscribes the manager events and the description listener, clears the brush, and
            // lifts the view and rotation locks set by Stop before the scene close event is
            // issued.
            this.ExRemoveEvent(EventCode.Logic_FormulaTranscribeTouchDescStart, OnTouchDescStart);
            this.ExRemoveEvent(EventCode.Logic_FormulaTranscribeTouchDescEnd, OnTouchDescEnd);
            this.ExRemoveEvent(EventCode.Logic_FormulaTranscribeChooseSkin, OnChooseSkin);
            EventDelegate.Remove(input_formula_desc.onChange, onInputFormulaDescChange);
            formulaTranscribeManager.OnFormulaTranscribeClose();
            formulaTranscribeManager.ChooseColor(null);
            AllowBoth();
            this.ExIssueEvent(RyEventCode.Scene_Close, SceneFormulaTranscribe.Instance, null);
        }

        protected override void InitCompleted()
        {
            // Runs the ghost-cube start command, if any, once the view is built, then enables
            // touch effects.
            TryExcuteCommandBeforeStart();
            this.ExIssueEvent(EventCode.Logic_SetTouchEffectAble, true);
        }

        /// <summary>
        /// Locks only free view changes, through the transcribe manager; rotation is locked
        /// separately through the rotate manager.
        /// </summary>
        private void NotAllowFreeView()
        {
            Rycommon.Debug.RyDebuger.Log("不准转视角");
            formulaTranscribeManager.SetAllowFreeViewVisual(false);
        }

        private void AllowFreeView()
        {
            Rycommon.Debug.RyDebuger.Log("允许转视角");
            formulaTranscribeManager.SetAllowFreeViewVisual(true);
        }

        /// <summary>
        /// Used after a successful Stop so the model cannot move while the submit form is open.
        /// </summary>
        private void NotAllowBoth()
        {
            NotAllowFreeView();
            NotAllowRotate();
        }

        /// <summary>
        /// Called from CloseClean to restore both freedoms when the view closes.
        /// </summary>
        private void AllowBoth()
        {
            AllowFreeView();
            AllowRotate();
        }

        private void NotAllowRotate()
        {
            Rycommon.Debug.RyDebuger.Log("不允许转模型");
            mcRotateManager.SetAllowRotateCorner(false);
        }

        private void AllowRotate()
        {
            Rycommon.Debug.RyDebuger.Log("允许转模型");
            mcRotateManager.SetAllowRotateCorner(true);
        }

        /// <summary>
        /// 简介输入的检测长度变化
        /// </summary>
        private void onInputFormulaDescChange()
        {
            // The scrollbar appears only when the text is taller than the visible panel, e.g. a
            // 300-pixel label in a 200-pixel panel shows it, while a 150-pixel label hides it.
            if (input_formula_desc.label.height > scroll_view_input_desc_formula.panel.height)
            {
                scroll_bar_vertical_formula.gameObject.SetActive(true);
            }
            else
            {
                scroll_bar_vertical_formula.gameObject.SetActive(false);
            }
        }

        private void OnOpenToggleChange()
        {
            // Text, marker sprite and the button's idle sprite are switched together so the toggle
            // looks consistent in public and private state.
            if (toggle_is_open.value)
            {
                label_is_open.text = McUsing.GetIl8N("公开");
                sprite_is_open_mark.spriteName = ICON_PUBLIC;
                uibutton_is_open.normalSprite = ICON_PUBLIC;
            }
            else
            {
                label_is_open.text = McUsing.GetIl8N("私藏");
                sprite_is_open_mark.spriteName = ICON_PRIVATE;
                uibutton_is_open.normalSprite = ICON_PRIVATE;
            }
        }

        /// <summary>
        /// 点击了关闭颜色变化栏
        /// </summary>
        private void OnClickCloseColorChoose()
        {
            // Passing null clears the brush; CurrentCellIndex is kept, so reopening the panel does
            // not reselect the first cell.
            widget_change_color.gameObject.SetActive(false);
            button_choose_color.gameObject.SetActive(true);

            //关闭颜色调整
            formulaTranscribeManager.ChooseColor(null);
        }

        /// <summary>
        /// 打开颜色变化栏
        /// </summary>
        private void OnClickOpenColorChoose()
        {
            widget_change_color.gameObject.SetActive(true);
            button_choose_color.gameObject.SetActive(false);

            // Only the first opening after a grid build picks a colour: cell 0 and MaterialList[0]
            // become the brush.
            if (CurrentCellIndex == -1)
            {
                //第一次选择颜色
                formulaTranscribeManager.ChooseColor(MaterialList[0]);
                CurrentCellIndex = 0;
                CellList[0].Chosen();
            }
        }

        /// <summary>
        /// 设置颜色表格
        /// </summary>
        private void SetColorGrid(List<Material> maList)
        {
            // Each rebuild resets the selection to -1 and clears the brush, so switching between
            // the normal and skin lists never leaves a stale choice.
            CellList.Clear();
            CurrentCellIndex = -1;
            formulaTranscribeManager.ChooseColor(null);

            List<ChangeColorCellInfo> cellInfoList = new List<ChangeColorCellInfo>();
            // Each cell info carries its material and its index, which the grid later reports as
            // DataIndex.
            for (int i = 0, length = maList.Count; i < length; i++)
            {
                ChangeColorCellInfo cellInfo = new ChangeColorCellInfo(maList[i], i);
                cellInfoList.Add(cellInfo);
            }

            rygrid_change_color.SetTemplate(cellInfoList, "button_color_cell", "button_color_cell");
            rygrid_change_color.OnItemClick = OnClickColorItem;

            // Adds a cell component to each grid child that has none and records it in CellList in
            // child order.
            for (int i = 0, length = rygrid_change_color.transform.childCount; i < length; i++)
            {
                Transform trans = rygrid_change_color.GetChild(i);
                FormulaChangeColorCell cell = trans.GetComponent<FormulaChangeColorCell>();
                if (cell == null)
                {
                    cell = trans.gameObject.AddComponent<FormulaChangeColorCell>();
                    cell.Init(ViewRoot.name);
                    CellList.Add(cell);
                }
            }
        }

        private void OnClickColorItem(GridItemBase itemBase)
        {
            // Clicking the current cell does nothing; e.g. with cell 0 chosen, clicking item 2
            // marks cell 2, unmarks cell 0, stores 2 and sends list[2] to the manager.
            if (CurrentCellIndex != itemBase.DataIndex)
            {
                CellList[itemBase.DataIndex].Chosen();
                // The previous cell is unmarked only if one was chosen; -1 would be an invalid
                // index.
                if (CurrentCellIndex != -1)
                {
                    CellList[CurrentCellIndex].NotChosen();
                }
                CurrentCellIndex = itemBase.DataIndex;

                formulaTranscribeManager.ChooseColor((isNormalMode ? MaterialList : SkinModeMaterialList)[itemBase.DataIndex]);
            }
        }

        private void OnClickStart()
        {
            // The manager starts recording first, then the UI switches to recording mode.
            formulaTranscribeManager.OnStartTranscribe();
            AfterStartUIActive();
        }

        /// <summary>
        /// 点击制作完成
        /// </summary>
        private void OnClickStop()
        {
            // The hint text is sent only while the hint panel is active in the hierarchy,
            // otherwise an empty string; a false result shows a tip asking for at least one
            // recorded step.
            bool isSuccessStop = formulaTranscribeManager.EndFormulaTranscribe(input_desc.gameObject.activeInHierarchy ? input_desc.value : string.Empty);
            if (isSuccessStop)
            {
                // On success the model is frozen and the name and description form opens.
                NotAllowBoth();
                widget_input_formula_desc.gameObject.SetActive(true);
            }
            else
            {
                this.CreateFloatTipView("至少录制一步");
            }
        }

        /// <summary>
        /// 点击全灰
        /// </summary>
        private void OnClickAllGray()
        {
            formulaTranscribeManager.RequestMcGrayMaterial();
        }

        /// <summary>
        /// 点击原色
        /// </summary>
        private void OnClickOriColor()
        {
            formulaTranscribeManager.RequestOriMcMaterial();
            // Returning to original colours also leaves skin mode and rebuilds the grid from
            // MaterialList.
            ChangeToNormalMode();
        }

        /// <summary>
        /// 点击插入提示
        /// </summary>
        private void OnClickInsertDesc()
        {
            // Calls AddDesc with null first, then opens the hint panel in new-hint mode;
            // OnEnsureInputDesc later passes the typed text to AddDesc.
            formulaTranscribeManager.AddDesc(null);
            DrawInputDesc();
        }

        private void OnClickChangeDesc()
        {
            // Passing the current label text opens the panel in edit mode, so confirming routes to
            // OnChangeDesc.
            DrawInputDesc(label_change_desc.text);
        }

        private void OnClickEndDesc()
        {
            // Closes the open hint with the typed text, brings back the insert button and clears
            // the input for the next hint.
            formulaTranscribeManager.EndDesc(input_desc.value);
            button_insert_desc.gameObject.SetActive(true);
            button_end_desc.gameObject.SetActive(false);
            widget_input_desc.gameObject.SetActive(false);

            input_desc.value = string.Empty;
        }

        private void OnSubmit()
        {
            // The ghost-cube end command runs before the data is submitted; on success the manager
            // calls GoToViewCustonFormulaDepot with the saved query.
            TryExcuteCommandBeforeSubmit();

            formulaTranscribeManager.SubmitFormula(input_formula_title_name.value, input_formula_desc.value, toggle_is_open.value, GoToViewCustonFormulaDepot);
        }

        private void OnClickGoBack()
        {
            formulaTranscribeManager.BackOneStep();
        }

        private void OnClickSkin()
        {
            // Requests the skin list for the current model root by name; the chosen skin arrives
            // through the event handled by OnChooseSkin.
            this.ExIssueEvent(EventCode.View_OpenMcSkinListForFormulaTranscribe, mcRotateManager.McRoot.name);
        }

        /// <summary>
        /// 开始前的UI激活状态
        /// </summary>
        private void BeforeStartUIActive()
        {
            // Before recording there are no steps to undo and no hints to insert, so those buttons
            // are hidden.
            button_insert_desc.gameObject.SetActive(false);
            label_status.text = McUsing.GetIl8N("准备中");
            button_go_back.gameObject.SetActive(false);
        }

        /// <summary>
        /// 开始后的UI激活状态
        /// </summary>
        private void AfterStartUIActive()
        {
            // Colour, skin and start controls are hidden while recording, so the brush and
            // materials stay fixed; stop, insert and back become available.
            widget_change_color.gameObject.SetActive(false);
            button_choose_color.gameObject.SetActive(false);
            button_origin_color.gameObject.SetActive(false);
            button_start.gameObject.SetActive(false);
            button_all_gray.gameObject.SetActive(false);
            button_skin.gameObject.SetActive(false);

            button_stop.gameObject.SetActive(true);
            button_insert_desc.gameObject.SetActive(true);
            button_go_back.gameObject.SetActive(true);

            label_status.text = McUsing.GetIl8N("录制中");
        }

        private void OnTouchDescStart(RyEventData eventData)
        {
            // Reached a hint start: the panel closes and only the insert button is offered.
            Rycommon.Debug.RyDebuger.LogError("事件-碰到描述的开始");
            widget_input_desc.gameObject.SetActive(false);
            button_insert_desc.gameObject.SetActive(true);
            button_end_desc.gameObject.SetActive(false);
        }

        /// <summary>
        /// 碰到描述末尾
        /// </summary>
        private void OnTouchDescEnd(RyEventData eventData)
        {
            Rycommon.Debug.RyDebuger.LogError("事件-碰到描述的末尾");
            // The payload is cast directly to string, so a non-string payload throws
            // InvalidCastException.
            string desc = (string)eventData.Data;

            // Reached a hint end: the panel reopens showing that hint's text, with the end button
            // offered.
            button_insert_desc.gameObject.SetActive(false);
            button_end_desc.gameObject.SetActive(true);
            widget_input_desc.gameObject.SetActive(true);

            input_desc.value = desc;
        }

        private void OnChooseSkin(RyEventData eventData)
        {
            // The setter reads value.ItemTable, so the payload must be an InvisibleItem_Skin, not
            // null or another type.
            skin = eventData.Data as InvisibleItem_Skin;

            // The original skin returns to the normal material list; any other skin switches to
            // the two-entry skin list.
            if (McUsing.isSkinOriginal(skin))
            {
                ChangeToNormalMode();
            }
            else
            {
                ChangeToSkinMode();
            }
        }

        private void ChangeToNormalMode()
        {
            // Rebuilding the grid also resets the selection and clears the brush.
            isNormalMode = true;
            SetColorGrid(MaterialList);
        }

        /// <summary>
        /// 制作的皮肤
        /// 设置制作皮肤的同时同步皮肤ID值
        /// </summary>
        private InvisibleItem_Skin skin
        {
            // Setting the skin also stores its ItemExtra as CurrentSkinID, which must convert to
            // an int.
            get { return _skin; }

            set
            {
                _skin = value;
                CurrentSkinID = Convert.ToInt32(value.ItemTable.ItemExtra);
            }
        }

        /// <summary>
        /// Publicly readable, but changed only through the skin setter.
        /// </summary>
        public int CurrentSkinID { get; private set; }

        /// <summary>
        /// 改变到皮肤模式~修改颜色栏为可见且有2个颜色
        /// </summary>
        private void ChangeToSkinMode()
        {
            isNormalMode = false;
            // Single requires exactly one material whose name contains "default_"; none or several
            // throw InvalidOperationException.
            Material normalDefaultMaterial = MaterialList.Single(m => m.name.Contains("default_"));
            Material skinDefaultMaterial = RyAbsFrame.GetRyManager<McSkinManager>().GetFormulaSkinMaterial(skin.ItemTable.Mc, skin.ItemTable.ItemExtra);
            // Skin mode shows two cells: index 0 is the normal default material, index 1 the
            // skin's material.
            SkinModeMaterialList = new List<Material>() { normalDefaultMaterial, skinDefaultMaterial };
            SetColorGrid(SkinModeMaterialList);
        }

        private void DrawInputDesc(string desc = null)
        {
            // A null argument opens an empty panel in new-hint mode; e.g. DrawInputDesc("abc")
            // shows "abc" and sets isEnsureInputDesc to false, which is edit mode.
            input_desc.value = desc ?? string.Empty;
            input_desc.defaultText = McUsing.GetIl8N("输入公式提示");
            widget_input_desc.gameObject.SetActive(true);
            isEnsureInputDesc = desc == null;
            button_end_desc.gameObject.SetActive(true);
            button_insert_desc.gameObject.SetActive(false);
        }

        /// <summary>
        /// 点击改变提示
        /// </summary>
        private void OnChangeDesc()
        {
            // Sends the edited text to the manager and mirrors it into label_change_desc, so the
            // next edit starts from it.
            formulaTranscribeManager.ChangeDesc(input_desc.value);

            widget_input_desc.gameObject.SetActive(false);
            label_change_desc.text = input_desc.value;
        }

        /// <summary>
        /// 点击取消输入提示
        /// </summary>
        private void OnClickCancelInput()
        {
            // Only hides the panel; no manager call is made.
            widget_input_desc.gameObject.SetActive(false);
        }

        /// <summary>
        /// 点击确认输入提示描述
        /// </summary>
        private void OnClickEnsureInput()
        {
            // The mode set by DrawInputDesc decides whether confirming edits an existing hint or
            // adds a new one.
            if (!isEnsureInputDesc)
            {
                OnChangeDesc();
            }
            else
            {
                OnEnsureInputDesc();
            }
        }

        /// <summary>
        /// 确定输入描述
        /// </summary>
        private void OnEnsureInputDesc()
        {
            // The end button stays visible after adding text so the hint can later be closed
            // through EndDesc.
            formulaTranscribeManager.AddDesc(input_desc.value);
            widget_input_desc.gameObject.SetActive(false);
            button_insert_desc.gameObject.SetActive(false);
            button_end_desc.gameObject.SetActive(true);
        }

        private void OnClickReturn()
        {
            // Opens a confirmation dialog; only its confirm callback closes the scene and this
            // view, then returns to wherever ComeFromWhere says the user came from.
            ViewDialogInfoCancel viewInfo = new ViewDialogInfoCancel("公式尚未保存，确定退出？", null,
                null, () =>
                {
                    this.ExIssueEvent(Rycommon.Event.RyEventCode.Scene_Close, SceneFormulaTranscribe.Instance);
                    CloseAndReturn();
                    // Any origin other than the two listed cases closes the view without opening
                    // another screen.
                    switch (formulaTranscribeManager.ComeFromWhere)
                    {
                        case McFormulaTranscribeManager.ComeFrom.CustomFormulaDepot:
                            ReturnToViewCustomFormulaDepot();
                            break;
                        case McFormulaTranscribeManager.ComeFrom.SceneMcSelect:
                            ReturnToSceneLevelSelect();
                            break;
                    }
                }, null, "确定退出", "继续录制", true, false, false);

            this.ExIssueEvent(EventCode.View_OpenViewDialogWithCancel, viewInfo);
        }

        /// <summary>
        /// 提交后进入公式库
        /// </summary>
        /// <param name="query"></param>
        private void GoToViewCustonFormulaDepot(DtoCustomFormulaQuery query)
        {
            // Stores the query under the CustomFormulaDepot key, the same key
            // ReturnToViewCustomFormulaDepot reads later, then opens the depot on the Mine tab.
            RyAbsFrame.GetRyData<ExtraData>().SaveData(McFormulaTranscribeManager.ComeFrom.CustomFormulaDepot.ToString(), query);
            CloseAndReturn();

            this.ExIssueEvent(EventCode.View_OpenCustomFormulaDepot, query);
            ViewCustomFormulaDepot.Instance.ChangeTab(ViewCustomFormulaDepot.Tab.Mine);
        }

        private void ReturnToSceneLevelSelect()
        {
            // Reads the level info stored under the SceneMcSelect key and sets the
            // IgnoreClassicDetailAndIntroduce flag to true before entering level selection.
            McLevelDataInfo mcLevelDataInfo = RyAbsFrame.GetRyData<ExtraData>().GetData<McLevelDataInfo>(McFormulaTranscribeManager.ComeFrom.SceneMcSelect.ToString());
            RyAbsFrame.GetRyData<ExtraData>().SaveData("IgnoreClassicDetailAndIntroduce",true,true);
            this.ExIssueEvent(EventCode.Scene_EnterSelectLevel, mcLevelDataInfo);
        }

        /// <summary>
        /// 退出后回到公式库
        /// </summary>
        private void ReturnToViewCustomFormulaDepot()
        {
            // Reads back the query stored under the CustomFormulaDepot key so the depot reopens
            // with it.
            DtoCustomFormulaQuery query = RyAbsFrame.GetRyData<ExtraData>().GetData<DtoCustomFormulaQuery>(McFormulaTranscribeManager.ComeFrom.CustomFormulaDepot.ToString());

            this.ExIssueEvent(EventCode.View_OpenCustomFormulaDepot, query);
            ViewCustomFormulaDepot.Instance.ChangeTab(ViewCustomFormulaDepot.Tab.Mine);

            //回到纯记忆地图界面
            this.ExIssueEvent(EventCode.Scene_EnterMain);
        }

        /// <summary>
        /// 管理员提交 - 提交公式
        /// </summary>
        private void OnClickSubmitByAdmin()
        {
            TryExcuteCommandBeforeSubmit();
            // The callback first runs the normal depot flow, which sets the Mine tab, then
            // switches to admin mode and the System tab, so System is the tab left shown.
            formulaTranscribeManager.SubmitFormulaByAdmin(input_formula_title_name.value, input_formula_desc.value, toggle_is_open.value,
                (query) =>
                {
                    GoToViewCustonFormulaDepot(query);
                    ViewCustomFormulaDepot.Instance.AdminMode();
                    ViewCustomFormulaDepot.Instance.ChangeTab(ViewCustomFormulaDepot.Tab.System);
                }
            );
        }

        /// <summary>
        /// 管理员提交经典玩法 
        /// </summary>
        private void OnClickExtraClassicAdmin()
        {
            // The extra text is read before the ghost-cube command runs; no callback is passed, so
            // this view stays open afterwards.
            string extraClassic = input_extra_classic.value;
            TryExcuteCommandBeforeSubmit();
            formulaTranscribeManager.SubmitExtraClassicFormulaByAdmin(input_formula_title_name.value, input_formula_desc.value, extraClassic);
        }

        /// <summary>
        /// 管理员提交视角
        /// </summary>
        private void OnClickAddVisualByAdmin()
        {
            // The manager's bool result selects a success or failure tip.
            bool result = formulaTranscribeManager.AddVisual();
            this.ExIssueEvent(RyEventCode.View_CreateFloatTip, result ? "成功添加视角" : "！！！添加失败！！！");
        }

        /// <summary>
        /// 开始制作之前执行特殊方块的优先级指令
        /// </summary>
        private void TryExcuteCommandBeforeStart()
        {
            // Only a scene root named mc_3x3_ghost_cube runs a command; every other root does
            // nothing.
            string sceneRootName = SceneFormulaTranscribe.Instance.Root.name;
            switch (sceneRootName)
            {
                case "mc_3x3_ghost_cube":
                    // The command reports two path steps through onFinish, which
                    // TryFinishGhostCube records.
                    Action<DtoPathOfMc, DtoPathOfMc> onFinish = TryFinishGhostCube;
                    mcRotateManager.iMcFreeView.ExcuteCommand("3x3GhostCube_BeginningRotate_Immediately", onFinish);
                    break;
            }
        }

        /// <summary>
        /// 结束制作之前执行特殊方块的优先级指令 - 转回正面初始视角
        /// </summary>
        private void TryExcuteCommandBeforeSubmit()
        {
            // The same ghost-cube check, with the end command, runs before the user and admin
            // submissions.
            string sceneRootName = SceneFormulaTranscribe.Instance.Root.name;
            switch (sceneRootName)
            {
                case "mc_3x3_ghost_cube":
                    Action<DtoPathOfMc, DtoPathOfMc> onFinish = TryFinishGhostCube;
                    mcRotateManager.iMcFreeView.ExcuteCommand("3x3GhostCube_EndRotate_Immediately", onFinish);
                    break;
            }
        }

        /// <summary>
        /// 补上记录
        /// </summary>
        private void TryFinishGhostCube(DtoPathOfMc dtoA, DtoPathOfMc dtoB)
        {
            // Issues both steps as move-step events, A before B, so they are recorded in that
            // order.
            this.ExIssueEvent(EventCode.Logic_MagicCubeMoveStep, dtoA);
            this.ExIssueEvent(EventCode.Logic_MagicCubeMoveStep, dtoB);
        }
    }
}
