/*
 * A list cell for one friend, showing the nickname, a head image, and buttons to send a message or
 * request that friend's visiting card. An empty PngMd5 gives a local head sprite. Otherwise the
 * cell subscribes once to Data_GetThridHeadSuccess and shows the fetched texture when
 * McThridHeadData has one for the friend's UserId. OnChoose and OnNotChoose swap the background
 * sprite, and DestroyClean drops the head subscription.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.Debug;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using UnityEngine;

namespace Implement
{
    public sealed class FriendInFightCell : RyCell
    {
        private RyUEButton button_head;
        private RyUEButton button_send_message;
        private UILabel label_friend_name;
        private UISprite sprite_background;
        private UISprite sprite_friend_head;
        private UITexture texture_friend_head;

        private DtoFriend dtoFriend;

        private UIButton uibutton_head;

        /// <summary>
        /// True once this cell has subscribed to the head event; it prevents repeat subscriptions
        /// across redraws and tells DestroyClean whether to unsubscribe.
        /// </summary>
        private bool isRegistedThridHead;

        private const string CHOOSE_SPRITE = "friend_choose";
        private const string NOT_CHOOSE_SPRITE = "friend_not_choose";

        private bool isInit;

        protected override void GetElement()
        {
            if (!isInit)
            {
                button_head = transform.FindChild("button_head").GetComponent<RyUEButton>();
                button_send_message = transform.FindChild("button_send_message").GetComponent<RyUEButton>();
                label_friend_name = transform.FindChild("label_friend_name").GetComponent<UILabel>();
                sprite_background = transform.FindChild("sprite_background").GetComponent<UISprite>();
                sprite_friend_head = transform.FindChild("button_head/sprite_friend_head").GetComponent<UISprite>();
                texture_friend_head = transform.FindChild("button_head/texture_friend_head").GetComponent<UITexture>();
                // Read from the cell's own object rather than button_head; its tweenTarget is
                // later pointed at whichever head is visible.
                uibutton_head = gameObject.GetComponent<UIButton>();
                isInit = true;
            }
        }

        protected override void InitData()
        {
            dtoFriend = ItemBase.data as DtoFriend;
        }


        protected override void Draw()
        {
            // Both handlers read dtoFriend when clicked, so a reused cell acts on the friend it
            // last drew.
            button_send_message.OnClicked = OnClickButtonSendMessage;
            button_head.OnClicked = OnClickButtonHead;
            ShowTextureOrSpriteHead();
            label_friend_name.text = dtoFriend.NickName;
        }

        private void OnClickButtonSendMessage()
        {
            // The event carries the friend's nickname, a null second value and the friend's
            // UserId.
            RyUnityExtend.ExIssueEvent(this,EventCode.View_OpenSendMailContent,new SendMailToHowInfo(dtoFriend.NickName,null,dtoFriend.UserId));
        }

        private void OnClickButtonHead()
        {
            RyAbsFrame.GetRyData<AbsUserData>().RequestOtherVistingCard(dtoFriend.NickName);
        }

        public override void DestroyClean()
        {
            if (isRegistedThridHead)
            {
                RyUnityExtend.ExRemoveEvent(this,EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess);
            }
        }

        public void OnChoose()
        {
            sprite_background.spriteName = CHOOSE_SPRITE;
        }

        public void OnNotChoose()
        {
            sprite_background.spriteName = NOT_CHOOSE_SPRITE;
        }

        private void ShowTextureOrSpriteHead()
        {
            // With a PngMd5 set, nothing is drawn here; the head only changes once the success
            // event fires.
            if (dtoFriend.PngMd5.IsNullOrEmpty())
            {
                OnLocalHead();
            }
            else
            {
                if (!isRegistedThridHead)
                {
                    RyAbsFrame.StaticWatchEvent(EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess);
                    isRegistedThridHead = true;
                }
            }
        }

        private void OnLocalHead()
        {
            sprite_friend_head.gameObject.SetActive(true);
            texture_friend_head.gameObject.SetActive(false);
            // An empty HeadImage falls back to the "head_000" sprite.
            sprite_friend_head.spriteName = dtoFriend.HeadImage.IsNullOrEmpty() ? "head_000" : dtoFriend.HeadImage;
            uibutton_head.tweenTarget = sprite_friend_head.gameObject;
            uibutton_head.normalSprite = sprite_friend_head.spriteName;
            uibutton_head.defaultColor = Color.white;
        }

        private void OnThridHeadSuccess(Rycommon.Event.RyEventData eventData)
        {
            // Every success event triggers this lookup by this friend's UserId, so heads fetched
            // for other users also cause a recheck.
            Texture2D texture2D = RyAbsFrame.GetRyData<McThridHeadData>().GetThridHead(dtoFriend.UserId);
            if (texture2D != null)
            {
                sprite_friend_head.gameObject.SetActive(false);
                texture_friend_head.gameObject.SetActive(true);
                texture_friend_head.mainTexture = texture2D;
                uibutton_head.tweenTarget = texture_friend_head.gameObject;
                // The texture's name is used as the normal sprite so the button's state changes
                // match the shown head.
                uibutton_head.normalSprite = texture_friend_head.mainTexture.name;
                uibutton_head.defaultColor = Color.white;
            }
            else
            {
                // With no texture available yet for this user, the local sprite head is shown
                // instead.
                OnLocalHead();
            }
        }
    }
}
