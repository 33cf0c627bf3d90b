/*
 * Turns touch gestures on a 3x3 ghost cube into turns and carries them out. Each piece is wrapped
 * in an element that keeps its "base" and "p" children and its kind, keyed by object name. Pick,
 * hover and drag events move a small state machine from None to Drag. The drag then becomes a move
 * string "<piece>=<sign><axis>" that CalElement decodes before each turn. That decoding sets the
 * shared CurrentRotatePart and axis fields, reparents the pieces in the turning plane under the
 * piece's "p" child, and after the rotation DetachChildrens moves them back.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.Mc.AbsBaseClass;
using Mc.AbsBaseClass;
using Velmelor.Frame;
using Rycommon.Debug;
using Rycommon.Event;
using Share_mc;
using UnityEngine;

public class Mc3x3GhostCubeCorner:AbsRotateCorner
{

    /// <summary>
    /// A separate lazily built instance exists on each thread.
    /// </summary>
    [ThreadStatic] static Mc3x3GhostCubeCorner _instance;


    /// <summary>
    /// Gesture state: None, then Pick, optionally Hover, then Drag. It is reset to None after a
    /// move is sent or a hover path fails.
    /// </summary>
    private CurrentEffective _currentEffective;
    //pick 物体
    private Mc3x3GhostCubeNS.Mc3x3GhostCubeSingleElement PickElement;
    //hover 物体
    private Mc3x3GhostCubeNS.Mc3x3GhostCubeSingleElement HoverElement;
    //drag 物体
    private Mc3x3GhostCubeNS.Mc3x3GhostCubeSingleElement DragElement;

    /// <summary>
    /// Axis of the current turn, set by CalElement and used by AttachChildrens to find pieces in
    /// the same plane.
    /// </summary>
    private Vector3Direction CurrentAxisDirection;

    /// <summary>
    /// Signed axis text of the current turn, such as "+Y", sent with the attach list for
    /// endless-mode checks.
    /// </summary>
    private string _CurrentAxis;

    //魔方单个元素的字典
    public Dictionary<string, Mc3x3GhostCubeNS.Mc3x3GhostCubeSingleElement> SDElementDic = new Dictionary<string,Mc3x3GhostCubeNS.Mc3x3GhostCubeSingleElement>();

    public static Mc3x3GhostCubeCorner Instance
    {
        get { return _instance ?? (_instance = new Mc3x3GhostCubeCorner()); }
    }



    /// <summary>
    /// Rebuilds the element dictionary from every piece, keyed by GameObject name, so ToDictionary
    /// throws on duplicate names. CalElement is set to run before every rotation so each queued
    /// move finds its parts first.
    /// </summary>
    protected override void InitData()
    {
        SDElementDic =
            mcRotateManager.McRotateDictionary.Values.Select(cd => cd.Corner)
                .ToDictionary(cd => cd.name, cd => new Mc3x3GhostCubeNS.Mc3x3GhostCubeSingleElement(cd));
        calculateBeforeRotate = CalElement;

    }

    public override void SetSelfRotateCell()
    {
        mcRotateManager.CoreCell.SendGestrue();
    }

    public override void BeforeFightInit()
    {
    }

    #region 点击拖拽事件
    /// <summary>
    /// The hit object is a child mesh, so its parent's name is the dictionary key. Corner pieces
    /// cannot start a gesture, and picks are ignored while a turn is running.
    /// </summary>
    public override void OnPick(RyEventData eventData)
    {
        var pedGo = eventData.Data as GameObject;

        if (pedGo != null && !isRotating)
        {
            var eleName = pedGo.transform.parent.name;

            if (SDElementDic.ContainsKey(eleName) &&
                SDElementDic[eleName].ElementType != Mc3x3GhostCubeNS.GhostCubeElementType.Corner)
            {
                PickElement = SDElementDic[eleName];

                _currentEffective = CurrentEffective.Pick;

                RyDebuger.LogError("Pick:" + PickElement.ParentGo.name);
            }
        }
    }

    public override void OnDrag(RyEventData eventData)
    {
        if (isRotating)
            return;

        var gesture = eventData.Data as Gesture;

        var pedGo = gesture.GetCurrentPickedObject();

        // From Hover, only an edge that lies in one plane with the picked edge and the hovered
        // corner starts a drag.
        if (_currentEffective == CurrentEffective.Hover)
        {
            if (pedGo == null)
                return;

            pedGo = pedGo.transform.parent.gameObject;

            if (SDElementDic.ContainsKey(pedGo.name) &&
                SDElementDic[pedGo.name].ElementType == Mc3x3GhostCubeNS.GhostCubeElementType.Edge)
            {
                DragElement = SDElementDic[pedGo.name];

                if (JudgeThreeElementSamePlane(PickElement, HoverElement, DragElement))
                {
                    _currentEffective = CurrentEffective.Drag;
                    RyDebuger.LogError("Drag:" + DragElement.ParentGo.name);
                }
            }
        }

        if (_currentEffective == CurrentEffective.Pick && pedGo != null)
        {
            pedGo = pedGo.transform.parent.gameObject;

            if (!SDElementDic.ContainsKey(pedGo.name))
            {
                return;
            }
            //Hover
            if (SDElementDic[pedGo.name].ElementType == Mc3x3GhostCubeNS.GhostCubeElementType.Corner &&
                PickElement.ElementType == Mc3x3GhostCubeNS.GhostCubeElementType.Edge)
            {
                HoverElement = SDElementDic[pedGo.name];
                _currentEffective = CurrentEffective.Hover;

                RyDebuger.LogError("Hover:" + HoverElement.ParentGo.name);
                //Drag
            }
                

            else if (!pedGo.name.Equals(PickElement.ParentGo.name))
            {
                DragElement = SDElementDic[pedGo.name];

                // Edge is 2 and Center is 3, so only an edge-center pair sums to 5 and starts a
                // direct drag.
                if ((int) DragElement.ElementType + (int) PickElement.ElementType == 5)
                {
                    _currentEffective = CurrentEffective.Drag;
                    RyDebuger.LogError("Drag:" + DragElement.ParentGo.name);
                }
            }
        }

        if (_currentEffective == CurrentEffective.Drag)
        {
            var dto = new DtoPathOfMc();

            // Without a hover, the cross product of the two "p" positions is perpendicular to
            // both, so its main component gives the turn axis and its sign gives the direction.
            if (HoverElement == null)
            {
                var crossV3 = Vector3.Cross(PickElement.SonPGo.transform.position, DragElement.SonPGo.transform.position);

                var axis = crossV3.GetVector3DirectionSingleNotZeroDirection(1f);

                var direction = crossV3.GetDirection(axis);

                dto.CornerName = PickElement.ParentGo.name + "=" + (direction > 0 ? "+" : "-") + axis;

                dto.Rotation = 90;
            }
            else
            {
                // A None result means the three points are not in one plane, so the gesture is
                // dropped.
                var axisV3 = McUsing.GetSamePlaneDirection_OnCube(PickElement.SonPGo.transform.position,
                    HoverElement.SonPGo.transform.position,
                    DragElement.SonPGo.transform.position);
                
                

                if (axisV3 != Vector3Direction.None)
                {
                    // The cross product of the path's two legs, pick to hover and then hover to
                    // drag, tells which way the path turns around the axis.
                    var crossV3 = Vector3.Cross(
                        (HoverElement.SonPGo.transform.position - PickElement.SonPGo.transform.position),
                        (DragElement.SonPGo.transform.position - HoverElement.SonPGo.transform.position));

                    var direction = McUsing.GetDirection(crossV3, axisV3);

                    _CurrentAxis = (direction > 0 ? "+" : "-") + axisV3;

                    dto.CornerName = PickElement.ParentGo.name + "=" + _CurrentAxis;

                    dto.Rotation = 90;
                }
                else
                {
                    HoverElement = null;
                    _currentEffective = CurrentEffective.None;
                    return;
                }
            }



            //请求动画旋转
            if (!mcRotateManager.IsAllowStart || mcRotateManager.IsAllPause || mcRotateManager.isPausePlay)
            {
                ViewPlayClassic.Instance.OnClickButtonStartPlaying();
            }

            HoverElement = null;

            _currentEffective = CurrentEffective.None;

            // The move is added to the play path and the move event is sent only after the
            // rotation finishes. If a turn is already running, RequestRotate returns false and
            // nothing is recorded.
            RequestRotate(dto, () =>
            {
               mcRotateManager.PathOfPlay_list.Add(dto);
                IssMoveEventAndJudge(dto);
            });
           
        }
    }

    #endregion


    /// <summary>
    /// Every other piece whose "p" coordinate along the turn axis is within 0.1 of the target's is
    /// reparented under the target's "p", so it turns with the target. Corners move too but are
    /// left out of the attach list, and that list starts with the turning piece itself.
    /// </summary>
    public override void AttachChildrens()
    {
        var list = new List<string>();

        list.Add(CurrentRotatePart.name);

        var target = SDElementDic[CurrentRotatePart.name];

        var referPos = McUsing.GetDirection(target.SonPGo.transform.position, CurrentAxisDirection);

        var elementOnSamePlane =
            SDElementDic.Values.Where(
                cd =>
                    (cd.ParentGo != CurrentRotatePart &&
                     McUsing.FloatEqual(
                         McUsing.GetDirection(cd.SonPGo.transform.position, CurrentAxisDirection),
                         referPos, 0.1f)));

        foreach (var cd in elementOnSamePlane)
        {
            cd.ParentGo.transform.parent = target.SonPGo.transform;
            if (cd.ElementType != Mc3x3GhostCubeNS.GhostCubeElementType.Corner)
            {
                list.Add(cd.ParentGo.name);
            }
            FindSonBaseMeshRednerer(cd.ParentGo);
        }



        SendEndLessModeAttachData(list, _CurrentAxis);
    }

    /// <summary>
    /// Looks the object up by name and sends its "base" renderer to the touch effect.
    /// </summary>
    protected override void FindSonBaseMeshRednerer(GameObject go)
    {
        var mr = SDElementDic[go.name].BaseGo.GetComponent<MeshRenderer>();

        AddToMrListAndEffect(mr);
    }

    protected override void OnTouchDown(RyEventData eventData)
    {
        var gesture = eventData.Data as Gesture;

        if (gesture != null && (gesture.pickedObject != null && isTouchEffectAbleOnCurrentRotate))
        {
            // Passes the parent because the picked object is the piece's child mesh.
            FindSonBaseMeshRednerer(gesture.pickedObject.transform.parent);
        }
    }

    public override void DetachChildrens()
    {
        var target = SDElementDic[CurrentRotatePart.name];

        var childCount = target.SonPGo.transform.childCount;

        // The children are copied out first, because reparenting inside the index loop would
        // change childCount and shift the indexes.
        var list = new List<GameObject>();
        for (var i = 0; i < childCount; i++)
        {
            var child = target.SonPGo.transform.GetChild(i);

            list.Add(child.gameObject);
        }
        list.ForEach(go=>go.transform.parent = CurrentRotatePart.transform.parent);
        RecoveryOriMAfterTouchEffect();
    }

    public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
    {
        // CalElement attaches the plane's pieces. RotateAround then turns them at once without
        // animation, and DetachChildrens returns them to the root.
        var element = CalElement(dtoPathOfMc);


        CurrentRotatePart.transform.RotateAround(element.Point, element.Axis, element.Rotation);
        DetachChildrens();
    }

    public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
    {
        RotateAndRember(dtoPathOfMc);

    }

    public override void CalculateBeforeUpdate()
    {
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

    /// <summary>
    /// Wraps one move in a list and refuses it while a turn is running.
    /// </summary>
    public override bool RequestRotate(DtoPathOfMc dtoPathOfMc, Action onEachFinish = null,
        Action onWholeRotateFinish = null, int speed = 0)
    {
        if (isRotating)
        {
            return false;
          
        }

        var dtoes = new List<DtoPathOfMc>(){dtoPathOfMc};
        return RequestRotate(dtoes,onEachFinish,onWholeRotateFinish,speed);
    }

    protected override bool RequestRotate(List<DtoPathOfMc> list, Action onEachFinish = null,
        Action onWholeRotateFinish = null, int speed = 0)
    {
        if (isRotating)
        {
            return false;
        }

        // Each step sets isRotating at its start. At its end it clears isRotating, detaches the
        // pieces, and calls onEachFinish. The whole-list callback runs after the last step.
        var uplist =
            StaticRotateUpdate.Instance.CreatUL(list, speed == 0 ? RotateSpeed : speed)
                .SetCalBeforeRotate(calculateBeforeRotate)
                .SetEachRotateAction(re => isRotating = true, f =>
                {
                    isRotating = false;
                    DetachChildrens();
                    if (onEachFinish != null)
                        onEachFinish();
                })
                .SetEdgeAction(null, () =>
                {
                    if (onWholeRotateFinish != null)
                        onWholeRotateFinish();
                })
                .Init();

        // Stores the rotation's ID with the manager.
        mcRotateManager.SaveRotateID(uplist.ID);


        return true;
    }


    public override void ShowInitPath(int customRotateSpeed = 0)
    {
        base.ShowInitPath(customRotateSpeed);

        // Plays InitPathList at InitRotateSpeed and records each move as it is applied. Touch
        // effects and input are off while it plays, and AllowStart is called at the end.
        var uplist =
            StaticRotateUpdate.Instance.CreatUL(InitPathList, InitRotateSpeed)
                .SetCalBeforeRotate(BeforeRotate_SelfTrun)
                .SetEachRotateAction(null, dto =>
                {
                    DetachChildrens();
                    mcRotateManager.ActuallyInitPathList.Add(dto);
                })
                .SetEdgeAction(() =>
                {
                    isRotating = true;
                    RequestSetTouchEffectAble(false);
                }, () =>
                {
                    isRotating = false;
                    AllowStart();
                })
                .Init();

        mcRotateManager.SaveRotateID(uplist.ID);
    }

    /// <summary>
    /// Decodes "&lt;piece&gt;=&lt;sign&gt;&lt;axis&gt;". For example, the second part "+Y" gives
    /// axis Y from Substring(1,1) and pivot 50 from the "+"; "-Y" would give -50. Only one
    /// character is read for the axis. The pivot is put on that axis of a zero vector, and the
    /// plane is attached before the RotateElement is returned.
    /// </summary>
    private RotateElement CalElement(DtoPathOfMc dto)
    {
        var result = dto.CornerName.Split('=');
        CurrentRotatePart = SDElementDic[result[0]].ParentGo;
        _CurrentAxis = result[1];
        CurrentAxisDirection = (Vector3Direction) Enum.Parse(typeof (Vector3Direction), result[1].Substring(1, 1));

        var pivot = result[1].Substring(0, 1).Equals("+") ? 50 : -50;

        var vPos = Vector3.zero.SetDirection(CurrentAxisDirection, pivot);

        AttachChildrens();

        return new RotateElement(CurrentRotatePart, dto.Rotation, vPos, CorePos) ;

    }

    /// <summary>
    /// Starts from X, Y and Z and drops each axis on which a and b differ by more than 1. If all
    /// three remain, a and b are in the same place and the result is false. Otherwise c must match
    /// a within 0.01 on one of the remaining axes. For example, a=(10,0,5) and b=(10,3,5) leave X
    /// and Z, so any c with x=10 passes.
    /// </summary>
    private bool JudgeThreeElementSamePlane(Mc3x3GhostCubeNS.Mc3x3GhostCubeSingleElement a,
        Mc3x3GhostCubeNS.Mc3x3GhostCubeSingleElement b, Mc3x3GhostCubeNS.Mc3x3GhostCubeSingleElement c)
    {
        var list = new List<Vector3Direction>
        {
            Vector3Direction.X,
            Vector3Direction.Y,
            Vector3Direction.Z
        };

        a.SonPGo.transform.position.ForEach(x =>
        {
            if (!x.FloatEqual(b.SonPGo.transform.position.x, 1f))
            {
                list.Remove(Vector3Direction.X);
            }
        },
            y =>
            {
                if (!y.FloatEqual(b.SonPGo.transform.position.y, 1f))
                {
                    list.Remove(Vector3Direction.Y);
                }
            },
            z =>
            {
                if (!z.FloatEqual(b.SonPGo.transform.position.z, 1f))
                {
                    list.Remove(Vector3Direction.Z);
                }
            });

        if (list.Count == 3)
        {
            return false;
        }

        return list.Any(dir => c.SonPGo.transform.position.GetDirection(dir).
            FloatEqual(a.SonPGo.transform.position.GetDirection(dir), 0.01f));
    }
}

#region 魔方鼓鼓

namespace Mc3x3GhostCubeNS
{
    public class Mc3x3GhostCubeSingleElement
    {
        public GameObject ParentGo;

        public GameObject BaseGo;

        public GameObject SonPGo;

        public GhostCubeElementType ElementType;

        /// <summary>
        /// Needs "base" and "p" children. The kind is taken from the name, with "corner" tested
        /// first. A name that matches none of the three keeps the enum default of 0.
        /// </summary>
        public Mc3x3GhostCubeSingleElement(GameObject go)
        {
            ParentGo = go;
            BaseGo = go.transform.FindChild("base").gameObject;
            SonPGo = go.transform.FindChild("p").gameObject;

            if (ParentGo.name.Contains("corner"))
            {
                ElementType = GhostCubeElementType.Corner;
            }
            else if (ParentGo.name.Contains("edge"))
            {
                ElementType = GhostCubeElementType.Edge;
            }
            else if (ParentGo.name.Contains("center"))
            {
                ElementType = GhostCubeElementType.Center;
            }
        }
    }


    /// <summary>
    /// The numbers matter: OnDrag checks that Edge plus Center equals 5.
    /// </summary>
    public enum GhostCubeElementType
    {
        Corner = 1,
        Edge = 2,
        Center = 3
    }
}
#endregion
