/*
 * Keeps named timers in one dictionary and manages them through framework events. Timer_Create
 * builds a RyTimer from a RyCreateTimerInfo and hands it to the info's callback. Timer_Destroy
 * stops and drops the timer with the same name. Pause, resume and remove-all act on every stored
 * timer. Only create and destroy are registered as events here, and the protected methods are left
 * for subclasses to call.
 */
using UnityEngine;
using Rycommon.Frame;
using Velmelor.Extend;
using System.Collections.Generic;
using Rycommon.Event;
using Velmelor.Enum;
using Rycommon.Debug;

namespace Velmelor.Timer
{
    /// <summary>
    /// Timer模块
    /// </summary>
    public abstract class RyAbsTimerModule : RyAbsModule
    {
        /// <summary>
        /// 计时器存储字典
        /// </summary>
        private readonly Dictionary<string, RyTimer> timerDictionary = new Dictionary<string, RyTimer>();

        protected RyAbsTimerModule()
        {
        }

        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.Timer;
        }

        private void CreateTimer(RyEventData eventData)
        {
            RyCreateTimerInfo timerInfo = eventData.GetEventData<RyCreateTimerInfo>();
            // Names are unique keys. A duplicate request logs an error and does not replace the
            // stored timer, so the callback below then receives the timer created earlier under
            // that name.
            if (timerDictionary.ContainsKey(timerInfo.TimerName))
            {
                RyDebuger.LogError($"Cannot create duplicate timer, Duplicate TimerName is: {timerInfo.TimerName}");
            }
            else
            {
                RyTimer timer = new RyTimer(timerInfo);
                timerDictionary.Add(timerInfo.TimerName, timer);
            }
            if (timerInfo.RyCreateTimerCallback == null)
            {
                RyDebuger.LogWarning($"Don't have timer create callback! The timer name is {timerInfo.TimerName}");
            }
            else
            {
                timerInfo.RyCreateTimerCallback(timerDictionary[timerInfo.TimerName]);
            }

        }

        private void DestroyTimer(RyEventData eventData)
        {
            RyCreateTimerInfo timerInfo = eventData.GetEventData<RyCreateTimerInfo>();
            // Only the TimerName of the passed info is used to find the timer.
            if (!timerDictionary.ContainsKey(timerInfo.TimerName))
            {
                RyDebuger.LogWarning($"Don't exist named {timerInfo.TimerName} timer");
            }
            else
            {
                timerDictionary[timerInfo.TimerName].Stop();
                timerDictionary.Remove(timerInfo.TimerName);
            }
        }

        private void PauseAllTimer(RyEventData ryEventData)
        {
            foreach (var timer in timerDictionary.Values)
            {
                timer.Puase();
            }
        }

        protected void ReStartAllTimer(RyEventData ryEventData)
        {
            foreach (var timer in timerDictionary.Values)
            {
                timer.Resume();
            }
        }

        protected void RemoveAllTimer(RyEventData ryEventData)
        {
            // Timers are paused, not stopped as DestroyTimer does, before every entry is dropped.
            PauseAllTimer(ryEventData);
            timerDictionary.Clear();
        }

        public override void RegisterCareEvent()
        {
            base.RegisterCareEvent();
            this.ExWatchEvent(RyEventCode.Timer_Create, CreateTimer);
            this.ExWatchEvent(RyEventCode.Timer_Destroy, DestroyTimer);
        }
    }
}
