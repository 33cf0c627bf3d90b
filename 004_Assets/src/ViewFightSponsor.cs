/*
 * A singleton NGUI view that compares the player with an opponent after a fight challenge.
 * InitData takes a DtoFightSponsor from the event data the view is opened with. DrawFixedView then
 * fills names, spent time, avatars, head rings, levels and rank sprites, reading the player from
 * AbsUserData and the opponent from FightManager. The confirm button closes the fight view and
 * scene, then either reopens the billboard or loads and reopens the fight view. The share button
 * shows a QR texture, takes a screenshot and shares it.
 */
using System;
using Implement;
using Implement.View;
using Implement.Manager;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.Event;
using UnityEngine;
using Velmelor.View;
using Velmelor.View.Ngui;
using Velmelor.Frame;
using Velmelor.Extend;
using Velmelor.UIExtendFrame.Ngui;

public class ViewFightSponsor : RyViewBase {
    /// <summary>
    /// ThreadStatic gives each thread its own lazily created instance through Instance.
    /// </summary>
    [ThreadStatic]
    static ViewFightSponsor _instance;
    UILabel label_self_time;
    UILabel label_self_name;
    UILabel label_fighter_name;
    UILabel label_mc_name;
    UILabel label_fighter_exp_level;
    UILabel label_self_exp_level;

    UISprite sprite_self_rank;
    UISprite sprite_fighter_rank;

    UISprite sprite_self_head_ring;
    UISprite sprite_self_head;
    UISprite sprite_head_ring;
    UISprite sprite_fighter_head;

    UITexture texture_self_head;
    UITexture texture_fighter_head;
    UITexture texture_mc;

    UITexture texture_QR_code;

    RyUEButton button_ensure;
    RyUEButton button_share;

    /// <summary>
    /// The initializer runs when the singleton is constructed, so the view keeps the manager it
    /// fetched at that moment.
    /// </summary>
    FightManager fightManager = RyAbsFrame.GetRyManager<FightManager>();

    /// <summary>
    /// OnShareClick appends "chn" or "eng" to this prefix to build the Resources path of the QR
    /// texture.
    /// </summary>
    readonly string QrCodePath="texture/QrCode/";


    DtoFightSponsor dtoFightSponsor;

    private ViewFightSponsor()
        : base("view_fight_sponsor", false,
               RyViewType.Normal,
               ImplViewId.ViewFightSponsor,
               ViewHasFixedType.NotHave) { }

    public static ViewFightSponsor Instance { get { return _instance ?? (_instance = new ViewFightSponsor()); } }

    /// <summary>
    /// This flag picks both the mode value (2 or 1) and the tab used when the fight view reopens.
    /// </summary>
    bool IsSponsor
    {
        get { return fightManager.IsSponsor; }
    }
    protected override void InitData()
    {
        // Both casts use as, so a payload of another type leaves a null that only fails later, on
        // dereference here or in DrawFixedView.
        var eventData = Data as RyEventData;
        dtoFightSponsor = eventData.Data as DtoFightSponsor;
    }

    protected override void InitExternalUiElement() { }

    protected override void InitFixdeElement()
    {
        label_self_time = GetElement<UILabel>("label_self_time");
        label_self_name = GetElement<UILabel>("label_self_name");
        label_fighter_name = GetElement<UILabel>("label_fighter_name");
        label_mc_name = GetElement<UILabel>("label_mc_name");
        label_fighter_exp_level = GetElement<UILabel>("label_fighter_exp_level");
        label_self_exp_level = GetElement<UILabel>("label_self_exp_level");

        sprite_self_head_ring = GetElement<UISprite>("sprite_self_head_ring");
        sprite_self_head = GetElement<UISprite>("sprite_self_head");

        sprite_head_ring = GetElement<UISprite>("sprite_head_ring");
        sprite_fighter_head = GetElement<UISprite>("sprite_fighter_head");

        sprite_fighter_rank = GetElement<UISprite>("sprite_fighter_rank");
        sprite_self_rank = GetElement<UISprite>("sprite_self_rank");
        texture_self_head = GetElement<UITexture>("texture_self_head");
        texture_fighter_head = GetElement<UITexture>("texture_fighter_head");
        texture_mc = GetElement<UITexture>("texture_mc");
        texture_QR_code = GetElement<UITexture>("texture_QR_code");

        button_ensure = GetElement<RyUEButton>("button_ensure");
        button_share = GetElement<RyUEButton>("button_share");
    }

