/*
 * Supplies the music module: SetToFrame creates the per-thread instance, initialises it and
 * registers it as RyAbsMusicModule.
 */
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.Sound;

namespace Velmelor.DefaultFrameImplement
{
    public sealed class MusicModule : RyAbsMusicModule
    {
        [System.ThreadStatic] private static MusicModule _instance;

        static MusicModule()
        {
        }

        private MusicModule()
        {
        }

        private static MusicModule Instance
        {
            get { return _instance ?? (_instance = new MusicModule()); }
        }

        public static void SetToFrame()
        {
            // If a music module is already registered, this instance is not initialised and only
            // its ServiceName is logged.
            if (!RyAbsFrame.IsSetService<RyAbsMusicModule>())
            {
                var musicModule = Instance;
                musicModule.Init();
                RyAbsFrame.SetRyModule<RyAbsMusicModule>(musicModule);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is Inited!", Instance.ServiceName));
            }
        }
    }
}
