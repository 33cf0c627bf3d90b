/*
 * Shows the dare ranking match leaderboard passed in as a list in the event payload, together with
 * the player's own rank panel, avatars and the activity's artwork. DrawFixedView finds the
 * player's entry by nickname and fills the rank panel, builds grid cells, then requests custom
 * avatars for entries without a built-in head image. OnThridHeadSuccess saves those avatars and
 * raises Data_GetThridHeadSuccess. The player's own avatar is either a downloaded texture or a
 * named sprite. Play now closes the view and hands over to ViewActivity to start play.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Newtonsoft.Json.Linq;
using Rycommon;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.Net;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using Velmelor.View.Ngui;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;

public class ViewDareRankingMatchBillboard : RyViewBase
{
    /// <summary>
    /// Per-thread lazily created instance.
    /// </summary>
    [ThreadStatic]
    private static ViewDareRankingMatchBillboard _instance;

    private ViewDareRankingMatchBillboard()
        : base("view_dare_ranking_match_billboard", false, RyViewType.Normal, Implement.View.ImplViewId.ViewDareRankingMatchBillboard, ViewHasFixedType.Have, false, false, false, null)
    {
    }

    public static ViewDareRankingMatchBillboard Instance
    {
        get { return _instance ?? (_instance = new ViewDareRankingMatchBillboard()); }
    }

    UILabel label_my_pos;

    UILabel label_data_desc;

    UILabel label_title_desc;

    UILabel label_current_self_rank_pos;

    UILabel label_data_desc_detail;

    UILabel label_play_now;

    UILabel label_title_activity_name;

    UISprite sprite_self_head;

    UITexture texture_self_head;

    UITexture texture_mc;

    RyUEButton button_play_now;

    RyUEButton button_return;

    UIScrollView scroll_view_dare_ranking;

    Rygrid rygrid_dare_ranking;

    List<Dto_DareRankMatchBillboard> BillboardList;

    int CurrentActivityID;

    protected override void InitData()
    {
        var rdata = Data as RyEventData;
        BillboardList = rdata.Data as List<Dto_DareRankMatchBillboard>;
        // Reads the activity ID stored under DareRankingMatchActivityID in ExtraData into
        // CurrentActivityID by ref.
        Velmelor.Frame.RyAbsFrame.GetRyData<ExtraData>().TryGetData<int>("DareRankingMatchActivityID", ref CurrentActivityID);
    }

    protected override void InitExternalUiElement()
    {
    }

    protected override void InitFixdeElement()
    {
        label_my_pos = GetElement<UILabel>("label_my_pos");
        label_data_desc = GetElement<UILabel>("label_data_desc");
        label_title_desc = GetElement<UILabel>("label_title_desc");
        label_current_self_rank_pos = GetElement<UILabel>("label_current_self_rank_pos");
        label_play_now = GetElement<UILabel>("label_play_now");
        label_data_desc_detail = GetElement<UILabel>("label_data_desc_detail");
        label_title_activity_name = GetElement< UILabel>("label_title_activity_name");
        sprite_self_head = GetElement< UISprite>("sprite_self_head");
        texture_self_head = GetElement< UITexture>("texture_self_head");
        texture_mc = GetElement<UITexture>("texture_mc");

        button_return = GetElement<RyUEButton>("button_return");
        button_play_now = GetElement<RyUEButton>("button_play_now");
        
        scroll_view_dare_ranking = GetElement<UIScrollView>("scroll_view_dare_ranking");
        rygrid_dare_ranking = GetElement<Rygrid>("rygrid_dare_ranking");
    }

    protected override void InitDynamicElement()
    {
    }

    protected override void RegisterFixedEvent()
    {
        button_return.OnClicked = CloseAndReturn;
        button_play_now.OnClicked = OnClickPlayNow;
    }

    protected override void RegisterDynamicEvent()
    {
    }

    protected override void RegisterExternalEvent()
    {
    }

    protected override void DrawFixedView()
    {
        var myName = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.NickName;
        // The player's entry is matched by nickname. When it is first, it fills the rank panel and
        // is removed from the list unless it is rank 1: a rank 57 entry at the top shows only in
        // the panel, while a rank 1 entry stays as the first grid row.
        if (BillboardList[0].NickName.Equals(myName))
        {
            DrawMyPos(BillboardList[0]);
            if (BillboardList[0].Rank != 1)
            {
                BillboardList.RemoveAt(0);
            }
        }
        else if (BillboardList.Any(b => b.NickName.Equals(myName)))
        {
            var my = BillboardList.Find(b => b.NickName.Equals(myName));
            DrawMyPos(my);
        }
        else
        {
            // Not found at all: the panel switches to its no-record-yet state.
            DrawMyPos(null);
        }

        var list = new List<RyCustomHeadManager.Request_CustomHeadInfo>();
        // Only entries with an empty built-in head image need a custom avatar; each contributes
        // its user ID and third-party head hash to the request list.
        foreach (var item in BillboardList.Where(f => f.HeadImg.IsNullOrEmpty()))
        {
            list.AddNoRepeat(item.UserID, item.ThirdHeadMd5);
        }

        rygrid_dare_ranking.SetTemplate(BillboardList, "button_dare_ranking_cell", "button_dare_ranking_cell");
        //设置显示列表
        var childrenList = rygrid_dare_ranking.GetEffectiveChildsList;
        // Every effective child gets a DareRankingMatchCell added and initialised with this view's
        // root name.
        foreach (var item in childrenList.Select(son => son.gameObject.AddComponent<DareRankingMatchCell>()))
        {
            item.Init(ViewRoot.name);
        }

        // The avatar request is sent after the cells exist, and its result goes to
        // OnThridHeadSuccess.
        RyAbsFrame.GetRyManager<RyCustomHeadManager>().GetHeads(list, OnThridHeadSuccess);


        var self = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
        // An empty HeadImage means a custom avatar: the sprite is hidden, and the texture appears
        // only when the download callback delivers it.
        if (self.HeadImage.IsNullOrEmpty())
        {
            sprite_self_head.gameObject.SetActive(false);
            McUsing.GetSinglaHead(self.Id, self.PngHeadMd5, t =>
            {
                texture_self_head.gameObject.SetActive(true);
                texture_self_head.mainTexture = t;
            });
        }
        else
        {
            texture_self_head.gameObject.SetActive(false);
            sprite_self_head.gameObject.SetActive(true);
            // head_000 is the fallback sprite name when HeadImage is empty.
            var headName = self.HeadImage.IsNullOrEmpty() ? "head_000" : self.HeadImage;
            sprite_self_head.spriteName = headName;
        }

        var data = RyAbsFrame.GetRyData<McDetailData>();
        // Artwork and titles come from ViewActivity's current activity, so that view must already
        // have one set.
        var assestName = ViewActivity.Instance.CurrentActivity.McName;
        texture_mc.mainTexture = data.GetMcTexture(assestName);
        label_title_desc.text = McUsing.GetIl8N(data.GetCHNByAssest(assestName));
        label_title_activity_name.text = McUsing.GetIl8N(McUsing.TryGetContent(ViewActivity.Instance.CurrentActivity.ActivityName));

        // Overwrites the label_title_desc text set a few lines above with the fixed leaderboard
        // title.
        SetRyLabelForIl8n("label_title_desc", "成绩榜");
    }

    protected override void DrawDynamicView()
    {
    }

    void DrawMyPos(Dto_DareRankMatchBillboard billboard)
    {
        // This formatted text is replaced in both branches below: the null branch hides the label,
        // and the other sets it to the bare rank.
        label_my_pos.text = billboard == null ? "还没有你的成绩" : McUsing.GetIl8N("我的排名：{0}，平均用时：{1}",
            billboard.Rank.ToString(),McUsing.ChangeToStringTime(billboard.AverageTime));
        if (billboard == null)
        {
            label_current_self_rank_pos.gameObject.SetActive(false);
            label_my_pos.gameObject.SetActive(false);
            label_data_desc.text = McUsing.GetIl8N("还没有你的成绩");
            label_play_now.text = McUsing.GetIl8N("马上参与");
            label_data_desc_detail.gameObject.SetActive(false);
        }
        else
        {
            label_data_desc_detail.gameObject.SetActive(true);
            label_my_pos.gameObject.SetActive(true);
            label_current_self_rank_pos.gameObject.SetActive(true);

            label_my_pos.text = billboard.Rank.ToString();
            label_current_self_rank_pos.text = McUsing.GetIl8N("我的排名");
            label_data_desc_detail.text = McUsing.GetIl8N("我的记录");
            label_play_now.text = McUsing.GetIl8N("继续刷榜");
            label_data_desc.text = McUsing.ChangeToStringTime(billboard.AverageTime);
        }
    }

    private void OnThridHeadSuccess(List<RyCustomHeadManager.Response_CustomHeadInfo> list)
    {
        // Caches the downloaded avatars first, so whatever handles the raised event can read them.
        RyAbsFrame.GetRyData<McThridHeadData>().SaveThridHead(list);
        this.ExIssueEvent(EventCode.Data_GetThridHeadSuccess);
    }

    void OnClickPlayNow()
    {
        // Closes this view first, then asks ViewActivity to start play.
        CloseAndReturn();
        ViewActivity.Instance.OnClickGoPlay();
    }
}
