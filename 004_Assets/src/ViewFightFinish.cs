/*
 * Shows the result of a fight and sends the player on to the next screen. InitData takes a
 * DtoFightResult from the view's event data, pauses McRotateManager and loads the crown and light
 * textures. DrawFixedView fills the accepter's side as self and the sponsor's side as fighter,
 * using that result, AbsUserData and FightManager. It then requests both heads and lets JudgeWin
 * choose the win or loss styling. The ensure button closes the play scene and reopens either the
 * billboard or the fight view, depending on FightManager.FightFrom; the share button shows a QR
 * code and shares a screenshot.
 */
using System.Collections.Generic;

using UnityEngine;

using Velmelor.Frame;
using Velmelor.Extend;
using Velmelor.Manager;
using Velmelor.UIExtendFrame.Ngui;

using Rycommon;
using Rycommon.Event;

using Implement;
using Implement.View;
using Implement.Manager;
using Implement.Mc.AbsBaseClass;

using Event = Rycommon.Event.RyEventCode;
using Velmelor.View;
using Velmelor.View.Ngui;
using Velmelor.Enum;
using Velmelor.Il8n;
using static Com.Dorvilio.Model.McProtobufMessage;
using System;

public class ViewFightFinish : RyViewBase {

    #region 对象

    /// <summary>
    /// [ThreadStatic] gives each thread its own lazily created view; the same object is reused for
    /// every result shown on a thread, so fightResult and the textures are reloaded in InitData on
    /// each opening.
    /// </summary>
    [System.ThreadStatic]
    private static ViewFightFinish _instance;

    public static ViewFightFinish Instance
    {
        get { return _instance ?? (_instance = new ViewFightFinish()); }
    }

    /// <summary>
    /// Folder under a Resources directory holding the crown and light textures; Resources.Load
    /// returns null for a missing name, which leaves the target texture empty.
    /// </summary>
    private const string TEXTURE_PATH = "texture/view/about_fight/";

    #endregion

    private UILabel label_self_name;
    private UILabel label_self_time;
    private UILabel label_fighter_name;
    private UILabel label_fighter_time;
    private UILabel fighter_is_success_title;
    private UILabel label_fight_finish_title;
    private UILabel label_slef_exp_level;
    private UILabel label_fighter_exp_level;

    private UISprite sprite_self_head;
    private UISprite sprite_fighter_head;
    private UISprite sprite_self_rank;
    private UISprite sprite_fighter_rank;

    private UITexture texture_self_is_success;
    private UITexture texture_self_head;
    private UITexture texture_mc;
    private UITexture texture_is_success_title;
    private UITexture texture_fighter_head_background;
    private UITexture texture_fighter_head;
    private UITexture texture_QR_code;

    private DtoFightResult fightResult;
    private Texture2D texture2D_crown_gray;
    private Texture2D texture2D_crown_yellow;
    private Texture2D texture2D_light_gray;
    private Texture2D texture2D_light_gold;

    private RyUEButton button_ensure;
    private RyUEButton button_share;

    /// <summary>
    /// Resolved when the view is first constructed; sponsor state, fighter level and rank, fight
    /// origin and the selected record are all read through it.
    /// </summary>
    FightManager fightManager = RyAbsFrame.GetRyManager<FightManager>();

    /// <summary>
    /// Resources folder holding the QR images named chn and eng.
    /// </summary>
    private readonly string QrCodePath = "texture/QrCode/";

    private ViewFightFinish()
        : base(
            "view_fight_finish",
            false,
            RyViewType.Normal,
            ImplViewId.ViewFightFinish,
            ViewHasFixedType.NotHave,
            false,
            false,
            false,
            null)
    {

    }

    protected override void InitData() {
        // Data must be a RyEventData holding a DtoFightResult. McRotateManager is paused here and
        // unpaused in InitCompleted.
        var rvd = Data as RyEventData;
        fightResult = rvd.Data as DtoFightResult;
        RyAbsFrame.GetRyManager<McRotateManager>().IsAllPause = true;
        InitTexture2D();
    }

    /// <summary>
    /// Reads FightManager.IsSponsor, which OnAcceptSuccess in ViewFightDialog sets to false when a
    /// fight is accepted.
    /// </summary>
    private bool IsSponsor {
        get { return fightManager.IsSponsor; }
    }

