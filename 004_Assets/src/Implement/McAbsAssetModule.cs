/*
 * Creates one asset module per thread, on first use, and registers it with the RyAbsFrame service
 * registry. If an RyAbsAssetModule is already registered, it only logs.
 */
using System;
using Rycommon.Frame;
using Rycommon;
using Velmelor.Frame;
using Velmelor.Asset;
using Velmelor;
using Velmelor.Net;
using Newtonsoft.Json;
using Rycommon.Utility;
using UnityEngine;
namespace Implement
{
    public sealed class McAbsAssetModule : RyAbsAssetModule
    {
        /// <summary>
        /// ThreadStatic gives each thread its own cached instance, and the null check in Instance
        /// creates it the first time that thread asks.
        /// </summary>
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
                // Init runs before registration, so the frame never holds a module that has not
                // been initialized.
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
