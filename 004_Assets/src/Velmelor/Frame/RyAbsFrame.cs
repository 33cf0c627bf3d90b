/*
 * Hosts the app's start-up sequence, a per-type registry of configurers, modules, data and
 * managers, forwarding to the event module, and random-number and raycast helpers. A subclass is
 * passed to Init, which first binds the RyMonoAssist singleton for coroutines and then runs
 * BeforeAppStart. That step either fetches the server address through a coroutine or reads it from
 * local config. Both paths end in Initing, which runs the InitConfig, InitModule, InitData,
 * InitManager and AppStart hooks in that fixed order. Every registry slot is static and
 * thread-static, so lookups only see values set on the same thread.
 */
using cn.sharesdk.unity3d;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Data;
using Rycommon.Debug;
using Rycommon.Event;
using Rycommon.Frame;
using Rycommon.Utility;
using Velmelor.Asset;
using Velmelor.DefaultFrameImplement;
using Velmelor.Enum;
using Velmelor.Il8n;
using Velmelor.Input;
using Velmelor.Log;
using Velmelor.Manager;
using Velmelor.Sound;
using Velmelor.Timer;
using Velmelor.View.Ngui;
using Share_mc.Protocol;
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using UnityEngine;
using Random = UnityEngine.Random;
using Velmelor.Net;
using Velmelor.LocalData;
using Rycommon.Net;
using Velmelor.Data;
using Velmelor.Scene;

namespace Velmelor.Frame
{
    /// <summary>
    /// Abstract start-up host; the single active instance is kept in _ryAbsFrame, and most static
    /// members dereference it, so Init must run before them.
    /// </summary>
    public abstract class RyAbsFrame
    {
        /// <summary>
        /// Thread-static: set by InitMonoEventSupportComponent during Initing, and read by
        /// WatchAppEvent and RemoveAppEvent, which need it to be set first.
        /// </summary>
        [ThreadStatic]
        static RyAppEventSupportComponent _appEventSupport;

        public static ShareSDK ssdk;
        /// <summary>
        /// Keyed by the simple type name (typeof(T).Name) and read by GetTestRyModule.
        /// </summary>
        private static readonly Dictionary<string, IRyTestModule> moduleDictionary = new Dictionary<string, IRyTestModule>();
        private static RyAbsFrame _ryAbsFrame;
        private static readonly Assembly assembly;
        /// <summary>
        /// Holds typeof(T).ToString() for each module accepted by SetRyModule; BindingModule checks
        /// it before binding a field, and ModuleCount counts it.
        /// </summary>
        private readonly List<string> initedModuleList = new List<string>();
        /// <summary>
        /// Rebuilt by InitSandboxFolder on each run, so repeated starts do not gather duplicate
        /// paths.
        /// </summary>
        private readonly List<string> sandboxPathList = new List<string>();
        protected RyAbsEventModule eventModule;
        protected RyAbsConsoleModule ConsoleModule;
        protected RyAbsHttpModule httpModule;
        protected RyAbsAssetModule assetModule;
        protected RyAbsIl8NModule il8NModule;
        protected RyAbsLocalDataModule localDataModule;
        protected RyAbsInputModule inputModule;
        protected RyAbsMusicModule musicModule;
        protected RyAbsSoundEffectModule soundEffectModule;
        protected RyAbsViewModule viewModule;
        protected RyAbsSceneModule sceneModule;
        protected RyAbsTimerModule timerModule;
        protected RyAbsSocketModule socketModule;
        /// <summary>
        /// Initing caps the frame rate when this is ANDROID or the enum's default value.
        /// </summary>
        public static RyPlatformType CurrentPlatform = RyPlatformType.ANDROID;
        /// <summary>
        /// Thread-static, so each thread lazily gets its own System.Random through the Random
        /// property.
        /// </summary>
        [ThreadStatic]
        private static System.Random systemRandom;
        /// <summary>
        /// Runs once, the first time the type is touched, and removes the two named scene objects
        /// if they exist.
        /// </summary>
        static RyAbsFrame()
        {
            Destroy("develop_view_root");
            Destroy("develop_scene_root");
        }

        /// <summary>
        /// 销毁场景中指定名称的对象
        /// </summary>
        private static void Destroy(string targetName)
        {
            // GameObject.Find only finds active objects, so an inactive object with this name is
            // left in place.
            GameObject target = GameObject.Find(targetName);
            if (target != null)
            {
                UnityEngine.Object.Destroy(target);
            }
        }

        /// <summary>
        /// 配置器
        /// </summary>
        static class RyConfigerWrapper<T> where T : IRyConfiger
        {
            /// <summary>
            /// Because the class is generic, each closed type T has its own slot; [ThreadStatic]
            /// makes that slot per thread as well.
            /// </summary>
            [ThreadStatic] static T instance;
            public static T Instance
            {
                get
                {
                    return instance;
                }
                // The setter ignores null and any second assignment, logging a warning instead, so
                // the first value set for a given T stays until the thread ends.
                set
                {
                    if (value == null)
                    {
                        RyDebuger.LogWarning("配置不允许被置空！");
                        return;
                    }
                    if (instance != null)
                    {
                        RyDebuger.LogWarning("配置" + instance + "已经初始化过了！");
                        return;
                    }
                    instance = value;
                }
            }
        }

