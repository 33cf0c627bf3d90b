/*
 * Renders one inventory slot from a DtoItem. Draw resolves the item's table row through
 * McUsing.GetItemTable and hands both the sprite and the texture widget to McUsing.TryGetImg for
 * the picture. It writes the localized name and then toggles two overlays, a stack count and an
 * expired tag.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.View;

namespace Implement
{
    public sealed class ItemCell : RyCell
    {
        // 激活物品标签 激活物品的张数
        private UILabel label_count;

        // 失效标签
        private UILabel label_time_limit;

        // 道具名称
        private UILabel label_item_name;

        // 临时背景
        private UISprite sprite_empty_background;

        // 道具的图片
        private UISprite sprite_item;

        private UITexture texture_item;

        // 每个物品
        private DtoItem item;

        protected override void GetElement()
        {
            label_count = transform.FindChild("label_count").GetComponent<UILabel>();
            label_time_limit = transform.FindChild("label_time_limit").GetComponent<UILabel>();
            label_item_name = transform.FindChild("label_item_name").GetComponent<UILabel>();
            sprite_empty_background = transform.FindChild("sprite_empty_background").GetComponent<UISprite>();
            sprite_item = transform.FindChild("sprite_item").GetComponent<UISprite>();
            texture_item = transform.FindChild("texture_item").GetComponent<UITexture>();
        }

        protected override void InitData()
        {
            item = ItemBase.data as DtoItem;
        }

        protected override void Draw()
        {
            var itemTable = McUsing.GetItemTable(item);
            McUsing.TryGetImg(itemTable, sprite_item, texture_item);
            label_item_name.text = McUsing.TryGetIl8nContentFromJson(itemTable.Name);
            // The expired tag is hidden first so that only the OverTime check below can show it.
            label_time_limit.gameObject.SetActive(false);
            // Only stacks above one show a number, e.g. Count 3 shows "3"; a count of 1, 0 or less
            // hides the label.
            if (item.Count > 1)
            {
                label_count.gameObject.SetActive(true);
                label_count.text = item.Count.ToString();
            }
            else
            {
                label_count.gameObject.SetActive(false);
            }

            // Status is an int on the DTO, so the enum is cast to compare.
            if (item.Status == (int) ItemStatus.OverTime)
            {
                label_time_limit.gameObject.SetActive(true);
                label_time_limit.text = McUsing.GetIl8N("超时");
            }
        }
    }
}
