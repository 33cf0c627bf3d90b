/*
 * Shows one row of a ranking board: rank, nickname, formatted average time, and a head image with
 * its ring; the top three rows also get a tinted background and a crown. The head is a sprite
 * named by HeadImg or, when HeadImg is empty, a third-party texture supplied later through an
 * event. The head button is retargeted to whichever widget is visible. Message and friend-request
 * buttons are hidden on the player's own row, and the friend button is also hidden for existing
 * friends. Clicking the head requests a visiting card, the message button opens the mail form, and
 * the friend button opens a confirmation dialog that sends a friend request.
 */
using UnityEngine;
using Velmelor.View;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Frame;
using Velmelor.Net;
using Rycommon;
using Velmelor.Extend;
using Rycommon.Event;
using Rycommon.Debug;
using Velmelor.Il8n;
using Velmelor.Enum;
using System;
using Velmelor.UIExtendFrame.Ngui;
using static Com.Dorvilio.Model.McProtobufMessage;
using Share_mc.Protocol;
using Implement;


namespace Implement
{
    public sealed class DareRankingMatchCell : RyCell
    {
        RyUEButton button_friend_apply;
        RyUEButton button_message;
        RyUEButton button_head;

        UIButton uibutton_head;
        UISprite sprite_head;
        UISprite sprite_head_ring;
        UISprite sprite_background;
        UISprite sprite_crown;
        UITexture texture_head;
        UILabel label_average_time;
        UILabel label_ranking;
        UILabel label_user_name;

        /// <summary>
        /// Set when the third-party head event is subscribed, so DestroyClean removes the handler
        /// only if it was registered.
        /// </summary>
        bool isRegistedThridHead = false;

        Color DefaultColor;//默认背景颜色
        Color NoOneColor; //排行一
        Color NoTwoColor;//排行二
        Color NoThreeColor;//排行三
        Dto_DareRankMatchBillboard record;

        /// <summary>
        /// Looks up the children on every call; there is no init flag here.
        /// </summary>
        protected override void GetElement()
        {
            button_friend_apply = this.transform.FindChild("button_friend_apply").GetComponent<RyUEButton>();
            button_message = this.transform.FindChild("button_message").GetComponent<RyUEButton>();
            button_head = this.transform.FindChild("button_head").GetComponent<RyUEButton>();
            sprite_head = this.transform.FindChild("button_head/sprite_head").GetComponent<UISprite>();
            sprite_head_ring = this.transform.FindChild("button_head/sprite_head_ring").GetComponent<UISprite>();
            sprite_head_ring = this.FindChildAndGetComponent<UISprite>("button_head/sprite_head_ring");
            sprite_background = this.FindChildAndGetComponent<UISprite>("sprite_background");
            sprite_crown = this.FindChildAndGetComponent<UISprite>("sprite_crown");
            texture_head = this.transform.FindChild("button_head/texture_head").GetComponent<UITexture>();
            label_average_time = this.transform.FindChild("label_average_time").GetComponent<UILabel>();
            label_ranking = this.transform.FindChild("label_ranking").GetComponent<UILabel>();
            label_user_name = this.transform.FindChild("label_user_name").GetComponent<UILabel>();
            // Keeps the head's UIButton so its tween target and normal sprite can follow whichever
            // head widget is shown.
            uibutton_head = button_head.GetUiButton();
        }

        protected override void InitData()
        {

            record = this.ItemBase.data as Dto_DareRankMatchBillboard;
            // Row colours are built from hex RGBA strings each time InitData runs.
            DefaultColor = McUsing.HexStringToColor("82D8E8FF");

            NoOneColor = McUsing.HexStringToColor("6AA3F8FF");

            NoTwoColor = McUsing.HexStringToColor("BD9999FF");

            NoThreeColor = McUsing.HexStringToColor("E0D59AFF");
        }

        protected override void Draw()
        {
            button_message.OnClicked = OnClickButtonMessage;
            button_friend_apply.OnClicked = OnClickButtonFriendApply;
            // A shared helper formats the average time into display text.
            label_average_time.text = McUsing.ChangeToStringTime(record.AverageTime);
            label_user_name.text = record.NickName;
            label_ranking.text = record.Rank.ToString();
            // An empty HeadRing falls back to the white outer ring sprite.
            sprite_head_ring.spriteName = record.HeadRing.IsNullOrEmpty() ? "head_outside_white" : record.HeadRing;
            // An empty HeadImg means the head comes from a third-party source, so the cell waits
            // for the load event instead of drawing a sprite now.
            if (record.HeadImg.IsNullOrEmpty())
            {
                OnThirdHead();
            }
            else
            {
                OnLocalHead();
            }
            button_head.OnClicked = OnClickHead;

            // The current player's nickname, compared with the row's nickname to tell whether this
            // row belongs to the player.
            string nickName = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName;

            // Nickname equality decides the case: the player's own row hides both social buttons,
            // and a friend's row hides only the friend request.
            if (record.NickName.Equals(nickName))
            {
                button_message.gameObject.SetActive(false);
                button_friend_apply.gameObject.SetActive(false);
            }
            else
            {
                if (RyAbsFrame.GetRyData<AbsFriendData>().IsFriend(record.NickName))
                {
                    button_friend_apply.gameObject.SetActive(false);
                }
            }

            // The crown is made visible again on each draw because the default case hides it.
            sprite_crown.gameObject.SetActive(true);
            // DataIndex is zero-based, so cases 0, 1 and 2 are the first three rows; index 3 and
            // beyond get the default colour and no crown.
            switch (ItemBase.DataIndex)
            {
                case 0:
                    sprite_background.color = NoOneColor;
                    sprite_crown.spriteName = "crown_blue";
                    break;
                case 1:
                    sprite_background.color = NoTwoColor;
                    sprite_crown.spriteName = "crown_red";
                    break;
                case 2:
                    sprite_background.color = NoThreeColor;
                    sprite_crown.spriteName = "crown_yellow";
                    break;
                default:
                    sprite_background.color = DefaultColor;
                    sprite_crown.gameObject.SetActive(false);
                    break;
            }
        }

