/*
 * Draws one day of a check-in reward row. Draw picks the reward icon from AwardType and
 * AwardCount, then writes the count and the localized day label. JudgeDays then compares the
 * cell's day with the user's check-in count to choose the display state. GetElement must have
 * resolved the child widgets and InitData must have set signUpCellData before Draw runs, since
 * Draw dereferences both. Icon names containing an underscore are shown as cloned objects rather
 * than sprite swaps, and that path raises several widget depths.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Frame;
using Velmelor.View;
using UnityEngine;

namespace Implement {
	/// <summary>
	/// 签到奖励道具
	/// </summary>
	public sealed class SignupCell : RyCell {
		/// <summary>
		/// 日期文字
		/// </summary>
		private UILabel label_day;
		/// <summary>
		/// 状态文字
		/// </summary>
		private UILabel label_state;
		/// <summary>
		/// 签到成功的文字
		/// </summary>
		private UILabel label_signup_success;
		/// <summary>
		/// 奖励图片
		/// </summary>
		private UISprite sprite_reward_icon;
		/// <summary>
		/// 背景
		/// </summary>
		private UISprite sprite_background;
		/// <summary>
		/// 状态
		/// </summary>
		private UISprite sprite_status;
		/// <summary>
		/// 白色背景
		/// </summary>
		private UISprite sprite_state_background;
		/// <summary>
		/// 领取背景
		/// </summary>
		private UISprite sprite_success;
		/// <summary>
		/// 奖励数量
		/// </summary>
		private UILabel label_reward;
		/// <summary>
		/// 奖励数量
		/// </summary>
		private string rewardNum;
		/// <summary>
		/// 奖励类型
		/// </summary>
		private string rewardType;
		/// <summary>
		/// 显示数据
		/// </summary>
		private SignUpCellData signUpCellData;
    /// <summary>
    /// 金币ICON资源字典
    /// </summary>
    private readonly Dictionary<int, string> GoldIcon =
    new Dictionary<int, string>() {
      {10, "gold"},
      {20, "gold_2"},
      {50, "gold_3"},
      {200, "gold_5"},
    };
    /// <summary>
    /// 智力ICON资源字典
    /// </summary>
    private readonly Dictionary<int, string> IntellectIcon =
    new Dictionary<int, string>() {
      {2, "intellect"},
      {5, "intellect_2"},
    };
    /// <summary>
    /// 日期文字字典
    /// </summary>
    private readonly Dictionary<int, string> DayDictionary =
    new Dictionary<int, string>() {
      {1, "第一天"},
      {2, "第二天"},
      {3, "第三天"},
      {4, "第四天"},
      {5, "第五天"},
      {6, "第六天"},
      {7, "第七天"}
    };
    /// <summary>
    /// Scale
    /// </summary>
    private readonly Vector3 Scale = new Vector3(0.5875f, 0.5875f, 1);
		/// <summary>
		/// 如果奖励领取
		/// </summary>
    private void SetAreadySignUp() {
      // Shows the status and success sprites and hides the state label, the same visible result
      // SetStateGot gives.
      sprite_status.gameObject.SetActive(true);
      label_state.gameObject.SetActive(false);
      sprite_success.gameObject.SetActive(true);
    }
		/// <summary>
		/// 不可点状态
		/// </summary>
		private void SetNoSignUpYet()
		{
			sprite_status.gameObject.SetActive(false);
			label_state.text = McUsing.GetIl8N("领取");
			label_state.color = Color.white;
			label_state.gameObject.SetActive(true);
		}

		private void JudgeDays() {
			// Check-in status comes from the shared AbsUserData. Example: with CheckInCount 3, a
			// Today cell for day 3 goes to SetStateGot, while a Today cell for any other day gets
			// SetNoSignUpYet.
			DtoCheckInStatus _DtoAbsUserInfo = RyAbsFrame.GetRyData<AbsUserData>().DtoCheckInStatus;
			//如果为当天的
			if (signUpCellData.dayType == SignUpCellData.DaysType.Today) {
				//领取和完成后处理
				//如果连续登陆天数等于天数,则签到显示为当天
				if (signUpCellData.Day == _DtoAbsUserInfo.CheckInCount) {
          SetStateGot();
        }
				else {
					//暂时不可领取
					SetNoSignUpYet();
				}
			}//如果为过去的天数
			else if (signUpCellData.dayType == SignUpCellData.DaysType.Before) {
				//已领取
        SetAreadySignUp();
      }
			else {//后来的
				// Later days only hide the status sprite; the labels and the success sprite keep
				// whatever state they already had.
				sprite_status.gameObject.SetActive(false);
			}
		}
		/// <summary>
		/// 设置已领取
		/// </summary>
	  public void SetStateGot() {
      // Public, so other code can switch the cell to the claimed look directly; JudgeDays also
      // calls it for today's cell when Day equals CheckInCount.
      sprite_success.gameObject.SetActive(true);
      sprite_status.gameObject.SetActive(true);
		  if (label_state != null) {
        label_state.gameObject.SetActive(false);
      }
	  }

    protected override void GetElement() {
			// Child paths are fixed names; FindChild returns null for a missing child, and
			// GetComponent on that then throws.
			sprite_reward_icon = transform.FindChild("sprite_reward_icon").GetComponent<UISprite>();
			sprite_success = transform.FindChild("sprite_success").GetComponent<UISprite>();
			sprite_background = transform.FindChild("sprite_background").GetComponent<UISprite>();


			sprite_status = transform.Find("sprite_status").GetComponent<UISprite>();
			// The state background is a child of label_state, so its path runs through that node.
			sprite_state_background = transform.FindChild("label_state/sprite_state_background").GetComponent<UISprite>();

			label_state = transform.FindChild("label_state").GetComponent<UILabel>();
      label_day = transform.FindChild("label_day").GetComponent<UILabel>();
			label_reward = transform.FindChild("label_reward").GetComponent<UILabel>();
			label_signup_success = transform.FindChild("label_signup_success").GetComponent<UILabel>();
		}

    protected override void InitData() {
      // as yields null when the data is not a SignUpCellData, and Draw would then throw on its
      // first field access.
      signUpCellData = ItemBase.data as SignUpCellData;
    }

    protected override void Draw() {
			//防止0时出现
			if (signUpCellData.Day == 0) {
				// Day 0 hides the whole cell and skips all drawing; other days must be 1 to 7, the
				// keys of DayDictionary.
				this.gameObject.SetActive(false);
				return;
			}
			//如果物品类型为"gold"
			if (signUpCellData.AwardType.Equals("gold")) {
          // Takes the first GoldIcon entry whose key is at least AwardCount, so amounts round up
          // to a tier. AwardCount 30 skips 10 and 20 and gives gold_3, and 10 gives gold. Above
          // 200 nothing matches and First throws InvalidOperationException.
          string gold_value = (from g in GoldIcon where g.Key >= signUpCellData.AwardCount select g).First().Value;
          this.JudgeNeedToClone(gold_value);
			}//如果物品类型为"intellect"
			else if (signUpCellData.AwardType.Equals("intellect")) {
        // The same tier rule applies here: 3 gives intellect_2, and any count above 5 makes First
        // throw.
        string intellect_value = (from g in IntellectIcon where g.Key >= signUpCellData.AwardCount select g).First().Value;
        this.JudgeNeedToClone(intellect_value);
			}
			// Other award types leave the icon untouched; the count text is written for every
			// type.
			label_reward.text = signUpCellData.AwardCount.ToString();
		  label_reward.text = signUpCellData.AwardCount.ToString();

      // A Day outside 1 to 7 throws KeyNotFoundException at this lookup.
      label_day.text = McUsing.GetIl8N(DayDictionary[signUpCellData.Day]);
			// State selection runs last, after the icon and labels are set.
			this.JudgeDays();
		}
    /// <summary>
    /// 判定是否需要克隆，因为3颗或者10颗的图片是带有系数的
    /// </summary>
    /// <param name="value"></param>
    private void JudgeNeedToClone(String value) {
      // gold_2, gold_3, gold_5 and intellect_2 take this branch; gold and intellect only swap
      // spriteName below.
      if (value.Contains("_")) {
        sprite_reward_icon.gameObject.SetActive(false);
        // The clone comes from StaticShopData under this cell, at the hidden icon's local
        // position.
        GameObject clone =
          RyAbsFrame.GetRyData<StaticShopData>()
                    .RequestClone(transform, sprite_reward_icon.transform.localPosition, value);
        clone.transform.localScale = Scale;
        // The clone's child sprites get depths raised from sprite_background.depth. The returned
        // depth is then added to the labels and the state background, lifting them in NGUI's draw
        // order. Because += accumulates, every Draw through this branch raises these depths again.
        int depth = clone.ChildDepthAddAndReturnMostDepth<UISprite>(sprite_background.depth);
        label_reward.depth += depth;
        label_signup_success.depth += depth;
        label_state.depth += depth;
        sprite_state_background.depth += depth;
      }
      else {
        sprite_reward_icon.spriteName = value;
      }
    }
	}
}
