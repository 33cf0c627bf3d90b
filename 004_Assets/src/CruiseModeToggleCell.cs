/*
 * Draws one skin entry in a skin list. GetElement looks up the child widgets by path, InitData
 * takes the bound item as an InvisibleItem_Skin and parses its ItemExtra as the skin id, and Draw
 * uses both to load the preview texture, show the owned marker, tint the current skin and fill the
 * price area. Draw therefore depends on InitData having run first. JudgeIsCurrentSkin is virtual,
 * so a subclass can change what counts as the current skin without touching the drawing.
 */
using UnityEngine;
using System;
using Velmelor.UIExtendFrame.Ngui;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Rycommon;
using Velmelor.Frame;
using Velmelor.View;
using System.Linq;
using Implement;

public class McSkinCell : RyCell
{
	private UITexture texture_skin;
	private UISprite sprite_unlock;
	private UISprite sprite_currency;
	private UISprite sprite_is_skin_free;
    private UILabel label_skin_name;
    private UILabel label_price;
    private UILabel label_skin_free;

    private InvisibleItem_Skin skin;
    private UISprite sprite_background;

	private int mcSKinID;

	protected override void GetElement()
	{
// WELRORIA AutoBuild{

		texture_skin = transform.FindChild("texture_skin").gameObject.GetComponent<UITexture>();
		sprite_unlock = transform.FindChild("sprite_unlock").gameObject.GetComponent<UISprite>();
		sprite_currency = transform.FindChild("sprite_currency").gameObject.GetComponent<UISprite>();
		sprite_is_skin_free = transform.FindChild("sprite_is_skin_free").gameObject.GetComponent<UISprite>();
        sprite_background = transform.FindChild("sprite_background").gameObject.GetComponent<UISprite>();
        label_price = transform.FindChild("label_price").gameObject.GetComponent<UILabel>();
        label_skin_name = transform.FindChild("label_skin_name").gameObject.GetComponent<UILabel>();

        label_skin_free = transform.FindChild("sprite_is_skin_free/label_skin_free").GetComponent<UILabel>();


// WELRORIA AutoBuild}
	}

	protected override void InitData()
	{
		this.skin = ItemBase.data as InvisibleItem_Skin;
        
		// The bound data must be an InvisibleItem_Skin whose ItemExtra holds an integer; otherwise
		// the cast yields null or Convert throws.
		mcSKinID = Convert.ToInt32(skin.ItemTable.ItemExtra);
	}

	protected override void Draw()
	{
		GetTexture();

		sprite_unlock.gameObject.SetActive(skin.isOwn);

		if (JudgeIsCurrentSkin(skin))
		{
			this.SetCurrent();
		}
		else
		{
		    // The background is set back to white so that only the current skin keeps the green
		    // tint when the cell is drawn again.
		    sprite_background.color = Color.white;
		}

        label_skin_name.gameObject.SetActive(false);

        label_skin_free.text = McUsing.GetIl8N("免费");

        DrawSkinPrice();
	}

    protected virtual bool JudgeIsCurrentSkin(InvisibleItem_Skin sk)
    {
        return RyAbsFrame.GetRyData<SkinData>().isCurrentSkin(sk);
    }

	private void DrawSkinPrice()
	{
        sprite_is_skin_free.gameObject.SetActive(false);

        // Original and free skins show no price at all; only a free skin that is not the original
        // also gets the free badge.
        if (McUsing.isSkinOriginal(skin) || McUsing.isSkinFree(skin))
        {
            sprite_currency.gameObject.SetActive(false);
            label_price.gameObject.SetActive(false);
            if (!McUsing.isSkinOriginal(skin) && McUsing.isSkinFree(skin))
            {
                sprite_is_skin_free.gameObject.SetActive(true);
            }

			return;
		}

		DtoItemPrice dtoItemPrice = RyAbsFrame.GetRyData<StaticItemData>().TryGetPrice(skin.ItemTable.ID);

        if (dtoItemPrice == null)
        {
            sprite_currency.gameObject.SetActive(false);
            label_price.gameObject.SetActive(false);

            label_skin_free.gameObject.SetActive(true);
        }
		else
		{
            // A zero gold price means the item is priced in intellect, e.g. Price_Gold 0 and
            // Price_Intellect 30 give the intellect icon and "X 30".
            sprite_currency.spriteName = (dtoItemPrice.Price_Gold == 0) ? "intellect" : "gold";
            label_price.text = "X " + (dtoItemPrice.Price_Gold == 0 ? dtoItemPrice.Price_Intellect : dtoItemPrice.Price_Gold);
		}
	}

    private void GetTexture()
    {
		string mcName = RyAbsFrame.GetRyData<McDetailData>().GetMcName(skin.McID);

		string path = string.Format("texture/skin/showTexture/{0}/{1}", mcName, mcSKinID);
		if (McUsing.isSkinOriginal(skin))
		{
			// An original skin shows the level-target texture with the highest LevelTargetNum
			// among classic levels for this model; Max throws if no level matches mcName.
			int targetNum = RyAbsFrame.GetRyData<StaticClassicLevelData>().allClassicLevelData.FindAll(classicLevelTable => classicLevelTable.AssetName.Equals(mcName)).Select(table => table.LevelTargetNum).Max();
			path = string.Format("texture/level_target/{0}/{1}", mcName, targetNum);
		}
        // Resources.Load returns null for a missing path, which leaves the cell with no texture.
        Texture2D texture = Resources.Load<Texture2D>(path);
        texture_skin.mainTexture = texture;
    }

	public void SetCurrent()
	{
		// RGB 79, 195, 63 scaled to the 0–1 range Unity expects, with alpha left at 1.
		Color color = new Color(79 / (float)255, 195 / (float)255, 63 / (float)255);
		sprite_background.color = color;
	}
}
