using UnityEngine;
using UnityEngine.UI;
using DG.Tweening;
using DG.Tweening.Core;
using DG.Tweening.Plugins.Options;
using System;
using cn.sharesdk.unity3d;
using Rycommon.Event;
using System.Runtime.CompilerServices;
using DG.Tweening.Plugins.Core.PathCore;
using DG.Tweening.Plugins;
using Rycommon.Frame;
using Velmelor.Frame;
using Velmelor.Data;
using Rycommon.BaseType.Delegate;
using DG.Tweening.Plugins.Core;
using Velmelor.View;
using Velmelor.Asset;
using static Com.Dorvilio.Model.McProtobufMessage;
using Manager;
using Velmelor.Extend;
using Polyglot;
using Velmelor.Il8n;
using Velmelor.Manager;
using Rycommon.Util;
using Action = System.Action;
using Rycommon.BaseType.KeyValue;
using Rycommon;
using Rycommon.Debug;
using Velmelor.Net;
using System.Net.NetworkInformation;
using Velmelor.Unity.Debugger;
using Trin.Retract;
using BestHTTP.JSON;
using LitJson;
using Pomelo.DotNetClient;
using Share_mc.Protocol;
using BestHTTP.WebSocket;
using ProtoBuf.Meta;
using ProtoBuf;
using Proto.Share_mc.Protocol;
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

        protected override void ResetServiceId()
        {
            base.RyModuleId = RyModuleId.Event;
        }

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
