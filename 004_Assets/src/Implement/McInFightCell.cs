/*
 * Shows one puzzle in a selectable list: Draw sets the localized name and colored texture and
 * hides the highlight. OnChoose and OnNotChoose switch the highlight sprite and the label color
 * between red and white.
 */
using Velmelor.Data;
using Velmelor.Frame;
using Velmelor.View;
using UnityEngine;

namespace Implement
{
    public sealed class McInFightCell : RyCell
    {
        UILabel label_mc_name;

        UISprite sprite_mc_name_background;

        UITexture texture_mc;

        private McCellData mcCellData;
        private bool isInit;
        #region 重写的方法
        /// <summary>
        ///获取组件方法
        /// </summary>
        protected override void GetElement()
        {
            // Makes GetElement do its FindChild lookups only once per instance.
            if (!isInit)
            {
                label_mc_name = transform.FindChild("label_mc_name").GetComponent<UILabel>();
                sprite_mc_name_background = transform.FindChild("sprite_mc_name_background").GetComponent<UISprite>();
                texture_mc = transform.FindChild("texture_mc").GetComponent<UITexture>();
                isInit = true;
            }
            
        }
        /// <summary>
        /// 初始化数据方法
        /// </summary>
        protected override void InitData()
        {
            // Null if ItemBase.data is not a McCellData; Draw reads it without a check.
            mcCellData = ItemBase.data as McCellData;
        }
        /// <summary>
        /// 绘图方法
        /// </summary>
        protected override void Draw()
        {
            label_mc_name.text = McUsing.GetIl8N(mcCellData.McCHN);
            texture_mc.mainTexture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(mcCellData.McName);
            // Every redraw starts unselected; OnChoose turns the highlight back on.
            sprite_mc_name_background.gameObject.SetActive(false);
        }
        #endregion

        public void OnChoose()
        {
            sprite_mc_name_background.gameObject.SetActive(true);
            // Red text with a visible background marks the chosen entry; OnNotChoose restores
            // white.
            label_mc_name.color = Color.red;
        }

        public void OnNotChoose()
        {
            sprite_mc_name_background.gameObject.SetActive(false);
            label_mc_name.color = Color.white;
        }
    }
}
