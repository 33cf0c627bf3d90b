/*
 * Broadcasts to named listeners on each DoEvent call and runs one hook before the first listener
 * is added and another once none remain. RemoveListener only queues a name, and DoEvent applies
 * the queue after calling every listener, so a removed listener still runs in the next DoEvent.
 */
using System;
using System.Collections.Generic;
using Rycommon.Debug;

namespace Velmelor.Frame
{
    public sealed class RyOnceEvent
    {
        private readonly System.Action _beforeAddAction;
        private readonly System.Action _afterRemoveAction;
        
        private Dictionary<string, System.Action> _actionDictionary = new Dictionary<string, System.Action>();
        private List<string> _removeActionNameList = new List<string>();
        private bool isExecuteAdd = false;

        public RyOnceEvent(Action beforeAddAction,Action afterRemoveAction)
        {
			_beforeAddAction = beforeAddAction;
			_afterRemoveAction = afterRemoveAction;
        }
        public void AddListener(string actionName, System.Action action)
        {
			//当第一个方法挂载时，需要优先执行方法
			//(监听信道已经被养护起来，第一监听者进入，通知一下这个信道应该如何处理事物)
			if(_beforeAddAction!=null && !isExecuteAdd)
            {
				_beforeAddAction();
                isExecuteAdd = true;
            }
			// Dictionary.Add throws ArgumentException for a name already present, including one
			// queued for removal that DoEvent has not removed yet.
			_actionDictionary.Add(actionName, action);
        }
        public void RemoveListener(string actionName)
        {
            _removeActionNameList.Add(actionName);
        }
        /// <summary>
        /// 瞬间高频率广播消息
        /// </summary>
        public void DoEvent()
        {
			//计数器逻辑 - 执行事件
			if(_actionDictionary.Count > 0)
			{
				// Iterating a copy lets listeners call AddListener without breaking the loop;
				// listeners added now first run on the next DoEvent.
				foreach(var removeAction in new List<System.Action>(_actionDictionary.Values)){
				    removeAction();
				}
			}
			//计数器逻辑 - 清理失能无效者
			foreach (var removeActionName in _removeActionNameList)
			{
				if(_actionDictionary.ContainsKey(removeActionName))
				{
					_actionDictionary.Remove(removeActionName);
				}
				else
				{
					RyDebuger.LogWarning(string.Format("要移除的目标方法不存在,目标方法为：{0}", removeActionName));
				}
			}
			_removeActionNameList.Clear();
			
			//计数器逻辑 - 最后一个监听者取消了监听
			if(_actionDictionary.Count==0) isExecuteAdd = false;
			// This runs on every DoEvent that ends with no listeners, not only when the last one
			// leaves; the reset just above lets the before-add hook run again for the next
			// listener.
			if(_actionDictionary.Count==0 && _afterRemoveAction != null) _afterRemoveAction();
			
        }

    }

}
