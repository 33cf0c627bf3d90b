/*
 * Shows one numbered entry of an introduction list. GetElement caches the description label and
 * texture, InitData casts the bound item data to McStructureIntroduce, and Draw fills both widgets
 * from it.
 */
using Velmelor.Frame;
using Velmelor.View;
using UnityEngine;

namespace Implement
{
	public sealed class McClassicIntroduceCell : RyCell
	{
		#region About Component

		private UILabel label_desc;
		private UITexture texture;

		protected override void GetElement ()
		{
			label_desc = transform.FindChild ("label_desc").GetComponent<UILabel> ();
			texture = transform.FindChild ("texture").GetComponent<UITexture> ();
		}

		#endregion

		#region About Data

		private McStructureIntroduce introduce;

		protected override void InitData ()
		{
			introduce = ItemBase.data as McStructureIntroduce;
		}

		#endregion

		#region About Draw

		protected override void Draw ()
		{
			var current = GetRyModule<Velmelor.Il8n.RyAbsIl8NModule>().CurrentVersion;
			// The number is DataIndex plus one, so index 0 reads "1.". A CurrentVersion of 0 picks
			// the Chn text; any other value picks Eng.
			label_desc.text = (ItemBase.DataIndex + 1) + "." + ((int)current == 0 ? introduce.Chn : introduce.Eng);
			// The texture is loaded from Resources by TexturePath on every Draw.
			texture.mainTexture = Resources.Load<Texture2D> (introduce.TexturePath);
		}

		#endregion
	}
}
