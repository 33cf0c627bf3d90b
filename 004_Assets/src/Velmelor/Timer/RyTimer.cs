/*
 * Runs a frame-driven timer from the RyMonoAssist update event. Start subscribes DelayStart, which
 * adds up Time.deltaTime until the configured delay has passed and then swaps itself for Launcher.
 * Launcher advances RunTime only while RunToggle is set and calls OnTick each time RunTime reaches
 * TimerFrequency. A ONCE timer then stops and issues a Timer_Destroy event carrying its info.
 */
using System;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using UnityEngine;

namespace Velmelor.Timer
{
    /// <summary>
    /// 计时器
    /// </summary>
    public sealed class RyTimer
    {
        public float CurrentDelayTime;

        public RyTimer(RyCreateTimerInfo info)
        {
            TimerInfo = info;
            OnStop = info.OnStop;
            RunToggle = false;
        }

        public RyCreateTimerInfo TimerInfo { get; private set; }

        public float RunTime { get; private set; }

        public int TickCount { get; private set; }

        public bool RunToggle { get; private set; }

        public DateTime StartTime { get; private set; }

        public DateTime StopTime { get; private set; }

        public Action<RyTimer> OnStop { get; private set; }

        public Action<RyTimer> OnPuase { get; private set; }

        public object Cookie { get; private set; }

        /// <summary>
        /// Whole seconds between start and stop, truncated toward zero and made positive, so 2.7
        /// seconds gives 2.
        /// </summary>
        public int RunningTimeForStop => (int) Math.Abs((StartTime - StopTime).TotalSeconds);

        private void DelayStart()
        {
            // The delay phase does not check RunToggle, so pausing does not hold back the delay
            // countdown.
            CurrentDelayTime += Time.deltaTime;
            if (CurrentDelayTime >= TimerInfo.DelayTime)
            {
                CurrentDelayTime = 0;
                RyAbsFrame.RyMonoAssist.EventUpdate -= DelayStart;
                RyAbsFrame.RyMonoAssist.EventUpdate += Launcher;
            }
        }

        private void Launcher()
        {
            if (RunToggle)
            {
                RunTime += Time.deltaTime;
                if (RunTime >= TimerInfo.TimerFrequency)
                {
                    TickCount += 1;
                    TimerInfo.OnTick(this);
                    // RunTime is reset rather than reduced by the frequency, so any overshoot past
                    // TimerFrequency is dropped from the next interval.
                    RunTime = 0;
                    switch (TimerInfo.TimerType)
                    {
                        case RyTimerType.REPEAT:
                            break;
                        case RyTimerType.ONCE:
                            Stop();
                            this.ExIssueEvent(RyEventCode.Timer_Destroy, TimerInfo);
                            break;
                    }
                }
            }
        }

        public void Start()
        {
            RunToggle = true;
            StartTime = DateTime.Now;
            RyAbsFrame.RyMonoAssist.EventUpdate += DelayStart;
        }

        public void StartByCoverTime(float runTime)
        {
            if (RunToggle)
            {
                Rycommon.Debug.RyDebuger.LogError("不能重复打开计时器");
                return;
            }
            // A preset RunTime shortens the first interval: with a frequency of 5 and a runTime of
            // 3, the first tick comes 2 running seconds after the delay ends.
            RunTime = runTime;
            RunToggle = true;
            StartTime = DateTime.Now;
            RyAbsFrame.RyMonoAssist.EventUpdate += DelayStart;
        }

        public void Resume()
        {
            // RunTime is kept, so time gathered before the pause counts toward the next tick.
            RunToggle = true;
        }

        public void Puase()
        {
            RunToggle = false;
        }

        public void Stop()
        {
            RunToggle = false;
            StopTime = DateTime.Now;
            // After this, Launcher stops getting frames; OnStop runs once StopTime and RunToggle
            // are already updated.
            RyAbsFrame.RyMonoAssist.EventUpdate -= Launcher;
            OnStop?.Invoke(this);
        }
    }
}
