using DG.Tweening;
using Velmelor.Extend;
using Velmelor.Enum;
using Velmelor.Frame;
using UnityEngine;

namespace Velmelor.View 
{
    /// <summary>
    /// 视图信息
    /// </summary>
    public sealed class RyViewInfo
    {
        
        /// <summary>
        /// Every setter is private, so an instance cannot change after construction. The
        /// parameterless constructor leaves every flag false and every reference null.
        /// </summary>
        public bool IsMainView { get; private set; }


        /// <summary>
        /// 视图所在层
        /// </summary>
        public RyViewType ViewType { get; private set; }
        /// <summary>
        /// 是否隐藏同层级其他视图
        /// </summary>
        public bool IsHideOther { get; private set; }
        /// <summary>
        /// 是否在激活本视图后 关闭上一个视图
        /// </summary>
        public bool IsCloseTop { get; private set; }
        /// <summary>
        /// 是否开启单击根物体关闭
        /// </summary>
        public bool IsClickWidgetRootClose { get; private set; }

        /// <summary>
        /// 视图ID
        /// </summary>
        public RyViewId ViewId { get; private set; }
        /// <summary>
        /// 是否含有固化视图
        /// </summary>
        public ViewHasFixedType HasFixed { get; private set; }
        /// <summary>
        /// 固化视图名称
        /// </summary>
        public string FixedViewName { get; private set; }

        /// <summary>
        /// 默认构造
        /// </summary>
        public RyViewInfo()
        {
        }

        /// <summary>
        /// 视图属性
        /// </summary>
        /// <param name="isMainView">是否主视图</param>
        /// <param name="viewType">视图类型</param>
        /// <param name="viewId">视图ID</param>
        /// <param name="hasFixed">是否含有固有部分</param>
        /// <param name="isHideOther">是否隐藏其他普通类型视图</param>
        /// <param name="isClickWidgetRootClose">是否开启单击根物体关闭 true开启</param>
        /// <param name="isCloseTop">是否开启上一层关闭</param>
        /// <param name="fixedViewName">固化视图包名称</param>
        public RyViewInfo(bool isMainView,RyViewType viewType,RyViewId viewId, ViewHasFixedType hasFixed, bool isHideOther = true,bool isClickWidgetRootClose = true,bool isCloseTop = false,string fixedViewName = null)
        {
            // The optional parameters default to: hide other views true, close on root click true,
            // close the top view false, and no fixed view name.
            this.IsMainView = isMainView;
            this.ViewType = viewType;
            this.IsHideOther = isHideOther;
            this.ViewId = viewId;
            this.IsClickWidgetRootClose = isClickWidgetRootClose;
            this.IsCloseTop = isCloseTop;

            // FixedViewName can stay null even when hasFixed is set, because the two are passed in
            // separately.
            this.HasFixed = hasFixed;
            this.FixedViewName = fixedViewName;
        }


    }
}