        /// <summary>
        /// app事件支持组件
        /// </summary>
        sealed class RyAppEventSupportComponent : RyMonoSingleton<RyAppEventSupportComponent>
        {
            /// <summary>
            /// A static guard shared by all callers, so only the first Init call assigns the ref
            /// argument.
            /// </summary>
            private static bool isInited;
            readonly Dictionary<RyAppEventType, RyMonoEventCaller> monoEventCallerDictionary = new Dictionary<RyAppEventType, RyMonoEventCaller>();

            RyAppEventSupportComponent() { }

            /// <summary>
            /// On later calls this returns without touching the ref, so the field passed in keeps
            /// whatever it already held.
            /// </summary>
            public static void Init(ref RyAppEventSupportComponent ryAppEventSupportComponent)
            {
                if (isInited)
                {
                    return;
                }
                // Instance comes from RyMonoSingleton, which is expected to create or return the
                // single component.
                ryAppEventSupportComponent = RyAppEventSupportComponent.Instance;
                isInited = true;
            }

            private void FixedUpdate()
            {
                CallEventCaller(RyAppEventType.FixedUpdate);
            }

            private void Update()
            {
                CallEventCaller(RyAppEventType.Update);
            }

            private void LateUpdate()
            {
                CallEventCaller(RyAppEventType.LateUpdate);
            }

            private void OnGUI()
            {
                CallEventCaller(RyAppEventType.OnGUI);
            }

            private void OnApplicationQuit()
            {
                CallEventCaller(RyAppEventType.AppQuit);
            }

            private void OnApplicationPause()
            {
                CallEventCaller(RyAppEventType.AppPause);
            }

            private void OnApplicationFocus()
            {
                CallEventCaller(RyAppEventType.AppFocus);
            }

            /// <summary>
            /// A Unity callback for an event type that has no registered action does nothing.
            /// </summary>
            private void CallEventCaller(RyAppEventType type)
            {
                if (!monoEventCallerDictionary.ContainsKey(type))
                {
                    return;
                }
                monoEventCallerDictionary[type].DoEvent();
            }

            /// <summary>
            /// Creates the caller for a type lazily on its first registration. Adding the same
            /// action twice makes it run twice per callback.
            /// </summary>
            public void InteralAddLoopEvent(RyAppEventType ryAppEventType, Action action)
            {
                RyMonoEventCaller ryMonoEventCaller;
                if (!monoEventCallerDictionary.ContainsKey(ryAppEventType))
                {
                    ryMonoEventCaller = new RyMonoEventCaller();
                    ryMonoEventCaller.AddLoopEvent(action);
                    monoEventCallerDictionary.Add(ryAppEventType, ryMonoEventCaller);
                    return;
                }
                ryMonoEventCaller = monoEventCallerDictionary[ryAppEventType];
                ryMonoEventCaller.AddLoopEvent(action);
            }

            /// <summary>
            /// Removing from an unregistered type is ignored.
            /// </summary>
            public void InternalRemoveLoopEvent(RyAppEventType type, Action action)
            {
                if (!monoEventCallerDictionary.ContainsKey(type))
                {
                    return;
                }
                RyMonoEventCaller ryMonoEventCaller = monoEventCallerDictionary[type];
                ryMonoEventCaller.RemoveAction(action);
            }
        }

        /// <summary>
        /// Holds the actions for one app event type, in the order they were added.
        /// </summary>
        sealed class RyMonoEventCaller
        {
            List<Action> actionList = new List<Action>();

            public RyMonoEventCaller() { }

            /// <summary>
            /// This iterates the live list with foreach, so an action must not add or remove
            /// actions for the same event type while it runs, or List raises
            /// InvalidOperationException.
            /// </summary>
            public void DoEvent()
            {
                foreach (Action action in actionList)
                {
                    if (action != null)
                    {
                        action.Invoke();
                    }
                }
            }

            /// <summary>
            /// Null is rejected here, so the list only holds non-null actions.
            /// </summary>
            public void AddLoopEvent(Action action)
            {
                if (action == null)
                {
                    return;
                }
                actionList.Add(action);
            }

            public void ClearNullAction()
            {
                List<Action> list = new List<Action>();
                for (int i = 0; i < actionList.Count; i++)
                {
                    if (actionList[i] != null)
                    {
                        list.Add(actionList[i]);
                    }
                }
                actionList = list;
            }

            /// <summary>
            /// List.Remove drops only the first match. An action added twice needs two removals.
            /// </summary>
            public void RemoveAction(Action action)
            {
                if (action == null)
                {
                    return;
                }
                actionList.Remove(action);
            }
        }

        /// <summary>
        /// Service wrapper类,包装IRyModule接口
        /// </summary>
        static class RyModuleWrapper<T> where T : IRyModule
        {
            /// <summary>
            /// Works like the configurer slot: one thread-static slot per module type, where the
            /// first non-null assignment wins.
            /// </summary>
            [ThreadStatic] static T instance;
            public static T Instance
            {
                get
                {
                    return instance;
                }
                set
                {
                    if (value == null)
                    {
                        RyDebuger.LogWarning("模块不允许被置空！");
                        return;
                    }
                    if (instance != null)
                    {
                        RyDebuger.LogWarning("模块" + instance + "已经初始化过了！");
                        return;
                    }
                    instance = value;
                }
            }

        }

