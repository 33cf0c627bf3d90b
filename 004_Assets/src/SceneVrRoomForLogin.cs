/*
 * Login backdrop scene on the scene_login asset with scene id 5. Each child of anim_obj spins
 * endlessly toward random orientations; the tweens start from AddEvent and are killed in
 * CloseClean. InitCompleted announces the scene through Scene_In, with camera settings built from
 * the root's name.
 */
using DG.Tweening;
using Velmelor.Extend;
using Velmelor.Input;
using Velmelor.Scene;
using System;
using System.Collections.Generic;
using UnityEngine;

public class SceneVrRoomForLogin : RySceneBase
{
    /// <summary>
    /// Because the field is ThreadStatic, each thread gets its own lazily created instance.
    /// </summary>
    [ThreadStatic]
    private static SceneVrRoomForLogin m_Instance;

    public static SceneVrRoomForLogin Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new SceneVrRoomForLogin();
            }
            return m_Instance;
        }
    }

    private const float ANIM_TIME = 4;
    List<Tweener> AnimList = new List<Tweener>();

    private Vector3 RandomVetor3 { get { return Quaternion.Euler(McUsing.RandomNext(0, 360), McUsing.RandomNext(0, 360), McUsing.RandomNext(0, 360)).eulerAngles; } }

    public SceneVrRoomForLogin() : base("scene_login")
    {
    }

    public override ushort SceneID
    {
        get { return 5; }
    }

    protected override void InitData()
    {
       
    }

    protected override void AddEvent()
    {        
        SetAllAnim();
    }

    private void SetAllAnim()
    {
        // The root must contain anim_obj; only its direct children are animated.
        var AnimObj = Root.transform.FindChild("anim_obj");
        var childCount = AnimObj.transform.childCount;
        for (int i = 0; i < childCount; i++)
        {
            var tempTransf = AnimObj.GetChild(i);
            AddSelfRotateEffect(tempTransf);
        }
    }

    private void AddSelfRotateEffect(Transform transf)
    {
        // Rotates linearly for 4 seconds per cycle and loops forever; each completed cycle
        // restarts from the current rotation toward a fresh random target.
        var tempAnim = transf.DORotate(RandomVetor3, ANIM_TIME).SetEase(Ease.Linear).SetLoops(-1, LoopType.Incremental);
        tempAnim.OnStepComplete(() =>
        {
            tempAnim.ChangeStartValue(transf.rotation.eulerAngles);
            tempAnim.ChangeEndValue(RandomVetor3);
        });
        AnimList.Add(tempAnim);
    }

    protected override void CloseClean()
    {
        base.CloseClean();
        // Killing each endless tween here stops it from driving transforms after the scene closes.
        AnimList.ForEach(anim => anim.Kill());
        AnimList.Clear();
    }

    protected override void InitCompleted()
    {
        var _cameraSettingInfo_ = new Implement.CameraSettingInfo((int)SceneID, Root.name, true);
        this.ExIssueEvent(EventCode.Scene_In, _cameraSettingInfo_);
    }
}
