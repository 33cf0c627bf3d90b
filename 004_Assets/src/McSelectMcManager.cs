/*
 * Runs a turntable-style choice of map series for two play modes, Classic and Dare, each keeping
 * its own dictionary of slots keyed 0 to 3. RK builds or restores the current mode's slots from
 * children of the scene root, and parks every non-main slot, hidden, under a non-rotating core
 * attached to the main camera. A left or right press takes an axis from two hidden marker spheres,
 * moves the outgoing and incoming slots under a rotating core, and tweens that core through 120
 * degrees. OnSceneClose saves state per mode for the next RK, and a return-to-init event wipes it.
 */
using DG.Tweening;
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Dorvilio.Model;
using Velmelor.Extend;
using Velmelor.Manager;
using Rycommon.Event;
using UnityEngine;

public class McSelectMcManager : RyAbsManager
{
    /// <summary>
    /// Thread-static, so each thread that reads Instance creates and caches its own object.
    /// </summary>
    [ThreadStaticAttribute]
    private static McSelectMcManager _instance; //私有变量唯一实例


    /// <summary>
    /// Classic-mode slots keyed by series index. An empty dictionary is what makes RK read fresh
    /// from the scene, and a filled one makes RK restore saved transforms. GetNextMapSlotDesc needs
    /// the keys to run 0..Count-1 without gaps.
    /// </summary>
    public Dictionary<int, MapSlotDesc> SeriesDic_Classic = new Dictionary<int, MapSlotDesc>();
    /// <summary>
    /// Same as the Classic dictionary but for Dare mode; the two modes keep separate slots, angles
    /// and marker positions.
    /// </summary>
    public Dictionary<int, MapSlotDesc> SeriesDic_Dare = new Dictionary<int, MapSlotDesc>();

    /// <summary>
    /// Set by the tween's OnPlay and cleared in OnAnimComplete; isAllowFreeView reads it.
    /// </summary>
    public bool isRotating = false;
    private StaticMcSeriesData mcSeriesData;

    /// <summary>
    /// Hidden marker spheres. Main holds the first main slot's position, and left-back and
    /// right-back hold two other slots' positions. CalCurrentAxis and BeforeAnim read their world
    /// positions, and they are rebuilt from the saved vectors on a repeat RK.
    /// </summary>
    private GameObject MainSlotPositionGo;//归正保留的默认位置
    private GameObject LeftBackPositionGo;
    private GameObject RightBackPositionGo;


    /// <summary>
    /// Marker world positions captured by OnSceneClose for each mode, used to rebuild the markers
    /// on the next RK of that mode.
    /// </summary>
    private Vector3 SaveMainPos_classic, SaveLBPos_classic, SaveRBPos_classic;
    private Vector3 SaveMainPos_dare, SaveLBPos_dare, SaveRBPos_dare;

    /// <summary>
    /// Y angle of MapRotateCore saved on scene close, truncated to whole degrees, and reapplied as
    /// its local rotation on the next RK of that mode; OnReturnInit resets it to 0.
    /// </summary>
    private int CoreClassicRotateY = 0;
    private int CoreDareRotateY = 0;

    /// <summary>
    /// 向左向右转动轴向
    /// </summary>
    private Vector3 CurrentAxis;

    private Vector3 PreMakeLeftRight;
    private Vector3 PreMakeRightLeft;


    /// <summary>
    /// Takes the dictionary by ref so InvokeByType can hand whichever mode's field is current to a
    /// single method.
    /// </summary>
    private delegate void invokeByDic(ref Dictionary<int, MapSlotDesc> dic);

    /// <summary>
    /// Go比例转动物体ROOT
    /// </summary>
    private GameObject MapRotateCore;
    /// <summary>
    /// Go原地转动物体ROOT
    /// </summary>
    private GameObject MapNoRotateCore;

    /// <summary>
    /// Set by OnGoRight or OnGoLeft before anything else; CalCurrentAxis, BeforeAnim and
    /// GetNextMapSlotDesc all read it.
    /// </summary>
    private GoDirection CurrentGoDirection = GoDirection.GoRight;

    private GameObject SceneMapRoot;

    /// <summary>
    /// Kept across presses, because a press with a null callback leaves the earlier one in place.
    /// </summary>
    private Action<string> AfterAnimCallback;

