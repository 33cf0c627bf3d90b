/*
 * Keeps a view manager that places mounted views into four layers (normal, fixed, popup, top),
 * each with its own root and depth band. A mounted view is routed by its type: fixed views go on
 * their own stack, and all other types share one non-fixed stack. Before its panels are given
 * depths, a normal view may hide, show or create the fixed view, and any view may hide or displace
 * the views beneath it. Closing works in reverse: the depth pointer goes back, the view leaves its
 * stack and the id map, and an Asset_Destroy event releases its asset. Depth pointers, the two
 * stacks, the id map and the displaced-view slot are shared by all these paths, so mount and close
 * must stay paired.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.Debug;
using Velmelor.Frame;
using Ryruntime.Utility;
using Velmelor.Extend;
using Velmelor.Asset;
using Velmelor.Il8n;
using Rycommon.Event;
using UnityEngine;

namespace Velmelor.View.Ngui
{
	public  abstract class RyAbsViewModule :RyViewModuleBase
	{

	    /// <summary>
        /// 不固定视图，不包含固定层级，不包含新手引导
        /// </summary>
        protected readonly Stack<IRyNguiViewBase> _noFixedViewStack = new Stack<IRyNguiViewBase>();
        /// <summary>
        /// 固定视图
        /// </summary>
        protected readonly Stack<IRyNguiViewBase> fixedViewStack = new Stack<IRyNguiViewBase>();
        /// <summary>
        /// 并未关闭而是被暂时挤掉的window,在弹出更高层级window后再关闭
        /// </summary>
        private IRyNguiViewBase normalTempViewBase;

        //所有视图资源对象集合
        private readonly Dictionary<RyViewId, IRyNguiViewBase> _viewDictionary = new Dictionary<RyViewId, IRyNguiViewBase>();






        /// <summary>
        /// 本地化模块
        /// </summary>
        protected readonly RyAbsIl8NModule IliNModule = RyAbsFrame.GetRyModule<RyAbsIl8NModule>();

        /// <summary>
        /// view创建的时的监听字典
        /// </summary>
        protected readonly Dictionary<UInt16, Action<object>> ViewCreateDictionary = new Dictionary<UInt16, Action<object>>();





        #region 字段
        //常规界面层级起点
        private int normalBaseDepth = 50;
        //常规视图起始"指针"
        private int normalCurrentDepth;
        //固定视图层级起点
        private int fixedBaseDepth = 100;
        //固定视图起始"指针"
        private int fixedCurrentDepth;
        //Popup视图层级起点
        private int popUpBaseDepth = 150;
        //Popup视图起始"指针"
        private int popUpCurrentDepth;
        //Top视图层级起点
        private int topBaseDepth = 200;
        //Top视图起始"指针"
        private int topCurrentDepth;

        #endregion

        #region 构造方法
        /// <summary>
        /// Runs InitViewRoot before resetting the depth pointers, so each layer's first view starts
        /// at its base depth of 50, 100, 150 or 200.
        /// </summary>
        protected RyAbsViewModule()
        {
            InitViewRoot();
            InitCurrentDepth();
        }
        #endregion
        #region 属性
        public RyViewId LastView { get; private set; }
        /// <summary>
        /// Updated by AddView after each successful mount; MountView copies the old value into
        /// LastView before that happens.
        /// </summary>
        public RyViewId CurrentView { get; private set; }
        #endregion

        #region 抽象方法
        /// <summary>
        /// Called from AddNoFixed only when a Normal view asks for a fixed view and the fixed stack
        /// is empty; the implementation is expected to create and mount one.
        /// </summary>
        protected abstract void CreateFixed();
        protected abstract void ReturnInit(RyEventData ryEventData);
        protected abstract void ViewInit(RyEventData eventData);
        #endregion

        #region 挂载视图
        /// <summary>
        /// Takes the view carried in the event data. LastView is captured first because AddView
        /// overwrites CurrentView.
        /// </summary>
        protected void MountView(RyEventData eventData)
        {
            IRyNguiViewBase viewBase = eventData.GetEventData<IRyNguiViewBase>();
            LastView = CurrentView;
            AddView(viewBase);
        }

        private void AddView(IRyNguiViewBase viewBase)
        {
            // Checks the top of the non-fixed stack before the new view is added, so the main
            // view's click effects are cleared only when something opens over it.
            if (_noFixedViewStack.Count > 0 && _noFixedViewStack.Peek().IsMain)
            {
                RyDebuger.Log("在主视图上打开别的视图，呼叫主视图关闭点击效果");
                Implement.ViewMain.Instance.HideAllClickEffect();
            }
            // Popup and Top views share the non-fixed stack with Normal views, so returning and
            // closing treat them alike; only Fixed views are kept apart. An undefined view type
            // throws before CurrentView changes.
            switch (viewBase.RyViewInfo.ViewType)
            {
                case RyViewType.Normal:
                    AddNoFixed(viewBase);
                    break;
                case RyViewType.Fixed:
                    AddFixed(viewBase);
                    break;
                case RyViewType.Popup:
                    AddNoFixed(viewBase);
                    break;

                case RyViewType.Top:

                    AddNoFixed(viewBase);
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
            CurrentView = viewBase.RyViewId;
        }

        /// <summary>
        /// Order matters here: fixed-view handling, hiding, and displacing the old top all look at
        /// the stack before the new view is pushed, and the displaced view is closed only after the
        /// new one is in place.
        /// </summary>
        private void AddNoFixed(IRyNguiViewBase viewBase)
        {
            //推入normal视图栈
            if (viewBase.RyViewInfo.ViewType == RyViewType.Normal)
            {
                //是否需要隐藏fixView
                if (viewBase.RyViewInfo.HasFixed == ViewHasFixedType.NotHave && fixedViewStack.Count > 0)
                {
                    // A Normal view marked NotHave hides the fixed view currently on top. Views
                    // marked with any other HasFixed value, such as Ignore, leave it as it is.
                    fixedViewStack.Peek().Hide();
                }
                if (viewBase.RyViewInfo.HasFixed == ViewHasFixedType.Have && fixedViewStack.Count > 0)
                {
                    fixedViewStack.Peek().Active();
                }
                // With no fixed view mounted yet, the subclass builds one; it is not shown here,
                // so it arrives through the usual mount path.
                if (viewBase.RyViewInfo.HasFixed == ViewHasFixedType.Have && fixedViewStack.Count == 0)
                {
                    CreateFixed();
                }
            }
            // Hides every view already on the non-fixed stack, including the main view. Views are
            // hidden, not closed, so they stay on the stack and keep their depths.
            if (viewBase.RyViewInfo.IsHideOther)
            {
                foreach (var view in _noFixedViewStack)
                {
                    view.Hide();
                }
            }

            // The displaced top view is popped and its depth slots are released before the new
            // view takes its depths, so the new view reuses them. For example, if the top view
            // held depths 50–52, normalCurrentDepth drops from 53 to 50 and the newcomer starts at
            // 50. The main view is never displaced this way.
            if (_noFixedViewStack.Count > 0 && viewBase.RyViewInfo.IsCloseTop
                && !_noFixedViewStack.Peek().RyViewInfo.IsMainView)
            {
                normalTempViewBase = _noFixedViewStack.Pop();
                ReduceDepth(normalTempViewBase);
            }
            InsertViewAndSetDepth(viewBase);
            _noFixedViewStack.Push(viewBase);
            // Guards against a second registration for a reused id; the first instance registered
            // keeps the dictionary entry.
            if (!_viewDictionary.ContainsKey(viewBase.RyViewInfo.ViewId))
            {
                _viewDictionary.Add(viewBase.RyViewInfo.ViewId, viewBase);
            }

            // Runs after the push, so the displaced window disappears only once the higher window
            // is mounted.
            ClosePreView();
        }
        //创建UIFixd视图时是在任何可视视图之下，所以只需设定层级即可

        private void AddFixed(IRyNguiViewBase viewBase)
        {
            InsertViewAndSetDepth(viewBase);
            fixedViewStack.Push(viewBase);
            // Dictionary.Add throws ArgumentException if this view id is already registered, so a
            // fixed view id can be mounted only once until it is closed.
            _viewDictionary.Add(viewBase.RyViewInfo.ViewId, viewBase);
        }

        /// <summary>
        /// 插入视图并且设定层级
        /// </summary>
        /// <param name="viewBase"></param>
        private void InsertViewAndSetDepth(IRyNguiViewBase viewBase)
        {
            // Parents the view under its layer root and numbers its panels consecutively from the
            // layer pointer, in AllPanelList order. For example, a Popup with 2 panels at pointer
            // 150 gets depths 150 and 151, and the pointer moves to 152.
            switch (viewBase.RyViewInfo.ViewType)
            {
                case RyViewType.Normal:
                    RyUnityUitlity.AddChild(normalViewRoot, viewBase.ViewRoot);
                    foreach (var panel in viewBase.AllPanelList)
                    {
                        panel.depth = normalCurrentDepth++;
                    }
                    break;
                case RyViewType.Fixed:

                    RyUnityUitlity.AddChild(fixedViewRoot, viewBase.ViewRoot);
                    foreach (var panel in viewBase.AllPanelList)
                    {
                        panel.depth = fixedCurrentDepth++;
                    }
                    break;
                case RyViewType.Popup:
                    RyUnityUitlity.AddChild(popupViewRoot, viewBase.ViewRoot);
                    foreach (var panel in viewBase.AllPanelList)
                    {
                        panel.depth = popUpCurrentDepth++;
                    }
                    break;

                case RyViewType.Top:
                    RyUnityUitlity.AddChild(topViewRoot, viewBase.ViewRoot);
                    foreach (var panel in viewBase.AllPanelList)
                    {
                        panel.depth = topCurrentDepth++;
                    }
                    break;

                default:
                    throw new ArgumentOutOfRangeException();
            }
        }
        #endregion

        #region 关闭视图

        /// <summary>
        /// 关闭被置顶挤掉的normal窗口
        /// </summary>
        private void ClosePreView()
        {
            // Only the view displaced by AddNoFixed is handled here. It has already been popped
            // from the stack and had its depth released, so this step just closes it, unregisters
            // it and asks for its asset to be destroyed.
            if (normalTempViewBase == null)
            {
                return;
            }
            // The asset name is read before Close, because Close destroys the view's root.
            string closeViewTemp = normalTempViewBase.AssetName;
            normalTempViewBase.Close();
            _viewDictionary.Remove(normalTempViewBase.RyViewInfo.ViewId);
            normalTempViewBase = null;
            RyAssetRequest ryAssetRequest =
                        new RyAssetRequest(RyAssetType.View, closeViewTemp, closeViewTemp, null, false, true, false);
            this.ExIssueEvent(RyEventCode.Asset_Destroy, ryAssetRequest);
        }
        #endregion
        #region 层级操作

        /// <summary>
        /// 初始化层级控制器
        /// </summary>
        private void InitCurrentDepth()
        {
            // Each layer has 50 depth slots before it reaches the next layer's base; for example,
            // a 51st normal panel would get depth 100, the fixed base.
            normalCurrentDepth = normalBaseDepth;
            fixedCurrentDepth = fixedBaseDepth;
            popUpCurrentDepth = popUpBaseDepth;
            topCurrentDepth = topBaseDepth;
        }

        /// <summary>
        /// 递减层级控制器
        /// </summary>
        /// <param name="viewBase"></param>
        private void ReduceDepth(IRyNguiViewBase viewBase)
        {
            // Subtracts the view's panel count from its layer pointer, whatever the view's
            // position. The released slots are the top ones only when the closed view is the most
            // recently mounted view in that layer.
            switch (viewBase.RyViewInfo.ViewType)
            {
                case RyViewType.Normal:
                    normalCurrentDepth = normalCurrentDepth - viewBase.AllPanelList.Count;
                    break;
                case RyViewType.Fixed:
                    fixedCurrentDepth = fixedCurrentDepth - viewBase.AllPanelList.Count;
                    break;

                case RyViewType.Popup:
                    popUpCurrentDepth = popUpCurrentDepth - viewBase.AllPanelList.Count;
                    break;

                case RyViewType.Top:
                    topCurrentDepth = topCurrentDepth - viewBase.AllPanelList.Count;
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// 通过类别关闭视图
        /// </summary>
        /// <param name="viewBase"></param>
        private void CloseByType(IRyNguiViewBase viewBase)
        {
            // Fixed views are always taken from the top of the fixed stack, whichever fixed view
            // is passed in. Non-fixed views are removed by identity through PopNoFixed.
            switch (viewBase.RyViewInfo.ViewType)
            {
                case RyViewType.Normal:
                    PopNoFixed(viewBase).Close();
                    break;
                case RyViewType.Fixed:
                    fixedViewStack.Pop().Close();
                    break;
                case RyViewType.Popup:
                    PopNoFixed(viewBase).Close();
                    break;
                case RyViewType.Top:
                    PopNoFixed(viewBase).Close();
                    break;
                default:
                    throw new ArgumentOutOfRangeException();
            }
        }

        /// <summary>
        /// 从栈中移出该视图（其上的视图保持原序）；不在栈中时移出栈顶视图
        /// </summary>
        private IRyNguiViewBase PopNoFixed(IRyNguiViewBase viewBase)
        {
            // If the view is not on the stack, the current top is popped and returned in its
            // place. Otherwise the views above it are set aside and pushed back in their original
            // order. For example, with stack [A, B, C] (C on top), removing B gives [A, C].
            if (!_noFixedViewStack.Contains(viewBase))
            {
                return _noFixedViewStack.Pop();
            }
            var aboveStack = new Stack<IRyNguiViewBase>();
            while (_noFixedViewStack.Peek() != viewBase)
            {
                aboveStack.Push(_noFixedViewStack.Pop());
            }
            _noFixedViewStack.Pop();
            while (aboveStack.Count > 0)
            {
                _noFixedViewStack.Push(aboveStack.Pop());
            }
            return viewBase;
        }

        /// <summary>
        /// After closing, the view now on top of the non-fixed stack is reactivated. Peek throws
        /// InvalidOperationException if that stack is left empty.
        /// </summary>
        protected void ReturnPrev(RyEventData ryEventData)
        {
            IRyNguiViewBase viewBase = ryEventData.GetEventData<IRyNguiViewBase>();
            Close(viewBase);
            _noFixedViewStack.Peek().Active();
        }

        #endregion
        #region 公共方法

        /// <summary>
        /// 获取当前活跃视图根节点
        /// </summary>
        /// <returns></returns>
        public IRyNguiViewBase GetCurrentViewBase()
        {
            // Looks up the view recorded as CurrentView. Once it is closed and unregistered, the
            // top of the non-fixed stack is used instead, or null if that stack is empty.
            IRyNguiViewBase currentViewBase;
            if (_viewDictionary.TryGetValue(CurrentView, out currentViewBase))
            {
                return currentViewBase;
            }
            return _noFixedViewStack.Count > 0 ? _noFixedViewStack.Peek() : null;
        }

        /// <summary>
        /// 获取TopView的深度
        /// </summary>
        /// <returns></returns>
        public int GetTopDepth()
        {
            // Returns the next free depth in the Top layer, which is one past the highest depth
            // assigned there. A caller can place something above every mounted Top panel with it.
            return topCurrentDepth;
        }

        public  void MountTop(GameObject go)
        {
            RyUnityUitlity.AddChild(topViewRoot, go);
        }

        #endregion


        /// <summary>
        /// Releases the depth slots first, then pops and closes the view, unregisters its id, and
        /// issues Asset_Destroy for its asset name.
        /// </summary>
        protected void Close(IRyNguiViewBase viewBase)
        {
            ReduceDepth(viewBase);
            CloseByType(viewBase);
            _viewDictionary.Remove(viewBase.RyViewInfo.ViewId);
            RyAssetRequest ryAssetRequest =
                        new RyAssetRequest(RyAssetType.View, viewBase.AssetName, viewBase.AssetName, null, false, true, false);
            this.ExIssueEvent(RyEventCode.Asset_Destroy, ryAssetRequest);
        }

        /// <summary>
        /// 创建View
        /// </summary>
        /// <param name="viewId"></param>
        /// <param name="viewCreateCallback">创建后的回调</param>
        /// <param name="data">视图数据</param>
        /// <param name="cacheAction"></param>
        protected void CreateView(RyViewId viewId, object data, Action<object> viewCreateCallback, Action cacheAction = null)
        {
            // A registered id runs the optional cacheAction. An unregistered id runs
            // viewCreateCallback with the data. Exactly one of the two can fire.
            if (_viewDictionary.ContainsKey(viewId) && cacheAction != null)
            {
                cacheAction();
            }
            if (!_viewDictionary.ContainsKey(viewId))
            {
                viewCreateCallback(data);
            }

        }

        /// <summary>
        /// 关闭全部视图后创建指定视图
        /// </summary>
        /// <param name="eventData"></param>
        protected void OnCloseAllSkip(RyEventData eventData)
        {
            CloseAllViewInfo closeAllViewInfo = eventData.GetEventData<CloseAllViewInfo>();
            CloseAllSkip(closeAllViewInfo);
        }



        // ReSharper disable Unity.PerformanceAnalysis
        protected void CloseAllSkip(CloseAllViewInfo closeAllViewInfo)
        {
            // The stacks are copied first because Close pops from them while the loop runs.
            // Stack.ToList lists items from top to bottom, so non-fixed views close newest first,
            // and each fixed view handed to Close is the one CloseByType pops.
            List<IRyNguiViewBase> viewList = new List<IRyNguiViewBase>();
            viewList.AddRange(_noFixedViewStack.ToList());
            viewList.AddRange(fixedViewStack.ToList());
            foreach (var ryNguiViewBase in viewList)
            {
                Close(ryNguiViewBase);
            }
            // Every closed view has been unregistered by now, so the creation callback runs unless
            // the target id is still registered.
            CreateView(closeAllViewInfo.ViewId, closeAllViewInfo.ViewData, closeAllViewInfo.ViewCreateDelegate);
        }

    }
}
