/*
 * Draws one action button in an item dialog: ItemBase.data is taken as an itemDialogInfoSingle and
 * its ButtonName is used as the localization key for the label.
 */
using Velmelor.View;

namespace Implement
{
    public sealed class ItemDialogActionCell : RyCell
    {
        // 动作名称
        private UILabel label;

        // 每个单项信息
        private itemDialogInfoSingle info;

        protected override void GetElement()
        {
            label = transform.FindChild("label").GetComponent<UILabel>();
        }

        protected override void InitData()
        {
            info = ItemBase.data as itemDialogInfoSingle;
        }

        protected override void Draw()
        {
            label.text = McUsing.GetIl8N(info.ButtonName);
        }
    }
}