    protected override void InitExternalUiElement() {

    }

   

    protected override void InitFixdeElement() {
        label_self_name             = GetElement<UILabel>("label_self_name");
        label_self_time             = GetElement<UILabel>("label_self_time");
        label_fighter_name          = GetElement<UILabel>("label_fighter_name");
        label_fighter_time          = GetElement<UILabel>("label_fighter_time");
        fighter_is_success_title    = GetElement<UILabel>("fighter_is_success_title");
        label_fight_finish_title    = GetElement<UILabel>("label_fight_finish_title");
        label_slef_exp_level        = GetElement<UILabel>("label_slef_exp_level");
        label_fighter_exp_level    = GetElement<UILabel>("label_fighter_exp_level");

        sprite_self_head            = GetElement<UISprite>("sprite_self_head");
        sprite_fighter_head         = GetElement<UISprite>("sprite_fighter_head");
        sprite_fighter_rank         = GetElement<UISprite>("sprite_fighter_rank");
        sprite_self_rank            = GetElement<UISprite>("sprite_self_rank");

        texture_self_is_success     = GetElement<UITexture>("texture_self_is_success");
        texture_self_head           = GetElement<UITexture>("texture_self_head");
        texture_mc                  = GetElement<UITexture>("texture_mc");
        texture_is_success_title    = GetElement<UITexture>("texture_is_success_title");
        texture_fighter_head_background = GetElement<UITexture>("texture_fighter_head_background");
        texture_fighter_head        = GetElement<UITexture>("texture_fighter_head");
        texture_QR_code             = GetElement<UITexture>("texture_QR_code");
        button_ensure               = GetElement<RyUEButton>("button_ensure");
        button_share                = GetElement<RyUEButton>("button_share");
    }

    protected override void InitDynamicElement() {

    }

    protected override void RegisterFixedEvent() {
        button_ensure.OnClicked = OnClickButtonEnsure;
        button_share.OnClicked = OnShareClick;
        SetRyLabelForIl8n("label_ensure", "确定");
        SetRyLabelForIl8n("label_share", "分享");
    }

    protected override void RegisterDynamicEvent() {

    }

    protected override void RegisterExternalEvent() {
        
    }

    protected override void DrawFixedView() {

        // The mc texture and name come from FightManager.FightMcName, while the win and loss texts
        // look up the cost by SelectedRecord.McName.
        string mcName = fightManager.FightMcName;
        LD_McDetailTable localMc =
            RyAbsFrame.GetRyData<Implement.McDetailData>().GetSingle(mcName);
        texture_mc.mainTexture = RyAbsFrame.GetRyData<Implement.McDetailData>().GetMcTexture(mcName);
        if (localMc != null){
            SetRyLabelForIl8n("label_mc_name",localMc.NameCHN);
        }
            
        GetHead();
        // The sponsor is shown on the fighter side and the accepter on the self side; IsSponsor is
        // not consulted here.
        label_fighter_time.text = fightResult.SponsorSpendTime.ChangeToStringTime();
        label_self_time.text = fightResult.AccepterSpendTime.ChangeToStringTime();
        label_fighter_name.text = fightResult.SponsorNC;
        label_self_name.text = fightResult.AccepterNC;
        var absUserData = RyAbsFrame.GetRyData<Implement.AbsUserData>();
        // Self level reads DtoUserExtend, which the accept reply in ViewFightDialog stores in
        // AbsUserData; fighter level and rank come from FightManager.
        label_slef_exp_level.text = "Lv" + absUserData.DtoUserExtend.ExpLevel;
        label_fighter_exp_level.text = "Lv" + fightManager.FighterExpLevel;

        sprite_fighter_rank.spriteName = RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(fightManager.FighterRankScore).GetGradeDesc().GetGradeLevel();
        // Both rank sprites map a score through StaticGradeData to a grade level name; self uses
        // DtoUserInfoStatistics.LevelSocre.
        sprite_self_rank.spriteName = RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(absUserData.DtoUserInfoStatistics.LevelSocre).GetGradeDesc().GetGradeLevel();
        JudgeWin();
    }

