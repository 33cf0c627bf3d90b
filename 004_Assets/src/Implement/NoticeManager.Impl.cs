/*
 * Registers a per-thread singleton manager with the frame and gates opening a view on NoticeData.
 * If the not-pop notice is already marked as fetched, the given action runs at once; otherwise the
 * action is handed to NoticeData.GetNotPopTexture.
 */
using System;
using Velmelor.Manager;
using UnityEngine;
using Velmelor.Net;
using Rycommon.Debug;
using Velmelor.Frame;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Rycommon.Event;

namespace Implement
{
    public sealed class NoticeManager : RyAbsManager
    {
        /// <summary>
        /// [ThreadStatic] gives each thread its own lazily created instance.
        /// </summary>
        [ThreadStatic]
        private static NoticeManager _instance;
        private NoticeManager() { }
        public static NoticeManager Instance {
            get { return _instance ?? (_instance = new NoticeManager()); }
        }

        /// <summary>
        /// Init runs only on the first call, before the manager is registered; later calls just
        /// log.
        /// </summary>
        public static void SetToFrame() {
            if (!RyAbsFrame.IsSetManager<NoticeManager>())
            {
                var manager = Instance;
                manager.Init();
                RyAbsFrame.SetRyManager<NoticeManager>(manager);
            }
            else
            {
                RyDebuger.Log("{0} is Inited".ExFormatV(Instance));
            }
        }

		protected override void RegisterCareEvent() {
            
        }

        public void OpenViewActivity(Action openAction)
        {
            var data = RyAbsFrame.GetRyData<NoticeData>();
            if (data.isGetNotPopNotice)
            {
                // A null action is skipped here, but it is passed on unchecked in the other
                // branch.
                if(openAction!=null)
                openAction();
            }
            else
            {
                data.GetNotPopTexture(openAction);
            }
        }
    }
}