    /// <summary>
    /// Last rotation tween; a press is ignored while it is still playing, so turns cannot overlap.
    /// </summary>
    private Tweener tweener;

    /// <summary>
    /// Mode read from McSceneClickManager in RK; every per-mode branch depends on it, and
    /// InvokeByType throws for any value other than Classisc or Dare.
    /// </summary>
    McProtobufMessage.PassLevelType CurrentType;

    //私有构造函数
    private McSelectMcManager() { }

    //以属性的形式返回实例
    public static McSelectMcManager Instance
    {
        get
        {
            if (_instance == null)
            {
                _instance = new McSelectMcManager();
            }

            return _instance;
        }
    }

    /// <summary>
    /// Registers the singleton with the frame only once, but calls RegisterCareEvent on every call,
    /// which re-reads the series data and watches App_ReturnInit again.
    /// </summary>
    public static void SetToFrame()
    {
        if (!Velmelor.Frame.RyAbsFrame.IsSetManager<McSelectMcManager>())
        {
            var manager = McSelectMcManager.Instance;
            Velmelor.Frame.RyAbsFrame.SetRyManager(manager);
        }
        McSelectMcManager.Instance.RegisterCareEvent();

    }

    /// <summary>
    /// True whenever the selection scene root is missing or inactive; otherwise true only while no
    /// rotation is running.
    /// </summary>
    public bool isAllowFreeView
    {
        get
        {
            if (Implement.SceneMcSelect.Instance.Root == null || !Implement.SceneMcSelect.Instance.Root.activeInHierarchy)
            {
                return true;
            }

            return !isRotating;
        }
    }



    /// <summary>
    /// 根据一系列内容查找下一个应该在主视角的Mc
    /// </summary>
    /// <param name="dic"></param>
    /// <param name="direction"></param>
    /// <param name="currentIndex"></param>
    /// <returns></returns>
    public MapSlotDesc GetNextMapSlotDesc(Dictionary<int, MapSlotDesc> dic, GoDirection direction, int currentIndex)
    {

        int maxIndex = dic.Count - 1;//最大序号
        // Worked example with 4 slots: index 3 going right gives 4, which wraps to 0; index 0
        // going left gives -1, which wraps to 3. With an empty dictionary maxIndex is -1, so the
        // lookup of key 0 or -1 throws.
        int targetIndex = currentIndex + (direction == GoDirection.GoRight ? 1 : -1);

        if (targetIndex > maxIndex)
        {
            targetIndex = 0;
        }
        if (targetIndex < 0)
        {
            targetIndex = maxIndex;
        }


        return dic[targetIndex];

    }

    /// <summary>
    /// 注册各种关心的事件
    /// </summary>
    protected override void RegisterCareEvent()
    {
        // Series data is fetched here, and RK, RequestSeriesName and OnAnimComplete rely on
        // mcSeriesData being set.
        mcSeriesData = Velmelor.Frame.RyAbsFrame.GetRyData<StaticMcSeriesData>();

        this.ExWatchEvent(RyEventCode.App_ReturnInit, OnReturnInit);

    }

