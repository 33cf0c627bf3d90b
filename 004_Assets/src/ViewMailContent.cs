/*
 * Shows a single player mail passed in through the view's event data. The view switches between a
 * gift layout and a plain-message layout depending on whether the mail carries gold, stamina or
 * intellect. It also records that choice in ExtraData under "isMailGift". The buttons either
 * delete the mail through AbsMailData, close the view, or raise an event to open the send-mail
 * view addressed back to the sender.
 */
using UnityEngine;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Frame;
using Velmelor.Extend;
using Velmelor.UIExtendFrame;
using Velmelor.View.Ngui;
using Velmelor.UIExtendFrame.Ngui;
using Rycommon.Event;
using Implement;
using Rycommon;

/// <summary>
/// Lazily created singleton, like ViewMail, holding the mail currently on screen.
/// </summary>
public class ViewMailContent : Velmelor.View.Ngui.RyViewBase {
    /// <summary>
    /// Each thread keeps its own instance.
    /// </summary>
    [System.ThreadStaticAttribute]
    private static ViewMailContent _instance;
    private UILabel label_mail_content;
    private UILabel label_mail_title;
    private UILabel label_left_count;
    private UILabel label_ensure;
    private UILabel label_title;
    private UISprite sprite_left;
    private UISprite sprite_background_out_line;
    private Velmelor.UIExtendFrame.Ngui.RyUEButton button_ensure;
    private Velmelor.UIExtendFrame.Ngui.RyUEButton button_reply;
    private UIScrollView scroll_view_content;
    private UIWidget widget_content;
    private Com.Dorvilio.Model.McProtobufMessage.DtoMail dtoMail;
    private ViewMailContent() : base("view_mail_content", false, Velmelor.View.RyViewType.Normal, Implement.View.ImplViewId.ViewMailContent, ViewHasFixedType.Have, false, true, false, null) {
    }
    public static ViewMailContent Instance {
        get {
            if (_instance == null) {
                _instance = new ViewMailContent();
            }
            return _instance;
        }
    }
    /// <summary>
    /// Expects Data to be an RyEventData carrying a DtoMail. Both casts use "as", so any other
    /// payload leaves dtoMail null, and DrawFixedView then throws when it reads it.
    /// </summary>
    protected override void InitData() {
        var eventData = Data as Rycommon.Event.RyEventData;
        dtoMail = eventData.Data as Com.Dorvilio.Model.McProtobufMessage.DtoMail;
    }
    protected override void InitExternalUiElement() {
    }
    protected override void InitFixdeElement() {
        label_mail_content = this.GetElement<UILabel>("label_mail_content");
        label_mail_title = this.GetElement<UILabel>("label_mail_title");
        label_left_count = this.GetElement<UILabel>("label_left_count");
        label_ensure = this.GetElement<UILabel>("label_ensure");
        sprite_left = this.GetElement<UISprite>("sprite_left");
        sprite_background_out_line = this.GetElement<UISprite>("sprite_background_out_line");
        button_ensure = this.GetElement<Velmelor.UIExtendFrame.Ngui.RyUEButton>("button_ensure");
        button_reply = this.GetElement<Velmelor.UIExtendFrame.Ngui.RyUEButton>("button_reply");
        widget_content = this.GetElement<UIWidget>("widget_content");
    }
    protected override void InitDynamicElement() {
    }
    protected override void RegisterFixedEvent() {
        button_ensure.OnClicked = OnClickEnsure;
        button_reply.OnClicked = OnClickReply;
    }
    protected override void RegisterDynamicEvent() {
    }
    protected override void RegisterExternalEvent() {
    }
    /// <summary>
    /// A mail with all three amounts at zero gets the plain layout and isMailGift -1; any non-zero
    /// amount gets the gift layout and 1.
    /// </summary>
    protected override void DrawFixedView() {
        //Il8n
        if (dtoMail.GoldCount == 0 && dtoMail.StaminaCount == 0 && dtoMail.IntellectCount == 0) {
            OnNoGift();
            Velmelor.Frame.RyAbsFrame.GetRyData<ExtraData>().SaveData<int>("isMailGift", -1);
        } else {
            OnHaveGift();
            Velmelor.Frame.RyAbsFrame.GetRyData<ExtraData>().SaveData<int>("isMailGift", 1);

        }
        SetRyLabelForIl8n("label_title", "玩家邮件");
        SetRyLabelForIl8n("label_mail_title_tip", "标题");
        SetRyLabelForIl8n("label_mail_content_tip", "内容");
        SetRyLabelForIl8n("label_reply", "回复");
    }
    protected override void DrawDynamicView() {
    }
    protected override void CloseClean() {
    }
    /// <summary>
    /// Only gold and stamina are checked here. When both are zero the mail is deleted, and the view
    /// closes from the delete call; otherwise the view just closes.
    /// </summary>
    private void OnClickEnsure() {
        if (dtoMail.GoldCount == 0 && dtoMail.StaminaCount == 0) {
            DeleteMail();
        } else {
            CloseAndReturn();
        }
    }
    /// <summary>
    /// Raises the open-send-mail event prefilled with the sender's nickname and user id.
    /// </summary>
    private void OnClickReply() {
        Velmelor.Extend.RyUnityExtend.ExIssueEvent(this, EventCode.View_OpenSendMailContent, new SendMailToHowInfo(dtoMail.SenderNickName, null, dtoMail.SenderUserID));
    }
    private void DeleteMail() {
        Velmelor.Frame.RyAbsFrame.GetRyData<AbsMailData>().RequestDeleteMail(dtoMail.Id, null, CloseAndReturn);
    }
    /// <summary>
    /// Hides reply, content and the ensure button, and shows only the first non-zero amount in the
    /// order intellect, gold, stamina. For example, Intellect 0, Gold 30, Stamina 5 shows "gold"
    /// and "x 30".
    /// </summary>
    private void OnHaveGift() {
        button_reply.gameObject.SetActive(false);
        // With no title, NGUI markup builds one: [FFFF00] colours the nickname, [b] bolds it, and
        // [-] resets the colour before the localized text.
        label_mail_title.text = dtoMail.Title.IsNullOrEmpty() ? string.Format("[FFFF00][b]{0}[/b][-] {1}", dtoMail.SenderNickName, McUsing.GetIl8N("给您赠送了礼物")) : dtoMail.Title;
        label_ensure.text = McUsing.GetIl8N("确定");
        widget_content.gameObject.SetActive(false);
        button_ensure.gameObject.SetActive(false);
        if (dtoMail.IntellectCount != 0) {
            sprite_left.spriteName = "intellect";
            label_left_count.text = "x " + dtoMail.IntellectCount;
        } else if (dtoMail.GoldCount != 0) {
            sprite_left.spriteName = "gold";
            label_left_count.text = "x " + dtoMail.GoldCount;
        } else if (dtoMail.StaminaCount != 0) {
            sprite_left.spriteName = "stamina";
            label_left_count.text = "x " + dtoMail.StaminaCount;
        }
        label_mail_content.text = dtoMail.ContentDesc;
    }
    /// <summary>
    /// The plain layout shows the content widget, hides the reward icon, and resizes the outline to
    /// 840 to fit. The ensure label is set to the localized delete caption.
    /// </summary>
    private void OnNoGift() {
        widget_content.gameObject.SetActive(true);
        sprite_left.gameObject.SetActive(false);
        sprite_background_out_line.height = 840;
        label_ensure.text = McUsing.GetIl8N("删除");
        if (dtoMail.Title.IsNullOrEmpty()) {
            label_mail_title.text = string.Format("[FFFF00][b]{0}[/b][-] {1}", dtoMail.SenderNickName, McUsing.GetIl8N("给您发送了私信"));
        } else {
            label_mail_title.text = dtoMail.Title;
        }
        label_mail_content.text = dtoMail.ContentDesc;
    }
}
