/*
 * Renders one player entry in a friend search list from the DtoFriend bound to the cell, and wires
 * its buttons to gift, messaging, profile and friend-request actions. GetElement caches child
 * widgets by path, InitData reads the DtoFriend from ItemBase.data, and Draw fills labels and
 * sprites and chooses which buttons show depending on whether the player is already a friend. The
 * head image is either a local sprite or a downloaded texture delivered later through the
 * Data_GetThridHeadSuccess event, and the isRegistedThridHead flag tracks that subscription so
 * DestroyClean removes it once. Gifts are sent as mail built by CreateDtoMail, and friend requests
 * go out as a protocol after a confirmation dialog.
 */
using System;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.View;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.Data;
using Velmelor.Net;
using Share_mc.Protocol;
using UnityEngine;
/// <summary>
/// Friend search cell.
/// </summary>
namespace Implement
{
    public sealed class FriendSearchCell : RyCell
    {
        #region fields
        private RyUEButton button_add;
        private RyUEButton button_gift_gold;
        private RyUEButton button_gift_stamina;
        private RyUEButton button_head;
        private RyUEButton button_send_message;
        private UILabel label_exp_title;
        private UILabel label_friend_name;
        private UILabel label_gift_gold;
        private UILabel label_gift_intellect;
        private UILabel label_gift_stamina;
        private UILabel label_grade;
        private UILabel label_honor_title;
        private UILabel label_status;
        private UISprite sprite_avatar_box;
        private UISprite sprite_friend_head;
        private UISprite sprite_honor;
        private UISprite sprite_nationality;
        private UISprite sprite_rank_num;
        private UISprite sprite_rank_star;
        private UISprite sprite_sex;
        private UISprite sprite_triangle;
        private UITexture texture_background;
        private UITexture texture_friend_head;
        /// <summary>
        /// Friend record this cell shows. It is set in InitData and read by Draw and every click
        /// handler, so Draw relies on InitData having run first.
        /// </summary>
        private DtoFriend dtoFriend;
        private UIButton uibutton_head;
        /// <summary>
        /// True while this cell is subscribed to Data_GetThridHeadSuccess. It stops
        /// ShowTextureOrSpriteHead from subscribing twice and tells DestroyClean whether there is
        /// anything to remove.
        /// </summary>
        private bool isRegistedThridHead;
        #endregion

        #region methods
        /// <summary>
        /// Looks up every child widget by its path under this transform. The gift labels and head
        /// images sit under their buttons, so their paths include the button name.
        /// </summary>
        protected override void GetElement()
        {
            button_add = transform.FindChild("button_add").GetComponent<RyUEButton>();
            button_gift_gold = transform.FindChild("button_gift_gold").GetComponent<RyUEButton>();
            button_gift_stamina = transform.FindChild("button_gift_stamina").GetComponent<RyUEButton>();
            button_head = transform.FindChild("button_head").GetComponent<RyUEButton>();
            button_send_message = transform.FindChild("button_send_message").GetComponent<RyUEButton>();
            // The UIButton behind the head button, kept so its tween target and normal sprite can
            // follow whichever head image is visible.
            uibutton_head = McUsing.GetUiButton(button_head);
            label_exp_title = transform.FindChild("label_exp_title").GetComponent<UILabel>();
            label_friend_name = transform.FindChild("label_friend_name").GetComponent<UILabel>();
            label_gift_gold = transform.FindChild("button_gift_gold/label_gift_gold").GetComponent<UILabel>();
            label_gift_intellect = transform.FindChild("button_send_message/label_gift_intellect").GetComponent<UILabel>();
            label_gift_stamina = transform.FindChild("button_gift_stamina/label_gift_stamina").GetComponent<UILabel>();
            label_grade = transform.FindChild("label_grade").GetComponent<UILabel>();
            label_honor_title = transform.FindChild("sprite_honor/label_honor_title").GetComponent<UILabel>();
            label_status = transform.FindChild("label_status").GetComponent<UILabel>();
            sprite_avatar_box = transform.FindChild("button_head/sprite_avatar_box").GetComponent<UISprite>();
            sprite_friend_head = transform.FindChild("button_head/sprite_friend_head").GetComponent<UISprite>();
            sprite_honor = transform.FindChild("sprite_honor").GetComponent<UISprite>();
            sprite_nationality = transform.FindChild("sprite_nationality").GetComponent<UISprite>();
            sprite_rank_num = transform.FindChild("sprite_honor/sprite_rank_num").GetComponent<UISprite>();
            sprite_rank_star = transform.FindChild("sprite_honor/sprite_rank_star").GetComponent<UISprite>();
            sprite_sex = transform.FindChild("sprite_sex").GetComponent<UISprite>();
            sprite_triangle = transform.FindChild("sprite_triangle").GetComponent<UISprite>();
            texture_background = transform.FindChild("texture_background").GetComponent<UITexture>();
            texture_friend_head = transform.FindChild("button_head/texture_friend_head").GetComponent<UITexture>();
        }

        protected override void InitData()
        {
            // The cast uses as, so data of another type leaves dtoFriend null.
            dtoFriend = ItemBase.data as DtoFriend;
        }

