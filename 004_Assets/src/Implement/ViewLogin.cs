/*
 * Drives the account login screen: it finds the widgets by name when the view is built, wires
 * button and field callbacks, and fills the name, password and language fields from the last saved
 * run-time config. Login and Register check the typed text with InputRule, then send a protocol
 * and react to the returned error code. A successful login saves the credentials, hands the
 * server's temp token to the network layer through an event and sends the enter-game protocol,
 * whose reply is broadcast as game data. A second panel runs a two-step password reset: request a
 * code by account and email, then send the code with a new password. Switching language clears and
 * restores the typed account and password, using isSaveThisChange to keep the cached copies from
 * being wiped.
 */
using System;
using System.Linq;
using System.Text;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using Ryruntime.Utility;
using Velmelor.Data;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Share_mc.Protocol;
using UnityEngine;
using Velmelor.Il8n;
using Velmelor.View.Ngui;

using Velmelor.Extend;

namespace Implement
{
    public sealed class ViewLogin : RyViewBase
    {
        /// <summary>
        /// Marked ThreadStatic, so each thread that reads Instance lazily builds and keeps its own
        /// view object.
        /// </summary>
        [ThreadStatic] private static ViewLogin m_Instance;

        public static ViewLogin Instance
        {
            get { return m_Instance ?? (m_Instance = new ViewLogin()); }
        }

        private readonly RyAbsHttpModule httpModule = RyAbsFrame.GetRyModule<RyAbsHttpModule>();

        /// <summary>
        /// Third-party channel sent with the login DTO; starts as QQ and is only changed by the
        /// channel popup callback in RegisterFixedEvent.
        /// </summary>
        private Com.Dorvilio.Model.McProtobufMessage.ThirdChanelType thirdChanelType=Com.Dorvilio.Model.McProtobufMessage.ThirdChanelType.QQ;

        private UIWidget widget_accout_pwd;

        private UIWidget widget_reset_password;
        private RyUEButton button_reset_password;
        private RyUEButton button_return_mode_choose;
        private RyLabel label_input_verify;
        private RyLabel label_input_new_password;
        private UILabel label_version;
        private RyLabel label_input_email;

        private UIInput input_email;

        private UIInput input_account;

        private RyUEButton button_submit;

        private RyUEButton button_return;

        private RyUEButton button_game_help;

        private RyUEButton button_wechat;
        private RyUEButton button_qq;

        private UIPopupList popupList_il8n;

        private UIInput input_user_name;

        private UIInput input_user_password;

        private UIInput input_verify;

        private UIInput input_new_password;

        private UILabel label_user_password;

        private RyUEButton button_register;

        private RyUEButton button_login;

        private UIPopupList popuplist_third;
        private UIToggle toggle_thirdchanel_login;

        /// <summary>
        ///     保存上一次用户进行操作时的类型
        /// </summary>
        private string channelType;

        /// <summary>
        ///     账号
        /// </summary>
        private string tempAccount;

        /// <summary>
        ///     密码
        /// </summary>
        private string tempPassword;
        private RyUEButton button_user_privacy;
        private UIWidget widget_account_mail;
        private UIWidget widget_new_password;
        private UITexture texture_title_chn;
        private UITexture texture_title_eng;

        /// <summary>
        /// User name returned by the reset-request reply; sent with the new password in
        /// SendResetPassword, so the request step must succeed first.
        /// </summary>
        private string ownUserName;

        /// <summary>
        /// Email text captured when the reset request succeeds; the second reset step sends this
        /// rather than re-reading the email label.
        /// </summary>
        private string scuuessEmail;

        /// <summary>
        /// While false, ReadTheUserName and ReadThePassWord ignore field changes;
        /// OnIi8nPopuplistChange lowers it around its own edits so clearing the inputs does not
        /// wipe the cached values.
        /// </summary>
        private bool isSaveThisChange = true;

        private ViewLogin() : base("view_login", false, RyViewType.Normal, Implement.View.ImplViewId.ViewLogin, ViewHasFixedType.NotHave, false, false, true, null)
        {
        }

        protected override void InitData()
        {
        }

        protected override void InitExternalUiElement()
        {
        }

