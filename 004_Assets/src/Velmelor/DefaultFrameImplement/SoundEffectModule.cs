/*
 * Supplies the sound-effect module: on the first SetToFrame call it creates the per-thread
 * instance, calls Init and registers it as RyAbsSoundEffectModule.
 */
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.Sound;

namespace Velmelor.DefaultFrameImplement
{
    public sealed class SoundEffectModule : RyAbsSoundEffectModule
    {
        [System.ThreadStatic] private static SoundEffectModule _instance;

        static SoundEffectModule()
        {
        }

        private SoundEffectModule()
        {
        }

        private static SoundEffectModule Instance
        {
            get { return _instance ?? (_instance = new SoundEffectModule()); }
        }

        public static void SetToFrame()
        {
            // Registration is keyed by the base type, so a second call finds the service set and
            // only logs the ServiceName.
            if (!RyAbsFrame.IsSetService<RyAbsSoundEffectModule>())
            {
                var soundEffectModule = Instance;
                soundEffectModule.Init();
                RyAbsFrame.SetRyModule<RyAbsSoundEffectModule>(soundEffectModule);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is Inited!", Instance.ServiceName));
            }
        }
    }
}
