/*
 * Supplies the default local-data module: SetToFrame creates the per-thread instance, calls Init
 * and registers it as RyAbsLocalDataModule if that service is not already set, and otherwise only
 * logs.
 */
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.LocalData;

namespace Velmelor.DefaultFrameImplement
{
    public sealed class DefaultLocalDataModule : RyAbsLocalDataModule
    {
        [System.ThreadStatic] private static DefaultLocalDataModule _instance;

        static DefaultLocalDataModule()
        {
        }

        private DefaultLocalDataModule()
        {
        }

        private static DefaultLocalDataModule Instance
        {
            get { return _instance ?? (_instance = new DefaultLocalDataModule()); }
        }

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsLocalDataModule>())
            {
                // Init happens before registration, so a lookup of the service through the frame
                // gets a module that has already been initialised.
                var moduleInstance = Instance;
                moduleInstance.Init();
                RyAbsFrame.SetRyModule<RyAbsLocalDataModule>(moduleInstance);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }
    }
}
