/*
 * Defines the payload for one mail gift and the cell that draws it. MailGiftData carries a gift
 * type, an amount, an optional extra string and an item ID. MailGiftCell hides its art, shows the
 * amount unless it is exactly one, and then shows one widget chosen by the type. It reads
 * extraDesc as a coin sprite name or a model key, and itemID as a key into the static item table.
 */
using Velmelor.Frame;
using Velmelor.View;

/// <summary>
/// 邮件礼物
/// </summary>
public class MailGiftData
{
    public MailGiftData(MailGiftType t, int n, string s = null)
    {
        type = t;
        num = n;
        extraDesc = s;
    }

    /// <summary>
    /// Built from an item award: type is Item and extraDesc stays null.
    /// </summary>
    public MailGiftData(Com.Dorvilio.Model.McProtobufMessage.DtoItemAward dto)
    {
        type = MailGiftType.Item;
        itemID = dto.ItemID;
        num = dto.Count;
    }

    public MailGiftData()
    {
    }

    public MailGiftType type;
    public int num;
    public string extraDesc;
    public int itemID;
}

namespace Implement
{
    public sealed class MailGiftCell : RyCell
    {
        private UILabel label_num;
        private UILabel label_name;
        private UISprite sprite_coin;
        private UISprite sprite_item;
        private UISprite sprite_exp;
        private UITexture texture_mc;
        private MailGiftData mailGiftData;
        private bool isInit;

        protected override void GetElement()
        {
            // isInit makes the child lookups run once per instance, so later calls reuse the
            // cached widgets.
            if (!isInit)
            {
                label_num = transform.FindChild("label_num").GetComponent<UILabel>();
                label_name = transform.FindChild("label_name").GetComponent<UILabel>();
                sprite_coin = transform.FindChild("sprite_coin").GetComponent<UISprite>();
                sprite_item = transform.FindChild("sprite_item").GetComponent<UISprite>();
                sprite_exp = transform.FindChild("sprite_exp").GetComponent<UISprite>();
                texture_mc = transform.FindChild("texture_mc").GetComponent<UITexture>();
                isInit = true;
            }
        }


        protected override void InitData()
        {
            mailGiftData = ItemBase.data as MailGiftData;
        }

        protected override void Draw()
        {
            // UnActiveAll leaves label_num alone; the amount label is handled just below.
            UnActiveAll();
            // The amount shows as "x " plus the number, e.g. num 3 gives "x 3" and num 0 gives "x
            // 0"; only exactly one hides the label.
            if (mailGiftData.num != 1)
            {
                label_num.text = "x " + mailGiftData.num;
            }
            else
            {
                label_num.gameObject.SetActive(false);
            }
            // Types without a case here leave only the amount visible.
            switch (mailGiftData.type)
            {
                case MailGiftType.Coin:
                    sprite_coin.gameObject.SetActive(true);
                    sprite_coin.spriteName = mailGiftData.extraDesc;
                    break;
                case MailGiftType.Exp:
                    sprite_exp.gameObject.SetActive(true);
                    break;
                case MailGiftType.Item:
                    label_name.gameObject.SetActive(true);
                    // Indexes ItemDic directly, so itemID must be a key of the static item table.
                    var ltb = RyAbsFrame.GetRyData<StaticItemData>().ItemDic[mailGiftData.itemID];
                    label_name.text = McUsing.TryGetIl8nContentFromJson(ltb.Name);
                    McUsing.TryGetImg(ltb, sprite_item, texture_mc);
                    break;
                case MailGiftType.Mc:
                    texture_mc.gameObject.SetActive(true);
                    // extraDesc is the key McDetailData uses to return the texture.
                    texture_mc.mainTexture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(mailGiftData.extraDesc);
                    break;
            }
        }

        private void UnActiveAll()
        {
            label_name.gameObject.SetActive(false);
            sprite_exp.gameObject.SetActive(false);
            sprite_coin.gameObject.SetActive(false);
            sprite_item.gameObject.SetActive(false);
            texture_mc.gameObject.SetActive(false);
        }
    }
}