        /// <summary>
        /// Resolves every widget by its name in the view prefab; all later methods assume these
        /// lookups found their objects, so a renamed prefab element surfaces as a null reference
        /// when its handler runs.
        /// </summary>
        protected override void InitFixdeElement()
        {
            SetRyLabelForIl8n("label_password", "密码:");
            SetRyLabelForIl8n("label_user_name", "请输入账号");
            SetRyLabelForIl8n("label_user_password", "请输入密码");
            SetRyLabelForIl8n("label_login", "登录");
            SetRyLabelForIl8n("label_register", "注册");
            SetRyLabelForIl8n("label_reset_password", "重置密码");
            SetRyLabelForIl8n("label_submit", "提交");
            SetRyLabelForIl8n("label_user_name_title", "账号:");
            SetRyLabelForIl8n("label_ensure_account", "账号:");
            SetRyLabelForIl8n("label_ensure_email", "邮箱:");
            // These three labels are kept without translation because they show what the user
            // types, and the reset methods read their Text directly.
            label_input_email = SetRyLabelNoIl8n("label_input_email");
            SetRyLabelForIl8n("label_ensure_verify", "请输入校验码:");
            SetRyLabelForIl8n("label_ensure_new_password", "请输入新密码:");
            label_input_new_password = SetRyLabelNoIl8n("label_input_new_password");
            label_input_verify = SetRyLabelNoIl8n("label_input_verify");

            widget_accout_pwd = GetElement<UIWidget>("widget_accout_pwd");
            widget_reset_password = GetElement<UIWidget>("widget_reset_password");

            input_email = GetElement<UIInput>("input_email");
            input_account = GetElement<UIInput>("input_account");
            button_submit = GetElement<RyUEButton>("button_submit");
            button_return_mode_choose = GetElement<RyUEButton>("button_return_mode_choose");
            button_reset_password = GetElement<RyUEButton>("button_reset_password");
            button_return = GetElement<RyUEButton>("button_return");

            button_wechat = GetElement<RyUEButton>("button_wechat");
            button_qq = GetElement<RyUEButton>("button_qq");

            input_user_name = GetElement<UIInput>("input_user_name");
            input_user_password = GetElement<UIInput>("input_user_password");
            input_new_password = GetElement<UIInput>("input_new_password");
            input_verify = GetElement<UIInput>("input_verify");
            label_user_password = GetElement<UILabel>("label_user_password");

            button_register = GetElement<RyUEButton>("button_register");
            button_login = GetElement<RyUEButton>("button_login");
            button_game_help = GetElement<RyUEButton>("button_game_help");

            popuplist_third = GetElement<UIPopupList>("popuplist_third");
            toggle_thirdchanel_login = GetElement<UIToggle>("toggle_thirdchanel_login");

            popupList_il8n = GetElement<UIPopupList>("popuplist_language");

            button_user_privacy = GetElement<RyUEButton>("button_user_privacy");

            label_version = GetElement<UILabel>("label_version");

            widget_new_password = GetElement<UIWidget>("widget_new_password");
            widget_account_mail = GetElement<UIWidget>("widget_account_mail");

            texture_title_eng = GetElement<UITexture>("texture_title_eng");
            texture_title_chn = GetElement<UITexture>("texture_title_chn");
        }

        protected override void InitDynamicElement()
        {
        }