        /// <summary>
        /// Service,Data wrapper类,包装IData接口
        /// </summary>
        static class RyDataWrapper<T> where T : IRyData
        {
            /// <summary>
            /// Same rule for data objects: null and second assignments are only logged.
            /// </summary>
            [ThreadStatic] static T mInstance;
            public static T Instance
            {
                get
                {
                    return mInstance;
                }
                set
                {
                    if (value == null)
                    {
                        RyDebuger.LogWarning("数据不允许被置空！");
                        return;
                    }
                    if (mInstance != null)
                    {
                        RyDebuger.LogWarning("数据" + mInstance + "已经初始化过了！");
                        return;
                    }
                    mInstance = value;
                }
            }
        }

        /// <summary>
        /// 管理器wrapper类
        /// </summary>
        static class RyManagerWrapper<T> where T : RyAbsManager
        {
            /// <summary>
            /// Same rule for managers; because T is constrained to a class, GetRyManager can return
            /// null directly.
            /// </summary>
            [ThreadStatic] static T mInstance;
            public static T Instance
            {
                get
                {
                    return mInstance;
                }
                set
                {
                    if (value == null)
                    {
                        RyDebuger.LogWarning("管理器不允许被置空！");
                        return;
                    }
                    if (mInstance != null)
                    {
                        RyDebuger.LogWarning("管理器" + mInstance + "已经初始化过了！");
                        return;
                    }
                    mInstance = value;
                }
            }
        }

        public static IRyNetModelEncoder NetModelEncoder { get; private set; }
        public static RyMonoAssist RyMonoAssist { get; private set; }
        public static RyResolutionType RyResolutionType { get; private set; }

        #region app事件支持
        /// <summary>
        /// 初始化mono事件支持组件
        /// </summary>
        static void InitMonoEventSupportComponent()
        {
            // Passes the static field by ref, so the component singleton is stored straight into
            // _appEventSupport.
            RyAppEventSupportComponent.Init(ref _appEventSupport);
        }

        /// <summary>
        /// 监听app事件
        /// </summary>
        /// <param name="type">app事件类型</param>
        /// <param name="action">事件</param>
        public static void WatchAppEvent(RyAppEventType type, Action action)
        {
            // Dereferences _appEventSupport without a check, so it is only usable after Initing
            // has run on this thread.
            _appEventSupport.InteralAddLoopEvent(type, action);
        }

        /// <summary>
        /// app事件监听移除
        /// </summary>
        /// <param name="type">app事件类型</param>
        /// <param name="action">事件</param>
        public static void RemoveAppEvent(RyAppEventType type, Action action)
        {
            // Has the same precondition as WatchAppEvent.
            _appEventSupport.InternalRemoveLoopEvent(type, action);
        }
        #endregion

        /// <summary>
        /// 初始化
        /// </summary>
        public static void Init(RyAbsFrame ryAbsFrame)
        {
            // Must come first, because later steps such as SetRyModule and the event helpers reach
            // the frame through this field.
            _ryAbsFrame = ryAbsFrame;
            // Binds RyMonoAssist before BeforeAppStart, because CheckVersion starts its coroutine
            // on it.
            DependencyInjection();
            _ryAbsFrame.BeforeAppStart();
        }

        /// <summary>
        /// 初始化调试、事件支持、沙箱、配置、模块、数据和管理器
        /// </summary>
        private static void Initing()
        {
            // Debugger output and app-event support are set up before any hook runs, so the hooks
            // can log and call WatchAppEvent.
            InitRyDebuger();
            InitMonoEventSupportComponent();
            Application.runInBackground = true;
            // For example, with CurrentPlatform left at ANDROID the target frame rate becomes 30;
            // on other platforms Unity's setting is left as it is.
            if (CurrentPlatform == RyPlatformType.ANDROID || CurrentPlatform == default(RyPlatformType))
            {
                Application.targetFrameRate = 30;
            }
            // The hooks run in this order: sandbox folders, configurers, modules, data, managers,
            // then AppStart. Data and manager hooks can therefore use modules bound earlier.
            _ryAbsFrame.InitSandboxFolder();
            _ryAbsFrame.InitConfig();
            // InitModule fills the protected module fields through BindingModule; AppStart runs
            // only after all of them.
            _ryAbsFrame.InitModule();
            _ryAbsFrame.InitData();
            _ryAbsFrame.InitManager();
            _ryAbsFrame.AppStart();
        }

        /// <summary>
        /// RyMonoAssist.Init fetches the singleton and hands it back through SetRyMonoAssist.
        /// </summary>
        private static void DependencyInjection()
        {
            RyMonoAssist.Init();
        }

        public static void SetRyMonoAssist(RyMonoAssist ryMonoAssist)
        {
            RyMonoAssist = ryMonoAssist;
        }