        protected override void Draw()
        {
            // Click handlers are assigned, not added, so redrawing the same cell replaces them
            // instead of stacking duplicates.
            button_head.OnClicked = OnClickButtonHead;
            button_gift_gold.OnClicked = OnClickButtonGiftGold;
            button_gift_stamina.OnClicked = OnClickButtonGiftStamina;
            button_send_message.OnClicked = OnClickButtonSendMessage;
            button_add.OnClicked = OnClickButtonAdd;

            label_friend_name.text = dtoFriend.NickName;
            ShowTextureOrSpriteHead();
            // The level goes into a localized pattern; for example, ExpLevel 12 puts "12" into the
            // colored slot after "Lv.".
            label_exp_title.text = McUsing.GetIl8N("Lv.[FFF001FF]{0}[-]", dtoFriend.ExpLevel.ToString());
            sprite_honor.spriteName = dtoFriend.LevelType;
            // An empty Sex or the literal "None" both map to the "no_sex" sprite; any other value
            // is used directly as the sprite name.
            sprite_sex.spriteName = dtoFriend.Sex.IsNullOrEmpty() || dtoFriend.Sex.Equals("None") ? "no_sex" : dtoFriend.Sex;
            // An empty nationality falls back to the "Other" sprite.
            sprite_nationality.spriteName = dtoFriend.Nationality.IsNullOrEmpty() ? "Other" : dtoFriend.Nationality;
            McUsing.SetAvatarBox(sprite_avatar_box, dtoFriend.AvatarBox);
            McUsing.SetGradeDescForCell(sprite_honor, sprite_rank_num, sprite_rank_star, label_honor_title, dtoFriend.LevelScore);

            #region gift
            // Friends keep the gift buttons and lose the add button and triangle. Non-friends keep
            // the add button and lose the gift buttons. The send-message button stays in both
            // cases.
            if (GetRyData<AbsFriendData>().IsFriend(dtoFriend))
            {
                button_add.gameObject.SetActive(false);
                sprite_triangle.gameObject.SetActive(false);
            }
            else
            {
                button_gift_gold.gameObject.SetActive(false);
                button_gift_stamina.gameObject.SetActive(false);
            }
            #endregion
        }

        /// <summary>
        /// Unsubscribes only when the flag records a subscription, and clears the flag first so a
        /// second call does nothing.
        /// </summary>
        public override void DestroyClean()
        {
            if (isRegistedThridHead)
            {
                isRegistedThridHead = false;
                ExRemoveEvent(EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess);
            }
        }

        /// <summary>
        /// Shows the sprite head and hides the texture head, using HeadImage as the sprite name or
        /// "head_000" when it is empty. The head UIButton is retargeted to the sprite so its press
        /// tween and normal sprite match what is on screen.
        /// </summary>
        private void OnLocalHead()
        {
            sprite_friend_head.gameObject.SetActive(true);
            texture_friend_head.gameObject.SetActive(false);
            sprite_friend_head.spriteName = dtoFriend.HeadImage.IsNullOrEmpty() ? "head_000" : dtoFriend.HeadImage;
            uibutton_head.tweenTarget = sprite_friend_head.gameObject;
            uibutton_head.normalSprite = sprite_friend_head.spriteName;
            uibutton_head.defaultColor = Color.white;
        }

        /// <summary>
        /// Without a PngMd5, the local sprite head is drawn at once. With one, the cell only
        /// subscribes and waits, and the head is drawn when OnThridHeadSuccess fires.
        /// </summary>
        private void ShowTextureOrSpriteHead()
        {
            if (dtoFriend.PngMd5.IsNullOrEmpty())
            {
                OnLocalHead();
            }
            else
            {
                if (!isRegistedThridHead)
                {
                    StaticWatchEvent(EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess);
                    isRegistedThridHead = true;
                }
            }
        }

        /// <summary>
        /// Runs on every Data_GetThridHeadSuccess event, so it looks up the texture by this
        /// friend's UserId. A null result falls back to the local sprite head.
        /// </summary>
        private void OnThridHeadSuccess(RyEventData eventData)
        {
            var thrid = GetRyData<McThridHeadData>().GetThridHead(dtoFriend.UserId);
            if (thrid != null)
            {
                sprite_friend_head.gameObject.SetActive(false);
                texture_friend_head.gameObject.SetActive(true);
                texture_friend_head.mainTexture = thrid;
                uibutton_head.tweenTarget = texture_friend_head.gameObject;
                // The texture's name is stored as normalSprite so the UIButton's idle state refers
                // to the visible image.
                uibutton_head.normalSprite = texture_friend_head.mainTexture.name;
                uibutton_head.defaultColor = Color.white;
            }
            else
            {
                OnLocalHead();
            }
        }

        private void OnClickButtonHead()
        {
            // Requests the other player's visiting card by nickname.
            GetRyData<AbsUserData>().RequestOtherVistingCard(dtoFriend.NickName);
        }

