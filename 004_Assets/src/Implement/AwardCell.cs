/*
 * Draws a single award from AwardInfo, taking the first matching kind in this order: a sprite name
 * shown with a coin count, then an item reward, then a named texture from McDetailData, then
 * experience. Each Draw first hides the icons and the name label, so nothing from an earlier award
 * stays on screen. The active state of label_num is set only in the sprite and McName branches;
 * the item and experience branches keep whatever state it already had.
 */
namespace Implement
{
    using Velmelor.Frame;
    using Velmelor.View;
    using Rycommon;
    using System;
    using UnityEngine;

    public sealed class AwardCell : RyCell
    {
        private AwardInfo awardInfo;
        private bool isInit;
        private UILabel label_name;
        private UILabel label_num;
        private UISprite sprite_exp;
        private UISprite sprite_logo;
        private UITexture texture_logo;

        protected override void Draw()
        {
            this.SetAllFalse();
            this.label_name.gameObject.SetActive(false);
            // A non-empty SpriteName wins, even when an item, name or experience award is also
            // set.
            if (!RyCommonExtend.IsNullOrEmpty(this.awardInfo.SpriteName))
            {
                this.sprite_logo.gameObject.SetActive(true);
                this.label_num.gameObject.SetActive(true);
                this.sprite_logo.spriteName = this.awardInfo.SpriteName;
                this.label_num.text = "x " + this.awardInfo.CoinNum;
            }
            else if (this.awardInfo.ItemAward != null)
            {
                // The indexer throws if the item ID is missing from the static table.
                LD_StaticItemTable table = RyAbsFrame.GetRyData<StaticItemData>().ItemDic[this.awardInfo.ItemAward.ItemID];
                McUsing.TryGetImg(table, this.sprite_logo, this.texture_logo);
                this.label_name.gameObject.SetActive(true);
                this.label_name.text = McUsing.TryGetIl8nContentFromJson(table.Name);
                // Experience cards move the localised item name into the count label and hide the
                // separate name label.
                if (table.ItemType.Contains("ExperienceCard"))
                {
                    this.label_name.gameObject.SetActive(false);
                    this.label_num.text = this.label_name.text;
                }
                else
                {
                    this.label_num.text = "x " + this.awardInfo.ItemAward.Count;
                }
            }
            else if (!RyCommonExtend.IsNullOrEmpty(this.awardInfo.McName))
            {
                this.texture_logo.gameObject.SetActive(true);
                this.texture_logo.mainTexture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(this.awardInfo.McName, -1, null);
                this.label_num.gameObject.SetActive(false);
            }
            else if (this.awardInfo.ExpAward != 0)
            {
                // If ExpAward is 0 and every earlier field is empty, no icon is shown, and
                // label_num keeps its earlier text and state.
                this.sprite_exp.gameObject.SetActive(true);
                this.label_num.text = "x " + this.awardInfo.ExpAward;
            }
        }

        protected override void GetElement()
        {
            if (!this.isInit)
            {
                this.label_num = base.transform.FindChild("label_num").GetComponent<UILabel>();
                this.label_name = base.transform.FindChild("label_name").GetComponent<UILabel>();
                this.sprite_logo = base.transform.FindChild("sprite_logo").GetComponent<UISprite>();
                this.sprite_exp = base.transform.FindChild("sprite_exp").GetComponent<UISprite>();
                this.texture_logo = base.transform.FindChild("texture_logo").GetComponent<UITexture>();
                this.isInit = true;
            }
        }

        protected override void InitData()
        {
            this.awardInfo = base.ItemBase.data as AwardInfo;
        }

        private void SetAllFalse()
        {
            this.sprite_logo.gameObject.SetActive(false);
            this.sprite_exp.gameObject.SetActive(false);
            this.texture_logo.gameObject.SetActive(false);
        }
    }
}
