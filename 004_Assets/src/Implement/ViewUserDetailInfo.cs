/*
 * Shows and edits the current user's profile: nickname, sex, age, email, nationality, head picture
 * and avatar frame. The setup overrides cache the sensitive-word data, build the sex and
 * nationality text maps, look up named UI elements and wire their handlers; DrawFixedView then
 * fills the widgets from the DtoUserExtend held by AbsUserData. The nickname, email and profile
 * submit handlers validate input locally and send a protocol request; on success they store the
 * returned DtoUserExtend back into AbsUserData and redraw. Sex is stored as a code such as "Man"
 * or "Woman" and mapped to and from the popup's display text. Data-change events from AbsUserData
 * refresh the head picture and nationality while the view is active.
 */
using System.Collections.Generic;
using System.Linq;
using Velmelor.View.Ngui;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.Frame;
using Velmelor.Extend;
using Velmelor.Data;
using Velmelor.Net;
using Velmelor.Il8n;
using Share_mc.Protocol;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.LocalData;
using Rycommon.Debug;
using Velmelor.Manager;
using static Com.Dorvilio.Model.McProtobufMessage;
using Ryruntime.Utility;
using Implement.View;
namespace Implement
{
    public sealed class ViewUserDetailInfo : RyViewBase
    {
        /// <summary>
        /// Because the field is thread-static, each thread that reads Instance gets its own lazily
        /// created view.
        /// </summary>
        [System.ThreadStaticAttribute]
        private static ViewUserDetailInfo m_Instance;

        private RyUEButton button_binding_email;
        private RyUEButton button_back;
        private RyUEButton button_submit;
        private RyUEButton button_binding_nickname;
        private RyUEButton button_user_nationality;
        private RyUEButton button_head;
        private RyUEButton button_back_to_third_head;

        private UIInput input_nickname;
        private UIInput input_age;
        private UIInput input_email;
        private UIPopupList popuplist_sex;

        private UISprite sprite_user_head;
        private UISprite sprite_user_nationlity;
        private UISprite sprite_user_avatar_box;
        private UISprite sprite_binding_email_tip;

        private UILabel label_popuplist_sex;
        private UITexture texture_head;

        /// <summary>
        /// Cached copy of the user's profile; it is replaced from AbsUserData on each draw and
        /// change event, and from server replies after successful submits.
        /// </summary>
        private DtoUserExtend userExtend;

        /// <summary>
        /// Sensitive-word checker used by the nickname handler.
        /// </summary>
        private RySensitiveWordData swData;

        private Dictionary<string, string> nationalityTextDictionary;
        /// <summary>
        /// Maps popup display text (English or Chinese) to the stored sex code, so two keys share
        /// each value: "Male" and "男" both give "Man".
        /// </summary>
        private Dictionary<string, string> sexTextDictionary;

        private ViewUserDetailInfo()
            : base("view_user_detail_info", false, RyViewType.Normal, ImplViewId.ViewUserDetailInfo, ViewHasFixedType.NotHave, true, false, false, null)
        { }
        public static ViewUserDetailInfo Instance
        {
            get
            {
                return m_Instance ?? (m_Instance = new ViewUserDetailInfo());
            }
        }

