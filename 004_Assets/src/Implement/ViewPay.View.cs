/**
 * 这是ngui框架的ui界面类
 * 界面名:view_pay
 * 类功能:逻辑玩家界面
 */
using UnityEngine;
using System.Collections;
using System;
using System.Collections.Generic;
using System.Linq;
using Velmelor.Frame;
using Velmelor.View;
using Velmelor.View.Ngui;
using Velmelor.UIExtendFrame.Ngui;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.Net;
using Share_mc.Protocol;
using System.Security.Cryptography;
using Velmelor;
using Velmelor.Extend;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;

namespace Implement
{
    /// <summary>
    /// Keeps a fixed top bar in step with the player's data: gold, intellect and stamina counts,
    /// nickname, level, rank badge, avatar frame and head image, the scrolling loop notice, the
    /// recording state, the mail badge and the first-pay entry. One instance per thread is created
    /// lazily through Instance. The framework's init, register and draw overrides fetch widgets,
    /// wire clicks, subscribe to data and frame events, and draw the first state. The handlers then
    /// redraw single parts when data changes. Clicks do no work themselves; they only issue events
    /// that open other views or start recording. CloseClean removes each subscription that
    /// RegisterExternalEvent adds.
    /// </summary>
    public sealed class ViewPay : RyViewBase
    {
        [ThreadStatic]
        private static ViewPay m_Instance;
        private UILabel label_exp_title;
        private UILabel label_intellect_value;
        private UILabel label_gold_value;
        private UILabel label_stamina_value;
        private UILabel label_notice;
        private UILabel label_nickname;
        private UILabel label_rec;
        private RyUEButton button_stamina_add;
        private RyUEButton button_gold_add;
        private RyUEButton button_intellect_add;
        private RyUEButton button_head;
        private RyUEButton button_sprite_notice;
        private RyUEButton button_rec;
        private RyUEButton button_first_pay;
        private RyUEButton button_mail;
        private UIButton button_head_ngui;
        private UISprite sprite_horn;
        private UISprite sprite_head;
        private UISprite sprite_head_background;
        private UISprite sprite_honor_title;
        private UISprite sprite_intellect_red_point;
        private UISprite sprite_stamina_red_point;
        private UISprite sprite_binding_email_tip;
        private UITexture texture_head;
        private string noticeString;
        private LoopNotice loopNotice;
        private Velmelor.Enum.RyIl8nVersion CurrentVersion;
        private DtoUserExtend userExtend;
        private UIWidget widget_loop_notice;
        private UIScrollView scroll_view_loop_notice;
        private TweenAlpha RecRedPointTween;
        private int mailRedPointNumber;
        private UISprite sprite_redpoint_bg_mail;
        private UILabel label_redpoint_number_mail;
        private bool isRECing;
        private TweenPosition NoticeTween;

        static ViewPay()
        {
        }

        /// <summary>
        /// Fetched once, when the instance is constructed; its isHaveFirstPayActivity flag decides
        /// whether the first-pay button shows and which view its click opens.
        /// </summary>
        private ActivityManager activityManager = RyAbsFrame.GetRyManager<ActivityManager>();

        /// <summary>
        /// Private so that Instance is the only way to get the view; the base call names the prefab
        /// "view_pay" and marks it as a Fixed view.
        /// </summary>
        private ViewPay() : base("view_pay", false, RyViewType.Fixed, Implement.View.ImplViewId.ViewPay, ViewHasFixedType.Ignore, false, false, false, null)
        {
        }

        public static ViewPay Instance
        {
            get { return m_Instance ?? (m_Instance = new ViewPay()); }
            private set { m_Instance = value; }
        }

        protected override void InitData()
        {
            // The initial notice comes from ExtraData under "FirstLoopNotice"; OnLoopNotice
            // replaces it later, and it may be null, which OnIl8nChange handles by hiding the
            // notice strip.
            loopNotice = RyAbsFrame.GetRyData<ExtraData>().GetData<LoopNotice>("FirstLoopNotice");
        }

        protected override void InitExternalUiElement()
        {

        }

