// Stand-in for NGUI's EventDelegate: one entry of the onClick/onChange/onFinished lists of the NGUI widgets.
using System.Collections.Generic;

/// <summary>
/// This holds only a plain callback, with no target/method-name form, no parameters and no oneShot
/// flag, so Execute(list) never removes an entry after running it, as NGUI does for one-shot
/// delegates.
/// </summary>
public class EventDelegate
{
    public delegate void Callback();

    private readonly Callback mCallback;

    public EventDelegate(Callback call)
    {
        mCallback = call;
    }

    public bool Execute()
    {
        if (mCallback == null)
        {
            return false;
        }
        mCallback();
        return true;
    }

    /// <summary>
    /// 添加回调（已存在同一回调时不重复添加）
    /// </summary>
    public static EventDelegate Add(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        foreach (var del in list)
        {
            if (del != null && del.mCallback == callback)
            {
                return del;
            }
        }
        var ed = new EventDelegate(callback);
        list.Add(ed);
        return ed;
    }

    public static EventDelegate Set(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return null;
        }
        list.Clear();
        return Add(list, callback);
    }

    public static bool Remove(List<EventDelegate> list, Callback callback)
    {
        if (list == null)
        {
            return false;
        }
        for (int i = 0; i < list.Count; ++i)
        {
            var del = list[i];
            if (del != null && del.mCallback == callback)
            {
                list.RemoveAt(i);
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 依次执行列表里的回调，回调中修改列表也能继续
    /// </summary>
    public static void Execute(List<EventDelegate> list)
    {
        if (list == null)
        {
            return;
        }
        for (int i = 0; i < list.Count;)
        {
            var del = list[i];
            if (del != null)
            {
                del.Execute();
                if (i >= list.Count)
                {
                    break;
                }
                if (list[i] != del)
                {
                    continue;
                }
            }
            ++i;
        }
    }
}