    /// <summary>
    /// 返回登入界面
    /// </summary>
    /// <param name="eventData"></param>
    private void OnReturnInit(RyEventData eventData)
    {
        // Clearing both dictionaries makes the next RK read slots fresh from the scene instead of
        // restoring them. The saved marker vectors stay, but they are only read when a dictionary
        // is non-empty.
        this.SeriesDic_Classic.Clear();
        this.SeriesDic_Dare.Clear();
        CoreClassicRotateY = 0;
        CoreDareRotateY = 0;

    }
    /// <summary>
    /// Must run before any left or right press, since those need the cores, the markers and a
    /// filled dictionary. Both cores sit at local zero under the main camera, and MapNoRotateCore
    /// starts inactive so anything parked under it is hidden. For modes other than Classisc and
    /// Dare, only the cores are created.
    /// </summary>
    public void RK(GameObject mapRoot)
    {
        SceneMapRoot = mapRoot;
        CurrentType = Velmelor.Frame.RyAbsFrame.GetRyManager<Manager.McSceneClickManager>().SelectLevelType;

        if (MapRotateCore == null)
        {
            MapRotateCore = new GameObject("MapRotateCore");
            MapRotateCore.transform.parent = Camera.main.transform;
            MapRotateCore.transform.localPosition = Vector3.zero;
        }
        if (MapNoRotateCore == null)
        {
            MapNoRotateCore = new GameObject("MapNoRotateCore");
            MapNoRotateCore.transform.parent = Camera.main.transform;
            MapNoRotateCore.transform.localPosition = Vector3.zero;
            MapNoRotateCore.gameObject.SetActive(false);
        }

        if (CurrentType == McProtobufMessage.PassLevelType.Classisc)
        {
            // Restores the core's saved yaw for this mode before the slots are read back.
            MapRotateCore.transform.localRotation = Quaternion.Euler(0, CoreClassicRotateY, 0);
            if (SeriesDic_Classic.Count == 0)
            {//读取原始版本
                ReadEmptySeries(ref this.SeriesDic_Classic);
            }
            else
            {//读取归档
                ReadNotEmptySeries(ref this.SeriesDic_Classic);
                // Markers are rebuilt from this mode's saved world positions on every visit after
                // the first.
                CreatEmptySlotReferenceGo(SaveMainPos_classic, SaveLBPos_classic, SaveRBPos_classic);//如果不是第一次打开，则重新创建
            }
            InitUnShow(this.SeriesDic_Classic);

        }
        else if (CurrentType == McProtobufMessage.PassLevelType.Dare)
        {
            MapRotateCore.transform.localRotation = Quaternion.Euler(0, CoreDareRotateY, 0);
            if (SeriesDic_Dare.Count == 0)
            {//读取原始版本
                ReadEmptySeries(ref this.SeriesDic_Dare);
            }
            else
            {//读取归档
                ReadNotEmptySeries(ref this.SeriesDic_Dare);
                CreatEmptySlotReferenceGo(SaveMainPos_dare, SaveLBPos_dare, SaveRBPos_dare);//如果不是第一次打开，则重新创建
            }
            InitUnShow(this.SeriesDic_Dare);

        }


    }

    /// <summary>
    /// 读取层级第一次进入
    /// </summary>
    /// <param name="dic"></param>
    private void ReadEmptySeries(ref Dictionary<int, MapSlotDesc> dic)
    {

        // The pyraminx slot is the only one flagged main at first; the others get indices 1 to 3
        // with IsCurrentMain false.
        MapSlotDesc pyraminx = ReadS("pyraminx_series",
            mcSeriesData.GetSeries("pyraminx_series"),
            0,
            true);//首先显示这个
        MapSlotDesc wellness_ball = ReadS("wellness_ball_series",
            mcSeriesData.GetSeries("wellness_ball_series"),
            1, false);

        MapSlotDesc wiki_cube = ReadS("special_series",
            mcSeriesData.GetSeries("special_series"),
            2, false);
        MapSlotDesc skewb = ReadS("skewb_series",
            mcSeriesData.GetSeries("skewb_series"),
            3, false);

        // Markers take the starting world positions of three slots: main from index 0, left-back
        // from index 2 and right-back from index 1. The slot at index 3 has no marker.
        CreatEmptySlotReferenceGo(pyraminx.MapRoot.transform.position, wiki_cube.MapRoot.transform.position, wellness_ball.MapRoot.transform.position);

        // Keys match the index passed to ReadS, giving the contiguous 0..3 range that
        // GetNextMapSlotDesc wraps over.
        dic.Add(0, pyraminx);
        dic.Add(1, wellness_ball);
        dic.Add(2, wiki_cube);
        dic.Add(3, skewb);

    }

    /// <summary>
    /// 为不同的SolotPosition创建不同的物体
    /// </summary>
    /// <param name="main"></param>
    /// <param name="leftback"></param>
    /// <param name="rightback"></param>
    private void CreatEmptySlotReferenceGo(Vector3 main, Vector3 leftback, Vector3 rightback)
    {
        MainSlotPositionGo = CreatEmptyReferenceGo("main_pos", main);
        LeftBackPositionGo = CreatEmptyReferenceGo("leftback_pos", leftback);
        RightBackPositionGo = CreatEmptyReferenceGo("rightback_pos", rightback);

    }
    private GameObject CreatEmptyReferenceGo(string name, Vector3 pos)
    {
        // The sphere serves only as a transform: it is inactive and its renderer and collider are
        // disabled. The position is set after parenting, so the given world point is kept wherever
        // the core is.
        var retu = GameObject.CreatePrimitive(PrimitiveType.Sphere);
        retu.transform.parent = MapNoRotateCore.transform;
        retu.transform.localScale = Vector3.one;
        retu.transform.position = pos;
        retu.name = name;
        retu.gameObject.SetActive(false);

        MeshRenderer mr = retu.GetComponent<MeshRenderer>();
        mr.enabled = false;
        SphereCollider bc = retu.GetComponent<SphereCollider>();
        bc.enabled = false;
        return retu;
    }

