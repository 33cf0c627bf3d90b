/*
 * A list cell that shows one material option for recoloring. Draw shows the material's own
 * texture, or, for materials named with "skin_", a preview loaded from Resources. Chosen and
 * NotChosen toggle a highlight sprite, and ChangeColor swaps the background texture directly.
 * ChangeColorCellInfo pairs the material with an index.
 */
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using UnityEngine;
using Implement;
using Implement.Mc.AbsBaseClass;

	public class FormulaChangeColorCell:RyCell
	{
		private UISprite sprite_color_chosen;
		private UITexture texture_color_background;
		private ChangeColorCellInfo info;

		protected override void GetElement()
		{
			sprite_color_chosen = transform.FindChild("sprite_color_chosen").GetComponent<UISprite>();
			texture_color_background = transform.FindChild("texture_color_background").GetComponent<UITexture>();
		}

		protected override void InitData()
		{
			info = ItemBase.data as ChangeColorCellInfo;
		}

		protected override void Draw()
		{
			// Draw always hides the highlight, so a selected cell must call Chosen again after
			// each redraw.
			sprite_color_chosen.gameObject.SetActive(false);
            if (!info.material.name.Contains("skin_"))
				texture_color_background.mainTexture = info.material.mainTexture;
			else
			{
				string mcname = RyAbsFrame.GetRyManager<McRotateManager>().McRoot.name;
				int mcid = RyAbsFrame.GetRyData<McDetailData>().GetMcID(mcname);

				// Replace strips every "skin_" occurrence, and Convert.ToInt32 throws
				// FormatException if the rest is not an integer.
				int ID = System.Convert.ToInt32(info.material.name.Replace("skin_",string.Empty));

                // With mcid 3, (3-1)*100 is 200, so "skin_200" loads the level target texture at
                // max level index minus 1. "skin_205" loads texture/skin/showTexture/<mcname>/205.
                string path = (mcid - 1) * 100 == ID ? ("texture/level_target/" + mcname + "/" + (RyAbsFrame.GetRyData<StaticClassicLevelData>().GetMaxLevelIndex(mcname) - 1)) : ("texture/skin/showTexture/" + mcname + "/" + ID);

				Texture2D tex = Resources.Load<Texture2D>(path);
				texture_color_background.mainTexture = tex;
			}
		}
		public void Chosen()
		{
			sprite_color_chosen.gameObject.SetActive(true);
		}
		public void NotChosen()
		{
			sprite_color_chosen.gameObject.SetActive(false);
		}

		public void ChangeColor(Texture texture)
		{
			texture_color_background.mainTexture = texture;
		}
}
	
	public class ChangeColorCellInfo
	{
		public int Index;
		public Material material;
		public ChangeColorCellInfo(){}
		public ChangeColorCellInfo(Material ma,int index)
		{
			Index = index;
			material = ma;
		}
	}
