/*
 * Abstract base for the view module. It finds the four layer root objects in the scene by name and
 * identifies itself under the View module id.
 */
using Rycommon.Frame;
using Velmelor.Extend;
using Velmelor.Frame;
using Implement;
using UnityEngine;

namespace Velmelor.View 
{
    /// <summary>
    /// 视图模块基类
    /// </summary>
    public abstract class RyViewModuleBase : RyAbsModule
    {
        /// <summary>
        /// 开发root
        /// </summary>
        private GameObject developViewRoot;
        /// <summary>
        /// 发布root
        /// </summary>
        private GameObject publishViewRoot;

        /// <summary>
        /// 普通视图root
        /// </summary>
        protected GameObject normalViewRoot;
        /// <summary>
        /// 固化视图root
        /// </summary>
        protected GameObject fixedViewRoot;
        /// <summary>
        /// 弹出视图root
        /// </summary>
        protected GameObject popupViewRoot;
        /// <summary>
        /// 顶级视图root
        /// </summary>
        protected GameObject topViewRoot;
        protected RyViewModuleBase()
        {
        }

        /// <summary>
        /// 初始化视图根元素
        /// </summary>
        protected void InitViewRoot()
        {
            // GameObject.Find searches only active objects by name and returns null when none
            // matches, so these publish roots must exist and be active in the loaded scene before
            // InitViewRoot runs.
            normalViewRoot = GameObject.Find("view_normal_root_publish");
            fixedViewRoot = GameObject.Find("view_fixed_root_publish");
            popupViewRoot = GameObject.Find("view_popup_root_publish");
            topViewRoot = GameObject.Find("view_top_root_publish");
        }

        /// <summary>
        /// 重设ID 由子类重写
        /// </summary>
        protected override void ResetServiceId()
        {
            // Overrides the base id so that this module is identified as RyModuleId.View.
            RyModuleId = RyModuleId.View;

        }
    }
}
