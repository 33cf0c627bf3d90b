/*
 * Turns pieces of a puzzle cube in response to touch picks and drags, or to recorded moves written
 * as "partName,axisLetter" with a ±90 rotation. A pick on a face object arms the interaction. A
 * drag onto a second face then sets the axis and direction through EstablishAsixAndRotation, and
 * JudgeCanRotate chooses the piece to turn, refusing the turn if a large piece straddles the
 * turning layer. Each turn, whether animated by StaticRotateUpdate or applied instantly, follows
 * the same order: calculateBR parses the move into the shared current part, axis, rotation and
 * marker fields, AttachChildrens reparents the same-layer pieces under the part's "p" marker, the
 * part is rotated about CorePos, and DetachChildrens returns them to McRoot. InitData must run
 * first, since it sets the axes, the axis dictionary and the calculateBeforeRotate delegate.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.Mc.AbsBaseClass;
using DG.Tweening;
using Velmelor.Extend;
using Velmelor.Frame;
using Rycommon;
using Rycommon.Event;
using UnityEngine;
using Debug = Rycommon.Debug.RyDebuger;

/// <summary>
/// Mc转角
/// </summary>
public class McPocketCubeCorner : AbsBallCubeCorner
{
    /// <summary>
    /// Marked ThreadStatic, so each thread that reads Instance gets its own lazily created object.
    /// </summary>
    [ThreadStatic]
    private static McPocketCubeCorner _instance;
    
    /// <summary>
    /// 当前点击是否有实际效用
    /// </summary>
    private CurrentEffective CurrentEffective;
    
    /// <summary>
    /// Marker objects found under "Cube" in InitData; the position differences of opposite pairs
    /// give the three turning axes.
    /// </summary>
    private GameObject topp, botp, frontp, backp, leftp, rightp;
    
    /// <summary>
    /// 字典的轴参考
    /// </summary>
    private Dictionary<string, Vector3> AxisDic = new Dictionary<string, Vector3>();

    public static McPocketCubeCorner Instance
    {
        get
        {
            return _instance ??
                   (_instance = new McPocketCubeCorner());
        }
    }
    
    /// <summary>
    /// 转一格 旋转面的距离
    /// </summary>
    private const float LONG_DISTANCE = 37.5f;
    
    /// <summary>
    /// 转一角 旋转面的距离
    /// </summary>
    private const float SHORT_DISTANCE = 22.5f;
    
    /// <summary>
    /// 附着的物体
    /// </summary>
    private Transform AttachedTransformP, AttachedTransformPP;

    protected override void InitData()
    {
        var Cube = McRoot.transform.FindChild("Cube");
        topp = Cube.FindChild("topp").gameObject;
        botp = Cube.FindChild("botp").gameObject;
        frontp = Cube.FindChild("frontp").gameObject;
        backp = Cube.FindChild("backp").gameObject;
        leftp = Cube.FindChild("leftp").gameObject;
        rightp = Cube.FindChild("rightp").gameObject;

        // Each axis points from one marker to its opposite, e.g. left minus right for x;
        // ExecuteRotate compares these exact vectors with Equals, so CurrentAxis has to be
        // assigned from these fields or from AxisDic for that match to hold.
        _AxisX = leftp.transform.position - rightp.transform.position;
        _AxisY = topp.transform.position - botp.transform.position;
        _AxisZ = frontp.transform.position - backp.transform.position;

        // Every before-rotate path that calls calculateBeforeRotate depends on this assignment, so
        // those paths fail if used before InitData.
        calculateBeforeRotate = calculateBR;

        // Clearing first lets InitData run again without Add throwing on duplicate keys; the keys
        // are the axis letters used in the second part of a move's CornerName.
        AxisDic.Clear();
        AxisDic.Add("x", _AxisX);
        AxisDic.Add("y", _AxisY);
        AxisDic.Add("z", _AxisZ);
    }

    public override void SetSelfRotateCell()
    {
        mcRotateManager.CoreCell.SendGestrue();
    }

    public override void BeforeFightInit()
    {
    }

    public override void CalculateBeforeUpdate()
    {
    }

    protected override void DoNextInitPath()
    {
    }

    protected override void InitCorner(string CornerName)
    {
    }

    public override void OnPick(RyEventData eventData)
    {
        var go = eventData.Data as GameObject;
        // A new drag is armed only from the idle state while no animation runs, and only for
        // objects whose name contains "face"; the picked face's piece is then highlighted.
        if (CurrentEffective == CurrentEffective.None && isRotating == false && go.name.Contains("face"))
        {
            CurrentEffective = CurrentEffective.Pick;
            AttackTra = go.transform;
            FindSonBaseMeshRednerer(AttackTra.transform.parent);
        }
    }

    public override void OnDrag(RyEventData eventData)
    {
        var gesture = eventData.Data as Gesture;

        var go = gesture.GetCurrentPickedObject();
        // The drag must reach a different face; staying on the picked face or hitting a non-face
        // leaves the state at Pick, so a later drag event can still complete the move.
        if (CurrentEffective == CurrentEffective.Pick
            && go != null
            && go != AttackTra.gameObject
            && go.name.Contains("face"))
        {
            DragTra = go.transform;
            CurrentEffective = CurrentEffective.Execute;
            // ExecuteRotate is passed as a callback and runs only if the axis and layer checks
            // succeed.
            AfterDragEffective(ExecuteRotate);
        }
    }

    public override void ShowInitPath(int customRotateSpeed = 0)
    {
        // Plays InitPathList as self-turns: the start edge marks rotating and disables touch
        // effects for the whole sequence, the end edge returns to idle and allows starting, and
        // each finished step detaches the layer and records the step in ActuallyInitPathList.
        var ul = StaticRotateUpdate.Instance.CreatUL(InitPathList, customRotateSpeed)
            .SetCalBeforeRotate(BeforeRotate_SelfTrun)
            .SetEdgeAction(() =>
            {
                isRotating = true;
                RequestSetTouchEffectAble(false);
            }, () =>
            {
                mcRotateManager.IsAllowStart = true;
                CurrentEffective = CurrentEffective.None;
                isRotating = false;
            })
            .SetEachRotateAction(null,
                (dto) =>
                {
                    DetachChildrens();
                    mcRotateManager.ActuallyInitPathList.Add(dto);
                })
            .Init();
        mcRotateManager.SaveRotateID(ul.ID);
    }

    protected override void SetCurrRotate(string exDesc, int rotation = 0)
    {
    }

    protected override void SetCurrRotate()
    {
    }

    ///旋转事件之后的判断
    private void AfterDragEffective(Action OnAllowRotate = null)
    {
        // Proceeds only when OnDrag or isDtoCanRotate has moved the state to Execute.
        if (CurrentEffective == CurrentEffective.Execute)
        {
            EstablishAsixAndRotation(OnAllowRotate);
        }
    }
    
    /// <summary>
    /// 根据面片名称直接建立
    /// </summary>
    public bool isDtoCanRotate(string pickgo,string pickface,string draggo,string dragface)
    {
        // Builds the same state a pick and drag would, from corner keys and face child names, then
        // runs the checks without starting a turn; CurrentAxis, CurrentRotation and
        // CurrentRotatePart stay set afterwards, and a refused move resets the state to idle.
        AttackTra = RotateDictionary[pickgo].Corner.transform.FindChild(pickface);
        DragTra = RotateDictionary[draggo].Corner.transform.FindChild(dragface);
        CurrentEffective = CurrentEffective.Execute;
        return EstablishAsixAndRotation();
    }

    /// <summary>
    /// （根据面物体）建立轴并判断
    /// </summary>
    private bool EstablishAsixAndRotation(Action OnAllowRotate = null)
    {
        // leftv and rightv are the "p" marker positions of the picked and dragged faces. Each
        // branch pairs a candidate axis with the plane the picked face lies on; the first matching
        // branch wins, so a face that matches two planes takes the earlier one.
        var leftv = AttackTra.FindChild("p").position;
        var rightv = DragTra.FindChild("p").position;
        bool isOK = false;
        // E.g. a picked face at y 37.5 and a dragged face with the same z give axis Z; if the
        // dragged x is greater than the picked x, head and isBigger are both true and the rotation
        // is 90, otherwise -90.
        if (JudgeAxis(leftv.y, rightv.z, leftv.z, Vector3Direction.Z))
        {
            isOK = true;
            CurrentAxis = _AxisZ;
            CurrentRotation = GetEstablishRotation(leftv.y > 0, true, rightv.x, leftv.x);
        }
        else if (JudgeAxis(leftv.x, rightv.z, leftv.z, Vector3Direction.Z))
        {
            isOK = true;
            CurrentAxis = _AxisZ;
            CurrentRotation = GetEstablishRotation(leftv.x > 0, false, rightv.y, leftv.y);
        }
        else if (JudgeAxis(leftv.z, rightv.x, leftv.x, Vector3Direction.X))
        {
            isOK = true;
            CurrentAxis = _AxisX;
            CurrentRotation = GetEstablishRotation(leftv.z > 0, true, rightv.y, leftv.y);
        }
        else if (JudgeAxis(leftv.y, rightv.x, leftv.x, Vector3Direction.X))
        {
            isOK = true;
            CurrentAxis = _AxisX;
            CurrentRotation = GetEstablishRotation(leftv.y > 0, false, rightv.z, leftv.z);
        }
        else if (JudgeAxis(leftv.z, rightv.y, leftv.y, Vector3Direction.Y))
        {
            isOK = true;
            CurrentAxis = _AxisY;
            CurrentRotation = GetEstablishRotation(leftv.z > 0, true, rightv.x, leftv.x);
        }
        else if (JudgeAxis(leftv.x, rightv.y, leftv.y, Vector3Direction.Y))
        {
            isOK = true;
            CurrentAxis = _AxisY;
            CurrentRotation = GetEstablishRotation(leftv.x > 0, false, rightv.z, leftv.z);
        }
        // JudgeCanRotate runs before isOK is checked, so it updates CurrentRotatePart and the
        // attached markers even when no branch matched. On refusal the state returns to None so
        // that a new pick can start.
        if (JudgeCanRotate() && isOK)
        {
            if (OnAllowRotate != null) OnAllowRotate();
            return true;
        }
        else
        {
            CurrentEffective = CurrentEffective.None;
            return false;
        }
    }

    /// <summary>
    /// 判断是否同层
    /// </summary>
    private bool JudgeAxis(float longf, float left, float right, Vector3Direction vectorDirection)
    {
        // As called, longf is the picked face's coordinate on its plane, left is the dragged
        // face's coordinate and right is the picked face's coordinate along the candidate axis;
        // le_p and ri_p are the "pp" markers of the two pieces.
        var le_p = AttackTra.parent.FindChild("pp");
        var ri_p = DragTra.parent.FindChild("pp");

        var LisSmall = AttackTra.parent.name.Contains("small_");
        var RisSmall = DragTra.parent.name.Contains("small_");

        // When exactly one piece is "small_", the small piece's face coordinate must match the
        // other piece's pp coordinate; when neither is small, either cross match is enough; a
        // plain match of the two face coordinates is accepted in every case.
        var bol1 = (LisSmall && !RisSmall) && McUsing.FloatEqual(right, McUsing.GetDirection(ri_p.position, vectorDirection));
        var bol2 = (!LisSmall && RisSmall) && McUsing.FloatEqual(McUsing.GetDirection(le_p.position, vectorDirection), left);
        var bol3 = !LisSmall && !RisSmall && (McUsing.FloatEqual(right, McUsing.GetDirection(ri_p.position, vectorDirection))
                                             || McUsing.FloatEqual(McUsing.GetDirection(le_p.position, vectorDirection), left));
        // The picked face's plane coordinate must match LONG_DISTANCE or SHORT_DISTANCE through
        // AfterABSFloatEqual; its sign is read later as the head flag of GetEstablishRotation.
        return (McUsing.AfterABSFloatEqual(longf, LONG_DISTANCE) || McUsing.AfterABSFloatEqual(longf, SHORT_DISTANCE))
               && (McUsing.FloatEqual(left, right) || bol1 || bol2 || bol3);
    }

    /// <summary>
    /// 执行旋转
    /// </summary>
    private void ExecuteRotate()
    {
        var dto = new DtoPathOfMc();
        string str = string.Empty;
        // The letter is found by exact Vector3 equality against the three axis fields; if none
        // matches, the letter stays empty.
        if (CurrentAxis.Equals(_AxisX))
        {
            str = "x";
        }
        else if (CurrentAxis.Equals(_AxisY))
        {
            str = "y";
        }
        else if (CurrentAxis.Equals(_AxisZ))
        {
            str = "z";
        }
        // The move is encoded as "partName,axisLetter", e.g. a part named A turning about y gives
        // "A,y"; calculateBR splits it on the comma, so a part name containing a comma would break
        // the decoding.
        dto.CornerName = string.Format("{0},{1}", CurrentRotatePart.name, str);
        dto.Rotation = CurrentRotation;

        // In a socket fight the move is broadcast before the local animation starts.
        if (mcRotateManager.isOnSocketFight)
        {
            this.ExIssueEvent(EventCode.Logic_Mc_CurrentDrag_DtoPathOfMc,
                dto);
        }

        // Animates one step, with BeforeRotate_DragTrun re-parsing the dto into the current
        // fields. At step start a stopped or paused game is started through the play button; at
        // step end the layer is detached, the move is recorded in PathOfPlay_list,
        // IssMoveEventAndJudge runs and the state returns to idle.
        var ul = StaticRotateUpdate.Instance.CreatUL(new List<DtoPathOfMc>() {dto}, RotateSpeed)
            .SetCalBeforeRotate(BeforeRotate_DragTrun)
            .SetEachRotateAction((re) =>
            {
                if (!mcRotateManager.IsAllowStart || mcRotateManager.IsAllPause || mcRotateManager.isPausePlay)
                    ViewPlayClassic.Instance.OnClickButtonStartPlaying();
                isRotating = true;
                AttachChildrens();
            }, (dtoPathOfMc) =>
            {
                isRotating = false;
                DetachChildrens();
                mcRotateManager.PathOfPlay_list.Add(dtoPathOfMc);
                IssMoveEventAndJudge(dtoPathOfMc);
                CurrentEffective = CurrentEffective.None;
            })
            .Init();
        mcRotateManager.SaveRotateID(ul.ID);
    }

    /// <summary>
    /// Returns only 90 or -90: it is 90 exactly when head equals ((left - right &gt; 0) ==
    /// isBigger). E.g. head false, isBigger true, left 10 and right -10 give -90; equal left and
    /// right count as not greater.
    /// </summary>
    private int GetEstablishRotation(bool head, bool isBigger, float left, float right)
    {
        int rotation = 0;
        if (head)
        {
            if (left - right > 0 == isBigger)
            {
                rotation = 90;
            }
            else
            {
                rotation = -90;
            }
        }
        else
        {
            if (left - right > 0 == isBigger)
            {
                rotation = -90;
            }
            else
            {
                rotation = 90;
            }
        }
        return rotation;
    }

    private bool JudgeCanRotate()
    {
        // The candidates are the large pieces; names containing "small_" and the "Cube" root are
        // left out.
        var AllCornerCells = mcRotateManager.McRotateDictionary.Values.Select(cd => cd.Corner).Where(go => !go.name.Contains("small_") && !go.name.Equals("Cube")).ToList();

        //抓取有轴相同位置的物体
        if (AttackTra.transform.parent.name.Contains("small_"))
        {
            // A small piece never turns itself: the first large piece whose p or pp lies within 1
            // unit of the small piece's p along the current axis becomes the turning part; if none
            // matches, CurrentRotatePart keeps its previous value.
            var parent_p = AttackTra.transform.parent.FindChild("p").position;

            foreach (var go in AllCornerCells)
            {
                var child_p = go.transform.FindChild("p").position;
                var child_pp = go.transform.FindChild("pp").position;
                bool result = false;

                McUsing.Ergodic(CurrentAxis, () =>
                {
                    result = JudgeByThreeF(child_p.x, child_pp.x, parent_p.x);
                }, () =>
                {
                    result = JudgeByThreeF(child_p.y, child_pp.y, parent_p.y);
                }, () =>
                {
                    result = JudgeByThreeF(child_p.z, child_pp.z, parent_p.z);
                });

                if (result)
                {
                    CurrentRotatePart = go;
                    break;
                }
            }
        }
        else
        {
            // For a large picked piece the turning part defaults to that piece. When the dragged
            // piece is also large and, on the axis's one nonzero component, the picked piece's
            // position from GetSonP_Posstion equals the dragged piece's pp, the dragged piece is
            // turned instead.
            CurrentRotatePart = AttackTra.transform.parent.gameObject;
            var atx_parent = DragTra.parent;
            if (!atx_parent.name.Contains("small_"))
            {
                var atw_p = McUsing.GetSonP_Posstion(AttackTra.parent);
                var atx_pp = atx_parent.FindChild("pp").position;

                if ((McUsing.AfterABSFloatEqual(CurrentAxis.x, 0) && McUsing.AfterABSFloatEqual(CurrentAxis.y, 0) &&
                     McUsing.FloatEqual(atw_p.z, atx_pp.z)) ||
                    (McUsing.AfterABSFloatEqual(CurrentAxis.x, 0) && McUsing.AfterABSFloatEqual(CurrentAxis.z, 0) &&
                     McUsing.FloatEqual(atw_p.y, atx_pp.y)) ||
                    (McUsing.AfterABSFloatEqual(CurrentAxis.y, 0) && McUsing.AfterABSFloatEqual(CurrentAxis.z, 0) &&
                     McUsing.FloatEqual(atw_p.x, atx_pp.x)))
                {
                    CurrentRotatePart = DragTra.transform.parent.gameObject;
                }
            }
        }

        // These two markers define the layer: AttachChildrens compares pieces against both and
        // reparents the layer under P.
        AttachedTransformP = CurrentRotatePart.transform.FindChild("p");
        AttachedTransformPP = CurrentRotatePart.transform.FindChild("pp");

        var p = AttachedTransformP.position;
        var pp = AttachedTransformPP.position;
        // Every large piece must be fully inside or fully outside the turning layer; a single
        // straddling piece refuses the whole turn.
        foreach (GameObject go in AllCornerCells)
        {
            var child_p = go.transform.FindChild("p").position;
            var child_pp = go.transform.FindChild("pp").position;
            bool result = true;

            McUsing.Ergodic(CurrentAxis, () =>
                    {
                        result = JudgeByFourthF(child_p.x, child_pp.x, p.x, pp.x);
                    }
                    , () =>
                    {
                        result = JudgeByFourthF(child_p.y, child_pp.y, p.y, pp.y);
                    }
                    , () =>
                    {
                        result = JudgeByFourthF(child_p.z, child_pp.z, p.z, pp.z);
                    }
                );

            if (!result)
            {
                return false;
            }
        }
        return true;
    }
    
    /// <summary>
    /// 外部请求旋转判断
    /// </summary>
    public bool JudgeCanRotateFromOutside(GameObject go, Vector3Direction direction)
    {
        // Always checks a 90 turn about the given axis, with go treated as the picked face, since
        // JudgeCanRotate reads its parent; any other direction value leaves CurrentAxis unchanged.
        CurrentRotation = 90;
        AttackTra = go.transform;
        switch (direction)
        {
            case Vector3Direction.X:
                CurrentAxis = _AxisX;
                break;
            case Vector3Direction.Y:
                CurrentAxis = _AxisY;
                break;
            case Vector3Direction.Z:
                CurrentAxis = _AxisZ;
                break;
        }
        return JudgeCanRotate();
    }

    /// <summary>
    /// True when the piece's p and pp match the part's p and pp, when its p matches the part's pp,
    /// or when its p is away from the part's p and its pp is away from both. E.g. part p 0, pp 25
    /// and piece p 0, pp -25 fail all three tests, so the turn is refused. A difference of exactly
    /// gap passes neither &lt; nor &gt;.
    /// </summary>
    private bool JudgeByFourthF(float leftF, float rightF, float minusL, float minusR, float gap = 1)
    {
        return (Mathf.Abs(leftF - minusL) < gap && Mathf.Abs(rightF - minusR) < gap)
               ||
               (Mathf.Abs(leftF - minusR) < gap)
               ||
               (Mathf.Abs(leftF - minusL) > gap && Mathf.Abs(rightF - minusR) > gap && Mathf.Abs(rightF - minusL) > gap);
    }

    /// <summary>
    /// True when either marker of a piece lies within gap of the given coordinate.
    /// </summary>
    private bool JudgeByThreeF(float leftF, float rightF, float minus, float gap = 1)
    {
        return Mathf.Abs(leftF - minus) < gap || Mathf.Abs(rightF - minus) < gap;
    }

    protected override RotateElement BeforeRotate_SelfTrun(DtoPathOfMc dtoPathOfMc)
    {
        // Both before-rotate hooks play their own sound, then parse the move through
        // calculateBeforeRotate and attach the layer, so the attached pieces turn with the part.
        PlaySelfTurnSoundEffect();
        var result = calculateBeforeRotate(dtoPathOfMc);
        AttachChildrens();
        return result;
    }

    protected override RotateElement BeforeRotate_DragTrun(DtoPathOfMc dtoPathOfMc)
    {
        PlayDragTurnSoundEffect();
        var result = calculateBeforeRotate(dtoPathOfMc);
        AttachChildrens();
        return result;
    }

    public override void AttachChildrens()
    {
        var list = new List<Transform>();
        foreach (CornerDetail cd in mcRotateManager.McRotateDictionary.Values)
        {
            var childTransform = cd.Corner.transform;
            // Skipping the turning part keeps it from being reparented under its own marker.
            if (childTransform != CurrentRotatePart.transform) //去除被选中的物体
            {
                try
                {
                    // A piece joins the layer when its p coordinate along the current axis equals
                    // the part's p or pp coordinate; errors, such as a piece without a "p" child,
                    // are logged and rethrown.
                    var child_p = childTransform.FindChild("p");
                    McUsing.Ergodic(CurrentAxis,
                        () =>
                        {
                            if (McUsing.FloatEqual(child_p.position.x,
                                    AttachedTransformP.position.x) ||
                                McUsing.FloatEqual(child_p.position.x,
                                    AttachedTransformPP.position.x))
                            {
                                list.Add(childTransform);
                            }
                        }, () =>
                        {
                            if (McUsing.FloatEqual(child_p.position.y,
                                    AttachedTransformP.position.y) ||
                                McUsing.FloatEqual(child_p.position.y,
                                    AttachedTransformPP.position.y))
                            {
                                list.Add(childTransform);
                            }
                        },
                        () =>
                        {
                            if (McUsing.FloatEqual(child_p.position.z,
                                    AttachedTransformP.position.z) ||
                                McUsing.FloatEqual(child_p.position.z,
                                    AttachedTransformPP.position.z))
                            {
                                list.Add(childTransform);
                            }
                        });
                }
                catch (Exception e)
                {
                    Debug.LogError(e);
                    throw;
                }
            }
        }

        //为游戏广播发送的数据列表
        List<String> nameList = new List<string>();
        // The broadcast list starts with the name of the object two levels above the P marker,
        // then adds each attached piece whose name lacks "small".
        nameList.Add(AttachedTransformP.parent.parent.name);

        // Reparenting under P, a child of the turning part, makes the part's rotation carry the
        // whole layer.
        list.ForEach(trans =>
        {
            if(!trans.name.Contains("small"))
                nameList.Add(trans.name);
            //加队友
            trans.parent = AttachedTransformP;
            if (isTouchEffectAbleOnCurrentRotate)
            {
                FindSonBaseMeshRednerer(trans);
            }
        });
        if (isTouchEffectAbleOnCurrentRotate)
        {
            FindSonBaseMeshRednerer(CurrentRotatePart);
        }
        
        // The axis letter is found with a 0.1 tolerance; First throws if CurrentAxis matches none
        // of the three axes.
        SendEndLessModeAttachData(nameList, AxisDic.First(kvp => McUsing.Vector3Equal(kvp.Value, CurrentAxis, 0.1f)).Key);
    }

    public override void DetachChildrens()
    {
        var list = new List<Transform>();
        // The children are copied to a list first because reparenting while indexing would shrink
        // childCount and skip entries.
        for (int i = 0, j = AttachedTransformP.childCount; i < j; i++)
        {
            list.Add(AttachedTransformP.GetChild(i));
        }
        list.ForEach(trans =>
        {
            //离队友,回家
            trans.parent = McRoot.transform;
        });
        // Restores the materials changed by the touch highlight.
        RecoveryOriMAfterTouchEffect();
    }

    private RotateElement calculateBR(DtoPathOfMc dto)
    {
        // Reverses the encoding from ExecuteRotate: parts[0] keys RotateDictionary and parts[1]
        // keys AxisDic, and a missing key throws. It also refreshes the P and PP markers that
        // AttachChildrens and DetachChildrens use.
        var parts = dto.CornerName.Split(',');

        CurrentRotatePart = RotateDictionary[parts[0]].Corner;
        CurrentAxis = AxisDic[parts[1]];
        CurrentRotation = dto.Rotation;

        AttachedTransformP = CurrentRotatePart.transform.FindChild("p");
        AttachedTransformPP = CurrentRotatePart.transform.FindChild("pp");

        // The returned element rotates the part about CorePos.
        return new RotateElement(CurrentRotatePart, CurrentRotation, CurrentAxis, CorePos);
    }

    public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
    {
        // Applies a move instantly with the same attach, rotate and detach order as the animated
        // paths; RotateNoRember does exactly the same.
        calculateBR(dtoPathOfMc);
        AttachChildrens();
        CurrentRotatePart.transform.RotateAround(CorePos, CurrentAxis, CurrentRotation);
        DetachChildrens();
    }

    public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
    {
        RotateAndRember(dtoPathOfMc);
    }

    public DtoPathOfMc GetCurrentEffectiveDtoPathOfMc()
    {
        // Unlike AttachChildrens, the axis lookup here uses exact equality, and First throws if no
        // axis equals CurrentAxis.
        var dto = new DtoPathOfMc
        {
            CornerName = string.Format("{0},{1}", CurrentRotatePart.name,
                AxisDic.First(kvp => kvp.Value.Equals(CurrentAxis)).Key),
            Rotation = CurrentRotation
        };
        return dto;
    }

    public override bool RequestRotate(DtoPathOfMc dtoPathOfMc, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
    {
        // A call made while a turn animates is refused with false.
        if (isRotating)
            return false;
        
        return RequestRotate(new List<DtoPathOfMc>() {dtoPathOfMc}, onEachFinish,onWholeRotateFinish, speed);
    }

    protected override bool RequestRotate(List<DtoPathOfMc> list, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
    {
        if (isRotating)
            return false;
        
        // A speed of 0 falls back to RotateSpeed, and no sound is played. Returning true means
        // only that the sequence was queued: onEachFinish runs after each step is detached, and
        // onWholeRotateFinish runs after the last step.
        var ul = StaticRotateUpdate.Instance.CreatUL(list, speed == 0 ? RotateSpeed : speed)
            .SetCalBeforeRotate(
                dto =>
                {
                    var result = calculateBR(dto);
                    AttachChildrens();
                    return result;
                }
            )
            .SetEachRotateAction(
                (re) => { isRotating = true; },
                (dto) =>
                {
                    isRotating = false;
                    DetachChildrens();
                    if (onEachFinish != null) onEachFinish();
                }
            )
            .SetEdgeAction(null, () =>
            {
                if (onWholeRotateFinish != null)
                {
                    onWholeRotateFinish();
                }
            })
            .Init();
        mcRotateManager.SaveRotateID(ul.ID);
        return true;
    }
    
    /* 初始化路径立即旋转
     */
    protected override RotateElement InitThisPath(DtoPathOfMc dtoPathOfMc)
    {
        // Same as the before-rotate hooks, but without a sound.
        var result = calculateBR(dtoPathOfMc);
        AttachChildrens();
        return result;
    }

    protected override void OnTouchDown(RyEventData eventData)
    {
        var gesture = eventData.Data as Gesture;
        // Highlights the touched face's piece only while touch effects are enabled for the current
        // turn; null gestures and empty picks are ignored.
        if (gesture != null && gesture.pickedObject != null && gesture.pickedObject.name.Contains("face") && isTouchEffectAbleOnCurrentRotate)
        {
            FindSonBaseMeshRednerer(gesture.pickedObject.transform.parent);
        }

    }
}