        protected override void InitFixdeElement()
        {
            //获取控件
            texture_head = GetElement<UITexture>("texture_head");
            label_exp_title = GetElement<UILabel>("label_exp_title");
            label_gold_value = GetElement<UILabel>("label_gold_value");
            label_notice = GetElement<UILabel>("label_notice");
            label_intellect_value = GetElement<UILabel>("label_intellect_value");
            label_stamina_value = GetElement<UILabel>("label_stamina_value");
            label_nickname = GetElement<UILabel>("label_nickname");
            label_redpoint_number_mail = GetElement<UILabel>("label_redpoint_number_mail");
            label_rec = GetElement<UILabel>("label_rec");
            button_mail = GetElement<RyUEButton>("button_mail");
            button_gold_add = GetElement<RyUEButton>("button_gold_add");
            button_intellect_add = GetElement<RyUEButton>("button_intellect_add");
            button_stamina_add = GetElement<RyUEButton>("button_stamina_add");
            button_head = GetElement<RyUEButton>("button_head");
            button_sprite_notice = GetElement < RyUEButton>("sprite_loop_notice_rect");
            button_rec = GetElement<RyUEButton>("button_rec");
            button_first_pay = GetElement<RyUEButton>("button_first_pay");
            sprite_redpoint_bg_mail = GetElement<UISprite>("sprite_redpoint_bg_mail");
            sprite_honor_title = GetElement<UISprite>("sprite_honor_title");
            sprite_head_background = GetElement<UISprite>("sprite_head_background");
            sprite_head = GetElement < UISprite>("sprite_head");
            sprite_horn = GetElement<UISprite>("sprite_horn");
            sprite_intellect_red_point = GetElement<UISprite>("sprite_intellect_red_point");
            sprite_stamina_red_point = GetElement<UISprite>("sprite_stamina_red_point");
            sprite_binding_email_tip = GetElement<UISprite>("sprite_binding_email_tip");
            widget_loop_notice = GetElement<UIWidget>("widget_loop_notice");
            scroll_view_loop_notice = GetElement<UIScrollView>("scroll_view_loop_notice");
            // The notice label's TweenPosition does the scrolling; InitNoticeTween sets its
            // endpoints and duration.
            NoticeTween = label_notice.GetComponent<TweenPosition>();
          
            // The NGUI button behind the head is kept so the head-drawing methods can point its
            // tweenTarget and normalSprite at whichever head image is visible.
            button_head_ngui = McUsing.GetUiButton(button_head);
            RecRedPointTween = this.GetElement<TweenAlpha>("sprite_rec_red_point");
        }

        protected override void InitDynamicElement()
        {
        }

        //控件事件注册
        protected override void RegisterFixedEvent()
        {
            button_gold_add.OnClicked = OnClickGold;
            button_intellect_add.OnClicked = OnClickIntellect;
            button_stamina_add.OnClicked = OnClickStamina;
            button_head.OnClicked = OnClickHead;
            button_sprite_notice.OnClicked = OnLabelNoticeClick;
            button_rec.OnClicked = OnClickREC;
            button_mail.OnClicked = OnClickMail;
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
            // Every subscription here has a matching removal in CloseClean; adding one without its
            // removal would leave handlers on a closed view.
            RyAbsFrame.GetRyData<AbsUserData>().EventDataChanged += UpdateUserPay; //玩家数据有变化
            RyAbsFrame.StaticWatchEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);//碎片化跑马灯数据变化
            RyAbsFrame.StaticWatchEvent(EventCode.Data_LoopNoticeSplitecompletel, OnLoopNotice);//碎片化跑马灯数据监听
            RyAbsFrame.StaticWatchEvent(RyEventCode.App_Il8nChange, OnIl8nChange);//语言版本切换，找寻对应跑马灯
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_StartREC, OnStartREC);//当玩家进入录像模式或者录像切换玩家时
            RyAbsFrame.StaticWatchEvent(EventCode.Logic_EndREC, OnEndREC);//录像结束的时候

            RyAbsFrame.StaticWatchEvent(EventCode.RedPoint_MailUpdate, OnMailRedUpdate);//有新邮件的时候 

