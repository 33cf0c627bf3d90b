/*
 * Shows one skin in the bag: its image, its localized name, and a dark tint for skins that are
 * neither unlocked nor the original. Trial copies also get a corner tag. A trial without a time
 * limit shows a fixed tag. One with a limit shows the remaining span and registers a repeating
 * timer through the event system, which rewrites the tag each tick. OnDestroy sends the matching
 * destroy event only when Draw registered a timer.
 */
using static Com.Dorvilio.Model.McProtobufMessage;

using Rycommon;
using Rycommon.Event;

using Velmelor.Frame;
using Velmelor.View;
using Velmelor.Timer;
using Velmelor.Enum;
using Velmelor.Extend;


using System;
namespace Implement
{
    /// <summary>
    /// 背包内的"皮肤"组件,用于显示皮肤
    /// </summary>
    public sealed class SkinInBagCell : RyCell
    {
        /// <summary>
        /// "文本":是否解锁
        /// </summary>
        private UILabel label_status;
        /// <summary>
        /// "文本":名称
        /// </summary>
        private UILabel label_bot;
        /// <summary>
        /// "文本":边标签内文字
        /// </summary>
        private UILabel label_corner_tag;
        /// <summary>
        /// "图片":头像
        /// </summary>
        private UISprite sprite_skin;
        /// <summary>
        /// "图片":标签背景
        /// </summary>
        private UISprite sprite_corner_tag;
        /// <summary>
        /// "材质":头像
        /// </summary>
        private UITexture texture_skin;
        /// <summary>
        /// 无色
        /// </summary>
        InvisibleItem_Skin item;



        /// <summary>
        /// Kept so OnDestroy can pass the same object to Timer_Destroy; it stays null when no timer
        /// is created.
        /// </summary>
        private RyCreateTimerInfo timerInfo;
        /// <summary>
        /// Set only after Timer_Create is issued, so OnDestroy never sends a destroy for a timer
        /// that was never registered.
        /// </summary>
        private bool isCreatTimer = false;

        /// <summary>
        /// 给与元素赋值
        /// </summary>
        protected override void GetElement()
        {
            label_status = transform.FindChild("label_status").GetComponent<UILabel>();
            label_bot = transform.FindChild("label_bot").GetComponent<UILabel>();
            sprite_skin = transform.FindChild("sprite_skin").GetComponent<UISprite>();
            texture_skin = transform.FindChild("texture_skin").GetComponent<UITexture>();

            sprite_corner_tag = FindChildAndGetComponent<UISprite>("sprite_corner_tag");
            // The label sits under the corner tag sprite, so deactivating the sprite also hides
            // the text.
            label_corner_tag = FindChildAndGetComponent<UILabel>("sprite_corner_tag/label_corner_tag");

        }

        protected override void InitData()
        {
            // as gives null for other data types, and Draw would then throw on item.ItemTable.
            item = ItemBase.data as InvisibleItem_Skin;
        }

        /// <summary>
        /// 绘制皮肤
        /// </summary>
        protected override void Draw()
        {
            McUsing.TryGetImg(item.ItemTable, sprite_skin, texture_skin);//添加图片
            // The tag and status label start hidden on every draw; only the trial branch below
            // turns the tag back on.
            sprite_corner_tag.gameObject.SetActive(false);
            label_status.gameObject.SetActive(false);
            label_bot.text = McUsing.TryGetIl8nContentFromJson(item.ItemTable.Name);

            if (!McUsing.isSkinUnlock(item) && !McUsing.isSkinOriginal(item))//如果不是解锁状态并且不是初始换肤
                texture_skin.color = McUsing.HexStringToColor("545151FF");
            else
            {
                if (!McUsing.isSkinOriginal(item) && !item.dtoOwnInvisibleItem.isRealOwn)//不是初始换肤,同时是体验道具
                {
                    sprite_corner_tag.gameObject.SetActive(true);
                    if (RyCommonExtend.IsNullOrEmpty(item.dtoOwnInvisibleItem.TimeLimitLine))
                    {
                        // 没有时间限制是 限免
                        label_corner_tag.text = McUsing.GetIl8N("限免");
                    }
                    else
                    {
                        // Fills the tag at once so it is not blank until the first timer tick.
                        SetLabelStatusBaseOnTime();
                        // The timer name joins the item name with the current time. The start
                        // delegate starts the timer, and each tick calls SetLabelStatusBaseOnTime.
                        timerInfo = new RyCreateTimerInfo(
                            ItemBase.name + "=" + DateTime.Now, delegate(RyTimer t) { t.Start(); },
                            delegate(RyTimer timer) { SetLabelStatusBaseOnTime(); }, 1, 0, RyTimerType.REPEAT);
                        // Registration happens by issuing Timer_Create with timerInfo; OnDestroy
                        // later issues Timer_Destroy with this same object.
                        this.ExIssueEvent(RyEventCode.Timer_Create, timerInfo);

                        isCreatTimer = true;
                    }

                }
            }
        }


        void SetLabelStatusBaseOnTime()
        {
            // Takes the span from now to TimeLimitLine. It is formatted by GetIl8nStringDayMax as
            // the second line under the localized trial word.
            TimeSpan ts = McUsing.TimeFromNow_BeiJing(item.dtoOwnInvisibleItem.TimeLimitLine);
            label_corner_tag.text = McUsing.GetIl8N("体验") + "\r\n" + McUsing.GetIl8nStringDayMax(ts);
        }

        void OnDestroy()
        {
            if (isCreatTimer)
            {
                this.ExIssueEvent(RyEventCode.Timer_Destroy, timerInfo);
            }
        }


    }
}
