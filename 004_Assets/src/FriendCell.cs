/*
 * Shows one friend record in a list cell and wires the row's buttons to friend actions. GetElement
 * looks up the child widgets once, InitData takes the DtoFriend from the GridItemBase data, and
 * Draw fills labels and sprites from it, so Draw depends on both having run first. The head
 * picture is either a named sprite or a downloaded texture: when the friend has a PngMd5 the cell
 * subscribes once to the head-download event and re-checks on each notification, and DestroyClean
 * removes that subscription. Button handlers send add and delete requests through RyAbsProtocol
 * and gift mails through AbsMailData, and report results as float tips.
 */
using Implement;
using Rycommon;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using UnityEngine;

public class FriendCell : RyCell {
    /// <summary>
    /// Set by InitData from the grid item's data; every handler and Draw read the friend from here,
    /// so they act on whatever record the last InitData call picked up.
    /// </summary>
    Com.Dorvilio.Model.McProtobufMessage.DtoFriend dtoFriend;

    private FriendCell() { }

    UITexture texture_friend_head;
    UISprite sprite_friend_head;
    UILabel label_friend_name, label_exp_title;
    UISprite sprite_honor, sprite_avatar_box;
    UILabel label_honor_title;
    UISprite sprite_sex, sprite_nationality,sprite_rank_num,sprite_rank_star;
    /// <summary>
    /// Guards GetElement so widget lookup and handler binding happen only on the first call, even
    /// if the cell is reused.
    /// </summary>
    bool IsInit;
    /// <summary>
    /// Every button except button_head is optional and stays null when its child is absent from the
    /// prefab.
    /// </summary>
    RyUEButton button_head, button_gift_gold, button_gift_stamina, button_delete, button_add,button_send_message;
    GridItemBase gridItemBase;
    UIButton uibutton_head;

    /// <summary>
    /// The label, sprite, texture and head-button paths are looked up without a null check, so
    /// these children are required in the prefab; the action buttons below are looked up with
    /// checks.
    /// </summary>
    protected override void GetElement() {
        if (!IsInit) {
            gridItemBase = GetComponent<GridItemBase>();
            label_friend_name = transform.FindChild("label_friend_name").GetComponent<UILabel>();
            sprite_friend_head = transform.FindChild("button_head/sprite_friend_head").GetComponent<UISprite>();
            texture_friend_head = transform.FindChild("button_head/texture_friend_head").GetComponent<UITexture>();
            label_honor_title = transform.FindChild("sprite_honor/label_honor_title").GetComponent<UILabel>();
            label_exp_title = transform.FindChild("label_exp_title").GetComponent<UILabel>();
            sprite_honor = transform.FindChild("sprite_honor").GetComponent<UISprite>();
            sprite_sex = transform.FindChild("sprite_sex").GetComponent<UISprite>();
            sprite_nationality = transform.FindChild("sprite_nationality").GetComponent<UISprite>();
            sprite_avatar_box = transform.FindChild("button_head/sprite_avatar_box").GetComponent<UISprite>();
            sprite_rank_num = transform.FindChild("sprite_honor/sprite_rank_num").GetComponent<UISprite>();
            sprite_rank_star = transform.FindChild("sprite_honor/sprite_rank_star").GetComponent<UISprite>();

            // A missing action-button child leaves its field null and that button unwired, so the
            // same script works on layouts that omit some of them.
            Transform gold = transform.FindChild("button_gift_gold");
            Transform stamina = transform.FindChild("button_gift_stamina");
            Transform del = transform.FindChild("button_delete");
            Transform add = transform.FindChild("button_add");
            Transform send = transform.FindChild("button_send_message");
            button_head = transform.FindChild("button_head").GetComponent<RyUEButton>();

            // Kept so the head methods can point the button's tween target and normal sprite at
            // whichever of the sprite or the texture is currently visible.
            uibutton_head = button_head.GetUiButton();

            if (add != null) {
                button_add = add.GetComponent<RyUEButton>();
            }
            if (stamina != null) {
                button_gift_stamina = stamina.GetComponent<RyUEButton>();
            }
            if (gold != null) {
                button_gift_gold = gold.GetComponent<RyUEButton>();               
            }
            if (del != null) {
                button_delete = del.GetComponent<RyUEButton>();
                
            }
            if (send != null) {
                button_send_message = send.GetComponent<RyUEButton>();
                // The send-message handler is attached whenever the child exists, while the four
                // buttons below also need their GameObject to be active at first init; because
                // IsInit stops this block from running again, a button hidden at that moment keeps
                // no handler.
                button_send_message.OnClicked = SendFriendMessage;
            }
            if (button_delete != null && button_delete.gameObject.activeSelf) {
                button_delete.OnClicked = OnDeleteClick;
            }
            if (button_gift_gold != null && button_gift_gold.gameObject.activeSelf) {
                button_gift_gold.OnClicked = OnGiftClickGiftGold;
            }

            if (button_gift_stamina != null && button_gift_stamina.gameObject.activeSelf) {
                button_gift_stamina.OnClicked = OnClickGiftStamina;
            }
            if (button_add != null && button_add.gameObject.activeSelf) {
                button_add.OnClicked = OnClickAdd;
            }

            IsInit = true;
        }
    }
    protected override void InitData() {
        // The as-cast leaves dtoFriend null when the grid item holds some other type.
        dtoFriend = gridItemBase.data as Com.Dorvilio.Model.McProtobufMessage.DtoFriend;

    }

