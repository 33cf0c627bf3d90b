/*
 * Controls the main camera's view by placing it under an empty parent object, so turning that
 * parent turns the view around the world origin. The parent is created when a model finishes
 * loading and destroyed when ScenePyraminx closes. When a socket fight starts, a repeating
 * 0.03-second timer sends the parent's Euler angles to the server, but only after the view has
 * been rotated since the last send. The manager also keeps view elements for the other players in
 * the selected room, and it rotates the view by tween, allowing only one tween at a time.
 */
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Dorvilio.Socket;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using Velmelor.Timer;
using Share_mc;
using Share_mc.Protocol;
using UnityEngine;
using DG.Tweening;
using Rycommon.Debug;
public class McVisualManager :RyAbsManager
{
    public static Dictionary<int, Rect> dic = new Dictionary<int, Rect>();
    /// <summary>
    /// Each thread that reads Instance gets its own lazily created manager.
    /// </summary>
    [System.ThreadStatic]
    private static McVisualManager _instance;

    GameObject EmptyParent;
    const string EmptyParentName = "empty_camera_parent";
    const float ToleranceAngle = 2f;


    Dictionary<int, SocketFightVisualElement> visualElementDic = new Dictionary<int, SocketFightVisualElement>();
    public bool isAllowRotateView = true;
    /// <summary>
    /// These initializers run when Instance first builds the manager, so ExtraData and the socket
    /// module must already be registered in the frame.
    /// </summary>
    private readonly ExtraData extraData = RyAbsFrame.GetRyData<ExtraData>();
    private readonly RyAbsSocketModule socketModel = RyAbsFrame.GetRyModule<RyAbsSocketModule>();
    #region 多人

    #region 初始化
    private McVisualManager() { }
    /// <summary>
    /// Builds view elements for the Right-side users of the selected room.
    /// </summary>
    public void SF_Init_Left()
    {
        DtoFightRoom tempRoom = extraData.GetData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM");
        var cameraData = RyAbsFrame.GetRyData<SocketFightCameraData>().GetSingle(tempRoom.McName);
        int index = 0;
        SF_init(tempRoom.Right, cameraData.Zdistance);
    }

    /// <summary>
    /// Builds view elements for the room's Left user plus every Right user except the one whose Id
    /// matches the local user.
    /// </summary>
    public void SF_Init_Right()
    {
        var userExtend = RyAbsFrame.GetRyData<Implement.AbsUserData>().DtoUserExtend;
        DtoFightRoom tempRoom = extraData.GetData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM");
        var cameraData = RyAbsFrame.GetRyData<SocketFightCameraData>().GetSingle(tempRoom.McName);
        List<DtoUserExtend> tempList = new List<DtoUserExtend>();
        tempList.Add(tempRoom.Left);
        tempList.AddRange(tempRoom.Right.Where(item => item.Id != userExtend.Id));
        SF_init(tempList, cameraData.Zdistance);
    }

    /// <summary>
    /// Indices follow list order starting at 0; user Ids must be unique or Dictionary.Add throws.
    /// </summary>
    void SF_init(List<DtoUserExtend> userList, float distance)
    {
        int index = 0;
        visualElementDic.Clear();
        userList.ForEach(user =>
        {
            SocketFightVisualElement temp = new SocketFightVisualElement(user.Id, index, distance);
            visualElementDic.Add(user.Id, temp);
            index++;
        });
    }
    #endregion

    #region 更新其他玩家的视角    
    /// <summary>
    /// Only logs the other player's three angles; no view change happens here.
    /// </summary>
    public void OnOtherUpdateAngle(DtoAngleUpdate angleUpdate)
    {
        RyDebuger.Log($"玩家{angleUpdate.UserId}对视角进行了旋转，当前位置为({angleUpdate.RotateA},{angleUpdate.RotateB},{angleUpdate.RotateC})");
    }
    #endregion

    #endregion