        /// <summary>
        /// Runs after InitFixdeElement, whose fields every handler here dereferences.
        /// </summary>
        protected override void RegisterFixedEvent()
        {
            button_user_privacy.OnClicked = () => { Application.OpenURL(RyAbsFrame.GetRyData<StaticUrlData>().User_Privacy); };
            button_game_help.OnClicked = () => { Application.OpenURL(RyAbsFrame.GetRyData<StaticUrlData>().Game_Help);};


            EventDelegate.Add(popupList_il8n.onChange, OnIi8nPopuplistChange);
            button_register.OnClicked = Register;
            EventDelegate.Add(input_user_name.onChange, ReadTheUserName);
            EventDelegate.Add(input_user_password.onChange, ReadThePassWord);
            // Seeds channelType from the popup before its change handler exists, so it holds a
            // value even if the user never touches the popup.
            channelType = popuplist_third.value;

            EventDelegate.Add(popuplist_third.onChange, () =>
            {
                channelType = popuplist_third.value;
               
                // Only the three listed popup texts change thirdChanelType; any other text leaves
                // the previous channel in place.
                switch (channelType)
                {
                    case "QQ" :
                        thirdChanelType =Com.Dorvilio.Model.McProtobufMessage.ThirdChanelType.QQ;
                        break;
                    case "微博":
                        thirdChanelType=Com.Dorvilio.Model.McProtobufMessage.ThirdChanelType.SinaWeibo;
                        break;
                    case "微信":
                        thirdChanelType=Com.Dorvilio.Model.McProtobufMessage.ThirdChanelType.WeChat;
                        break;
                }
            });

            button_login.OnClicked = Login;

            // Enters the reset panel on its first step (account and email visible, new-password
            // hidden), which is what makes OnSubmitClick route to SubmitRequestReset; the event
            // asks the login guide to step aside.
            button_reset_password.OnClicked = () =>
            {
                widget_accout_pwd.gameObject.SetActive(false);
                widget_reset_password.gameObject.SetActive(true);

                widget_account_mail.gameObject.SetActive(true);
                widget_new_password.gameObject.SetActive(false);
                button_return.gameObject.SetActive(true);

                RyAbsFrame.StaticIssueEvent(EventCode.View_LoginGuideUnActive);
            };

            button_submit.OnClicked = OnSubmitClick;

            button_return.OnClicked = OnReturnClick;

            button_return_mode_choose.OnClicked = OnClickReturnModeChoose;

            // Keeps the title textures in step with later language changes; CloseClean removes the
            // handler.
            RyAbsFrame.StaticWatchEvent(RyEventCode.App_Il8nChange, OnIl8nChangeTexture);
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
            // Saved credentials are restored only when a last user name exists and is not the
            // placeholder text; the language popup is also synced only in that branch.
            if (!string.IsNullOrEmpty(RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.LastUserName) &&
                RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.LastUserName.Equals("无数据") == false)
            {
                input_user_name.value = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.LastUserName;
                input_user_password.value = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().RtConfig.LastPassword;
                // Setting the popup value can fire OnIi8nPopuplistChange, which returns at once
                // because the parsed version equals the current one.
                popupList_il8n.value = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().CurrentIl8NVersion.ToString();
            }
            label_version.text = "Version: " + U3dRunTimeConfiger.Instance.RtConfig.VersionId;


            SetRyLabelForIl8n("label_user_privacy", "用户隐私政策");
            SetRyLabelForIl8n("label_game_help", "游戏帮助");
            SetRyLabelForIl8n("label_qq", "QQ登录");
            SetRyLabelForIl8n("label_wechat", "微信登录");

            // Called directly with null so the title texture matches the current language on first
            // draw, before any change event arrives.
            OnIl8nChangeTexture(null);
        }

        protected override void DrawDynamicView()
        {
        }

