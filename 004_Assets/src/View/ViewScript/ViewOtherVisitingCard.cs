/*
 * Shows another player's visiting card, built from a DtoOtherUserStat that arrives wrapped in the
 * view's RyEventData. InitData unwraps it into UserStat, InitFixdeElement binds the controls by
 * element name, and DrawFixedView projects the profile onto them: name, head, sex, nationality,
 * experience progress, rank and grade, the current activity period and a grid of statistics cells.
 * Only the return, share and friend-apply buttons are shown. Friend apply checks locally, confirms
 * through a dialog and then sends a request whose result appears as a floating tip. Sharing shows
 * a language-specific QR code, takes a screenshot and then shares the saved image.
 */
using System;
using System.Collections.Generic;
using cn.sharesdk.unity3d;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.View;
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
using UnityEngine;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;

namespace View.ViewScript
{
    public sealed class ViewOtherVisitingCard : RyViewBase
    {
        /// <summary>
        /// ThreadStatic gives each thread its own cached field, so Instance read from another
        /// thread builds a separate view.
        /// </summary>
        [ThreadStatic] private static ViewOtherVisitingCard _instance;

        #region Element

        private RyUEButton button_user_info;
        private RyUEButton button_log_out;
        private RyUEButton button_friend_apply;
        private RyUEButton button_share;
        private RyUEButton button_return;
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
        private RyLabel label_no_statistics;
        private UITexture texture_head;
        private UITexture texture_QR_code;
        private UISlider slider_exp;
        private Rygrid rygrid_mc_statistics;

        #endregion
        

        private DtoUserExtend userExtend;
        private DtoOtherUserStat UserStat;
        private UIScrollView scroll_view_mc_statistics;
        private ShareSDK ssdk;
        /// <summary>
        /// Resources folder prefix for the QR textures; OnShareClick appends chn or eng.
        /// </summary>
        private readonly string QrCodePath = "texture/QrCode/";

        #region Constructor

        /// <summary>
        /// Private, so the view is reached only through Instance; it uses the view name
        /// view_visiting_card and ImplViewId.ViewOtherVisitingCard.
        /// </summary>
        private ViewOtherVisitingCard() : base("view_visiting_card", false, RyViewType.Normal,
            ImplViewId.ViewOtherVisitingCard, ViewHasFixedType.NotHave, true, true)
        {
        }

        #endregion

        #region Instance

        public static ViewOtherVisitingCard Instance
        {
            // Creates the view lazily on first access and reuses it afterwards on that thread.
            get { return _instance ?? (_instance = new ViewOtherVisitingCard()); }
            
        }
        #endregion
        /// <summary>
        /// Chooses between the sprite head and the texture head. With no HeadImage name, it asks
        /// RyCustomHeadManager asynchronously for a custom head by user Id and PngHeadMd5. The
        /// callback shows the texture only if the first result carries a CustomHead; otherwise it
        /// logs and falls back to sprite head_000. With a HeadImage, that name becomes the sprite
        /// and the texture is hidden.
        /// </summary>
        private void DrawPlayerHead()
        {
            if (UserStat.UserExtend.HeadImage.IsNullOrEmpty())
            {
                var l = new List<RyCustomHeadManager.Request_CustomHeadInfo>();
                l.Add(new RyCustomHeadManager.Request_CustomHeadInfo(UserStat.UserExtend.Id,
                    UserStat.UserExtend.PngHeadMd5));
                RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(l, lr =>
                {
                    // A null list, an empty list or a first entry without a texture all count as
                    // failure.
                    if (lr == null || lr.Count == 0 || lr[0].CustomHead == null)
                    {
                        RyDebuger.Log(string.Format("用户 {0} （ID {1}）获取三方头像失败强行默认头像", UserStat.UserExtend.NickName,
                            UserStat.UserExtend.Id));
                        sprite_head.gameObject.SetActive(true);
                        texture_head.gameObject.SetActive(false);
                        sprite_head.spriteName = "head_000";
                    }
                    else
                    {
                        sprite_head.gameObject.SetActive(false);
                        texture_head.gameObject.SetActive(true);
                        texture_head.mainTexture = lr[0].CustomHead;
                    }
                });
            }
            else
            {
                sprite_head.gameObject.SetActive(true);
                texture_head.gameObject.SetActive(false);
                sprite_head.spriteName = UserStat.UserExtend.HeadImage.IsNullOrEmpty()
                    ? "head_000"
                    : UserStat.UserExtend.HeadImage;
            }
        }

