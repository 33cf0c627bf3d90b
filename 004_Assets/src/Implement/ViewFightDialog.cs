/*
 * Shows an incoming fight challenge and lets the player accept or refuse it. InitData pulls a
 * DtoFightRecord out of the view's event data. DrawFixedView fills the dialog from that record
 * plus the shared McDetailData, StaticGradeData and FightManager. The two buttons wired in
 * RegisterFixedEvent send Fight_Accept or Fight_Refuse carrying the record's Id. A successful
 * accept stores the sponsor's path list, time and record in the fight, rotate and countdown
 * managers and then issues the loading and enter-play events.
 */
using Rycommon.Event;
namespace Implement
{

    using UnityEngine;

    using Velmelor.Frame;
    using Velmelor.Net;
    using Velmelor.Extend;
    using Velmelor.UIExtendFrame.Ngui;

    using Rycommon;
    using Rycommon.BaseType.InheritEnum;

    using Implement.View;
    using Implement.Manager;
    using Implement.Mc.AbsBaseClass;

    using Share_mc.Protocol;

    using Event = Rycommon.Event.RyEventCode;
    using Velmelor.View;
    using Velmelor.View.Ngui;
    using static Com.Dorvilio.Model.McProtobufMessage;
    using Velmelor.Enum;

    public sealed class ViewFightDialog : RyViewBase
    {
        /// <summary>
        /// [ThreadStatic] gives each thread its own lazily created instance, and that one object is
        /// reused across openings, so per-opening state has to be reset in InitData rather than in
        /// the constructor.
        /// </summary>
        [System.ThreadStatic]
        private static ViewFightDialog _instance;

        public static ViewFightDialog Instance => _instance ?? (_instance = new ViewFightDialog());

        /// <summary>
        /// The constructor is private, so Instance is the only way to obtain the view.
        /// </summary>
        private ViewFightDialog()
            : base(
                "view_fight_dialog",
                false,
                RyViewType.Normal,
                ImplViewId.ViewFightDialog,
                ViewHasFixedType.Have,
                false,
                true,
                false,
                null)
        {

        }

        /// <summary>
        /// This field initializer runs when Instance first constructs the view, so FightManager
        /// must already be registered with RyAbsFrame at that point.
        /// </summary>
        private FightManager fightManager = RyAbsFrame.GetRyManager<FightManager>();

        /// <summary>
        /// Set in InitData and read by every draw, accept and refuse path; if Data carried no
        /// DtoFightRecord it stays null and those reads throw.
        /// </summary>
        private DtoFightRecord dtoFightRecord;

        private UILabel label_fight_dialog_title;
        private UILabel label_sponsor;
        private UILabel label_sponsor_lv;
        private UILabel label_creat_time;
        private UILabel label_desc;
        
        private UISprite sprite_sponsor_head;
        private UISprite sprite_sponsor_rank;

        private RyUEButton button_refuse_fight;
        private RyUEButton button_accept_fight;

        private UITexture texture_mc;

        private UITexture texture_head;

        private void OnClickAccept()
        {
            // The record's Id is sent under the key accepterId. Success goes to OnAcceptSuccess,
            // the two shortfall codes raise a float tip, and any other code falls through to
            // Default.
            RyAbsProtocol.Init(McLogicCode.Fight_Accept)
                .AppendData("accepterId", dtoFightRecord.Id)
                .SendProtocol(
                    p =>
                    p.ErrorCode.Swith(p)
                     .Case(RyErrorCode.Common_Success, OnAcceptSuccess)
                     .Case(McErrorCode.Fight_StaminaNotEnough, n =>
                     {
                         RyAbsFrame.StaticIssueEvent(Event.View_CreateFloatTip, "没有足够体力应战");
                     })
                     .Case(McErrorCode.Fight_IntellectNotEnough, i =>
                     {
                         RyAbsFrame.StaticIssueEvent(Event.View_CreateFloatTip, "没有足够智力应战");
                     })
                     .Default()
                );
        }