        /// <summary>
        /// Clears the cached credentials and restores isSaveThisChange so the next opening starts
        /// from the saved config, not from stale typed text.
        /// </summary>
        protected override void CloseClean()
        {
            tempAccount = string.Empty;
            tempPassword = string.Empty;
            isSaveThisChange = true;
            RyAbsFrame.ExRemoveEvent(RyEventCode.App_Il8nChange, OnIl8nChangeTexture);
        }
        /// <summary>
        ///     进行登录操作
        /// </summary>
        private void Login()
        {
            // The account is checked first, so when both fields are bad only the account error
            // dialog appears.
            if (!InputRule(input_user_name.value) || !InputRule(input_user_password.value, false))
            {
                return;
            }

            // The user name is sent both lowercased and as typed, together with the channel chosen
            // in the popup.
            Com.Dorvilio.Model.DtoAccount dtoAccount = DtoFactory.CreateDtoAccount(input_user_name.value.ToLower(),
            input_user_password.value, false, input_user_name.value, thirdChanelType);
            RyAbsProtocol.Init(McLogicCode.Login_Login, dtoAccount).SetIsCloseOpsat(false).SendProtocol(absProtocol =>
            {
                // Switches on the reply's error code; codes not listed fall to Default(null),
                // which adds no handling here.
                absProtocol.ErrorCode.Swith(absProtocol)
                    .Case((ushort)RyErrorCode.Common_Success, pro =>
                    {
                        //登录成功：关闭登录指引，之后的指引才能打开
                        if ((McViewGuide.Instance.ViewRoot != null) && McViewGuide.Instance.ViewRoot.activeInHierarchy)
                        {
                            this.ExIssueEvent(RyEventCode.View_Close);
                        }
                        // Passing the default channel makes SaveLoginType store the typed name and
                        // password rather than empty strings.
                        SaveLoginType(default(Com.Dorvilio.Model.McProtobufMessage.ThirdChanelType));
                        SeveTempTokenAndSendEnterGame(pro);
                    })
                    .Case(McErrorCode.LOGIN_ACCOUNT_DONT_EXIST, protocol =>
                    {
                        // Both failure branches force the HTTP module closed before showing their
                        // dialog, because the send was started with SetIsCloseOpsat(false).
                        httpModule.ForceClose();
                        this.CreateDialogView( "您输入的账号不存在，请重新输入或先注册。", null);
                    })
                    .Case(McErrorCode.LOGIN_ACCOUNT_DONT_MATCH, protocol =>
                    {
                        httpModule.ForceClose();
                        RyDebuger.LogError("这个是是否开过   " + RyAbsFrame.GetRyModule<RyAbsHttpModule>().isOpsatOpen);
                        this.CreateDialogView( "密码错误，请重新输入!", null);
                    })
                    .Default(null);
            });
        }
        /// <summary>
        /// Reads TEMPTOKEN from the login reply headers; if the header is absent serverToken stays
        /// null and the save-token and login-succeed events both carry null.
        /// </summary>
        private void SeveTempTokenAndSendEnterGame(RyAbsProtocol protocol)
        {
            string serverToken = null;
            protocol.ResponseHeader.TryGetValue("TEMPTOKEN", out serverToken);
            RyAbsFrame.StaticIssueEvent(RyEventCode.Net_SaveTempToken, serverToken);

            RyDebuger.LogWarning("开始发送进入游戏协议");
            // Enter-game sends no body and relies on the temp token saved by the event just above,
            // so the order of these two steps matters.
            RyAbsProtocol.Init(McLogicCode.Login_EnterGame, null).SetIsCloseOpsat(false).SendProtocol(p =>
            {
                p.ErrorCode.Swith(p).Case((ushort)RyErrorCode.Common_Success, EnterGame).Default(null);
            });
            // Issued after SendProtocol is called, not from inside the enter-game reply callback.
            RyAbsFrame.StaticIssueEvent(RyEventCode.Net_LoginSucceed, serverToken);
        }
        /// <summary>
        /// For the default channel the typed name and password are stored; for any other channel
        /// both are blanked, and the channel name is always recorded before the config is written
        /// to the sandbox.
        /// </summary>
        private void SaveLoginType(Com.Dorvilio.Model.McProtobufMessage.ThirdChanelType type)
        {
            U3dRunTimeConfiger runTimeConfiger = RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>();
            runTimeConfiger.RtConfig.LastUserName = type == default(Com.Dorvilio.Model.McProtobufMessage.ThirdChanelType) ? input_user_name.value : string.Empty;
            runTimeConfiger.RtConfig.LastPassword = type == default(Com.Dorvilio.Model.McProtobufMessage.ThirdChanelType) ? input_user_password.value : string.Empty;
            runTimeConfiger.RtConfig.LastLoginType = type.ToString();
            runTimeConfiger.SaveChangeToSanbox();
        }
        /// <summary>
        ///     注册
        /// </summary>
        private void Register()
        {
            // Uses the same character and length checks as Login before the registration-specific
            // rule below.
            if (!InputRule(input_user_name.value) || !InputRule(input_user_password.value, false))
            {
                return;
            }
            // This minimum reads the password label's text, not the input's value.
            if (label_user_password.text.Length < 6)
            {
                this.CreateDialogView( "密码太短，不能少于6位", null);
                return;
            }

            // Registration always builds a non-third-party account with the default channel name
            // and a fixed starting head image.
            Com.Dorvilio.Model.DtoAccount dtoAccount = new Com.Dorvilio.Model.DtoAccount
            {
                UserName = input_user_name.value.ToLower(),
                Password = input_user_password.value,
                IsThird = false,
                ThirdToken = null,
                ThirdChanelType = default(Com.Dorvilio.Model.McProtobufMessage.ThirdChanelType).ToString(),
                HeadImage = "head_000"
            };
            RyAbsProtocol.Init(McLogicCode.Login_Register, dtoAccount).SetIsCloseOpsat(false)
                .SendProtocol(protocol =>
                {
                    // Stays null when the reply code matches neither case, and the dialog event
                    // below is then issued with null.
                    RyViewDialogInfo dialogInfo=null;
                    protocol.ErrorCode.Swith(protocol)
                        .Case((ushort)RyErrorCode.Common_Success, ap => {
                            // On success the dialog's confirm action is Login, so pressing it logs
                            // in with the same field values.
                            dialogInfo = new RyViewDialogInfo("注册成功，Puzzle Cosmo 欢迎您！", null, null,
                                 Login, true, false);
                            dialogInfo.ConfirmTxt = McUsing.GetIl8N("登录");
                        })
                        .Case(McErrorCode.LOGIN_ACCOUNT_REGISTERED, ap => {
                            dialogInfo = new RyViewDialogInfo( "该账号已存在，请重新输入。", null, null,null,true);
                        })
                     .Default(null);
                    // Runs for every reply, after the switch, so the connection is closed whatever
                    // the result.
                    RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
                    RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateDialog, dialogInfo);
                });
        }

