/*
 * An immutable pair of a view id and an action, both set once in the constructor; the private
 * setters keep them fixed after creation.
 */
using System;
using Velmelor.Frame;
using UnityEngine;

namespace Velmelor.View
{
    /// <summary>
    /// <para>view创建的信息包装对象</para>
    /// </summary>
    public sealed class RyViewCreateInfo
    {
        //初始化
        public RyViewCreateInfo(RyViewId viewId,Action cacheAction)
        {
            ViewId = viewId;
            CacheAction = cacheAction;
        }

        /// <summary>
        /// 视图ID
        /// </summary>
        public RyViewId ViewId { get; private set; }
        public Action CacheAction { get; private set; }
    }
}
