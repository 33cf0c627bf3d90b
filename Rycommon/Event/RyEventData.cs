/*
 * Carries one published event (code, sender, payload and an optional callback), fixed once built,
 * and lets handlers read the payload as a chosen type. The extension method accepts either a
 * RyEventData or a bare payload.
 */
namespace Rycommon.Event
{
    /// <summary>
    /// 一次事件发布携带的数据
    /// </summary>
    public sealed class RyEventData
    {
        public RyEventData(RyEventCode eventCode, object sender, object data, RyEventCallback ryEventCallback)
        {
            EventCode = eventCode;
            Sender = sender;
            Data = data;
            RyEventCallback = ryEventCallback;
        }

        public RyEventCode EventCode { get; private set; }

        /// <summary>
        /// 发布者
        /// </summary>
        public object Sender { get; private set; }

        /// <summary>
        /// 发布的数据
        /// </summary>
        public object Data { get; private set; }

        /// <summary>
        /// 发布者给出的回调，可为空
        /// </summary>
        public RyEventCallback RyEventCallback { get; private set; }

        /// <summary>
        /// 以指定类型取出发布的数据
        /// </summary>
        public T GetEventData<T>()
        {
            // A null payload yields default(T), e.g. 0 for int; a payload of another type makes
            // the cast throw InvalidCastException.
            return Data == null ? default(T) : (T)Data;
        }
    }

    public static class RyEventExtend
    {
        /// <summary>
        /// 取出数据：obj 是事件数据时取其中发布的数据，否则 obj 本身就是数据
        /// </summary>
        public static T GetEventData<T>(this object obj)
        {
            // Tested first, so when T is RyEventData or object the wrapper itself is returned, not
            // its payload.
            if (obj is T)
            {
                return (T)obj;
            }
            RyEventData eventData = obj as RyEventData;
            return eventData == null ? default(T) : eventData.GetEventData<T>();
        }
    }
}
