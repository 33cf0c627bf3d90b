/*
 * Runs a login screen that either resumes the player's previous login or offers own-account,
 * WeChat and QQ login. InitData reads a forced display mode from the open event's data and parses
 * the stored last login type. DrawFixedView then uses both to choose between the last-login panel
 * and the mode-choose panel. Every login path sends a Login_Login request; on success the temp
 * token from the response header is published and an EnterGame request follows, whose reply fills
 * app data. Third-party logins run through ShareSDK callbacks hooked in DrawFixedView and cleared
 * in CloseClean, and a successful one stores its type and token in the runtime config for the next
 * resume.
 */
using Com.Dorvilio.Model;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement.View;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Rycommon.Debug;
using Velmelor.Data;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.Manager;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using Share_mc.Protocol;
using System.Collections;
using UnityEngine;

public class ViewLoginModeChoose : RyViewBase
{
    /// <summary>
    /// Passed as the open event's data to override which panel DrawFixedView shows. OriginalLogin
    /// has no branch of its own, so it falls through to the same choice as None.
    /// </summary>
    public enum DefaultShowLoginMode
    {
        None,
        ShowLastLogin,
        ShowLoginModeChoose,
        OriginalLogin
    }

    /// <summary>
    /// Thread-static, so each thread that reads Instance lazily gets its own view object.
    /// </summary>
    [System.ThreadStaticAttribute] static ViewLoginModeChoose m_Instance;

    public static ViewLoginModeChoose Instance
    {
        get
        {
            return m_Instance ?? (m_Instance = new ViewLoginModeChoose());
        }
    }

    readonly RyAbsHttpModule httpModule = RyAbsFrame.GetRyModule<RyAbsHttpModule>();
    readonly RyCustomHeadManager headManager = RyAbsFrame.GetRyManager<RyCustomHeadManager>();

    RyUEButton button_own;
    RyUEButton button_cancel;
    RyUEButton button_last_login;
    RyUEButton button_wechat;
    RyUEButton button_qq;

    UITexture texture_title_chn;
    UITexture texture_title_eng;

    UIWidget widget_mode_choose;
    UIWidget widget_last_login;

    UILabel label_last_login_accout_name;
    UILabel label_version;
    UIPopupList popupList_il8n;
    UISprite sprite_last_login_mode;

    DefaultShowLoginMode CurrentShowLoginMode;

    /// <summary>
    /// Parsed from the stored config string in InitData and read by DrawFixedView and OnLastLogin
    /// to choose the panel and the platform icon.
    /// </summary>
    LastLoginMode LastLoginType;
    #region 第三方登录相关
    cn.sharesdk.unity3d.ShareSDK ssdk;
    string qqUid;
    string qqHeadUrl;
    string wechatHeadUrl;
    #endregion

    public ViewLoginModeChoose() : base("view_login_mode_choose", false, RyViewType.Normal, ImplViewId.ViewLoginModeChoose, ViewHasFixedType.NotHave, true, false, true, null)
    {

    }

    protected override void InitData()
    {
        // Without event data, or with null data, the screen behaves as on first entry (None).
        RyEventData eventData = Data as RyEventData;
        if (eventData != null && eventData.Data != null)
        { // 如果传有强制登录数据
            CurrentShowLoginMode = (DefaultShowLoginMode)eventData.Data;
            RyDebuger.LogError("强制展示模式：" + CurrentShowLoginMode);
        }
        else
        { // 没传默认刚进游戏
            CurrentShowLoginMode = DefaultShowLoginMode.None;
            RyDebuger.LogError("强制展示模式：无");
        }

        U3dRuntimeConfig RtConfig = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig;
        // Enum.Parse throws if the stored string is null or is not a LastLoginMode member name.
        // SaveThridLogin writes this string using type.ToString().
        LastLoginType = (LastLoginMode)System.Enum.Parse(typeof(LastLoginMode), RtConfig.LastLoginType);
        RyDebuger.LogError("上次登录模式：" + LastLoginType);
    }

    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        button_own = GetElement<RyUEButton>("button_own");
        button_cancel = GetElement<RyUEButton>("button_cancel");
        button_last_login = GetElement<RyUEButton>("button_last_login");
        button_wechat = GetElement<RyUEButton>("button_wechat");
        button_qq = GetElement<RyUEButton>("button_qq");

