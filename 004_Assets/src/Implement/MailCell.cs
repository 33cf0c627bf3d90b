/*
 * Renders one mail row from a DtoMail: sender, send day, claim markers, a message-or-gift line and
 * the sender's avatar, plus handlers for replying and for opening the sender's card. Draw fills
 * the text and markers. DrawHead then either shows a local avatar sprite at once or, when the
 * sender has a third-party head, subscribes to Data_GetThridHeadSuccess and waits for OnThridHead
 * to swap in the texture. isRegistedThridHead is the state shared by DrawHead and DestroyClean,
 * which removes the subscription.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using UnityEngine;

namespace Implement
{
    public sealed class MailCell : RyCell
    {
        // 发送者名称
        private UILabel label_sender;

        // 发送时间
        private UILabel label_send_time;

        // 描述信息
        private UILabel label_describing;

        // 附件图标
        private UISprite sprite_item_icon;

        private UISprite sprite_head;

        private UISprite sprite_head_ring;

        // 有无领取过按钮 未领取显示，领取过则隐藏
        private UISprite sprite_red_point;

        // 领取物品后显示图标
        private UISprite sprite_status;

        // 回复按钮
        private RyUEButton button_send_message;

        // 头像按钮
        private RyUEButton button_head;

        // 第三方头像
        private UITexture texture_head;

        private UIButton uibutton_head;

        // 邮件数据
        private DtoMail dtoMail;

        // 是否已经注册了第三方头像的ID
        private bool isRegistedThridHead;

        protected override void GetElement()
        {
            label_send_time = transform.FindChild("label_send_time").GetComponent<UILabel>();
            label_sender = transform.FindChild("label_sender").GetComponent<UILabel>();
            label_describing = transform.FindChild("label_describing").GetComponent<UILabel>();
            sprite_item_icon = transform.FindChild("sprite_item_icon").GetComponent<UISprite>();
            sprite_head_ring = transform.FindChild("button_head/sprite_head_ring").GetComponent<UISprite>();
            sprite_head = transform.FindChild("button_head/sprite_head").GetComponent<UISprite>();
            sprite_red_point = transform.FindChild("sprite_red_point").GetComponent<UISprite>();
            sprite_status = transform.FindChild("sprite_status").GetComponent<UISprite>();
            texture_head = transform.FindChild("button_head/texture_head").GetComponent<UITexture>();
            button_send_message = transform.FindChild("button_send_message").GetComponent<RyUEButton>();
            button_head = transform.FindChild("button_head").GetComponent<RyUEButton>();
            uibutton_head = McUsing.GetUiButton(button_head);
        }

        protected override void InitData()
        {
            dtoMail = ItemBase.data as DtoMail;
        }

        protected override void Draw()
        {
            label_sender.text = dtoMail.SenderNickName;
            // DateTime.Parse uses the current culture and throws on text it cannot read; only the
            // date part is shown, in year-month-day form.
            var dt = System.DateTime.Parse(dtoMail.SendTime);
            label_send_time.text = dt.ToString("yyyy-MM-dd");
            // GetStatus 0 shows the red point. A positive value shows the status icon only when
            // the mail carries an award, and a negative value shows neither.
            sprite_status.gameObject.SetActive(McUsing.isHasAward(dtoMail) && dtoMail.GetStatus > 0);
            sprite_red_point.gameObject.SetActive(dtoMail.GetStatus == 0);

            // A mail with zero gold, stamina and intellect reads as a private message; any nonzero
            // amount makes it a gift.
            if (dtoMail.IntellectCount == 0 && dtoMail.GoldCount == 0 && dtoMail.StaminaCount == 0)
            {
                label_describing.text = McUsing.GetIl8N("给您发送了私信");
                sprite_item_icon.gameObject.SetActive(false);
            }
            else
            {
                label_describing.text = McUsing.GetIl8N("给您赠送了礼物");
                // Only one icon is chosen, by priority gold, then stamina, then intellect; e.g.
                // GoldCount 0, StaminaCount 5, IntellectCount 3 gives "stamina".
                if (dtoMail.GoldCount != 0)
                {
                    sprite_item_icon.spriteName = "gold";
                }
                else if (dtoMail.StaminaCount != 0)
                {
                    sprite_item_icon.spriteName = "stamina";
                }
                else if (dtoMail.IntellectCount != 0)
                {
                    sprite_item_icon.spriteName = "intellect";
                }
            }
            // Assigning with = replaces any handler from an earlier Draw, so redrawing does not
            // stack click handlers.
            button_head.OnClicked = OnHeadClick;
            button_send_message.OnClicked = OnClickSendMessage;
            DrawHead();
        }

        private void DrawHead()
        {
            if (dtoMail.SenderPngMd5.IsNullOrEmpty())
            {
                OnLocalHead();
                isRegistedThridHead = false;
            }
            else if (isRegistedThridHead == false)
            {
                // The head is left as it is until the success event fires; the flag keeps a redraw
                // from subscribing OnThridHead a second time.
                RyAbsFrame.StaticWatchEvent(EventCode.Data_GetThridHeadSuccess, OnThridHead);
                isRegistedThridHead = true;
            }
        }

        private void OnClickSendMessage()
        {
            this.ExIssueEvent(EventCode.View_OpenSendMailContent, new SendMailToHowInfo(dtoMail.SenderNickName,null,dtoMail.SenderUserID));
        }

        private void OnLocalHead()
        {
            sprite_head.gameObject.SetActive(true);
            texture_head.gameObject.SetActive(false);
            // An empty SenderHeadImage falls back to the "head_000" sprite.
            sprite_head.spriteName = dtoMail.SenderHeadImage.IsNullOrEmpty() ? "head_000" : dtoMail.SenderHeadImage;

            // The button's tween target and normal sprite are pointed at the visible sprite so its
            // press states act on the avatar that is shown.
            uibutton_head.tweenTarget = sprite_head.gameObject;
            uibutton_head.normalSprite = sprite_head.spriteName;
            uibutton_head.defaultColor = Color.white;
        }

        private void OnThridHead(RyEventData eventData)
        {
            // The handler takes no sender from the event data; each fire looks up this cell's own
            // SenderUserID, and a null texture falls back to the local sprite.
            var texture = RyAbsFrame.GetRyData<McThridHeadData>().GetThridHead(dtoMail.SenderUserID);
            if (texture == null)
            {
                OnLocalHead();
            }
            else
            {
                sprite_head.gameObject.SetActive(false);
                texture_head.gameObject.SetActive(true);
                texture_head.mainTexture = texture;

                uibutton_head.tweenTarget = texture_head.gameObject;
                uibutton_head.normalSprite = texture_head.mainTexture.name;
                uibutton_head.defaultColor = Color.white;
            }
        }

        private void OnHeadClick()
        {
            RyAbsFrame.GetRyData<AbsUserData>().RequestOtherVistingCard(dtoMail.SenderNickName);
        }

        public override void DestroyClean()
        {
            // Removes the subscription only if DrawHead made one, and clears the flag first so a
            // second call does nothing.
            if (isRegistedThridHead)
            {
                isRegistedThridHead = false;
                RyAbsFrame.ExRemoveEvent(EventCode.Data_GetThridHeadSuccess, OnThridHead);
            }
        }
    }
}