        /// <summary>
        /// Runs before Initing, so it reads U3dRunTimeConfiger.Instance before InitConfig runs;
        /// that instance must already be available at this point.
        /// </summary>
        protected virtual void BeforeAppStart()
        {
            InitAllEnum();
            InitEasyDebugReporter();
            
            // Logging tex.name dereferences the loaded texture, so the resource must exist here.
            Texture2D tex = Resources.Load("1_Chinese") as Texture2D;
            Debug.LogError(tex.name);
            //创建文件夹
            if (!Directory.Exists(Application.persistentDataPath + "/ThirdShare/Img/"))
            {
                // Created before the JPG writes below, because File.WriteAllBytes fails when the
                // target directory does not exist.
                Directory.CreateDirectory(Application.persistentDataPath + "/ThirdShare/Img/");
            }

            // Each resource that loads is re-encoded to JPG and written over the previous file on
            // every start. A missing resource is skipped.
            Texture2D tex1 = Resources.Load("1_Chinese") as Texture2D;
            if (tex1 != null)
            {
                byte[] bytes = tex1.EncodeToJPG();
                File.WriteAllBytes(Application.persistentDataPath + "/ThirdShare/Img/1_Chinese.jpg", bytes);
            }

            Texture2D tex2 = Resources.Load("1_English") as Texture2D;
            if (tex2 != null)
            {
                byte[] bytes = tex2.EncodeToJPG();
                File.WriteAllBytes(Application.persistentDataPath + "/ThirdShare/Img/1_English.jpg", bytes);
            }

            Debug.Log(RyServerType.VersionControl);



            //判断是否是版本控制
            //是版本控制就获取服务器地址，不是
            if (U3dRunTimeConfiger.Instance.RtConfig.ServerType == (int)RyServerType.VersionControl)
            {
                // Version-control mode fetches the server address asynchronously, and Initing runs
                // only when that coroutine finishes.
                CheckVersion();
            }
            else
            {
                /// 1.是否强制更新
                RyAppDataModel.IsVersionValid = true;
                /// 2.服务器Url
                RyAppDataModel.ServerUrl = U3dRunTimeConfiger.Instance.GetServerUrl();
                Debug.Log("当前连接的服务器地址为：" + RyAppDataModel.ServerUrl);
                // The entry file is appended with plain concatenation and no separator, so one of
                // the two config values must carry the joining slash.
                RyAppDataModel.ServerFullUrl = U3dRunTimeConfiger.Instance.GetServerUrl() + U3dRunTimeConfiger.Instance.RtConfig.ServerEntryFile;
                // In this branch Initing runs synchronously, inside BeforeAppStart.
                Initing();
            }

           
        }

        protected virtual void AppStart()
        { }

        /// <summary>
        /// Starts the coroutine on RyMonoAssist, so DependencyInjection must already have run.
        /// </summary>
        public static void CheckVersion()
        {
            StaticStartCoroutine(GetCurrentUrl());
        }
        /// <summary>
        /// 获取当前配置的服务器
        /// </summary>
        /// <returns></returns>
        private static IEnumerator GetCurrentUrl()
        {
            // The client version id is sent as a request header, and the reply is read from
            // response headers, not from the body.
            string version_server_url = U3dRunTimeConfiger.Instance.RtConfig.VersionServer;
            Dictionary<string, string> headers = new Dictionary<string, string>();
            headers.Add("client_version_id", U3dRunTimeConfiger.Instance.RtConfig.VersionId);
            // Uses the legacy WWW API: passing null post data with headers makes this a GET
            // request.
            WWW www = new WWW(version_server_url, null, headers);
            /// yield return
            yield return www;
            // A network error is only flagged. Parsing and Initing still go ahead, with header
            // values that may be missing.
            if (www.error != null)
            {
                RyAppDataModel.IsNetError = true;
            }
            /// 是否是无效版本
            string isInvalid = null;
            string server_url = null;
            string isOpenScreenLog = null;
            // TryGetValue leaves each string null when the header is absent.
            // Convert.ToBoolean(null) then gives false, while text other than true or false in any
            // letter case throws FormatException.
            www.responseHeaders.TryGetValue("server_url", out server_url);
            www.responseHeaders.TryGetValue("isInvalid", out isInvalid);
            www.responseHeaders.TryGetValue("isOpenScreenLog", out isOpenScreenLog);
            /// 是否是有效版本
            /// 1.是否强制更新
            RyAppDataModel.IsVersionValid = Convert.ToBoolean(isInvalid);
            // Both conditions must hold: the header must parse to true and server_url must contain
            // the text 8089. When server_url is null, Contains is never reached only if the flag
            // header is already false.
            RyAppDataModel.IsOpenScreenLog = Convert.ToBoolean(isOpenScreenLog) && server_url.Contains("8089");            
            // IsScreenLogOnScene was set by InitEasyDebugReporter during BeforeAppStart, so the
            // console is only checked when one exists in the scene.
            if (RyAppDataModel.IsScreenLogOnScene)
            {
                DebugConsole.instance.CheckActive();
            }
            /// 2.服务器Url
            RyAppDataModel.ServerUrl = server_url;
            // Uses the same plain concatenation as the local-config branch.
            RyAppDataModel.ServerFullUrl = server_url + U3dRunTimeConfiger.Instance.RtConfig.ServerEntryFile;
            Debug.Log("当前连接的服务器地址为：" + RyAppDataModel.ServerUrl);
            // Runs inside the coroutine, after the response has been processed.
            Initing();
        }

