/*
 * Shows one price tier for transcribing a custom formula. InitData binds the
 * LD_CustomFormulaTranscribeCountPriceTable row, and Draw writes the count label, then picks a
 * one-currency or two-currency layout.
 */
using Velmelor.View;
using Velmelor;

namespace Implement
{
    public sealed class CustomFormulaTrianscribePriceCell : RyCell
    {
        private UILabel label_count;
        private UILabel label_left_count;
        private UILabel label_right_count;
        private UISprite sprite_left;
        private UISprite sprite_right;
        /// <summary>
        /// Set after the first lookup so later GetElement calls reuse the cached widgets.
        /// </summary>
        private bool isInit;
        private LD_CustomFormulaTranscribeCountPriceTable priceTable;
        protected override void GetElement()
        {
            if (!isInit)
            {
                label_count = transform.FindChild("label_count").GetComponent<UILabel>();
                label_left_count = transform.FindChild("sprite_left/label_left_count").GetComponent<UILabel>();
                label_right_count = transform.FindChild("sprite_right/label_right_count").GetComponent<UILabel>();
                sprite_left = transform.FindChild("sprite_left").GetComponent<UISprite>();
                sprite_right = transform.FindChild("sprite_right").GetComponent<UISprite>();
                isInit = true;
            }
        }

        protected override void InitData()
        {
            priceTable = ItemBase.data as LD_CustomFormulaTranscribeCountPriceTable;
        }

        protected override void Draw()
        {
            label_count.text =McUsing.GetIl8N("{0}次", priceTable.Count.ToString());
            DifferentiateSituation();
        }

        private void DifferentiateSituation()
        {
            // Taken when exactly one of Gold and Intellect is non-zero. The left slot shows that
            // currency and the right slot is hidden; for example, Gold 0 and Intellect 30 gives
            // the intellect icon with X30.
            if ((priceTable.Gold == 0 && priceTable.Intellect != 0) || (priceTable.Intellect == 0 && priceTable.Gold != 0))
            {
                if (!(priceTable.Gold == 0 && priceTable.Intellect == 0))
                {
                    sprite_left.spriteName = priceTable.Gold == 0 ? "intellect" : "gold";
                    sprite_right.gameObject.SetActive(false);
                    label_left_count.text = "X" + (priceTable.Gold == 0 ? priceTable.Intellect.ToString() : priceTable.Gold.ToString());
                    return;
                }
            }

            // Reached when both values are non-zero, giving intellect on the left and gold on the
            // right. When both are zero no widget is touched and the previous contents stay.
            if (!(priceTable.Gold == 0 && priceTable.Intellect == 0))
            {
                sprite_left.spriteName = "intellect";
                label_left_count.text = "X" + priceTable.Intellect;
                sprite_right.spriteName = "gold";
                label_right_count.text = "X" + priceTable.Gold;
            }
        }
    }
}
