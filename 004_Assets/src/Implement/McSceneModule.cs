/*
 * Scene module that maps scene entry events to scene loads. SetToFrame registers a single lazily
 * created instance with the frame unless a scene module is already set, and RegisterCareEvent
 * subscribes each event code to a handler. Each handler calls CreateScene with a SceneID, optional
 * event data and the target scene's Init as the loaded callback. Two of them also issue a view
 * event through onFinish.
 */
using System;
using Rycommon;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor;
using Velmelor.Scene;
using Velmelor.Frame;
using Velmelor.Extend;
using UnityEngine;

namespace Implement
{
    public sealed class McSceneModule : RyAbsSceneModule

    {
        /// <summary>
        /// ThreadStatic gives each thread its own _instance, so the lazy getter creates a separate
        /// module for each thread that first asks for it.
        /// </summary>
        [ThreadStatic]
        private static McSceneModule _instance;
        static McSceneModule() { }
        /// <summary>
        /// The private constructor leaves the Instance getter as the only way to create the module.
        /// </summary>
        private McSceneModule() { }

        private static McSceneModule Instance
        {
            get
            {
                return _instance ?? (_instance = new McSceneModule());
            }
        }

        public static void SetToFrame()
        {
            // If a RyAbsSceneModule is already registered, this logs and returns, so a repeated
            // SetToFrame call neither reruns Init nor replaces the registered module.
            if (RyAbsFrame.IsSetService<RyAbsSceneModule>())
            {
                RyDebuger.Log(string.Format("{0} is inited,", Instance));
                return;
            }

            RyAbsSceneModule instance = Instance;
            // Init runs before SetRyModule, so the module is initialized by the time the frame
            // holds it.
            instance.Init();

            RyAbsFrame.SetRyModule(instance);
        }

        public override void RegisterCareEvent()
        {
            // The base registration runs first, and these subscriptions are added on top of it.
            base.RegisterCareEvent();
            this.ExWatchEvent(EventCode.Scene_EnterMain, OpenSceneMain);
            this.ExWatchEvent(EventCode.Scene_Enter_Mc_Select, OpenSceneMcSelect);
            this.ExWatchEvent(EventCode.Scene_EnterPlay, OpenPlay);
            this.ExWatchEvent(EventCode.Scene_EnterSelectLevel, OpenSelectLevel);
            this.ExWatchEvent(EventCode.Scene_EnterVrRoom, OpenSceneVrRoom);
            this.ExWatchEvent(EventCode.Scene_EnterVrRoomForLogin, OpenSceneVrRoomForLogin);
            this.ExWatchEvent(RyEventCode.App_ReturnInit, OnReturnInit);
            this.ExWatchEvent(EventCode.Scene_EnterSceneFormulaTranscribe, OpenSceneFormulaTranscribe);
            this.ExWatchEvent(EventCode.Scene_EnterSceneCustomFormula, OpenSceneCustomFormula);
            this.ExWatchEvent(EventCode.Scene_EnterSceneItemShow, EnterSceneItemShow);
            this.ExWatchEvent(EventCode.Scene_EnterEndLess, EnterSceneEndLess);
        }

        private void OpenSceneMain(RyEventData eventData)
        {
            // Passes SceneMain's Init as the loaded callback and issues View_EnterGame through
            // onFinish. No event data is forwarded.
            CreateScene((int)SceneID.SCENE_MAIN, onLoaded: SceneMain.Instance.Init
                ,onFinish:
                ()=> {this.ExIssueEvent(EventCode.View_EnterGame);
                });
        }

        private void OpenSceneMcSelect(RyEventData eventData)
        {
            // No event data is forwarded, so this scene is created from its SceneID and Init
            // callback alone.
            CreateScene((int)SceneID.SCENE_MC_SELECT, onLoaded: SceneMcSelect.Instance.Init);
        }

        private void OpenPlay(RyEventData eventData)
        {
            CreateScene((int)SceneID.SCENE_MC_PLAY, eventData, onLoaded: ScenePyraminx.Instance.Init);
        }

        private void OpenSelectLevel(RyEventData eventData)
        {
            // This handler forwards eventData.Data rather than the whole event data object that
            // the other handlers pass.
            CreateScene((int)SceneID.Scene_Select_Level, eventData.Data, onLoaded: SceneSelectLevel.Instance.Init);
        }
       private void OpenSceneVrRoom(RyEventData eventData)
        {
            // Forwards the event data and, through onFinish, issues View_OpenVrRoom after the
            // scene is created.
            CreateScene((int)SceneID.SCENE_VR_ROOM,eventData, onLoaded: SceneVrRoom.Instance.Init,onFinish:
            ()=> {this.ExIssueEvent(EventCode.View_OpenVrRoom);
            });
        }

         private void OpenSceneVrRoomForLogin(RyEventData eventData)
        {
            CreateScene((int)SceneID.SCENE_VR_ROOM_FOR_LOGIN,eventData, onLoaded: SceneVrRoomForLogin.Instance.Init);
        }

        private void OnReturnInit(RyEventData eventData)
        {
            // Returning to init loads the same login VR room scene as Scene_EnterVrRoomForLogin,
            // with the same Init callback.
            CreateScene((int)SceneID.SCENE_VR_ROOM_FOR_LOGIN, eventData, onLoaded: SceneVrRoomForLogin.Instance.Init);
        }
        
        private void OpenSceneFormulaTranscribe(RyEventData eventData)
        {
            CreateScene((int)SceneID.SCENE_FORMULA_TRANSCRIBE, eventData, onLoaded: SceneFormulaTranscribe.Instance.Init);
        }

        private void OpenSceneCustomFormula(RyEventData eventData)
        {
            CreateScene((int)SceneID.SCENE_CUSTOM_FORMULA, eventData, onLoaded: SceneCustomFormula.Instance.Init);
        }

        private void EnterSceneItemShow(RyEventData eventData)
        {
            CreateScene((int)SceneID.SCENE_ITEM_SHOW, eventData, onLoaded: SceneItemShow.Instance.Init);
        }
        
        private void EnterSceneEndLess(RyEventData eventData)
        {
            CreateScene((int)SceneID.SCENE_ENDLESS, eventData, onLoaded: SceneEndLess.Instance.Init);
        }
    }
}
