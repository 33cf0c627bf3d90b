/*
 * Forms the base for each NGUI view, driving its life cycle from asset load to destruction. Init
 * stores the data and requests the prefab; the load callback indexes every child by name, builds
 * the panel list, and runs the subclass hooks for data, elements, events and drawing in a fixed
 * order. It then issues View_Mount and fires the Init life event. Hide, Active and Close switch
 * the root on or off or destroy it, and fire the matching life event to handlers registered
 * through AddLifeEventHandle. Labels and helpers added as recyclables are destroyed together when
 * the view closes.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Asset;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Il8n;
using Velmelor.UIExtendFrame.Ngui;
using Velmelor.View.Ngui;
using UnityEngine;

namespace Velmelor.View.Ngui
{
    public abstract class RyViewBase  : IRyNguiViewBase, IRyViewBase
    {
        #region 继承方法
        protected abstract void InitData();
        /// <summary>
        /// 初始化外挂的UI元素
        /// </summary>
        protected abstract void InitExternalUiElement();
        /// <summary>
        /// 初始化固定元素
        /// </summary>
        protected abstract void InitFixdeElement();
        /// <summary>
        /// 初始化动态元素
        /// </summary>
        protected abstract void InitDynamicElement();

        /// <summary>
        /// 注册固定元素事件
        /// </summary>
        protected abstract void RegisterFixedEvent();
        /// <summary>
        /// 注册动态元素事件
        /// </summary>
        protected abstract void RegisterDynamicEvent();
        /// <summary>
        /// 注册外挂元素事件
        /// </summary>
        protected abstract void RegisterExternalEvent();

        /// <summary>
        /// 绘制固定的视图
        /// </summary>
        protected abstract void DrawFixedView();

        /// <summary>
        /// 绘制动态的视图
        /// </summary>
        protected abstract void DrawDynamicView();

        #endregion

        #region 成员方法


        /// <summary>
        /// 储存prefab里面的所有的UI元素
        /// </summary>
        private readonly Dictionary<string, GameObject> _elementDictionary = new Dictionary<string, GameObject>();

        /// <summary>
        /// Keyed by each recyclable's InstanceName. AddAutoDestroyObject fills it and
        /// RecoverAutoDestroyObject empties it during Close.
        /// </summary>
        private readonly Dictionary<string, IRyRecycle> m_AutoRecycleDictionary =
            new Dictionary<string, IRyRecycle>();

        /// <summary>
        /// 本地化模块
        /// </summary>
        protected readonly RyAbsIl8NModule Il8NModule = RyAbsFrame.GetRyModule<RyAbsIl8NModule>();

        /// <summary>
        /// Set only when the prefab has a direct child named widget_root that carries a RyUEButton.
        /// </summary>
        private RyUEButton _widgetRootButton;

        /// <summary>
        /// 视图数据
        /// </summary>
        protected object Data;
        #endregion

        #region 框架快捷方法
        protected static T GetRyData<T>() where T : Rycommon.Data.IRyData => RyAbsFrame.GetRyData<T>();
        protected static T GetRyModule<T>() where T : Rycommon.Frame.IRyModule => RyAbsFrame.GetRyModule<T>();
        protected static T GetRyManager<T>() where T : Velmelor.Manager.RyAbsManager => RyAbsFrame.GetRyManager<T>();
        protected static void StaticWatchEvent(RyEventCode ryEventCode, RyEventDelegate ryEventDelegate) => RyAbsFrame.StaticWatchEvent(ryEventCode, ryEventDelegate);
        protected static void StaticIssueEvent(RyEventCode ryEventCode, object data = null, RyEventCallback ryEventCallback = null) => RyAbsFrame.StaticIssueEvent(ryEventCode, data, ryEventCallback);
        protected static void ExRemoveEvent(RyEventCode ryEventCode, RyEventDelegate ryEventDelegate) => RyAbsFrame.ExRemoveEvent(ryEventCode, ryEventDelegate);
        /// <summary>
        /// The instance versions pass this view as the event owner to RyUnityExtend, unlike the
        /// static helpers, which go straight to RyAbsFrame.
        /// </summary>
        protected void ExWatchEvent(RyEventCode ryEventCode, RyEventDelegate ryEventDelegate) => RyUnityExtend.ExWatchEvent(this, ryEventCode, ryEventDelegate);
        protected void ExIssueEvent(RyEventCode ryEventCode, object data = null, RyEventCallback ryEventCallback = null) => RyUnityExtend.ExIssueEvent(this, ryEventCode, data, ryEventCallback);
        #endregion

        #region 构造方法
        /// <summary>
        /// All settings are copied into a RyViewInfo here. SetViewType and SetRyViewId change the
        /// fields behind RyViewType and RyViewId later, but not this info object, which is what
        /// RyAbsViewModule reads. The four life-event slots are created here, so handlers can be
        /// added before Init.
        /// </summary>
        protected RyViewBase(string assetName, bool isMainView, RyViewType viewType,
            RyViewId ryViewId, ViewHasFixedType hasFixed = ViewHasFixedType.NotHave, bool isHideOther = false,
            bool isBlankClose = true, bool isCloseTop = false, string luaFileName = null)
        {
            _assetName = assetName;
            _ryViewType = viewType;
            _isCloseTop = isCloseTop;
            _hasFixed = hasFixed;
            _isBlankClose = isBlankClose;
            _isHideOther = isHideOther;
            _isMain = isMainView;
            _ryViewId = ryViewId;

            _ryViewInfo = new RyViewInfo(_isMain, _ryViewType, _ryViewId, _hasFixed,
                _isHideOther, _isBlankClose, _isCloseTop, null);
            InitLifeEventDictionary();
        }
        #endregion

        #region 属性
        public IRyViewBase SetViewType(RyViewType ryViewType)
        {
            _ryViewType = ryViewType;
            return this;
        }
        private bool mHasFixed = false;
        private RyViewId _fixedViewId;
        public RyViewId FixedViewId
        {
            get { return _fixedViewId; }
        }
        public IRyViewBase SetFixedViewId(RyViewId ryViewId)
        {
            mHasFixed = true;
            _fixedViewId = ryViewId;
            return this;
        }
        private readonly string _assetName;
        private RyViewType _ryViewType;
        readonly ViewHasFixedType _hasFixed;
        readonly bool _isMain;
        private RyViewId _ryViewId;
        readonly bool _isBlankClose;
        readonly bool _isCloseTop;
        readonly bool _isHideOther;
        readonly RyViewInfo _ryViewInfo;
        UIPanel ViewPanel { get; set; }
        public GameObject ViewRoot { get; private set; }
        /// <summary>
        /// Filled with the panels of child objects during SaveElement, then the root panel is added
        /// and the list is sorted by depth. RyAbsViewModule assigns depths in this order.
        /// </summary>
        public List<UIPanel> AllPanelList
        {
            get { return _allPanelList; }
            private set { _allPanelList = value; }
        }
        public string AssetName
        {
            get { return _assetName; }
        }

        public RyViewType RyViewType
        {
            get { return _ryViewType; }
        }
        public ViewHasFixedType HasFixed
        {
            get { return _hasFixed; }
        }

        public bool IsMain
        {
            get { return _isMain; }
        }

        public RyViewId RyViewId
        {
            get { return _ryViewId; }
        }

        public bool IsBlankClose
        {
            get { return _isBlankClose; }
        }

        public bool IsCloseTop
        {
            get { return _isCloseTop; }
        }

        public bool IsHideOther
        {
            get { return _isHideOther; }
        }

        public RyViewInfo RyViewInfo
        {
            get { return _ryViewInfo; }
        }

        #endregion


        #region 初始化
        private RyAssetRequest assetRequest;
        /// <summary>
        /// 包括初始化UI,监听事件
        /// </summary>
        void Load()
        {

            // Asset_Load is issued with LoadCallback attached. Everything that needs ViewRoot runs
            // from that callback, not from Init.
            assetRequest = new RyAssetRequest(RyAssetType.View, AssetName, AssetName, LoadCallback, false, true, false);
            RyAbsFrame.StaticIssueEvent(RyEventCode.Asset_Load, assetRequest);
        }

        void LoadCallback(RyAssetRequest ryAssetRequest)
        {
            // Reads the object from the stored request rather than from the callback argument.
            ViewRoot = assetRequest.GetGameObject();
            ViewPanel = ViewRoot.GetComponent<UIPanel>();
            // Must run before the subclass hooks, because GetElement reads only the dictionary
            // built here.
            SaveElement(ViewRoot, _elementDictionary);
            // The root UIPanel is added after the child panels are collected. Sorting by authored
            // depth then keeps the prefab's relative panel order when the module renumbers the
            // panels.
            InitSelfDepth();
            // Data is read before the element, event and draw hooks run, so drawing can depend on
            // it.
            InitData();
            InitUiElement();
            AddEvent();
            DrawView();
            // The view is announced for mounting only after it is fully drawn. After that the Init
            // handlers and InitCompleted run.
            RyAbsFrame.StaticIssueEvent(RyEventCode.View_Mount, this);
            CallLifeEventHandler(RyViewLifeEventType.Init);
            InitCompleted();
        }
        private void RegisterBaseEvent()
        {
            // FindChild checks only direct children of the root, so a widget_root nested deeper is
            // not hooked up.
            Transform widgetRoot = ViewRoot.transform.FindChild("widget_root");
            _widgetRootButton = widgetRoot != null ? widgetRoot.GetComponent<RyUEButton>() : null;
            if (_widgetRootButton != null)
            {
                _widgetRootButton.OnClicked = OnClickWidgetRoot;
            }
        }
        private void RecoverAutoDestroyObject()
        {
            if (m_AutoRecycleDictionary.Count > 0)
            {
                foreach (var destroyObject in m_AutoRecycleDictionary.Values)
                {
                    destroyObject.Destroy();
                }
            }
            m_AutoRecycleDictionary.Clear();
        }
        private List<UIPanel> _allPanelList = new List<UIPanel>();

        /// <summary>
        /// Walks the hierarchy depth-first, each child before its own descendants. For each child,
        /// a UIButton is upgraded, the child's panel is collected, and the object is indexed by
        /// name. The root itself is neither indexed nor added to the panel list here.
        /// </summary>
        private void SaveElement(GameObject root, Dictionary<string, GameObject> elementDictionary)
        {
            Transform rootTransform = root.transform;
            for (int i = 0, length = rootTransform.childCount; i < length; i++)
            {
                GameObject go = rootTransform.GetChild(i).gameObject;
                AddUEComponent(go, ViewRoot);
                AddViewSonPanel(go, AllPanelList);
                RenameElement(go, elementDictionary);
                // RenameElement has just removed any earlier entry with the same name, so Add
                // cannot throw. The object visited last wins; for example, two children named icon
                // leave only the second in the index.
                elementDictionary.Add(go.name, go.gameObject);
                SaveElement(go.gameObject, elementDictionary);
            }
        }



        private void RenameElement(GameObject go, Dictionary<string, GameObject> elementDictionary)
        {
            if (elementDictionary.ContainsKey(go.name))
            {
                elementDictionary.Remove(go.name);
            }
        }

        /// <summary>
        /// Any object with a UIButton gets a new RyUEButton, initialised with the root's name, and
        /// loses its UIPlaySound. An existing RyUEButton is destroyed first, so the object ends
        /// with a freshly initialised one.
        /// </summary>
        private void AddUEComponent(GameObject go, GameObject root)
        {
            //如果含有按钮组件则将按钮组件替换为封装过的按钮组件
            if (go.GetComponent<UIButton>())
            {
                RyUEButton ryUEButton = go.GetComponent<RyUEButton>();
                if (ryUEButton)
                {
                    //去除已有的button组件
                    UnityEngine.Object.Destroy(ryUEButton);
                    RyUEButton button = go.AddComponent<RyUEButton>();
                    button.Init(root.name);
                    DestroyUIPlaySound(go);
                }
                else
                {
                    RyUEButton button = go.AddComponent<RyUEButton>();
                    button.Init(root.name);
                    DestroyUIPlaySound(go);
                }
            }
        }
        /// <summary>
        /// 对于所有我们自定义的按钮组件，统一不再启用UI自带的声效组件
        /// </summary>
        /// <param name="go"></param>
        private void DestroyUIPlaySound(GameObject go)
        {
            if (go.GetComponent<UIPlaySound>())
            {
                UnityEngine.Object.Destroy(go.GetComponent<UIPlaySound>());
            }
        }
        private void AddViewSonPanel(GameObject go, List<UIPanel> panels)
        {
            if (panels == null)
            {
                return;
            }
            // Objects without a UIPanel are skipped. The list is the AllPanelList instance that
            // Init has just replaced.
            UIPanel panel = go.GetComponent<UIPanel>();
            if (panel != null)
            {
                panels.Add(panel);
            }
        }



        #endregion

        #region 视图对外方法
        public void Init(object data = null)
        {
            Data = data;
            // A new list is created on every Init, so a reloaded view does not carry panels over
            // from an earlier load.
            AllPanelList = new List<UIPanel>();
            Load();
        }

        public IRyViewBase SetRyViewId(RyViewId ryViewId)
        {
            _ryViewId = ryViewId;
            return this;
        }

        /// <summary>
        /// Hide and Active only switch the root's active state and fire their life events. Stack
        /// position and depth stay with RyAbsViewModule.
        /// </summary>
        public void Hide()
        {
            ViewRoot.SetActive(false);
            CallLifeEventHandler(RyViewLifeEventType.Hide);
        }

        public void Active()
        {
            ViewRoot.SetActive(true);
            CallLifeEventHandler(RyViewLifeEventType.Active);
        }

        /// <summary>
        /// Runs the CloseClean hook, destroys the registered recyclables, destroys the root, fires
        /// the Close life event, and then runs the CloseCompleted and CleanInstance hooks. The life
        /// event and later hooks run after the root is destroyed.
        /// </summary>
        public void Close()
        {

            CloseClean();
            RecoverAutoDestroyObject();
            ViewRoot.SafeSelfDestroy();
            CallLifeEventHandler(RyViewLifeEventType.Close);
            CloseCompleted();
            CleanInstance();
        }
        #endregion

        #region view内部方法

        /// <summary>
        /// Does not close anything itself. It only issues View_Close with this view, leaving
        /// removal to whoever handles that event.
        /// </summary>
        protected void CloseAndReturn()
        {
            RyAbsFrame.StaticIssueEvent(RyEventCode.View_Close, this);
        }

        /// <summary>
        /// A second object with the same InstanceName is rejected with a warning and is never
        /// initialised. Init runs only for objects that are stored and will later be destroyed.
        /// </summary>
        protected void AddAutoDestroyObject(IRyRecycle destroyObject)
        {
            if (m_AutoRecycleDictionary.ContainsKey(destroyObject.InstanceName))
            {
                RyDebuger.LogWarning(string.Format("The named {0} destroyObject is exist!", destroyObject.InstanceName));
                return;
            }
            m_AutoRecycleDictionary.Add(destroyObject.InstanceName, destroyObject);
            destroyObject.Init();
        }

        #endregion
        #region 禁止派生类使用的方法

        /// <summary>
        /// Returns null, and logs an error, when the name is not indexed or the object lacks a T
        /// component. Callers that dereference the result need the element to exist in the prefab.
        /// </summary>
        protected virtual T GetElement<T>(string elementName) where T : Component
        {

            if (!_elementDictionary.ContainsKey(elementName))
            {

                RyDebuger.LogError(string.Format("Dont't find the target element, the element name is {0}!", elementName));
                return null;
            }
            GameObject element = _elementDictionary[elementName];
            T component = element.GetComponent<T>();
            if (component == null)
            {
                RyDebuger.LogError(string.Format("没有发现类型{0}名为{1}的组件！", typeof(T), elementName));
                return null;
            }

            return component;
        }



        /// <summary>
        /// 本地化RyLabel
        /// </summary>
        /// <param name="uilabelName"></param>
        /// <param name="bodyText"></param>
        /// <param name="placeholderArray"></param>
        /// <returns></returns>
        protected RyLabel SetRyLabelForIl8n(string uilabelName, string bodyText, params string[] placeholderArray)
        {
            // The label is registered for auto-destroy, so it is released on Close. The
            // no-localisation variant below does not register its label.
            UILabel uILabel = GetElement<UILabel>(uilabelName);
            RyLabel ryLabel = new RyLabel(uILabel, bodyText, placeholderArray);
            AddAutoDestroyObject(ryLabel);
            return ryLabel;

        }

        /// <summary>
        /// 无本地化的RyLabel
        /// </summary>
        /// <param name="uilabelName"></param>
        /// <param name="context"></param>
        /// <returns></returns>
        protected RyLabel SetRyLabelNoIl8n(string uilabelName, string context = null)
        {
            UILabel uILabel = GetElement<UILabel>(uilabelName);
            RyLabel ryLabel = new RyLabel(uILabel, context);
            return ryLabel;
        }



        private Transform GetElement(string elementName)
        {
            if (!_elementDictionary.ContainsKey(elementName))
            {
                RyDebuger.LogError(string.Format("Dont't find the target element, the element name is {0}!", elementName));
                return null;
            }
            return _elementDictionary[elementName].gameObject.transform;
        }

        /// <summary>
        /// 点击WidgetRoot
        /// </summary>
        protected virtual void OnClickWidgetRoot()
        {
            RyAbsFrame.StaticIssueEvent(RyEventCode.View_ClickWigetRoot, null);
        }

        /// <summary>
        /// 针对一般类型的按钮元素创建激活关联对应的gameobject
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="t"></param>
        /// <returns></returns>
        protected MonoActiveCallBack AddMonoActiveCallBack<T>(T t) where T : Component
        {
            // A null component gives null with nothing added. Otherwise a MonoActiveCallBack is
            // attached to the same object and destroyed with the view.
            if (t == null || t.gameObject == null)
            {
                return null;
            }
            var monoActiveCallBack = t.gameObject.AddComponent<MonoActiveCallBack>();
            AddAutoDestroyObject(monoActiveCallBack);
            return monoActiveCallBack;

            #endregion
        }
        /// <summary>
        /// 按顺序调用
        /// </summary>
        #region 子类重写方法
        protected virtual void InitUiElement()
        {
            // Called from LoadCallback after InitData. Fixed elements are set up first, then
            // dynamic ones, then external ones; overrides that skip base lose all three hooks.
            InitFixdeElement();
            InitDynamicElement();
            InitExternalUiElement();
        }

        protected virtual void AddEvent()
        {
            // The widget_root click is hooked before the subclass events. Overrides that skip base
            // lose it.
            RegisterBaseEvent();
            RegisterFixedEvent();
            RegisterExternalEvent();
            RegisterDynamicEvent();
        }

        protected virtual void DrawView()
        {
            DrawFixedView();
            DrawDynamicView();
        }

        protected virtual void InitCompleted()
        {

        }

        protected virtual void CloseClean()
        {

        }
        protected virtual void CloseCompleted()
        {

        }

        protected virtual void CleanInstance()
        {

        }



        /// <summary>
        /// 自动配置深度
        /// </summary>
        private void InitSelfDepth()
        {
            // ViewPanel comes from the root's UIPanel, so the root must carry one; otherwise a
            // null entry is added and reading p.depth in the sort throws.
            AllPanelList.Add(ViewPanel);
            AllPanelList = AllPanelList.OrderBy(p => p.depth).ToList();
        }
        #endregion

        #region  视图声明周期事件
        /// <summary>
        /// 创建声明周期事件容器
        /// </summary>
        private readonly Dictionary<RyViewLifeEventType, RyEventHandlerCaller<IRyViewBase>> lifeEventDictionary =
            new Dictionary<RyViewLifeEventType, RyEventHandlerCaller<IRyViewBase>>();

        /// <summary>
        /// Only these four life-event types have slots. Adding or firing any other type throws
        /// KeyNotFoundException from the dictionary lookup.
        /// </summary>
        private void InitLifeEventDictionary()
        {
            lifeEventDictionary.Add(RyViewLifeEventType.Init, new RyEventHandlerCaller<IRyViewBase>());
            lifeEventDictionary.Add(RyViewLifeEventType.Hide, new RyEventHandlerCaller<IRyViewBase>());
            lifeEventDictionary.Add(RyViewLifeEventType.Active, new RyEventHandlerCaller<IRyViewBase>());
            lifeEventDictionary.Add(RyViewLifeEventType.Close, new RyEventHandlerCaller<IRyViewBase>());
        }

        /// <summary>
        /// 注册事件
        /// </summary>
        /// <param name="ryViewLifeEventType"></param>
        /// <param name="action"></param>
        /// <param name="executeCount"></param>
        public void AddLifeEventHandle(RyViewLifeEventType ryViewLifeEventType, Action<IRyViewBase> action, int executeCount = -1)
        {
            // Registers with the handler caller for that type. executeCount is passed through
            // unchanged, with a default of -1.
            RyEventHandlerCaller<IRyViewBase> ryEventHanlder = lifeEventDictionary[ryViewLifeEventType];
            ryEventHanlder.AddHandler(action, executeCount);
        }

        /// <summary>
        /// 执行事件
        /// </summary>
        /// <param name="lifeEventType"></param>
        private void CallLifeEventHandler(RyViewLifeEventType lifeEventType)
        {
            RyEventHandlerCaller<IRyViewBase> ryEventHandlerCaller = lifeEventDictionary[lifeEventType];
            ryEventHandlerCaller.CallEventHanlder(this);
        }
        #endregion
    }
}
