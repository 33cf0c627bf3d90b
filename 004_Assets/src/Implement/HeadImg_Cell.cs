/*
 * Shows one avatar choice: ItemBase.data is taken as a string and used directly as the sprite name
 * of the cell's only sprite, so any non-string data leaves it null.
 */
using Velmelor.View;

namespace Implement
{
    public sealed class HeadImgCell : RyCell
    {
        private UISprite sprite_head;

        private string headImg;

        protected override void InitData()
        {
            headImg = ItemBase.data as string;
        }

        protected override void GetElement()
        {
            sprite_head = transform.FindChild("sprite_head").GetComponent<UISprite>();
        }

        protected override void Draw()
        {
            sprite_head.spriteName = headImg;
        }
    }
}
