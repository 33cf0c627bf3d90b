/*
 * Fills one statistics card for a user's model from a DtoResp_UserMcStat: best single and average
 * times, world and country ranks, record-break counts, play counts with win percentages for the
 * challenge and fight modes, and the model's texture and localized name. GetElement finds the
 * child labels once, guarded by IsInit; InitData takes the bound record; Draw writes every value
 * and then sets the localized titles through SetAllIl8n. Draw reads umc throughout, so InitData
 * must run before it with a record of the right type.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using UnityEngine;
using Velmelor.View;

namespace Implement
{
    public sealed class McStatisticCell : RyCell
    {
        /// <summary>
        /// Keeps the child lookups to one pass per component, even if the frame calls GetElement on
        /// every refresh.
        /// </summary>
        private bool IsInit = false;
        #region Dto

        private DtoResp_UserMcStat umc;

        #endregion
        #region UIElements

//WELRORIA AutoBuild{

		private UILabel label_mc_name;
		private UILabel label_pass_count;
		private UILabel label_try_count;
		private UILabel label_challange_win_present;
		private UILabel label_single_time_title;
		private UILabel label_single_break_country_record_title;
		private UILabel label_single_country_rank_title;
		private UILabel label_single_break_world_record_title;
		private UILabel label_single_world_rank_title;
		private UILabel label_single_world_rank;
		private UILabel label_single_break_world_record;
		private UILabel label_single_country_rank;
		private UILabel label_single_break_country_record;
		private UILabel label_single_time;
		private UILabel label_average_world_rank_title;
		private UILabel label_average_break_world_record_title;
		private UILabel label_average_country_rank_title;
		private UILabel label_average_break_country_record_title;
		private UILabel label_average_single_time_title;
		private UILabel label_average_time;
		private UILabel label_average_break_country_record;
		private UILabel label_average_country_rank;
		private UILabel label_average_break_world_record;
		private UILabel label_average_world_rank;
		private UILabel label_athletics_count_title;
		private UILabel label_mode_title;
		private UILabel label_play_times;
		private UILabel label_win_present;
		private UILabel label_challange_play_times;
		private UILabel label_mode_challange;
		private UILabel label_mode_fight;
		private UILabel label_fight_play_times;
		private UILabel label_fight_win_present;
		private UILabel label_average_title;
		private UILabel label_single_title;
		private UILabel label_try_title;
		private UILabel label_pass_title;
		private UILabel label_present_title;
		private UILabel label_time_title;

		private UITexture texture_mc;
//WELRORIA AutoBuild}

        #endregion

        #region Method

        protected override void GetElement()
        {
            if (!IsInit)
            {
// WELRORIA AutoBuild{

		label_mc_name = transform.FindChild("sprite_mc_background/label_mc_name").GetComponent<UILabel>();
		texture_mc = transform.FindChild("sprite_mc_background/texture_mc").GetComponent<UITexture>();
		label_pass_count = transform.FindChild("sprite_mc_background/label_pass_count").GetComponent<UILabel>();
		label_try_count = transform.FindChild("sprite_mc_background/label_try_count").GetComponent<UILabel>();
		label_challange_win_present = transform.FindChild("sprite_present/label_challange_win_present").GetComponent<UILabel>();
		label_single_world_rank = transform.FindChild("sprite_world_rank/label_single_world_rank").GetComponent<UILabel>();
		label_single_break_world_record = transform.FindChild("sprite_world_record/label_single_break_world_record").GetComponent<UILabel>();
		label_single_country_rank = transform.FindChild("sprite_country_rank/label_single_country_rank").GetComponent<UILabel>();
		label_single_break_country_record = transform.FindChild("sprite_country_record/label_single_break_country_record").GetComponent<UILabel>();
		label_single_time = transform.FindChild("sprite_time/label_single_time").GetComponent<UILabel>();
		label_average_time = transform.FindChild("sprite_time/label_average_time").GetComponent<UILabel>();
		label_average_break_country_record = transform.FindChild("sprite_country_record/label_average_break_country_record").GetComponent<UILabel>();
		label_average_country_rank = transform.FindChild("sprite_country_rank/label_average_country_rank").GetComponent<UILabel>();
		label_average_break_world_record = transform.FindChild("sprite_world_record/label_average_break_world_record").GetComponent<UILabel>();
		label_average_world_rank = transform.FindChild("sprite_world_rank/label_average_world_rank").GetComponent<UILabel>();
		label_challange_win_present = transform.FindChild("sprite_present/label_challange_win_present").GetComponent<UILabel>();
		label_challange_play_times = transform.FindChild("sprite_present/label_challange_play_times").GetComponent<UILabel>();
		label_mode_challange = transform.FindChild("sprite_present/label_mode_challange").GetComponent<UILabel>();
		label_mode_fight = transform.FindChild("sprite_present/label_mode_fight").GetComponent<UILabel>();
		label_fight_play_times = transform.FindChild("sprite_present/label_fight_play_times").GetComponent<UILabel>();
		label_fight_win_present = transform.FindChild("sprite_present/label_fight_win_present").GetComponent<UILabel>();
		label_average_title = transform.FindChild("sprite_mc_background/label_average_title").GetComponent<UILabel>();
		label_single_title = transform.FindChild("sprite_mc_background/label_single_title").GetComponent<UILabel>();
		label_try_title = transform.FindChild("sprite_mc_background/label_try_title").GetComponent<UILabel>();
		label_pass_title = transform.FindChild("sprite_mc_background/label_pass_title").GetComponent<UILabel>();
		label_single_world_rank_title = transform.FindChild("sprite_world_rank/label_single_world_rank_title").GetComponent<UILabel>();
		label_single_country_rank_title = transform.FindChild("sprite_country_rank/label_single_country_rank_title").GetComponent<UILabel>();
		label_single_break_world_record_title = transform.FindChild("sprite_world_record/label_single_break_world_record_title").GetComponent<UILabel>();
		label_single_break_country_record_title = transform.FindChild("sprite_country_record/label_single_break_country_record_title").GetComponent<UILabel>();
		label_present_title = transform.FindChild("sprite_present/label_present_title").GetComponent<UILabel>();
		label_time_title = transform.FindChild("sprite_time/label_time_title").GetComponent<UILabel>();




// WELRORIA AutoBuild}
                
                IsInit = true;
            }
        }

        protected override void InitData()
        {
            // The 'as' cast gives null for any other data type, and Draw would then fail on its
            // first field access.
            umc = ItemBase.data as DtoResp_UserMcStat;
        }

        protected override void Draw()
        {

			// A rank of 0 means no rank and shows a dash, e.g. 0 gives "—" and 12 gives "12";
			// record-break counts are printed as they are, zero included.
			label_average_world_rank.text = umc.AverageWorldRanking == 0 ? "—" : umc.AverageWorldRanking.ToString();
			label_average_country_rank.text = umc.AverageCountryRanking == 0 ? "—" : umc.AverageCountryRanking.ToString();
			label_average_break_world_record.text = umc.BreakAverageWorldRecord.ToString();
			// Times go through McUsing.ChangeToStringTime rather than being printed as raw
			// numbers.
			label_average_time.text = McUsing.ChangeToStringTime(umc.AverageBest);
			label_average_break_country_record.text = umc.BreakAverageCountryRecord.ToString();
			label_single_time.text = McUsing.ChangeToStringTime(umc.SelfBest);
            label_single_break_country_record.text = umc.BreakCountryRecord.ToString();
            label_single_country_rank.text = umc.CountryRanking == 0 ? "—" : umc.CountryRanking.ToString();
			label_single_world_rank.text = umc.WorldRanking == 0 ? "—" : umc.WorldRanking.ToString();
			label_single_break_world_record.text = umc.BreakWorldRecord.ToString();

			// Each mode shows plays and win rate, e.g. 8 challenge plays with 3 wins give
			// CalculatePresent 300 / 8 = 37 and the text "8(37%)".
			label_challange_play_times.text = string.Format("{0}({1})", umc.DarePlayCount, CalculatePresent(umc.DarePlayCount, umc.DareVictoryCount).ToString());
			label_fight_play_times.text = string.Format("{0}({1})", umc.FightPlayCount, CalculatePresent(umc.FightPlayCount, umc.FightVictoryCount));

			// Tries and passes are totals over both modes, e.g. 8 challenge plus 5 fight plays
			// show 13.
			label_try_count.text = (umc.DarePlayCount + umc.FightPlayCount).ToString();
			label_pass_count.text = (umc.DareVictoryCount + umc.FightVictoryCount).ToString();

            
			// The texture comes from McDetailData by model name, not from the stat record.
			texture_mc.mainTexture = RyAbsFrame.GetRyData<McDetailData>().GetMcTexture(umc.McName);

            SetAllIl8n();
        }

        #endregion

        private void SetAllIl8n()
        {
            // The model name is first mapped to its Chinese name, which then serves as the
            // localization key.
            string mcChn = RyAbsFrame.GetRyData<McDetailData>().GetCHNByAssest(umc.McName);
            label_mc_name.text = McUsing.GetIl8N(mcChn);

            // Each title passes its Chinese source text to GetIl8N as the lookup key, so these
            // strings must match the localization table exactly.
            label_single_title.text = McUsing.GetIl8N("单次");
            label_average_title.text = McUsing.GetIl8N("平均");

            label_mode_challange.text = McUsing.GetIl8N("挑战模式");
            label_mode_fight.text = McUsing.GetIl8N("对战模式");

            label_pass_title.text = McUsing.GetIl8N("破解");

            label_try_title.text = McUsing.GetIl8N("尝试");
            label_single_world_rank_title.text = McUsing.GetIl8N("世界排名");
            label_single_country_rank_title.text = McUsing.GetIl8N("国家排名");
            label_single_break_country_record_title.text = McUsing.GetIl8N("国家记录");
            label_single_break_world_record_title.text = McUsing.GetIl8N("世界记录");
            label_present_title.text = McUsing.GetIl8N("场次(胜率%)");
            label_time_title.text = McUsing.GetIl8N("时间(秒)");
        }

        /// <summary>
        /// Returns a whole-number percentage truncated by integer division, e.g. 2 wins out of 3
        /// plays give 66%. Zero plays or zero wins return "0%" at once, which also avoids dividing
        /// by zero.
        /// </summary>
        private string CalculatePresent(int playCount,int winCount)
        {
            if (playCount == 0 || winCount==0)
                return "0%";
            // winCount * 100 is computed in int, so the result is only meaningful while that
            // product fits.
            int num = (winCount * 100) / playCount;

            return string.Format("{0}%", num);
        }
    }
}
