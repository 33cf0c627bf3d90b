/*
 * Base class for one scene. Init stores the data and requests the scene asset through the event
 * module. When the asset arrives, LoadCallback stores the root and lets the subclass add events,
 * set up data and fetch elements. It then issues Scene_LoadCompleted, which the scene module uses
 * to make the scene current, and raises OnCreate and the Inited handlers. Hide and Active toggle
 * the root and raise their events. Close runs subclass cleanup, destroys the root, and then raises
 * OnClose.
 */
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Asset;
using Velmelor.Extend;
using Velmelor.Frame;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Velmelor.Scene
{
    public abstract class RySceneBase
    {
        /// <summary>
        /// 唯一id号
        /// </summary>
        public abstract ushort SceneID { get; }

        protected abstract void InitData();


        protected abstract void AddEvent();

        /// <summary>
        /// Fetched when the scene object is constructed, so the event module must be registered
        /// before any scene is created.
        /// </summary>
        protected RyAbsEventModule EventModule = RyAbsFrame.GetRyModule<RyAbsEventModule>();

        /// <summary>
        /// CallLifeEventHandler does nothing for a life type that has no entry here.
        /// </summary>
        private readonly Dictionary<RySceneLifeEventType, RyEventHandlerCaller> lifeEventDictionary = new Dictionary<RySceneLifeEventType, RyEventHandlerCaller>();


        protected RySceneBase(string assetName, bool isCache = false)
        {
            AssetName = assetName;
            IsCache = isCache;
        }

        public object Data { get; protected set; }

        public string AssetName { get; protected set; }

        public GameObject Root { get; protected set; }

        public bool IsCache { get; protected set; }

        /// <summary>
        /// 场景初始化
        /// </summary>
        /// <param name="data"></param>
        public void Init(object data = null)
        {
            Data = data;
            Load();

        }

        protected virtual void Load()
        {
            RyAssetRequest request =
                new RyAssetRequest(RyAssetType.Scene, AssetName, AssetName, LoadCallback, false);
            // Sends Asset_Load with this request, and LoadCallback, passed inside the request,
            // receives the loaded asset.
            EventModule.HandleEvent(RyEventCode.Asset_Load, null, this, request);
        }

        /// <summary>
        /// Root is set first because AddEvent, InitData and GetElement may use it.
        /// Scene_LoadCompleted is issued before InitCompleted, so the scene module is told about
        /// the scene before OnCreate listeners run.
        /// </summary>
        protected void LoadCallback(RyAssetRequest assetRequest)
        {
            Root = assetRequest.GetGameObject();
            AddEvent();
            InitData();
            GetElement();
            this.ExIssueEvent(RyEventCode.Scene_LoadCompleted, this);
            InitCompleted();
        }

        protected virtual void GetElement()
        {
        }

        /// <summary>
        /// 界面加载完成，刷新界面数据
        /// </summary>
        protected virtual void InitCompleted()
        {
            SendOnCreate();
            CallLifeEventHandler(RySceneLifeEventType.Inited);
        }


        /// <summary>
        /// OnUntive is raised before the root is deactivated. Hide and Active both need Root, so
        /// they only work after loading.
        /// </summary>
        public void Hide(RyEventData eventData = null)
        {
            SendUnActive();
            Root.SetActive(false);
        }

        /// <summary>
        /// OnActive is raised before the root is switched on, and the eventData argument is not
        /// read.
        /// </summary>
        public void Active(RyEventData eventData)
        {
            SendOnActive();
            Root.SetActive(true);
        }

        /// <summary>
        /// 界面关闭
        /// </summary>
        public void Close()
        {

            // CloseClean runs while the root still exists, then the root is destroyed, then
            // CloseCompleted runs, and OnClose is raised last.
            CloseClean();
            Root.SafeSelfDestroy();
            CloseCompleted();
            SendOnClose();
        }

        protected virtual void CloseClean()
        {
        }

        protected virtual void CloseCompleted()
        {
        }

        private void InitLifeEventDictionary()
        {
            lifeEventDictionary.Add(RySceneLifeEventType.Inited, new RyEventHandlerCaller());
            lifeEventDictionary.Add(RySceneLifeEventType.Hide, new RyEventHandlerCaller());
            lifeEventDictionary.Add(RySceneLifeEventType.Active, new RyEventHandlerCaller());
            lifeEventDictionary.Add(RySceneLifeEventType.Close, new RyEventHandlerCaller());
        }

        private void CallLifeEventHandler(RySceneLifeEventType lifeEventType)
        {
            if (!lifeEventDictionary.ContainsKey(lifeEventType))
            {
                return;
            }
            RyEventHandlerCaller caller = lifeEventDictionary[lifeEventType];
            caller.CallEventHanlder();
        }



        public event System.Action OnCreate;

        public event System.Action OnActive;

        public event System.Action OnUntive;
        public event System.Action OnClose;

        /// <summary>
        /// Each Send method checks for subscribers first, so raising an event that has none does
        /// nothing.
        /// </summary>
        private void SendOnCreate()
        {
            if (OnCreate != null)
            {
                OnCreate();
            }
        }

        void SendOnActive()
        {
            if (OnActive != null)
            {
                OnActive();
            }
        }

        void SendUnActive()
        {
            if (OnUntive != null)
            {
                OnUntive();
            }
        }

        private void SendOnClose()
        {
            if (OnClose != null)
            {
                OnClose();
            }
        }
    }
}
