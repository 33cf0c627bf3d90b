/*
 * Lets the player write a private message with a title and body and send it to the user named in
 * the view's event data. OnClickOk builds a mail from the inputs and the cached sender profile and
 * sends it with the receiver's id and user name. On success the cached user profile is replaced
 * with the one the server returns, and the view closes. Separate handlers keep intellect and
 * stamina counters between zero and the player's own amounts, showing a tip when the upper limit
 * is reached.
 */
using System.Security.Policy;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.View;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;
using Share_mc.Protocol;
using System;
using Rycommon.Event;

public class ViewSendMailContent : RyViewBase
{
    [ThreadStatic]
    private static ViewSendMailContent _instance;

    private UIInput input_mail_content;
    private UIInput input_mail_title;

    private RyUEButton button_ok;
    private RyUEButton button_cancel;

    private ViewSendMailContent()
        : base("view_send_mail_content", false, Velmelor.View.RyViewType.Normal,
            ImplViewId.ViewSendMailContent, ViewHasFixedType.Have, false, false) {
    }

    public static ViewSendMailContent Instance
    {
        get { return _instance ?? (_instance = new ViewSendMailContent()); }
    }


    /// <summary>
    ///     初始化一般数据
    /// </summary>
    protected override void InitData() {
        // Expects Data to be a RyEventData carrying a SendMailToHowInfo; the sender profile cached
        // here feeds both the counters and OnClickOk.
        var ryEventData = Data as RyEventData;
        var sendinfo = ryEventData.Data as SendMailToHowInfo;
        ReceiverInfo = sendinfo;
        userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
    }
    /// <summary>
    /// Amounts chosen to send; the Up and Down handlers keep each one between 0 and the player's
    /// current count.
    /// </summary>
    int IntellectSendCount;
    int StaminaSendCount;
    SendMailToHowInfo ReceiverInfo;
    DtoUserExtend userExtend;
    /// <summary>
    ///     初始化需要外部元素(其他View)的UICom
    /// </summary>
    protected override void InitExternalUiElement() {
    }

    /// <summary>
    ///     初始化自身UI部件
    /// </summary>
    protected override void InitFixdeElement() {
        input_mail_content = GetElement<UIInput>("input_mail_content");
        input_mail_title = GetElement<UIInput>("input_mail_title");
        button_ok = GetElement<RyUEButton>("button_ok");
        button_cancel = GetElement<RyUEButton>("button_cancel");
    }

    /// <summary>
    ///     动态生成UI部件
    /// </summary>
    protected override void InitDynamicElement() {
    }

    /// <summary>
    ///     隶属于自身的基础性事件注册
    /// </summary>
    protected override void RegisterFixedEvent() {
        button_cancel.OnClicked = OnClickCancel;
        button_ok.OnClicked = OnClickOk;
    }

    /// <summary>
    ///     动态事件注册
    /// </summary>
    protected override void RegisterDynamicEvent() {
    }

    /// <summary>
    ///     外部事件注册
    /// </summary>
    protected override void RegisterExternalEvent() {
    }

    /// <summary>
    ///     Draws the fixed view.
    /// </summary>
    protected override void DrawFixedView() {
        SetRyLabelForIl8n("label_title", "写私信");
        SetRyLabelForIl8n("label_ok", "发送");
        SetRyLabelForIl8n("label_cancel", "取消");
    }

    /// <summary>
    ///     Draws the dynamic view.
    /// </summary>
    protected override void DrawDynamicView() {
    }
    void OnClickIntellectDown()
    {
        if(IntellectSendCount > 0)
        {
            IntellectSendCount--;
            OnIntellectChange();
        }
        
    }
    void OnClickIntellectUp()
    {
        // Example: with IntellectCount 2, two clicks raise the count to 2 and a third click only
        // shows the tip.
        if (IntellectSendCount < userExtend.IntellectCount)
         { IntellectSendCount++; OnIntellectChange(); }
        else this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "智力不足");
    }
    void OnClickStaminaDown()
    {
        if (StaminaSendCount > 0)
        {
            StaminaSendCount--;
            OnStaminaChange();
        }

    }
    void OnClickStaminaUp()
    {
        if (StaminaSendCount < userExtend.StaminaCount)
        { StaminaSendCount++; OnStaminaChange(); }
        else this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "体力不足");
    }
    void OnIntellectChange()
    {
    }
    void OnStaminaChange()
    {
    }
    void OnClickCancel()
    {
        CloseAndReturn();
    }

    void OnClickOk()
    {
        var mail = new DtoMail();
        mail.ContentDesc = input_mail_content.value;
        // The mail carries no gold or stamina, only text and sender details.
        mail.GoldCount = 0;
        mail.StaminaCount = 0;
        mail.SenderNickName = userExtend.NickName;
        mail.SenderHeadImage = userExtend.HeadImage;
        mail.SenderPngMd5 = userExtend.PngHeadMd5;
        mail.SenderUserID = userExtend.Id;
        mail.ReceiverNickName = ReceiverInfo.NickName;
        mail.Title = input_mail_title.value;
       // The receiver's id and user name travel as extra data beside the mail; only the success
       // code is handled, and any other code is ignored.
       RyAbsProtocol.Init(McLogicCode.Mail_SendMail,mail).AppendData("TargetID",ReceiverInfo.UserID).AppendData("TargetUserName",ReceiverInfo.UserName).SetIsCloseOpsat(false).SendProtocol(protocol=>
           {
               protocol.ErrorCode.Swith(protocol).Case(RyErrorCode.Common_Success.Value,s =>
               {
                   // On success the HTTP module is force-closed before the updated profile from
                   // the reply replaces the cached one.
                   RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                   var userExtendnew = s.GetMessage<DtoUserExtend>();
                   RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = userExtendnew;
                   CloseAndReturn();
                   this.ExIssueEvent(RyEventCode.View_CreateFloatTip,"发送成功");


               } ).Default(null);
           });
       
    }
   
    

   
}

/// <summary>
/// Identifies the receiver; a user name or a user id must be given, with -1 meaning no id.
/// </summary>
public class SendMailToHowInfo
{
    public string NickName;
    public string UserName;
    public int UserID;
    public SendMailToHowInfo()
    {
        
    }
    public SendMailToHowInfo(string nickName, string userName = null, int userID = -1)
    {
        NickName = nickName;
        UserName = userName;
        UserID = userID;
        // Throws when neither is supplied: for example, new SendMailToHowInfo("nick") has no user
        // name and id -1, so it throws.
        if (UserName.IsNullOrEmpty() && UserID == -1)
        {
            throw new Exception("并没有传入账号或者账号id");
        }
    }
   
}