    #region 单例构造
    public static McVisualManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new McVisualManager();
            }
            return _instance;
        }
    }

    public static void SetToFrame()
    {
        if (!RyAbsFrame.IsSetManager<McVisualManager>())
        {
            McVisualManager instance = Instance;
            instance.Init();
            RyAbsFrame.SetRyManager(instance);
        }
        else
        {
            RyDebuger.Log(string.Format("{0} is inited,", Instance));
        }
    }
    #endregion

    #region Empty
    public bool isEmptyParentMode { get; set; }
    public Vector3 GetEmptyParentRotation
    {
        get
        {
            return EmptyParent == null ? Vector3.zero : EmptyParent.transform.rotation.eulerAngles;
        }
    }

    public Vector3 GetEmptyParentPosition
    {
        get
        {
            return EmptyParent == null ? Vector3.zero : EmptyParent.transform.position;
        }
    }


    public float GetCameraOrthograpcSize
    {
        get
        {
            return UnityEngine.Camera.main.orthographicSize;
        }
    }

    protected override void RegisterCareEvent()
    {
        isEmptyParentMode = false;
        this.ExWatchEvent(EventCode.Logic_McLoadCompleted, OnMcLoadCompleted);
        this.ExWatchEvent(EventCode.Logic_SocketFight_Start_Play, OnSocketPlayStart);
        // Ties the parent's lifetime to ScenePyraminx closing.
        Implement.ScenePyraminx.Instance.OnClose += DestroyEmptyParent;
    }

    void OnMcLoadCompleted(RyEventData eventData)
    {
        CreatEmpty();
    }

    /// <summary>
    /// Creates the parent only once; setting Transform.parent keeps the camera's world pose.
    /// </summary>
    void CreatEmpty()
    {
        if (EmptyParent == null)
        {
            EmptyParent = new GameObject(EmptyParentName);
            UnityEngine.Camera.main.transform.parent = EmptyParent.transform;
            isEmptyParentMode = true;
        }
    }

    public void DestroyEmptyParent()
    {
        // The camera is unparented first so that destroying the parent object does not destroy the
        // camera with it.
        UnityEngine.Camera.main.transform.parent = null;
        GameObject.Destroy(EmptyParent);
        EmptyParent = null;
        isEmptyParentMode = false;
    }

    /// <summary>
    /// Treats the two Euler vectors as close when their distance is at most 0.1, or when the angle
    /// between them, taken as directions, is below ToleranceAngle (2 degrees).
    /// </summary>
    bool CheckTooClose(Vector3 target)
    {
        var temp = EmptyParent.transform.rotation.eulerAngles;
        float d = Mathf.Abs(Vector3.Distance(temp, target));
        if (d <= 0.1f)
        {
            return true;
        }
        float angle = Mathf.Abs(Vector3.Angle(temp, target));
        return angle < ToleranceAngle;
    }

    /// <summary>
    /// Rotates around the world origin only while a parent exists and rotation is allowed, and
    /// flags the change so the next tick sends it.
    /// </summary>
    public void RequestEmptyParentRotateAround(Vector3 axis, float distance)
    {
        if (EmptyParent != null && isAllowRotateView)
        {
            EmptyParent.transform.RotateAround(Vector3.zero, axis, distance);
            isRotatedVisual = true;
        }
    }

    public void RequestSetEmptyParentRotation(Vector3 rotation)
    {
        if (EmptyParent == null)
        {
            CreatEmpty();
        }
        EmptyParent.transform.rotation = Quaternion.Euler(rotation);
    }

    /// <summary>
    /// Sets the parent's rotation and the camera's local pose under it. The default size of -1
    /// leaves the orthographic size alone; any value more than 0.1 away from -1 is applied, so
    /// -1.05 is ignored and 5 is applied.
    /// </summary>
    public void RequestSetVisual(Vector3 rotation, Vector3 camera_position, Vector3 camera_rotation, float orthograpcSize = -1f)
    {
        if (EmptyParent == null)
        {
            CreatEmpty();
        }
        EmptyParent.transform.rotation = Quaternion.Euler(rotation);
        Camera.main.transform.localPosition = camera_position;
        Camera.main.transform.localRotation = Quaternion.Euler(camera_rotation);
        if (System.Math.Abs(orthograpcSize - -1f) > 0.1)
        {
            UnityEngine.Camera.main.orthographicSize = orthograpcSize;
        }
    }
    bool isRotatedVisual = false;
    const string TIMERNAME = "SockFightTimer";
    void OnSocketPlayStart(RyEventData eventData)
    {
        this.isAllowRotateView = true;
        // The timer repeats every 0.03 seconds and starts itself in its creation callback.
        RyCreateTimerInfo ryCreateTimerInfo = new RyCreateTimerInfo(TIMERNAME, (timer)=> {
            timer.Start();
        }, OnTick, 0.03f, 0, RyTimerType.REPEAT);
        RyAbsFrame.StaticIssueEvent(RyEventCode.Timer_Create, ryCreateTimerInfo);
    }

    /// <summary>
    /// Several rotations between two ticks produce one message holding the latest angles, after
    /// which the flag is cleared until the next rotation.
    /// </summary>
    void OnUpdateVisual()
    {
        if (!isRotatedVisual) { return; }
        var rotation = GetEmptyParentRotation;
        byte[] data = Share_mc.McProtobufSerializer.Serialize(new DtoAngleUpdate
        {
            RoomId = extraData.GetData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM").RoomId,
            RotateA = rotation.x,
            RotateB = rotation.y,
            RotateC = rotation.z,
            UserId = RyAbsFrame.GetRyData<Implement.AbsUserData>().DtoUserExtend.Id
        }
            );
        SocketModel tempModel = new SocketModel(((RyByteEnum)McModuleCode.RuntimeFightPrepare).Value, 0, ((RyUshortEnum)McLogicCode.RuntimeFight_AngleUpdate).Value, 0, data);
        socketModel.Send(tempModel);
        isRotatedVisual = false;
    }

    void OnTick(RyTimer timer)
    {
        OnUpdateVisual();
    }

    Tweener CurrentTween;
    
    public bool isCurrentTweenPlaying { get { return CurrentTween != null && CurrentTween.IsPlaying(); }}
    /// <summary>
    /// Returns null without starting anything while another tween is playing. A new tween turns the
    /// parent to endPos with linear easing and RotateMode.Fast, and OnFinish runs on completion.
    /// </summary>
    public Tweener RequestRotateByTween(Vector3 endPos,System.Action OnFinish=null, float duration = 1f)
    {
        if (isCurrentTweenPlaying){ return null; }
        if (EmptyParent == null)
        {
            CreatEmpty();
        }
        CurrentTween= EmptyParent.transform.DORotate(endPos, duration,RotateMode.Fast).OnComplete(()=> {
            if (OnFinish!=null)
            {
                OnFinish();
            }
        }).SetEase(Ease.Linear).Play();
        return CurrentTween;
    }

    public void InterruptTween(System.Action onInterrupt=null)
    {
        if (CurrentTween!=null)
        {
            RyDebuger.LogError("杀死动画");
            // Kill(false) stops without completing, so the tween's OnComplete and its OnFinish
            // never run; onInterrupt runs instead.
            CurrentTween.Kill(false);
            CurrentTween = null;
            if (onInterrupt!=null)
            {
                onInterrupt();
            }
        }
        else
        {
            RyDebuger.LogError("动画空，无法杀死");
        }
    }

    #endregion
}