    /// <summary>
    /// 读取已经归档的层级
    /// </summary>
    /// <param name="dic"></param>
    private void ReadNotEmptySeries(ref Dictionary<int, MapSlotDesc> dic)
    {
        foreach (var item in dic)
        {
            // Looked up again by its saved name among the children of SceneMapRoot, where
            // OnSceneClose reparented every root. The local position and rotation saved then are
            // reapplied here.
            item.Value.MapRoot = SceneMapRoot.transform.FindChild(item.Value.RootName).gameObject;
            item.Value.MapRoot.transform.localPosition = item.Value.Position;
            item.Value.MapRoot.transform.localRotation = item.Value.Rotation;

            if (item.Value.IsCurrentMain)
            {
                item.Value.MapRoot.gameObject.SetActive(true);
            }
            else
            {
                // Non-main slots go under the inactive non-rotating core, which hides them and
                // keeps them out of the core's turns.
                item.Value.MapRoot.transform.parent = MapNoRotateCore.transform;
                item.Value.MapRoot.gameObject.SetActive(false);
            }
            // Self-rotation components are added again on each restore.
            item.Value.AddMcSelfRotateAnim();


        }
    }

    private void InitUnShow(Dictionary<int, MapSlotDesc> dic)
    {

        // Deferred query, enumerated once by the loop below.
        var selectResult = from value in dic.Values
                           where !value.IsCurrentMain
                           select value.MapRoot;

        foreach (GameObject result in selectResult)
        {
            result.transform.parent = MapNoRotateCore.transform;
            result.gameObject.SetActive(false);
        }

        // The same event is issued after every completed turn in OnAnimComplete.
        this.ExIssueEvent(EventCode.Logic_Request_Map_Anim, null);

    }


    /// <summary>
    /// 读取单个物体
    /// </summary>
    /// <param name="name"></param>
    /// <param name="series"></param>
    /// <param name="index"></param>
    /// <param name="isCurrent"></param>
    /// <returns></returns>
    private MapSlotDesc ReadS(string name, McSeries series, int index, bool isCurrent = false)
    {
        // Looks up a child of SceneMapRoot by name; if none matches, the lookup yields null and
        // reading gameObject throws.
        var go = SceneMapRoot.transform.FindChild(name).gameObject;
        MapSlotDesc value = new MapSlotDesc(go, series, index, isCurrent);

        return value;
    }


    /// <summary>
    /// 读取UI里面用到的系列  中文名
    /// </summary>
    /// <returns></returns>
    public string RequestSeriesName()
    {
        // Returns an empty string outside the selection scene. Single throws unless exactly one
        // slot in the mode's dictionary is flagged main.
        if (SceneMapRoot == null || !SceneMapRoot.activeInHierarchy)
        {
            return string.Empty;
        }

        if (CurrentType == McProtobufMessage.PassLevelType.Classisc)
        {
            McSeries enumResult = SeriesDic_Classic.Values.ToList().Single(t => t.IsCurrentMain).SeriesName;
            return mcSeriesData.GetEnumCHN(enumResult);
        }
        else if (CurrentType == McProtobufMessage.PassLevelType.Dare)
        {
            McSeries enumResult = SeriesDic_Dare.Values.ToList().Single(t => t.IsCurrentMain).SeriesName;
            return mcSeriesData.GetEnumCHN(enumResult);
        }
        else
        {
            throw new Exception("游戏模式错误");
        }
    }

    /// <summary>
    /// 按下了向右
    /// </summary>
    public void OnGoRight(Action<string> ShowCurrentSeries)
    {
        //预防多次点击
        if (tweener != null && tweener.IsPlaying())
        {
            return;
        }

        // A null argument keeps the previously stored callback.
        if (ShowCurrentSeries != null)
        {
            AfterAnimCallback = ShowCurrentSeries;
        }

        this.CurrentGoDirection = GoDirection.GoRight;

        // The axis must be set before DoRotationAnim, because the tween's setter turns around
        // CurrentAxis. Right uses Cross(right-back, left-back) and left uses the reverse, so the
        // two directions turn in opposite senses.
        InvokeByType(CalCurrentAxis);

        DoRotationAnim();


    }

