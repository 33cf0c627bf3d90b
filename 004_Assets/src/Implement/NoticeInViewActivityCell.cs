/*
 * Shows one notice title in a notice list and lets the owner mark it selected or unselected
 * through OnChoose and OnNotChoose; GetElement caches the widgets once, InitData takes the bound
 * LocalNotice, and Draw writes the title.
 */
using Rycommon;
using UnityEngine;
using Velmelor.View;

namespace Implement
{
    public sealed class NoticeInViewActivityCell : RyCell
    {
       
        #region UIElements

//WELRORIA AutoBuild{

		private UILabel label_notice_title;
		private UISprite sprite_cell_background;
		private UISprite sprite_click_effect;

//WELRORIA AutoBuild}

        #endregion

        #region Method
        private LocalNotice notice;
        private bool isInit = false;
        UIButton button;
        protected override void GetElement()
        {
            if (!isInit)
            {
// WELRORIA AutoBuild{

		label_notice_title = transform.FindChild("label_notice_title").GetComponent<UILabel>();
		sprite_cell_background = transform.FindChild("sprite_cell_background").GetComponent<UISprite>();
		sprite_click_effect = transform.FindChild("sprite_click_effect").GetComponent<UISprite>();


// WELRORIA AutoBuild}
                button = this.gameObject.GetComponent<UIButton>();
                isInit = true;
            }
        }

        protected override void InitData()
        {
            notice = ItemBase.data as LocalNotice;           
        }

        protected override void Draw()
        {
            // An empty title falls back to a numbered default built from the list position, e.g.
            // DataIndex 0 is formatted with "1"; a non-empty title goes through
            // TryGetIl8nContentFromJson.
            label_notice_title.text = notice.notice.Title.IsNullOrEmpty() ? McUsing.GetIl8N("公告{0}", (ItemBase.DataIndex+1).ToString()) : McUsing.TryGetIl8nContentFromJson(notice.notice.Title);
            // Every Draw starts the cell unselected, so the owner has to call OnChoose again after
            // a redraw.
            sprite_click_effect.gameObject.SetActive(false);
        }

        public void OnChoose()
        {
            sprite_click_effect.gameObject.SetActive(true);
        }

        public void OnNotChoose()
        {
            sprite_click_effect.gameObject.SetActive(false);
        }
        #endregion
    }
}
