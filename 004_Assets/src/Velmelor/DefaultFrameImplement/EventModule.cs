/*
 * Supplies the event module and registers it as RyAbsEventModule on the first SetToFrame call,
 * initialising it first.
 */
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Frame;

namespace Velmelor.DefaultFrameImplement
{
    public sealed class EventModule : RyAbsEventModule
    {
        [System.ThreadStatic] private static EventModule _instance;

        static EventModule()
        {
        }

        private EventModule()
        {
        }

        private static EventModule Instance
        {
            get { return _instance ?? (_instance = new EventModule()); }
        }

        public static void SetToFrame()
        {
            // RyDataBase reads the event module from the frame once, in its field initialiser, so
            // when this runs relative to creating data objects matters.
            if (!RyAbsFrame.IsSetService<RyAbsEventModule>())
            {
                var task = Instance;
                task.Init();
                RyAbsFrame.SetRyModule<RyAbsEventModule>(task);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is Inited!", Instance.ServiceName));
            }
        }
    }
}