        private void OnAcceptSuccess(RyAbsProtocol protocol)
        {
            // The user extend from the reply is stored even when InitPathList is missing; in that
            // case nothing else changes and OnClickWidgetRoot is not called.
            var initPathList = protocol.GetString("InitPathList");
            var userExtend = protocol.GetMessage<DtoUserExtend>();
            RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = userExtend;
            if (initPathList != null)
            {
                // The accepting side is marked as not the sponsor, and the sponsor's spend time
                // becomes both the countdown roof and FighterTime.
                RyAbsFrame.GetRyManager<FightManager>().IsSponsor = false;
                var pathOfMcList = JsonUtility.FromJson<PathOfMcList>(initPathList);
                RyAbsFrame.GetRyManager<McCountDownManager>()
                          .SetTimeRoof(dtoFightRecord.SponsorSpendTime);
                RyAbsFrame.GetRyManager<McRotateManager>()
                          .SaveFightInitList(pathOfMcList.dtoPathOfMcs.ToS_Dto());
                RyAbsFrame.GetRyManager<FightManager>().FighterTime = dtoFightRecord.SponsorSpendTime;
                var dto = new McLevelDataInfo(dtoFightRecord.McName, PassLevelType.Fight);
                // SelectLevelType is already Fight by the time Scene_EnterPlay is issued with a
                // McLevelDataInfo of the same PassLevelType.
                RyAbsFrame.GetRyManager<global::Manager.McSceneClickManager>().SelectLevelType = PassLevelType.Fight;
                OnClickWidgetRoot();
                this.ExIssueEvent(Event.View_CreateLoading);
                RyAbsFrame.StaticIssueEvent(
                    EventCode.Scene_EnterPlay,
                    dto);
                
                RyAbsFrame.GetRyManager<FightManager>().SaveLocelFighter(dtoFightRecord);
            }
            
        }

        private void OnClickRefuse()
        {
            // SendRefuse is handed to the confirmation dialog as a callback, so the refuse request
            // goes out only if that dialog invokes it.
            var content = new RyViewDialogInfo("十分感动然后拒绝？", "拒绝对方的对战", null, SendRefuse);
            RyAbsFrame.StaticIssueEvent(Event.View_CreateDialog, content);
        }


        private void SendRefuse()
        {
            // Only Common_Success reloads the fight list through FightManager and then calls
            // OnClickWidgetRoot; other codes go to Default with no change to this view.
            RyAbsProtocol.Init(McLogicCode.Fight_Refuse)
                         .AppendData("accepterId", dtoFightRecord.Id)
                         .SendProtocol(
                             p =>
                             p.ErrorCode.Swith(p)
                              .Case(RyErrorCode.Common_Success, s =>
                              {
                                  RyAbsFrame.GetRyManager<FightManager>().RequestLoadAndUpdate();
                                  OnClickWidgetRoot();
                              })
                              .Default()
                             );

        }
        

        protected override void InitData()
        {
            // Data must be a RyEventData whose Data is a DtoFightRecord; a wrong inner type leaves
            // dtoFightRecord null through the as cast, while a Data that is not a RyEventData
            // throws here.
            var eventData = Data as RyEventData;
            dtoFightRecord = eventData.Data as DtoFightRecord;
        }
        
        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
            button_accept_fight = GetElement<RyUEButton>("button_accept_fight");
            button_refuse_fight = GetElement<RyUEButton>("button_refuse_fight");
            label_sponsor = GetElement<UILabel>("label_sponsor");
            label_creat_time = GetElement<UILabel>("label_creat_time");
            sprite_sponsor_head = GetElement<UISprite>("sprite_sponsor_head");
            sprite_sponsor_rank = GetElement<UISprite>("sprite_sponsor_rank");
            texture_head = GetElement<UITexture>("texture_head");
            texture_mc = GetElement<UITexture>("texture_mc");
            label_fight_dialog_title = GetElement<UILabel>("label_fight_dialog_title");
            label_sponsor_lv = GetElement<UILabel>("label_sponsor_lv");
            label_desc = GetElement<UILabel>("label_desc");
        }