    protected override void InitCompleted()
    {
        // Undoes the pause set in InitData through McRotateManager.Instance and sets isBanOverUI
        // on the scene.
        ScenePyraminx.Instance.isBanOverUI = true;
        McRotateManager.Instance.IsAllPause = false;
    }


    private void GetHead() {
        // Each side shows a custom head only when it has an md5; otherwise, or when the head
        // request returns null or an empty list, the named sprite is used, with head_000 for an
        // empty name.
        if (fightResult.SponsorMd5.IsNullOrEmpty())
        {
            OnLocalHead(sprite_fighter_head, texture_fighter_head, fightManager.FighterHeadImage);
        }
        else {
            var requestHeadInfo = new List<RyCustomHeadManager.Request_CustomHeadInfo>();
            // One request per side, keyed by the sponsor's SId and md5; only the first response
            // entry is used.
            requestHeadInfo.Add(new RyCustomHeadManager.Request_CustomHeadInfo(fightResult.SponsorSId, fightResult.SponsorMd5));
            RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(requestHeadInfo, delegate (List<RyCustomHeadManager.Response_CustomHeadInfo> list)
             {
                 if(list == null || list.Count == 0)
                 {
                     OnLocalHead(sprite_fighter_head, texture_fighter_head, fightManager.FighterHeadImage);
                 }
                 else
                 {
                     OnThridHead(sprite_fighter_head, texture_fighter_head, list[0].CustomHead);
                 }
             });
        }
        if (fightResult.AccepterMd5.IsNullOrEmpty())
        {
            var userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
            OnLocalHead(sprite_self_head, texture_self_head, userExtend.HeadImage);
        }
        else {
            var userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
            var requestHeadInfo = new List<RyCustomHeadManager.Request_CustomHeadInfo>();
            requestHeadInfo.Add(new RyCustomHeadManager.Request_CustomHeadInfo(fightResult.AccepterId, fightResult.AccepterMd5));
            RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(requestHeadInfo, delegate (List<RyCustomHeadManager.Response_CustomHeadInfo> list)
            {
                if(list == null || list.Count == 0)
                {
                    OnLocalHead(sprite_self_head, texture_self_head, userExtend.HeadImage);
                }
                else
                {
                    OnThridHead(sprite_self_head, texture_self_head, list[0].CustomHead);
                }
            });
        }
    }

    /// <summary>
    /// Loads the four textures on each opening; OnMySuccess and OnMyFail assign them in opposite
    /// pairs.
    /// </summary>
    private void InitTexture2D()
    {
        texture2D_crown_gray    = Resources.Load<Texture2D>(TEXTURE_PATH + "crown_gray");
        texture2D_crown_yellow  = Resources.Load<Texture2D>(TEXTURE_PATH + "crown_yellow");
        texture2D_light_gray    = Resources.Load<Texture2D>(TEXTURE_PATH + "light_gray");
        texture2D_light_gold    = Resources.Load<Texture2D>(TEXTURE_PATH + "light_gold");
    }

    /// <summary>
    /// OnLocalHead and OnThridHead switch the same sprite and texture pair in opposite directions,
    /// so one head is visible per side.
    /// </summary>
    private void OnLocalHead(UISprite sprite, UITexture texture, string headName){
        sprite.gameObject.SetActive(true);
        texture.gameObject.SetActive(false);
        sprite.spriteName = headName.IsNullOrEmpty() ? "head_000" :headName;
    }

    private void OnThridHead(UISprite sprite,UITexture texture, Texture2D texture2d)
    {
        sprite.gameObject.SetActive(false);
        texture.gameObject.SetActive(true);
        texture.mainTexture = texture2d;
    }

    private void JudgeWin() {
        // The lower spend time wins and self is the accepter: a sponsor at 80 and an accepter at
        // 65 gives OnMySuccess. Equal times count as a loss when FightManager.isCountDownLose is
        // set and otherwise go to OnDraw.
        if(fightResult.SponsorSpendTime > fightResult.AccepterSpendTime) {
            OnMySuccess();
        } else if(fightResult.AccepterSpendTime > fightResult.SponsorSpendTime) {
            OnMyFail();
        } else if(fightManager.isCountDownLose){
            OnMyFail();
        } else {
            OnDraw();
        }
    }

