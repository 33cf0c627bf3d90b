/*
 * Creates the asset module lazily, one per thread, and registers it with the frame under
 * RyAbsAssetModule so lookups by that base type find it.
 */
using Rycommon.Debug;
using Velmelor.Asset;
using Velmelor.Frame;

namespace Velmelor.DefaultFrameImplement
{
    public sealed class AssetModule : RyAbsAssetModule
    {
        [System.ThreadStatic] private static AssetModule _instance;

        static AssetModule()
        {
        }

        private AssetModule()
        {
        }

        private static AssetModule Instance
        {
            get { return _instance ?? (_instance = new AssetModule()); }
        }

        public static void SetToFrame()
        {
            // Init runs before registration, so the frame only receives an initialised module; a
            // second call only logs.
            if (!RyAbsFrame.IsSetService<RyAbsAssetModule>())
            {
                var assetModule = Instance;
                assetModule.Init();
                RyAbsFrame.SetRyModule<RyAbsAssetModule>(assetModule);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }
    }
}