        /// <summary>
        /// 通过反射初始化所有的枚举的静态构造函数
        /// </summary>
        void InitAllEnum()
        {
            /// 这是一种引用调用,加载该类，触发其静态构造函数
            Debug.Log(McErrorCode.CheckIn_TodayYet);
            // Each Debug.Log touches a static member, which forces that enum class to load and run
            // its static constructor before the reflection pass below.
            Debug.Log(McLogicCode.Billboard_WorldBillboardData);
            Debug.Log(McModuleCode.Fight);
            // Only types compiled into the executing assembly are found, so enum subclasses in
            // other assemblies are not initialised here.
            Assembly assembly = Assembly.GetExecutingAssembly();
            /// 获取RyUshortEnum类型派生类
            Dictionary<string, Type> enumTypeDictionary = RyReflection.GetTypeDictionary<RyUshortEnum>(assembly);
            // Calls the private static StaticInit on every RyUshortEnum subclass, then repeats the
            // pass for RyByteEnum subclasses.
            foreach (var item in enumTypeDictionary.Values)
            {
                /// 调用所有具有静态构造的类，这时整型枚举->字符串映射已经搞定
                RyReflection.CallPrivateStaticMethod(item, "StaticInit", null);
            }

            /// 获取RyByteEnum类型派生类
            Dictionary<string, Type> enumTypeDictionary1 = RyReflection.GetTypeDictionary<RyByteEnum>(assembly);
            foreach (var item in enumTypeDictionary1.Values)
            {
                /// 调用所有具有静态构造的类，这时整型枚举->字符串映射已经搞定
                RyReflection.CallPrivateStaticMethod(item, "StaticInit", null);
            }
        }

        /// <summary>
        /// 初始化screenLog调试窗口
        /// </summary>
        void InitEasyDebugReporter()
        {
            // Searches the loaded scene for a DebugConsole and records the result in
            // IsScreenLogOnScene, which GetCurrentUrl reads later.
            var instance = UnityEngine.Object.FindObjectOfType(typeof(DebugConsole));
            if (instance != null)
            {
                DebugConsole.instance.Init();
                RyAppDataModel.IsScreenLogOnScene = true;
            }
            else
            {
                RyAppDataModel.IsScreenLogOnScene = false;
            }
        }

        #region ------------配置器--------

        /// <summary>
        /// Returns default(T) and logs an error when nothing has been registered for exactly T on
        /// this thread.
        /// </summary>
        public static T GetRyConfiger<T>() where T : IRyConfiger
        {
            if (RyConfigerWrapper<T>.Instance == null)
            {
                RyDebuger.LogError("没有找到名为" + typeof(T).Name + "的配置器,你是否已经实例化了该类型?");
                return default(T);
            }
            return RyConfigerWrapper<T>.Instance;
        }

        /// <summary>
        /// A second registration for the same T is refused with a warning and the first one is
        /// kept.
        /// </summary>
        public static void SetRyConfiger<T>(T instance) where T : IRyConfiger
        {
            if (RyConfigerWrapper<T>.Instance == null)
            {
                RyConfigerWrapper<T>.Instance = instance;
            }
            else
            {
                RyDebuger.LogWarning("名为" + typeof(T).Name + "的配置器已经存在!");
            }
        }

        /// <summary>
        /// Tells whether a configurer is registered, without the error log that GetRyConfiger
        /// writes.
        /// </summary>
        public static bool IsSetConfiger<T>() where T : IRyConfiger
        {
            bool ret = RyConfigerWrapper<T>.Instance != null ? true : false;
            return ret;
        }
        #endregion

        #region --------服务---------------

        /// <summary>
        /// 获取指定的服务
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static T GetRyModule<T>() where T : IRyModule
        {
            // The lookup key is the type argument itself, so a module registered as a subclass
            // type is not found through its base type.
            if (RyModuleWrapper<T>.Instance == null)
            {
                RyDebuger.LogError(string.Format("Don't find named {0} service,Do you inited this type?", typeof(T).Name));
                return default(T);
            }
            return RyModuleWrapper<T>.Instance;
        }

        /// <summary>
        /// 设置指定的服务
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <param name="instance"></param>
        public static void SetRyModule<T>(T instance) where T : IRyModule
        {
            // Reaches _ryAbsFrame, so it can only be called after Init.
            if (RyModuleWrapper<T>.Instance == null)
            {
                RyModuleWrapper<T>.Instance = instance;
                // Records the full type name that BindingModule later checks. It is added only on
                // the first successful registration, so the list has no duplicates.
                _ryAbsFrame.initedModuleList.Add(typeof(T).ToString());
            }
            else
            {
                RyDebuger.LogWarning(string.Format("The named {0} service is exist!", typeof(T).Name));
            }
        }

        /// <summary>
        /// 是否设置过指定的服务
        /// </summary>
        /// <typeparam name="T"></typeparam>
        /// <returns></returns>
        public static bool IsSetService<T>() where T : IRyModule
        {
            // Like IsSetConfiger, this only tests whether the slot is filled.
            bool ret = RyModuleWrapper<T>.Instance != null ? true : false;
            return ret;
        }

        /// <summary>
        /// 获取指定的数据
        /// </summary>
        public static T GetRyData<T>() where T : IRyData
        {
            // Returns default(T), which is null for reference types, after logging an error when
            // the slot is empty.
            if (RyDataWrapper<T>.Instance == null)
            {
                RyDebuger.LogError(string.Format("Don't find named {0} Data, Do you inited this type?", typeof(T).Name));
                return default(T);
            }
            return RyDataWrapper<T>.Instance;
        }

