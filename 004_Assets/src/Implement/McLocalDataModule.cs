/*
 * Registers the local-data module with the frame only once, like the console module but without
 * calling Init before SetRyModule. A repeated call only writes a Unity log line naming the
 * instance.
 */
using Velmelor.Frame;
using Velmelor.LocalData;

namespace Implement
{
    public sealed class McLocalDataModule : RyAbsLocalDataModule
    {
        /// <summary>
        /// Because the field is ThreadStatic, each thread that reads Instance gets its own lazily
        /// created module.
        /// </summary>
        [System.ThreadStatic]
        static McLocalDataModule m_Instance = null;

        static McLocalDataModule()
        { }

        private McLocalDataModule()
        { }

        static McLocalDataModule Instance
        {
            get
            {
                if (m_Instance == null)
                    m_Instance = new McLocalDataModule();
                return m_Instance;
            }
        }

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsLocalDataModule>())
            {
                RyAbsLocalDataModule model = Instance;
                RyAbsFrame.SetRyModule(model);
            }
            else
            {
                UnityEngine.Debug.Log(string.Format("{0} is inited,", Instance));
            }
        }

        protected override void ResetServiceId()
        {
            RyModuleId = Rycommon.Frame.RyModuleId.LocalData;
        }
    }
}
