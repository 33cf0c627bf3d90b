/*
 * Spins the object around a randomly chosen axis through its own position. On enable it raises
 * Timer_Create with a repeating timer info named after the game object. The timer's start callback
 * starts it, and each tick picks a new axis and unlocks rotation. On disable or destroy,
 * Timer_Destroy is raised with the same info.
 */
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Timer;
using UnityEngine;

namespace Implement
{
	/// <summary>
	/// 对提示物体随机旋转的组件
	/// </summary>
	public sealed class Tw_RandomRotate : MonoBehaviour
	{
		#region Field

		private float randomTweenSpeed = 2;
		private float speed;
		private RotateType rotateType;
		#endregion


        private RyCreateTimerInfo timerInfo;
		private bool isPlay;
		#region CallBack

		private enum RotateType
		{
			X,
			Y,
			Z
		};

		private void StartBack(RyTimer timer)
		{
			timer.Start();
		}

		private void TickBack(RyTimer timer)
		{
			isPlay = true;
			// The cast truncates toward zero, so a draw of 1.4 gives 1, which is Y, and 2.7 gives
			// 2, which is Z.
			float f = RyAbsFrame.NetxFloat(0,3);
			this.rotateType = (RotateType) (int) f;
		}

		private void Update()
		{
			// No rotation happens until the timer's first tick has set isPlay.
			if(!isPlay)return;
			switch (this.rotateType)
			{
				case RotateType.X:
					// RotateAround takes degrees, and randomTweenSpeed is not scaled by deltaTime,
					// so the turn rate per second follows the frame rate.
					this.transform.RotateAround(this.transform.position,Vector3.left, randomTweenSpeed);
					break;
				case RotateType.Y:
					this.transform.RotateAround(this.transform.position, Vector3.right, randomTweenSpeed);
					break;
				case RotateType.Z:
					this.transform.RotateAround(this.transform.position, Vector3.forward, randomTweenSpeed);
					break;
				default:
					throw new System.ArgumentOutOfRangeException();
			}
		}

		#endregion
		#region CallBack 

		private void OnDisable()
		{
			this.ExIssueEvent(RyEventCode.Timer_Destroy,this.timerInfo);
		}

		public void OnEnable()
		{
			// A new info is built on every enable, so the Timer_Destroy raised in OnDisable refers
			// to the timer from the latest enable.
			timerInfo = new RyCreateTimerInfo(this.gameObject.name, StartBack, TickBack, 2, 0, RyTimerType.REPEAT);
			this.ExIssueEvent(RyEventCode.Timer_Create,this.timerInfo);
		}

		//do>>>>>>>>>>结束  计时器
		private void OnDestroy()
		{
			this.ExIssueEvent(RyEventCode.Timer_Destroy,this.timerInfo);
		}

		#endregion
	}
}