    /// <summary>
    /// 按下了向左
    /// </summary>
    public void OnGoLeft(Action<string> ShowCurrentSeries)
    {
        //预防多次点击
        if (tweener != null && tweener.IsPlaying())
        {
            return;
        }

        if (ShowCurrentSeries != null)
        {
            AfterAnimCallback = ShowCurrentSeries;
        }

        this.CurrentGoDirection = GoDirection.GoLeft;
        // Same order as OnGoRight: direction first, then axis, then the turn.
        InvokeByType(CalCurrentAxis);
        DoRotationAnim();

    }

    /// <summary>
    /// 计算当前转动轴
    /// </summary>
    /// <param name="dic"></param>
    private void CalCurrentAxis(ref Dictionary<int, MapSlotDesc> dic)
    {
        //计算转动轴
        this.CurrentAxis = this.CurrentGoDirection == GoDirection.GoRight
            ? Vector3.Cross(this.RightBackPositionGo.transform.position, this.LeftBackPositionGo.transform.position)
            : Vector3.Cross(this.LeftBackPositionGo.transform.position, this.RightBackPositionGo.transform.position);
    }

    /// <summary>
    /// 开始执行旋转动画
    /// </summary>
    private void DoRotationAnim()
    {
        // Reparenting runs first so the tween turns only the outgoing and incoming slots, which
        // now sit under MapRotateCore.
        InvokeByType(BeforeAnim);

        // The tween feeds absolute ints from 0 to 120, and the setter turns only by the difference
        // from the last value, so the steps sum to exactly 120 degrees. For example, values 7 then
        // 15 give turns of 7 then 8. The getter returning 0 only fixes the start value.
        int loopInt = 0;

        tweener = DOTween.To(() => 0,
        x =>
        {
            // Turns around the core's own position, which is the main camera's position because
            // the core sits at local zero under it.
            this.MapRotateCore.transform.RotateAround(this.MapRotateCore.transform.position, this.CurrentAxis, x - loopInt);
            loopInt = x;
        }, 120, 0.5f).SetEase(Ease.Linear).OnComplete(() =>
        {
            InvokeByType(OnAnimComplete);
        }).OnPlay(() =>
        {
            // Set on play rather than at creation; isAllowFreeView reports false from then until
            // OnAnimComplete.
            isRotating = true;
        }).Play();
    }

