/*
 * Supplies the timer module and registers it with the frame as RyAbsTimerModule, initialising it
 * first, the first time SetToFrame runs.
 */
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.Timer;

namespace Velmelor.DefaultFrameImplement
{
    public sealed class TimerModule : RyAbsTimerModule
    {
        [System.ThreadStatic] private static TimerModule _instance;

        static TimerModule()
        {
        }

        private TimerModule()
        {
        }

        private static TimerModule Instance
        {
            get { return _instance ?? (_instance = new TimerModule()); }
        }

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsTimerModule>())
            {
                var timerModule = Instance;
                timerModule.Init();
                RyAbsFrame.SetRyModule<RyAbsTimerModule>(timerModule);
            }
            else
            {
                // The log text comes from the instance's ToString; on a thread that has not read
                // Instance yet, this creates a new, unregistered object.
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }
    }
}