        /// <summary>
        /// Runs only on a successful enter-game reply: requests a welcome voice line, broadcasts
        /// the decoded DtoEnterGame, then copies its nationality list and current period into the
        /// shared app data.
        /// </summary>
        private void EnterGame(RyAbsProtocol protocol)
        {
            RuntimeVoiceRequestInfo runtimeVoiceRequestInfo = new RuntimeVoiceRequestInfo(McUsing.GetIl8N("欢迎来到魔方时空"), 1f, 1f);
            this.ExIssueEvent(EventCode.Logic_RequestRuntimVoice, runtimeVoiceRequestInfo);
            var res = protocol.GetMessage<Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame>();

            RyAbsFrame.StaticIssueEvent(EventCode.Data_EnterGameCompleted, res);
            RyAppDataModel.NationalityList = res.NationalityList;
            RyAppDataModel.CurrentPeriod = res.CurrentPeriod;
        }
        /// <summary>
        ///     规则检查   返回true为符合规则
        /// </summary>
        /// <returns></returns>
        private  bool InputRule(string CheckedString,bool IsAccount = true)
        {
            // Any char above 127 is outside ASCII, so for example every CJK character fails here
            // on its first occurrence.
            for (int i = 0; i < CheckedString.Length; i++)
            {
                if (CheckedString[i] > 127)
                {
                    if (IsAccount)
                    {
                        RyViewDialogInfo dialogInfo = new RyViewDialogInfo("账号有汉字或非法符号 ");
                        RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateDialog, dialogInfo);
                        return false;
                    }
                    else
                    {
                        RyViewDialogInfo dialogInfo = new RyViewDialogInfo("密码有汉字或非法符号 ");
                        RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateDialog, dialogInfo);
                        return false;
                    }
                }
            }
            // Account rules allow '-' and '_' but reject spaces; password rules below reject '-'
            // and '_' as well.
            if (IsAccount)
            {
                if (CheckedString.Contains("\"") || //引号
                    CheckedString.Contains("/") || //正斜杠
                    CheckedString.Contains("\\") ||  //反斜杠
                    CheckedString.Contains("?") || //问号
                    CheckedString.Contains("`") || //反引号
                    CheckedString.Contains("~") || //取反
                    CheckedString.Contains("!") || //感叹号
                    CheckedString.Contains("@") || //@
                    CheckedString.Contains("#") || //#
                    CheckedString.Contains("$") || //$
                    CheckedString.Contains("%") || //%
                    CheckedString.Contains("^") || //上箭头
                    CheckedString.Contains("&") || //&
                    CheckedString.Contains("*") || //*
                    CheckedString.Contains("(") || //左括号
                    CheckedString.Contains(")") || //右括号
                    CheckedString.Contains("=") || //等号
                    CheckedString.Contains("+") || //加号
                    CheckedString.Contains("{") || //左花括号
                    CheckedString.Contains("}") || //右花括号
                    CheckedString.Contains("|") ||   //线或
                    CheckedString.Contains(":") || //冒号
                    CheckedString.Contains(";") || //分号
                    CheckedString.Contains("'") || //单引号
                    CheckedString.Contains("<") || //小于
                    CheckedString.Contains(",") || //逗号
                    CheckedString.Contains(">") || //大于
                    CheckedString.Contains(".") || //点
                    CheckedString.Contains("/")    //正斜杠
                    )
                {
                    RyViewDialogInfo dialogInfo = new RyViewDialogInfo("账号有非法符号");
                    RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateDialog, dialogInfo);
                    return false;
                }
                if(CheckedString.Contains(" "))
                {
                    RyViewDialogInfo dialogInfo = new RyViewDialogInfo("账号不能含有空格");
                    RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateDialog, dialogInfo);
                    return false;
                }
                // An empty string skips the loop and every Contains check, so it is caught here.
                if (CheckedString.IsNullOrEmpty())
                {
                    RyViewDialogInfo ryViewInput = new RyViewDialogInfo("您输入的账号为空，请重新输入。");
                    RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateDialog, ryViewInput);
                    return false;
                }
            }
            else
            {
                if (CheckedString.Contains("\"") || //引号
                    CheckedString.Contains("/") || //正斜杠
                    CheckedString.Contains(" ") || //空格
                    CheckedString.Contains("\\") ||  //反斜杠
                    CheckedString.Contains("`") || //反引号
                    CheckedString.Contains("~") || //取反
                    CheckedString.Contains("!") || //感叹号
                    CheckedString.Contains("@") || //@
                    CheckedString.Contains("#") || //#
                    CheckedString.Contains("$") || //$
                    CheckedString.Contains("%") || //%
                    CheckedString.Contains("^") || //上箭头
                    CheckedString.Contains("&") || //&
                    CheckedString.Contains("*") || //*
                    CheckedString.Contains("(") || //左括号
                    CheckedString.Contains(")") || //右括号
                    CheckedString.Contains("=") || //等号
                    CheckedString.Contains("+") || //加号
                    CheckedString.Contains("-") || //减号
                    CheckedString.Contains("_") || //下划线
                    CheckedString.Contains("{") || //左花括号
                    CheckedString.Contains("}") || //右花括号
                    CheckedString.Contains("|") ||   //线或
                    CheckedString.Contains(":") || //冒号
                    CheckedString.Contains(";") || //分号
                    CheckedString.Contains("'") || //单引号
                    CheckedString.Contains("<") || //小于
                    CheckedString.Contains(",") || //逗号
                    CheckedString.Contains(">") || //大于
                    CheckedString.Contains(".") || //点
                    CheckedString.Contains("/") || //正斜杠
                    CheckedString.Contains("?")    //问号
                    || CheckedString.Contains(" ")	//空格
                    )
                {
                    RyViewDialogInfo dialogInfo = new RyViewDialogInfo("密码有非法符号");
                    RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateDialog, dialogInfo);
                    return false;
                }
                if (CheckedString.IsNullOrEmpty())
                {
                    RyViewDialogInfo ryViewInput = new RyViewDialogInfo("密码不能为空");
                    RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateDialog, ryViewInput);
                    return false;
                }
                // Accepted password length is 3 to 12 chars inclusive; the dialog text shown here
                // states a different minimum.
                if (CheckedString.Length < 3)
                {
                    RyViewDialogInfo dialogInfo = new RyViewDialogInfo("密码太短，不能少于6位");
                    RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateDialog, dialogInfo);
                    return false;
                }
                if (CheckedString.Length >12)
                {
                    RyViewDialogInfo dialogInfo = new RyViewDialogInfo("密码太长，不能超出12位");
                    RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateDialog, dialogInfo);
                    return false;
                }
            }

            return true;
        }
        /// <summary>
        /// Fires on every language popup change. Enum.Parse throws if the popup text is not an
        /// RyIl8nVersion name, and a parsed value outside the listed cases throws
        /// ArgumentOutOfRangeException.
        /// </summary>
        private void OnIi8nPopuplistChange()
        {
            Velmelor.Enum.RyIl8nVersion changeVersion = (Velmelor.Enum.RyIl8nVersion)Enum.Parse(typeof(Velmelor.Enum.RyIl8nVersion),popupList_il8n.value);
            if (changeVersion == RyAbsFrame.GetRyConfiger<U3dRunTimeConfiger>().CurrentIl8NVersion)
            {
                return;
            }

            // Clearing the inputs below fires their onChange handlers; with the flag down those
            // handlers leave tempAccount and tempPassword intact for the restore.
            isSaveThisChange = false;

            input_user_password.value = string.Empty;
            input_user_name.value = string.Empty;

            switch (changeVersion)
            {
                case Velmelor.Enum.RyIl8nVersion.Chinese:
                    Il8NModule.SetCurrentVersion(Velmelor.Enum.RyIl8nVersion.Chinese);
                    break;
                case Velmelor.Enum.RyIl8nVersion.English:
                    Il8NModule.SetCurrentVersion(Velmelor.Enum.RyIl8nVersion.English);
                    break;
                case Velmelor.Enum.RyIl8nVersion.Japanese:
                    Il8NModule.SetCurrentVersion(Velmelor.Enum.RyIl8nVersion.Japanese);
                    break;
                case Velmelor.Enum.RyIl8nVersion.France:
                    Il8NModule.SetCurrentVersion(Velmelor.Enum.RyIl8nVersion.France);
                    break;
                case Velmelor.Enum.RyIl8nVersion.Germany:
                    Il8NModule.SetCurrentVersion(Velmelor.Enum.RyIl8nVersion.Germany);
                    break;
                case Velmelor.Enum.RyIl8nVersion.Korea:
                    Il8NModule.SetCurrentVersion(Velmelor.Enum.RyIl8nVersion.Korea);
                    break;
                case Velmelor.Enum.RyIl8nVersion.Spain:
                    Il8NModule.SetCurrentVersion(Velmelor.Enum.RyIl8nVersion.Spain);
                    break;
                case Velmelor.Enum.RyIl8nVersion.Italy:
                    Il8NModule.SetCurrentVersion(Velmelor.Enum.RyIl8nVersion.Italy);
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }

            // After the version switch the labels hold the newly translated hint text, which
            // becomes each input's placeholder.
            input_user_name.defaultText = input_user_name.label.text;
            input_user_password.defaultText = input_user_password.label.text;

            // Restores the typed values cached before the switch.
            input_user_name.value = tempAccount;
            input_user_password.value = tempPassword;


            if (!tempAccount.IsNullOrEmpty())
            {
                input_user_name.label.text = tempAccount;
            }

            if (!tempPassword.IsNullOrEmpty())
            {
                // Shows one asterisk per cached char, so a cached password of five chars is
                // displayed as "*****".
                int pasLen = tempPassword.Length;
                string text = string.Empty;
                for (int i = 0; i < pasLen; i++)
                {
                    text += "*";
                }
                input_user_password.label.text = text;
            }
            // Re-enabled only after the restore, so the values just written back are not recached.
            isSaveThisChange = true;
        }

        /// <summary>
        /// The visible email input marks the first reset step; once OnSendResetRequestScuuess hides
        /// that panel, submits go to the new-password step.
        /// </summary>
        private void OnSubmitClick()
        {
            if (input_email.gameObject.activeInHierarchy)
            {
                SubmitRequestReset();
            }
            else
            {
                SendResetPassword();
            }
        }

        private void SubmitRequestReset()
        {
            if (string.IsNullOrEmpty(input_account.value))
            {
                this.CreateDialogView( "没有填写账号", null);
                return;
            }
            if (string.IsNullOrEmpty(input_email.value))
            {
                this.CreateDialogView( "没有填写邮箱地址", null);
                return;
            }



            // Account and email must both be non-empty before the email format check runs, each
            // failure showing its own dialog.
            var vaildEmail = RyVerifyUitlity.IsEmail(input_email.value);
            if (vaildEmail==false)
            {
                this.CreateDialogView( "邮箱地址不合法", null);
                return;
            }
            SendRequestResetRequest();
        }

        private void SendRequestResetRequest()
        {
            // The stored last-language number is cast to RyIl8nVersion and its name is sent, so
            // the reply can use that language.
            int version = U3dRunTimeConfiger.Instance.RtConfig.LastIl8nVersion;
            string language = ((Velmelor.Enum.RyIl8nVersion)version).ToString();

            // The email is taken from the input's display label rather than from
            // input_email.value.
            Com.Dorvilio.Model.McProtobufMessage.DtoRequestReset dtoRequestReset = DtoFactory.CreateDtoRequestReset(label_input_email.Text,input_account.value,language);


            RyAbsProtocol.Init(McLogicCode.User_RequestReset, dtoRequestReset)
           .SendProtocol(p =>
           {
               p.ErrorCode.Swith(p)
                .Case(McErrorCode.USER_DONT_EXIST, (ap) =>
                {
                    this.CreateDialogView( "账号不存在！", null);
                })
                .Case((ushort)RyErrorCode.Common_EmailError, (ap) =>
                {
                    this.CreateDialogView( "邮箱地址错误或未进行绑定，请联系管理员。", null);

                })
                .Case((ushort)RyErrorCode.Common_ResetTooMuch, (ap) =>
                {
                    this.CreateDialogView( "您重设密码太频繁了，请稍等！", null);
                })
                .Case((ushort)RyErrorCode.Common_Success, (ap) =>
                {
                    // Keeps the user name from the reply, then moves to the next panel only from
                    // the dialog's confirm action.
                    string username = ap.GetString("username");
                    ownUserName = username;
                    this.CreateDialogView( "验证码已发送到您的邮箱中，请查看！", null, null, OnSendResetRequestScuuess, true, false, false);
                })
                .Default(null);
           });
        }

        private void OnSendResetRequestScuuess()
        {
            scuuessEmail = label_input_email.Text;
            widget_new_password.gameObject.SetActive(true);
            widget_account_mail.gameObject.SetActive(false);
        }

        /// <summary>
        /// Second reset step: requires at least 6 chars in the new password, trims the code and the
        /// password, and sends them with the email and user name stored by the first step.
        /// </summary>
        private void SendResetPassword()
        {
            if (input_new_password.value.Length < 6)
            {
                this.CreateDialogView( "密码太短，不能少于6位", null);
                return;
            }

            string verify = label_input_verify.Text.Trim();
            string pwd = input_new_password.value.Trim();

            Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword dtoResetPassword = DtoFactory.CreateDtoResetPassword(scuuessEmail, verify, pwd, ownUserName);

            RyAbsProtocol.Init(McLogicCode.User_ResetPassword, dtoResetPassword)
             .SendProtocol(p =>
             {
                 // Success returns to the login panel; other codes with no branch here show no
                 // dialog.
                 if (p.ErrorCode == (ushort)RyErrorCode.Common_Success)
                 {
                     this.CreateDialogView( "密码重设成功!", null);

                     OnReturnClick();
                 }
                 else if (p.ErrorCode == 6)
                 {
                     this.CreateDialogView( "校验码错误", null);
                 }
                 else if (p.ErrorCode == 7)
                 {
                     this.CreateDialogView( "校验码已经过期了", null);
                 }

             });
        }

        /// <summary>
        /// Brings back the login panel and clears both reset steps' labels and inputs, so a later
        /// visit starts empty; the event lets the login guide show again.
        /// </summary>
        private void OnReturnClick()
        {
            widget_accout_pwd.gameObject.SetActive(true);
            widget_reset_password.gameObject.SetActive(false);

            label_input_new_password.Text = label_input_email.Text = label_input_verify.Text = null;

            input_email.value = input_account.value = input_new_password.value = input_verify.value = null;

            button_return.gameObject.SetActive(false);

            RyAbsFrame.StaticIssueEvent(EventCode.View_LoginGuideActive);
        }


        /// <summary>
        /// Caches the account as it is typed unless a language switch is in progress.
        /// </summary>
        private void ReadTheUserName()
        {
            if (!isSaveThisChange)
            {
                return;
            }
            tempAccount = input_user_name.value;
        }

        /// <summary>
        /// Password counterpart of ReadTheUserName, guarded by the same flag.
        /// </summary>
        private void ReadThePassWord()
        {
            if (!isSaveThisChange)
            {
                return;
            }
            tempPassword = input_user_password.value;
        }

        /// <summary>
        /// Closes an open guide view first, then asks for the login-mode chooser with its mode list
        /// shown.
        /// </summary>
        private void OnClickReturnModeChoose()
        {
            if ((McViewGuide.Instance.ViewRoot != null)&& McViewGuide.Instance.ViewRoot.activeInHierarchy)
            {
                this.ExIssueEvent( RyEventCode.View_Close);
            }
            this.ExIssueEvent(EventCode.View_OpenLoginModeChoose, ViewLoginModeChoose.DefaultShowLoginMode.ShowLoginModeChoose);
        }

        protected override void InitCompleted()
        {
            base.InitCompleted();
            // Both third-party channel buttons are hidden every time initialisation completes.
            button_qq.gameObject.SetActive(false);
            button_wechat.gameObject.SetActive(false);

            RyAbsFrame.GetRyManager<McGuideManager>().TryStartGuide(RyViewId.Literals);
        }
        protected override void CloseCompleted()
        {
            base.CloseCompleted();
        }
        private void SaveUserAndPassword()
        {

        }

        /// <summary>
        /// Reads the current language from the i18n module rather than from eventData, so calling
        /// it with null, as DrawFixedView does, works; Chinese shows one title texture and every
        /// other language the other.
        /// </summary>
        private void OnIl8nChangeTexture(RyEventData eventData)
        {
            Velmelor.Enum.RyIl8nVersion val = RyAbsFrame.GetRyModule<Velmelor.Il8n.RyAbsIl8NModule>().CurrentVersion;
            bool isChina = val == Velmelor.Enum.RyIl8nVersion.Chinese;
            texture_title_chn.gameObject.SetActive(isChina);
            texture_title_eng.gameObject.SetActive(!isChina);
        }
    }
}