    protected override void Draw() {
        label_friend_name.text = dtoFriend.NickName;
        ShowTextureOrSpriteHead();        
        // The level number is inserted as {0} inside NGUI colour markup, so ExpLevel 12 renders
        // "Lv." followed by 12 in that colour, after passing through McUsing.GetIl8N.
        label_exp_title.text = McUsing.GetIl8N("Lv.[FFF001FF]{0}[-]", dtoFriend.ExpLevel.ToString());
        button_head.OnClicked = OnClickHead;
        sprite_honor.spriteName = dtoFriend.LevelType;
        // A null, empty or "None" Sex falls back to the "no_sex" sprite; any other value is used
        // directly as a sprite name, as is Nationality, which falls back to "Other" when empty.
        sprite_sex.spriteName = (dtoFriend.Sex.IsNullOrEmpty() || dtoFriend.Sex.Equals("None")) ? "no_sex" : dtoFriend.Sex;
        sprite_nationality.spriteName = (dtoFriend.Nationality.IsNullOrEmpty()) ? "Other" : dtoFriend.Nationality;
        McUsing.SetAvatarBox(sprite_avatar_box, dtoFriend.AvatarBox);

        // Rank visuals come from LevelScore; the honor sprite, rank number, rank star and title
        // label are all handed to McUsing.SetGradeDescForCell.
        McUsing.SetGradeDescForCell(sprite_honor, sprite_rank_num, sprite_rank_star, label_honor_title,dtoFriend.LevelScore);
    }
    /// <summary>
    /// Records whether this cell is subscribed to Data_GetThridHeadSuccess, so repeated draws
    /// subscribe only once and DestroyClean knows whether to unsubscribe.
    /// </summary>
    bool isRegistedThridHead;
    /// <summary>
    /// An empty PngMd5 means the local sprite head. Otherwise the cell subscribes once, then calls
    /// OnThridHeadSuccess(null) right away, which shows the texture if it is already cached or the
    /// sprite until a later event brings it.
    /// </summary>
    void ShowTextureOrSpriteHead() {
        if (dtoFriend.PngMd5.IsNullOrEmpty()) {
            OnLocalHead();
        } else {
            if (!isRegistedThridHead) {
                RyAbsFrame.StaticWatchEvent(EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess, null);
                isRegistedThridHead = true;
            }
            OnThridHeadSuccess(null);
        }
    }
    /// <summary>
    /// Hides the texture and shows the sprite, using HeadImage or "head_000" when it is empty, and
    /// retargets the UIButton so its hover and press states act on the visible sprite with a white
    /// base colour.
    /// </summary>
    void OnLocalHead() {
        sprite_friend_head.gameObject.SetActive(true);
        texture_friend_head.gameObject.SetActive(false);
        sprite_friend_head.spriteName = dtoFriend.HeadImage.IsNullOrEmpty() ? "head_000" : dtoFriend.HeadImage;
        uibutton_head.tweenTarget = sprite_friend_head.gameObject;
        uibutton_head.normalSprite = sprite_friend_head.spriteName;
        uibutton_head.defaultColor = Color.white;
    }
    /// <summary>
    /// Checks run in order: already a friend in the local AbsFriendData, then a nickname equal to
    /// the current user's. Each shows a tip and stops. Otherwise a dialog opens whose confirm
    /// callback sends Friend_AddFriend with targetNickName and passes the reply to
    /// OnAddFriendResult.
    /// </summary>
    void OnClickAdd() {
        SoundEffectClick();
        string nickName = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName;
        if (RyAbsFrame.GetRyData<AbsFriendData>().IsFriend(dtoFriend)) {
            ExIssueEvent(EventCode.View_CreateFloatTip, "已经是好友不能重复添加");
        } else if (dtoFriend.NickName.Equals(nickName)) {
            ExIssueEvent(EventCode.View_CreateFloatTip, "不能向自己发起申请");
        } else {
            RyViewDialogInfo dialogInfo = new RyViewDialogInfo("申请添加好友", dtoFriend.NickName, null, () => { RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Friend_AddFriend).AppendData("targetNickName", dtoFriend.NickName).SendProtocol(OnAddFriendResult); }, false,true,true);
            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenDialogWithBlueBackground, dialogInfo, null, null);
        }
    }


    /// <summary>
    /// Asks AbsUserData to request the visiting card for this friend's nickname.
    /// </summary>
    void OnClickHead() {
        RyAbsFrame.GetRyData<AbsUserData>().RequestOtherVistingCard(dtoFriend.NickName);
    }

    /// <summary>
    /// Unsubscribes the head-download event and clears the flag, so a cell drawn again later
    /// subscribes afresh.
    /// </summary>
    public override void DestroyClean() {
        if (isRegistedThridHead) {
            isRegistedThridHead = false;
            RyAbsFrame.ExRemoveEvent(EventCode.Data_GetThridHeadSuccess, OnThridHeadSuccess, null);
        }        
    }

    /// <summary>
    /// Ignores the event payload and looks up this friend's texture by UserId, so any head-download
    /// notification re-checks this cell. A null result falls back to the local sprite head.
    /// </summary>
    void OnThridHeadSuccess(RyEventData eventData) {
        Texture2D texture = RyAbsFrame.GetRyData<McThridHeadData>().GetThridHead(dtoFriend.UserId);
        if (texture != null) {
            sprite_friend_head.gameObject.SetActive(false);
            texture_friend_head.gameObject.SetActive(true);
            texture_friend_head.mainTexture = texture;
            uibutton_head.tweenTarget = texture_friend_head.gameObject;
            uibutton_head.normalSprite = texture_friend_head.mainTexture.name;
            uibutton_head.defaultColor = Color.white;
        } else {
            OnLocalHead();
        }
    }

    /// <summary>
    /// Only opens a confirmation dialog; DoDelete runs from its confirm callback.
    /// </summary>
    void OnDeleteClick() {
        RyViewDialogInfo dialogInfo = new RyViewDialogInfo("是否删除好友?",dtoFriend.NickName,null,DoDelete,true,true,true);
        ExIssueEvent(EventCode.View_OpenDialogWithBlueBackground, dialogInfo);
        SoundEffectClick();
    }

    /// <summary>
    /// The DtoDeleteFriend only holds the nickname for the reply callback, while the request
    /// carries it as targetNickName data. On success the friend is removed locally,
    /// FriendDateChange is raised and a tip is shown; other error codes change nothing locally and
    /// show nothing.
    /// </summary>
    void DoDelete() {
        Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend dtoDeleteFriend = new Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend();
        dtoDeleteFriend.TargetNickName = dtoFriend.NickName;
        RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Friend_DeleteFriend)
        .AppendData("targetNickName", dtoFriend.NickName)
        .SendProtocol((protocol => {
            if (protocol.ErrorCode == Rycommon.BaseType.InheritEnum.RyErrorCode.Common_Success.Value) {
                RyAbsFrame.GetRyData<AbsFriendData>().DelFriend(dtoDeleteFriend.TargetNickName);
                RyAbsFrame.GetRyData<AbsFriendData>().FriendDateChange();
                ExIssueEvent(EventCode.View_CreateFloatTip, "成功删除好友");
            }
        }));
    }

    private void SendFriendMessage() {
        ExIssueEvent(EventCode.View_OpenSendMailContent, new SendMailToHowInfo(dtoFriend.NickName, null, dtoFriend.UserId));
    }

    private void SoundEffectClick() {
        McUsing.SendSoundEffect(this, "soundeffect_click_new");
    }

    /// <summary>
    /// Needs at least 1 stamina, so a StaminaCount of 0 shows a tip and returns before any sound
    /// plays. The mail carries exactly 1 stamina, and the success callback shows a tip and plays
    /// the pay sound.
    /// </summary>
    void OnClickGiftStamina() {
        int currentStamina = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.StaminaCount;       
        if (currentStamina<1) {
            ExIssueEvent(EventCode.View_CreateFloatTip,"体力不足无法赠送");
            return;
        }
        SoundEffectClick();
        Com.Dorvilio.Model.McProtobufMessage.DtoMail dtoMail = CreateDtoMail();
        dtoMail.StaminaCount = 1;
        dtoMail.ContentDesc = "赠送体力";        
        RyAbsFrame.GetRyData<AbsMailData>().SendMail(dtoMail, () => {
            ExIssueEvent(EventCode.View_CreateFloatTip, "成功赠送体力");
            PlaySoundEffect();
        }, dtoFriend.UserId);
    }

    /// <summary>
    /// Same flow as the stamina gift, with a gold check, GoldCount 1 and a gold tip; the click
    /// sound also plays only after the check passes.
    /// </summary>
    void OnGiftClickGiftGold() {
        int currentGold = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.GoldCount;
        if (currentGold< 1) {
            ExIssueEvent(EventCode.View_CreateFloatTip, "金币不足无法赠送");
            return;
        }
        Com.Dorvilio.Model.McProtobufMessage.DtoMail dtoMail = CreateDtoMail();
        dtoMail.GoldCount = 1;
        dtoMail.ContentDesc = "赠送金币";
        McUsing.SendSoundEffect(this, "soundeffect_click_new");
        RyAbsFrame.GetRyData<AbsMailData>().SendMail(dtoMail, () => {
            ExIssueEvent(EventCode.View_CreateFloatTip, "成功赠送金币");
            PlaySoundEffect();
        }, dtoFriend.UserId);

    }

    /// <summary>
    /// Sender fields come from the current user's DtoUserExtend and the receiver from this friend;
    /// amounts start at zero and ContentDesc at null, so each gift caller sets only the one it
    /// sends.
    /// </summary>
    Com.Dorvilio.Model.McProtobufMessage.DtoMail CreateDtoMail() {
        Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend DtoUserExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;        
        Com.Dorvilio.Model.McProtobufMessage.DtoMail dtoMail = new Com.Dorvilio.Model.McProtobufMessage.DtoMail {
            SenderNickName = DtoUserExtend.NickName,
            SenderHeadImage = DtoUserExtend.HeadImage,
            ReceiverNickName = dtoFriend.NickName,
            SenderPngMd5 = DtoUserExtend.PngHeadMd5,
            SenderUserID = DtoUserExtend.Id,
            ContentDesc = null,
            GoldCount = 0,
            StaminaCount = 0,
        };
        return dtoMail;
    }

    /// <summary>
    /// Maps the reply code to a tip for success, an existing application, or an existing
    /// friendship; other codes have no case and Default is given no handler.
    /// </summary>
    void OnAddFriendResult(RyAbsProtocol protocol) {
        ushort err = protocol.ErrorCode;
        err.Swith(protocol)
            .Case(Rycommon.BaseType.InheritEnum.RyErrorCode.Common_Success.Value, ap => {
                this.ExIssueEvent(EventCode.View_CreateFloatTip, "成功发送添加好友申请");
            })
            .Case(Share_mc.Protocol.McErrorCode.FRIEND_APPLY_EXIST.Value, ap => {
                ExIssueEvent(EventCode.View_CreateFloatTip, "您已经发送过好友申请了。");
            })
            .Case(Share_mc.Protocol.McErrorCode.FRIEND_FRIENDS_EXIST.Value, ap => {
                ExIssueEvent(EventCode.View_CreateFloatTip, "已经是好友不能重复添加");
            }).Default();

    }

    /// <summary>
    /// The pay sound, played only from the gift success callbacks.
    /// </summary>
    void PlaySoundEffect() {
        McUsing.SendSoundEffect(this, "soundeffect_pay");
    }
}
