/*
 * Custom-formula scene: it loads the model named by the incoming level data and announces scene
 * entry, load completion and the formula view. Swipes then orbit the view freely, without
 * snapping. Swipes that start on the description background sprite are refused. Each rotation step
 * first pauses a running formula animation or cuts short the typewriter text. Because AddEvent is
 * overridden, camera input is attached in InitCompleted and detached in CloseClean.
 */
using System;
using UnityEngine;
using Velmelor.Asset;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Implement;
using DG.Tweening;
public class SceneCustomFormula : SceneFreeView
{
    private SceneCustomFormula()
        : base("mc_double_triangle")
    {

    }
    /// <summary>
    /// ThreadStatic gives each thread its own lazily created instance.
    /// </summary>
    [ThreadStatic]
    private static SceneCustomFormula _instance;
    public static SceneCustomFormula Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SceneCustomFormula();
            }
            return _instance;
        }
    }
    public override ushort SceneID
    {
        get
        {
            return 7;
        }
    }

    private McLevelDataInfo levelDataInfo;
    private McCustomFormulaManager customFormulaManager;

    /// <summary>
    /// Expects the payload to be an event wrapping McLevelDataInfo; isBanOverUi lets swipes rotate
    /// even over UI, leaving JudgeIsAbleToRotate to filter them.
    /// </summary>
    protected override void InitData()
    {
        RyEventData data = Data as RyEventData;
        levelDataInfo = data.Data as McLevelDataInfo;
        this.AssetName = levelDataInfo.McAssetName;
        customFormulaManager =  RyAbsFrame.GetRyManager<McCustomFormulaManager>();
        this.isBanOverUi = true;
    }
    /// <summary>
    /// Replaces the base wiring: no create/close camera hooks and no snap table.
    /// </summary>
    protected override void AddEvent()
    {
        GetManager();
    }
    protected override void Load()
    {
        InitData();
        RyAssetRequest request = new RyAssetRequest(RyAssetType.Scene, AssetName, AssetName, LoadCallback);
        EventModule.HandleEvent(RyEventCode.Asset_Load, null, this, request);

    }


    protected override void InitCompleted()
    {
        // Camera settings take the pyraminx scene's ID rather than this scene's.
        CameraSettingInfo cameraInfo = new CameraSettingInfo((int)ScenePyraminx.Instance.SceneID, AssetName, false);
        // The loaded root is stored under "McRootGo" before the load-completed event is raised.
        RyAbsFrame.GetRyData<ExtraData>().SaveData("McRootGo", Root, false);
        this.ExIssueEvent(EventCode.Scene_In, cameraInfo);
        this.ExIssueEvent(EventCode.Logic_McLoadCompleted, levelDataInfo);
        this.ExIssueEvent(EventCode.View_OpenCustomFormula, Root);

        AddCameraControl();
    }
    protected override bool JudgeAllowRotateView(Gesture gesture)
    {
        return JudgeIsAbleToRotate(gesture);
    }
    protected override void OnMoving()
    {
        OnMoveAction();
    }
    protected override void CloseClean()
    {
        RemoveCameraControl();
        // A fresh touch record drops the object hit by the last raycast.
        touch_start = new UICamera.MouseOrTouch();

    }
    private const string SPRITE_BACKGROUND_NAME = "sprite_drag_scroll_view_desc_background";
    private const string UI_ROOT = "ui_root";
    /// <summary>
    /// A playing visual tweener is paused and the step ends there; only when none is playing is an
    /// active typewriter effect killed, the formula index advanced and the button status set with
    /// false.
    /// </summary>
    public void OnMoveAction()
    {
        if (customFormulaManager == null)
        {
            customFormulaManager = RyAbsFrame.GetRyManager<McCustomFormulaManager>();
        }
        if (customFormulaManager.CurrentVisualTweener != null && customFormulaManager.CurrentVisualTweener.IsPlaying())
        {
            customFormulaManager.Pause(true);
            return;
        }
        if (ViewCustomFormula.Instance.IsTypeWriteEffectActive)
        {
            this.ExIssueEvent(EventCode.Logic_RequestViewCustomFormulaKillTypeWriteEffect, null);
            McCustomFormulaManager.Instance.SpExcuteIndex();
            ViewCustomFormula.Instance.ChangeButtonStatus(false);
        }

    }

    UICamera.MouseOrTouch touch_start = new UICamera.MouseOrTouch();
    /// <summary>
    /// Raycasts NGUI from the swipe's start position, reusing one touch record, and refuses
    /// rotation only when the object hit carries the background sprite's name.
    /// </summary>
    public bool JudgeIsAbleToRotate(Gesture gesture)
    {
        touch_start.pos = gesture.startPosition;
        UICamera.Raycast(touch_start);
        if (touch_start.current!=null&&touch_start.current.name.Equals(SPRITE_BACKGROUND_NAME))
        {
            return false;
        }
        return true;

    }

}
