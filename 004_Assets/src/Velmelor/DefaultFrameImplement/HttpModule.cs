/*
 * Supplies the HTTP module: SetToFrame initialises the per-thread instance and registers it as
 * RyAbsHttpModule once, logging on repeat calls.
 */
using Rycommon.Event;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.Timer;
using Rycommon.Debug;
using System;

namespace Velmelor.DefaultFrameImplement
{
    public  sealed class HttpModule : RyAbsHttpModule
    {
        [System.ThreadStatic]
        private static HttpModule _instance;

        static HttpModule()
        {
        }

        private HttpModule()
        {
        }

        private static HttpModule Instance
        {
            get { return _instance ?? (_instance = new HttpModule()); }
        }

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsHttpModule>())
            {
                var task = Instance;
                task.Init();
                RyAbsFrame.SetRyModule<RyAbsHttpModule>(task);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is Inited!", Instance.ServiceName));
            }
        }

        /// <summary>
        /// The offline event is handled here by ignoring its data, so this override takes no action
        /// when it is raised.
        /// </summary>
        protected override void OffLine(RyEventData ryEventData)
        {

        }
    }
}
