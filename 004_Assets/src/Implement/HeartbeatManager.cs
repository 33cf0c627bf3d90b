/*
 * Runs two repeating timers after login: a heartbeat that sends Heartbeat_Alive on every tick, and
 * a loop update that polls the server for user data. Net_LoginSucceed triggers both
 * InitHeartbeatTimer and InitLoopUpdateTimer; each asks the timer module through an event to
 * create its timer, and the creation callback stores and starts it. The first loop update is sent
 * as soon as that timer is created and, on success, leads into the main scene, while later ticks
 * only refresh user data. A login elsewhere or a return to init destroys both timers through their
 * creation infos.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor;
using Velmelor.Data;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.Net;
using Velmelor.Timer;
using Share_mc.Protocol;

namespace Implement
{
	public sealed class HeartbeatManager : RyAbsManager
	{
		[ThreadStatic]
		private static HeartbeatManager instance;

		/// <summary>
		/// Raised after each heartbeat is sent.
		/// </summary>
		public event Action EventHeartbeat;

		private RyCreateTimerInfo heartbeatTimerInfo;
		private RyTimer           heartTimer;
		private string            heartbeatTimerName = "Heartbeat";

		/// <summary>
		/// 循环更新计时器
		/// </summary>
		private RyTimer loopTimer;

		/// <summary>
		/// 循环更新信息
		/// </summary>
		private RyCreateTimerInfo loopUpdateTimerInfo;

		private string loopUpdateTimerName = "loopUpdateTimerName";
		/// <summary>
		/// Counts loop ticks on this instance and decides which ticks carry isUserNotice.
		/// </summary>
		public  int    LoopCount;

		private HeartbeatManager()
		{
		}

		private static HeartbeatManager Instance => instance ?? (instance = new HeartbeatManager());

		/// <summary>
		/// 初始化心跳管理器，并放置到Frame 中
		/// </summary>
		public static void SetToFrame()
		{
			if (RyAbsFrame.IsSetManager<HeartbeatManager>() == false)
			{
				HeartbeatManager heartbeat = Instance;
				heartbeat.Init();
				RyAbsFrame.SetRyManager(heartbeat);
			}
			else
			{
				RyDebuger.Log($"{Instance} is inited,");
			}
		}

		public int HeartbeatCount { get; private set; }


		/// <summary>
		/// 初始化心跳计时器
		/// </summary>
		private void InitHeartbeatTimer(RyEventData ryEventData)
		{
			// Uses an interval of 30 in the timer module's units and repeats; the created RyTimer
			// arrives in HeartbeatCreateCallback.
			heartbeatTimerInfo = new RyCreateTimerInfo(heartbeatTimerName, HeartbeatCreateCallback, HeartbeatCallback,
				30, 0, RyTimerType.REPEAT, null, null);
			EventModule.HandleEvent(RyEventCode.Timer_Create, null, null, heartbeatTimerInfo);
		}

		private void HeartbeatCreateCallback(RyTimer timer)
		{
			heartTimer = timer;
			heartTimer.Start();
		}

		private void HeartbeatCallback(RyTimer timer)
		{
			HeartbeatCount++;
			RyDebuger.Log("当前心跳次数为：" + HeartbeatCount);
			// The reply callback is empty, so server responses to the heartbeat are ignored.
			RyAbsProtocol.Init(McLogicCode.Heartbeat_Alive).Reset(true)
				.SendProtocol(p => { });
			EventHeartbeat?.Invoke();
		}

		private void ProcessOtherLogin(RyEventData eventData)
		{
			// Both timers are destroyed through the same info objects that created them.
			RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Destroy, heartbeatTimerInfo);
			RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Destroy, loopUpdateTimerInfo);
		}

		private void OnReturnInit(RyEventData ryEventData)
		{
			RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Destroy, heartbeatTimerInfo);
			RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Destroy, loopUpdateTimerInfo);
		}

		#region 循环更新相关

		/// <summary>
		/// 初始化循环更新计时器
		/// </summary>
		/// <param name="eventData"></param>
		private void InitLoopUpdateTimer(RyEventData eventData)
		{
			// The interval comes from RyAppDataModel.LoopUpdateGap and is read again on each
			// login.
			float time = RyAppDataModel.LoopUpdateGap;
			loopUpdateTimerInfo = new RyCreateTimerInfo(loopUpdateTimerName, OnLoopUpdateCreat, OnLoopUpdateTick,
				time, 0, RyTimerType.REPEAT, null, null);
			this.ExIssueEvent(RyEventCode.Timer_Create, loopUpdateTimerInfo);
		}

		private void OnLoopUpdateCreat(RyTimer timer)
		{
			loopTimer = timer;
			loopTimer.Start();
			// The first fetch runs right away instead of waiting one interval.
			GetLoopUpdateData();
		}

		private void OnLoopUpdateTick(RyTimer timer)
		{
			LoopCount++;
			// isUserNotice is false on every third tick: LoopCount 1 and 2 send true, 3 sends
			// false and 4 sends true again.
			bool isNotice = !(LoopCount%3 == 0);
			RyAbsProtocol.Init(McLogicCode.Loop_Update).Reset(true).AppendData("isUserNotice", isNotice)
				.SendProtocol(p =>
				   {
				       // Only the success code is handled; any other code falls through to
				       // Default(null).
				       p.ErrorCode.Swith(p).Case(((RyUshortEnum) RyErrorCode.Common_Success).Value, s =>
				       {
				           RyDebuger.Log("循环更新数据成功");
				           DtoLoopUpdate dtoLoopUpdate = s.GetMessage<DtoLoopUpdate>();
				           RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoLoopUpdate.UserExtend;
				           this.ExIssueEvent(EventCode.Data_LoopUpdate, dtoLoopUpdate);
				       }).Default(null);
				   });
		}

		private void GetLoopUpdateData()
		{
			RyAbsProtocol.Init(McLogicCode.Loop_Update).SetIsCloseOpsat(false).AppendData("isUserNotice", false)
				.SendProtocol(p =>
				{
					// On success this first fetch stores isFirstLoop and LifeFirstPay, closes the
					// HTTP module, shows the loading view and enters the main scene.
					p.ErrorCode.Swith(p).Case(((RyUshortEnum) RyErrorCode.Common_Success).Value, s =>
					{
						RyDebuger.Log("循环更新数据成功");
						DtoLoopUpdate dtoLoopUpdate = s.GetMessage<DtoLoopUpdate>();
						RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend = dtoLoopUpdate.UserExtend;
						RyAbsFrame.GetRyData<ExtraData>().SaveData("isFirstLoop",true,true);
						this.ExIssueEvent(EventCode.Data_LoopUpdate, dtoLoopUpdate);
						RyAbsFrame.GetRyData<ExtraData>().SaveData("LifeFirstPay",dtoLoopUpdate.BeenLifeFirstPay,true);
						RyAbsFrame.GetRyModule<RyAbsHttpModule>().ForceClose();
						RyAbsFrame.StaticIssueEvent(RyEventCode.View_CreateLoading);
						RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterMain);
					}).Default(null);
				});
		}

		#endregion

		#region RegisterCareEvent

		protected override void RegisterCareEvent()
		{
			// Both timers start on the same login event, and every handler is registered with
			// ToString() as its owner tag.
			EventModule.AddEvent(RyEventCode.Net_LoginSucceed, InitHeartbeatTimer, ToString());
			EventModule.AddEvent(RyEventCode.Net_LoginSucceed, InitLoopUpdateTimer, ToString());
			EventModule.AddEvent(RyEventCode.App_OtherLogin, ProcessOtherLogin, ToString());
			EventModule.AddEvent(RyEventCode.App_ReturnInit, OnReturnInit, ToString());
			EventModule.AddEvent(RyEventCode.Net_ErrorBreak, Net_ErrorBreak, ToString());
		}

		private void Net_ErrorBreak(RyEventData eventData)
		{
			
		}

		#endregion
	}
}