            RyAbsFrame.GetRyData<GetGoodsData>().EventDataChanged += OnGetGoodsDataChange;

            // Unlike the other clicks, the first-pay click is wired here; CloseClean does not
            // touch it.
            button_first_pay.OnClicked = OnClickFirstPayDesc;
        }

        protected override void DrawFixedView()
        {
            DtoUserExtend userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
            DtoResp_UserInfoStatistics userInfoStatistics = RyAbsFrame.GetRyData<AbsUserData>().DtoUserInfoStatistics;

            label_gold_value.text = userExtend.GoldCount.ToString();
            label_intellect_value.text = userExtend.IntellectCount.ToString();
            label_stamina_value.text = userExtend.StaminaCount.ToString();
            label_nickname.text = userExtend.NickName;
            // An empty avatar box falls back to the "head_outside_white" frame; the same rule is
            // repeated in UpdateUserPay and OnLoopUpdate.
            sprite_head_background.spriteName = string.IsNullOrEmpty(userExtend.AvatarBox) ? "head_outside_white" : userExtend.AvatarBox;
            // The email-binding tip shows only while the player has no email on record.
            sprite_binding_email_tip.gameObject.SetActive(string.IsNullOrEmpty(userExtend.Email));

            label_exp_title.text = string.Format("Lv.[FFF001FF]{0}[-]",userExtend.ExpLevel);
            // Also refreshes the userExtend field, which OnLocalHead reads, so the head is drawn
            // from current data.
            JudgeHeadAndDraw();
            McUsing.SetGradeDescForCell(sprite_honor_title, userInfoStatistics.LevelSocre);//绘制军衔

            // A red point shows whenever GetGoodsData holds a non-zero count for that currency;
            // OnGetGoodsDataChange keeps it current afterwards.
            sprite_intellect_red_point.gameObject.SetActive(RyAbsFrame.GetRyData<GetGoodsData>().intellect_num != 0);
            sprite_stamina_red_point.gameObject.SetActive(RyAbsFrame.GetRyData<GetGoodsData>().stamina_num != 0);

            bool firstPay = RyAbsFrame.GetRyData<ExtraData>().GetData<bool>("LifeFirstPay");
            // The button stays visible until the player has made a lifetime first payment, and
            // stays visible after that while a first-pay activity exists.
            button_first_pay.gameObject.SetActive(!firstPay || activityManager.isHaveFirstPayActivity);
            SetRyLabelForIl8n("label_first_pay_title", "首充");
            label_rec.text = McUsing.GetIl8N("录像");
        }

        protected override void DrawDynamicView()
        {

        }

        protected override void CloseClean()
        {
            RyAbsFrame.ExRemoveEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);//碎片化跑马灯数据变化
            RyAbsFrame.ExRemoveEvent(EventCode.Data_LoopNoticeSplitecompletel, OnLoopNotice);
            RyAbsFrame.ExRemoveEvent(RyEventCode.App_Il8nChange, OnIl8nChange);
            RyAbsFrame.ExRemoveEvent(EventCode.Logic_StartREC, OnStartREC);
            RyAbsFrame.ExRemoveEvent(EventCode.Logic_EndREC, OnEndREC);
            RyAbsFrame.ExRemoveEvent(EventCode.RedPoint_MailUpdate, OnMailRedUpdate);
            RyAbsFrame.GetRyData<AbsUserData>().EventDataChanged -= UpdateUserPay;
            RyAbsFrame.GetRyData<GetGoodsData>().EventDataChanged -= OnGetGoodsDataChange;

        }

        protected override void InitCompleted()
        {
            // Runs the language handler once with no event data so the loop notice is drawn for
            // the current language when the view first opens.
            OnIl8nChange(null);
        }

        //点击邮箱
        void OnClickMail()
        {
            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenMail, null, null);
        }

        //点击首充说明
        void OnClickFirstPayDesc() 
        {
            // With a first-pay activity running, the click opens the activity notice view;
            // otherwise it opens the plain first-pay view.
            this.ExIssueEvent(activityManager.isHaveFirstPayActivity ? EventCode.View_OpenPayActivityNotice : EventCode.View_OpenFirstPay, null,ryEventCallback:null);
        }

        //货币发生了变化
        private void UpdateUserPay(RyDataBase dataBase)
        {
            // Ignores calls whose source is not AbsUserData or has no DtoUserExtend, so a partial
            // update leaves the labels as they were.
            AbsUserData d = dataBase as AbsUserData;
            if (d != null && d.DtoUserExtend != null)
            {
                label_gold_value.text = d.DtoUserExtend.GoldCount.ToString();
                label_intellect_value.text = d.DtoUserExtend.IntellectCount.ToString();
                label_stamina_value.text = d.DtoUserExtend.StaminaCount.ToString();
                label_nickname.text = d.DtoUserExtend.NickName;
                
                label_exp_title.text = string.Format("[FFFFFFFF]Lv.[-][FFF001FF]{0}[-]",d.DtoUserExtend.ExpLevel);
                McUsing.SetGradeDescForCell(sprite_honor_title, d.DtoUserInfoStatistics.LevelSocre);//军衔绘制
                sprite_head_background.spriteName = string.IsNullOrEmpty(d.DtoUserExtend.AvatarBox) ? "head_outside_white" : d.DtoUserExtend.AvatarBox; //外框绘制
                JudgeHeadAndDraw();
            }
            
        }

        //语言发生了变化
        void OnIl8nChange(RyEventData evetnData)
        {
            // The current language is stored before the visibility check, so a later call while
            // the view is shown uses the right version.
            CurrentVersion = RyAbsFrame.GetRyModule<Velmelor.Il8n.RyAbsIl8NModule>().CurrentVersion;

            // When the view is missing or hidden, nothing is redrawn; the notice is laid out again
            // on the next call, such as from InitCompleted or OnLoopNotice.
            if (ViewRoot == null || !ViewRoot.activeInHierarchy)
            {
                return;
            }

            if (loopNotice != null)
            {
                if (ViewRoot != null)
                {
                    string title = loopNotice.GetTitle(CurrentVersion);
                    // A notice with no title for this language hides the strip, but the label text
                    // and tween are still set.
                    widget_loop_notice.gameObject.SetActive(!string.IsNullOrEmpty(title));
                    label_notice.text = title;
                    button_sprite_notice.enabled = true;

                    // The tween is started through a coroutine because its endpoints depend on
                    // widget sizes that the coroutine reads only after the frame ends.
                    RyAbsFrame.StaticStartCoroutine(InitNoticeTween());
                }
            }
            else
            {
                // With no notice, the strip is hidden, scrolling stops and clicks on the strip are
                // disabled.
                widget_loop_notice.gameObject.SetActive(false);
                NoticeTween.enabled = false;
                button_sprite_notice.enabled = false;
            }
        }

        void OnLoopNotice(RyEventData eventData)
        {
            // A payload that is not a LoopNotice leaves loopNotice null, which hides the strip in
            // the redraw that follows.
            loopNotice = eventData.Data as LoopNotice;
            OnIl8nChange(null);
        }

        //绘制本地头像
        void OnLocalHead()
        {
            RyDebuger.Log("本地头像");
            sprite_head.gameObject.SetActive(true);
            texture_head.gameObject.SetActive(false);
            // With no head image name, "head_000" is used; this is also the result when a
            // third-party head fails to load, since that path is only taken when HeadImage is
            // empty.
            sprite_head.spriteName = string.IsNullOrEmpty(userExtend.HeadImage) ? "head_000" : userExtend.HeadImage;
            // The button's press effect and normal sprite are pointed at the sprite, which is the
            // head image now visible.
            button_head_ngui.tweenTarget = sprite_head.gameObject;
            button_head_ngui.normalSprite = sprite_head.spriteName;
            button_head_ngui.defaultColor = Color.white;
        }

        void JudgeHeadAndDraw()
        {
            userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
            // Example: HeadImage is empty, so GetSinglaHead is asked for the head by user id and
            // PNG MD5; if it hands back null, OnThridHead falls back to OnLocalHead, which shows
            // "head_000".
            if (string.IsNullOrEmpty(userExtend.HeadImage))//用户云，使用第三方头像
            {
                ///第三方头像
                McUsing.GetSinglaHead(userExtend.Id, userExtend.PngHeadMd5, OnThridHead);
            }
            else
            {
                OnLocalHead();
            }
        }

        void OnThridHead(Texture texture)
        {
            // A null texture falls back to the local sprite rather than leaving both head images
            // hidden.
            if (texture == null)
            {
                RyDebuger.Log("又拉不到头像，只好本地");
                OnLocalHead();
                return;
            }
            RyDebuger.Log("三方头像");
            sprite_head.gameObject.SetActive(false);
            texture_head.gameObject.SetActive(true);
            texture_head.mainTexture = texture;
            // Swaps the button's target to the texture so the press effect acts on the image now
            // shown instead of the hidden sprite.
            button_head_ngui.tweenTarget = texture_head.gameObject;
            button_head_ngui.normalSprite = texture_head.mainTexture.name;
            button_head_ngui.defaultColor = Color.white;
        }

        private void OnLabelNoticeClick()
        {
            // Does nothing without a notice; in that case OnIl8nChange has also disabled the
            // strip's button.
            if (loopNotice != null)
            {
                this.ExIssueEvent(EventCode.View_OpenLoopNotice, loopNotice);
            }
        }

        void OnClickGold()
        {
            OpenShopChangeTab(CurrencyType.Gold);
        }

        void OnClickStamina()
        {
            OpenShopChangeTab(CurrencyType.Stamina);
        }

        void OnClickIntellect()
        {
            OpenShopChangeTab(CurrencyType.Intellect);
        }

        /// <summary>
        /// Opens the shop and then issues the tab change with the same currency. If either currency
        /// red point is shown, the get-goods view is opened too, whichever button was clicked.
        /// </summary>
        void OpenShopChangeTab(CurrencyType currencyType)
        {
            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenShop, currencyType);
            RyAbsFrame.StaticIssueEvent(EventCode.View_Shop_Change_Tab, currencyType);
            if (sprite_intellect_red_point.gameObject.activeInHierarchy || sprite_stamina_red_point.gameObject.activeInHierarchy)
                this.ExIssueEvent(EventCode.View_OpenShowGetGoods);
        }

        //打开玩家信息卡牌
        void OnClickHead()
        {
            ///需要重新请求UserInfoStatistics_GetUserStatistics，
            ///因为探索模式下的玩家信息卡牌会被修改，导致本界面传过去的DtoUserInfoStatistics与探索模式下的记录不符
            RyAbsProtocol.Init(McLogicCode.UserInfoStatistics_GetUserStatistics).SendProtocol((protocol) =>
            {
                // A missing statistics record still opens the visiting card, only with no data.
                // Success passes the fresh statistics along. Any other code falls to Default.
                protocol.ErrorCode.Swith(protocol).Case(McErrorCode.Stat_RecordDontExist.Value, (de) =>
                 {
                     this.ExIssueEvent(EventCode.View_OpenVisitingCard);
                 }).Case(RyErrorCode.Common_Success.Value, (success) =>
                 {
                     DtoResp_UserInfoStatistics userInfoStatistics = success.GetMessage<DtoResp_UserInfoStatistics>();
                     this.ExIssueEvent(EventCode.View_OpenVisitingCard, userInfoStatistics);
                 }).Default();
            });
        }

        //碎片化龙王广播更新
        private void OnLoopUpdate(RyEventData eventData)
        {
            // Uses the user data inside the loop update rather than AbsUserData, and redraws only
            // the email tip, avatar frame, level and first-pay button.
            DtoLoopUpdate loopUpdate = eventData.GetEventData<DtoLoopUpdate>();
            DtoUserExtend userExtend = loopUpdate.UserExtend;

            sprite_binding_email_tip.gameObject.SetActive(string.IsNullOrEmpty(userExtend.Email));
            sprite_head_background.spriteName = string.IsNullOrEmpty(userExtend.AvatarBox) ? "head_outside_white" : userExtend.AvatarBox;
            label_exp_title.text = string.Format("[FFFFFFFF]Lv.[-][FFF001FF]{0}[-]", userExtend.ExpLevel);
            // Same visibility rule as DrawFixedView, but the first-pay state is read from the
            // update's BeenLifeFirstPay instead of ExtraData.
            button_first_pay.gameObject.SetActive(!loopUpdate.BeenLifeFirstPay 
                                                || activityManager.isHaveFirstPayActivity);
        }

        void OnGetGoodsDataChange(RyDataBase dataBase)
        {
            // Counts are read from the changed data itself. A count of zero hides its red point,
            // and any other value, negative ones included, shows it.
            GetGoodsData getGoodsData = dataBase as GetGoodsData;
            sprite_intellect_red_point.gameObject.SetActive(getGoodsData.intellect_num != 0);
            sprite_stamina_red_point.gameObject.SetActive(getGoodsData.stamina_num != 0);
        }

        void OnClickREC() {
            this.ExIssueEvent(EventCode.Logic_ClickREC);
        }

        void OnStartREC(RyEventData eventData) {
            label_rec.text = McUsing.GetIl8N("录像中");
            // Starts the red point's alpha tween from its beginning so each recording session
            // begins from the same blink state.
            RecRedPointTween.ResetToBeginning();
            RecRedPointTween.enabled = true;
        }

        void OnEndREC(RyEventData eventData) {
            label_rec.text = McUsing.GetIl8N("录像");
            // Alpha is set to 1 before the tween is disabled, so the red point stays fully opaque
            // instead of stopping mid-fade.
            RecRedPointTween.value = 1;
            RecRedPointTween.enabled = false;
        }

        void OnMailRedUpdate(RyEventData ryEventData) {
            AbsMailData absMailData = RyAbsFrame.GetRyData<AbsMailData>();
            // Example: 2 player mails and 3 system mails give a badge of 5; a total of 0 hides the
            // badge and leaves its label text unchanged.
            mailRedPointNumber = absMailData.playerRedPointNum + absMailData.systemRedPointNum;
            if (mailRedPointNumber == 0) {
                sprite_redpoint_bg_mail.gameObject.SetActive(false);
            } else { 
                sprite_redpoint_bg_mail.gameObject.SetActive(true);
                label_redpoint_number_mail.text = mailRedPointNumber.ToString();
            }
        }

        private IEnumerator InitNoticeTween()
        {
            // Waiting for the end of the frame lets NGUI settle the scroll view bounds and the
            // label's width before they are read.
            yield return new WaitForEndOfFrame();
            NoticeTween.enabled = false;
            scroll_view_loop_notice.ResetPosition();
            // Example: panel width 600, bounds centre 0, horn width 40, label width 300 give half
            // width 300, from = 0 + 300 + 44 = 344, to = 0 − 300 − 44 − 300 = −644, so the label
            // travels 988 units.
            var halfScrollViewWidth = scroll_view_loop_notice.panel.width / 2;
            var fromPosX = scroll_view_loop_notice.bounds.center.x + halfScrollViewWidth + (this.sprite_horn.width + 4);
            var toPosX = scroll_view_loop_notice.bounds.center.x - halfScrollViewWidth - (sprite_horn.width + 4) - (label_notice.width);
            // Dividing the distance by 80 keeps the speed at 80 units per second whatever the text
            // length, so the 988-unit example lasts 12.35 seconds.
            var time = (fromPosX - toPosX) / 80f;
            var labelHight = this.label_notice.transform.localPosition.y;
            NoticeTween.from = new Vector3(fromPosX, labelHight);
            NoticeTween.to = new Vector3(toPosX, labelHight);
            NoticeTween.duration = time;
            // Resetting before enabling makes the scroll restart at the right edge each time the
            // notice or language changes.
            NoticeTween.ResetToBeginning();
            NoticeTween.enabled = true;
            scroll_view_loop_notice.ResetPosition();
        }
    }
}
