/*
 * Renders one bag slot for an avatar head or a head ring, whose data is an InvisibleItem.
 * GetElement caches the child widgets by name, InitData takes the item from ItemBase.data, and
 * Draw uses both, so the two must have run before Draw. Draw picks which of the two sprites to
 * show from the item's type and writes the localized name. It then tints the visible art white
 * when the item is owned or gray when it is not.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Extend;
using Velmelor.View;
using UnityEngine;

namespace Implement
{
    public sealed class HeadAndRingInBagCell : RyCell
    {
        private UILabel label_head_name;

        private UILabel label_status;

        // 最下面的字
        private UILabel label_bot;

        private UISprite sprite_background;

        private UISprite sprite_head;

        private UISprite sprite_head_ring;

        private InvisibleItem item;

        protected override void GetElement()
        {
            label_head_name = transform.FindChild("label_head_name").GetComponent<UILabel>();
            label_status = transform.FindChild("label_status").GetComponent<UILabel>();
            label_bot = transform.FindChild("label_bot").GetComponent<UILabel>();
            sprite_background = transform.FindChild("sprite_background").GetComponent<UISprite>();
            sprite_head = transform.FindChild("sprite_head").GetComponent<UISprite>();
            sprite_head_ring = transform.FindChild("sprite_head_ring").GetComponent<UISprite>();
        }

        protected override void InitData()
        {
            // Stays null when ItemBase.data is not an InvisibleItem, and Draw reads item without a
            // check.
            item = ItemBase.data as InvisibleItem;
        }

        protected override void Draw()
        {
            label_bot.text = McUsing.TryGetIl8nContentFromJson(item.ItemTable.Name);
            // The type is stored as a string, so it is compared with the enum member's name; any
            // other value, not only a ring type, takes the ring branch.
            if (item.ItemTable.ItemType == ItemType.Head.ToString())
            {
                sprite_head.gameObject.SetActive(true);
                sprite_head_ring.gameObject.SetActive(false);
                sprite_head.spriteName = item.ItemTable.ItemExtra;
            }
            else
            {
                sprite_head.gameObject.SetActive(false);
                sprite_head_ring.gameObject.SetActive(true);
                sprite_head_ring.spriteName = item.ItemTable.ItemExtra;
            }
            label_status.gameObject.SetActive(false);
            label_head_name.text = McUsing.TryGetIl8nContentFromJson(item.ItemTable.Name);
            if (item.isOwn)
            {
                OnOwn();
            }
            else
            {
                OnNotOwn();
            }
        }

        private void OnOwn()
        {
            sprite_head.color = Color.white;
            sprite_head_ring.color = Color.white;
        }

        private void OnNotOwn()
        {
            sprite_head.color = Color.gray;
            sprite_head_ring.color = Color.gray;
        }
    }
}
