/*
 * Defines a summary entry for the gifts in a mail and the cell that draws it. MailTotalGiftData
 * names its kind with a string, where "Item" means a table item identified by ItemID. The cell
 * always shows the count. It either uses any other kind string as the sprite name or, for items,
 * looks the item up and draws its picture and name.
 */
using Velmelor.Frame;
using Velmelor.View;

public class MailTotalGiftData
{
    public string Type;
    public int Count;
    public int ItemID;

    public MailTotalGiftData(string type, int count)
    {
        Type = type;
        Count = count;
    }

    public MailTotalGiftData(Com.Dorvilio.Model.McProtobufMessage.DtoItemAward item)
    {
        Type = "Item";
        this.Count = item.Count;
        this.ItemID = item.ItemID;
    }
}

namespace Implement
{
    public sealed class MailTotalGiftcell : RyCell
    {
        private UILabel label_gift_count;
        private UILabel label_gift_name;
        private UISprite sprite_gift_type;
        private UITexture texture_gift;
        private MailTotalGiftData totalGiftData;

        /// <summary>
        /// Fetched once when the cell object is created, then used by OnItem.
        /// </summary>
        private StaticItemData itemData = RyAbsFrame.GetRyData<StaticItemData>();

        private bool isInit;

        protected override void GetElement()
        {
            if (isInit == false)
            {
                label_gift_name = transform.FindChild("label_gift_name").GetComponent<UILabel>();
                label_gift_count = transform.FindChild("label_gift_count").GetComponent<UILabel>();
                sprite_gift_type = transform.FindChild("sprite_gift_type").GetComponent<UISprite>();
                texture_gift = transform.FindChild("texture_gift").GetComponent<UITexture>();
                isInit = true;
            }
        }

        protected override void InitData()
        {
            totalGiftData = ItemBase.data as MailTotalGiftData;
        }

        protected override void Draw()
        {
            // The count is always shown, even for one, e.g. Count 1 gives "x 1".
            label_gift_count.text = "x " + totalGiftData.Count;
            // string.Equals is an ordinal, case-sensitive match, so only the exact text "Item"
            // takes the item branch.
            if (totalGiftData.Type.Equals("Item") == false)
            {
                //非道具
                label_gift_name.gameObject.SetActive(false);
                texture_gift.gameObject.SetActive(false);
                sprite_gift_type.spriteName = totalGiftData.Type;
            }
            else
            {
                OnItem();
            }
        }

        private void OnItem()
        {
            var ltb = itemData.ItemDic[totalGiftData.ItemID];
            McUsing.TryGetImg(ltb, sprite_gift_type, texture_gift);
            label_gift_name.text = McUsing.TryGetIl8nContentFromJson(ltb.Name);
        }
    }
}
