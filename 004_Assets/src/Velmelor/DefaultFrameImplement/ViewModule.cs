/*
 * Supplies the view module: SetToFrame initialises the per-thread instance and registers it as
 * RyAbsViewModule once, and the three hook overrides below do nothing.
 */
using System;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Frame;
using Velmelor.View.Ngui;
using UnityEngine;

namespace Velmelor.DefaultFrameImplement
{
    public sealed class ViewModule : RyAbsViewModule
    {
        [System.ThreadStatic] private static ViewModule _instance;

        static ViewModule()
        {
        }

        private ViewModule()
        {
        }

        private static ViewModule Instance
        {
            get { return _instance ?? (_instance = new ViewModule()); }
        }

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsViewModule>())
            {
                var task = Instance;
                task.Init();
                RyAbsFrame.SetRyModule<RyAbsViewModule>(task);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is Inited!", Instance.ServiceName));
            }
        }

        /// <summary>
        /// No fixed views are created by this module.
        /// </summary>
        protected override void CreateFixed()
        {
        }

        /// <summary>
        /// This hook and ViewInit both ignore their event data, so these events cause no view work
        /// in this module.
        /// </summary>
        protected override void ReturnInit(RyEventData ryEventData)
        {
        }

        protected override void ViewInit(RyEventData eventData)
        {
        }
    }
}
