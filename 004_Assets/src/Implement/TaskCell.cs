/*
 * Shows one daily task: its localized description, the gold reward, the done and target counts,
 * and a state label. Draw writes every field, then recolors the state label by the completion and
 * claim flags. The claimed check runs second, so GetStatus 1 decides the label even when
 * IsCompleted is also 1.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.View;
using UnityEngine;

namespace Implement {
	/// <summary>
	/// 对应Gui中的活动,用于显示每日任务的组件
	/// </summary>
	public sealed class TaskCell : RyCell {
		/// <summary>
		/// 完成数量文本
		/// </summary>
		private UILabel label_done_num;
		/// <summary>
		/// 目标数量文本
		/// </summary>
		private UILabel label_target_num;
		/// <summary>
		/// 任务状态文本
		/// </summary>
		private UILabel label_task_state;
		/// <summary>
		/// 奖励数量文本
		/// </summary>
		private UILabel label_reward;
		/// <summary>
		/// 任务名称文本
		/// </summary>
		private UILabel label_task;
		/// <summary>
		/// 初始化
		/// </summary>
		private bool IsInit;
		/// <summary>
		/// 一条任务
		/// </summary>
		public DtoTaskDay dtoTaskDay;
		/// <summary>
		/// 给与属性赋值
		/// </summary>
		protected override void GetElement() {
			if (!this.IsInit) {
				label_task = transform.FindChild("label_task").GetComponent<UILabel>();
				label_done_num = transform.FindChild("label_done_num").GetComponent<UILabel>();
				label_target_num = transform.FindChild("label_target_num").GetComponent<UILabel>();
				label_reward = transform.FindChild("label_reward").GetComponent<UILabel>();
				label_task_state = transform.FindChild("label_task_state").GetComponent<UILabel>();
				this.IsInit = true;
			}
		}

		protected override void InitData() {
			dtoTaskDay = ItemBase.data as Com.Dorvilio.Model.McProtobufMessage.DtoTaskDay;
		}

		/// <summary>
		/// 绘制
		/// </summary>
		protected override void Draw()
		{
			label_task.text = dtoTaskDay.Desc;
			label_task.text = McUsing.GetIl8N(dtoTaskDay.Desc);
			// Default state text. When neither block below matches, the label's color and active
			// state stay as they were before this Draw.
			label_task_state.text = McUsing.GetIl8N("未领取");
			label_reward.text = dtoTaskDay.GoldRewardCount.ToString();
			label_done_num.text = dtoTaskDay.CompleteCount.ToString();
			label_target_num.text = dtoTaskDay.NeedCompleteCount.ToString();

			//完成但未领取的奖励为蓝色
			if (dtoTaskDay.IsCompleted == 1&&dtoTaskDay.GetStatus == 0)
			{
				// Example: IsCompleted 1 with GetStatus 0 enters this block. IsCompleted 0 with
				// GetStatus 0 matches neither block.
				label_task_state.text = McUsing.GetIl8N("未领取");
				label_task_state.color = new Color(0,0,1);
				label_task_state.gameObject.SetActive(true);
			}

			//已完成且领取的奖励为红色
			if (dtoTaskDay.GetStatus == 1)
			{
				label_task_state.text = McUsing.GetIl8N("已领取");
				label_task_state.color = new Color(1,0,0);
				label_task_state.gameObject.SetActive(true);
			}
		}
	}
}
