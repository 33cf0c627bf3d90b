/*
 * Shows one bag item and whether the player owns it. InitData must set invisibleItem before Draw,
 * which writes the name and texture and then branches on ownership. Owned items that are not
 * really owned get a corner tag. When such an item has a TimeLimitLine, a repeating timer
 * refreshes the remaining time every tick. OnDestroy sends Timer_Destroy only when a timer was
 * created.
 */
using Implement.View;
using Velmelor.Data;
using Velmelor.Frame;
using Velmelor.Timer;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.View;
using System;
using UnityEngine;
using Rycommon.Event;

namespace Implement
{
    /// <summary>
    /// 背包中的魔方cell
    /// </summary>
    public sealed class McInBagCell : RyCell
    {
        #region 声明
        UILabel label_mc_name;
        UILabel label_status;
        UILabel label_corner_tag;
        UISprite sprite_corner_tag;
        UISprite sprite_background;
        UITexture texture_mc;
        InvisibleItem invisibleItem;
        UILabel label_bot;
        private const string GRAY_MC_PATH = "texture/mc_gray/";
        /// <summary>
        /// Set once a countdown timer is registered, so OnDestroy knows to destroy it.
        /// </summary>
        private bool isCreatTimer;
        private RyCreateTimerInfo timerInfo;
        #endregion
        #region 重写的方法
        /// <summary>
        ///获取组件方法
        /// </summary>
        protected override void GetElement()
        {
            label_mc_name = transform.FindChild("label_mc_name").GetComponent<UILabel>();
            label_status = transform.FindChild("label_status").GetComponent<UILabel>();
            label_bot = transform.FindChild("label_bot").GetComponent<UILabel>();
            sprite_background = transform.FindChild("sprite_background").GetComponent<UISprite>();
            texture_mc = transform.FindChild("texture_mc").GetComponent<UITexture>();
            // These two use the FindChildAndGetComponent helper instead of the FindChild chain
            // above.
            sprite_corner_tag = FindChildAndGetComponent<UISprite>("sprite_corner_tag");
            label_corner_tag = FindChildAndGetComponent<UILabel>("sprite_corner_tag/label_corner_tag");
        }
        /// <summary>
        /// 初始化数据方法
        /// </summary>
        protected override void InitData()
        {
            invisibleItem = ItemBase.data as InvisibleItem;
        }
        /// <summary>
        /// 绘图方法
        /// </summary>
        protected override void Draw()
        {
            // The corner tag is hidden by default; only the owned-but-not-real-ownership branch
            // shows it.
            sprite_corner_tag.gameObject.SetActive(false);
            label_bot.text = McUsing.TryGetIl8nContentFromJson(invisibleItem.ItemTable.Name);
            texture_mc.mainTexture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(invisibleItem.ItemTable.Mc);
            if (invisibleItem.isOwn)
            {
                OnOwn();
            }
            else
            {
                OnNotOwn();
            }
        }
        #endregion
        private void OnOwn()
        {
            label_status.gameObject.SetActive(false);
            // isRealOwn marks a permanent item; otherwise the item is held through a card.
            if (invisibleItem.dtoOwnInvisibleItem.isRealOwn)
            {
                sprite_corner_tag.gameObject.SetActive(false);
            }
            else //体验卡的情况下
            {
                sprite_corner_tag.gameObject.SetActive(true);
                // An empty TimeLimitLine is treated as limit-free and gets no countdown.
                if (Rycommon.RyCommonExtend.IsNullOrEmpty(invisibleItem.dtoOwnInvisibleItem.TimeLimitLine)) //限免卡的情况
                {
                    label_status.text = McUsing.GetIl8N("限免");
                }
                else
                {
                    // The text is drawn once right away so that it does not wait for the first
                    // timer tick.
                    SetLabelStatusBaseOnTime();
                    
                    // Appending the current time makes the timer name differ between cells and
                    // between redraws.
                    timerInfo = new RyCreateTimerInfo(ItemBase.name + "=" + DateTime.Now, timer => timer.Start(), timer =>
                        {
                            SetLabelStatusBaseOnTime();
                        }, 1, 0, RyTimerType.REPEAT, null, null);
                    this.ExIssueEvent(RyEventCode.Timer_Create, timerInfo, null);
                    isCreatTimer = true;
                }
            }
        }
        private void OnNotOwn()
        {
            // Items the player does not own are tinted with a fixed color parsed from a hex
            // string.
            texture_mc.color = McUsing.HexStringToColor("545151FF");
            label_status.gameObject.SetActive(false);
        }
        private void SetLabelStatusBaseOnTime()
        {
            // Computes the remaining time through McUsing and writes the experience caption, a
            // CRLF, and that time formatted by GetIl8nStringDayMax.
            TimeSpan time = McUsing.TimeFromNow_BeiJing(invisibleItem.dtoOwnInvisibleItem.TimeLimitLine);
            label_corner_tag.text = McUsing.GetIl8N("体验") + "\r\n" + McUsing.GetIl8nStringDayMax(time);
        }
        /// <summary>
        /// label_bot被点击的时候
        /// </summary>
        private void OnClickBot()
        {
            // Only items the player does not own hand the click to ItemManager, which records the
            // bag view as the origin.
            if (invisibleItem.isOwn == false)
            {
                RyAbsFrame.GetRyManager<ItemManager>().ClickItem(invisibleItem.ItemTable.ID, () =>
                    {
                        RyAbsFrame.GetRyData<ExtraData>().SaveData<string>("ComeFrom", ImplViewId.ViewBag.Literals, true);
                    });
            }
        }
        private void OnDestroy()
        {
            // Uses the same timerInfo that was used for Timer_Create.
            if (isCreatTimer)
            {
                this.ExIssueEvent(RyEventCode.Timer_Destroy, timerInfo, null);
            }
        }
    }
}
