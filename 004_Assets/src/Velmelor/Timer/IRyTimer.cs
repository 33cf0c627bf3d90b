/*
 * Timer contract whose control calls return the timer itself for chaining, plus a creation
 * callback delegate that receives an RyTimer.
 */
using System;
using Velmelor.Enum;

namespace Velmelor.Timer {
    public delegate void RyCreateTimerCallback(RyTimer ryTimer);
    public interface IRyTimer {
        IRyTimer Start();
        IRyTimer Stop();
        IRyTimer Pause();
        IRyTimer Resume();
        /// <summary>
        /// Only onTick and frequency are required; delay defaults to 0, type to REPEAT, and data
        /// and onStop to null.
        /// </summary>
        void Reset(Action<IRyTimer> onTick, float frequency, float delay = 0, RyTimerType type = RyTimerType.REPEAT, object data = null, Action<IRyTimer> onStop = null);
    }
}
