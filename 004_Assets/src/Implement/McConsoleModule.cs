/*
 * Registers one console module with the frame. SetToFrame builds the instance on first use, calls
 * Init on it and hands it to RyAbsFrame, but only when no console service is registered yet;
 * otherwise it only writes a debug log line naming the instance.
 */
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.Log;
using System;
using Velmelor.Net;

namespace Implement
{
    public sealed class McConsoleModule : RyAbsConsoleModule
    {
        /// <summary>
        /// ThreadStatic gives each thread its own copy of this field, so the lazy getter creates
        /// one instance per calling thread.
        /// </summary>
        [System.ThreadStatic]
        static McConsoleModule m_Instance = null;

        static McConsoleModule()
        { }

        private McConsoleModule()
        { }

        static McConsoleModule Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new McConsoleModule();
                return m_Instance;
            }
        }

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsConsoleModule>())
            {
                RyAbsConsoleModule model = Instance;
                model.Init();
                RyAbsFrame.SetRyModule(model);
            }

            else
            {
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }

        protected override void ResetServiceId()
        {
            RyModuleId = Rycommon.Frame.RyModuleId.Console;
        }
    }
}