    /// <summary>
    /// 在执行物体移动之前，重刷层级关系和对应主地表
    /// </summary>
    /// <param name="dic"></param>
    void BeforeAnim(ref Dictionary<int, MapSlotDesc> dic)
    {
        //先把原来的移动到不动物体核心下
        var result = from val in dic.Values where !val.IsCurrentMain select val.MapRoot;
        // Non-main slots are parked first so they stay still while the core turns.
        foreach (var res in result)
        {
            res.transform.parent = MapNoRotateCore.transform;
        }

        //重置角度

        var rootKVP = dic.First(kvp => kvp.Value.IsCurrentMain);
        // First throws if no slot is flagged main.
        rootKVP.Value.IsCurrentMain = false;
        // The outgoing main rides with the core for the turn.
        rootKVP.Value.MapRoot.transform.parent = MapRotateCore.transform;

        var resultSlot = GetNextMapSlotDesc(dic, CurrentGoDirection, rootKVP.Key);


        resultSlot.IsCurrentMain = true;
        resultSlot.MapRoot.gameObject.SetActive(true);

        if (CurrentGoDirection == GoDirection.GoRight)
        {
            // Going right, an incoming slot whose RotateCorrectCoefficient is 1 gets no extra turn
            // and just drops to 0. Any other value becomes an in-place rotation of (coefficient -
            // 1) * 120 degrees and is reset to 0. Example: coefficient 0 gives -120 around
            // Cross(left-back, right-back), the same turn as +120 around the GoRight axis.
            if (resultSlot.RotateCorrectCoefficient != 1)
            {
                resultSlot.MapRoot.transform.parent = null;
                // Moved to the world origin and rotated around that same point, so RotateAround
                // changes only its orientation; the final position is set below.
                resultSlot.MapRoot.transform.position = Vector3.zero;
                Vector3 tempAxis = resultSlot.RotateCorrectCoefficient > 0
                    ? Vector3.Cross(this.RightBackPositionGo.transform.position, this.LeftBackPositionGo.transform.position)
                    : Vector3.Cross(this.LeftBackPositionGo.transform.position, this.RightBackPositionGo.transform.position);

                var value = (resultSlot.RotateCorrectCoefficient - 1) * 120;
                resultSlot.MapRoot.transform.RotateAround(Vector3.zero, tempAxis, value);
                resultSlot.RotateCorrectCoefficient = 0;
            }
            else
            {
                resultSlot.RotateCorrectCoefficient -= 1;
            }
            // Each right turn lowers the outgoing main's coefficient by one, which a later arrival
            // of that slot reads.
            rootKVP.Value.RotateCorrectCoefficient -= 1;
        }
        else
        {
            // Mirrors the right branch with -1 as the no-turn value: coefficient 0 gives (0 + 1) *
            // 120 = 120 degrees around the GoLeft axis and then becomes 0, while -1 just rises to
            // 0.
            if (resultSlot.RotateCorrectCoefficient != -1)
            {
                resultSlot.MapRoot.transform.parent = null;
                resultSlot.MapRoot.transform.position = Vector3.zero;
                Vector3 tempAxis = Vector3.Cross(this.LeftBackPositionGo.transform.position, this.RightBackPositionGo.transform.position);
                var value = (resultSlot.RotateCorrectCoefficient + 1) * 120;
                resultSlot.MapRoot.transform.RotateAround(Vector3.zero, tempAxis, value);
                resultSlot.RotateCorrectCoefficient = 0;
            }
            else
            {
                resultSlot.RotateCorrectCoefficient += 1;
            }
            // Each left turn raises the outgoing main's coefficient by one.
            rootKVP.Value.RotateCorrectCoefficient += 1;
        }


        // The incoming slot starts at the left-back marker for a right turn and the right-back
        // marker for a left turn. It is then parented under the core so the 120-degree turn moves
        // it together with the outgoing main.
        resultSlot.MapRoot.transform.position = CurrentGoDirection == GoDirection.GoRight
            ? this.LeftBackPositionGo.transform.position
            : this.RightBackPositionGo.transform.position;
        resultSlot.MapRoot.transform.parent = MapRotateCore.transform;

    }

    /// <summary>
    /// 动画播放完毕后，回调
    /// </summary>
    /// <param name="dic"></param>
    void OnAnimComplete(ref Dictionary<int, MapSlotDesc> dic)
    {
        // Cleared before the loop, so the callback invoked below already sees the turn as
        // finished.
        isRotating = false;
        foreach (var value in dic.Values)
        {

            if (value.IsCurrentMain)
            {
                value.MapRoot.SetActive(true);
                // The new main leaves the rotating core for SceneMapRoot. The outgoing main stays
                // under the core, hidden, until the next BeforeAnim parks it.
                value.MapRoot.transform.parent = SceneMapRoot.transform;

                //更新UI显示的系列名
                if (AfterAnimCallback != null)
                {
                    AfterAnimCallback.Invoke(this.mcSeriesData.GetEnumCHN(value.SeriesName));
                }
            }
            else
            {
                value.MapRoot.gameObject.SetActive(false);
            }
        }
        this.ExIssueEvent(EventCode.Logic_Request_Map_Anim, null);
    }

    /// <summary>
    /// 按照不同的游戏模式执行mehtod
    /// </summary>
    /// <param name="invokebyDic"></param>
    private void InvokeByType(invokeByDic invokebyDic)
    {
        // Classisc dispatches to the Classic dictionary and Dare to the Dare one; any other mode
        // throws, naming the mode in the message.
        if (this.CurrentType == McProtobufMessage.PassLevelType.Classisc)
        {
            invokebyDic(ref this.SeriesDic_Classic);
        }
        else if (this.CurrentType == McProtobufMessage.PassLevelType.Dare)
        {
            invokebyDic(ref this.SeriesDic_Dare);
        }
        else
            throw new Exception(string.Format("模式错误,当前模式为：{0}", CurrentType));


    }

