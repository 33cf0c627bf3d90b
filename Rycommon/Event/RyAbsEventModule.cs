/*
 * Event hub built as a framework module: listeners are stored per event code value, each added
 * once, and called in the order they were added when the event is raised. Raising an event works
 * on a snapshot of the listener list, so handlers can add or remove listeners while an event is
 * being handled.
 */
using System.Collections.Generic;
using Rycommon.Debug;
using Rycommon.Frame;

namespace Rycommon.Event
{
    /// <summary>
    /// 事件模块：按事件码登记监听者，发布时依登记顺序通知
    /// </summary>
    public abstract class RyAbsEventModule : RyAbsModule
    {
        /// <summary>
        /// The key is the event code's ushort Value, so codes from RyEventCode and its project
        /// subclasses share one key space.
        /// </summary>
        private readonly Dictionary<ushort, List<RyEventDelegate>> eventDictionary = new Dictionary<ushort, List<RyEventDelegate>>();

        protected override void ResetServiceId()
        {
            // Marks this module with the Event module id.
            RyModuleId = RyModuleId.Event;
        }

        /// <summary>
        /// 监听事件
        /// </summary>
        public void AddEvent(RyEventCode ryEventCode, RyEventDelegate ryEventDelegate, string watcher = null)
        {
            List<RyEventDelegate> delegateList;
            if (!eventDictionary.TryGetValue(ryEventCode.Value, out delegateList))
            {
                delegateList = new List<RyEventDelegate>();
                eventDictionary.Add(ryEventCode.Value, delegateList);
            }
            // Delegates are equal when they have the same target and method, so subscribing the
            // same handler twice only logs a warning.
            if (delegateList.Contains(ryEventDelegate))
            {
                RyDebuger.LogWarning(string.Format("{0}重复监听事件{1}", watcher, ryEventCode));
                return;
            }
            delegateList.Add(ryEventDelegate);
        }

        /// <summary>
        /// 发布事件：通知发布时已登记、且尚未移除的监听者
        /// </summary>
        public void HandleEvent(RyEventCode ryEventCode, RyEventCallback ryEventCallback = null, object sender = null, object data = null)
        {
            List<RyEventDelegate> delegateList;
            if (!eventDictionary.TryGetValue(ryEventCode.Value, out delegateList))
            {
                // When nobody listens, no RyEventData is built, so the callback is never passed
                // on.
                return;
            }
            RyEventData eventData = new RyEventData(ryEventCode, sender, data, ryEventCallback);
            // Looping over a copy keeps the loop valid when a handler changes the list; handlers
            // added during dispatch are not called for this event.
            foreach (RyEventDelegate ryEventDelegate in delegateList.ToArray())
            {
                // Skips handlers that an earlier handler removed during the same dispatch.
                if (delegateList.Contains(ryEventDelegate))
                {
                    ryEventDelegate(eventData);
                }
            }
        }

        /// <summary>
        /// 移除监听
        /// </summary>
        public void RemoveEvent(RyEventCode ryEventCode, RyEventDelegate ryEventDelegate, string logouter = null)
        {
            List<RyEventDelegate> delegateList;
            if (eventDictionary.TryGetValue(ryEventCode.Value, out delegateList))
            {
                // Removing an unknown handler or code does nothing; an emptied list stays in the
                // dictionary.
                delegateList.Remove(ryEventDelegate);
            }
        }
    }
}
