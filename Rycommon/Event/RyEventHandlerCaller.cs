/*
 * Keeps callbacks in registration order, each with a remaining run count, and invokes them all
 * when the event is raised. Handlers with a positive count drop out after their last run, while
 * negative counts keep them indefinitely. The parameterless caller wraps each Action and raises
 * the generic one with null.
 */
using System;
using System.Collections.Generic;

namespace Rycommon.Event
{
    /// <summary>
    /// 生命周期事件的处理器列表：executeCount 为执行次数，小于 0 表示一直执行
    /// </summary>
    public class RyEventHandlerCaller<T>
    {
        private sealed class Handler
        {
            public Action<T> Action;
            public int RemainCount;
        }

        private readonly List<Handler> handlerList = new List<Handler>();

        public void AddHandler(Action<T> action, int executeCount = -1)
        {
            if (action == null || executeCount == 0)
            {
                return;
            }
            handlerList.Add(new Handler { Action = action, RemainCount = executeCount });
        }

        public void CallEventHanlder(T arg)
        {
            // Iterates a copy so handlers can add or remove handlers mid-call; handlers added now
            // first run on the next call.
            foreach (Handler handler in handlerList.ToArray())
            {
                // With a count of 2 the handler runs twice: 2→1 keeps it, then 1→0 removes it just
                // before its second and last run.
                if (handler.RemainCount > 0 && --handler.RemainCount == 0)
                {
                    handlerList.Remove(handler);
                }
                handler.Action(arg);
            }
        }
    }

    /// <summary>
    /// 无参数的生命周期事件处理器列表
    /// </summary>
    public class RyEventHandlerCaller
    {
        private readonly RyEventHandlerCaller<object> caller = new RyEventHandlerCaller<object>();

        public void AddHandler(Action action, int executeCount = -1)
        {
            if (action != null)
            {
                caller.AddHandler(arg => action(), executeCount);
            }
        }

        public void CallEventHanlder()
        {
            caller.CallEventHanlder(null);
        }
    }
}