        /// <summary>
        /// 设置指定的数据
        /// </summary>
        public static void SetRyData<T>(T instance) where T : IRyData
        {
            // Data objects are not tracked in initedModuleList, so they do not count toward
            // ModuleCount.
            if (RyDataWrapper<T>.Instance == null)
            {
                RyDataWrapper<T>.Instance = instance;
            }
            else
            {
                RyDebuger.LogWarning(string.Format("The named {0} Data is exist!", typeof(T).Name));
            }
        }

        public static bool IsSetData<T>() where T : IRyData
        {
            return RyDataWrapper<T>.Instance != null;
        }

        /// <summary>
        /// 获取指定的管理器
        /// </summary>
        public static T GetRyManager<T>() where T : RyAbsManager
        {
            // The class constraint allows returning null directly when no manager is registered.
            if (RyManagerWrapper<T>.Instance == null)
            {
                RyDebuger.LogError(string.Format("Don't find named {0} manager, Do you inited this type?", typeof(T).Name));
                return null;
            }
            return RyManagerWrapper<T>.Instance;
        }

        /// <summary>
        /// 设置指定的管理器
        /// </summary>
        public static void SetRyManager<T>(T instance) where T : RyAbsManager
        {
            // The duplicate warning reuses the text of the data variant, though it concerns a
            // manager.
            if (RyManagerWrapper<T>.Instance == null)
            {
                RyManagerWrapper<T>.Instance = instance;
            }
            else
            {
                RyDebuger.LogWarning(string.Format("The named {0} Data is exist!", typeof(T).Name));
            }
        }

        public static bool IsSetManager<T>() where T : RyAbsManager
        {
            bool ret = RyManagerWrapper<T>.Instance != null;
            return ret;
        }

        /// <summary>
        /// 获取指定的测试模块
        /// </summary>
        public static T GetTestRyModule<T>() where T : class, IRyTestModule
        {
            // Uses the simple name, so two test module types with the same name in different
            // namespaces share one key.
            string moduleName = typeof(T).Name;
            if (!moduleDictionary.ContainsKey(moduleName))
            {
                throw new Exception(string.Format("指定的{0}模块不存在！", moduleName));
            }
            // Throws when the name is absent. The as cast returns null when the entry stored under
            // the name is not a T.
            return moduleDictionary[moduleName] as T;
        }

        /// <summary>
        /// Counts the modules accepted by SetRyModule on this frame; refused duplicates are not
        /// counted.
        /// </summary>
        public int ModuleCount
        {
            get
            {
                return initedModuleList.Count;
            }
        }

        /// <summary>
        /// Returns whatever InitModule bound; before binding, or when the local-data module was
        /// never registered, it is null.
        /// </summary>
        public static RyAbsLocalDataModule LocalDataModule
        {
            get
            {
                return _ryAbsFrame.localDataModule;
            }
        }

        /// <summary>
        /// Each Init*Service hook is expected to register a module through SetRyModule.
        /// BindingModule then copies it into the matching field, so a hook can only rely on fields
        /// bound before it. The event module goes first.
        /// </summary>
        protected virtual void InitModule()
        {
            // StaticWatchEvent and the other event helpers need eventModule, so they work only
            // after this binding.
            InitEventService();
            this.BindingModule(ref eventModule);

            #region --------通用部分--------
            //资源加载
            InitAssetService();
            this.BindingModule(ref assetModule);
            InitLuaService();
            InitLocalDataService();
            this.BindingModule(ref localDataModule);
            InitHttpService();
            this.BindingModule(ref httpModule);
            InitDataModule();

            InitTimerService();
            this.BindingModule(ref timerModule);

            //视频
            InitVideoService();

            //背景音乐
            InitMusicService();
            this.BindingModule(ref musicModule);
            //音效
            InitSoundEffectService();
            this.BindingModule(ref soundEffectModule);
            InitSocketService();
            this.BindingModule(ref socketModule);
            //日志打印
            if (U3dRunTimeConfiger.Instance.RtConfig.IsLauncherLog)
            {
                // The console module is registered and bound only when IsLauncherLog is set;
                // otherwise ConsoleModule stays null.
                InitLogService();
                this.BindingModule(ref ConsoleModule);
            }
            //消息中心
            InitMessageCenterService();
            //预加载
            InitPreloadService();
            InitIl8NService();
            this.BindingModule(ref il8NModule);
            InitInputService();
            this.BindingModule(ref inputModule);
            InitViewService();
            this.BindingModule(ref viewModule);
            InitSceneService();
            this.BindingModule(ref sceneModule);
            #endregion

            #region --------游戏部分---------
            // Runs last among the module hooks, after every module field above has been bound.
            InitManagerModule();
            #endregion
        }

        /// <summary>
        /// 初始化沙箱目录，每次初始化保证沙箱路径的存在性
        /// </summary>
        void InitSandboxFolder()
        {
            // Cleared first because the method adds the same paths every time it runs.
            sandboxPathList.Clear();
            /// 日志
            sandboxPathList.Add(RyUnityPath.SandboxLogPath);
            /// AssetBundle
            sandboxPathList.Add(RyUnityPath.SandboxAssetBundlePath);

            /// 创建这些目录
            foreach (var sandboxFloder in sandboxPathList.Where((floderPath) => { return !Directory.Exists(floderPath); }))
            {
                // Directory.CreateDirectory also creates any missing parent directories; paths
                // that already exist were filtered out above.
                Directory.CreateDirectory(sandboxFloder);
            }
        }

