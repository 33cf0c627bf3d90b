/*
 * Shows the signed-in user's card: nickname, star total, sex, nationality, avatar and frame, level
 * and experience bar, the current period's activity text and dates, and rank and per-mode
 * statistics. User fields are read from the shared AbsUserData, while the statistics come from the
 * event payload the view was opened with. DrawFixedView draws the user part first and then picks
 * the statistics branch or the no-record branch, depending on whether that payload was present.
 * The view subscribes to the user data's change event when its fixed events are registered and
 * removes the handler in CloseClean; each change redraws only the user part. Buttons return, log
 * out, open user details, open the avatar picker, or share a screenshot with a language-specific
 * QR code.
 */
using Rycommon;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace View.ViewScript
{

    /// <summary>
    /// 用户名片视图
    /// </summary>
    public sealed class ViewVisitingCard : RyViewBase
    {

        #region Instance

        /// <summary>
        /// Because of ThreadStatic, each thread gets its own instance, created lazily by the
        /// Instance getter on that thread's first access.
        /// </summary>
        [ThreadStatic]
        private static ViewVisitingCard _instance;

        #endregion

        #region Component

        private RyUEButton button_user_info;

        private RyUEButton button_log_out;

        private RyUEButton button_share;

        private RyUEButton button_return;

        private RyUEButton button_head;

        private UIButton uibutton_head;

        private UISprite sprite_sex;
        private UISprite sprite_head;
        private UISprite sprite_rank_star;
        private UISprite sprite_rank_num;
        private UISprite sprite_rank_logo;
        private UISprite sprite_nationality;
        private UISprite sprite_head_background;
        private UISprite sprite_binding_email_tip;

        private UILabel label_star_count;
        private UILabel label_player_level;

        private UILabel label_name;

        private UILabel label_exp;
        private UILabel label_current_activity;
        private UILabel label_cycle_time;

        private UILabel label_rank_name;
        private UILabel label_rank_socre;

        private RyLabel label_no_statistics;

        private UITexture texture_head;
        private UITexture texture_QR_code;

        private UISlider slider_exp;

        private Rygrid rygrid_mc_statistics;

        private UIScrollView scroll_view_mc_statistics;

        #endregion

        /// <summary>
        /// Resources folder prefix for the share QR textures; OnShareClick appends "chn" or "eng",
        /// giving for example texture/QrCode/chn.
        /// </summary>
        private readonly string QrCodePath = @"texture/QrCode/";

        #region Ctor

        /// <summary>
        /// Private so instances come only through Instance; the arguments pass the view name, view
        /// type and view id to the base view.
        /// </summary>
        private ViewVisitingCard()
            : base("view_visiting_card", false, Velmelor.View.RyViewType.Normal, Implement.View.ImplViewId.ViewVisitingCard, ViewHasFixedType.NotHave, true, true, false)
        {
        }

        #endregion

        #region Property

        /// <summary>
        /// 具体ViewScript的访问只能通过该静态属性访问
        /// </summary>
        public static ViewVisitingCard Instance
        {
            get { return _instance ?? (_instance = new ViewVisitingCard()); }
        }

        #endregion

        #region Private method




        /// <summary>
        /// Cached user extension record; replaced in InitData and again on every user data change,
        /// and read by the user-part drawing, the head logic and the experience bar.
        /// </summary>
        private Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend userExtend;

        /// <summary>
        /// Statistics taken from the opening event's payload; null selects the no-record branch in
        /// DrawFixedView.
        /// </summary>
        private Com.Dorvilio.Model.McProtobufMessage.DtoResp_UserInfoStatistics testStatistics;

        /// <summary>
        /// Uses the custom head service only when HeadImage is empty: it requests one head for the
        /// user's id and PNG MD5, and the callback passes the returned texture to OnThridHead. A
        /// non-empty HeadImage is treated as a sprite name and drawn directly.
        /// </summary>
        private void DrawPlayerHead()
        {

            if (userExtend.HeadImage.IsNullOrEmpty())
            {
                var list = new List<RyCustomHeadManager.Request_CustomHeadInfo>()
                {
                    new RyCustomHeadManager.Request_CustomHeadInfo(userExtend.Id,userExtend.PngHeadMd5)
                };

                RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(list, (l) =>
                {
                    // Only one request was sent, so the callback reads index 0 alone.
                    OnThridHead(l[0].CustomHead);
                });

            }
            else
            {
                OnLocalHead();
            }
        }

        /// <summary>
        /// A missing texture falls back to the sprite path; otherwise the texture object is shown
        /// and the sprite hidden, and the head button is retargeted so its press tint and normal
        /// sprite follow the visible texture.
        /// </summary>
        private void OnThridHead(Texture2D texture2D)
        {
            if (texture2D == null)
            {
                OnLocalHead();
                return;
            }

            sprite_head.gameObject.SetActive(false);
            texture_head.gameObject.SetActive(true);

            texture_head.mainTexture = texture2D;

            uibutton_head.tweenTarget = texture_head.gameObject;
            uibutton_head.normalSprite = texture_head.mainTexture.name;
            uibutton_head.defaultColor = Color.white;
        }

        /// <summary>
        /// Mirror of OnThridHead for the sprite: whichever of sprite and texture is active must
        /// also be the button's tweenTarget, or press feedback would act on a hidden object.
        /// </summary>
        private void OnLocalHead()
        {
            sprite_head.gameObject.SetActive(true);
            texture_head.gameObject.SetActive(false);

            // When reached from a null custom texture, HeadImage is empty, so the sprite name is
            // set to that empty value.
            sprite_head.spriteName = userExtend.HeadImage;

            uibutton_head.tweenTarget = sprite_head.gameObject;
            uibutton_head.normalSprite = sprite_head.spriteName;
            uibutton_head.defaultColor = Color.white;
        }

        private void OnClickReturn()
        {
            CloseAndReturn();
        }
        #region 重新绘制的事件绑定


        /// <summary>
        /// Public entry that re-reads the user data and the event payload and redraws the whole
        /// fixed view, statistics included.
        /// </summary>
        public void Redraw()
        {
            Debug.LogError("强行重新绘制");

            InitData();
            DrawFixedView();


        }

        #endregion


        /// <summary>
        /// 初始化需要外部传入的数据
        /// </summary>
        protected override void InitData()
        {
            userExtend = RyAbsFrame.GetRyData<Implement.AbsUserData>().DtoUserExtend;

            // Statistics arrive as the Data of the RyEventData the view was opened with; if that
            // Data is not a DtoResp_UserInfoStatistics, testStatistics becomes null and the card
            // shows no record.
            var eventdata = Data as Rycommon.Event.RyEventData;

            testStatistics =
                eventdata.Data as Com.Dorvilio.Model.McProtobufMessage.DtoResp_UserInfoStatistics;

        }

        /// <summary>
        /// DrawFixedView calls DrawAboutUserExtend, which hides this label, before reaching here,
        /// so the order matters: reversing it would hide the label again right after it is shown.
        /// </summary>
        private void RecordDontExist()
        {
            this.CreateDialogView("当前没有任何统计数据");
            label_no_statistics.SetActive(true);
        }

        private void RecordExist()
        {
            // Level is used directly as the logo sprite name; the same sprite is also passed to
            // SetRankStarsAndNum below when a grade is found.
            sprite_rank_logo.spriteName = testStatistics.Level;
            label_rank_socre.text = testStatistics.LevelSocre.ToString();
            SetRygrid();

            //设置段位逻辑
            var grade = (RyAbsFrame.GetRyData<StaticGradeData>()).GetSingle(testStatistics.LevelSocre);
            // GetSingle maps the score to a grade row; with no match only the rank name is hidden,
            // and the star and number sprites keep whatever they showed before.
            if (grade == null)
            {
                label_rank_name.gameObject.SetActive(false);
            }
            else
            {
                label_rank_name.gameObject.SetActive(true);
                GradeDesc gradedesc = grade.GetGradeDesc();

                // The grade level is shown through the localization lookup, not as raw text.
                label_rank_name.text = McUsing.GetIl8N(gradedesc.GradeLevel);

                McUsing.SetRankStarsAndNum(sprite_rank_logo, sprite_rank_star, sprite_rank_num, gradedesc);
            }

        }

        /// <summary>
        /// 初始化需要外部传入的组件
        /// </summary>
        protected override void InitExternalUiElement()
        {
        }

        /// <summary>
        /// 初始化本地元素
        /// </summary>
        protected override void InitFixdeElement()
        {
            // Every control is looked up by its object name under the view, so renaming an object
            // requires the matching string here.
            sprite_rank_star = this.GetElement<UISprite>("sprite_rank_star");
            sprite_rank_num = this.GetElement<UISprite>("sprite_rank_num");
            sprite_sex = this.GetElement<UISprite>("sprite_sex");
            sprite_head = this.GetElement<UISprite>("sprite_head");
            sprite_rank_logo = this.GetElement<UISprite>("sprite_rank_logo");
            sprite_nationality = this.GetElement<UISprite>("sprite_nationality");
            sprite_head_background = this.GetElement<UISprite>("sprite_head_background");

            sprite_binding_email_tip = this.GetElement<UISprite>("sprite_binding_email_tip");

            button_log_out = this.GetElement<RyUEButton>("button_log_out");
            button_user_info = this.GetElement<RyUEButton>("button_user_info");
            button_return = this.GetElement<RyUEButton>("button_return");
            button_share = this.GetElement<RyUEButton>("button_share");
            button_head = this.GetElement<RyUEButton>("button_head");

            // The underlying UIButton is kept so the head drawing can retarget its tween target
            // and normal sprite.
            uibutton_head = button_head.GetUiButton();

            label_name = this.GetElement<UILabel>("label_name");
            label_rank_socre = this.GetElement<UILabel>("label_rank_socre");
            label_rank_name = this.GetElement<UILabel>("label_rank_name");
            label_current_activity = this.GetElement<UILabel>("label_current_activity");
            label_cycle_time = this.GetElement<UILabel>("label_cycle_time");
            label_star_count = this.GetElement<UILabel>("label_star_count");
            label_player_level = this.GetElement<UILabel>("label_player_level");
            label_exp = this.GetElement<UILabel>("label_exp");

            texture_head = this.GetElement<UITexture>("texture_head");
            texture_QR_code = this.GetElement<UITexture>("texture_QR_code");

            rygrid_mc_statistics = this.GetElement<Rygrid>("rygrid_mc_statistics");
            slider_exp = this.GetElement<UISlider>("slider_exp");
            slider_exp = this.GetElement<UISlider>("slider_exp");

            scroll_view_mc_statistics = this.GetElement<UIScrollView>("scroll_view_mc_statistics");

        }

        /// <summary>
        /// 初始化需要自己创建的组件
        /// </summary>
        protected override void InitDynamicElement()
        {
        }

        /// <summary>
        /// 和固定元素相关的事件注册
        /// </summary>
        protected override void RegisterFixedEvent()
        {
            // Handlers are assigned rather than added, so running this registration again replaces
            // them instead of stacking them.
            button_return.OnClicked = OnClickReturn;
            button_share.OnClicked = OnClickButtonShare;
            button_log_out.OnClicked = OnClickLogOut;
            button_user_info.OnClicked = OnClickUserInfo;
            button_head.OnClicked = OnClickHead;
            // SetAllIl8n assigns label_no_statistics and reads userExtend, so InitData must
            // already have run, and this call must come before any draw that touches that label.
            SetAllIl8n();

            // Paired with the removal in CloseClean; without that removal the shared user data
            // would keep calling into this view after it closes.
            RyAbsFrame.GetRyData<Implement.AbsUserData>().EventDataChanged += OnUserDataChange;

        }

        /// <summary>
        /// 和动态元素相关的事件注册
        /// </summary>
        protected override void RegisterDynamicEvent()
        {
        }

        /// <summary>
        /// 和外部组件相关的事件注册
        /// </summary>
        protected override void RegisterExternalEvent()
        {
        }

        /// <summary>
        /// 绘制固定视图
        /// </summary>
        protected override void DrawFixedView()
        {

            DrawAboutUserExtend();

            if (testStatistics == null)
            {
                RecordDontExist();
            }
            else
            {
                RecordExist();
            }
        }

        private void DrawAboutUserExtend()
        {
            // For example, a StarTotalCount of 12 displays "X 12".
            label_star_count.text = @"X " + userExtend.StarTotalCount;
            label_name.text = userExtend.NickName;
            DrawPlayerHead();
            //计算性别
            if (userExtend.Sex == null || userExtend.Sex.Equals("None"))
            {
                sprite_sex.spriteName = "no_sex";
            }
            else
                sprite_sex.spriteName = userExtend.Sex;
            //国籍的特殊处理
            if (userExtend.Nationality.IsNullOrEmpty())
            {
                // An empty nationality shows the "Other" sprite; otherwise the stored string is
                // the sprite name.
                sprite_nationality.spriteName = "Other";
            }
            else
                sprite_nationality.spriteName = userExtend.Nationality;
            // The email binding hint is visible only while no email is set.
            sprite_binding_email_tip.gameObject.SetActive(userExtend.Email.IsNullOrEmpty());


            var version = RyAbsFrame.GetRyModule<Velmelor.Il8n.RyAbsIl8NModule>().CurrentVersion;

            // Picks the period text whose Il8nType equals the current version's enum name, for
            // example "Chinese"; with no match the activity label is left empty.
            var periodNode = RyAppDataModel.CurrentPeriod.PeriodIl8nList.Il8NNodeList.Find(
                d => d.Il8nType.Equals(version.ToString()));
            label_current_activity.text = periodNode == null ? string.Empty : periodNode.Il8nContent;

            label_cycle_time.text = RyAppDataModel.CurrentPeriod.StartDesc + " - " + RyAppDataModel.CurrentPeriod.EndDesc;
            // Reset on every user-part draw; RecordDontExist or an empty statistics list turn the
            // label back on afterwards.
            label_no_statistics.SetActive(false);
            DrawSlider();

            // An empty avatar box falls back to the white frame sprite.
            sprite_head_background.spriteName =
                userExtend.AvatarBox.IsNullOrEmpty() ? "head_outside_white" : userExtend.AvatarBox;


            button_log_out.gameObject.SetActive(true);
            button_user_info.gameObject.SetActive(true);

        }

        /// <summary>
        /// Fixed captions go through SetRyLabelForIl8n with source strings as keys, while exp and
        /// level text are built directly: Exp 350 and level 4 give "Exp: 350" and "Lv4". This runs
        /// only at registration, so a later user data change does not refresh them.
        /// </summary>
        private void SetAllIl8n()
        {
            // The only place label_no_statistics is assigned.
            label_no_statistics = SetRyLabelForIl8n("label_no_statistics", "英雄，还没有战绩，请先到挑战模式或对战模式战斗！");
            label_exp.text = "Exp: " + userExtend.Exp;
            SetRyLabelForIl8n("label_player_honour", "称号：{0}", userExtend.McTitle);
            label_player_level.text = "Lv" + userExtend.ExpLevel;
            SetRyLabelForIl8n("label_try_title", "尝试");
            SetRyLabelForIl8n("label_pass_title", "破解");
            SetRyLabelForIl8n("label_user_info", "修改");
            SetRyLabelForIl8n("label_share", "分享");
            SetRyLabelForIl8n("label_log_out", "注销");

        }

        /// <summary>
        /// 绘制动态视图
        /// </summary>
        protected override void DrawDynamicView()
        {
        }

        protected override void CloseCompleted()
        {
        }
        protected override void CloseClean()
        {

            RyAbsFrame.GetRyData<Implement.AbsUserData>().EventDataChanged -= OnUserDataChange;

        }


        /// <summary>
        /// A null or empty list shows the no-statistics label instead of filling the grid.
        /// </summary>
        private void SetRygrid()
        {
            if (testStatistics.UserMcStatList == null || testStatistics.UserMcStatList.Count == 0)
            {
                label_no_statistics.SetActive(true);

            }
            else
            {
                label_no_statistics.SetActive(false);

                // Binds the list to the grid with the cell template; the loop then makes sure each
                // child row has a McStatisticCell.
                rygrid_mc_statistics.SetTemplate(testStatistics.UserMcStatList, "button_mc_statistics_cell", "button_mc_statistics_cell", scroll_view_mc_statistics);
                for (int i = 0; i < rygrid_mc_statistics.transform.childCount; i++)
                {
                    var item = rygrid_mc_statistics.transform.GetChild(i);
                    Implement.McStatisticCell cell = item.GetComponent<Implement.McStatisticCell>();
                    // Init runs only when the component is added, so rows reused across redraws
                    // keep their first initialization.
                    if (cell == null)
                    {
                        cell = item.gameObject.AddComponent<Implement.McStatisticCell>();
                        cell.Init(ViewRoot.name);
                    }
                }
            }
        }

        /// <summary>
        /// Redraws only the user part from the changed data; the statistics and the exp and level
        /// texts from SetAllIl8n keep their previous values.
        /// </summary>
        private void OnUserDataChange(RyDataBase dataBase)
        {
            Rycommon.Debug.RyDebuger.LogError("名片视图重绘制");
            Implement.AbsUserData userdata = dataBase as Implement.AbsUserData;
            this.userExtend = userdata.DtoUserExtend;
            sprite_head_background.spriteName =
                userExtend.AvatarBox.IsNullOrEmpty() ? "head_outside_white" : userExtend.AvatarBox;
            DrawAboutUserExtend();
        }

        private void OnClickLogOut()
        {
            // Log out is issued as an app-wide return-to-init event; this view does no cleanup of
            // its own here.
            this.ExIssueEvent(Rycommon.Event.RyEventCode.App_ReturnInit, null, null);
        }

        private void OnClickUserInfo()
        {
            this.ExIssueEvent(EventCode.View_OpenUserDetail, null, null);
        }

        private void OnClickHead()
        {
            // Only a sprite head can be changed from here; when a custom head is in use, the click
            // does nothing.
            if (!userExtend.HeadImage.IsNullOrEmpty())
            {
                McUsing.SendSoundEffect(this, "soundeffect_click_new");

                //发送开启更换头像事件
                this.ExIssueEvent(EventCode.View_OpenChangeHead, null, null);
            }
        }

        /// <summary>
        /// Finds the title row whose Index equals the user's level and the row after it, then sets
        /// the bar to the progress between their RequireExp values.
        /// </summary>
        private void DrawSlider()
        {
            var list = RyAbsFrame.GetRyData<StaticMcTitleData>().McTitleList;
            LD_McTitleTable nextTable = null;
            LD_McTitleTable currentTable = null;
            var sprite_front = this.GetElement<UISprite>("sprite_front");
            int max_col = 172;
            for (int index = 0, count = list.Count; index < count; index++)
            {
                // A level plus one equal to the table size marks the last level: the bar is set
                // full, and the label and front sprite are not updated. For example, 10 rows and
                // level 9.
                if (userExtend.ExpLevel + 1 == count)
                {
                    slider_exp.value = 1;
                    return;
                }
                if (list[index].Index == userExtend.ExpLevel)
                {
                    nextTable = list[index + 1];
                    currentTable = list[index];
                    break;
                }
            }
            // Example: RequireExp 100 at this level and 300 at the next, with Exp 250, gives 150 /
            // 200 = 0.75.
            slider_exp.value = (float)(userExtend.Exp - currentTable.RequireExp) / (float)(nextTable.RequireExp - currentTable.RequireExp);

            var label_slider_exp = slider_exp.transform.FindChild("label_slider_exp").GetComponent<UILabel>();
            int valueint = (int)(slider_exp.value * 100);
            // With that example the label reads "150/200(75%)"; the int cast truncates, so 0.759
            // also shows 75%.
            label_slider_exp.text = string.Format("{0}/{1}({2}%)", userExtend.Exp - currentTable.RequireExp, nextTable.RequireExp - currentTable.RequireExp, valueint);
            // The front sprite width scales over 172 pixels, giving 129 for 0.75.
            sprite_front.width = (int)(this.slider_exp.value * max_col);
        }

        private void OnClickButtonShare()
        {
            OnShareClick();
        }
        /// <summary>
        /// 分享到社交平台
        /// </summary>
        public void OnShareClick()
        {
            //1.加载二维码到界面上
            var il8n = "chn";
            var curversion = RyAbsFrame.GetRyModule<Velmelor.Il8n.RyAbsIl8NModule>().CurrentVersion;
            // The Chinese version loads the chn QR texture; every other version loads eng.
            if (curversion != Velmelor.Enum.RyIl8nVersion.Chinese)
            {
                il8n = "eng";
            }
            var texture2D = Resources.Load<Texture2D>(QrCodePath + il8n);
            // The QR code is made visible before the screenshot coroutine starts, and ExecuteShare
            // runs only from that coroutine's completion callback.
            texture_QR_code.gameObject.SetActive(true);
            texture_QR_code.mainTexture = texture2D;

            //2.分享
            ShareSdkUtil.Init();
            ShareSdkUtil sdkUtil = ShareSdkUtil.Insatnce;

            RyAbsFrame.StaticStartCoroutine(sdkUtil.ScreenShot(
                () =>
                {
                    sdkUtil.ExecuteShare();
                }));
        }

        #endregion

    }
}
