/*
 * Endless-mode scene: it loads the model whose name arrives as a string payload and uses snapped
 * swipe rotation. On load completion it enables camera input, enters the scene with the Plus
 * background, and reports an endless-type level to the logic and view layers.
 */
using System;
using UnityEngine;
using Velmelor.Asset;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using Implement;
using DG.Tweening;
using Rycommon.Debug;
using Velmelor.Scene;
public class SceneEndLess : SceneFreeView
{

    /// <summary>
    /// The third argument turns on snapping; Load replaces the asset name given here.
    /// </summary>
    public SceneEndLess()
        : base("mc_double_traingle", false, true)
    { 

    }

    public override ushort SceneID
    {
        get { return 9; }
    }
    [ThreadStatic]
    private static SceneEndLess _instance;
    public static SceneEndLess Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new SceneEndLess();
            }
            return _instance;
        }
    }
    protected override void InitData()
    {
    }
    protected override void Load()
    {
        RyEventData eventData = Data as RyEventData;
        string assetName = eventData.Data as string;
        this.AssetName = assetName;
        RyAssetRequest request = new RyAssetRequest(RyAssetType.Scene, assetName, assetName, LoadCallback);
        EventModule.HandleEvent(RyEventCode.Asset_Load, null, this, request);
    }
    protected override void InitCompleted()
    {
        AddCameraControl(); CameraSettingInfo cameraInfo = new CameraSettingInfo((int)McCameraManager.BackGroundType.Plus, AssetName,true);
        this.ExIssueEvent(EventCode.Scene_In, cameraInfo);
        RyAbsFrame.GetRyData<ExtraData>().SaveData("McRootGo", Root, false);
        // Built here rather than received: classic pass type, value 1 and the EndLess load type.
        McLevelDataInfo data = new McLevelDataInfo(AssetName, Com.Dorvilio.Model.McProtobufMessage.PassLevelType.Classisc, 1, McLoadType.EndLess);

        this.ExIssueEvent(EventCode.Logic_McLoadCompleted, data);
        this.ExIssueEvent(EventCode.View_OpenPlayEndless, null);

    }
    protected override void CloseClean()
    {
        RemoveCameraControl();
        base.CloseClean();
    }

}
