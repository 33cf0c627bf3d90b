namespace Rycommon.Event
{
    /// <summary>
    /// 事件处理委托：监听者收到事件数据
    /// </summary>
    public delegate void RyEventDelegate(RyEventData eventData);

    /// <summary>
    /// 事件回调委托：监听者把处理结果交回发布者
    /// </summary>
    public delegate void RyEventCallback(object data);
}
