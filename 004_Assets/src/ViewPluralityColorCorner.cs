/*
 * Shows a grid of the materials passed in through the view's event data, leaving out any whose
 * name contains "black", and lets the player replace one by clicking it. A click writes the
 * caller's current material into the shared list at that cell's original index. It then reports
 * the whole list through the caller's callback and repaints the clicked cell.
 */
using UnityEngine;
using Implement.View;
using Velmelor.View.Ngui;
using Velmelor.UIExtendFrame.Ngui;
using System.Collections.Generic;
using System.Linq;
using System;

public class ViewPluralityColorCorner : RyViewBase
{
	[ThreadStatic]
	static ViewPluralityColorCorner _instance;
	private Rygrid rygrid_plurality_color;
private UISprite sprite_plurality_background;



private ViewPluralityColorCorner()
		: base("view_plurality_color_corner", false, Velmelor.View.RyViewType.Normal, ImplViewId.ViewPluralityColorCorner, ViewHasFixedType.Have)
{}
	public static ViewPluralityColorCorner Instance { get { return _instance ?? (_instance = new ViewPluralityColorCorner()); } }

  /// <summary>
  /// Supplied by the opener through RyEventData in InitData; clicks change its MaterialList in
  /// place.
  /// </summary>
  PlurailtyColorCornerData plurailtyColorCornerData;

	/// <summary>
	/// 初始化一般数据
	/// </summary>
	protected override void InitData()
	{
		
	    var ryEventData = Data as Rycommon.Event.RyEventData;
	    plurailtyColorCornerData = ryEventData.Data as PlurailtyColorCornerData;

	}

	/// <summary>
	/// 初始化需要外部元素(其他View)的UICom
	/// </summary>
	protected override void InitExternalUiElement()
	{

	}

	/// <summary>
	/// 初始化自身UI部件
	/// </summary>
	protected override void InitFixdeElement()
	{
		rygrid_plurality_color = this.GetElement<Rygrid>("rygrid_plurality_color");
    sprite_plurality_background=this.GetElement<UISprite>("sprite_plurality_background");
	}

	/// <summary>
	/// 动态生成UI部件
	/// </summary>
	protected override void InitDynamicElement()
	{

	}

	/// <summary>
	/// 隶属于自身的基础性事件注册
	/// </summary>
	protected override void RegisterFixedEvent()
	{


	}

	/// <summary>
	/// 动态事件注册
	/// </summary>
	protected override void RegisterDynamicEvent()
	{


	}

	/// <summary>
	/// 外部事件注册
	/// </summary>
	protected override void RegisterExternalEvent()
	{


	}

	/// <summary>
	/// Draws the fixed view.
	/// </summary>
	protected override void DrawFixedView()
	{
   SetRyGrid();
   SetRyLabelForIl8n("label_plurality_title","当前颜色");
   // Height follows the full material count, including filtered-out entries: 4 materials with a
   // cellHeight of 50 give 4 × 50 + 35 = 235.
   sprite_plurality_background.height=(int)(plurailtyColorCornerData.MaterialList.Count*rygrid_plurality_color.cellHeight+35);
	}

	/// <summary>
	/// Draws the dynamic view.
	/// </summary>
	protected override void DrawDynamicView()
	{

	}



//-----------Custom Function------------------------------------------




void SetRyGrid()
    {
        List<ChangeColorCellInfo> ChangeColorCellInfoList=new List<ChangeColorCellInfo>();
            // Each info keeps its material's position in MaterialList, because the filter below
            // can make grid positions differ from list positions.
            for(int i=0,iMax=plurailtyColorCornerData.MaterialList.Count;i<iMax;i++)
            {   
                var info=new ChangeColorCellInfo(plurailtyColorCornerData.MaterialList[i],i);
                ChangeColorCellInfoList.Add(info);
            }

        // The filter is case-insensitive through ToLower, so a material named "Black_01" is also
        // left out of the grid.
        rygrid_plurality_color.SetTemplate(ChangeColorCellInfoList.FindAll(ma=>!ma.material.name.ToLower().Contains("black")),
            "button_plurality_color_cell", "button_plurality_color_cell");
       rygrid_plurality_color.OnItemClick = OnClickItem;

    for (int i = 0, iMax = rygrid_plurality_color.transform.childCount; i < iMax; i++)
        {
            var cellTran = rygrid_plurality_color.GetChild(i);
            var cell = cellTran.GetComponent<FormulaChangeColorCell>();
            if (cell == null)
            {
                cell = cellTran.gameObject.AddComponent<FormulaChangeColorCell>();
                cell.Init(ViewRoot.name);
            }
        }
    }

    /// <summary>
    /// Uses the info's Index to update the list but DataIndex to find the grid cell, since the two
    /// differ once materials are filtered out.
    /// </summary>
    void OnClickItem(GridItemBase itemBase)
    {
      var changeColorCellInfo=itemBase.data as ChangeColorCellInfo;
      plurailtyColorCornerData.MaterialList[changeColorCellInfo.Index]=plurailtyColorCornerData.CurrentMaterial;
        // OnChange receives a new array copied from the list, not the list itself.
        plurailtyColorCornerData.OnChange(plurailtyColorCornerData.MaterialList.ToArray());
      rygrid_plurality_color.GetChildList()[itemBase.DataIndex].GetComponent<FormulaChangeColorCell>().ChangeColor(plurailtyColorCornerData.CurrentMaterial.mainTexture);
    }

}


/// <summary>
/// Carries the materials, the material to apply on click and the callback to run after each change;
/// the list is held by reference, so the view's edits reach the caller's list.
/// </summary>
public class PlurailtyColorCornerData
{
   public List<Material> MaterialList;
   public Action<Material[]> OnChange; 
   public Material CurrentMaterial;
        public PlurailtyColorCornerData(Material currentMaterial,List<Material> maList, System.Action<Material[]> callback)
        {
            MaterialList = maList;
            OnChange = callback;
            CurrentMaterial = currentMaterial;
        }
}