        protected override void InitData()
        {
            //初始化Il8n码
            InitIl8nText();
            // InitIl8nText runs first because DrawFixedView and GetIl8nSexText read the
            // dictionaries it builds.
            swData = RyAbsFrame.GetRyData<RySensitiveWordData>();
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            // Elements are found by name in the view's prefab; RegisterFixedEvent dereferences
            // these fields, so this lookup has to happen before handlers are wired.
            button_binding_email = GetElement<RyUEButton>("button_binding_email");
            button_back = GetElement<RyUEButton>("button_back");
            button_submit = GetElement<RyUEButton>("button_submit");
            button_binding_nickname = GetElement<RyUEButton>("button_binding_nickname");
            button_user_nationality = GetElement<RyUEButton>("button_user_nationality");
            button_head = GetElement<RyUEButton>("button_head");
            button_back_to_third_head = GetElement<RyUEButton>("button_back_to_third_head");

            input_nickname = GetElement<UIInput>("input_nickname");
            input_age = GetElement<UIInput>("input_age");
            input_email = GetElement<UIInput>("input_email");
            popuplist_sex = GetElement<UIPopupList>("popuplist_sex");

            sprite_user_head = GetElement<UISprite>("sprite_user_head");
            sprite_user_nationlity = GetElement<UISprite>("sprite_user_nationlity");
            sprite_user_avatar_box = GetElement<UISprite>("sprite_user_avatar_box");
            sprite_binding_email_tip = GetElement<UISprite>("sprite_binding_email_tip");

            label_popuplist_sex = GetElement<UILabel>("label_popuplist_sex");
            texture_head = GetElement<UITexture>("texture_head");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            // Each OnClicked is assigned rather than added to, so it replaces any earlier handler
            // on that button.
            button_back.OnClicked = OnBackClick;
            button_submit.OnClicked = OnSubmitClick;
            button_binding_email.OnClicked = On_button_binding_email_Click;
            button_binding_nickname.OnClicked = ON_button_binding_nickname_Click;
            button_head.OnClicked = OnClickChangeHead;

            button_user_nationality.OnClicked = OnClickUserNationality;
            button_back_to_third_head.OnClicked = OnClickBackToThirdHead;
            // Subscribes to user data changes so the head and nationality stay current after edits
            // made in other views.
            RyAbsFrame.GetRyData<AbsUserData>().EventDataChanged += OnUserExtendChange;
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
            userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;

            //判断上一次备份的是否是第三方头像
            if (!userExtend.PngHeadMd5.IsNullOrEmpty() && userExtend.HeadImage.IsNullOrEmpty())
            {
                button_back_to_third_head.gameObject.SetActive(true);
            }
            else
            {
                button_back_to_third_head.gameObject.SetActive(false);
            }
            // With no email bound, the input shows a localized prompt instead, and the tip sprite
            // on the next line is shown.
            input_email.value = userExtend.Email.IsNullOrEmpty() ? McUsing.GetIl8N("请绑定邮箱") : userExtend.Email;
            sprite_binding_email_tip.gameObject.SetActive(userExtend.Email.IsNullOrEmpty());
            input_nickname.value = userExtend.NickName;
            input_age.value = userExtend.Age;

            ShowTextureOrSPrite();

            var nationality = userExtend.Nationality;
            // An empty nationality leaves the current flag sprite unchanged.
            if (!string.IsNullOrEmpty(nationality))
            {
                sprite_user_nationlity.spriteName = nationality;
            }
            var sex = userExtend.Sex;
            // If the stored code appears as a value, the popup shows the first key that maps to
            // it, for example "Man" gives "Male" or "男"; otherwise the raw code is shown.
            // SetAllIl8n, called at the end, may overwrite this value.
            if (sex != null && !sex.Equals(string.Empty) && sexTextDictionary.ContainsValue(sex))
            {
                popuplist_sex.value = sexTextDictionary.First(n => n.Value == userExtend.Sex).Key;
            }
            else
            {
                popuplist_sex.value = userExtend.Sex;
            }
            // Falls back to the default white frame sprite when the user has no avatar frame.
            sprite_user_avatar_box.spriteName = userExtend.AvatarBox.IsNullOrEmpty() ? "head_outside_white" : userExtend.AvatarBox;
            SetAllIl8n();
        }

