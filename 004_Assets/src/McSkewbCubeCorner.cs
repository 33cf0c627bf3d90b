/*
 * Lets a player turn Skewb corners by touch and replays turn records, using a ThreadStatic
 * per-thread singleton. InitData fills AuxiliaryPointDic from the model's reference points. Those
 * points later turn a piece's position into the name of the axis it turns about. A pick or drag
 * chooses pickGo, and the drag's direction gives ±120 degrees. CalculateBeforeUpdate then writes a
 * DtoPathOfMc and queues it on StaticRotateUpdate. Before each turn, the pieces around the chosen
 * corner are parented under it, so that one RotateAround moves them all. DetachChildrens hands
 * them back to McRoot once the turn is done.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;

using Mc.AbsBaseClass;
using Mc;

using UnityEngine;
using Implement;
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using Velmelor.Extend;
using Velmelor.Frame;


/// <summary>
/// 这个类应该实现，metManager用的事件，针对自己的旋转数据，
/// 其次实现 旋转源数据传回控制群，控制群处理完为操作元素，
/// 返回后逻辑上实现位置更改
/// </summary>
public class McSkewbCubeCorner : AbsRotateCorner, ISkewbCube
{
    /// <summary>
    /// Maps 14 reference point names to world positions. Each entry starts at zero and is filled by
    /// ReadAuxiliaryPos, so lookups are only meaningful after InitData.
    /// </summary>
    Dictionary<string, Vector3> AuxiliaryPointDic;
    /// <summary>
    /// Distance between the top and bottom face points. AttachChildrens uses it to find
    /// neighbouring corners, and it also sets halfDiagonal.
    /// </summary>
    float cubeDiameter;
    float halfDiagonal;

    protected override void InitData()
    {
        ReadAuxiliaryPos();

        // Turn records replayed through the base class are routed to GetCurrentRotate. That method
        // resolves the axis and attaches neighbours for each record.
        calculateBeforeRotate = this.GetCurrentRotate;
    }

    public McSkewbCubeCorner()
    {
        // The key set is fixed here. ReadAuxiliaryPos only overwrites the values, so every key
        // needs a matching "reference/" child under McRoot.
        var aux = new Dictionary<string, Vector3>();
        aux.Add("Topface_p", Vector3.zero);
        aux.Add("BotCorner21_p", Vector3.zero);
        aux.Add("Leftface_p", Vector3.zero);
        aux.Add("BotCorner22_p", Vector3.zero);
        aux.Add("TopCorner22_p", Vector3.zero);
        aux.Add("BotCorner11_p", Vector3.zero);
        aux.Add("Bottomface_p", Vector3.zero);
        aux.Add("Rightface_p", Vector3.zero);
        aux.Add("BotCorner12_p", Vector3.zero);
        aux.Add("Frontface_p", Vector3.zero);
        aux.Add("TopCorner11_p", Vector3.zero);
        aux.Add("TopCorner21_p", Vector3.zero);
        aux.Add("TopCorner12_p", Vector3.zero);
        aux.Add("Backface_p", Vector3.zero);

        AuxiliaryPointDic = aux;
    }

    [ThreadStatic]
    static McSkewbCubeCorner _instance = null;
    public static McSkewbCubeCorner Instance
    {
        // Because the field is ThreadStatic, each thread that reads Instance builds and keeps its
        // own object.
        get { return _instance ?? (_instance = new McSkewbCubeCorner()); }
    }

    GameObject pickGo;
    GameObject dragGo;
    GameObject hoverGo;
    CurrentEffective currentEffective;
    string CurrentAxisName;
    Vector3 CurrentAxis;
    /// <summary>
    /// Maximum distance, in world units, at which a piece's p point counts as sitting on a
    /// reference point or at a neighbour distance.
    /// </summary>
    const float attachTolerance = 5;

    public void ReadAuxiliaryPos()
    {
        // The keys are copied to a list first, because assigning dictionary values while
        // enumerating Keys directly would invalidate the enumerator.
        var aux = AuxiliaryPointDic.Keys.ToList();
        aux.ForEach(key =>
        {
            var date = McRoot.transform.FindChild("reference/" + key).position;
            AuxiliaryPointDic[key] = date;
        });

        cubeDiameter = Vector3.Distance(AuxiliaryPointDic["Topface_p"], AuxiliaryPointDic["Bottomface_p"]);
        // Example: with cubeDiameter 100, halfDiagonal = 1.4142 * 100 / 2 ≈ 70.71. On a cube with
        // edge d, a vertex lies d from its neighbouring vertices and d·√2/2 from the centres of
        // its own faces.
        halfDiagonal = (float)Math.Sqrt(2) * cubeDiameter / 2f;
    }

    public override void SetSelfRotateCell()
    {
        mcRotateManager.CoreCell.SendGestrue();
    }


    public override void BeforeFightInit()
    {
    }



    #region 如果是自己操作需要的函数

    protected override void OnTouchDown(Rycommon.Event.RyEventData eventData)
    {
        var g = eventData.Data as Gesture;
        if (g == null || g.pickedObject == null || !isTouchEffectAbleOnCurrentRotate) return;

        // Highlights the parent of the touched mesh, since the touched object is a child of the
        // piece.
        FindSonBaseMeshRednerer(g.pickedObject.transform.parent);
    }

    protected override void FindSonBaseMeshRednerer(GameObject go)
    {
        if (!isTouchEffectAbleOnCurrentRotate) return;
        if (!mcRotateManager.IsAllowStart) return;
        if (go.name.Contains("Corner"))
        {
            // A corner is highlighted through its corner_base child's MeshRenderer, while faces
            // use the base class lookup.
            var transform = go.transform.FindChild("corner_base");
            var meshRenderer = transform.gameObject.GetComponent<MeshRenderer>();

            AddToMrListAndEffect(meshRenderer);
        }
        else if (go.name.Contains("face"))
            base.FindSonBaseMeshRednerer(go);
    }

    public override void OnPick(Rycommon.Event.RyEventData eventData)
    {
        var g = eventData.Data as GameObject;
        if (g == null)
            return;

        // While a turn is running, pickGo and the mode keep their earlier values, and only the
        // highlight call below runs.
        if (!mcRotateManager.CheckRotating())
        {
            pickGo = g.transform.parent.gameObject;
            // Touching a face only arms Pick mode, so a later drag onto a corner picks what turns.
            // Touching a corner arms Execute directly.
            if (g.name.Contains("face"))
            {
                currentEffective = CurrentEffective.Pick;
            }
            else if (g.name.Contains("Corner"))
            {
                currentEffective = CurrentEffective.Execute;
            }
        }

        this.FindSonBaseMeshRednerer(pickGo);
    }

    public override void OnDrag(Rycommon.Event.RyEventData eventData)
    {
        var gesture = eventData.Data as Gesture;
        Transform lastPickGo = gesture.pickedObject == null ? null : gesture.pickedObject.transform.parent;
        var hover = gesture.GetCurrentPickedObject();
        var hoverPick = hover == null ? null : hover.transform.parent.gameObject;

        if (mcRotateManager.CheckRotating()) return;


        // In Pick mode, hovering over a different corner makes that corner the turning piece.
        if (currentEffective == CurrentEffective.Pick && hoverPick != null && hoverPick != lastPickGo && hoverPick.name.Contains("Corner"))
        {
            pickGo = hoverPick;
            currentEffective = CurrentEffective.Execute;
        }

        if (currentEffective == CurrentEffective.Execute)
        {
            var center = Camera.main.WorldToScreenPoint(pickGo.GetSonP_Posstion());
            // The Vector2 operands become Vector3 with z = 0, so cross.z = ax*by − ay*bx gives the
            // drag's turning sense about the corner's screen point. Example: the centre is at
            // (0,0), the start at (10,0) and the current point at (0,10). Then cross.z = 100 > 0,
            // which gives −120.
            var cross = Vector3.Cross(gesture.startPosition - new Vector2(center.x, center.y),
                gesture.position - new Vector2(center.x, center.y));
            CurrentRotation = cross.z < 0 ? 120 : -120;
            CalculateBeforeUpdate();
            // Resetting to None makes one drag produce one turn, until the next pick re-arms it.
            currentEffective = CurrentEffective.None;
        }
    }
    public override void RequestBreakInit(bool isNeedToMoveIndex=true, Action callBack = null)
    {
        // When a turn is playing and starting is not allowed, the running loop is paused first.
        // isRotating is cleared and callBack runs only once the pause completes. Otherwise
        // callBack runs at once.
        if (mcRotateManager.isMcRotating && !mcRotateManager.IsAllowStart)
        {
            var ul = mcRotateManager.GetCurrentUDL();
            ul.SetPauseAction(null, () =>
            {
                isRotating = false;
                if (callBack != null) callBack();
            });
            ul.Pause(isNeedToMoveIndex);
        }
        else
        {
            if (callBack != null) callBack();
        }
    }
    #endregion

    #region  各种重载的旋转

    public override void CalculateBeforeUpdate()
    {
        // First throws if no reference point lies within attachTolerance of the picked piece's p
        // point. The matched point's world position becomes CurrentAxis.
        var pair = AuxiliaryPointDic.First(kvp => Vector3.Distance(pickGo.GetSonP_Posstion(), kvp.Value) < attachTolerance);

        CurrentAxisName = pair.Key;
        CurrentAxis = AuxiliaryPointDic[CurrentAxisName];
        CurrentRotatePart = pickGo;

        var dto = WriteDtoPathofMc();

        // In a socket match the same record is also sent out as an event before it plays locally.
        if (mcRotateManager.isOnSocketFight)
        {
            this.ExIssueEvent(EventCode.Logic_Mc_CurrentDrag_DtoPathOfMc, dto);
        }

        var list = new List<DtoPathOfMc>() { dto };

        // A one-entry update loop plays the drag turn. Before each step it calls
        // OnClickButtonStartPlaying when starting is disallowed or play is paused. After the step
        // it detaches the pieces, appends the record to PathOfPlay_list and raises the move event.
        var ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(list, RotateSpeed).SetCalBeforeRotate(BeforeRotate_DragTrun).SetEachRotateAction(re =>
        {
            //setcal defualtbeforethrd 前需要的判断
            if (!mcRotateManager.IsAllowStart || mcRotateManager.IsAllPause
                || mcRotateManager.isPausePlay)
            {
                //收到了书写路径 但不允许播放只好强暂停
                ViewPlayClassic.Instance.OnClickButtonStartPlaying();
            }

        }, dpm =>
        {
            DetachChildrens();
            mcRotateManager.PathOfPlay_list.Add(dto);

            this.IssMoveEventAndJudge(dpm);
        }).Init();
        // The loop ID is stored with the manager, which holds the IDs of the loops this class
        // starts.
        mcRotateManager.SaveRotateID(ul.ID);
    }

    protected override void InitPathUpdate()
    {
    }

    protected override void DoNextInitPath()
    {
    }

    protected override void InitCorner(string CornerName)
    {
    }

    public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
    {
        // Nothing is recorded here; this only delegates to the instant turn.
        RotateNoRember(dtoPathOfMc);
    }

    public override void ShowInitPath(int customRotateSpeed = 0)
    {
        base.ShowInitPath(customRotateSpeed);

        // Plays InitPathList at InitRotateSpeed. Touch stays disabled and isRotating stays true
        // from the first step until the last. Each finished record is copied to
        // ActuallyInitPathList, and AllowStart runs at the end.
        var ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(
            InitPathList, InitRotateSpeed)
            .SetCalBeforeRotate(BeforeRotate_SelfTrun)
            .SetEachRotateAction(null, re =>
            {
                DetachChildrens();
                mcRotateManager.ActuallyInitPathList.Add(re);
            }).SetEdgeAction(() =>
            {
                isRotating = true;
                RequestSetTouchEffectAble(false);
            }, () =>
            {
                isRotating = false;
                AllowStart();
            })
            .Init();
        mcRotateManager.SaveRotateID(ul.ID);
    }

    public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
    {
        var _ = GetCurrentRotate(dtoPathOfMc);
        AttachChildrens();
        // Applies the whole turn at once about the world origin, with no animation. The neighbours
        // attached by GetCurrentRotate turn along with the corner.
        CurrentRotatePart.transform.RotateAround(Vector3.zero, CurrentAxis, CurrentRotation);
        DetachChildrens();
    }

    RotateElement GetCurrentRotate(DtoPathOfMc pathOfMc)
    {
        // CornerName holds "pieceName,axisString", for example "TopCorner11,+=+=-".
        string[] pathOfMcArray = pathOfMc.CornerName.Split(',');

        Vector3 pos = mcRotateManager.McRotateDictionary[pathOfMcArray[0]].Corner.GetSonP_Posstion();
        var pair = AuxiliaryPointDic.First(kvp => Vector3.Distance(pos, kvp.Value) < attachTolerance);
        CurrentAxisName = pair.Key;

        Vector3 currentV3 = AuxiliaryPointDic[CurrentAxisName];
        // The turning part is the Corner piece whose p point lies within 5 units of the matched
        // reference point. It is not necessarily the piece named in the record.
        CurrentRotatePart = mcRotateManager.McRotateDictionary.Values.Select(cd => cd.Corner).Where(c => c.name.Contains("Corner")).First(c =>
        {
            return Mathf.Abs(Vector3.Distance(c.GetSonP_Posstion(), currentV3)) < 5f;
        });
        // The axis comes from the encoded string, so each component is 0 or ±50.
        CurrentAxis = StringToAxis(pathOfMcArray[1]);
        CurrentRotation = pathOfMc.Rotation;

        dragGo = GetRotateObjectByName(pathOfMcArray[0]);

        AttachChildrens();
        // The pivot is the world origin, and the attached neighbours are already parented to
        // CurrentRotatePart.
        return new RotateElement(CurrentRotatePart, CurrentRotation, CurrentAxis, Vector3.zero);
    }

    DtoPathOfMc WriteDtoPathofMc()
    {
        return new DtoPathOfMc()
        {
            CornerName = CurrentRotatePart.name + "," + AxisToString(CurrentAxis),
            Rotation = CurrentRotation
        };
    }

    public override bool RequestRotate(DtoPathOfMc dtoPathOfMc,
       Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
    {
        if (isRotating) return false;

        var list = new List<DtoPathOfMc>() { dtoPathOfMc };

        return RequestRotate(list, onEachFinish, onWholeRotateFinish, speed);
    }
    protected override bool RequestRotate(List<DtoPathOfMc> list
        , Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
    {
        if (isRotating) return false;

        // A speed of 0 falls back to RotateSpeed. isRotating is true during each step and false
        // after it, which blocks new requests only while a step is running.
        var ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(list, speed == 0 ? RotateSpeed : speed)
            .SetCalBeforeRotate(GetCurrentRotate)
                .SetEachRotateAction(re =>
                {
                    isRotating = true;
                }, dto =>
                {
                    isRotating = false;
                    DetachChildrens();
                    if (onEachFinish != null) onEachFinish();
                }).SetEdgeAction(null, () =>
                {
                    if (onWholeRotateFinish != null) onWholeRotateFinish();
                }).Init();
        mcRotateManager.SaveRotateID(ul.ID);

        return true;
    }
    #endregion

    #region 旋转时 的 缠绕关系

    public override void AttachChildrens()
    {
        // Throws KeyNotFoundException if CurrentAxisName was cleared and not set again by a pick
        // or a replayed record.
        Vector3 currentV3 = AuxiliaryPointDic[CurrentAxisName];

        FindSonBaseMeshRednerer(CurrentRotatePart);

        foreach (var go in mcRotateManager.McRotateDictionary.Values.Select(cd => cd.Corner))
        {
            var pos = go.GetSonP_Posstion();

            bool toJudge;
            // Faces at halfDiagonal and corners at cubeDiameter from the axis point, give or take
            // attachTolerance, are treated as turning with the chosen corner.
            if (go.name.Contains("face"))
            {
                toJudge = Math.Abs(Vector3.Distance(currentV3, pos) - halfDiagonal) < attachTolerance ? true : false;
            }
            else if (go.name.Contains("Corner"))
                toJudge = Math.Abs(Vector3.Distance(currentV3, pos) - cubeDiameter) < attachTolerance ? true : false;
            else
                toJudge = false;

            if (toJudge)
                Attach_Using(go, CurrentRotatePart);
        }
    }

    void Attach_Using(GameObject needToAttach, GameObject attachTo)
    {
        // Reparenting keeps the child's world position, so the piece only moves when its new
        // parent rotates.
        needToAttach.transform.parent = attachTo.transform;
        if (isTouchEffectAbleOnCurrentRotate)
        {
            FindSonBaseMeshRednerer(needToAttach);
        }
    }

    public override void DetachChildrens()
    {
        // Pieces named p, or containing "base" or "_", are a corner's own children. Every other
        // child is a neighbour attached for a turn.
        mcRotateManager.McRotateDictionary.Values.Select(cornerDetail => cornerDetail.Corner).Where(c => c.name.Contains("Corner")).ToList().ForEach(item =>
        {
            // Children are collected before reparenting, because moving them inside the index loop
            // would shrink childCount and skip entries.
            var listTrans = new List<Transform>();
            for (int i = 0; i < item.transform.childCount; i++)
            {
                var trans = item.transform.GetChild(i);
                if (!trans.name.Equals("p") && !trans.name.Contains("base") && !trans.name.Contains("_"))
                    listTrans.Add(trans);
            }

            listTrans.ForEach(item2 =>
            {
                item2.transform.parent = McRoot.transform;
            });
        });

        // Clearing the axis name means the next attach must be preceded by a new axis lookup.
        CurrentAxisName = string.Empty;
        RecoveryOriMAfterTouchEffect();
    }
    #endregion

    #region 反射工具函数
    /// <summary>
    /// Corner = "Corner",Vector3是轴
    /// </summary>
    string AxisToString(Vector3 vector3)
    {
        string str = string.Empty;

        // Each component is reduced to "0", "+" or "-", using a dead zone of ±0.5, and joined with
        // "=".
        str += JudgePlusMinus(vector3.x) + "=";
        str += JudgePlusMinus(vector3.y) + "=";
        str += JudgePlusMinus(vector3.z);
        return str;

    }

    Vector3 StringToAxis(string s)
    {
        string[] sArray = s.Split('=');
        Vector3 vector3 = new Vector3(JudgePlusMinus(sArray[0]),
            JudgePlusMinus(sArray[1]), JudgePlusMinus(sArray[2]));
        return vector3;

    }

    float JudgePlusMinus(string s)
    {
        // Decodes one axis sign to 0, 50 or −50. Any other text is logged and read as 0.
        if (s.Equals("0")) return 0;
        if (s.Equals("+")) return 50;
        if (s.Equals("-")) return -50;

        RyDebuger.LogError("这个{0}并不符合规格".F(s));
        return 0f;
    }

    string JudgePlusMinus(float fnum)
    {
        // Values with absolute size below 0.5 count as zero.
        if (Mathf.Abs(fnum) < 0.5) return "0";

        if (fnum > 0) return "+";
        else return "-";
    }


    public DtoPathOfMc CreatDtoPathOfMc(string cornerName, int rotation)
    {
        DtoPathOfMc dpm = new DtoPathOfMc();
        // The axis string comes from the named piece's own p point position.
        var axis = AxisToString(mcRotateManager.McRotateDictionary[cornerName].Corner.GetSonP_Posstion());
        dpm.CornerName = cornerName + "," + axis;
        dpm.Rotation = rotation;
        return dpm;
    }
    #endregion
}
