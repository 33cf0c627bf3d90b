/*
 * Registers a per-thread singleton with the frame that listens for the Net_OPSATStart event and
 * logs a warning when the device reports no internet reachability. Instance is private, so
 * SetToFrame is the only way outside code creates and registers it.
 */
using System;
using Velmelor.Manager;
using Velmelor.Net;
using Rycommon.Event;
using Velmelor.Frame;
using Rycommon.Debug;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Data;
using Velmelor.Extend;
using UnityEngine;

namespace Implement
{
    public sealed class ProtocolDebugManager : RyAbsManager
    {
        [ThreadStatic]
        private static ProtocolDebugManager _instance;
        private ProtocolDebugManager() { }
        private static ProtocolDebugManager Instance {
            get { return _instance ?? (_instance = new ProtocolDebugManager()); }
        }
        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetManager<ProtocolDebugManager>())
            {
                var manager = Instance;
                manager.Init();
                RyAbsFrame.SetRyManager<ProtocolDebugManager>(manager);
            }
            else
            {
                RyDebuger.Log("{0} is inited,".ExFormatV(Instance));
            }
        }
        protected override void RegisterCareEvent()
        {
            RyAbsFrame.StaticWatchEvent(RyEventCode.Net_OPSATStart, ProtocolDebugOutPut);
        }
        /// <summary>
        /// Only NotReachable triggers the warning. Any other reachability value, including carrier
        /// data, leaves the handler with nothing to do, and the event data is never read.
        /// </summary>
        void ProtocolDebugOutPut(RyEventData  ryEventData)
        {
            if (Application.internetReachability == NetworkReachability.NotReachable)
            {
                RyDebuger.LogWarning("网络已断开！");
                return;
            }
        }
    }
}
