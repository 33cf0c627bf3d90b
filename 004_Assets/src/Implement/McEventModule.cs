/*
 * Supplies the frame's event service. McEventModule is a per-thread singleton subclass of
 * RyAbsEventModule that registers itself with RyAbsFrame through SetToFrame, which McFrame calls
 * while it initialises services.
 */
using UnityEngine;
using DG.Tweening;
using System;
using cn.sharesdk.unity3d;
using Rycommon.Event;
using System.Runtime.CompilerServices;
using Rycommon.Frame;
using Velmelor.Frame;
using Velmelor.Data;
using Velmelor.View;
using Velmelor.Asset;
using static Com.Dorvilio.Model.McProtobufMessage;
using Manager;
using Velmelor.Extend;
using Velmelor.Il8n;
using Velmelor.Manager;
using Action = System.Action;
using Rycommon;
using Rycommon.Debug;
using Velmelor.Net;
using System.Net.NetworkInformation;
using Share_mc.Protocol;
using ProtoBuf.Meta;
using ProtoBuf;
using Implement.Manager;

namespace Implement
{
    public sealed class McEventModule : RyAbsEventModule
    {
        [ThreadStatic]
        private static McEventModule mInstance;

        private McEventModule()
        {

        }

        /// <summary>
        /// Private, so outside code reaches the module only through the frame after SetToFrame.
        /// </summary>
        private static McEventModule Instance
        {
            get
            {
                if (mInstance == null)
                {
                    mInstance = new McEventModule();
                }
                return mInstance;
            }
        }

        /// <summary>
        /// Tags the module with the Event service id.
        /// </summary>
        protected override void ResetServiceId()
        {
            base.RyModuleId = RyModuleId.Event;
        }

        /// <summary>
        /// Registers the module only if no event module is set yet; a later call just logs that the
        /// service is already initialised.
        /// </summary>
        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsEventModule>())
            {
                RyAbsEventModule eventMoudule = Instance;
                RyAbsFrame.SetRyModule<RyAbsEventModule>(eventMoudule);
            }
            else
            {
                Debug.Log(string.Format("{0} is Inited!", Instance.ServiceName));
            }
        }
    }
}
