/*
 * Draws one reward icon with its amount inside a quest row. InitData takes the
 * ActivityQuestAwardSingleCellData from the item, and GetElement finds the label, sprite and
 * texture children. Draw then branches on the award type, so it needs both of those to have run
 * first. The "item" type reads the item's static table entry to get its picture and a count or
 * duration; every other type is drawn as a currency whose type string is also the sprite name.
 */
namespace Implement
{
    using static Com.Dorvilio.Model.McProtobufMessage;
    using Velmelor.Frame;
    using Velmelor.View;
    using System;
    using UnityEngine;

    public sealed class ActivityQuestAwardSingleCell : RyCell
    {
        private ActivityQuestAwardSingleCellData award;
        private UILabel label_award_num;
        private UISprite sprite_award;
        private UITexture texture_award;

        protected override void Draw()
        {
            // The match is exact and case-sensitive, so any other string, including "Item", takes
            // the currency path. A null AwardType throws here.
            if (this.award.AwardType.Equals("item"))
            {
                this.OnItem();
            }
            else
            {
                this.OnCurrency();
            }
        }

        protected override void GetElement()
        {
            this.label_award_num = base.transform.FindChild("label_award_num").GetComponent<UILabel>();
            this.sprite_award = base.transform.FindChild("sprite_award").GetComponent<UISprite>();
            this.texture_award = base.transform.FindChild("texture_award").GetComponent<UITexture>();
        }

        protected override void InitData()
        {
            this.award = base.ItemBase.data as ActivityQuestAwardSingleCellData;
        }

        private void OnCurrency()
        {
            // Currency uses only the atlas sprite, so the texture that an item draw may have shown
            // is hidden.
            this.texture_award.gameObject.SetActive(false);
            // The type string is used directly as the sprite name, so each currency type needs a
            // sprite of the same name in the atlas.
            this.sprite_award.spriteName = this.award.AwardType;
            this.label_award_num.text = "x " + this.award.AwardNum;
        }

        private void OnItem()
        {
            // The indexer throws if the item ID is not in the static table, and ItemAward must be
            // non-null whenever the type is "item".
            LD_StaticItemTable table = RyAbsFrame.GetRyData<StaticItemData>().ItemDic[this.award.ItemAward.ItemID];
            McUsing.TryGetImg(table, this.sprite_award, this.texture_award);
            // Experience cards show a duration in days instead of a count.
            if (table.ItemType.Contains("ExperienceCard"))
            {
                if (table.ItemType.Contains("McSkin"))
                {
                    // For skin cards, ItemExtra is comma-separated and its first field is parsed
                    // as a TimeSpan. For example, "3.12:00:00,..." gives Days 3, and the 12 hours
                    // are dropped.
                    this.label_award_num.text = McUsing.GetIl8N("+ {0}天", new string[] { TimeSpan.Parse(table.ItemExtra.Split(new char[] { ',' })[0]).Days.ToString() });
                }
                else
                {
                    this.label_award_num.text = McUsing.GetIl8N("+ {0}天", new string[] { TimeSpan.Parse(table.ItemExtra).Days.ToString() });
                }
            }
            else
            {
                this.label_award_num.text = "x " + this.award.ItemAward.Count;
            }
        }
    }
}