        private void OnClickButtonGiftGold()
        {
            // The sender needs at least one gold of their own; with less, a float tip is shown and
            // nothing is sent.
            int count = GetRyData<AbsUserData>().DtoUserExtend.GoldCount;
            if (count < 1)
            {
                this.ExIssueEvent(EventCode.View_CreateFloatTip, "金币不足无法赠送");
                return;
            }

            DtoMail dtoMail = CreateDtoMail();
            // Each gift sends exactly one gold. The success tip and pay sound run only in the
            // SendMail callback, after the click sound played just below.
            dtoMail.GoldCount = 1;
            dtoMail.ContentDesc = "赠送金币";
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
            GetRyData<AbsMailData>().SendMail(dtoMail, () =>
            {
                this.ExIssueEvent(EventCode.View_CreateFloatTip, "成功赠送金币");
                PlaySoundEffect();
            }, dtoFriend.UserId);

            return;
        }

        private void PlaySoundEffect()
        {
            McUsing.SendSoundEffect(this, "soundeffect_pay");

        }

        /// <summary>
        /// Same flow as the gold gift, but it checks and sends one stamina.
        /// </summary>
        private void OnClickButtonGiftStamina()
        {
            int count = GetRyData<AbsUserData>().DtoUserExtend.StaminaCount;
            if (count < 1)
            {
                this.ExIssueEvent(EventCode.View_CreateFloatTip, "体力不足无法赠送");
                return;
            }
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
            DtoMail dtoMail = CreateDtoMail();
            dtoMail.StaminaCount = 1;
            dtoMail.ContentDesc = "赠送体力";
            GetRyData<AbsMailData>().SendMail(dtoMail, () =>
            {
                this.ExIssueEvent(EventCode.View_CreateFloatTip, "成功赠送体力");
                PlaySoundEffect();
			}, dtoFriend.UserId);
        }

        private void OnClickButtonSendMessage()
        {
            // Opens the mail composer addressed to this friend by nickname and UserId, passing
            // null as the middle argument.
            this.ExIssueEvent(EventCode.View_OpenSendMailContent, new SendMailToHowInfo(dtoFriend.NickName, null, dtoFriend.UserId));
        }

        /// <summary>
        /// Refuses locally when the player is already a friend or the entry carries the current
        /// user's own nickname. Otherwise it opens a confirmation dialog and sends the request only
        /// from its confirm callback.
        /// </summary>
        private void OnClickButtonAdd()
        {
            string selfName = GetRyData<AbsUserData>().DtoUserExtend.NickName;
            if (GetRyData<AbsFriendData>().IsFriend(dtoFriend))
            {
                this.ExIssueEvent(EventCode.View_CreateFloatTip, "已经是好友不能重复添加");
            }
            else if(dtoFriend.NickName.Equals(selfName))
            {
                this.ExIssueEvent(EventCode.View_CreateFloatTip, "不能向自己发起申请");
            }
            else
            {
                RyViewDialogInfo ryViewDialogInfo = new RyViewDialogInfo("申请添加好友", dtoFriend.NickName, null, () =>
                {
					// Sends Friend_AddFriend with the target nickname. The reply's error code
					// picks a float tip for success, an existing application or an existing
					// friendship; other codes have no case here.
					RyAbsProtocol.Init(McLogicCode.Friend_AddFriend).AppendData("targetNickName", dtoFriend.NickName).SendProtocol(newap=>
					{
						newap.ErrorCode.Swith(newap)
						.Case(RyErrorCode.Common_Success.Value, ap =>
						{
							this.ExIssueEvent(EventCode.View_CreateFloatTip, "成功发送添加好友申请");
						})
						.Case(McErrorCode.FRIEND_APPLY_EXIST.Value, ap =>
						{
							this.ExIssueEvent(EventCode.View_CreateFloatTip, "您已经发送过好友申请了。");
						})
						.Case(McErrorCode.FRIEND_FRIENDS_EXIST.Value, ap =>
						{
							this.ExIssueEvent(EventCode.View_CreateFloatTip, "已经是好友不能重复添加");
						}).Default(null);
					});
                },
                false, true, true);
                // The dialog is raised through a static event rather than opened directly by the
                // cell.
                StaticIssueEvent(EventCode.View_OpenDialogWithBlueBackground, ryViewDialogInfo);
            }
        }

        /// <summary>
        /// Builds a mail from the current user to this friend with the sender's name, head image,
        /// PNG head hash and id filled in. Content and both counts start empty or zero, and each
        /// caller sets the one item it gifts.
        /// </summary>
        private DtoMail CreateDtoMail()
        {
            DtoUserExtend dtoUserExtend = GetRyData<AbsUserData>().DtoUserExtend;
            DtoMail dtoMail = new DtoMail()
            {
                SenderNickName = dtoUserExtend.NickName,
                SenderHeadImage = dtoUserExtend.HeadImage,
                ReceiverNickName = dtoFriend.NickName,
                SenderPngMd5 = dtoUserExtend.PngHeadMd5,
                SenderUserID = dtoUserExtend.Id,
                ContentDesc = null,
                GoldCount = 0,
                StaminaCount = 0
            };
            return dtoMail;
        }
        #endregion
        #region common
        #endregion
    }
}
