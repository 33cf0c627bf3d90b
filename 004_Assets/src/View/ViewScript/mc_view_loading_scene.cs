/*
 * Declares the loading view as a lazily created singleton registered as mc_view_loading on the Top
 * layer with the loading view id. Every setup and draw override is empty, so the view adds no
 * data, elements or events beyond what its base class does.
 */
using UnityEngine;

using Rycommon;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Implement;

#region 加载页面

/// <summary>
/// 加载页面
/// </summary>
namespace View.ViewScript
{
    /// <summary>
    /// 加载场景页面脚本
    /// </summary>
    public class mc_view_loading : Velmelor.View.Ngui.RyViewBase
    {
        /// <summary>
        /// ThreadStatic gives each thread its own field, so each thread that reads Instance builds
        /// a separate view.
        /// </summary>
        [System.ThreadStaticAttribute]
        static mc_view_loading _instance;
        mc_view_loading()
            : base("mc_view_loading", false, Velmelor.View.RyViewType.Top, Velmelor.View.RyViewId.view_loading, ViewHasFixedType.NotHave, false, false, false)
        {

        }

        public static mc_view_loading Instance
        {
            get
            {
                // Created on first access and reused afterwards; the private constructor keeps
                // other code from making more.
                return _instance ?? (_instance = new mc_view_loading());
            }
        }
        protected override void InitData()
        {
        }

        protected override void InitExternalUiElement()
        {
        }

        protected override void InitFixdeElement()
        {
        }

        protected override void InitDynamicElement()
        {
        }

        protected override void RegisterFixedEvent()
        {
        }

        protected override void RegisterDynamicEvent()
        {
        }

        protected override void RegisterExternalEvent()
        {
        }

        protected override void DrawFixedView()
        {
        }

        protected override void DrawDynamicView()
        {
        }
    }
}

#endregion
