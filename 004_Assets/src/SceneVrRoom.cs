/*
 * Scene with ID 4 that keeps one instance per thread and reads its Data as an event. On completion
 * it invokes the event's callback with null, then hooks the activation events: activation raises
 * Scene_In with camera settings, and deactivation raises Scene_Out with IDAndAssestName.
 */
using System;
using Implement;
using Rycommon.Event;
using Velmelor.Asset;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Scene;
using Velmelor.Sound;
using UnityEngine;

public class SceneVrRoom : AbsVrRoomBase
{
    [ThreadStatic] private static SceneVrRoom m_Instance;

    private RyEventData eventData;

    public SceneVrRoom() : base("scene_vr_room", true)
    {
    }

    public static SceneVrRoom Instance
    {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new SceneVrRoom();
            }
            return m_Instance;
        }
    }

    public override ushort SceneID
    {
        get { return 4; }
    }

    protected override void InitData()
    {
        base.InitData();
        // Data is read as RyEventData, and InitCompleted reads its callback.
        eventData = Data as RyEventData;
    }

    protected override void AddEvent()
    {
    }

    protected override void CloseClean()
    {
    }

    protected override void InitCompleted()
    {
        base.InitCompleted();
        // The callback is invoked before the activation handlers are attached.
        if (eventData.RyEventCallback != null)
        {
            eventData.RyEventCallback(null);
        }

        CameraSettingInfo info = new CameraSettingInfo((int)SceneID, AssetName, true);
        OnUntive += () => { RyAbsFrame.StaticIssueEvent(EventCode.Scene_Out, IDAndAssestName); };
        OnActive += () =>
        {
            RyAbsFrame.StaticIssueEvent(EventCode.Scene_In, info);
        };
    }
}