        #region 第三方头像处理
        private void OnThirdHead()
        {
            // Subscribes globally, so any head-loaded event triggers a lookup by this row's
            // UserID, whichever user the event was for.
            RyAbsFrame.StaticWatchEvent(EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess);
            isRegistedThridHead = true;
        }

        private void OnThridHeadSuccess(RyEventData eventData)
        {
            // Reads the texture for this UserID from McThridHeadData; a null result falls back to
            // the local sprite.
            Texture2D texture = RyAbsFrame.GetRyData<McThridHeadData>().GetThridHead(record.UserID);
            if (texture != null)
            {
                sprite_head.gameObject.SetActive(false);
                texture_head.gameObject.SetActive(true);
                texture_head.mainTexture = texture;
                // The button's tween target and normal sprite move to the texture, using the
                // texture's name.
                SetUiButtonField(texture_head.gameObject, texture_head.mainTexture.name);
            }
            else
            {
                OnLocalHead();
            }
        }
        #endregion

        #region 本地头像的处理
        private void OnLocalHead()
        {
            texture_head.gameObject.SetActive(false);
            sprite_head.gameObject.SetActive(true);
            // With no HeadImg, the default head sprite is used; this happens when the third-party
            // texture was not found.
            string spriteName = record.HeadImg.IsNullOrEmpty() ? "head_000" : record.HeadImg;
            sprite_head.spriteName = spriteName;
            SetUiButtonField(sprite_head.gameObject, spriteName);
        }

        private void SetUiButtonField(GameObject tweenGo, string name)
        {
            // Points the button's hover and press tween at the visible head widget and sets its
            // default colour to white.
            uibutton_head.tweenTarget = tweenGo;
            uibutton_head.normalSprite = name;
            uibutton_head.defaultColor = Color.white;
        }
        #endregion

        #region 查看玩家名片
        private void OnClickHead()
        {
            // Asks the user data to fetch the other player's card by nickname.
            RyAbsFrame.GetRyData<AbsUserData>().RequestOtherVistingCard(record.NickName);
        }
        #endregion

        #region 给对方发送消息
        private void OnClickButtonMessage()
        {
            // Opens the send-mail view addressed to this row's nickname and user name.
            this.ExIssueEvent(EventCode.View_OpenSendMailContent, new SendMailToHowInfo(record.NickName, record.UserName, -1));
        }
        #endregion

        #region 申请添加好友
        private void OnClickButtonFriendApply()
        {
            // The request is sent only from the dialog's confirm action, not on the click itself.
            RyViewDialogInfo viewInfo = new RyViewDialogInfo("申请添加好友",
                record.NickName, null,
                () =>
                {
                    RyAbsProtocol.Init(McLogicCode.Friend_AddFriend)
                                                .AppendData("targetNickName", record.NickName)
                                                .SendProtocol((protocol) =>
                                                {
                                                    // Each handled error code shows its own float tip;
                                                    // any other code falls through to Default.
                                                    protocol.ErrorCode.Swith(protocol)
                                                 .Case(McErrorCode.Common_Success.Value, (ap) =>
                                                 {
                                                     this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "成功发送添加好友申请");

                                                 })
                                                 .Case(McErrorCode.FRIEND_APPLY_EXIST.Value, (ap) =>
                                                 {
                                                     this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "您已经发送过好友申请了。");
                                                 })
                                                 .Case(McErrorCode.FRIEND_FRIENDS_EXIST.Value, (ap) =>
                                                 {
                                                     this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "已经是好友不能重复添加");
                                                 })
                                                 .Default();
                                                });
                });
            // Raised as a global event so that a dialog view elsewhere opens with this info.
            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenDialogWithBlueBackground, viewInfo);

        }
        #endregion

        #region 清除缓存
        public override void DestroyClean()
        {
            // Only a registered handler is removed, and clearing the flag makes a second call do
            // nothing.
            if (isRegistedThridHead)
            {
                isRegistedThridHead = false;
                RyAbsFrame.ExRemoveEvent(EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess);
            }
        }
        #endregion
    }
}
