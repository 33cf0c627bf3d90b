/*
 * Shows one bag item: its image and localized name from the item's static table entry, a count
 * badge only for stacks larger than one, and a timed-out mark when Status is 3. GetElement looks
 * up the widgets, InitData takes the DtoItem, and Draw fills them from the static tables.
 */
using Rycommon;
using UnityEngine;
using Rycommon.BaseType.InheritEnum;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.View;
using Velmelor.Frame;
using Velmelor.Extend;
using Rycommon.Event;
using Rycommon.Debug;
using Velmelor.Il8n;
using Velmelor.Enum;


namespace Implement
{
    public sealed class ExperienceCardInBagCell : RyCell
    {

        UILabel label_bot;
        UILabel label_count;
        UILabel label_item_name;
        UILabel label_time_limit;

        UISprite sprite_item;
        UITexture texture_item;

        DtoItem item;

        protected override void GetElement()
        {
            label_bot = this.transform.FindChild("label_bot").GetComponent<UILabel>();
            label_count = this.transform.FindChild("label_count").GetComponent<UILabel>();
            label_item_name = this.transform.FindChild("label_item_name").GetComponent<UILabel>();
            label_time_limit = this.transform.FindChild("label_time_limit").GetComponent<UILabel>();

            sprite_item = this.transform.FindChild("sprite_item").GetComponent<UISprite>();
            texture_item = this.transform.FindChild("texture_item").GetComponent<UITexture>();
        }

        protected override void InitData()
        {
            item = this.ItemBase.data as DtoItem;
        }

        protected override void Draw()
        {
            LD_StaticItemTable ItemGet = McUsing.GetItemTable(item);

            // TryGetImg fills either the sprite or the texture from the table entry.
            McUsing.TryGetImg(ItemGet, sprite_item, texture_item);
            label_item_name.text = McUsing.TryGetIl8nContentFromJson(ItemGet.Name);
            // Hidden by default and shown only by the Status check below.
            label_time_limit.gameObject.SetActive(false);
            // A count of 3 shows "3", while a count of 1 or less hides the badge.
            if (item.Count > 1)
            {
                label_count.gameObject.SetActive(true);
                label_count.text = item.Count.ToString();
            }
            else
            {
                label_count.gameObject.SetActive(false);
            }
            if (item.Status == 3)
            {
                label_time_limit.gameObject.SetActive(true);
                label_time_limit.text = McUsing.GetIl8N("超时");
            }
            // The bottom label reads the name again from StaticItemData by ItemID, separately from
            // the table entry used above.
            label_bot.text = McUsing.TryGetIl8nContentFromJson(RyAbsFrame.GetRyData<StaticItemData>().ItemDic[item.ItemID].Name);

        }

    }
}
