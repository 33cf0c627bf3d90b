/*
 * Base for VR room scenes: each child under Mc_Collider spins endlessly toward random
 * orientations, drags and swipes orbit the main camera around the world origin, and tapping a
 * spinning child raises Logic_Vr_Room_Click with a click sound. InitCompleted depends on InitData
 * having filled inputModule and vrRoomManager, and CloseClean kills the tweens that InitCompleted
 * built. All input is ignored while JudgeAllowRotateFreeView returns false. OnTapDown passes the
 * picked name to OnTapUp through pickName.
 */
using DG.Tweening;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Input;
using System;
using System.Collections.Generic;
using UnityEngine;

public abstract class AbsVrRoomBase : Velmelor.Scene.RySceneBase
{
    /// <summary>
    /// 资源名和ID组合字符，用于弹出背景的交互
    /// </summary>
    protected string IDAndAssestName;

    /// <summary>
    /// Degrees of orbit per screen pixel: a 200-pixel gap between the gesture start and the pointer
    /// gives 0.6 degrees.
    /// </summary>
    private float SpeedX = .003f;

    protected const float ANIM_TIME = 4;

    protected Velmelor.Input.RyAbsInputModule inputModule;
    protected McVrRoomManager vrRoomManager;
    protected List<Tweener> AnimList = new List<Tweener>();
    protected List<string> McList = new List<string>();
    private string pickName;

    public AbsVrRoomBase(string assetName, bool isCache = false) : base(assetName, isCache)
    {
    }

    /// <summary>
    /// Each read draws three new random angles, so every call yields a different target
    /// orientation.
    /// </summary>
    protected Vector3 RandomVetor3 { get { return Quaternion.Euler(McUsing.RandomNext(0, 360), McUsing.RandomNext(0, 360), McUsing.RandomNext(0, 360)).eulerAngles; } }

    protected override void InitData()
    {
        // For example, scene 3 with asset room gives "3,room".
        IDAndAssestName = string.Concat(SceneID, ",", AssetName);
        inputModule = RyAbsFrame.GetRyModule<RyAbsInputModule>();
        vrRoomManager = RyAbsFrame.GetRyManager<McVrRoomManager>();
    }

    protected override void CloseCompleted()
    {
        ;
    }

    protected override void InitCompleted()
    {
        base.InitCompleted();
        var _cameraSettingInfo_ = new Implement.CameraSettingInfo((int)SceneID, AssetName, true);
        RyAbsFrame.StaticIssueEvent(EventCode.Scene_In, _cameraSettingInfo_);

        //mc加入统一控制旋转
        McList.Clear();
        // The root must hold a child named Mc_Collider; only its direct children spin and are
        // listed by name in McList.
        var McParent = Root.transform.FindChild("Mc_Collider");
        var childCount = McParent.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            var tempTransf = McParent.GetChild(i);
            AddSelfRotateEffect(tempTransf);
            McList.Add(tempTransf.name);
        }

        // Handlers attach now, then follow the scene's activation through OnActive and OnUntive.
        OnActive += MountEvent;
        OnUntive += RemoveEvent;
        MountEvent();
    }

    private void MountEvent()
    {
        inputModule.On_Drag += RotateCamera;
        inputModule.On_Swipe += RotateCamera;
        EasyTouch.On_SimpleTap += OnTapDown;
        EasyTouch.On_TouchUp += OnTapUp;
    }

    private void RemoveEvent()
    {
        inputModule.On_Drag -= RotateCamera;
        inputModule.On_Swipe -= RotateCamera;
        EasyTouch.On_SimpleTap -= OnTapDown;
        EasyTouch.On_TouchUp -= OnTapUp;
    }

    protected override void CloseClean()
    {
        base.CloseClean();

        AnimList.ForEach(anim => anim.Kill());
        AnimList.Clear();
    }

    protected virtual void RotateCamera(Gesture gesture)
    {
        if (!vrRoomManager.JudgeAllowRotateFreeView())
        {
            return;
        }
        // Both points are projected 50 units in front of the camera, and their cross product is
        // the orbit axis; the angle scales with the screen distance from the gesture start to the
        // pointer.
        Vector2 offsetTmp = new Vector2(Input.mousePosition.x + gesture.deltaPosition.x, Input.mousePosition.y + gesture.deltaPosition.y);
        Vector3 tempScreenVec = new Vector3(offsetTmp.x, offsetTmp.y, 50);
        Vector3 tempScreenVec2 = new Vector3(gesture.startPosition.x, gesture.startPosition.y, 50);
        Vector3 change = Camera.main.ScreenToWorldPoint(tempScreenVec);
        Vector3 change2 = Camera.main.ScreenToWorldPoint(tempScreenVec2);
        Vector3 RotateAxis = Vector3.Cross(change, change2);
        float RotateAngle = Vector2.Distance(gesture.startPosition, Input.mousePosition) * SpeedX;
        Camera.main.transform.RotateAround(Vector3.zero, RotateAxis, RotateAngle);
    }

    protected virtual void OnTapDown(BaseFinger baseFinger)
    {
        if (!vrRoomManager.JudgeAllowRotateFreeView())
        {
            return;
        }
        if (baseFinger.pickedObject == null)
        {
            pickName = string.Empty;
            return;
        }
        pickName = baseFinger.pickedObject.name;
    }

    protected virtual void OnTapUp(BaseFinger baseFinger)
    {
        if (!vrRoomManager.JudgeAllowRotateFreeView())
        {
            return;
        }
        var obj = baseFinger.GetGesture().GetCurrentPickedObject();
        // A release counts only over a spinning child whose name matches the one OnTapDown stored;
        // an empty tap has cleared pickName, so it never matches.
        if (obj != null && McList.Contains(obj.name) && obj.name.Equals(pickName))
        {
            var m = this;
            m.ExIssueEvent(EventCode.Logic_Vr_Room_Click, obj, null);
            McUsing.SendSoundEffect(this, "soundeffect_click_new");
        }
    }

    private void AddSelfRotateEffect(Transform transf)
    {
        // Endless linear loop; after each 4-second cycle the start is reset to the current
        // rotation and a new random end is chosen.
        var tempAnim = transf.DORotate(RandomVetor3, ANIM_TIME).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
        tempAnim.OnStepComplete(() =>
        {
            tempAnim.ChangeStartValue(transf.rotation.eulerAngles);
            tempAnim.ChangeEndValue(RandomVetor3);
        });
        AnimList.Add(tempAnim);
    }
}
