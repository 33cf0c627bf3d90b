using System;
using Rycommon.Frame;
using Rycommon;
using Velmelor.Frame;
using Velmelor.Directory;
using Velmelor.Asset;
using Pathfinding.Ionic.Zip;
using Velmelor.Storage;
using Velmelor;
using Velmelor.Net;
using Velmelor.ConsoleCommand;
using Newtonsoft.Json;
using Rycommon.Patch;
using Rycommon.Utility;
using UnityEngine;
using UnityEngine.AddressableAssets;
using UnityEngine.ResourceManagement.AsyncOperations;
using UnityEngine.ResourceManagement.ResourceProviders;
using UnityEngine.ResourceManagement.Util;
using UnityEngine.SceneManagement;
using UnityEngine.Networking;
namespace Implement
{
    public sealed class McAbsAssetModule : RyAbsAssetModule
    {
        [ThreadStatic]
        private static McAbsAssetModule m_Instance;
        private McAbsAssetModule()
        {
        }
        private static McAbsAssetModule Instance
        {
            get { return m_Instance ?? (m_Instance = new McAbsAssetModule()); }
        }
        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsAssetModule>())
            {
                RyAbsAssetModule module = Instance;
                module.Init();
                RyAbsFrame.SetRyModule<RyAbsAssetModule>(module);
            }
            else
            {
                Debug.Log(string.Format("{0} is inited,", Instance));
            }
        }
        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.Asset;
        }
    }
}
