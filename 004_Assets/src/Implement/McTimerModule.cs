/*
 * Provides one timer module per thread and registers it with the frame as the RyAbsTimerModule
 * service, at most once per frame service slot.
 */
using Rycommon.Debug;
using Rycommon.Frame;
using Velmelor.Frame;
using Velmelor.Scene;
using Velmelor.Timer;

namespace Implement
{
    /// <summary>
    /// 服务名为 Ry.Timer 计时器模块
    /// </summary>
    public sealed class McTimerModule : RyAbsTimerModule
    {
        /// <summary>
        /// ThreadStatic gives each thread its own slot, so Instance lazily builds a separate module
        /// for each calling thread.
        /// </summary>
        [System.ThreadStatic]
        private static McTimerModule m_Instance;

        private McTimerModule()
        {
        }

        private static McTimerModule Instance => m_Instance ?? (m_Instance = new McTimerModule());

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsTimerModule>())
            {
                // Init runs before SetRyModule, so the module is set up before the frame can hand
                // it out.
                RyAbsTimerModule guidModule = McTimerModule.Instance;
                guidModule.Init();
                RyAbsFrame.SetRyModule(guidModule);
            }
            else
            {
                RyDebuger.Log($"{Instance} is inited,");
            }
        }


        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.Timer;
        }
    }
}
