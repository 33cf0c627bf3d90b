/*
 * Registers a per-thread VR room singleton that decides whether free-view rotation is allowed from
 * the visibility of ViewVrRoom's root and slide widget.
 */
using System;
using Velmelor.Manager;
using Velmelor.Net;
using Velmelor.Frame;
using Rycommon.Event;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using static Com.Dorvilio.Model.McProtobufMessage;

public class McVrRoomManager : RyAbsManager
{
    /// <summary>
    /// Init is not called here, and RegisterCareEvent runs on every call, registered or not.
    /// </summary>
    public static void SetToFrame()
    {
        if (!RyAbsFrame.IsSetManager<McVrRoomManager>())
        {
            RyAbsFrame.SetRyManager<McVrRoomManager>(McVrRoomManager.Instance);
        }
        McVrRoomManager.Instance.RegisterCareEvent();
    }

    [ThreadStatic]
    private static McVrRoomManager m_Instance;

    private McVrRoomManager() { }

    public static McVrRoomManager Instance {
        get
        {
            if (m_Instance == null)
            {
                m_Instance = new McVrRoomManager();
            }
            return m_Instance;
        }
    }

    /// <summary>
    /// If root and widget_slide are both active, this returns false. If the root is active and the
    /// slide is hidden, it returns true. A null or inactive root returns true without checking the
    /// slide.
    /// </summary>
    public bool JudgeAllowRotateFreeView()
    {
        if (ViewVrRoom.Instance.ViewRoot != null && ViewVrRoom.Instance.ViewRoot.activeInHierarchy)
        {
            return !ViewVrRoom.Instance.widget_slide.gameObject.activeInHierarchy;
        }
        return true;
    }


	protected override void RegisterCareEvent() {
	}
}
