/*
 * Abstract base for a grid cell component. Init fetches the cell's GridItemBase and initializes
 * every RyUEButton below it with the view name. It then calls the subclass hooks GetElement,
 * InitData and Draw in that order, so elements are looked up before data is prepared and drawn.
 */
using DG.Tweening;
using Velmelor.UIExtendFrame.Ngui;
using UnityEngine;

namespace Velmelor.View
{
    /// <summary>
    /// Cell单元
    /// </summary>
    public abstract class RyCell:Velmelor.Frame.RyMono
    {
        /// <summary>
        /// 项对象
        /// </summary>
        protected GridItemBase ItemBase;

        #region 抽象方法
        /// <summary>
        /// 获取UI元素
        /// </summary>
        protected abstract void GetElement();

        /// <summary>
        /// 初始化数据 每次回收的时候会调用
        /// </summary>
        protected abstract void InitData();

        /// <summary>
        /// 绘制界面
        /// </summary>
        protected abstract void Draw();
        #endregion 抽象方法
        #region 公有方法
        /// <summary>
        /// 初始化方法
        /// </summary>
        /// <param name="viewName">视图包名 用于设置按钮组件</param>
        public void Init(string viewName)
        {
            ItemBase = GetComponent<GridItemBase>();

            // GetComponentsInChildren also returns a RyUEButton on the cell's own object and, by
            // default, skips inactive children, so those buttons are not given the view name.
            var arr = transform.GetComponentsInChildren<RyUEButton>();
            foreach (var ryuEButton in arr)
            {
                ryuEButton.Init(viewName);
            }
            // Subclasses must find their elements here before InitData and Draw run, because both
            // come after it in this fixed order.
            GetElement();
            InitData();
            Draw();
        }
        #endregion 公有方法

        /// <summary>
        /// 找到子节点并获取组件
        /// </summary>
        protected T FindChildAndGetComponent<T>(string path) where T : Component
        {
            // Returns null both when no child matches path and when the child has no T component.
            Transform transform1 = transform.FindChild(path);

            if (transform1 == null)
            {
                return null ;
            }
            T t = transform1.GetComponent<T>();

            return t;
        }

        public virtual void DestroyClean()
        {}
    }
}