        #region AbsMethod

        private void OnClickReturn()
        {
            CloseAndReturn();
        }


        protected override void InitData()
        {
            // The view must be opened with a RyEventData whose Data is a DtoOtherUserStat; either
            // as-cast otherwise yields null, and every draw method that reads UserStat then fails.
            var dat = Data as RyEventData;
            UserStat = (dat.Data as DtoOtherUserStat);
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            rygrid_mc_statistics = GetElement<Rygrid>("rygrid_mc_statistics");
            sprite_nationality = GetElement<UISprite>("sprite_nationality");
            sprite_head = GetElement<UISprite>("sprite_head");
            sprite_rank_logo = GetElement<UISprite>("sprite_rank_logo");
            sprite_sex = GetElement<UISprite>("sprite_sex");
            sprite_rank_star = GetElement<UISprite>("sprite_rank_star");
            sprite_rank_num = GetElement<UISprite>("sprite_rank_num");
            sprite_head_background = GetElement<UISprite>("sprite_head_background");
            sprite_binding_email_tip = GetElement<UISprite>("sprite_binding_email_tip");
            button_return = GetElement<RyUEButton>("button_return");
            button_log_out = GetElement<RyUEButton>("button_log_out");
            button_share = GetElement<RyUEButton>("button_share");
            button_user_info = GetElement<RyUEButton>("button_user_info");
            button_friend_apply = GetElement<RyUEButton>("button_friend_apply");
            label_exp = GetElement<UILabel>("label_exp");
            label_star_count = GetElement<UILabel>("label_star_count");
            label_current_activity = GetElement<UILabel>("label_current_activity");
            label_cycle_time = GetElement<UILabel>("label_cycle_time");
            label_name = GetElement<UILabel>("label_name");
            label_rank_name = GetElement<UILabel>("label_rank_name");
            label_player_level = GetElement<UILabel>("label_player_level");
            slider_exp = GetElement<UISlider>("slider_exp");
            texture_QR_code = GetElement<UITexture>("texture_QR_code");
            texture_head = GetElement<UITexture>("texture_head");
            scroll_view_mc_statistics = GetElement<UIScrollView>("scroll_view_mc_statistics");
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
            button_return.OnClicked = OnClickReturn;
            button_share.OnClicked = OnClickButtonShare;
            button_friend_apply.OnClicked = OnClickFriendApply;
            // Only friend apply is offered here; log out and user info are hidden.
            button_friend_apply.gameObject.SetActive(true);
            button_log_out.gameObject.SetActive(false);
            button_user_info.gameObject.SetActive(false);
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        //从纯数据投影到UI
       
        protected override void DrawFixedView()
        {
            
            sprite_binding_email_tip.gameObject.SetActive(false);
            var dtoUserExtend = UserStat.UserExtend;
            label_name.text = dtoUserExtend.NickName;
            DrawPlayerHead();

            // A null Sex or the string None maps to sprite no_sex; any other value is used
            // directly as the sprite name.
            if (dtoUserExtend.Sex == null || dtoUserExtend.Sex.Equals("None"))
                sprite_sex.spriteName = "no_sex";
            else
                sprite_sex.spriteName = dtoUserExtend.Sex;

            // An empty nationality shows sprite Other.
            if (dtoUserExtend.Nationality.IsNullOrEmpty())
                sprite_nationality.spriteName = "Other";
            else sprite_nationality.spriteName = dtoUserExtend.Nationality;
            label_exp.text = "Exp: " + dtoUserExtend.Exp;
            SetRyLabelForIl8n("label_player_honour", "称号：{0}", new[] { dtoUserExtend.McTitle });
            label_player_level.text = "Lv" + dtoUserExtend.ExpLevel;
            SetRyLabelForIl8n("label_try_title", "尝试");
            SetRyLabelForIl8n("label_pass_title", "破解");
            SetRyLabelForIl8n("label_share", "分享");
            SetRyLabelForIl8n("label_rank_socre", UserStat.UserInfoStat.LevelSocre.ToString());
            var il8N = Velmelor.Frame.RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            // Picks the period text whose Il8nType equals the current language's enum name; with
            // no match the label is cleared.
            var periodNode = RyAppDataModel.CurrentPeriod.PeriodIl8nList.Il8NNodeList.Find(
                    d => { return d.Il8nType.Equals(il8N.ToString()); });
            label_current_activity.text = periodNode == null ? string.Empty : periodNode.Il8nContent;
            label_cycle_time.text = RyAppDataModel.CurrentPeriod.StartDesc + " - " + RyAppDataModel.CurrentPeriod.EndDesc;
            // label_no_statistics is assigned only here, from SetRyLabelForIl8n's return value, so
            // this must come before SetRygrid, which toggles it. It starts hidden.
            label_no_statistics = SetRyLabelForIl8n("label_no_statistics", "英雄，还没有战绩，请先到挑战模式或对战模式战斗！");
            label_no_statistics.SetActive(false);
            DrawSlider();
            label_star_count.text = "X " + dtoUserExtend.StarTotalCount;
            // The rank logo is first set from Level. When a grade is found for LevelSocre, it is
            // passed with the star and number sprites to SetRankStarsAndNum; with no grade the
            // rank name is hidden.
            sprite_rank_logo.spriteName = UserStat.UserInfoStat.Level;
            SetRygrid();
            var grade = RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(UserStat.UserInfoStat.LevelSocre);
            if (grade == null)
                label_rank_name.gameObject.SetActive(false);
            else
            {
                label_rank_name.gameObject.SetActive(true);
                var desc = McUsing.GetGradeDesc(grade);
                label_rank_name.text = McUsing.GetIl8N(desc.GradeLevel);
                McUsing.SetRankStarsAndNum(sprite_rank_logo, sprite_rank_star, sprite_rank_num, desc);
            }
            // An empty AvatarBox falls back to head_outside_white.
            sprite_head_background.spriteName = dtoUserExtend.AvatarBox.IsNullOrEmpty() ? "head_outside_white" : dtoUserExtend.AvatarBox;
        }
       

        protected override void DrawDynamicView()
        {
        }

        
        protected override void CloseCompleted()
        {
        }

        /// <summary>
        /// A null or empty stats list only shows the no-statistics label and leaves the grid as it
        /// was. Otherwise the grid is built from the list. Each child without a McStatisticCell
        /// gets one added and initialised with the root name, and children that already have one
        /// are left alone, so redrawing adds no duplicate components.
        /// </summary>
        private void SetRygrid()
        {
            if (UserStat.UserInfoStat.UserMcStatList == null || UserStat.UserInfoStat.UserMcStatList.Count == 0)
            {
                label_no_statistics.SetActive(true);
            }
            else
            {
                label_no_statistics.SetActive(false);
                rygrid_mc_statistics.SetTemplate(UserStat.UserInfoStat.UserMcStatList, "button_mc_statistics_cell",
                    "button_mc_statistics_cell", scroll_view_mc_statistics);
                for (int i = 0; i < rygrid_mc_statistics.transform.childCount; i++)
                {
                    var child = rygrid_mc_statistics.transform.GetChild(i);
                    var cell = child.GetComponent<McStatisticCell>();
                    if (cell == null)
                    {
                        cell = child.gameObject.AddComponent<McStatisticCell>();
                        cell.Init(ViewRoot.name);
                    }
                }
            }
        }
        protected override void InitCompleted()
        {
            base.InitCompleted();
            

        }


         #endregion

        /// <summary>
        /// Fills the experience bar from StaticMcTitleData. When ExpLevel + 1 equals the table
        /// size, the player is on the last level: the bar is set full and the method returns
        /// without touching the label or the fill width. Otherwise the entry whose Index equals
        /// ExpLevel and the entry after it bound the current level.
        /// </summary>
        void DrawSlider()
        {
            var dic = RyAbsFrame.GetRyData<StaticMcTitleData>().McTitleList;
            LD_McTitleTable neightbour = null;
            LD_McTitleTable current = null;
            var front = GetElement<UISprite>("sprite_front");
            // Full width in pixels of the sprite_front fill.
            var maxWith = 172;
            var count = dic.Count;
            for (int i = 0; i < count; i++)
            {
                if (UserStat.UserExtend.ExpLevel + 1 == count)
                {
                    slider_exp.value = 1;
                    return;
                }
                if (dic[i].Index == UserStat.UserExtend.ExpLevel)
                {
                    neightbour = dic[i + 1];
                    current = dic[i];
                    break;
                }
            }
            // Example: current RequireExp 100, next 300 and Exp 150 give (150-100)/200 = 0.25, the
            // label 50/200(25%) and a fill width of 0.25*172 = 43.
            slider_exp.value = (float) (UserStat.UserExtend.Exp - current.RequireExp)/(neightbour.RequireExp - current.RequireExp);
            var label_ = slider_exp.transform.FindChild("label_slider_exp").GetComponent<UILabel>();
            // The percentage is rounded to two decimals.
            var per = Math.Round(slider_exp.value*100, 2);
            label_.text = string.Format("{0}/{1}({2}%)", UserStat.UserExtend.Exp - current.RequireExp, neightbour.RequireExp - current.RequireExp, per);
            front.width = (int) (slider_exp.value*maxWith);
        }

        private void OnClickFriendApply()
        {
            // Both local checks compare by nickname: an existing friend and the player's own name
            // are rejected with a tip before any dialog opens.
            var targetName = UserStat.UserExtend.NickName;
            var isFriend = RyAbsFrame.GetRyData<AbsFriendData>().IsFriend(targetName);
            if (isFriend)
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "已经是好友不能重复添加");
                return;
            }
            if (targetName.Equals(RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName))
            {
                this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "不能向自己发起申请");
                return;
            }
            // The dialog's confirm action sends Friend_AddFriend with targetNickName; nothing is
            // sent until the player confirms.
            var di = new RyViewDialogInfo("申请添加好友", targetName, null, () =>
            {
                var p = RyAbsProtocol.Init(McLogicCode.Friend_AddFriend)
                    .AppendData("targetNickName", targetName);
                p.SendProtocol(protocol =>
                {
                    // Three results each raise a tip: an application already sent, success, and
                    // already friends. Any other error code shows nothing.
                    if (protocol.ErrorCode == McErrorCode.FRIEND_APPLY_EXIST.Value)
                        this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "您已经发送过好友申请了。");
                    else if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                    {
                        this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "成功发送添加好友申请");
                    }
                    else if (protocol.ErrorCode == McErrorCode.FRIEND_FRIENDS_EXIST.Value)
                    {
                        this.ExIssueEvent(RyEventCode.View_CreateFloatTip, "已经是好友不能重复添加");
                    }
                });
            }, false, true, true);
            this.ExIssueEvent(RyEventCode.View_CreateDialog, di);
        }

        private void OnClickButtonShare()
        {
            OnShareClick();
        }

        /// <summary>
        /// Both paths are computed once, when the class is initialised; dyPath is
        /// persistentDataPath/ScreenShot/tempShare.jpg.
        /// </summary>
        private static readonly string sbPath = Application.persistentDataPath + "/ScreenShot/";
        private static readonly string dyPath = sbPath + "tempShare.jpg";

        /// <summary>
        /// Loads texture/QrCode/chn for Chinese and texture/QrCode/eng for every other language,
        /// then shows it on texture_QR_code before the screenshot coroutine starts. The file at
        /// dyPath is shared only from the coroutine's completion callback, and the QR texture stays
        /// visible afterwards.
        /// </summary>
        public void OnShareClick()
        {

            var fileName = "chn";
            var current_version = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
            if (current_version != RyIl8nVersion.Chinese)
            {
                fileName = "eng";
            }
            var texture = Resources.Load<Texture2D>(QrCodePath + fileName);
            texture_QR_code.gameObject.SetActive(true);
            texture_QR_code.mainTexture = texture;
            ShareSdkUtil.Init();
            var sdkUtil = ShareSdkUtil.Insatnce;
            RyAbsFrame.StaticStartCoroutine(sdkUtil.ScreenShot(() =>
            {
                sdkUtil.ExecuteShare(dyPath, null, null);
            }));
        }
    }
}
