/*
 * Renders one bag slot for a head ring from an InvisibleItem. GetElement caches the child widgets,
 * and InitData takes the item from ItemBase.data. Draw sets the ring sprite from the item's
 * ItemExtra, writes the localized name, hides the status label, and tints the ring white when
 * owned or gray when not.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Frame;
using Velmelor.View;
using UnityEngine;

namespace Implement
{
    public sealed class HeadRingInBagCell: RyCell
    {
        private UILabel label_head_ring_name;

        private UILabel label_status;

        private UISprite sprite_background;

        private UISprite sprite_head_ring;

        private StaticItemData staticItemData = RyAbsFrame.GetRyData<StaticItemData>();

        private InvisibleItem item;

        protected override void GetElement()
        {
            label_head_ring_name = transform.FindChild("label_head_ring_name").GetComponent<UILabel>();
            label_status = transform.FindChild("label_status").GetComponent<UILabel>();
            sprite_background = transform.FindChild("sprite_background").GetComponent<UISprite>();
            sprite_head_ring = transform.FindChild("sprite_head_ring").GetComponent<UISprite>();
        }

        protected override void InitData()
        {
            item = ItemBase.data as InvisibleItem;
        }

        protected override void Draw()
        {
            // ItemExtra holds the sprite name here, the same field the combined head-and-ring cell
            // uses for either kind of art.
            sprite_head_ring.spriteName = item.ItemTable.ItemExtra;
            label_head_ring_name.text = McUsing.TryGetIl8nContentFromJson(item.ItemTable.Name);
            label_status.gameObject.SetActive(false);
            // Both branches set the color explicitly, so redrawing an owned item clears a gray
            // tint left by an earlier draw.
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
            sprite_head_ring.color = Color.white;
        }

        private void OnNotOwn()
        {
            sprite_head_ring.color = Color.gray;
        }
    }
}