        protected virtual void InitConfig()
        {
            // The default config step registers U3dRunTimeConfiger with the frame. Subclasses can
            // replace it.
            U3dRunTimeConfiger.SetToFrame();
        }

        protected virtual void InitViewService()
        { }
        
        protected virtual void InitSceneService()
        {
        }

        protected virtual void InitAssetService() { }


        protected virtual void InitPreloadService()
        { }

        protected virtual void InitLogService()
        { }

        protected virtual void InitEventService()
        { }

        protected virtual void InitManagerModule() { }

        protected virtual void InitLocalDataService()
        { }

        protected virtual void InitIl8NService()
        { }

        protected virtual void InitSocketService() { }

        protected virtual void InitMessageCenterService() { }

        protected virtual void InitTimerService() { }

        protected virtual void InitVideoService() { }

        protected virtual void InitMusicService() { }

        protected virtual void InitDataModule()
        { }

        protected virtual void InitSoundEffectService()
        {
            // Only this service hook has a default body. The others are empty until a subclass
            // overrides them, and their fields are then left unbound with a warning.
            SoundEffectModule.SetToFrame();
        }

        protected virtual void InitHttpService()
        { }

        protected virtual void InitThirdShare()
        { }

        protected virtual void InitInputService() { }

        protected virtual void InitLuaService() { }

        #endregion

        /// <summary>
        /// T is inferred from the field's declared type, so the module must have been registered
        /// with exactly that type argument.
        /// </summary>
        private void BindingModule<T>(ref T target) where T : IRyModule
        {
            // The check uses typeof(T).ToString(), the same key SetRyModule stores, and it avoids
            // the error log that GetRyModule would write for a missing module.
            if (!initedModuleList.Contains(typeof(T).ToString()))
            {
                RyDebuger.LogWarning(string.Format("要绑定的类型为{0}的模块没有实例化！", typeof(T)));
                return;
            }
            // The ref parameter writes straight into the caller's protected field.
            target = RyAbsFrame.GetRyModule<T>();
        }

        #region ---------数据--------
        /// <summary>
        /// 初始化数据
        /// </summary>
        protected virtual void InitData() { }

        #endregion


        #region --------管理器---------
        protected virtual void InitManager()
        { }
        #endregion

        #region ------debuger-----------
        /// <summary>
        /// 初始化debuger
        /// </summary>
        static void InitRyDebuger()
        {
            // When debugging is off, RyDebuger is left without the Unity log sinks.
            if (!U3dRunTimeConfiger.Instance.RtConfig.IsDebugAble)
            {
                return;
            }
            // Passes Unity's four log functions as sinks, so RyDebuger output appears in the Unity
            // console.
            RyDebuger.Init(Debug.Log, Debug.LogWarning, Debug.LogError, Debug.LogException);
        }
        #endregion

        #region --------事件系统-------------

        /// <summary>
        /// Forwards to the bound event module. Watcher is an optional name that is passed through
        /// unchanged.
        /// </summary>
        public static void StaticWatchEvent(RyEventCode ryEventCode, RyEventDelegate ryEventDelegate, string watcher = null)
        {
            _ryAbsFrame.eventModule.AddEvent(ryEventCode, ryEventDelegate, watcher);
        }

        public static void StaticIssueEvent(RyEventCode ryEventCode, object data = null, RyEventCallback ryEventCallback = null, string sender = null)
        {
            // Note the reordering: the event module takes the callback and sender before the data.
            _ryAbsFrame.eventModule.HandleEvent(ryEventCode, ryEventCallback, sender, data);
        }

        public static void ExRemoveEvent(RyEventCode ryEventCode, RyEventDelegate ryEventDelegate, string logouter = null)
        {
            _ryAbsFrame.eventModule.RemoveEvent(ryEventCode, ryEventDelegate, logouter);
        }

        #endregion

        #region --------random----------
        private static System.Random Random
        {
            get
            {
                // Created lazily on the first access on each thread and reused afterwards.
                return systemRandom ?? (systemRandom = new System.Random());
            }
        }

        public static int NextInt()
        {
            return Random.Next();
        }

        public static int NextInt(int max)
        {
            return Random.Next(max);
        }

        /// <summary>
        /// System.Random excludes max: NextInt(1, 7) returns 1 to 6 and throws when min is greater
        /// than max.
        /// </summary>
        public static int NextInt(int min, int max)
        {
            int ret = Random.Next(min, max);
            return ret;
        }

        public static void NextBytes(byte[] sourceBytes)
        {
            Random.NextBytes(sourceBytes);
        }

        public static double NextDouble()
        {
            return Random.NextDouble();
        }

        public static Vector2 InsideUnitCircle
        {
            get
            {
                return UnityEngine.Random.insideUnitCircle;
            }
        }

        public static Vector3 InsideUnitSphere
        {
            get
            {
                return UnityEngine.Random.insideUnitSphere;
            }
        }

        public static Vector3 OnUnitSphere
        {
            get
            {
                return UnityEngine.Random.onUnitSphere;
            }
        }

        public static Quaternion Rotation
        {
            get
            {
                return UnityEngine.Random.rotation;
            }
        }

        public static Quaternion rotationUniform
        {
            get
            {
                return UnityEngine.Random.rotationUniform;
            }
        }