        private void ON_button_binding_nickname_Click()
        {
            // Reloads the profile so the "unchanged" check compares against the latest stored
            // nickname.
            userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;

            // Checks run in order: sensitive words, empty, more than 6 characters, same as
            // current, then the reserved default-name fragment; the first failure shows a message
            // and stops.
            if (!swData.isVaild(input_nickname.value))
            {
                this.CreateDialogView("含有敏感词汇，请重新输入！");
                return;
            }

            if (string.IsNullOrEmpty(input_nickname.value))
            {
                this.CreateFloatTipView("昵称不能为空！");
                return;
            }
            // Length counts UTF-16 characters, so a 7-character name such as "abcdefg" is rejected
            // while a 6-character one passes.
            if (input_nickname.value.Length > 6)
            {
                this.CreateFloatTipView("抱歉，新昵称太长了！");
                return;
            }
            if (input_nickname.value == userExtend.NickName)
            {
                this.CreateFloatTipView("您并没有做任何修改！");
                return;
            }

            if (input_nickname.value.Contains("魔宝宝"))
            {
                this.CreateFloatTipView("抱歉，不允许修改为系统默认昵称！");
                return;
            }

            DtoNickNameSubmit dto = new DtoNickNameSubmit();
            dto.NewNickName = input_nickname.value;

            // Only the nickname field is sent; the reply either carries the updated DtoUserExtend
            // or reports that the name is already taken.
            RyAbsProtocol.Init(McLogicCode.User_NickNameSubmit, null)
                .AppendData("nickname", input_nickname.value)
                .SendProtocol((protocol) =>
                {
                    if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                    {
                        this.CreateDialogView("昵称修改成功");
                        userExtend = protocol.GetMessage<DtoUserExtend>();
                        if(userExtend==null) throw new System.ArgumentNullException("userExtend");
                        // Storing the reply in AbsUserData keeps other views in sync, and
                        // DrawFixedView refreshes every widget from it.
                        RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = userExtend;
                        this.DrawFixedView();
                    }
                    if (protocol.ErrorCode == McErrorCode.User_NickNameExist.Value)
                    {
                        this.CreateFloatTipView("昵称已存在");
                    }
                });
        }


        private void On_button_binding_email_Click()
        {
            var mail = input_email.value;
            // The format check runs before the comparison with the stored email, so an invalid
            // address is reported even when it matches nothing.
            if (!RyVerifyUitlity.IsEmail(mail))
            {
                this.CreateFloatTipView("请填写正确的邮箱地址");
                return;
            }
            if (input_email.value == userExtend.Email)
            {
                this.CreateFloatTipView("您并没有做任何修改！");
                return;
            }
            DtoEmailSubmit dto = new DtoEmailSubmit();
            dto.Email = input_email.value;
            // On success the server returns the updated profile; the bound-already code produces a
            // dialog instead.
            RyAbsProtocol.Init(McLogicCode.User_EmailSubmit, null)
                .AppendData("email", input_email.value)
                .SendProtocol((protocol) =>
                {
                    if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                    {
                        this.CreateDialogView("成功提交邮箱资料，请打开邮箱绑定。");
                        userExtend = protocol.GetMessage<DtoUserExtend>();
                        RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = userExtend;
                        this.DrawFixedView();
                    }
                    if (protocol.ErrorCode == McErrorCode.USER_EMAIL_Binded.Value)
                    {
                        this.CreateDialogView("已绑定邮箱！");
                    }
                });
        }

        protected override void DrawDynamicView()
        {
        }

        void OnClickBackToThirdHead()
        {
            RyAbsProtocol.Init(McLogicCode.User_BackToThridHead, null)
                .SendProtocol(protocol =>
                {
                    protocol
                    .ErrorCode
                    .Swith(protocol)
                    .Case(RyErrorCode.Common_Success, success =>
                    {
                    })
                    .Case(McErrorCode.User_NotThirdAccount, notThird =>
                    {
                    })
                    .Default(null);
                });
        }


        private void OnLogOffClick()
        {
            this.ExIssueEvent(RyEventCode.Music_Play, "music_main");
            RyAbsFrame.StaticIssueEvent(RyEventCode.Scene_Close, SceneMain.Instance);
            RyAbsFrame.StaticIssueEvent(RyEventCode.App_ReturnInit, null, null, null);
            RyAbsFrame.StaticIssueEvent(RyEventCode.Net_OffLine, null, null, null);
        }

