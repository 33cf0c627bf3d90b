/*
 * Supplies the console and log module: SetToFrame builds the per-thread instance on first use,
 * initialises it and registers it as the RyAbsConsoleModule service, and later calls log instead
 * of initialising again.
 */
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.Log;

namespace Velmelor.DefaultFrameImplement
{
    /// <summary>
    /// 引擎控制台与系统日志输出模块
    /// </summary>
    public sealed class ConsoleModule : RyAbsConsoleModule
    {
        /// <summary>
        /// ThreadStatic, so each thread that reads Instance gets its own object.
        /// </summary>
        [System.ThreadStatic] private static ConsoleModule m_Instance;

        static ConsoleModule()
        {
        }

        private ConsoleModule()
        {
        }

        private static ConsoleModule Instance
        {
            get { return m_Instance ?? (m_Instance = new ConsoleModule()); }
        }

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsConsoleModule>())
            {
                var consoleModule = Instance;
                consoleModule.Init();
                RyAbsFrame.SetRyModule<RyAbsConsoleModule>(consoleModule);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }
    }
}