    protected override void InitDynamicElement() { }

    protected override void RegisterFixedEvent()
    {
        button_ensure.OnClicked = OnClickButtonEnsure;
        button_share.OnClicked = OnShareClick;

        SetRyLabelForIl8n("label_ensure", "确定");
        SetRyLabelForIl8n("label_share", "分享");
        SetRyLabelForIl8n("label_fight_sponsor_title", "等待应战");
        SetRyLabelForIl8n("fighter_is_success_title", "邀请对战");
    }

    protected override void RegisterDynamicEvent() { }
    protected override void RegisterExternalEvent() { }

    protected override void DrawFixedView()
    {
        // The same McName is the key for both the localized display name and the texture.
        label_mc_name.text = RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(dtoFightSponsor.McName).GetIl8N();
        texture_mc.mainTexture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(dtoFightSponsor.McName, -1);
        label_self_name.text = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName;
        label_self_time.text = dtoFightSponsor.SponsorSpendTime.ChangeToStringTime();
        label_fighter_name.text = dtoFightSponsor.AccepterUN;

        DrawHeadRing();

        var dtoUserExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
        // The player's avatar is downloaded by id and md5 only when no built-in head name is set.
        // The opponent's branch below tests the md5 instead.
        if(dtoUserExtend.HeadImage.IsNullOrEmpty())
        {
            // GetSinglaHead takes a callback, so the texture appears whenever it is delivered.
            McUsing.GetSinglaHead(dtoUserExtend.Id, dtoUserExtend.PngHeadMd5, t =>
            {
                OnThridHead(sprite_self_head, texture_self_head, t);
            });
        }
        else
        {
            OnLocalHead(sprite_self_head, texture_self_head, dtoUserExtend.HeadImage);
        }
     
        if(fightManager.FighterHeadMd5.IsNullOrEmpty())
        {
            OnLocalHead(sprite_fighter_head, texture_fighter_head, fightManager.FighterHeadImage);
        }
        else
        {
            McUsing.GetSinglaHead(fightManager.FighterUID, fightManager.FighterHeadMd5, t =>
            {
                OnThridHead(sprite_fighter_head, texture_fighter_head, t);
            });
        }
        label_self_exp_level.text = "Lv" + dtoUserExtend.ExpLevel;
        label_fighter_exp_level.text = "Lv" + fightManager.FighterExpLevel;

        // A rank score maps to a sprite name in three steps: a grade record from StaticGradeData,
        // then its description, then its level.
        sprite_fighter_rank.spriteName = RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(fightManager.FighterRankScore).GetGradeDesc().GetGradeLevel();

        var selfRank = RyAbsFrame.GetRyData<AbsUserData>().DtoUserInfoStatistics.LevelSocre;
        sprite_self_rank.spriteName = RyAbsFrame.GetRyData<StaticGradeData>().GetSingle(selfRank).GetGradeDesc().GetGradeLevel();
    }

    protected override void DrawDynamicView() { }

    /// <summary>
    /// The ScenePyraminx flag is set only here. CloseClean leaves it as it is.
    /// </summary>
    protected override void InitCompleted() { ScenePyraminx.Instance.isBanOverUI = true; }
    protected override void CloseClean() { }

