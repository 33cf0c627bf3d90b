/*
 * A single scene object per thread that loads a level's skin asset, announces scene entry and load
 * completion through frame events, and switches between normal play and custom-formula input
 * handling. Load reads the level data and requests the asset. InitCompleted then sends scene-in,
 * restoring a saved camera rotation when a saved level is loaded, raises the completion events and
 * selects play mode. The rotate-view check and the move callback are delegates swapped by
 * ChangeToPlay and ChangeToCustomFormula.
 */
using System;
using System.Collections.Generic;
using Com.Dorvilio.Model;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.Event;
using Velmelor.Asset;
using Velmelor.Frame;
using Implement.Mc;
using Implement.Mc.AbsBaseClass;
using UnityEngine;

namespace Implement
{
    public sealed class ScenePyraminx : SceneFreeView
    {
        #region Members

        /// <summary>
        /// [ThreadStatic] gives each thread its own field, so Instance creates a separate scene for
        /// every thread that reads it.
        /// </summary>
        [ThreadStatic] static ScenePyraminx m_Instance;
        Action OpenLevel;
        McLevelDataInfo mcLevel;
        string IDAndAssestName;
        McLevelManager mcLevelManager;

        Func<Gesture, bool> JudgeAbleRotateViewFunc;
        Action OnMoveAction;
        bool isAddEvent;
        
        #endregion

        #region Properties

        public static ScenePyraminx Instance
        {
            // Created lazily on first access; the private constructor leaves this as the only way
            // to get an instance.
            get { return m_Instance ?? (m_Instance = new ScenePyraminx()); }
        }

        public override ushort SceneID
        {
            get { return 2; }
        }

        #endregion

        private ScenePyraminx() : base("MCTripleTriangle_resetCenter", false, true)
        {

        }

        #region Others

        protected override void InitData()
        {
            mcLevel = Data.GetEventData<McLevelDataInfo>();
            RyAbsFrame.GetRyManager<McRotateManager>().IsAllowStart = false;
            mcLevelManager = RyAbsFrame.GetRyManager<McLevelManager>();
        }

        #region [外部函数]

        public bool IsAllowFreeView{
            set{
                this.isAllowFreeView = value;
            }
            get{
                return this.isAllowFreeView;
            }
        }

        //是否禁止覆盖UI
        public bool isBanOverUI
        {
           set{
            this.isBanOverUi = value;
           } 
           get{
            return this.isBanOverUi;
           }
        }

        #endregion

        void IssueAllEvent()
        {
            // Root is stored under "McRootGo" before the load-completed event is raised, so
            // handlers of that event can already read it.
            RyAbsFrame.GetRyData<ExtraData>().SaveData("McRootGo", Root, false);
            if (mcLevel.LevelType == PassLevelType.Classisc)
            {
                RyAbsFrame.GetRyManager<McCustomFormulaManager>().MarkAncientMaterialDic(Root);
            }
            RyAbsFrame.StaticIssueEvent(EventCode.Logic_McLoadCompleted, mcLevel);
            // IssueAllEvent runs on every InitCompleted; this flag attaches the OnUntive and
            // OnClose handlers only once, otherwise each reopening would add another pair.
            if (!isAddEvent)
            {
                OnUntive += () => { IsAllowFreeView = false; };
                OnClose += () => { RyAbsFrame.GetRyManager<McCountDownManager>().ClearAllData(); };
                isAddEvent = true;
            }
            if (!McRotateManager.Instance.isOnSocketFight) //当不是联网状态下的时候开启计时
            {
                RyAbsFrame.StaticIssueEvent(EventCode.View_OpenPlayClassic, mcLevel);
            }
        }

        public string GetStandedName
        {
            // Returns an empty string until level data has been read.
            get { return mcLevel == null ? string.Empty : mcLevel.McAssetName; }
        }

        public void SendSceneIn()
        {
            // For example, SceneID 2 and asset name "A" give "2,A".
            IDAndAssestName = SceneID + "," + mcLevel.McAssetName;
            CameraSettingInfo info = new CameraSettingInfo((int) SceneID, mcLevel.McAssetName, true);
            RyAbsFrame.StaticIssueEvent(EventCode.Scene_In, info);
            if (mcLevelManager.isLevelLoad)
            {
                // The archive's CameraRotation must hold at least three values, read as x, y and
                // z.
                List<float> rotate = mcLevelManager.loadSlotCellData.McArchive.CameraRotation;
                Vector3 v3 = new Vector3(rotate[0], rotate[1], rotate[2]);
                RyAbsFrame.GetRyManager<McVisualManager>().RequestSetEmptyParentRotation(v3);
            }
        }
        protected override void InitCompleted()
        {
            base.InitCompleted();
            SendSceneIn();
            IssueAllEvent();
            // Play mode is chosen last, replacing any custom-formula delegates left from an
            // earlier session.
            ChangeToPlay();
        }

        protected override void CloseClean()
        {
            mcLevelManager.ClearAllCount();
            // Resetting the flag means the next opening starts with UI overlay not banned.
            isBanOverUi = false;
        }

        protected override bool JudgeAllowRotateView(Gesture gesture)
        {
            // One of ChangeToPlay or ChangeToCustomFormula must have assigned the delegate before
            // a gesture arrives.
            return JudgeAbleRotateViewFunc(gesture);
        }

        //加载完整的皮肤资源
        protected override void Load()
        {
            mcLevel = Data.GetEventData<McLevelDataInfo>();
            string cubeName = RyAbsFrame.GetRyManager<McSkinManager>().CheckIfMcPlay(mcLevel.McAssetName);
            // The name returned by the skin manager is passed twice to the scene request;
            // LoadCallback receives the result.
            RyAssetRequest request = new RyAssetRequest(RyAssetType.Scene, cubeName, cubeName, LoadCallback);
            EventModule.HandleEvent(RyEventCode.Asset_Load, null, this, request);
        }

        protected override void OnMoving()
        {
            // In play mode OnMoveAction is null, so moving triggers nothing.
            if (OnMoveAction != null)
            {
                OnMoveAction();
            }
        }

        #region [外部函数]
        //转换方法为自编公式
        public void ChangeToCustomFormula()
        {
            JudgeAbleRotateViewFunc = SceneCustomFormula.Instance.JudgeIsAbleToRotate;
            OnMoveAction = SceneCustomFormula.Instance.OnMoveAction;
            // Custom formula mode also enables free view, which the OnUntive handler turns off
            // again.
            isAllowFreeView = true;
        }

        public void ChangeToPlay()
        {
            JudgeAbleRotateViewFunc = (Gesture ge) =>
            {
                // The gesture is ignored; permission comes only from the rotate manager.
                return McRotateManager.Instance.IsAllowRotateView();
            };
            OnMoveAction = null;
        }

        #endregion

        #endregion
    }
}
