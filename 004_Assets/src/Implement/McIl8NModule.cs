/*
 * Supplies the frame's Il8N service as a per-thread singleton, reachable only inside the class,
 * and registered with RyAbsFrame once through SetToFrame.
 */
using Velmelor.Il8n;
using Log = Velmelor.Log;
using Rycommon.Event;
using Rycommon.Debug;
using System;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.View;

namespace Implement
{
    public sealed class McIl8NModule : RyAbsIl8NModule
    {
        [ThreadStatic]
        private static McIl8NModule m_Instance;

        private McIl8NModule()
        {

        }

        private static McIl8NModule Instance
        {
            get { return m_Instance ?? (m_Instance = new McIl8NModule()); }
        }

        /// <summary>
        /// Tags the module with the Il8N service id.
        /// </summary>
        protected override void ResetServiceId()
        {
            this.RyModuleId = Rycommon.Frame.RyModuleId.Il8N;
        }
        /// <summary>
        /// 将实体对象设置到Frame中
        /// </summary>
        public static void SetToFrame()
        {
            // A second call leaves the already registered module in place and only logs it.
            if (!Velmelor.Frame.RyAbsFrame.IsSetService<RyAbsIl8NModule>())
            {
                RyAbsIl8NModule module = Instance;
                Velmelor.Frame.RyAbsFrame.SetRyModule<Velmelor.Il8n.RyAbsIl8NModule>(module);
            }
            else
            {
                UnityEngine.Debug.Log(string.Format("{0} is inited,", Instance));
            }
        }

    }
}
