/*
 * Supplies the Il8n module and registers it with the frame as RyAbsIl8NModule after Init, on the
 * first SetToFrame call only.
 */
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.Il8n;

namespace Velmelor.DefaultFrameImplement
{
    public sealed class Il8NModule : RyAbsIl8NModule
    {
        [System.ThreadStatic] private static Il8NModule _instance;

        static Il8NModule()
        {
        }

        private Il8NModule()
        {
        }

        private static Il8NModule Instance
        {
            get { return _instance ?? (_instance = new Il8NModule()); }
        }

        public static void SetToFrame()
        {
            // The check is by base type, so any RyAbsIl8NModule already set keeps this instance
            // out.
            if (!RyAbsFrame.IsSetService<RyAbsIl8NModule>())
            {
                var il8nModule = Instance;
                il8nModule.Init();
                RyAbsFrame.SetRyModule<RyAbsIl8NModule>(il8nModule);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }
    }
}