        /// <summary>
        /// Only affects UnityEngine.Random, which the vector, rotation and NetxFloat members use.
        /// NextInt, NextBytes and NextDouble use System.Random and ignore this seed.
        /// </summary>
        public static int Seed
        {
            get
            {
                return UnityEngine.Random.seed;
            }
            set
            {
                UnityEngine.Random.seed = value;
            }
        }

        /// <summary>
        /// UnityEngine.Random.Range with floats includes both ends, unlike the integer NextInt(min,
        /// max) above.
        /// </summary>
        public static float NetxFloat(float min, float max)
        {
            return UnityEngine.Random.Range(min, max);
        }

        #endregion

        public static GameObject CurrentSelectGameObject { get; private set; }
        public static void GetSelectGameObject(Gesture gesture = null)
        {
            Debug.Log("双击");
            // Casts a ray from the current mouse position through Camera.main, so a main-tagged
            // camera must exist.
            Ray ray = Camera.main.ScreenPointToRay(UnityEngine.Input.mousePosition);
            RaycastHit hit;
            // On a miss CurrentSelectGameObject keeps its previous value; only the first collider
            // hit is taken.
            if (Physics.Raycast(ray, out hit))
            {
                CurrentSelectGameObject = hit.collider.gameObject;
                Debug.Log(CurrentSelectGameObject.name);
            }
        }

        #region  协程
        public static void StaticStartCoroutine(IEnumerator iEnumerator)
        {
            // Coroutines run on the RyMonoAssist singleton, so they depend on that object staying
            // alive.
            RyMonoAssist.StartCoroutine(iEnumerator);
        }
        #endregion
    }

    /// <summary>
    /// Static shortcut that forwards module and manager lookups to RyAbsFrame, together with shared
    /// app error and status fields.
    /// </summary>
    public static class RyApp
    {
        public static RyAppError Error;
        public static RyAppStatus Status = 0;

        public static T GetRyModule<T>() where T : IRyModule => RyAbsFrame.GetRyModule<T>();

        public static T GetRyManager<T>() where T : RyAbsManager => RyAbsFrame.GetRyManager<T>();
    }

    /// <summary>
    /// dll引用
    /// </summary>
    public sealed class RyDllmport
    {
        public RyDllmport() { }
    }

    /// <summary>
    /// Base MonoBehaviour that gives subclasses short forms of the frame's registry and event
    /// calls.
    /// </summary>
    public class RyMono : MonoBehaviour
    {
        public RyMono() { }

        protected static T GetRyData<T>() where T : IRyData => RyAbsFrame.GetRyData<T>();
        protected static T GetRyModule<T>() where T : IRyModule => RyAbsFrame.GetRyModule<T>();
        protected static T GetRyManager<T>() where T : RyAbsManager => RyAbsFrame.GetRyManager<T>();
        /// <summary>
        /// Registers without a watcher name, using the default of null from
        /// RyAbsFrame.StaticWatchEvent.
        /// </summary>
        protected static void StaticWatchEvent(RyEventCode ryEventCode, RyEventDelegate ryEventDelegate) => RyAbsFrame.StaticWatchEvent(ryEventCode, ryEventDelegate);
        protected static void StaticIssueEvent(RyEventCode ryEventCode, object data = null, RyEventCallback ryEventCallback = null) => RyAbsFrame.StaticIssueEvent(ryEventCode, data, ryEventCallback);
        protected void ExIssueEvent(RyEventCode ryEventCode, object data = null, RyEventCallback ryEventCallback = null) => Velmelor.Extend.RyUnityExtend.ExIssueEvent(this, ryEventCode, data, ryEventCallback);
        protected static void ExRemoveEvent(RyEventCode ryEventCode, RyEventDelegate ryEventDelegate) => RyAbsFrame.ExRemoveEvent(ryEventCode, ryEventDelegate);
    }

    /// <summary>
    /// Hosts the frame's coroutines and raises plain C# events from Unity's Update, FixedUpdate and
    /// OnGUI callbacks. This is a separate channel from RyAppEventSupportComponent.
    /// </summary>
    public class RyMonoAssist : RyMonoSingleton<RyMonoAssist>
    {
        static RyMonoAssist() { }
        RyMonoAssist() { }

        /// <summary>
        /// Called from RyAbsFrame.DependencyInjection; touching Instance creates or fetches the
        /// singleton, which is then stored on the frame.
        /// </summary>
        public static void Init()
        {
            RyAbsFrame.SetRyMonoAssist(RyMonoSingleton<RyMonoAssist>.Instance);
        }

        /// <summary>
        /// The null check skips raising the event when no handler is subscribed.
        /// </summary>
        void Update()
        {
            if (EventUpdate != null)
            {
                EventUpdate();
            }
        }

        public void FixedUpdate()
        {
            if (EventFixedUpdate != null)
            {
                EventFixedUpdate();
            }
        }

        void OnGUI()
        {
            if (EventOnGUI != null)
            {
                EventOnGUI();
            }
        }

        void OnApplicationQuit()
        {
            // Issues App_Quit through the event module, so a subclass must have bound eventModule
            // before the app quits.
            RyAbsFrame.StaticIssueEvent(RyEventCode.App_Quit);
        }

        /// <summary>
        /// Subscribers must unsubscribe on their own; the singleton keeps a reference to each
        /// handler as long as it lives.
        /// </summary>
        public event System.Action EventUpdate;
        public event System.Action EventOnGUI;
        public event System.Action EventFixedUpdate;
    }
}
