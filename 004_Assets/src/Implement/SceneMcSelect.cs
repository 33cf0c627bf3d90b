/*
 * Runs the cube selection scene as a per-thread singleton. Load chooses the classic or dare scene
 * asset from McSceneClickManager.SelectLevelType and requests it. Once loaded, InitCompleted
 * applies skins, sends Scene_In, starts endless random spins on every object tagged BallRotateAnim
 * and passes Root to McSelectMcManager.RK. Closing sends Scene_Out with the same ID string, kills
 * the spin tweens and notifies McSelectMcManager, and a return-to-init event closes the scene.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velmelor.Asset;
using Velmelor.Frame;
using Rycommon.Event;
using Velmelor.Extend;
using Rycommon.Debug;
using Velmelor.Input;
using UnityEngine;
using DG.Tweening;
using Manager;

namespace Implement
{
    /// <summary>
    /// 场景魔方选择界面
    /// </summary>
    public sealed class SceneMcSelect : SceneFreeView
    {
        [ThreadStatic]
        private static SceneMcSelect m_Instance;

        private SceneMcSelect()
            : base("scene_mc_select", false, false)
        {

        }

        public static SceneMcSelect Instance
        {
            get
            {
                return m_Instance ?? (m_Instance = new SceneMcSelect());
            }
        }
        public override ushort SceneID
        {
            get { return (ushort)global::Implement.SceneID.SCENE_MC_SELECT; }
        }

        /// <summary>
        /// 经典模式魔方小人
        /// </summary>
        private GameObject tw_mc_01;
        /// <summary>
        /// 挑战模式魔方小人
        /// </summary>
        private GameObject tw_mc_02;
        /// <summary>
        /// 实战模式魔方小人
        /// </summary>
        private GameObject tw_mc_03;

        protected override void InitData()
        {

        }

        protected override void InitCompleted()
        {
            base.InitCompleted();
            #region 当前界面皮肤显示检测

            RyAbsFrame.GetRyManager<McSkinManager>().CheckIfMcSelect(Root);

            #endregion
            // The same "<SceneID>,<AssetName>" string is sent again by CloseCompleted, so both
            // events name the same scene; AssetName here is the one Load chose.
            IDAndAssestName = SceneID + "," + AssetName;
            CameraSettingInfo csi = new CameraSettingInfo((int)SceneID, AssetName, true);
            RyAbsFrame.StaticIssueEvent(EventCode.Scene_In, csi);
            // Only the dare variant starts its own music here.
            if (RyAbsFrame.GetRyManager<McSceneClickManager>().SelectLevelType == Com.Dorvilio.Model.McProtobufMessage.PassLevelType.Dare)
            {
                this.ExIssueEvent(RyEventCode.Music_Play, "music_challenge");
            }

            isAllowFreeView = true;
            BallSelfRotateAnim();
            RyAbsFrame.GetRyManager<McSelectMcManager>().RK(Root);
            RyAbsFrame.GetRyManager<McLevelManager>().ClearData();
            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenMcSelect);
            // A return to the init state closes this scene by sending a Scene_Close event.
            this.ExWatchEvent(RyEventCode.App_ReturnInit, OnReturnInit);
        }

        protected override void GetElement()
        {

        }

        protected override void CloseCompleted()
        {
            base.CloseCompleted();
            RyAbsFrame.StaticIssueEvent(EventCode.Scene_Out, IDAndAssestName);
            // Free view stays on from InitCompleted until this point.
            isAllowFreeView = false;
        }

        protected override void CloseClean()
        {
            animList.ForEach(a => a.Kill(false));
            RyAbsFrame.GetRyManager<McSelectMcManager>().OnSceneClose();
        }

        private void OnReturnInit(RyEventData eventData)
        {
            this.ExIssueEvent(RyEventCode.Scene_Close, this);
        }

        private string IDAndAssestName;
        private List<Tweener> animList = new List<Tweener>();
        /// <summary>
        /// 加载资源请求触发
        /// </summary>
        protected override void Load()
        {
            McSceneClickManager _McSceneClickManager = RyAbsFrame.GetRyManager<McSceneClickManager>();
            // Any other level type leaves AssetName unchanged.
            if (_McSceneClickManager.SelectLevelType == Com.Dorvilio.Model.McProtobufMessage.PassLevelType.Classisc)
            {
                AssetName = "scene_mc_select_classic";
            }
            else if (_McSceneClickManager.SelectLevelType == Com.Dorvilio.Model.McProtobufMessage.PassLevelType.Dare)
            {
                AssetName = "scene_mc_select_dare";
            }
            RyAssetRequest request = new RyAssetRequest(RyAssetType.Scene, AssetName, AssetName, this.LoadCallback, false, true, false);
            EventModule.HandleEvent(RyEventCode.Asset_Load, null, this, request);
        }
        /// <summary>
        /// 球形自转
        /// </summary>
        private void BallSelfRotateAnim()
        {
            // Each tagged object gets its own endless 4-second linear tween toward a random
            // orientation; every tween goes into animList so CloseClean can kill them all.
            string tag = "BallRotateAnim";
            float animTime = 4;
            var gos = GameObject.FindGameObjectsWithTag(tag).ToList();
            gos.ForEach(go =>
            {
                Tweener tempAnim = go.transform.DORotate(RandomVetor3, animTime).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
                // At the end of each loop the tween restarts from the object's current rotation
                // toward a new random target, so each turn heads somewhere new.
                tempAnim.OnStepComplete(() =>
                {
                    tempAnim.ChangeStartValue(go.transform.rotation.eulerAngles);
                    tempAnim.ChangeEndValue(RandomVetor3);
                });
                animList.Add(tempAnim);
            });
        }

        private Vector3 RandomVetor3
        {
            get
            {
                // The three random angles pass through a Quaternion and back, so the result is
                // Unity's eulerAngles form of that rotation, each component within 0 to 360.
                Quaternion qua = Quaternion.Euler(McUsing.RandomNext(0, 360), McUsing.RandomNext(0, 360), McUsing.RandomNext(0, 360));
                return qua.eulerAngles;
            }
        }
        /// <summary>
        /// 相机旋转检测
        /// </summary>
        protected override bool JudgeAllowRotateView(Gesture gesture)
        {
            // View rotation is refused while McSelectMcManager reports a rotation in progress.
            return !McSelectMcManager.Instance.isRotating;
        }
    }
}
