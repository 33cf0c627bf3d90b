/*
 * Supplies the default video module and registers it with the frame as RyAbsVideoModule, after
 * calling Init, the first time SetToFrame runs.
 */
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.Video;

namespace Velmelor.DefaultFrameImplement
{
    public sealed class DefaultVideoModule : RyAbsVideoModule
    {
        [System.ThreadStatic] private static DefaultVideoModule _instance;

        static DefaultVideoModule()
        {
        }

        private DefaultVideoModule()
        {
        }

        private static DefaultVideoModule Instance
        {
            get { return _instance ?? (_instance = new DefaultVideoModule()); }
        }

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsVideoModule>())
            {
                var task = Instance;
                task.Init();
                RyAbsFrame.SetRyModule<RyAbsVideoModule>(task);
            }
            else
            {
                // The repeat-call message uses the module's ServiceName rather than its ToString
                // text.
                RyDebuger.Log(string.Format("{0} is Inited!", Instance.ServiceName));
            }
        }
    }
}
