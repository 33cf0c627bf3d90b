/*
 * Draws one shop exchange offer. Draw reads the exchange type from the record as a string and
 * compares it to ExchangeType names: the stamina offers (bought with money or with intellect),
 * intellect to gold, and money to intellect. Each branch sets the goods icon, picks a tiered
 * preview through CheckNumAndSetSprite, and fills the price either as a plain count (NormalPrice)
 * or as money (RealityPrice). The goods count is written for every type.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using UnityEngine;
using Velmelor.View;

namespace Implement
{
    public sealed class ShopCell : RyCell
    {
        #region UIElements
//WELRORIA AutoBuild{

		private UISprite sprite_price_type;
		private UISprite sprite_price_type_background;
		private UILabel label_price_num;
		private UISprite sprite_goods;
		private UILabel label_goods_num;

		private DtoExchangeRecord shopData;
		private bool IsGetElement;
		private UISprite sprite_show_goods;


//WELRORIA AutoBuild}
        #endregion

        #region Method

       
        readonly Dictionary<int, string> goldSpriteDictionary = new Dictionary<int, string>() { { 50, "gold" }, { 200, "gold_2" }, { 650, "gold_3" }, { 50000, "gold_5" } };
        readonly Dictionary<int, string> staiminaSpriteDictionary = new Dictionary<int, string>() { { 20, "stamina" }, { 100, "stamina_3" }, { 10000, "stamina_5" } };
        readonly Dictionary<int, string> intellectSpriteDictionary = new Dictionary<int, string>() { { 50, "intellect" }, { 200, "intellect_2" }, { 500, "intellect_3" }, { 50000, "intellect_5" } };

        private ShopCell()
        {
        }

        protected override void GetElement()
        {
            if (!IsGetElement)
            {
// WELRORIA AutoBuild{
// WELRORIA AutoBuild}

				sprite_goods = transform.FindChild("sprite_goods").GetComponent<UISprite>();
				sprite_price_type = transform.FindChild("sptite_price_type").GetComponent<UISprite>();
				sprite_price_type_background = transform.FindChild("sprite_price_type_background").GetComponent<UISprite>();
				label_price_num = transform.FindChild("label_price_num").GetComponent<UILabel>();
				label_goods_num = transform.FindChild("label_goods_num").GetComponent<UILabel>();

                sprite_show_goods = transform.Find("sprite_show_goods").GetComponent<UISprite>();

                IsGetElement = true;
            }
        }
        

        protected override void InitData()
        {
            shopData = ItemBase.data as DtoExchangeRecord;
        }

        protected override void Draw()
        {
            string exchangeType = shopData.ExchangeType;

            // Both stamina offers share the icon and tier table and differ only in how the price
            // is shown.
            if (exchangeType == ExchangeType.RmbToStamina.ToString()
                || exchangeType == ExchangeType.IntellectToStamina.ToString())
            {
                sprite_goods.spriteName = "stamina";

                CheckNumAndSetSprite(staiminaSpriteDictionary, shopData.TargetCount);

                if (exchangeType.Equals(ExchangeType.RmbToStamina.ToString()))
                {
                    sprite_price_type.spriteName = "chn";

                    RealityPrice();
                }
                else
                {
                    // For intellect prices the price-type sprite is hidden, and the background
                    // sprite is set to "intellect" to act as the currency icon.
                    sprite_price_type.gameObject.SetActive(false);
                    sprite_price_type_background.spriteName = "intellect";
                    NormalPrice();
                }
            }

            // The separate ifs compare against different names, so any one record matches at most
            // one branch; an unknown type only gets its goods count.
            if (exchangeType == ExchangeType.IntellectToGold.ToString())
            {
                sprite_goods.spriteName = "gold";

                CheckNumAndSetSprite(goldSpriteDictionary, shopData.TargetCount);

                sprite_price_type_background.spriteName = "intellect";
                sprite_price_type.gameObject.SetActive(false);
                NormalPrice();
            }

            if (exchangeType == ExchangeType.RmbToIntellect.ToString())
            {
                sprite_goods.spriteName = "intellect";

                CheckNumAndSetSprite(intellectSpriteDictionary, shopData.TargetCount);

                sprite_price_type.spriteName = "chn";
                RealityPrice();
            }

            label_goods_num.text = shopData.TargetCount.ToString();
        }

        private void NormalPrice()
        {
            label_price_num.text = shopData.SourceCount.ToString();
        }

        private void RealityPrice()
        {
            // While this review flag is set, money prices are shown as 0.
            if (PayManager.Instance.isIOSReviewingForTestServer)
            {
                label_price_num.text = 0.ToString();
            }
            else
            {
                // SourceCount is in hundredths, e.g. 600 gives 6.0, which "{0:F}" prints in
                // fixed-point with the culture's default decimals, such as "6.00".
                double realityNum = (double) shopData.SourceCount/100;
                label_price_num.text = string.Format("{0:F}",realityNum);
            }
        }

        //根据数值检测并应用正确图片
        private void CheckNumAndSetSprite(Dictionary<int,string> dic,int num)
        {
            // For example, 150 gold picks key 200 and "gold_2", while exactly 50 picks "gold"; a
            // count above the largest key, such as 60000, makes First throw.
            KeyValuePair<int, string> pair = dic.First(r => r.Key >= num);

            // Names without an underscore are plain atlas sprites and are shown directly in the
            // preview sprite.
            if (!pair.Value.Contains("_"))
            {
                sprite_show_goods.spriteName = pair.Value;
                return;
            }

            // Names with an underscore are replaced by a clone from StaticShopData at the
            // preview's position, and the preview itself is hidden.
            sprite_show_goods.gameObject.SetActive(false);

            GameObject clone = RyAbsFrame.GetRyData<StaticShopData>().RequestClone(transform, sprite_show_goods.transform.localPosition, pair.Value);

            int length = clone.transform.childCount;

            for (int i = 0; i < length; i++)
            {
                Transform child = clone.transform.GetChild(i);
                UISprite sp = child.GetComponent<UISprite>();
                // Each child's depth is raised by the preview's depth, e.g. preview depth 5 and
                // child depth 1 give 6, so the clone draws at the preview's layer.
                sp.depth += sprite_show_goods.depth;
            }
        }

        #endregion
    }
}
