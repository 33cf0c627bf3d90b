using Implement;
using Velmelor.Extend;
using Velmelor.Enum;
using Velmelor.Frame;
using Velmelor.Timer;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View;
using UnityEngine;
using System;
namespace Velmelor.View.Ngui
{
    /// <summary>
    /// 视图 
    /// 临时加载视图
    /// </summary>
    public sealed class RyViewLoading : RyViewBase
    {
        /// <summary>
        /// 静态实例
        /// </summary>
        [ThreadStatic]
        private static RyViewLoading _instance;


        /// <summary>
        /// 构造方法
        /// </summary>
        private RyViewLoading() : base("tk_view_loading", false, RyViewType.Top, RyViewId.view_loading,
            ViewHasFixedType.Ignore, false, false, false, null)
        {
            
        }

        /// <summary>
        /// 实例
        /// </summary>
        public static RyViewLoading Instance
        {
            // Lazily creates the view on first access. The backing field is [ThreadStatic], so
            // each thread has its own field, and a read from another thread builds a separate
            // instance.
            get
            {
                if (_instance == null)
                {
                    // The package name given to the base, "tk_view_loading", is the same string
                    // passed as the name of RyViewId.view_loading. Keep the two in step if either
                    // changes.
                    _instance = new RyViewLoading();
                }
                return _instance;
            }
        }

        /// <summary>
        /// 初始化 某些视图数据
        /// </summary>
        protected override void InitData()
        {
            
        }

        /// <summary>
        /// 初始化 外界依赖的 元素
        /// </summary>
        protected override void InitExternalUiElement()
        {
            
        }

        /// <summary>
        /// 初始化 固化元素
        /// </summary>
        protected override void InitFixdeElement()
        {
            
        }

        /// <summary>
        /// 初始化 动态元素
        /// </summary>
        protected override void InitDynamicElement()
        {
            
        }

        /// <summary>
        /// 事件监听注册 固有元素
        /// </summary>
        protected override void RegisterFixedEvent()
        {
        }

        /// <summary>
        /// 事件监听注册 动态
        /// </summary>
        protected override void RegisterDynamicEvent()
        {
        }

        /// <summary>
        /// 事件监听注册 外界
        /// </summary>
        protected override void RegisterExternalEvent()
        {
        }

        /// <summary>
        /// 绘制 固化的视图
        /// </summary>
        protected override void DrawFixedView()
        {
        }

        /// <summary>
        /// 绘制 数据驱动的视图
        /// </summary>
        protected override void DrawDynamicView()
        {
            
        }
    }
}
