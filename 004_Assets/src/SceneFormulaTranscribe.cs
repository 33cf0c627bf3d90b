/*
 * Formula-transcribe scene: it loads the model named by a string payload and rotates it with
 * snapped swipes, only while the formula-transcribe manager allows free view. Taps on scene
 * objects go to that manager unless the tap lands on UI. UI hits are found by raycasting from the
 * camera named "ui_camera_root", looked up on first use and cached.
 */
using UnityEngine;
using System;
using Velmelor.Asset;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Implement;
using System.Linq;
using Velmelor.Input;
public class SceneFormulaTranscribe : SceneFreeView
{
    private SceneFormulaTranscribe()
        : base("mc_double_triangle", false,true)
    {
    }
    [ThreadStatic]
    private static SceneFormulaTranscribe _instance;
    private Camera uiCamera;
    public static SceneFormulaTranscribe Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SceneFormulaTranscribe();
            }
            return _instance;
        }
    }
    public override ushort SceneID
    {
        get
        {
            return 6;
        }
    }
    protected override void InitData()
    {
        RyEventData data = Data as RyEventData;

        this.AssetName = data.Data as string;
    }
    /// <summary>
    /// Replaces the base wiring: the snap table and tap handler are set up here. Camera input is
    /// attached in InitCompleted and, like the tap handler, removed in CloseClean.
    /// </summary>
    protected override void AddEvent()
    {
        MakeStandardAngleAeraDic();
        RyAbsFrame.GetRyModule<RyAbsInputModule>().On_SimpleTap += SceneFormulaTranscribe_On_SimpleTap;
        GetManager();
    }
    /// <summary>
    /// Last logged report, kept so an identical report is not logged again.
    /// </summary>
    string LastColliderReport;
    /// <summary>
    /// Joins the names of every collider hit from the UI camera into one report, marking inactive
    /// ones, and logs it only when it differs from the previous report.
    /// </summary>
    private void OnIOSTouchDown(Gesture gesture)
    {
        if (uiCamera == null)
        {
            uiCamera = Camera.allCameras.ToList().Find((c) => { return c.name.Equals("ui_camera_root"); });
        }
        
        Ray ray = uiCamera.ScreenPointToRay(gesture.position);
        RaycastHit[] hits = Physics.RaycastAll(ray);
        string colliderReport=hits.Aggregate("点击报告：",(current,hit)=>{return current+" ==> "+(hit.collider.gameObject.activeInHierarchy?hit.collider.name:hit.collider.name+"(隐藏)");});
        if (colliderReport!= LastColliderReport)
        {
         LastColliderReport = colliderReport;
         Rycommon.Debug.RyDebuger.LogError(colliderReport);   
        }
    }
    private void SceneFormulaTranscribe_On_SimpleTap(Gesture gesture)
    {
        GameObject pickedObj = gesture.GetCurrentPickedObject();
        bool isOverUI = IsOverUI(gesture.position);
        if (pickedObj != null &&!isOverUI)
        {
            McFormulaTranscribeManager.Instance.OnPickGo(pickedObj);
        }
    }
    /// <summary>
    /// Counts as over UI only when the ray hits more than one collider; a single hit does not.
    /// </summary>
    private bool IsOverUI(Vector2 v2)
    {
        if (uiCamera == null)
        {
            uiCamera = Camera.allCameras.ToList().Find((c) => { return c.name.Equals("ui_camera_root"); });
        }
        var rayUI = uiCamera.ScreenPointToRay(v2);
        var hitUI = Physics.RaycastAll(rayUI);
        return hitUI.Length>1;
    }
    protected override void Load()
    {
        InitData();
        RyAssetRequest request = new RyAssetRequest(RyAssetType.Scene, AssetName, AssetName, LoadCallback);
        EventModule.HandleEvent(RyEventCode.Asset_Load, null, this, request);
    }
    protected override void InitCompleted()
    {

        CameraSettingInfo cameraInfo = new CameraSettingInfo((int)ScenePyraminx.Instance.SceneID, AssetName, false);
        this.ExIssueEvent(EventCode.Scene_In, cameraInfo);
        RyAbsFrame.GetRyManager<McCameraManager>().SetBackground("Formula_1");
        // The level data is named after the loaded root object, not the asset name.
        McLevelDataInfo levelDataInfo = new McLevelDataInfo(Root.name, Com.Dorvilio.Model.McProtobufMessage.PassLevelType.Classisc, 1, McLoadType.FormulaTranscribe);
        RyAbsFrame.GetRyData<ExtraData>().SaveData("McRootGo", Root, false);
        this.ExIssueEvent(EventCode.Logic_McLoadCompleted, levelDataInfo);
        this.ExIssueEvent(EventCode.View_OpenFormulaTranscribe, Root);
        
        AddCameraControl();
    }
    /// <summary>
    /// Ignores the gesture; the manager's flag alone gates swipe start and every rotation step.
    /// </summary>
    protected override bool JudgeAllowRotateView(Gesture gesture)
    {
        return McFormulaTranscribeManager.Instance.isAllowFreeView;
    }
    protected override void CloseClean()
    {
        RemoveCameraControl();
        // Destroys the visual manager's empty parent together with the scene.
        mcVisualManager.DestroyEmptyParent();
        RyAbsFrame.GetRyModule<RyAbsInputModule>().On_SimpleTap -= SceneFormulaTranscribe_On_SimpleTap;
    }

}
