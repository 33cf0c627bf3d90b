/*
 * Carries everything needed to create a timer and travels as the data of a Timer_Create event.
 * Every value is set once in the constructor and is read-only afterwards. Name, create callback,
 * tick handler and frequency are required. Delay defaults to 0, type to REPEAT, and cookie and
 * stop handler to null.
 */
using System;
using Velmelor.Data;
using Velmelor.Enum;

namespace Velmelor.Timer
{
    /// <summary>
    /// 创建计时器的数据
    /// </summary>
    public sealed class RyCreateTimerInfo
    {
        public RyCreateTimerInfo(string timerName, RyCreateTimerCallback createTimerCallback, Action<RyTimer> onTick,
            float timerFrequency,
            float delayTime = 0, RyTimerType timerType = RyTimerType.REPEAT, object cookie = null,
            Action<RyTimer> onStop = null
        )
        {
            // TimerName is the key the timer module uses to store, find and destroy the timer, so
            // it must be unique among live timers.
            TimerName = timerName;
            RyCreateTimerCallback = createTimerCallback;
            OnTick = onTick;
            TimerFrequency = timerFrequency;
            DelayTime = delayTime;
            TimerType = timerType;
            Cookie = cookie;
            OnStop = onStop;
        }

        /// <summary>
        /// 计时器名称
        /// </summary>
        public string TimerName { get; private set; }

        /// <summary>
        /// 创建计时器回调
        /// </summary>
        public RyCreateTimerCallback RyCreateTimerCallback { get; private set; }

        /// <summary>
        /// 计时器类型
        /// </summary>
        public RyTimerType TimerType { get; private set; }

        /// <summary>
        /// 计时器频率
        /// </summary>
        public float TimerFrequency { get; private set; }

        /// <summary>
        /// 延迟时间
        /// </summary>
        public float DelayTime { get; private set; }

        /// <summary>
        /// 临时数据仓库
        /// </summary>
        public object Cookie { get; private set; }

        /// <summary>
        /// 触发事件
        /// </summary>
        public Action<RyTimer> OnTick { get; private set; }

        /// <summary>
        /// 终止事件
        /// </summary>
        public Action<RyTimer> OnStop { get; private set; }
    }
}
