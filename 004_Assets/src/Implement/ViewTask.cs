/*
 * Builds and refreshes a three-tab task panel for daily, flash and grow-up quests, plus a hidden
 * grid of day-task records. InitData takes the records from the view's Data and the quest lists
 * from QuestManager. InitFixdeElement looks up every widget by name, and DrawFixedView uses those
 * fields to fill the grids, show the red-point counts, scroll the reach-level strip and pick the
 * starting tab, so both must run before it. Three events registered in RegisterFixedEvent and
 * removed in CloseClean re-read lists from QuestManager. Each refresh re-sorts its list so
 * finished quests come first and then rebuilds that tab's grid.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.View;
using Velmelor.View.Ngui;
using Velmelor.UIExtendFrame;
using Velmelor.UIExtendFrame.Ngui;
using UnityEngine;
using Rycommon.Event;
using Implement.View;
using System.Linq;
using Implement;

namespace Implement
{
    /// <summary>
    /// A sealed view with a private constructor, so the only way to get one is through Instance.
    /// </summary>
    public sealed class ViewTask : RyViewBase
    {
        /// <summary>
        /// Because the field is ThreadStatic, each thread that reads Instance gets and keeps its
        /// own ViewTask; the field is public, so outside code can also replace or clear it.
        /// </summary>
        [ThreadStatic]
        public static ViewTask m_Instance;
        public static ViewTask Instance
        {
            get
            {
                // Created lazily on first access; until m_Instance is cleared, later calls return
                // the same object.
                return m_Instance ?? (m_Instance = new ViewTask());
            }
        }
        //界面元素
        //旧任务模块
        UIWidget widget_old_task;
        UIWidget widget_flash_quest;
        UILabel label_quest_title;
        UILabel label_finish_all_mc_quest;
        RyUEButton button_flash;
        RyUEButton button_grow_up;
        RyUEButton button_daily;
        RyUEButton button_return;
        Rygrid rygrid_task;
        Rygrid rygrid_daily_quest;
        Rygrid rygrid_flash_quest;
        Rygrid rygrid_grow_up_reach_level;
        Rygrid rygrid_grow_up_about_mc;
        UIScrollView scroll_view_daily_quest;
        UIScrollView scroll_view_flash_quest;
        UIScrollView scroll_view_grow_up_about_mc;
        UIScrollView scroll_view_grow_up_reach_level;
        UICenterOnChild UICenterOnChild_reach_level;
        //数据
        List<DtoTaskDay> boTaskDayRecord_list = new List<DtoTaskDay>();
        /// <summary>
        /// Not filled in InitData; first set when DrawFixedView calls OnDailyQuestNewData, and then
        /// replaced by the sorted copy.
        /// </summary>
        List<DtoDailyQuest> dailyQuestList;
        List<DtoQuestInfo> flashQuestList;
        List<DtoMcGrowUpInfo> growUpAboutMcList;
        //manager
        private QuestManager questManager = RyAbsFrame.GetRyManager<QuestManager>();
        List<LD_McTitleTable> mcTitleTables = RyAbsFrame.GetRyData<StaticMcTitleData>().McTitleList;

        UIToggle toggle_growup;
        UIToggle toggle_flash;
        UIToggle toggle_daily;

        UISprite sprite_red_point_daily;
        UISprite sprite_red_point_grow_up;
        UISprite sprite_red_point_flash;

        UILabel label_red_point_daily;
        UILabel label_red_point_grow_up;
        UILabel label_red_point_flash;

        private ViewTask() :
            base("view_task", false, RyViewType.Normal, ImplViewId.ViewTask, ViewHasFixedType.Have, true, false, false, null)
        {

        }

        #region RyView基类实现的方法
        /// <summary>
        /// The flash and grow-up lists are taken straight from QuestManager here; the sort methods
        /// later swap in new lists, so the manager's own lists are never reordered.
        /// </summary>
        protected override void InitData()
        {
            boTaskDayRecord_list = Data as List<DtoTaskDay>;
            flashQuestList = questManager.FlashQuestList;
            growUpAboutMcList = questManager.GrowUpQuestAboutMcList;
        }

        protected override void InitExternalUiElement()
        {

        }

        protected override void InitFixdeElement()
        {
            //控件类型
            button_flash = GetElement<RyUEButton>("button_flash");
            button_return = GetElement<RyUEButton>("button_return");
            button_grow_up = GetElement<RyUEButton>("button_grow_up");
            button_daily = GetElement<RyUEButton>("button_daily");
            rygrid_daily_quest = GetElement<Rygrid>("rygrid_daily_quest");
            rygrid_task = GetElement<Rygrid>("rygrid_task");
            rygrid_flash_quest = GetElement<Rygrid>("rygrid_flash_quest");
            rygrid_grow_up_reach_level = GetElement<Rygrid>("rygrid_grow_up_reach_level");
            rygrid_grow_up_about_mc = GetElement<Rygrid>("rygrid_grow_up_about_mc");
            // The centering component is looked up under the reach-level grid's own name, so it
            // sits on the same object as that grid.
            UICenterOnChild_reach_level = GetElement<UICenterOnChild>("rygrid_grow_up_reach_level");

            widget_old_task = GetElement<UIWidget>("widget_old_task");
            widget_flash_quest = GetElement<UIWidget>("widget_flash_quest");
            label_quest_title = GetElement<UILabel>("label_quest_title");
            scroll_view_daily_quest = GetElement<UIScrollView>("scroll_view_daily_quest");
            scroll_view_flash_quest = GetElement<UIScrollView>("scroll_view_flash_quest");
            scroll_view_grow_up_about_mc = GetElement<UIScrollView>("scroll_view_grow_up_about_mc");
            scroll_view_grow_up_reach_level = GetElement<UIScrollView>("scroll_view_grow_up_reach_level");

            sprite_red_point_daily = GetElement<UISprite>("sprite_red_point_daily");
            sprite_red_point_grow_up = GetElement<UISprite>("sprite_red_point_grow_up");
            sprite_red_point_flash = GetElement<UISprite>("sprite_red_point_flash");
            label_red_point_daily = GetElement<UILabel>("label_red_point_daily");
            label_red_point_grow_up = GetElement<UILabel>("label_red_point_grow_up");
            label_red_point_flash = GetElement<UILabel>("label_red_point_flash");

            label_finish_all_mc_quest = GetElement<UILabel>("label_finish_all_mc_quest");

            // The toggles are looked up under the tab buttons' names, so each tab button carries
            // both a RyUEButton and a UIToggle.
            toggle_growup = GetElement<UIToggle>("button_grow_up");
            toggle_daily = GetElement<UIToggle>("button_daily");
            toggle_flash = GetElement<UIToggle>("button_flash");
        }

        protected override void InitDynamicElement()
        {

        }

        protected override void RegisterFixedEvent()
        {
            button_return.OnClicked = OnclickReturn;
            // Each handler registered here is removed in CloseClean with the same event code and
            // method, so the two lists must be kept in step.
            ExWatchEvent(EventCode.RedPoint_TaskUpdate, OnTaskRedPointUpdate);
            ExWatchEvent(EventCode.Quest_DailyNewData, OnDailyQuestNewData);
            ExWatchEvent(EventCode.Data_FlashQuestUpdate, OnFlashUpdate);
            AddAutoDestroyObject(rygrid_daily_quest);
            AddAutoDestroyObject(rygrid_flash_quest);
            AddAutoDestroyObject(rygrid_grow_up_reach_level);
            AddAutoDestroyObject(rygrid_grow_up_about_mc);

            button_daily.OnClicked = OnClickButtonDaily;
            button_grow_up.OnClicked = OnClickButtonGrowUp;
            button_flash.OnClicked = OnClickButtonFlash;

            // Centering stays off except inside TryMidCurrentExpLevel, which turns it on for one
            // centering and then off again.
            UICenterOnChild_reach_level.enabled = false;
        }

        protected override void RegisterDynamicEvent()
        {

        }

        protected override void RegisterExternalEvent()
        {

        }

        /// <summary>
        /// Order matters here: the reach-level grid must exist before its cells are read for
        /// scrolling, and the flash list must already be loaded before the check that hides the
        /// flash tab.
        /// </summary>
        protected override void DrawFixedView()
        {
            // 隐藏不需要展示的控件
            widget_old_task.gameObject.SetActive(false);
            //i18n
            SetRyLabelForIl8n("label_task_title", "今日任务");
            SetRyLabelForIl8n("label_reward_title", "奖励");
            SetRyLabelForIl8n("label_task_desc_title", "任务描述");
            SetRyLabelForIl8n("label_progress_title", "完成进度");
            SetRyLabelForIl8n("label_button_daily", "每日任务");
            SetRyLabelForIl8n("label_button_grow_up", "成长任务");
            SetRyLabelForIl8n("label_button_flash", "新手任务");

            label_quest_title.text = McUsing.GetIl8N("每日任务");
            SetRygrid();
            //新任务面板初始化
            OnDailyQuestNewData(null);
            OnFlashUpdate(null);
            SetGrowUpAboutMcCell();

            SetGrowUpReachLevelGrid();

            ReDrawViewTask();

            //左右锚点的计算
            List<GrowUpReachLevelCell> allCell = rygrid_grow_up_reach_level.GetChildrensCell<GrowUpReachLevelCell>();

            // Picks the cell three levels below the player's level, with a floor of 1: ExpLevel 10
            // gives 7, and any ExpLevel of 3 or less gives 1.
            int index = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.ExpLevel;
            int minus3Num = index > 3 ? index - 3 : 1;
            GrowUpReachLevelCell targetCell = allCell.Find(cell => cell.TitleTable.Index == minus3Num);

            Vector3 midPos = targetCell.transform.localPosition;

            // Scrolls only when the target cell lies beyond the panel's visible width. The drag
            // amount is the cell's x over the strip's total width: with cellWidth 100, 100 cells
            // and x 1500, it is 1500 / 10000 = 0.15.
            if (midPos.x > scroll_view_grow_up_reach_level.panel.width)
            {
                float dragAmount = midPos.x / (rygrid_grow_up_reach_level.cellWidth * allCell.Count);
                scroll_view_grow_up_reach_level.SetDragAmount(dragAmount, 0, false);
            }
            // All returns true for an empty list, so the flash tab and its panel are also hidden
            // when there are no flash quests.
            if (flashQuestList.All(flash => flash.Status == QuestStatus.GotAward))
            {
                widget_flash_quest.gameObject.SetActive(false);
                button_flash.gameObject.SetActive(false);
            }
            // The starting tab is read from ExtraData under the key "TaskTab"; SetStartsToggle
            // maps it to one toggle.
            ViewTaskTab tab = RyAbsFrame.GetRyData<ExtraData>().GetData<ViewTaskTab>("TaskTab");
            SetStartsToggle(tab);
        }

        protected override void DrawDynamicView()
        {

        }

        protected override void CloseClean()
        {
            // The base cleanup runs first, and then the three watchers from RegisterFixedEvent are
            // removed.
            base.CloseClean();
            ExRemoveEvent(EventCode.RedPoint_TaskUpdate, OnTaskRedPointUpdate);
            ExRemoveEvent(EventCode.Quest_DailyNewData, OnDailyQuestNewData);
            ExRemoveEvent(EventCode.Data_FlashQuestUpdate, OnFlashUpdate);
        }
        #endregion

        #region Logic Method
        /// <summary>
        /// The tab click handlers only change the title text; the tabs themselves switch through
        /// the UIToggle components on the same buttons.
        /// </summary>
        private void OnClickButtonDaily()
        {
            label_quest_title.text = McUsing.GetIl8N("每日任务");
        }

        private void OnClickButtonFlash()
        {
            label_quest_title.text = McUsing.GetIl8N("新手任务");
        }

        private void OnClickButtonGrowUp()
        {
            label_quest_title.text = McUsing.GetIl8N("成长任务");
            // Started through RyAbsFrame.StaticStartCoroutine so the wait for the end of the frame
            // inside TryMidCurrentExpLevel can run.
            RyAbsFrame.StaticStartCoroutine(TryMidCurrentExpLevel());
        }

        /// <summary>
        /// Plays the click sound and raises Logic_OnclickTask with the cell's DtoTaskDay; itemData
        /// is null if the cell's data is of another type.
        /// </summary>
        void OnClickTaskCellItem(GridItemBase gridItemBase)
        {
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
            DtoTaskDay itemData = gridItemBase.data as DtoTaskDay;
            ExIssueEvent(EventCode.Logic_OnclickTask, itemData);
        }

        /// <summary>
        /// Fills the day-task grid, which DrawFixedView hides. It walks every transform child
        /// rather than GetEffectiveChildsList, and adds and initialises a TaskCell only where one
        /// is missing, so repeated calls do not stack components.
        /// </summary>
        private void SetRygrid()
        {
            rygrid_task.SetTemplate(boTaskDayRecord_list, "button_task_cell", "button_task_cell");
            rygrid_task.OnItemClick = OnClickTaskCellItem;
            for (int i = 0; i < rygrid_task.transform.childCount; i++)
            {
                Transform child = rygrid_task.transform.GetChild(i);
                TaskCell childTaskCell = child.GetComponent<TaskCell>();
                if (childTaskCell == null)
                {
                    childTaskCell = child.gameObject.AddComponent<TaskCell>();
                    childTaskCell.Init(ViewRoot.name);
                }
            }
        }

        /// <summary>
        /// Refreshes all three red-point counts, then re-reads the grow-up list and rebuilds its
        /// grid, since a red-point change can come with changed grow-up statuses.
        /// </summary>
        private void OnTaskRedPointUpdate(RyEventData eventData)
        {
            ReDrawViewTask();

            growUpAboutMcList = questManager.GrowUpQuestAboutMcList;
            SetGrowUpAboutMcCell();
            // DisableSpring is called after each rebuild here, as it is for the daily and flash
            // grids.
            scroll_view_grow_up_about_mc.DisableSpring();
        }

        private void OnDailyQuestNewData(RyEventData eventData)
        {
            dailyQuestList = questManager.DailyQuestList;
            DailyQuestListSort();
            SetDailyQuestGrid();
        }

        private void OnFlashUpdate(RyEventData eventData)
        {
            flashQuestList = questManager.FlashQuestList;
            FlashQuestSort();
            SetFlashQuestGrid();
        }

        /// <summary>
        /// Splits the list by status and joins the parts as Finish, then NotFinish, then GotAward,
        /// keeping the order inside each part; any quest with another status is dropped. For
        /// example, [A GotAward, B NotFinish, C Finish, D Finish] becomes [C, D, B, A].
        /// </summary>
        private void DailyQuestListSort()
        {
            List<DtoDailyQuest> headList = new List<DtoDailyQuest>();
            List<DtoDailyQuest> midList = new List<DtoDailyQuest>();
            List<DtoDailyQuest> tailList = new List<DtoDailyQuest>();

            dailyQuestList.ForEach(item => {
                if (item.Status == QuestStatus.Finish) { headList.Add(item); }
                else if(item.Status == QuestStatus.NotFinish) { midList.Add(item); }
                else if(item.Status == QuestStatus.GotAward) { tailList.Add(item); }
            });
            headList.AddRange(midList);
            headList.AddRange(tailList);
            // A new list is assigned, so QuestManager.DailyQuestList keeps its original order.
            dailyQuestList = headList;
        }

        /// <summary>
        /// Uses the same three-way status split as DailyQuestListSort, and replaces flashQuestList
        /// with a new list rather than reordering the manager's list.
        /// </summary>
        private void FlashQuestSort()
        {
            List<DtoQuestInfo> headList = new List<DtoQuestInfo>();
            List<DtoQuestInfo> midList = new List<DtoQuestInfo>();
            List<DtoQuestInfo> tailList = new List<DtoQuestInfo>();

            flashQuestList.ForEach(item => {
                if (item.Status == QuestStatus.Finish) { headList.Add(item); }
                else if (item.Status == QuestStatus.NotFinish) { midList.Add(item); }
                else if (item.Status == QuestStatus.GotAward) { tailList.Add(item); }
            });
            headList.AddRange(midList);
            headList.AddRange(tailList);
            flashQuestList = headList;
        }

        private void SetGrowUpReachLevelGrid()
        {            
            // List.CopyTo throws ArgumentException if mcTitleTables holds more than 101 entries;
            // any slots beyond the list's count stay null.
            LD_McTitleTable[] mcTitle = new LD_McTitleTable[101];
            mcTitleTables.CopyTo(mcTitle);
            List<LD_McTitleTable> mcTitleTabless = mcTitle.ToList();
            // Only the first entry with Index 0 is removed, so the grid starts from the next
            // entry.
            LD_McTitleTable removeItem = mcTitleTabless.Find(item => item.Index == 0);
            if (removeItem != null)
            {
                mcTitleTabless.Remove(removeItem);
            }
            rygrid_grow_up_reach_level.SetTemplate(mcTitleTabless, "button_grow_up_reach_level_cell", "button_grow_up_reach_level_cell");
            // Clicks on reach-level cells go straight to QuestManager; this view does not handle
            // them.
            rygrid_grow_up_reach_level.OnItemClick = questManager.OnClickGrowUpReachLevel;
            List<Transform> childrenList = this.rygrid_grow_up_reach_level.GetEffectiveChildsList;

            // GrowUpReachLevelCell is added only to children that lack one, so calling this again
            // does not add duplicate components.
            for (int i = 0; i < childrenList.Count; i++)
            {
                Transform child = childrenList[i];
                GrowUpReachLevelCell temp = child.GetComponent<GrowUpReachLevelCell>();
                if (temp == null)
                {
                    temp = child.gameObject.AddComponent<GrowUpReachLevelCell>();
                    temp.Init(ViewRoot.name);
                }
            }
        }

        /// <summary>
        /// Rebuilds the flash grid from the sorted list and gives each effective child a
        /// FlashQuestCell, initialised with the view root's name, only if it has none.
        /// </summary>
        private void SetFlashQuestGrid()
        {
            rygrid_flash_quest.SetTemplate<DtoQuestInfo>(flashQuestList, "button_flash_quest_cell", "button_flash_quest_cell");
            List<Transform> childrenList = this.rygrid_flash_quest.GetEffectiveChildsList;
            for (int i = 0; i < childrenList.Count; i++)
            {
                Transform child = childrenList[i];
                FlashQuestCell temp = child.GetComponent<FlashQuestCell>();
                if (temp == null)
                {
                    temp = child.gameObject.AddComponent<FlashQuestCell>();
                    temp.Init(ViewRoot.name);
                }
            }
            scroll_view_flash_quest.DisableSpring();
        }

        /// <summary>
        /// Only quests not yet at GotAward are shown. When none are left, including when the list
        /// is empty, the grid is hidden and the all-finished message is shown in its place.
        /// </summary>
        private void SetGrowUpAboutMcCell()
        {
            List<DtoMcGrowUpInfo> temp = growUpAboutMcList.FindAll(grow => grow.Status != QuestStatus.GotAward);
            if (temp.Count == 0)
            {
                label_finish_all_mc_quest.gameObject.SetActive(true);
                label_finish_all_mc_quest.text = McUsing.GetIl8N("恭喜你，完成了所有魔方的成长任务！");
                scroll_view_grow_up_about_mc.gameObject.SetActive(false);
            }
            else
            {
                scroll_view_grow_up_about_mc.gameObject.SetActive(true);
                label_finish_all_mc_quest.gameObject.SetActive(false);

                // Clicks on these cells are handled by QuestManager.OnClickGrowUpAboutMc, not by
                // this view.
                rygrid_grow_up_about_mc.SetTemplate<DtoMcGrowUpInfo>(temp, "button_about_mc_cell", "button_about_mc_cell");
                rygrid_grow_up_about_mc.OnItemClick = questManager.OnClickGrowUpAboutMc;
                List<Transform> childrenList = this.rygrid_grow_up_about_mc.GetEffectiveChildsList;

                int count = childrenList.Count;
                for (int i = 0; i < count; i++)
                {
                    Transform child = childrenList[i];
                    GrowUpAboutMcCell cell = child.GetComponent<GrowUpAboutMcCell>();
                    if (cell == null)
                    {
                        cell = child.gameObject.AddComponent<GrowUpAboutMcCell>();
                        cell.Init(ViewRoot.name);
                    }
                }
            }
        }

        /// <summary>
        /// Rebuilds the daily grid from the sorted dailyQuestList, then adds a DailyQuestCell only
        /// to children that lack one.
        /// </summary>
        private void SetDailyQuestGrid()
        {
            rygrid_daily_quest.SetTemplate<DtoDailyQuest>(dailyQuestList, "button_daily_quest_cell", "button_daily_quest_cell");
            List<Transform> childrenList = this.rygrid_daily_quest.GetEffectiveChildsList;

            int count = childrenList.Count;
            for (int i = 0; i < count; i++)
            {
                Transform child = childrenList[i];
                DailyQuestCell cell = child.GetComponent<DailyQuestCell>();
                if (cell == null)
                {
                    cell = child.gameObject.AddComponent<DailyQuestCell>();
                    cell.Init(ViewRoot.name);
                }
            }
            scroll_view_daily_quest.DisableSpring();
        }

        /// <summary>
        /// Each tab's badge count comes from its own QuestManager property; it is redrawn at first
        /// draw and on every RedPoint_TaskUpdate.
        /// </summary>
        private void ReDrawViewTask()
        {
            DrawSingleRedPoint(questManager.DailyRedPoint, sprite_red_point_daily, label_red_point_daily);
            DrawSingleRedPoint(questManager.FlashRedPoint, sprite_red_point_flash, label_red_point_flash);
            DrawSingleRedPoint(questManager.GrowUpRedPoint, sprite_red_point_grow_up, label_red_point_grow_up);
        }

        /// <summary>
        /// A count of 0 hides the sprite and leaves the label text as it was; any other value,
        /// negative included, shows the sprite and writes the number.
        /// </summary>
        private void DrawSingleRedPoint(int num, UISprite sp, UILabel la)
        {
            if (num == 0)
            {
                sp.gameObject.SetActive(false);
            }
            else
            {
                sp.gameObject.SetActive(true);
                la.text = num.ToString();
            }
        }

        /// <summary>
        /// Clears all three startsActive flags and then sets one. None and Daily both select the
        /// daily tab, and a value matched by no case leaves all three off. NGUI reads startsActive
        /// when the toggle starts, so this sets only the initial tab.
        /// </summary>
        void SetStartsToggle(ViewTaskTab tab = ViewTaskTab.None)
        {
            toggle_daily.startsActive = false;
            toggle_flash.startsActive = false;
            toggle_growup.startsActive = false;
            switch (tab)
            {
                case ViewTaskTab.None:
                    toggle_daily.startsActive = true;
                    break;
                case ViewTaskTab.Daily:
                    toggle_daily.startsActive = true;
                    break;
                case ViewTaskTab.Flash:
                    toggle_flash.startsActive = true;
                    break;
                case ViewTaskTab.GrowUp:
                    toggle_growup.startsActive = true;
                    break;
            }

        }

        private void OnclickReturn()
        {
            CloseAndReturn();
        }

        /// <summary>
        /// Centers on the cell for the exact ExpLevel, unlike the three-level offset in
        /// DrawFixedView. Centering is enabled, the coroutine waits until the end of the frame,
        /// centers if a matching cell exists, and then disables centering again so the user can
        /// drag freely.
        /// </summary>
        IEnumerator TryMidCurrentExpLevel()
        {
            List<GrowUpReachLevelCell> cellList = rygrid_grow_up_reach_level.GetChildrensCell<GrowUpReachLevelCell>();
            int expLevel = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.ExpLevel;
            GrowUpReachLevelCell temp = cellList.Find(cell => cell.TitleTable.Index == expLevel);
            UICenterOnChild_reach_level.enabled = true;
            yield return new WaitForEndOfFrame();
            if (temp != null)
            {
                UICenterOnChild_reach_level.CenterOn(temp.transform);
            }

            UICenterOnChild_reach_level.enabled = false;
        }
        #endregion
    }
}
