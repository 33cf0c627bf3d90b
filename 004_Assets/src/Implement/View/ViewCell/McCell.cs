/*
 * Draws one puzzle entry in a list whose entries alternate between left and right layouts.
 * GetElement caches the point, line, image and name widgets, and InitData casts the bound data to
 * McCellData. Draw then fills the widgets and mirrors their positions based on the item's index.
 * The image comes from McDetailData by McName, and the label shows McCHN passed through GetIl8N.
 * The point colour cycles with wrapIndex, independently of the left/right choice, which follows
 * DataIndex.
 */
using Velmelor.Frame;
using UnityEngine;
using Velmelor.Extend;
using Velmelor.View;
using Rycommon;
using Velmelor.UIExtendFrame.Ngui;
using System.Collections.Generic;

namespace Implement.View.ViewCell
{
	public sealed class McCell : RyCell
	{
		#region xCell

		private string McAssestName;

		private UISprite sprite_point; //大标签上的点（颜色随组数的变更而变更）
		private UISprite sprite_line; //谜题与大标签直接连接的线（方向会随左右变更而变更）
		private UITexture texture_mc; //谜题的图片
		private UILabel label_mc_name; //谜题的名称


		protected override void GetElement ()
		{
			sprite_line = transform.FindChild ("sprite_line").GetComponent<UISprite> ();
			sprite_point = transform.FindChild ("sprite_point").GetComponent<UISprite> ();
			texture_mc = transform.FindChild ("texture_mc").GetComponent<UITexture> ();
			label_mc_name = transform.FindChild ("label_mc_name").GetComponent<UILabel> ();
		}

		#endregion

		#region Data

		private McCellData mcdata;

		protected override void InitData ()
		{
			// If the bound data is not a McCellData, the as cast leaves mcdata null.
			mcdata = ItemBase.data as McCellData;
		}

		//大标签的颜色变化（大标签每4个一个组，从绿色，紫色，红色，黄色循环改变）
		private readonly Dictionary<int, string> CorlorPoint = new Dictionary<int, string> {
			{0,"point_green"},
			{1,"point_purple"},
			{2,"point_red"},
			{3,"point_yellow"}
		};

		#endregion

		#region 

		protected override void Draw ()
		{
			label_mc_name.text = mcdata.McCHN.GetIl8N ();
			texture_mc.mainTexture = GetRyData<McDetailData> ().GetMcTexture (mcdata.McName);
			// wrapIndex modulo 4 picks one of the four point sprites, so wrapIndex 5 gives 1 and
			// point_purple.
			sprite_point.spriteName = CorlorPoint [ItemBase.wrapIndex % 4];

			//根据是第几个Cell显示不同的方向
			if (ItemBase.DataIndex % 2 == 1) {
				// Odd DataIndex values (1, 3, ...) use the left-pointing line and put the line,
				// name and point on the negative x side. The image moves to the positive x side.
				sprite_line.spriteName = "line_left";

				sprite_line.transform.localPosition = new Vector3 (-103, 40, 0);
				texture_mc.transform.localPosition = new Vector3 (37, 11, 0);
				label_mc_name.transform.localPosition = new Vector3 (-135, 80, 0);
				sprite_point.transform.localPosition = new Vector3 (-4, 23, 0);
			} else {
				// Even indices, including 0, use the right-pointing layout, which is the left one
				// with the x offsets roughly mirrored, e.g. the line at 103 instead of -103 and
				// the image at -44 instead of 37.
				sprite_line.spriteName = "line_right";

				sprite_line.transform.localPosition = new Vector3 (103, 40, 0);
				texture_mc.transform.localPosition = new Vector3 (-44, 11, 0);
				label_mc_name.transform.localPosition = new Vector3 (135, 80, 0);
				sprite_point.transform.localPosition = new Vector3 (4, 23, 0);
			}
		}

		#endregion
	}
}
