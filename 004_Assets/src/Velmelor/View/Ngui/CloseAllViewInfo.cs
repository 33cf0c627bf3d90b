/*
 * Plain holder of a view id, its data and a creation callback, with no checks.
 */
using System;

namespace Velmelor.View.Ngui
{
    /// <summary>
    /// 关闭所有视图后再打开的视图信息（View_CloseAllSkip）
    /// </summary>
    public class CloseAllViewInfo
    {
        public RyViewId ViewId;
        public object ViewData;
        public Action<object> ViewCreateDelegate;
    }
}