    /// <summary>
    /// The sprite and the texture take turns showing the avatar: this shows the sprite and hides
    /// the texture. An empty name falls back to "head_000".
    /// </summary>
    void OnLocalHead(UISprite sprite, UITexture texture, string headName)
    {
        sprite.gameObject.SetActive(true);
        texture.gameObject.SetActive(false);
        sprite.spriteName = headName.IsNullOrEmpty() ? "head_000" : headName;
    }
    /// <summary>
    /// This is the reverse of OnLocalHead: it hides the sprite and shows the downloaded texture in
    /// the same slot.
    /// </summary>
    void OnThridHead(UISprite sprite,UITexture texture ,Texture2D texture2d)
    {
        sprite.gameObject.SetActive(false);
        texture.gameObject.SetActive(true);
        texture.mainTexture = texture2d;
    }

    /// <summary>
    /// Either ring falls back to "head_outside_white" when its avatar box name is empty.
    /// </summary>
    void DrawHeadRing()
    {
        var selfAvatarBox = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.AvatarBox;
        sprite_self_head_ring.spriteName = selfAvatarBox.IsNullOrEmpty()  ? "head_outside_white" : selfAvatarBox;

        sprite_head_ring.spriteName = fightManager.FighterAvatarBox.IsNullOrEmpty() ? "head_outside_white" : fightManager.FighterAvatarBox;
    }

    void OnClickButtonEnsure()
    {
        // A fight opened from "view_billboard" returns to the billboard at once. Any other source
        // goes through RequestLoadAndOpen, and the views are closed only inside its completion
        // callback, once loading has finished.
        switch(fightManager.FightFrom)
        {
            case "view_billboard":
                CloseOtherViewAndScene();
                RyAbsFrame.StaticIssueEvent(EventCode.View_OpenBillboard);
                break;
            default:
                fightManager.RequestLoadAndOpen(() =>
                {
                    CloseOtherViewAndScene();
                    RyAbsFrame.StaticIssueEvent(EventCode.View_OpenFight, IsSponsor ? 2 : 1);

                    // The tab change is issued after View_OpenFight so it reaches the fight view
                    // that was just opened.
                    this.ExIssueEvent(EventCode.View_FightChangeTab, IsSponsor ? FightTab.Sponsor : FightTab.Accepter);
                });
                break;
        }
    }

    public void OnShareClick()
    {
        // Every language other than Chinese uses the "eng" QR texture.
        var saveFileName = "chn";
        var ver = RyAbsFrame.GetRyModule<Velmelor.Il8n.RyAbsIl8NModule>().CurrentVersion;
        if(ver != Velmelor.Enum.RyIl8nVersion.Chinese)
        {
            saveFileName = "eng";
        }
        var texQrCode = Resources.Load<Texture2D>(QrCodePath+saveFileName);
        // The QR code is made visible before the screenshot so that it appears in the shared
        // image. It is not hidden again here.
        texture_QR_code.gameObject.SetActive(true);
        texture_QR_code.mainTexture = texQrCode;
        // Init is called before Insatnce is read. ExecuteShare runs only when the ScreenShot
        // coroutine calls back.
        ShareSdkUtil.Init();
        var sdkUtil = ShareSdkUtil.Insatnce;
        RyAbsFrame.StaticStartCoroutine(
            sdkUtil.ScreenShot(() =>
                {
                    sdkUtil.ExecuteShare();
                }
            )
        );
    }

    /// <summary>
    /// Three events are issued in this order: the classic-return event, the fight-finish-return
    /// event with this view as payload, and the closing of the ScenePyraminx scene.
    /// </summary>
    void CloseOtherViewAndScene()
    {
        RyAbsFrame.StaticIssueEvent(EventCode.View_PlayClassicReturn);
        RyAbsFrame.StaticIssueEvent(EventCode.View_FightFinishReturn, this);
        RyAbsFrame.StaticIssueEvent(RyEventCode.Scene_Close, ScenePyraminx.Instance);
    }
}