        private void SetAllIl8n()
        {
            SetRyLabelForIl8n("label_log_off", "退出登录");
            SetRyLabelForIl8n("label_nickname_title", "昵称:");
            SetRyLabelForIl8n("label_sex_title", "性别:");
            SetRyLabelForIl8n("label_age_title", "年龄:");
            SetRyLabelForIl8n("label_email_title", "邮箱:");

            SetRyLabelForIl8n("label_submit", "提交");
            SetRyLabelForIl8n("label_binding_email", "绑定邮箱");
            SetRyLabelForIl8n("label_biding_nickname", "修改昵称");
            SetRyLabelForIl8n("label_change_head", "更换头像");

            // Rebuilds the sex popup in the current language: the stored code is mapped to Chinese
            // text, then localized both for the selected value and for the item list.
            var popuplist = GetElement<UIPopupList>("popuplist_sex");
            var valueTextDic = new Dictionary<string, string>
            {
                {"Woman", "女"},
                {"Man", "男"}
            };
            var itemList = new List<string>
            {
                "男", 
                "女"
            };
            // Example: Sex "Woman" gives "女", then GetIl8nByString returns its translation, or "女"
            // itself when the text has no entry.
            if (!userExtend.Sex.IsNullOrEmpty() && valueTextDic.ContainsKey(userExtend.Sex))
            {
                popuplist.value = GetIl8nByString(valueTextDic[userExtend.Sex]);
            }


            var newList = new List<string>();
            // Items are localized in the fixed order male, female.
            itemList.ForEach(f => newList.Add(McUsing.GetIl8N(f)));
            popuplist.items = newList;


            // The selected value is kept only if it matches one of the localized items; an unknown
            // code such as "X" gives index -1 and clears the selection. A match requires
            // GetIl8nByString and McUsing.GetIl8N to return the same text for the same input.
            int index = -1;
            if (!popuplist.value.IsNullOrEmpty())
            {
                index = popuplist.items.IndexOf(popuplist.value);
            }
            popuplist.value =  index == -1 ? string.Empty : newList[index];
        }

        private string GetIl8nByString(string tempString)
        {
            // A text missing from the i18n module (index -1) is returned unchanged.
            var index = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().GetDataIndex(tempString);
            return index == -1 ? tempString : RyAbsFrame.GetRyModule<RyAbsIl8NModule>().GetIl8NTxtByIndex(index, null);
        }

        private string GetIl8nSexText()
        {
            // Reads the displayed label text, not the popup value, and maps it to the stored code;
            // text outside the four dictionary keys gives null, which OnSubmitClick reports as a
            // missing sex.
            var text = label_popuplist_sex.text;
            if (sexTextDictionary.ContainsKey(text))
            {
                return sexTextDictionary[text];
            }
            return null;
        }

        private string GetIl8nNationalityText()
        {
            return null;
        }

        private void InitIl8nText()
        {
            this.nationalityTextDictionary = new Dictionary<string, string>
            {
                {"中国", "Chinese"},
                {"English", "English"}
            };
            // Both English and Chinese display texts are listed so the reverse lookup works in
            // either language.
            this.sexTextDictionary = new Dictionary<string, string>
            {
                {"Male", "Man"},
                {"Female", "Woman"},
                {"女", "Woman"},
                {"男", "Man"}
            };
        }

        /// <summary>
        /// 打开国籍选择界面
        /// </summary>
        void OnClickUserNationality()
        {
            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenUserNationality, null, null, null);
        }
        /// <summary>
        /// 打开换头像界面
        /// </summary>
        void OnClickChangeHead()
        {
            this.ExIssueEvent(EventCode.View_OpenChangeHead);
        }

