/*
 * Lists formula transcription count prices held in McCustomFormulaData in a grid, and reports the
 * tapped row to a callback supplied by the opener. InitData reads the callback from the event
 * payload and the price list from shared data. DrawFixedView fills the grid or, when the list is
 * null or empty, hides the scroll view and shows a no-data label instead. Grid children get a
 * CustomFormulaTrianscribePriceCell attached and initialised, and clicks go through
 * OnClickPriceItem to the callback.
 */
using Implement;
using Velmelor.Extend;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using System;
using System.Collections.Generic;
using UnityEngine;



/// <summary>
/// 集锦转录购买列表
/// </summary>
public class ViewCustomFormulaTrianscribePriceList : RyViewBase
{
    /// <summary>
    /// Per-thread lazily created instance.
    /// </summary>
    [ThreadStatic]
    private static ViewCustomFormulaTrianscribePriceList _instance;
    public static ViewCustomFormulaTrianscribePriceList Instance
    {
        get { return _instance ?? (_instance = new ViewCustomFormulaTrianscribePriceList()); }
    }

    UILabel label_no_data;

    UIScrollView scroll_view_price_list;

    Rygrid rygrid_mc_list;

    List<LD_CustomFormulaTranscribeCountPriceTable> PriceList;
    Action<LD_CustomFormulaTranscribeCountPriceTable> OnClickItemCallBack;
    public ViewCustomFormulaTrianscribePriceList()
        : base("view_custom_formula_trianscribe_price_list", false, RyViewType.Normal, Implement.View.ImplViewId.ViewCustomFormulaTrianscribePriceList, ViewHasFixedType.Have, false, true, false, null)
    {

    }
    protected override void InitData()
    {
        var eventData = Data as Rycommon.Event.RyEventData;
        // If the payload is not an Action of this exact type, the cast yields null and clicks do
        // nothing.
        OnClickItemCallBack = eventData.Data as Action<LD_CustomFormulaTranscribeCountPriceTable>;
        PriceList = Velmelor.Frame.RyAbsFrame.GetRyData<McCustomFormulaData>().PriceList;
    }
    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        label_no_data = GetElement<UILabel>("label_no_data");
        scroll_view_price_list = GetElement<UIScrollView>("scroll_view_price_list");
        rygrid_mc_list = GetElement<Rygrid>("rygrid_mc_list");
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
        SetRyLabelForIl8n("label_title", "公式录制次数购买");
        SetGrid();
    }

    protected override void DrawDynamicView()
    {
    }

    private void SetGrid()
    {
        // Null and empty lists are treated alike: only the localised no-data label is visible.
        if (PriceList == null || PriceList.Count == 0)
        {
            scroll_view_price_list.gameObject.SetActive(false);
            label_no_data.gameObject.SetActive(true);
            label_no_data.text = McUsing.GetIl8N("没有数据");
        }
        else
        {
            scroll_view_price_list.gameObject.SetActive(true);
            label_no_data.gameObject.SetActive(false);
            rygrid_mc_list.SetTemplate(PriceList, "button_price_cell", "button_price_cell");
            rygrid_mc_list.OnItemClick = OnClickPriceItem;
            // The GetComponent check means a child that already has the cell script is neither
            // given a second one nor initialised again when the view is redrawn.
            var count = rygrid_mc_list.transform.childCount;
            for (int i = 0; i < count; i++)
            {
                Transform son = rygrid_mc_list.GetChild(i);
                var cs = son.gameObject.GetComponent<CustomFormulaTrianscribePriceCell>();
                if (cs == null)
                {
                    cs = son.gameObject.AddComponent<CustomFormulaTrianscribePriceCell>();
                    cs.Init(ViewRoot.name);
                }
            }
        }
    }

    void OnClickPriceItem(GridItemBase itemBase)
    {
        // Data of another type becomes null and is still passed to the callback.
        var data = itemBase.data as LD_CustomFormulaTranscribeCountPriceTable;
        if (OnClickItemCallBack != null)
        {
            OnClickItemCallBack(data);
        }
    }
}
