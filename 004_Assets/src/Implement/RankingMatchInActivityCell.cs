/*
 * Shows one ranking-match reward row. Draw collects the non-zero gold, intellect and stamina
 * rewards plus any item rewards decoded from JSON into AwardInfo entries, fills the grid from a
 * template, and gives each child an AwardCell initialized with the activity view's root name. It
 * then builds the rank label from RankInterval and sets the award title. If there is no reward at
 * all, Draw returns before the rank and title labels are written.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.UIExtendFrame.Ngui;
using UnityEngine;
using Velmelor.View;

namespace Implement
{
    
    public sealed class RankingMatchInActivityCell : RyCell
    {
        #region UIElements

//WELRORIA AutoBuild{

		private UILabel label_ranking;
		private UILabel label_award;
		private Rygrid rygrid_ranking_match_award;

//WELRORIA AutoBuild}

        #endregion

        #region Method

        #region Data

        private RankingMatchAward award;

        #endregion

        protected override void GetElement()
        {
// WELRORIA AutoBuild{

		label_ranking = transform.FindChild("label_ranking").GetComponent<UILabel>();
		label_award = transform.FindChild("label_award").GetComponent<UILabel>();
		rygrid_ranking_match_award = transform.FindChild("rygrid_ranking_match_award").GetComponent<Rygrid>();


// WELRORIA AutoBuild}
        }

        protected override void InitData()
        {
            award = ItemBase.data as RankingMatchAward;
        }

        protected override void Draw()
        {
            #region Award

            List<AwardInfo> AwardList = new List<AwardInfo>();

            if (award.GoldAward != 0)
            {
                AwardList.Add(new AwardInfo("gold", award.GoldAward));
            }

            if (award.IntellectAward != 0)
            {
                AwardList.Add(new AwardInfo("intellect", award.IntellectAward));
            }

            if (award.StaminaAward != 0)
            {
                AwardList.Add(new AwardInfo("stamina", award.StaminaAward));
            }

            // The literal text "NULL" is treated the same as an empty item reward, so it never
            // reaches the JSON parser.
            if (!award.ItemAward.IsNullOrEmpty() && !award.ItemAward.Equals("NULL"))
            {
                DtoItemAwardList dtoList = McUsing.FromJson<DtoItemAwardList>(award.ItemAward);

                AwardList.AddRange(dtoList.ItemAwardList.Select(item => new AwardInfo(item)).ToList());
            }

            // Returning here also skips the ranking section, so a row with no rewards keeps
            // whatever rank text it had before.
            if (AwardList.Count==0)
            {
                return;
            }

            // The template name is passed twice, so every award child uses the same prefab.
            rygrid_ranking_match_award.SetTemplate(AwardList, "button_ranking_match_single_award_cell", "button_ranking_match_single_award_cell");

            List<Transform> grids = rygrid_ranking_match_award.GetEffectiveChildsList;
            foreach (AwardCell cell in grids.Select(son => son.gameObject.AddComponent<AwardCell>()))
            {
                cell.Init(ViewActivity.Instance.ViewRoot.name);
            }

            #endregion

            #region Ranking

            // RankInterval must hold two integers around one '~': "1~1" shows a single rank 1,
            // "11~-1" shows "11 - ∞", and "4~10" shows "4 - 10"; any other format throws here.
            string[] temp = award.RankInterval.Split('~');
            int begin = Convert.ToInt32(temp[0]);
            int end = Convert.ToInt32(temp[1]);

            if (begin == end)
            {
                label_ranking.text = McUsing.GetIl8N("排名：")+begin;
            }
            else if (end == -1)
            {
                label_ranking.text = McUsing.GetIl8N("排名：") + begin+" - ∞";
            }
            else
            {
                label_ranking.text = McUsing.GetIl8N("排名：")  + begin + " - " + end;
            }

            #endregion

            label_award.text = McUsing.GetIl8N("奖励：");
        }

        #endregion
    }
}
