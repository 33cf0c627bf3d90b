/*
 * Declares the mask view as a lazily created singleton registered as mc_view_mask on the Top layer
 * with the mask id from ImplViewId. Its overrides are all empty, so its behaviour is entirely that
 * of the base class.
 */
using UnityEngine;

using Rycommon;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Implement;

#region 遮罩页面

/// <summary>
/// 遮罩页面
/// </summary>
namespace View.ViewScript
{
    /// <summary>
    /// 遮罩页面脚本
    /// </summary>
    public class mc_view_mask : Velmelor.View.Ngui.RyViewBase
    {
        /// <summary>
        /// Marked ThreadStatic, so each thread holds its own instance.
        /// </summary>
        [System.ThreadStaticAttribute]
        static mc_view_mask _instance;
        mc_view_mask()
            : base("mc_view_mask", false, Velmelor.View.RyViewType.Top, Implement.View.ImplViewId.ViewMask, ViewHasFixedType.NotHave, false, false, false)
        {

        }

        public static mc_view_mask Instance
        {
            get
            {
                // Built on the first read of Instance and returned unchanged afterwards.
                return _instance ?? (_instance = new mc_view_mask());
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
