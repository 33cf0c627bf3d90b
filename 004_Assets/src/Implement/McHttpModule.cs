/*
 * Supplies the frame's HTTP service: a per-thread singleton that is initialised and registered
 * once through SetToFrame, and that sends a Login_OffLine protocol when it handles going offline.
 */
using Velmelor.Net;
using Log = Velmelor.Log;
using Rycommon.Event;
using Rycommon.Debug;
using System;
using System.Net.NetworkInformation;
using System.Security.Cryptography;
using ProtoBuf;
using UnityEngine;
using Velmelor.Asset;
using Share_mc.Protocol;
using Rycommon.Frame;

namespace Implement
{
    public sealed class McHttpModule : RyAbsHttpModule
    {
        [ThreadStatic]
        private static McHttpModule m_Instance;

        private McHttpModule()
        {
        }

        public static McHttpModule Instance
        {
            get { return m_Instance ?? (m_Instance = new McHttpModule()); }
        }
        /// <summary>
        ///     将实体对象设置到Frame中
        /// </summary>

        public static void SetToFrame()
        {
            if (!Velmelor.Frame.RyAbsFrame.IsSetService<RyAbsHttpModule>())
            {
                RyAbsHttpModule module = Instance;
                // Init runs before registration, so the module is ready when the frame hands it
                // out; a repeated call skips both steps and only logs.
                module.Init();
                Velmelor.Frame.RyAbsFrame.SetRyModule<RyAbsHttpModule>(module);
            }
            else
            {
                Debug.Log(string.Format("{0} is inited,", Instance));
            }
        }
        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.Http;
        }

        /// <summary>
        /// The event data is ignored; only a Login_OffLine protocol is built and sent.
        /// </summary>
        protected override void OffLine(RyEventData ryEventData)
        {
            RyAbsProtocol.Init(McLogicCode.Login_OffLine).SendProtocol();
        }
    }
}