        protected override void InitDynamicElement()
        {

        }

        protected override void RegisterFixedEvent()
        {
            button_accept_fight.OnClicked = OnClickAccept;
            button_refuse_fight.OnClicked = OnClickRefuse;
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {

        }

     
        protected override void DrawFixedView()
        {

            var mccInfo = RyAbsFrame.GetRyData<McDetailData>().GetMccInfo(dtoFightRecord.McName);
            // The reward shown is twice the intellect cost minus one, so a cost of 5 displays a
            // reward of 9; ViewFightFinish uses the same formula.
            label_desc.text = McUsing.GetIl8N("接受该局对战，你将花费{0}智力\n如果对战胜利，将获得{1}智力奖励",mccInfo.FightIntellectExpend.ToString(), (mccInfo.FightIntellectExpend * 2 - 1).ToString());
            texture_mc.mainTexture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(dtoFightRecord.McName);
            label_sponsor.text = dtoFightRecord.SponsorNickName;
            // CreateDate arrives as a string and is re-formatted to year-month-day; DateTime.Parse
            // throws FormatException if the string cannot be read as a date.
            label_creat_time.text = System.DateTime.Parse(dtoFightRecord.CreateDate).ToString("yyyy-MM-dd");
            // With no head md5 the built-in sprite is used at once; otherwise the custom head is
            // fetched and OnThridHead handles the result, including a null texture.
            if (dtoFightRecord.SponsorHeadMd5.IsNullOrEmpty())
            {
                OnLocalHead();
            }
            else
            {
                McUsing.GetSinglaHead(dtoFightRecord.SponsorId, dtoFightRecord.SponsorHeadMd5, OnThridHead);
            }
            SetRyLabelForIl8n("label_sponsor_time_waste_title", "所用时间:{0}", dtoFightRecord.SponsorSpendTime.ChangeToStringTime());
            var allMcs = RyAbsFrame.GetRyData<McDetailData>().AllMcDetails;
            // Matches the record's McName against McAssestName; with no match label_mc_name keeps
            // whatever text it already had.
            var localMc = allMcs.Find(a => a.McAssestName.Equals(dtoFightRecord.McName));
            if (localMc != null)
            {
                SetRyLabelForIl8n("label_mc_name", localMc.NameCHN);
            }
            SetRyLabelForIl8n("label_refuse_desc", "拒绝");
            SetRyLabelForIl8n("label_accept_desc", "接受");
            label_fight_dialog_title.text = McUsing.GetIl8N("对战邀请");
            // Level and rank come from FightManager's FighterExpLevel and FighterRankScore, not
            // from dtoFightRecord; the score is mapped through StaticGradeData to a grade level
            // that serves as the sprite name.
            label_sponsor_lv.text = "Lv" + fightManager.FighterExpLevel;
            sprite_sponsor_rank.spriteName = RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(fightManager.FighterRankScore).GetGradeDesc().GetGradeLevel();
        }

        protected override void DrawDynamicView()
        {

        }


        

        private void OnThridHead(Texture2D t)
        {
            if (t == null)
            {
                OnLocalHead();
            }
            else
            {
                // Sprite and texture are toggled in opposite directions, so only one head is
                // visible at a time.
                sprite_sponsor_head.gameObject.SetActive(false);
                texture_head.gameObject.SetActive(true);
                texture_head.mainTexture = t;
            }
        }

        private void OnLocalHead()
        {

            sprite_sponsor_head.gameObject.SetActive(true);
            texture_head.gameObject.SetActive(false);
            // An empty SponsorHead falls back to head_000.
            sprite_sponsor_head.spriteName = dtoFightRecord.SponsorHead.IsNullOrEmpty() ? "head_000" : dtoFightRecord.SponsorHead;
        }

    }

}