    /// <summary>
    /// 关闭场景与保存相关程序
    /// </summary>
    public void OnSceneClose()
    {

        // Saving runs only for a mode whose dictionary was filled, but both cores are destroyed
        // below in every case.
        if (CurrentType == McProtobufMessage.PassLevelType.Classisc && SeriesDic_Classic.Count > 0)
        {
            //已经初始化 反之不保存
            CoreClassicRotateY = (int)MapRotateCore.transform.localRotation.eulerAngles.y;//保存携带Root父物体的度数
            foreach (var value in SeriesDic_Classic.Values)
            {
                // The local transform is captured before the reparent, so it is relative to
                // whatever parent the root has at this point.
                value.SaveSituation();
                // Roots leave the cores before those are destroyed, and ReadNotEmptySeries finds
                // them again as children of SceneMapRoot.
                value.MapRoot.transform.parent = SceneMapRoot.transform;
            }
            // Only the markers' world positions are kept; RK builds new markers from them.
            SaveMainPos_classic = MainSlotPositionGo.transform.position;
            SaveLBPos_classic = LeftBackPositionGo.transform.position;
            SaveRBPos_classic = RightBackPositionGo.transform.position;
        }
        else if (CurrentType == McProtobufMessage.PassLevelType.Dare && SeriesDic_Dare.Count > 0)
        {
            CoreDareRotateY = (int)MapRotateCore.transform.localRotation.eulerAngles.y;
            foreach (var value in SeriesDic_Dare.Values)
            {
                value.SaveSituation();
                value.MapRoot.transform.parent = SceneMapRoot.transform;
            }
            SaveMainPos_dare = MainSlotPositionGo.transform.position;
            SaveLBPos_dare = LeftBackPositionGo.transform.position;
            SaveRBPos_dare = RightBackPositionGo.transform.position;
        }


        MapRotateCore.SafeSelfDestroy();
        MapNoRotateCore.SafeSelfDestroy();
        // Nulled so the next RK creates fresh cores.
        MapNoRotateCore = null;
        MapRotateCore = null;
    }

}




/// <summary>
/// 读取的物体源描述
/// </summary>
public class MapSlotDesc
{
    /// <summary>
    /// Scene object for the slot; ReadNotEmptySeries reassigns it on each restore.
    /// </summary>
    public GameObject MapRoot;
    public McSeries SeriesName;
    public int SeriesIndex;
    /// <summary>
    /// Marks the slot in front. BeforeAnim moves the flag to the next slot, and InitUnShow and
    /// OnAnimComplete show only the flagged slot.
    /// </summary>
    public bool IsCurrentMain;

    /// <summary>
    /// Starts at 0. BeforeAnim steps it by one per turn for the outgoing main (down for right, up
    /// for left), and either steps it or resets it to 0 for the incoming slot.
    /// </summary>
    public int RotateCorrectCoefficient;


    /// <summary>
    /// Name that ReadNotEmptySeries uses to find the root again under SceneMapRoot.
    /// </summary>
    public string RootName;
    /// <summary>
    /// Local transform recorded at construction and by SaveSituation, then reapplied on restore.
    /// </summary>
    public Vector3 Position;
    public Quaternion Rotation;

    public MapSlotDesc() { }



    public MapSlotDesc(GameObject root, McSeries sname, int index, bool isCurrent = false)
    {
        MapRoot = root;
        SeriesName = sname;

        // Called before the other fields are filled; it reads only MapRoot, which is already set.
        AddMcSelfRotateAnim();

        RootName = root.transform.name;
        SeriesIndex = index;
        IsCurrentMain = isCurrent;

        Position = root.transform.localPosition;
        Rotation = root.transform.localRotation;
    }

    /// <summary>
    /// 添加Mc物体自身旋转
    /// </summary>
    public void AddMcSelfRotateAnim()
    {

        // Only direct children are scanned, and any child whose name contains "tw_" gets
        // Tw_RandomRotate.
        var tt = MapRoot.transform.childCount;
        for (int i = 0; i < tt; i++)
        {
            var tran = MapRoot.transform.GetChild(i);
            if (tran.name.Contains("tw_"))
            {
                tran.gameObject.AddComponentDeleteExist<Implement.Tw_RandomRotate>();
            }

        }


    }

    public void ReInitCurrentSlot()
    {
    }

    public void SaveSituation()
    {
        // OnSceneClose calls this before reparenting the root, so the values are relative to the
        // parent at that moment.
        Position = MapRoot.transform.localPosition;
        Rotation = MapRoot.transform.localRotation;

    }




}