    private void OnMySuccess() {
        // The reward follows the dialog's formula of cost times two minus one, so a cost of 4
        // shows 7.
        var mcInfo = RyAbsFrame.GetRyData<Implement.McDetailData>().GetMccInfo(fightManager.SelectedRecord.McName);
        texture_self_is_success.mainTexture = texture2D_crown_yellow;
        texture_fighter_head_background.mainTexture = texture2D_crown_gray;
        texture_is_success_title.mainTexture = texture2D_light_gold;
        fighter_is_success_title.text = McUsing.GetIl8N("对手成绩");
        label_fight_finish_title.text = McUsing.GetIl8N("胜利") + "\r\n" + McUsing.GetIl8N("获得奖励：{0}智力",(mcInfo.FightIntellectExpend * 2 - 1).ToString()); 
    }

    private void OnMyFail() {       
        // A loss shows the plain intellect cost, and the crown and light textures take the
        // opposite colours from OnMySuccess.
        var mcInfo = RyAbsFrame.GetRyData<Implement.McDetailData>().GetMccInfo(fightManager.SelectedRecord.McName);
        texture_self_is_success.mainTexture = texture2D_crown_gray;
        texture_fighter_head_background.mainTexture = texture2D_crown_yellow;
        texture_is_success_title.mainTexture = texture2D_light_gray;
        fighter_is_success_title.text = McUsing.GetIl8N("对手成绩"); 
        label_fight_finish_title.text = McUsing.GetIl8N("失败") + "\r\n" + McUsing.GetIl8N("对战损失：{0}智力",mcInfo.FightIntellectExpend.ToString()); 
    }

    private void OnDraw() {
      
    }

    private void OnClickButtonEnsure() {

        // A fight started from view_billboard returns straight to the billboard; any other origin
        // first reloads fight data and closes the scene only inside the RequestLoadAndOpen
        // callback.
        switch (fightManager.FightFrom)
        {
            case "view_billboard":

                CloseOtherViewAndScene();
                RyAbsFrame.StaticIssueEvent(EventCode.View_OpenBillboard);
                break;

            default:

                fightManager.RequestLoadAndOpen(delegate ()
                {
                    CloseOtherViewAndScene();
                    // The fight view is opened with 2 when this player was the sponsor and 1
                    // otherwise, and then the tab change event is issued.
                    RyAbsFrame.StaticIssueEvent(EventCode.View_OpenFight, IsSponsor ? 2 : 1);
                    this.ExIssueEvent(EventCode.View_FightChangeTab, IsSponsor ? FightTab.Sponsor : FightTab.Sponsor);
                });

                break;
        }
    }

    private void CloseOtherViewAndScene() {
        // Issues the classic return, the fight finish return with this view as data, and the close
        // of the ScenePyraminx scene, in that order.
        RyAbsFrame.StaticIssueEvent(EventCode.View_PlayClassicReturn);
        RyAbsFrame.StaticIssueEvent(EventCode.View_FightFinishReturn, this);
        RyAbsFrame.StaticIssueEvent(Event.Scene_Close, ScenePyraminx.Instance);
    }

    protected override void DrawDynamicView() {

    }

    public void OnShareClick() {
        string qrCodeName = "chn";
        // Any version other than the default RyIl8nVersion value picks the eng QR image; the
        // default keeps chn.
        RyIl8nVersion currentVersion = RyAbsFrame.GetRyModule<RyAbsIl8NModule>().CurrentVersion;
        if (currentVersion != default(RyIl8nVersion)) {
            qrCodeName = "eng";
        }
        Texture2D qrCode = Resources.Load<Texture2D>(QrCodePath + qrCodeName);
        // The QR texture is already active when the screenshot coroutine starts, and ExecuteShare
        // runs only in the callback that ScreenShot is given.
        texture_QR_code.gameObject.SetActive(true);
        texture_QR_code.mainTexture = qrCode;
        // ShareSdkUtil.Init is called before Insatnce is read.
        ShareSdkUtil.Init();
        ShareSdkUtil sdkUtil = ShareSdkUtil.Insatnce;
        RyAbsFrame.StaticStartCoroutine(sdkUtil.ScreenShot(delegate ()
        {
            sdkUtil.ExecuteShare(null, null, null);
        }));
    }


}