        void OnUserExtendChange(RyDataBase dataBase)
        {
            // Events from other data types are ignored.
            var userData = dataBase as AbsUserData;
            if (userData == null) return;
            this.userExtend = userData.DtoUserExtend;
            // The cached profile is always updated, but widgets are redrawn only when the view's
            // root is active; unlike DrawFixedView, an empty nationality here is written to the
            // sprite as is.
            if (ViewRoot != null && ViewRoot.activeInHierarchy)
            {
                ShowTextureOrSPrite();
                sprite_user_nationlity.spriteName = userData.DtoUserExtend.Nationality;
            }
        }
        private void ShowTextureOrSPrite()
        {
            // The same NGUI button drives whichever of the sprite or texture is visible, so its
            // tween target and normal sprite are switched along with it.
            UIButton button = McUsing.GetUiButton(button_head);
            // A non-empty HeadImage names a built-in sprite and is shown at once; otherwise the
            // custom head is fetched by user Id and PNG MD5.
            if (!userExtend.HeadImage.IsNullOrEmpty())
            {
                sprite_user_head.gameObject.SetActive(true);
                texture_head.gameObject.SetActive(false);
                sprite_user_head.spriteName = userExtend.HeadImage;
                button.tweenTarget = sprite_user_head.gameObject;
                button.normalSprite = sprite_user_head.spriteName;
            }
            else//从自定义管理器中取得的Texture
            {
                var custHeadList = new List<RyCustomHeadManager.Request_CustomHeadInfo>
                {
                    new RyCustomHeadManager.Request_CustomHeadInfo(userExtend.Id,userExtend.PngHeadMd5)
                };
                // Runs when the manager returns the heads; the sprite and texture swap only then,
                // so until the callback fires the previous picture stays visible.
                System.Action<List<RyCustomHeadManager.Response_CustomHeadInfo>> customHead = li =>
                {
                    RyDebuger.LogError(string.Format("自定义头像回调,list长度{0}",li.Count));
                    sprite_user_head.gameObject.SetActive(false);
                    texture_head.gameObject.SetActive(true);
                    // Only one head was requested, so the first response entry is the user's.
                    texture_head.mainTexture = li[0].CustomHead;
                    button.tweenTarget = texture_head.gameObject;
                    button.normalSprite = texture_head.mainTexture.name;
                };
                RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(custHeadList, customHead);
            }
        }
        private void OnSubmitClick()
        {
            // Sex comes from the label text through sexTextDictionary; a missing value stops the
            // submit before the age is checked.
            var sex = this.GetIl8nSexText();
            int temp = 0;
            var nick = input_nickname.value;
            var nationality = this.GetIl8nNationalityText();
            var email = input_email.value;
            if (string.IsNullOrEmpty(sex))
            {
                this.CreateFloatTipView("请填写性别！");
                return;
            }

            // Age must parse as an int and be non-zero: "abc" and "0" are rejected, "25" is sent
            // as 25.
            var result = int.TryParse(input_age.value, out temp);
            if (!result || temp == 0)
            {
                this.CreateFloatTipView("请填写正确的年龄！");
                return;
            }


            // Only sex, age and the nationality value go into the request; the nickname and email
            // inputs are submitted by their own buttons.
            var dto = DtoFactory.CreateDtoUserSubmit(sex, temp, nationality);

            RyAbsProtocol.Init(McLogicCode.User_InfoSubmit, dto)
                .SendProtocol(p =>
                {
                    if (p.ErrorCode == RyErrorCode.Common_Success.Value)
                    {
                        this.CreateDialogView("资料提交成功");
                        userExtend = p.GetMessage<DtoUserExtend>();
                        if(userExtend==null) throw new System.ArgumentNullException("userextend");
                        RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = userExtend;
                        this.DrawFixedView();
                    }
                });
        }

        private void OnBackClick()
        {
            // When the view was opened from a quest, it closes without fetching statistics.
            var fromQuest = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("FromQuest");
            if (fromQuest)
            {
                CloseAndReturn();
            }
            else
            {
                RyAbsProtocol.Init(McLogicCode.UserInfoStatistics_GetUserStatistics, null)
                    .SendProtocol(protocol =>
                    {
                        // With no statistics record the visiting card opens without data and this
                        // view stays open; on success this view closes first, then the card opens
                        // with the returned statistics.
                        protocol.ErrorCode.Swith(protocol)
                            .Case(McErrorCode.Stat_RecordDontExist, de =>
                            {
                                this.ExIssueEvent(EventCode.View_OpenVisitingCard);
                            })
                            .Case(RyErrorCode.Common_Success, success =>
                            {
                                CloseAndReturn();
                                var tempData = success.GetMessage<DtoResp_UserInfoStatistics>();
                                this.ExIssueEvent(EventCode.View_OpenVisitingCard, tempData);
                            })
                            .Default(null);
                    });
            }
        }
    }
}