        widget_mode_choose = GetElement<UIWidget>("widget_mode_choose");
        widget_last_login = GetElement<UIWidget>("widget_last_login");

        texture_title_chn = GetElement<UITexture>("texture_title_chn");
        texture_title_eng = GetElement<UITexture>("texture_title_eng");

        label_last_login_accout_name = GetElement<UILabel>("label_last_login_accout_name");
        label_version = GetElement<UILabel>("label_version");
        popupList_il8n = GetElement<UIPopupList>("popuplist_language");
        sprite_last_login_mode = GetElement<UISprite>("sprite_last_login_mode");
    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        button_cancel.OnClicked = OnClickCancel;
        button_last_login.OnClicked = OnClickLastLogin;
        button_own.OnClicked = OnClickOwn;
        button_wechat.OnClicked = OnWechatClick;
        button_qq.OnClicked = OnQQClick;
        // Changes made by the player in the language popup are routed through
        // OnIi8nPopuplistChange. Language changes from elsewhere in the app arrive as
        // App_Il8nChange and are handled by OnIl8nChange.
        EventDelegate.Add(popupList_il8n.onChange, OnIi8nPopuplistChange);

        // This watch is removed in CloseClean, so each open of the view registers it exactly once.
        RyAbsFrame.StaticWatchEvent(RyEventCode.App_Il8nChange, OnIl8nChange, null);
        SetRyLabelForIl8n("label_own", "魔方时空账号");
        SetRyLabelForIl8n("label_wechat", "微信登录");
        SetRyLabelForIl8n("label_qq", "QQ登录");
        SetRyLabelForIl8n("label_last_login", "开始游戏");
        SetRyLabelForIl8n("label_cancel", "注销");
    }

    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }

    protected override void DrawFixedView()
    {
        // Called with null to apply the current language to the titles and the account label
        // before any change event has arrived.
        OnIl8nChange(null);
        // The popup value is the RyIl8nVersion name, so OnIi8nPopuplistChange can parse it back.
        // If this assignment raises onChange, that handler returns early because the version is
        // unchanged.
        popupList_il8n.value = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().CurrentIl8NVersion.ToString();
        label_version.text = "Version: " + U3dRunTimeConfiger.Instance.RtConfig.VersionId;
        // When third-party accounts are off, the QQ and WeChat buttons are hidden and ssdk is
        // never assigned. The click handlers that use ssdk then cannot be reached.
        if (RyAppDataModel.IsOpenThridAccount)
        {
            InitShareSdk();
        }
        else
        {
            button_qq.gameObject.SetActive(false);
            button_wechat.gameObject.SetActive(false);
        }

        // A forced mode wins over the stored login type. ShowLastLogin shows the last-login panel
        // even when LastLoginType is None, which is the case OnLastLogin handles by showing the
        // plain account name.
        if (CurrentShowLoginMode != DefaultShowLoginMode.None)
        {
            if (CurrentShowLoginMode == DefaultShowLoginMode.ShowLastLogin)
            {
                OnLastLogin();
                return;
            }
            else if (CurrentShowLoginMode == DefaultShowLoginMode.ShowLoginModeChoose)
            {
                OnLastLoginEmpty();
                return;
            }
        }
        // Unforced case: a stored None means there is nothing to resume, so the mode-choose panel
        // is shown.
        if (LastLoginType == LastLoginMode.None)
        {
            OnLastLoginEmpty();
        }
        else
        {
            OnLastLogin();
        }
    }

    protected override void DrawDynamicView()
    {
    }

    protected override void InitCompleted()
    {
    }

    protected override void CloseClean()
    {
        // Runs before the mode reset. Its ShareSDK teardown is gated by the same flag that decided
        // whether InitShareSdk ran.
        CleanShareSdk();
        RyAbsFrame.ExRemoveEvent(RyEventCode.App_Il8nChange, OnIl8nChange, null);

        CurrentShowLoginMode = DefaultShowLoginMode.None;
    }

    private void OnIi8nPopuplistChange()
    {
        // Throws if the popup's value is not an RyIl8nVersion name. Reselecting the active
        // language is ignored so that SetCurrentVersion is not called needlessly.
        RyIl8nVersion currentVersion = (RyIl8nVersion)System.Enum.Parse(typeof(RyIl8nVersion), popupList_il8n.value);
        if (currentVersion == RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().CurrentIl8NVersion)
        {
            return;
        }
        Il8NModule.SetCurrentVersion(currentVersion);
    }

    private void OnClickCancel()
    {
        // Only the logout event and the panels change here. The LastLoginType field keeps its
        // value until the next InitData.
        this.ExIssueEvent(EventCode.Data_LogOutCleanData, null, null);
        OnLastLoginEmpty();
        button_cancel.gameObject.SetActive(false);
    }

    private void OnLastLoginEmpty()
    {
        widget_mode_choose.gameObject.SetActive(true);
        widget_last_login.gameObject.SetActive(false);
    }

    private void OnIl8nChange(RyEventData eventData)
    {
        RyIl8nVersion currentVersion = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
        // Any language other than Chinese shows the English title.
        texture_title_chn.gameObject.SetActive(currentVersion == RyIl8nVersion.Chinese);
        texture_title_eng.gameObject.SetActive(currentVersion != RyIl8nVersion.Chinese);

        // The stored user name is passed through the localisation lookup. When OnLastLogin runs
        // later with LastLoginType None, it overwrites this with the raw name.
        label_last_login_accout_name.text = McUsing.GetIl8N(RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.LastUserName);
    }

    private void OnLastLogin()
    {
        widget_mode_choose.gameObject.SetActive(false);
        widget_last_login.gameObject.SetActive(true);
        button_cancel.gameObject.SetActive(true);

        // None here can only arise from a forced ShowLastLogin, since the unforced path in
        // DrawFixedView never calls this with None.
        if (LastLoginType == LastLoginMode.None)
        {
            sprite_last_login_mode.gameObject.SetActive(false);
            label_last_login_accout_name.gameObject.SetActive(true);
            label_last_login_accout_name.text = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.LastUserName;
        }
        else
        {
            sprite_last_login_mode.gameObject.SetActive(true);
            label_last_login_accout_name.gameObject.SetActive(false);

            string spritName = string.Empty;
            // Only QQ and WeChat have icons. Any other type leaves the name empty, so both the
            // icon and the account label end up hidden.
            switch (LastLoginType)
            {
                case LastLoginMode.QQ:
                    spritName = "qq";
                    break;
                case LastLoginMode.WeChat:
                    spritName = "wechat";
                    break;
                default:
                    break;
            }
            if (spritName.IsNullOrEmpty())
            {
                RyDebuger.LogError("上次登录模式是：" + LastLoginType);
                sprite_last_login_mode.gameObject.SetActive(false);
            }
            else
            {
                sprite_last_login_mode.spriteName = spritName;
            }
        }
    }

    private void OnClickLastLogin()
    {
        U3dRuntimeConfig RtConfig = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig;
        // The same stored string is parsed as ThirdChanelType rather than LastLoginMode, so the
        // saved names must exist in both enums (QQ, WeChat). Any value other than NoThird, QQ or
        // WeChat does nothing on click.
        ThirdChanelType LastAccountType = (ThirdChanelType)ThirdChanelType.Parse(typeof(ThirdChanelType), RtConfig.LastLoginType);
        switch (LastAccountType)
        {
            case ThirdChanelType.NoThird: OnOwnAccount(); break;
            case ThirdChanelType.QQ: OnLastQQLogin(); break;
            case ThirdChanelType.WeChat: OnLastWechatLogin(); break;
            default: break;
        }
    }

    private void OnLastQQLogin()
    {
        // The stored third-party token is reused as the QQ user id. qqHeadUrl is only set by
        // QQLogin, so on this path QQLoginScuuess receives whatever that field already holds.
        qqUid = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.LastThridToken;
        DtoAccount dtoAccount = DtoFactory.CreateDtoAccount(null, null, true, qqUid, ThirdChanelType.QQ);
        // Only success is handled here; every other error code goes to Default.
        RyAbsProtocol.Init(McLogicCode.Login_Login, dtoAccount).SendProtocol((protocol) =>
        {
            protocol.ErrorCode.Swith(protocol).Case(RyErrorCode.Common_Success.Value, (s) =>
            {
                QQLoginScuuess(s, qqUid);
            }).Default();
        });
    }

    private void OnLastWechatLogin()
    {
        // The stored token is written to the shared WxOpenId before the request, and
        // WeChatLoginScuuess reads it back from there.
        RyAppDataModel.WxOpenId = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.LastThridToken;
        DtoAccount dtoAccount = DtoFactory.CreateDtoAccount(null, null, true, RyAppDataModel.WxOpenId, ThirdChanelType.WeChat);
        RyAbsProtocol.Init(McLogicCode.Login_Login, dtoAccount).SendProtocol((protocol) =>
        {
            protocol.ErrorCode.Swith(protocol).Case(RyErrorCode.Common_Success.Value, (s) =>
            {
                WeChatLoginScuuess(s, RyAppDataModel.WxOpenId);
            }).Default();
        });
    }

    private void OnOwnAccount()
    {
        U3dRuntimeConfig RtConfig = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig;
        // Lower-cased so that the same name is sent regardless of stored casing. It is passed both
        // as the account and as the id argument.
        string account = RtConfig.LastUserName.ToLower();
        DtoAccount dtoAccount = DtoFactory.CreateDtoAccount(account, RtConfig.LastPassword, false, account, ThirdChanelType.NoThird);
        RyAbsProtocol.Init(McLogicCode.Login_Login, dtoAccount).SetIsCloseOpsat(false).SendProtocol((protocol) =>
        {
            protocol.ErrorCode.Swith(protocol)
            .Case(RyErrorCode.Common_Success.Value, (s) =>
            {
                SeveTempTokenAndSendEnterGame(s);
            })
            .Case(McErrorCode.LOGIN_ACCOUNT_DONT_EXIST.Value, (p) =>
            {
                // On the two known credential errors the HTTP module is force-closed before the
                // dialog is shown. Any other code falls to Default.
                httpModule.ForceClose();
                this.CreateDialogView("您输入的账号不存在，请重新输入或先注册。");
            })
            .Case(McErrorCode.LOGIN_ACCOUNT_DONT_MATCH.Value, (p) =>
            {
                httpModule.ForceClose();
                this.CreateDialogView("密码错误，请重新输入!");
            })
            .Default();
        });
    }

    private void SeveTempTokenAndSendEnterGame(RyAbsProtocol protocol)
    {
        string tempToken = null;
        // If the header is missing, tempToken stays null and null is published.
        protocol.ResponseHeader.TryGetValue("TEMPTOKEN", out tempToken);
        RyAbsFrame.StaticIssueEvent(RyEventCode.Net_SaveTempToken, tempToken);

        RyDebuger.LogWarning("开始发送进入游戏协议");
        // The EnterGame reply arrives asynchronously. Net_LoginSucceed below is therefore issued
        // right after sending, not after EnterGame succeeds.
        RyAbsProtocol.Init(McLogicCode.Login_EnterGame, null).SetIsCloseOpsat(false).SendProtocol((p) =>
        {
            p.ErrorCode.Swith(p).Case(RyErrorCode.Common_Success.Value, EnterGame).Default();
        });
        RyAbsFrame.StaticIssueEvent(RyEventCode.Net_LoginSucceed, tempToken);
    }

    private void EnterGame(RyAbsProtocol protocol)
    {
        // Asks for the welcome voice line at 1.0 for both float parameters, before the game data
        // is applied.
        RuntimeVoiceRequestInfo requestInfo = new RuntimeVoiceRequestInfo(McUsing.GetIl8N("欢迎来到魔方时空"), 1.0f, 1.0f);
        this.ExIssueEvent(EventCode.Logic_RequestRuntimVoice, requestInfo, null);
        DtoEnterGame dtoGame = protocol.GetMessage<DtoEnterGame>();

        // The completion event is issued before NationalityList and CurrentPeriod are copied into
        // RyAppDataModel. Any listener that runs inside this call still sees the previous values.
        RyAbsFrame.StaticIssueEvent(EventCode.Data_EnterGameCompleted, dtoGame);
        RyAppDataModel.NationalityList = dtoGame.NationalityList;
        RyAppDataModel.CurrentPeriod = dtoGame.CurrentPeriod;
    }

    private void OnClickOwn()
    {
        RyAbsFrame.StaticIssueEvent(EventCode.View_OpenLogin);
    }

    #region ShareSDK相关
    private void InitShareSdk()
    {
        RyDebuger.Log("初始化shareSDK！");
        // Needs a scene object named "share_sdk" carrying the ShareSDK component. Handlers are
        // added with +=, so they must be removed before the next InitShareSdk.
        ssdk = GameObject.Find("share_sdk").GetComponent<cn.sharesdk.unity3d.ShareSDK>();
        ssdk.authHandler += AuthResultHandler;
        ssdk.showUserHandler += GetUserInfoResultHandler;
    }

    private void CleanShareSdk()
    {
        if (RyAppDataModel.IsOpenThridAccount)
        {
            // Assigning null drops every subscriber on these delegates, not only the two added by
            // InitShareSdk.
            ssdk.authHandler = null;
            ssdk.showUserHandler = null;
            ssdk = null;
            RyDebuger.Log("shareSDK清理完毕！");
        }
    }

    private void OnWechatClick()
    {
        RyDebuger.Log("准备进行微信登录");
        // The mask event is issued first. The user-info callback issues View_Close on success,
        // failure and cancel.
        this.ExIssueEvent(EventCode.View_OpenMask, null, null);
        // Authorization for the platform is cancelled before requesting user info. The result
        // arrives later in GetUserInfoResultHandler.
        ssdk.CancelAuthorize(cn.sharesdk.unity3d.PlatformType.WeChat);
        ssdk.GetUserInfo(cn.sharesdk.unity3d.PlatformType.WeChat);
    }

    private void OnQQClick()
    {
        RyDebuger.Log("准备进行QQ登录");
        this.ExIssueEvent(EventCode.View_OpenMask, null, null);
        ssdk.CancelAuthorize(cn.sharesdk.unity3d.PlatformType.QQ);
        ssdk.GetUserInfo(cn.sharesdk.unity3d.PlatformType.QQ);
    }

    void AuthResultHandler(int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable result)
    {
        RyDebuger.Log("申请授权回调");
        foreach (var v in result.Keys)
        {
            RyDebuger.LogWarning(v);
        }

        // Only on success does the flow continue, by requesting user info. A failure only logs,
        // while a cancel also issues View_Close.
        if (state == cn.sharesdk.unity3d.ResponseState.Success)
        {
            RyDebuger.Log("授权成功");
            ssdk.GetUserInfo(type);
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
        {
            RyDebuger.Log("授权失败");
            RyDebuger.Log("失败错误码：" + result["msg"]);
            RyDebuger.Log("错误消息：" + result["stack"]);
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
        {
            RyDebuger.Log("授权被取消!");
            RyAbsFrame.StaticIssueEvent(RyEventCode.View_Close);
        }
    }

    void GetUserInfoResultHandler(int reqID, cn.sharesdk.unity3d.ResponseState state, cn.sharesdk.unity3d.PlatformType type, Hashtable hashtable)
    {
        RyDebuger.Log("进入获取用户信息回调函数");
        RyDebuger.Log("平台类型：" + type);
        // The whole response is logged as JSON before the state is checked, and the key dump below
        // is skipped when the table is null.
        RyDebuger.Log(ShareSDK_MiniJSON.MiniJSON.jsonEncode(hashtable));
        RyDebuger.LogError("状态：" + state);

        if (hashtable != null)
        {
            foreach (var v in hashtable.Keys)
            {
                Debug.Log(v);
            }
            GetUserInfoDebug(hashtable);
        }
        if (state == cn.sharesdk.unity3d.ResponseState.Success)
        {
            RyDebuger.Log("获取用户信息成功");
            RyAbsFrame.StaticIssueEvent(RyEventCode.View_Close);
            // Only WeChat and QQ start a game login. A success for any other platform just closes
            // and stops.
            switch (type)
            {
                case cn.sharesdk.unity3d.PlatformType.WeChat:
                    WeChatLogin(hashtable);
                    break;
                case cn.sharesdk.unity3d.PlatformType.QQ:
                    QQLogin(hashtable);
                    break;
            }
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Fail)
        {
            RyDebuger.LogError("获取用户信息失败");
            RyAbsFrame.StaticIssueEvent(RyEventCode.View_Close);
        }
        else if (state == cn.sharesdk.unity3d.ResponseState.Cancel)
        {
            RyDebuger.LogError("获取用户信息取消");
            RyAbsFrame.StaticIssueEvent(RyEventCode.View_Close);
        }
    }

    private void GetUserInfoDebug(IDictionary result)
    {
        Debug.Log("开始申请授权");
        foreach (var v in result.Keys)
        {
            RyDebuger.LogError(v);
        }
        foreach (var v in result.Values)
        {
            RyDebuger.LogError(v);
        }
    }

    void QQLogin(Hashtable hashtable)
    {
        RyDebuger.Log("准备进行QQ登录");
        // The head URL comes from the user-info table, while the user id comes from the stored
        // auth info. Both are kept in fields for QQLoginScuuess.
        qqHeadUrl = hashtable["figureurl_qq_2"] as string;
        Hashtable authInfo = ssdk.GetAuthInfo(cn.sharesdk.unity3d.PlatformType.QQ);
        qqUid = authInfo["userID"] as string;
        RyDebuger.Log("安卓下qq用户id码为：" + qqUid);


        // The third argument is true and the QQ user id is passed as the token, with no account
        // name or password.
        DtoAccount dtoAccount = DtoFactory.CreateDtoAccount(null, null, true, qqUid, ThirdChanelType.QQ);
        RyAbsProtocol.Init(McLogicCode.Login_Login, dtoAccount).SetIsCloseOpsat(false).SendProtocol((protocol) =>
        {
            protocol.ErrorCode.Swith(protocol).Case(RyErrorCode.Common_Success.Value, (s) =>
            {
                QQLoginScuuess(s, qqUid);
            }).Default();
        });
    }

    void WeChatLogin(Hashtable hashtable)
    {
        // 微信openid参数表特殊，在用户信息回调函数内取不到，使用GetAuthInfo获取
        Hashtable authInfo = ssdk.GetAuthInfo(cn.sharesdk.unity3d.PlatformType.WeChat);
        // Both the open id and the head icon come from auth info, not from the user-info table
        // passed in.
        RyAppDataModel.WxOpenId = authInfo["userID"] as string;
        wechatHeadUrl = authInfo["userIcon"] as string;

        DtoAccount dtoAccount = DtoFactory.CreateDtoAccount(null, null, true, RyAppDataModel.WxOpenId, ThirdChanelType.WeChat);
        RyAbsProtocol.Init(McLogicCode.Login_Login, dtoAccount).SetIsCloseOpsat(false).SendProtocol((protocol) =>
        {
            protocol.ErrorCode.Swith(protocol).Case(RyErrorCode.Common_Success.Value, (s) =>
            {
                WeChatLoginScuuess(s, RyAppDataModel.WxOpenId);
            }).Default();
        });
    }

    private void QQLoginScuuess(RyAbsProtocol protocol, string thridToken)
    {
        DtoS_UserInfo result = protocol.GetMessage<DtoS_UserInfo>();
        // The head is fetched with the qqUid field rather than the thridToken parameter. Both
        // callers pass that same field as thridToken, so the values match.
        headManager.GetSelfHead(qqHeadUrl, qqUid, result.UserId, result.HeadMd5);

        SeveTempTokenAndSendEnterGame(protocol);
        // The login type and token are saved only after the EnterGame request has been sent, so
        // the next resume uses this platform and token.
        SaveThridLogin(thridToken, LastLoginMode.QQ);
    }

    private void WeChatLoginScuuess(RyAbsProtocol protocol, string thridToken)
    {
        DtoS_UserInfo result = protocol.GetMessage<DtoS_UserInfo>();
        RyDebuger.LogError("微信登录成功！");

        // The head is requested with the URL captured in WeChatLogin. On the resume path that
        // field is only set if a fresh WeChat login ran in this instance.
        headManager.GetSelfHead(wechatHeadUrl, RyAppDataModel.WxOpenId, result.UserId, result.HeadMd5);

        SeveTempTokenAndSendEnterGame(protocol);
        SaveThridLogin(thridToken, LastLoginMode.WeChat);
    }

    private void SaveThridLogin(string thridToken, LastLoginMode type)
    {
        U3dRunTimeConfiger config = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>();
        // Stored as the LastLoginMode name (for example "QQ"). InitData parses it as LastLoginMode
        // and OnClickLastLogin parses it as ThirdChanelType.
        config.RtConfig.LastLoginType = type.ToString();
        config.RtConfig.LastThridToken = thridToken;
        // Persists the config change, so the stored type and token are still there for later
        // sessions.
        config.SaveChangeToSanbox();
    }
    #endregion
}
