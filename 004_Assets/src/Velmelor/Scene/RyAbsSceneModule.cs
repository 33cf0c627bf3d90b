/*
 * Tracks loaded scenes and which one is current, and switches between them in response to scene
 * events. RegisterCareEvent subscribes to Scene_LoadCompleted, which adds the newly loaded scene,
 * and to Scene_Close, which hides or destroys a scene. AddScene closes the current scene, records
 * the new id, activates the new scene and parents its root under the object found by Init. Scenes
 * marked IsCache stay in cacheScene when closed and are only hidden, so CreateScene can show them
 * again without reloading.
 */
using Rycommon.Event;
using Rycommon.Frame;
using Ryruntime.Utility;
using Velmelor.Asset;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using System;
using System.Collections.Generic;
using UnityEngine;

namespace Velmelor.Scene
{
    public abstract class RyAbsSceneModule : RyAbsModule
    {
        private GameObject publishSceneRoot;
        private ushort currentSceneId;

        /// <summary>
        /// Holds the current scene plus hidden cached scenes, keyed by SceneID. A scene that is not
        /// cached is removed when it closes.
        /// </summary>
        private readonly Dictionary<ushort, RySceneBase> cacheScene = new Dictionary<ushort, RySceneBase>();

        protected Dictionary<ushort, Action<object>> m_SceneInitDictionary = new Dictionary<ushort, Action<object>>();

        protected RyAbsSceneModule()
        {

        }

        private void ProcessCloseScene(RyEventData eventData)
        {
            RySceneBase scene = eventData.GetEventData<RySceneBase>();
            CloseScene(scene);
        }

        private void CloseScene(RySceneBase sceneBase)
        {
            // A cached scene is only hidden and stays in the dictionary. Any other scene is
            // destroyed and removed.
            if (sceneBase.IsCache)
            {
                sceneBase.Hide();
            }
            else
            {
                sceneBase.Close();
                cacheScene.Remove(sceneBase.SceneID);
            }
        }

        private void ProcessSceneLoadCompleted(RyEventData eventData)
        {

            RySceneBase scene = eventData.GetEventData<RySceneBase>();
            AddScene(scene);

        }

        private void AddScene(RySceneBase sceneBase)
        {
            RySceneBase currentScene = GetCurrentScene();
            if (currentScene != null)
            {
                CloseScene(currentScene);
            }
            // Before the first scene is added, currentSceneId is 0, so GetCurrentScene finds
            // nothing unless a scene with id 0 is in the cache.
            currentSceneId = sceneBase.SceneID;

            // Add throws on a duplicate id, which is why CreateScene removes a cached entry before
            // calling AddScene.
            cacheScene.Add(sceneBase.SceneID, sceneBase);
            sceneBase.Active(null);
            RyUnityUitlity.AddChildDontChange(publishSceneRoot, sceneBase.Root);
        }

        private RySceneBase GetCurrentScene()
        {
            return cacheScene.ContainsKey(currentSceneId) ? cacheScene[currentSceneId] : null;
        }

        private void InitSceneRoot()
        {
            // GameObject.Find returns null when no active object has this name, and scene roots
            // would then get no parent object.
            publishSceneRoot = GameObject.Find("publish_scene_root");
        }

        public override void Init()
        {
            base.Init();
            InitSceneRoot();
        }


        protected void CreateScene(ushort sceneId, object data = null, Action<object> onLoaded = null, Action onFinish = null)
        {
            // For a cached scene, onFinish runs first and the scene is re-added at once. Otherwise
            // onLoaded(data) must start the load, and it must not be null. The loaded scene
            // arrives later through Scene_LoadCompleted.
            if (cacheScene.ContainsKey(sceneId))
            {
                if (onFinish != null)
                {
                    onFinish();
                }
                RySceneBase sceneBase = cacheScene[sceneId];
                cacheScene.Remove(sceneId);
                AddScene(sceneBase);
            }
            else
            {
                if (!cacheScene.ContainsKey(sceneId))
                {
                    onLoaded(data);
                }

            }
        }





        public override void RegisterCareEvent()
        {
            base.RegisterCareEvent();
            this.ExWatchEvent(RyEventCode.Scene_Close, ProcessCloseScene);
            this.ExWatchEvent(RyEventCode.Scene_LoadCompleted, ProcessSceneLoadCompleted);
        }

        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.Scene;
        }
    }
}
