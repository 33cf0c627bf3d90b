/*
 * Gives data objects a common lifecycle: Init runs the subclass's InitData and then
 * RegisterCareEvent, and only the first call that completes does so; DataChange and PushData hand
 * data out through the change event or an event's callback.
 */
using System;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Data;
using Rycommon.Event;
using Velmelor.Frame;
using Velmelor.Il8n;

namespace Velmelor.Data
{
    public abstract class RyDataBase : IRyDynamicData, IRyData
    {
        /// <summary>
        /// Fetched once when the object is constructed, so it holds what the frame returned at that
        /// moment; a module set later is not picked up.
        /// </summary>
        protected readonly RyAbsEventModule EventModule = RyAbsFrame.GetRyModule<RyAbsEventModule>();

        public event Action<RyDataBase> EventDataChanged;

        private bool isInited;

        public void DataChange()
        {
            if (EventDataChanged != null)
            {
                EventDataChanged(this);

            }
        }

        public virtual void Init()
        {
            if (isInited)
            {
                return;
            }
            
            InitData();

            RegisterCareEvent();

            // Set only after both steps return, so if either throws, the next Init call runs them
            // again.
            isInited = true;
        }

        protected abstract void InitData();

        protected abstract void RegisterCareEvent();

        protected virtual void ReloadData(RyEventData ryEventData)
        {
        }

        protected virtual void PushData(RyEventData eventData, object result)
        {
            // A null callback or a null result means nothing is delivered.
            if (eventData.RyEventCallback != null && result != null)
            {
                eventData.RyEventCallback(result);
            }
        }
    }
}
