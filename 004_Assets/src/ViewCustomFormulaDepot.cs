/*
 * Shows a player the stored formula replays for one Mc in three tabs: system formulas, the
 * player's own, and other players'. All three lists live in one DtoCustomFormulaQuery, which
 * InitData takes from the opening event. Later an Mc switch or ReflashView replaces it, and sort
 * clicks, local deletes and local data-change events edit its lists in place. Each tab's grid is
 * rebuilt from its list by SetSystemGrid, SetMyGrid or SetOtherGrid, and CleverRedraw picks which
 * tabs to rebuild from the toggle states. Clicking a cell asks the server to enter that formula;
 * on success the view raises the scene-entry events. The event watchers added in
 * RegisterFixedEvent are removed again in CloseClean.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;
using Velmelor.Frame;
using Velmelor.Extend;
using Velmelor.Enum;
using Implement;
using Rycommon.BaseType.InheritEnum;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Rycommon.Event;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Net;
using Share_mc.Protocol;
using Rycommon;
using System.Linq;
using Rycommon.Debug;
using System;
using DG.Tweening;
using Velmelor.Il8n;

/// <summary>
/// A single instance is shared through Instance, so fields such as FormulaQuery and the current
/// sort buttons carry over between openings. CloseClean resets only the center indexes and the
/// event watchers.
/// </summary>
public class ViewCustomFormulaDepot : RyViewBase
{
    #region 组件

    /// <summary>
    /// Each tab has a scroll view, a grid, a title and a no-data label. When a tab's list is empty,
    /// its scroll view is hidden and its no-data label is shown instead.
    /// </summary>
    private UIScrollView scroll_view_system_formula;
    private UIScrollView scroll_view_other_formula;
    private UIScrollView scroll_view_my_formula;

    private Rygrid rygrid_other_formula;
    private Rygrid rygrid_my_formula;
    private Rygrid rygrid_system_formula;

    private UILabel label_system_formula_title;
    private UILabel label_my_formula_title;
    private UILabel label_other_formula_title;

    private UILabel label_no_my_formula;
    private UILabel label_no_system_formula;
    private UILabel label_no_other_formula;

    /// <summary>
    /// Shown only outside admin mode 11 and only when FormulaTranscribeChargeCount is nonzero.
    /// </summary>
    private UILabel label_charge_count;
    private UILabel label_free_count;

    private UITexture texture_mc;

    private RyUEButton button_return;
    private RyUEButton button_change_mc;
    private RyUEButton button_formula_transcribe;

    /// <summary>
    /// TryCover makes this visible for half a second.
    /// </summary>
    private UIWidget widget_loading;

    /// <summary>
    /// The toggle values decide which tabs CleverRedraw rebuilds by default. ChangeTab leaves
    /// exactly one of them on for any defined Tab value.
    /// </summary>
    private UIToggle toggle_system;
    private UIToggle toggle_mine;
    private UIToggle toggle_other;

    #region AllMonoButton

    /// <summary>
    /// The other tab has five sort buttons, including player name. The mine and system tabs have
    /// four each and no player-name button.
    /// </summary>
    private MonoSortButton mono_button_sort_player_name_other;
    private MonoSortButton mono_button_sort_formula_name_other;
    private MonoSortButton mono_button_sort_time_other;
    private MonoSortButton mono_button_sort_viewtimes_other;
    private MonoSortButton mono_button_sort_goodmark_other;

    private MonoSortButton mono_button_sort_time_my;
    private MonoSortButton mono_button_sort_formula_name_my;
    private MonoSortButton mono_button_sort_viewtimes_my;
    private MonoSortButton mono_button_sort_goodmark_my;

    private MonoSortButton mono_button_sort_time_system;
    private MonoSortButton mono_button_sort_formula_name_system;
    private MonoSortButton mono_button_sort_viewtimes_system;
    private MonoSortButton mono_button_sort_goodmark_system;

    /// <summary>
    /// Called when a new Mc's query replaces the lists, just before DrawFixedView re-sorts them
    /// newest first.
    /// </summary>
    private void SetAllMonoDefault()
    {
        MonoSortButtonList.ForEach(mono =>
        {
            mono.ReturnDefaultStatus();
        });
    }

    /// <summary>
    /// Filled only through AddAutoDestroyObjAndList, so only buttons passed there are reset by
    /// SetAllMonoDefault.
    /// </summary>
    private List<MonoSortButton> MonoSortButtonList = new List<MonoSortButton>();

    /// <summary>
    /// Puts the button in the bulk-reset list and also hands it to the base view's
    /// AddAutoDestroyObject.
    /// </summary>
    private void AddAutoDestroyObjAndList(MonoSortButton mono)
    {
        MonoSortButtonList.Add(mono);
        AddAutoDestroyObject(mono);
    }

    /// <summary>
    /// Fetches all thirteen sort buttons by element name. It must run before RegisterAllSortButton,
    /// which reads these fields and calls SetAction on them.
    /// </summary>
    private void GetAllMonoButtonElement()
    {
        mono_button_sort_player_name_other = GetElement<MonoSortButton>("button_sort_player_name_other");
        mono_button_sort_formula_name_other = GetElement<MonoSortButton>("button_sort_formula_name_other");
        mono_button_sort_time_other = GetElement<MonoSortButton>("button_sort_time_other");

        mono_button_sort_time_my = GetElement<MonoSortButton>("button_sort_time_my");
        mono_button_sort_formula_name_my = GetElement<MonoSortButton>("button_sort_formula_name_my");

        mono_button_sort_time_system = GetElement<MonoSortButton>("button_sort_time_system");
        mono_button_sort_formula_name_system = GetElement<MonoSortButton>("button_sort_formula_name_system");

        mono_button_sort_viewtimes_other = GetElement<MonoSortButton>("button_sort_viewtimes_other");
        mono_button_sort_goodmark_other = GetElement<MonoSortButton>("button_sort_goodmark_other");
        mono_button_sort_viewtimes_my = GetElement<MonoSortButton>("button_sort_viewtimes_my");
        mono_button_sort_goodmark_my = GetElement<MonoSortButton>("button_sort_goodmark_my");
        mono_button_sort_viewtimes_system = GetElement<MonoSortButton>("button_sort_viewtimes_system");
        mono_button_sort_goodmark_system = GetElement<MonoSortButton>("button_sort_goodmark_system");
    }

    /// <summary>
    /// 设置Il8n
    /// </summary>
    private void SetSortIl8n()
    {
        // Tabs share text keys: the time, formula-name, view-count and thumbs keys are each reused
        // for every tab that has that sort button.
        SetRyLabelForIl8n("label_sort_title", "排序");
        SetRyLabelForIl8n("label_sort_player_name_other", "玩家名");
        SetRyLabelForIl8n("label_sort_formula_name_other", "公式名");
        SetRyLabelForIl8n("label_sort_time_other", "时间");
        SetRyLabelForIl8n("label_sort_formula_name_my", "公式名");
        SetRyLabelForIl8n("label_sort_time_my", "时间");
        SetRyLabelForIl8n("label_sort_formula_name_system", "公式名");
        SetRyLabelForIl8n("label_sort_time_system", "时间");
        SetRyLabelForIl8n("label_sort_goodmark_system", "赞");
        SetRyLabelForIl8n("label_sort_viewtimes_system", "观看次数");
        SetRyLabelForIl8n("label_sort_viewtimes_my", "观看次数");
        SetRyLabelForIl8n("label_sort_goodmark_my", "赞");
        SetRyLabelForIl8n("label_sort_viewtimes_other", "观看次数");
        SetRyLabelForIl8n("label_sort_goodmark_other", "赞");
        SetRyLabelForIl8n("label_other_formula", "玩家公式");
        SetRyLabelForIl8n("label_my_formula", "我的公式");
        SetRyLabelForIl8n("label_system_formula", "系统公式");
        SetRyLabelForIl8n("label_formula_transcribe", "录制公式");
    }

    /// <summary>
    /// 注册所有按钮监听
    /// </summary>
    private void RegisterAllSortButton()
    {
        // Every sort button found in GetAllMonoButtonElement is registered here, so
        // SetAllMonoDefault can reach all thirteen.
        AddAutoDestroyObjAndList(mono_button_sort_player_name_other);
        AddAutoDestroyObjAndList(mono_button_sort_formula_name_other);
        AddAutoDestroyObjAndList(mono_button_sort_time_other);

        AddAutoDestroyObjAndList(mono_button_sort_time_my);
        AddAutoDestroyObjAndList(mono_button_sort_formula_name_my);

        AddAutoDestroyObjAndList(mono_button_sort_time_system);
        AddAutoDestroyObjAndList(mono_button_sort_formula_name_system);

        AddAutoDestroyObjAndList(mono_button_sort_viewtimes_other);
        AddAutoDestroyObjAndList(mono_button_sort_goodmark_other);
        AddAutoDestroyObjAndList(mono_button_sort_viewtimes_my);
        AddAutoDestroyObjAndList(mono_button_sort_goodmark_my);
        AddAutoDestroyObjAndList(mono_button_sort_viewtimes_system);
        AddAutoDestroyObjAndList(mono_button_sort_goodmark_system);

        // The time buttons become each tab's current sort, matching the time order that InitData
        // and DrawFixedView apply. This way CleverRedraw has a button to call ReSortCurrent on
        // even before the user clicks any sort.
        InitSortButton();
        CurrentMineSort = mono_button_sort_time_my;
        CurrentOtherSort = mono_button_sort_time_other;
        CurrentSystemSort = mono_button_sort_time_system;
    }

    /// <summary>
    /// 初始化按钮行为
    /// </summary>
    private void InitSortButton()
    {
        #region other
        //玩家名-降+升
        mono_button_sort_player_name_other.SetAction(
            dir =>
            {
                // The first callback receives the chosen direction and sorts the tab's shared list
                // in place. The other tab's list takes DtoCustomFormula, so the custom overloads
                // of the comparisons are used.
                SortByDirection(dir, FormulaQuery.OtherFormula, PlayerNameUp, PlayerNameDown);
            }, null,
            bu =>
            {
                // The third callback records the pressed button as the tab's current sort, so a
                // later CleverRedraw with isNeedReSort repeats it.
                CurrentOtherSort = bu;
            }, null);

        //公式名
        mono_button_sort_formula_name_other.SetAction(
            dir =>
            {
                SortByDirection(dir, FormulaQuery.OtherFormula, FormulaNameUp, FormulaNameDown);
            }, null,
            bu =>
            {
                CurrentOtherSort = bu;
            }, null);

        //时间
        mono_button_sort_time_other.SetAction(
            dir =>
            {
                SortByDirection(dir, FormulaQuery.OtherFormula, TimeUp, TimeDown);
            }, null,
            bu =>
            {
                CurrentOtherSort = bu;
            }, null);

        //观看次数
        mono_button_sort_viewtimes_other.SetAction(
            dir =>
            {
                SortByDirection(dir, FormulaQuery.OtherFormula, ViewTimesUp, ViewTimesDown);
            }, null,
            bu =>
            {
                CurrentOtherSort = bu;
            }, null);

        //赞
        mono_button_sort_goodmark_other.SetAction(
            dir =>
            {
                // Orders by GoodMarkTimes.
                SortByDirection(dir, FormulaQuery.OtherFormula, ThumbUp_UP, ThumbUp_Down);
            }, null,
            bu =>
            {
                CurrentOtherSort = bu;
            }, null);
        #endregion

        #region my
        //时间-降+升
        mono_button_sort_time_my.SetAction(
            dir =>
            {
                // The mine tab sorts FormulaQuery.MyFormula with the same DtoCustomFormula
                // comparisons as the other tab and records its own current button.
                SortByDirection(dir, FormulaQuery.MyFormula, TimeUp, TimeDown);
            }, null,
            bu =>
            {
                CurrentMineSort = bu;
            }, null);

        //公式名-降+升
        mono_button_sort_formula_name_my.SetAction(
            dir =>
            {
                SortByDirection(dir, FormulaQuery.MyFormula, FormulaNameUp, FormulaNameDown);
            }, null,
            bu =>
            {
                CurrentMineSort = bu;
            }, null);

        //观看次数
        mono_button_sort_viewtimes_my.SetAction(
            dir =>
            {
                SortByDirection(dir, FormulaQuery.MyFormula, ViewTimesUp, ViewTimesDown);
            }, null,
            bu =>
            {
                CurrentMineSort = bu;
            }, null);

        //赞
        mono_button_sort_goodmark_my.SetAction(
            dir =>
            {
                SortByDirection(dir, FormulaQuery.MyFormula, ThumbUp_UP, ThumbUp_Down);
            }, null,
            bu =>
            {
                CurrentMineSort = bu;
            }, null);
        #endregion

        #region system
        //时间-降+升
        mono_button_sort_time_system.SetAction(
            dir =>
            {
                // TimeUp and TimeDown are overloaded. T is inferred from SystemFormula, so the
                // method groups bind to the DtoSystemFormula versions.
                SortByDirection(dir, FormulaQuery.SystemFormula, TimeUp, TimeDown);
            }, null,
            bu =>
            {
                CurrentSystemSort = bu;
            }, null);

        //公式名-降+升
        mono_button_sort_formula_name_system.SetAction(
            dir =>
            {
                SortByDirection(dir, FormulaQuery.SystemFormula, FormulaNameUp, FormulaNameDown);
            }, null,
            bu =>
            {
                CurrentSystemSort = bu;
            }, null);

        //观看次数
        mono_button_sort_viewtimes_system.SetAction(
            dir =>
            {
                // For system formulas, the view-count and thumbs comparisons are separate methods
                // rather than overloads, so the System variants are named here explicitly.
                SortByDirection(dir, FormulaQuery.SystemFormula, SystemViewTimesUp, SystemViewTimesDown);
            }, null,
            bu =>
            {
                CurrentSystemSort = bu;
            }, null);

        //赞
        mono_button_sort_goodmark_system.SetAction(
            dir =>
            {
                SortByDirection(dir, FormulaQuery.SystemFormula, SystemThumbUp_Up, SystemThumbUp_Down);
            }, null,
            bu =>
            {
                CurrentSystemSort = bu;
            }, null);
        #endregion
    }

    /// <summary>
    /// Sorts the list in place with the comparison that matches the direction. Any other direction
    /// leaves the order unchanged but still redraws. List.Sort is not stable, so items with equal
    /// keys may change places between sorts.
    /// </summary>
    private void SortByDirection<T>(MonoSortButton.SortDirection dir, List<T> formulaList, Comparison<T> up, Comparison<T> down)
    {
        if (dir == MonoSortButton.SortDirection.Down)
        {
            formulaList.Sort(down);
        }
        else if (dir == MonoSortButton.SortDirection.Up)
        {
            formulaList.Sort(up);
        }

        // With default arguments, only the tabs whose toggle is on are rebuilt. A tab that is not
        // visible keeps its old cell layout until its next redraw.
        CleverRedraw();
    }

    /// <summary>
    /// For each tab, the grid is rebuilt if the tab's toggle is on or isAllReDraw is set. With
    /// isNeedReSort, the tab's current sort button first runs ReSortCurrent. For example,
    /// ReflashView passes true, true, so all three tabs are re-sorted and rebuilt whatever the
    /// toggles show.
    /// </summary>
    private void CleverRedraw(bool isNeedReSort = false, bool isAllReDraw = false)
    {
        if (toggle_other.value || isAllReDraw)
        {
            if (isNeedReSort)
                CurrentOtherSort.ReSortCurrent();

            SetOtherGrid();
        }

        if (toggle_mine.value || isAllReDraw)
        {
            if (isNeedReSort)
                CurrentMineSort.ReSortCurrent();

            SetMyGrid();
        }

        if (toggle_system.value || isAllReDraw)
        {
            if (isNeedReSort)
                CurrentSystemSort.ReSortCurrent();

            SetSystemGrid();
        }
    }

    #region 升降规则

    /// <summary>
    /// Compares the FormulaName in the nested record with string.CompareTo, which uses the current
    /// culture's ordering.
    /// </summary>
    private int FormulaNameUp(DtoCustomFormula a, DtoCustomFormula b)
    {
        return a.FormulaRecord.FormulaRecord.FormulaName.CompareTo(b.FormulaRecord.FormulaRecord.FormulaName);
    }

    /// <summary>
    /// Looks up each Il8nFormulaName for the current Il8n version with McUsing.TryGetContent, then
    /// compares the two results ordinally. The order therefore follows the displayed language's
    /// character codes, not culture rules.
    /// </summary>
    private int FormulaNameUp(DtoSystemFormula a, DtoSystemFormula b)
    {
        var version = AbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
        string strA = McUsing.TryGetContent(a.Il8nFormulaName, version);
        string strB = McUsing.TryGetContent(b.Il8nFormulaName, version);
        return String.Compare(strA, strB, StringComparison.Ordinal);
    }

    /// <summary>
    /// Each Down comparison negates its Up comparison. If Up returns a negative value for a before
    /// b, Down returns a positive one, so b comes first.
    /// </summary>
    private int FormulaNameDown(DtoCustomFormula a, DtoCustomFormula b)
    {
        return -FormulaNameUp(a, b);
    }

    private int FormulaNameDown(DtoSystemFormula a, DtoSystemFormula b)
    {
        return -FormulaNameUp(a, b);
    }

    /// <summary>
    /// Parses both CreatTime strings with DateTime.Parse on every comparison, using the current
    /// culture. A string that does not parse throws FormatException and aborts the whole sort.
    /// </summary>
    private int TimeUp(DtoCustomFormula a, DtoCustomFormula b)
    {
        var time_a = DateTime.Parse(a.FormulaRecord.CreatTime);
        var time_b = DateTime.Parse(b.FormulaRecord.CreatTime);
        return time_a.CompareTo(time_b);
    }

    /// <summary>
    /// Same as the custom overload, but CreatTime is read directly from DtoSystemFormula instead of
    /// from the nested record.
    /// </summary>
    private int TimeUp(DtoSystemFormula a, DtoSystemFormula b)
    {
        var time_a = DateTime.Parse(a.CreatTime);
        var time_b = DateTime.Parse(b.CreatTime);
        return time_a.CompareTo(time_b);
    }

    private int TimeDown(DtoCustomFormula a, DtoCustomFormula b)
    {
        return -TimeUp(a, b);
    }

    private int TimeDown(DtoSystemFormula a, DtoSystemFormula b)
    {
        return -TimeUp(a, b);
    }

    /// <summary>
    /// An ordinal comparison of NickName. It is used only by the other tab's player-name button.
    /// </summary>
    private int PlayerNameUp(DtoCustomFormula a, DtoCustomFormula b)
    {
        return String.Compare(a.NickName, b.NickName, StringComparison.Ordinal);
    }

    private int PlayerNameDown(DtoCustomFormula a, DtoCustomFormula b)
    {
        return -PlayerNameUp(a, b);
    }

    /// <summary>
    /// Up places lower view counts first. For counts 3 and 10, CompareTo returns a negative value,
    /// so the formula with 3 views comes first.
    /// </summary>
    private int SystemViewTimesUp(DtoSystemFormula a, DtoSystemFormula b)
    {
        return a.ViewTimes.CompareTo(b.ViewTimes);
    }

    private int SystemViewTimesDown(DtoSystemFormula a, DtoSystemFormula b)
    {
        return -SystemViewTimesUp(a, b);
    }

    private int ViewTimesUp(DtoCustomFormula a, DtoCustomFormula b)
    {
        return a.ViewTimes.CompareTo(b.ViewTimes);
    }

    private int ViewTimesDown(DtoCustomFormula a, DtoCustomFormula b)
    {
        return -ViewTimesUp(a, b);
    }

    /// <summary>
    /// Up places fewer thumbs first, and SystemThumbUp_Down reverses that.
    /// </summary>
    private int SystemThumbUp_Up(DtoSystemFormula a, DtoSystemFormula b)
    {
        return a.GoodMarkTimes.CompareTo(b.GoodMarkTimes);
    }

    private int SystemThumbUp_Down(DtoSystemFormula a, DtoSystemFormula b)
    {
        return -SystemThumbUp_Up(a, b);
    }

    private int ThumbUp_UP(DtoCustomFormula a, DtoCustomFormula b)
    {
        return a.GoodMarkTimes.CompareTo(b.GoodMarkTimes);
    }

    private int ThumbUp_Down(DtoCustomFormula a, DtoCustomFormula b)
    {
        return -ThumbUp_UP(a, b);
    }
    #endregion

    /// <summary>
    /// The last sort button pressed on each tab. RegisterAllSortButton seeds them with the time
    /// buttons, and CleverRedraw uses them for re-sorting.
    /// </summary>
    private MonoSortButton CurrentSystemSort;
    private MonoSortButton CurrentMineSort;
    private MonoSortButton CurrentOtherSort;

    #endregion
    #endregion

    private McCustomFormulaData customFormulaData = AbsFrame.GetRyData<McCustomFormulaData>();
    private McCustomFormulaManager customFormulaManager = AbsFrame.GetRyManager<McCustomFormulaManager>();
    /// <summary>
    /// OnCustomFormulaLocalDataChange compares its DtoUserExtend.NickName with a formula's NickName
    /// to decide which list the formula belongs to.
    /// </summary>
    private AbsUserData UserData = AbsFrame.GetRyData<AbsUserData>();


    #region Pulic

    /// <summary>
    /// The argument to ChangeTab; each value turns on the matching toggle.
    /// </summary>
    public enum Tab
    {
        System = 0,
        Mine = 1,
        Other = 2,
    }

    /// <summary>
    /// OnClickReturn switches on customFormulaManager.DepotComeFrom. None is handled by the default
    /// branch, the same way as Main.
    /// </summary>
    public enum ComeFrom
    {
        None = 0,
        SceneSelecetMc = 1,
        Main = 2,
    }

    #endregion

    /// <summary>
    /// With ThreadStatic, each thread gets its own field, so Instance builds one view per thread,
    /// on that thread's first access.
    /// </summary>
    [ThreadStatic]
    private static ViewCustomFormulaDepot _instance;

    public static ViewCustomFormulaDepot Instance
    {
        get { return _instance ?? (_instance = new ViewCustomFormulaDepot()); }
    }

    /// <summary>
    /// Private, so Instance is the only way to create the view. The base receives the view name and
    /// ImplViewId.ViewCustomFormulaDepot.
    /// </summary>
    private ViewCustomFormulaDepot() :
        base("view_custom_formula_depot", false, RyViewType.Normal,
        Implement.View.ImplViewId.ViewCustomFormulaDepot, ViewHasFixedType.Have, true, false, true, null)
    {
    }

    /// <summary>
    /// ClearCenterIndex sets these back to -1 when the view closes and when the Mc changes.
    /// </summary>
    private int SystemCenterIndex = -1;
    private int MineCenterIndex = -1;
    private int OtherCenterIndex = -1;
    /// <summary>
    /// Shared by every grid, sort and handler. Its three lists are sorted and edited in place, and
    /// the whole object is replaced on an Mc switch or in ReflashView.
    /// </summary>
    private DtoCustomFormulaQuery FormulaQuery;

    /// <summary>
    /// Requires Data to be a RyEventData whose Data is a DtoCustomFormulaQuery. Otherwise the
    /// as-casts return null and the next lines throw NullReferenceException.
    /// </summary>
    protected override void InitData()
    {
        var eventData = this.Data as RyEventData;
        this.FormulaQuery = eventData.Data as DtoCustomFormulaQuery;

        // Stores the free-count content so that RegisterFixedEvent can later read
        // CustomFormulaFreeContent from McCustomFormulaData.
        customFormulaData.SaveFreeCount(FormulaQuery.CustomFormulaFreeContent);

        //刚进来按照时间->新，创建时间作为基点
        FormulaQuery.SystemFormula.Sort(TimeUp);
        // These lists are put in ascending order here; DrawFixedView sorts the same lists
        // descending.
        FormulaQuery.MyFormula.Sort(TimeUp);
        FormulaQuery.OtherFormula.Sort(TimeUp);
    }

    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        scroll_view_other_formula = GetElement<UIScrollView>("scroll_view_other_formula");
        scroll_view_system_formula = GetElement<UIScrollView>("scroll_view_system_formula");
        scroll_view_my_formula = GetElement<UIScrollView>("scroll_view_my_formula");

        rygrid_system_formula = GetElement<Rygrid>("rygrid_system_formula");
        rygrid_my_formula = GetElement<Rygrid>("rygrid_my_formula");
        rygrid_other_formula = GetElement<Rygrid>("rygrid_other_formula");

        label_my_formula_title = GetElement<UILabel>("label_my_formula_title");
        label_system_formula_title = GetElement<UILabel>("label_system_formula_title");
        label_other_formula_title = GetElement<UILabel>("label_other_formula_title");

        label_no_my_formula = GetElement<UILabel>("label_no_my_formula");
        label_no_system_formula = GetElement<UILabel>("label_no_system_formula");
        label_no_other_formula = GetElement<UILabel>("label_no_other_formula");

        label_free_count = GetElement<UILabel>("label_free_count");
        label_charge_count = GetElement<UILabel>("label_charge_count");

        widget_loading = GetElement<UIWidget>("widget_loading");

        texture_mc = GetElement<UITexture>("texture_mc");

        button_return = GetElement<RyUEButton>("button_return");
        button_change_mc = GetElement<RyUEButton>("button_change_mc");
        button_formula_transcribe = GetElement<RyUEButton>("button_formula_transcribe");

        // Must come before RegisterAllSortButton, which uses the sort-button fields it fills.
        GetAllMonoButtonElement();

        // The tab toggles are looked up under button element names.
        toggle_mine = GetElement<UIToggle>("button_my_formula");
        toggle_other = GetElement<UIToggle>("button_other_formula");
        toggle_system = GetElement<UIToggle>("button_system_formula");
    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        // Hands the three grids to the base view's AddAutoDestroyObject.
        AddAutoDestroyObject(rygrid_my_formula);
        AddAutoDestroyObject(rygrid_other_formula);
        AddAutoDestroyObject(rygrid_system_formula);

        button_change_mc.OnClicked = OnClickChangeMc;
        button_return.OnClicked = OnClickReturn;
        button_formula_transcribe.OnClicked = OnClickFormulaTranscribe;

        label_no_other_formula.text = McUsing.GetIl8N("没有数据");
        label_no_my_formula.text = McUsing.GetIl8N("没有数据");
        label_no_system_formula.text = McUsing.GetIl8N("没有数据");

        label_my_formula_title.text = McUsing.GetIl8N("我的公式");
        label_other_formula_title.text = McUsing.GetIl8N("玩家公式");
        label_system_formula_title.text = McUsing.GetIl8N("系统公式");

        SetSortIl8n();
        // Needs the sort-button fields from InitFixdeElement, and sets each tab's initial current
        // sort.
        RegisterAllSortButton();

        // Each watcher here is matched by an ExRemoveEvent in CloseClean. A watcher added without
        // a matching removal would keep calling into this view after it closes.
        AbsFrame.StaticWatchEvent(EventCode.Data_CustomFormulaLocalDelete, OnCustomFormulaLocalDelete);
        AbsFrame.StaticWatchEvent(EventCode.Data_CustomFormulaLocalDataChange, OnCustomFormulaLocalDataChange);
        AbsFrame.StaticWatchEvent(EventCode.View_RequestCustomFormulaDepotOpenLoading, OpenSelfLoading);

        // When ExtraData's AdminMode equals 11, the value is saved again with the flag true, and
        // the transcribe button and both count labels are hidden.
        if (AbsFrame.GetRyData<ExtraData>().GetData<int>("AdminMode") == 11)
        {
            AbsFrame.GetRyData<ExtraData>().SaveData("AdminMode", 11, true);
            //隐藏翻录
            button_formula_transcribe.gameObject.SetActive(false);
            label_free_count.gameObject.SetActive(false);
            label_charge_count.gameObject.SetActive(false);
        }
        else
        {
            //先刷新数据，获得受否付费信息
            var customFormulaData = AbsFrame.GetRyData<McCustomFormulaData>();
            // A null free content returns early. That skips the count labels and also the
            // onStoppedMoving subscriptions at the end of this method.
            if (customFormulaData.CustomFormulaFreeContent == null)
                return;
            label_free_count.text = McUsing.GetIl8N("今日免费：{0}", 
                AbsFrame.GetRyData<McCustomFormulaData>().CustomFormulaFreeContent.FreeCountRest.ToString());
            // A zero count hides the label. A count of 3 shows it with {0} replaced by "3".
            var chargeCount = AbsFrame.GetRyData<McCustomFormulaData>().FormulaTranscribeChargeCount;
            if (chargeCount == 0)
            {
                label_charge_count.gameObject.SetActive(false);
            }
            else
            {
                label_charge_count.gameObject.SetActive(true);
                label_charge_count.text = McUsing.GetIl8N("剩余次数：{0}", chargeCount.ToString());
            }
        }
        #region 刷新
        scroll_view_my_formula.onStoppedMoving +=OnMineMoveStopped;
        scroll_view_system_formula.onStoppedMoving += OnSystemMoveStopped;
        scroll_view_other_formula.onStoppedMoving += OnOtherMoveStopped;
        #endregion
    }

    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }

    protected override void DrawFixedView()
    {
        // Loads the Mc texture by FormulaQuery.McName, so after an Mc switch the picture follows
        // the new query.
        texture_mc.mainTexture = AbsFrame.GetRyData<McDetailData>().GetMcTexture(FormulaQuery.McName);

        //刚进来按照时间->新，创建时间作为基点
        FormulaQuery.OtherFormula.Sort(TimeDown);
        // Every call resets all three tabs to newest first, dropping any order the user chose.
        // OnChangeMcSuccess and OnCustomFormulaLocalDelete also call this method.
        FormulaQuery.MyFormula.Sort(TimeDown);
        FormulaQuery.SystemFormula.Sort(TimeDown); 

        // All three grids are rebuilt here, whatever the toggle states.
        SetMyGrid();
        SetSystemGrid();
        SetOtherGrid();
    }

    protected override void DrawDynamicView()
    {
    }

    protected override void CloseClean()
    {
        // Removes the same three watchers that RegisterFixedEvent added.
        AbsFrame.ExRemoveEvent(EventCode.Data_CustomFormulaLocalDelete, OnCustomFormulaLocalDelete);
        AbsFrame.ExRemoveEvent(EventCode.Data_CustomFormulaLocalDataChange, OnCustomFormulaLocalDataChange);
        AbsFrame.ExRemoveEvent(EventCode.View_RequestCustomFormulaDepotOpenLoading, OpenSelfLoading);
        ClearCenterIndex();
    }

    private void ClearCenterIndex()
    {
        MineCenterIndex = -1;
        SystemCenterIndex = -1;
        OtherCenterIndex = -1;
    }

    /// <summary>
    /// 滚到头
    /// </summary>
    private void OnSystemMoveStopped()
    {
    }

    private void OnMineMoveStopped()
    {
    }

    private void OnOtherMoveStopped()
    {
    }

    /// <summary>
    /// Strips every occurrence of keyName from the object's name and parses what remains as an int.
    /// For a name "cell12" with key "cell", the result is 12. A null object gives -1, and a
    /// non-numeric remainder makes Convert.ToInt32 throw FormatException.
    /// </summary>
    private int GetGridIndexByName(GameObject go, string keyName)
    {
        if (go == null)
        {
            return -1;
        }
        else
        {
            var submitName = go.name.Replace(keyName, string.Empty);
            var index = Convert.ToInt32(submitName);
            return index;
        }
    }

    /// <summary>
    /// For an empty list, it shows the no-data label and hides the scroll view. Otherwise it fills
    /// the grid from SystemFormula and binds clicks to OnClickSystemFormula.
    /// </summary>
    private void SetSystemGrid()
    {
        if (FormulaQuery.SystemFormula.Count == 0)
        {
            label_no_system_formula.gameObject.SetActive(true);
            scroll_view_system_formula.gameObject.SetActive(false);
        }
        else
        {
            label_no_system_formula.gameObject.SetActive(false);
            scroll_view_system_formula.gameObject.SetActive(true);

            rygrid_system_formula.SetTemplate(FormulaQuery.SystemFormula, "button_system_formula_cell", "button_system_formula_cell");
            rygrid_system_formula.OnItemClick = OnClickSystemFormula;

            // Select is lazy, so each effective child gets a CustomFormula_SystemFormulaCell added
            // as the loop reaches it. Each new component is then initialised with the view root's
            // name.
            foreach (var son in rygrid_system_formula.GetEffectiveChildsList.Select(son => son.gameObject.AddComponent<CustomFormula_SystemFormulaCell>()))
            {
                son.Init(ViewRoot.name);
            }

            // Asks FormulaImgManager for images of every system formula id under the current
            // McName, in the list's current order.
            var requestInfo = new Request_SystemFormulaImgInfo(FormulaQuery.McName,
                FormulaQuery.SystemFormula.Select(f => f.Id).ToList());

            AbsFrame.GetRyManager<FormulaImgManager>().RequestSystemFormula(requestInfo);
        }

    }

    /// <summary>
    /// Fills the mine grid. Only a transform child without a CustomFormula_MyFormulaCell gets one
    /// added and initialised, so repeated redraws reuse the existing components. The loop covers
    /// all transform children, not only effective ones.
    /// </summary>
    private void SetMyGrid()
    {
        if (FormulaQuery.MyFormula.Count == 0)
        {
            label_no_my_formula.gameObject.SetActive(true);
            scroll_view_my_formula.gameObject.SetActive(false);
        }
        else
        {
            label_no_my_formula.gameObject.SetActive(false);
            scroll_view_my_formula.gameObject.SetActive(true);

            rygrid_my_formula.SetTemplate(FormulaQuery.MyFormula, "button_my_formula_cell", "button_my_formula_cell");
            rygrid_my_formula.OnItemClick = OnClickCustomFormula;
            var childCount = rygrid_my_formula.transform.childCount;
            for (var i = 0; i < childCount; i++)
            {
                var go = rygrid_my_formula.transform.GetChild(i);
                var cell = go.GetComponent<CustomFormula_MyFormulaCell>();
                if (cell == null)
                {
                    cell = go.gameObject.AddComponent<CustomFormula_MyFormulaCell>();
                    cell.Init(ViewRoot.name);
                }
            }
        }
    }

    /// <summary>
    /// Same pattern as SetMyGrid, but with the other list and CustomFormula_OtherFormulaCell. Both
    /// grids route clicks to OnClickCustomFormula.
    /// </summary>
    private void SetOtherGrid()
    {

        if (FormulaQuery.OtherFormula.Count == 0)
        {
            label_no_other_formula.gameObject.SetActive(true);
            scroll_view_other_formula.gameObject.SetActive(false);
        }
        else
        {
            label_no_other_formula.gameObject.SetActive(false);
            scroll_view_other_formula.gameObject.SetActive(true);
            rygrid_other_formula.SetTemplate(FormulaQuery.OtherFormula, "button_other_formula_cell", "button_other_formula_cell");
            rygrid_other_formula.OnItemClick = OnClickCustomFormula;

            var childCount = rygrid_other_formula.transform.childCount;
            for (var i = 0; i < childCount; i++)
            {
                var go = rygrid_other_formula.transform.GetChild(i);
                var cell = go.GetComponent<CustomFormula_OtherFormulaCell>();
                if (cell == null)
                {
                    cell = go.gameObject.AddComponent<CustomFormula_OtherFormulaCell>();
                    cell.Init(ViewRoot.name);
                }
            }
        }        
    }

    #region 按钮事件

    private void OnClickChangeMc()
    {
        // Opens the Mc list and passes OnChangeMcSuccess as the callback for a successful pick.
        var data = new ViewMcListInfo(OnChangeMcSuccess, null);
        RyUnityExtend.ExIssueEvent(this, EventCode.View_OpenMcList, data);
    }

    /// <summary>
    /// Queries the chosen Mc's formulas. On success it replaces FormulaQuery, stores the new free
    /// content, resets the sort buttons, redraws all tabs newest first and scrolls every tab back
    /// to its start. Any other error code reaches Default() with no handler attached here.
    /// </summary>
    private void OnChangeMcSuccess(string mcName)
    {
        ClearCenterIndex();
        RyAbsProtocol.Init(McLogicCode.CustomFormula_Query)
            .AppendData("McName", mcName).SendProtocol
            (((protocol) =>
            {
                protocol.ErrorCode.Swith(protocol)
                .Case(RyErrorCode.Common_Success.Value, s =>
                {
                    FormulaQuery = s.GetMessage<DtoCustomFormulaQuery>();
                    customFormulaData.SaveFreeCount(FormulaQuery.CustomFormulaFreeContent);

                    this.SetAllMonoDefault();

                    this.DrawFixedView();
                    McUsing.ResetPos(scroll_view_my_formula);
                    McUsing.ResetPos(scroll_view_system_formula);
                    McUsing.ResetPos(scroll_view_other_formula);
                })
                .Default();
            }));
    }

    private void OnCustomFormulaLocalDelete(RyEventData eventData)
    {
        // The event carries a boxed int id. Only MyFormula is searched, so an id that is not in it
        // changes nothing.
        var id = (int)eventData.Data;
        var index = FormulaQuery.MyFormula.FindIndex(f => f.FormulaRecord.Id == id);
        if (index != -1)
        {
            FormulaQuery.MyFormula.RemoveAt(index);
            // Rebuilds every tab and re-sorts all of them newest first.
            this.DrawFixedView();
        }
    }


    /// <summary>
    /// Stores the clicked formula as current before asking to enter it. SetIsCloseOpsat(false)
    /// keeps the loading cover open for the scene switch that follows.
    /// </summary>
    private void OnClickCustomFormula(GridItemBase itemBase)
    {
        var formula = itemBase.data as DtoCustomFormula;
        customFormulaManager.SaveCurrentFormula(formula);

        RyAbsProtocol.Init(McLogicCode.CustomFormula_RequestEnterCustomFormula)
            .SetIsCloseOpsat(false)
            .AppendData("Id", formula.FormulaRecord.Id)
            .SendProtocol(p =>
            {
                if (p.ErrorCode == RyErrorCode.Common_Success.Value)
                {
                    // Adds one to the view count locally, then rebuilds both the mine and other
                    // grids because the formula may be in either.
                    formula.ViewTimes++;
                    this.SetMyGrid();
                    this.SetOtherGrid();

                    //上面的协议不需要关闭Loading;走这个协议必入场景地图
                    AbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                    RyUnityExtend.ExIssueEvent(this, EventCode.View_CreateLoading);

                    // Enters the scene as a CustomFormulaWatcher load for the formula's McName.
                    // Nothing happens here when the error code is not success.
                    var loadInfo = new McLevelDataInfo(formula.FormulaRecord.FormulaRecord.McName,
                        PassLevelType.Classisc, 1, McLoadType.CustomFormulaWatcher);
                    RyUnityExtend.ExIssueEvent(this, EventCode.Scene_EnterSceneCustomFormula, loadInfo);

                }
            });

    }

    private void OnClickSystemFormula(GridItemBase itemBase)
    {
        var formula = itemBase.data as DtoSystemFormula;
        customFormulaManager.SaveCurrentFormula(formula);

        // If the cell's texture_formula_img child is active in the hierarchy, its texture is
        // stored in ExtraData under "SystemFromulaIMG" before the entry request is sent.
        var formulaImgSub = itemBase.transform.gameObject.transform.FindChild("texture_formula_img");
        if (formulaImgSub.gameObject.activeInHierarchy)
        {
            var texture = formulaImgSub.gameObject.GetComponent<UITexture>();
            AbsFrame.GetRyData<ExtraData>().SaveData("SystemFromulaIMG", texture.mainTexture, true);
        }

        RyAbsProtocol.Init(McLogicCode.CustomFormula_RequestEnterCustomFormula)
            .SetIsCloseOpsat(false)
            .AppendData("Id", formula.Id)
            .SendProtocol(p =>
            {
                if (p.ErrorCode == RyErrorCode.Common_Success.Value)
                {
                    // Only the system grid is rebuilt, since system formulas appear only there.
                    formula.ViewTimes++;
                    this.SetSystemGrid();

                    //上面的协议不需要关闭Loading;走这个协议必入场景地图
                    AbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                    RyUnityExtend.ExIssueEvent(this, EventCode.View_CreateLoading);

                    var loadInfo = new McLevelDataInfo(formula.McName,
                        PassLevelType.Classisc, 1, McLoadType.CustomFormulaWatcher);
                    RyUnityExtend.ExIssueEvent(this, EventCode.Scene_EnterSceneCustomFormula, loadInfo);
                }
            });
    }

    private void OnClickReturn()
    {
        // Closes the view first, then picks where to go. For Main and for any other value,
        // Scene_EnterMain is issued only while SceneMain's root is inactive.
        CloseAndReturn();
        switch (customFormulaManager.DepotComeFrom)
        {
            case ComeFrom.Main:
                if (!SceneMain.Instance.Root.activeInHierarchy) RyUnityExtend.ExIssueEvent(this, EventCode.Scene_EnterMain);
                break;
            case ComeFrom.SceneSelecetMc:
                ReturnToSceneLevelSelect();
                break;
            default:
                if (!SceneMain.Instance.Root.activeInHierarchy) RyUnityExtend.ExIssueEvent(this, EventCode.Scene_EnterMain);
                break;
        }
    }

    private void ReturnToSceneLevelSelect()
    {
        // Reads the McLevelDataInfo stored in ExtraData under the SceneMcSelect enum name and
        // passes it to Scene_EnterSelectLevel.
        var comeFrom = McFormulaTranscribeManager.ComeFrom.SceneMcSelect.ToString();
        var loadDataInfo = AbsFrame.GetRyData<ExtraData>().GetData<McLevelDataInfo>(comeFrom);

        RyUnityExtend.ExIssueEvent(this, EventCode.Scene_EnterSelectLevel, loadDataInfo);
    }

    private void OnClickFormulaTranscribe()
    {
        // Stores the query, its McName and the origin under three keys with the flag false before
        // the transcribe manager is asked to enter.
        AbsFrame.GetRyData<ExtraData>().SaveData(McFormulaTranscribeManager.ComeFrom.CustomFormulaDepot.ToString(), FormulaQuery, false);
        AbsFrame.GetRyData<ExtraData>().SaveData("FormulaTranscribeMcName", FormulaQuery.McName, false);
        AbsFrame.GetRyData<ExtraData>().SaveData("FormulaTranscribeComeFrom", McFormulaTranscribeManager.ComeFrom.CustomFormulaDepot, false);

        McFormulaTranscribeManager.Instance.RequestEnterFormulaTranscribe();
    }

    #endregion

    private void OnCustomFormulaLocalDataChange(RyEventData eventData)
    {
        // The event data is either a DtoSystemFormula or a DtoCustomFormula. A custom formula goes
        // to MyFormula when its NickName equals the user's NickName, and to OtherFormula
        // otherwise. The entry with the same id is replaced in place.
        var systemFormulaData = eventData.Data as DtoSystemFormula;
        if (systemFormulaData == null)
        {
            var formulaData = eventData.Data as DtoCustomFormula;
            if (formulaData.NickName.Equals(UserData.DtoUserExtend.NickName))
            {
                var index = FormulaQuery.MyFormula.FindIndex(formula => formula.FormulaRecord.Id == formulaData.FormulaRecord.Id);
                FormulaQuery.MyFormula[index] = formulaData;
            }
            else
            {
                var index = FormulaQuery.OtherFormula.FindIndex(formula => formula.FormulaRecord.Id == formulaData.FormulaRecord.Id);
                FormulaQuery.OtherFormula[index] = formulaData;
            }
        }
        else
        {
            var index = FormulaQuery.SystemFormula.FindIndex(formula => formula.Id == systemFormulaData.Id);
            FormulaQuery.SystemFormula[index] = systemFormulaData;
        }

        // The grids are not rebuilt here. The replaced entries appear on the next redraw, and the
        // updated query is saved again under the CustomFormulaDepot key with the flag true.
        AbsFrame.GetRyData<ExtraData>().SaveData(McFormulaTranscribeManager.ComeFrom.CustomFormulaDepot.ToString(), FormulaQuery, true);
    }

    public void ReflashView(RyEventData eventData)
    {
        // Replaces the whole query, then re-sorts every tab by its current sort button and
        // rebuilds all three grids.
        FormulaQuery = eventData.Data as DtoCustomFormulaQuery;

        RyDebuger.LogError("重绘公式库");

        CleverRedraw(true, true);
    }

    public void AdminMode()
    {
        // Groups system formulas by McName and sends one image request per Mc. For example, five
        // formulas spread over two Mcs give two requests.
        var groupList = FormulaQuery.SystemFormula.GroupBy(sys => sys.McName, sys => sys)
            .ToDictionary(g => g.Key, g => g.ToList());

        foreach (var v in groupList)
        {
            var requestInfo = new Request_SystemFormulaImgInfo(v.Key,
                v.Value.Select(fo => fo.Id).ToList());
            AbsFrame.GetRyManager<FormulaImgManager>().RequestSystemFormula(requestInfo);
        }

        // Calls OnAdmin on every cell in the system and other grids; the mine grid is left as it
        // is.
        var childCount = rygrid_system_formula.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            var go = rygrid_system_formula.GetChild(i);
            var cell_system = go.gameObject.GetComponent<CustomFormula_SystemFormulaCell>();
            cell_system.OnAdmin();
        }

        var childCount_other = rygrid_other_formula.transform.childCount;
        for (int i = 0; i < childCount_other; i++)
        {
            var go = rygrid_other_formula.GetChild(i);
            var cell_other = go.gameObject.GetComponent<CustomFormula_OtherFormulaCell>();
            cell_other.OnAdmin();
        }

    }

    public void ChangeTab(Tab tab = Tab.System)
    {
        // Clears all three toggles first, so at most one is left on. A value outside Tab leaves
        // all three off.
        toggle_mine.value = false;
        toggle_other.value = false;
        toggle_system.value = false;
        switch (tab)
        {
            case Tab.System:
                toggle_system.value = true;
                break;
            case Tab.Mine:
                toggle_mine.value = true;
                break;
            case Tab.Other:
                toggle_other.value = true;
                break;
        }
    }

    private void OpenSelfLoading(RyEventData eventData)
    {
        // The coroutine does not start on the event itself. A handler is added that starts
        // TryCover through AbsFrame when the view next raises its Active life event.
        AddLifeEventHandle(RyViewLifeEventType.Active, (ir) =>
        {
            AbsFrame.StaticStartCoroutine(TryCover());
        });
    }

    /// <summary>
    /// Shows the loading widget, waits half a second of scaled time, hides the widget again and
    /// then runs onFinish if one was given. OpenSelfLoading passes none.
    /// </summary>
    IEnumerator TryCover(Action onFinish = null)
    {
        widget_loading.gameObject.SetActive(true);
        yield return new WaitForSeconds(0.5f);
        widget_loading.gameObject.SetActive(false);

        if (onFinish != null)
        {
            onFinish();
        }
    }
}
