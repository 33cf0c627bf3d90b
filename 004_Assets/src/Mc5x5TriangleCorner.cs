/*
 * Drives a rotatable triangular puzzle made of 5×5 pieces. It turns pick and drag gestures into
 * rotations, turns stored path records into rotations, and records what each rotation did. OnPick
 * stores the picked piece and sets CurrentEffect. OnDrag then checks which piece pairs the finger
 * has crossed. From the distances between pieces and the reference corners it picks the part to
 * rotate and a marker piece (recorder). CalculateBeforeUpdate turns that choice into a DtoPathOfMc
 * and queues an animated rotation. Before each turn, calculateBR reparents the affected pieces
 * under the rotating part (AttachChildrens). After the turn, they are detached and the rotation is
 * recorded by name. Every path depends on shared mutable state (PickGo, HoverGo, recorder,
 * CurrentRotatePart, CurrentRotation, R, isRotating), so calls must not overlap.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Implement.Mc.AbsBaseClass;
using Velmelor.Extend;
using Velmelor.Frame;
using UnityEngine;
using Transform = UnityEngine.Transform;
using Debug = UnityEngine.Debug;
using RyEventData = Rycommon.Event.RyEventData;

public class Mc5x5TriangleCorner : AbsTriangleCorner
{
    /// <summary>
    /// Each thread lazily gets its own instance through Instance.
    /// </summary>
    [ThreadStatic] private static Mc5x5TriangleCorner _instance;
    private Material TouchEffectMaterial;
    private Material TouchEffect_OriMaterial;

    /// <summary>
    /// Added to each threshold in DistanceLessThen, so LineLongDistance becomes 69.26352 + 5 =
    /// 74.26352.
    /// </summary>
    private const float DistanceTolerance = 5f;

    private const float HalfCornerDistance = 51.03271f;
    private const float LineLongDistance = 69.26352f;
    private const float LineShortDistance = 32.58025f;

    private const float Center3ToCenterDistance = 12.78926f;
    private const float Center3ToCornerDistance = 46.73639f;
    private const float Center3LineLongDistance = 59.36548f;
    private const float Center3LineShortDistance = 42.49673f;
    private const float Center2ToCornerDistance = 56.54503f;

    /// <summary>
    /// Cleared and filled by nothing shown in this class.
    /// </summary>
    private List<MeshRenderer> mrList = new List<MeshRenderer>();
    /// <summary>
    /// Hard-coded here. Center, Center2, Line, Corner and Corner2 come from the base class.
    /// </summary>
    private const string Center3 = "Center3";


    public Mc5x5TriangleCorner()
    {
        // Loaded once per instance, when the singleton is first created.
        TouchEffectMaterial = Resources.Load<Material>("Model/rebuild/Materials/mc_double_triangle/touch");
    }

    public static Mc5x5TriangleCorner Instance
    {
        // The null-coalescing assignment builds the instance only on first access for the calling
        // thread.
        get { return _instance ?? (_instance = new Mc5x5TriangleCorner()); }
    }

    public override void BeforeFightInit()
    {
    }


    /// <summary>
    /// Holds the rotate part's name with the ReferenceCorner text removed. AttachChildrens sets it
    /// before building dictionary keys and passes it to SendEndLessModeAttachData.
    /// </summary>
    private string CurrentAttachKey = string.Empty;

    /// <summary>
    /// 该方法能获取当前CornerName,CurrentRotatePart,CurrentRotation
    /// 如果是联机对战的玩家（具有开始回合选择权的），还需要广播自己即将发送的信息
    /// </summary>
    public override void CalculateBeforeUpdate()
    {
        DtoPathOfMc dto = new DtoPathOfMc();
        // Builds "recorderName,suffix", where suffix is the rotate part's name minus
        // ReferenceCorner. calculateBR splits on the comma to reverse this, so recorder names must
        // not contain commas.
        dto.CornerName = recorder.name + "," + CurrentRotatePart.name.Replace(ReferenceCorner, string.Empty);
        dto.Rotation = CurrentRotation;
        if (mcRotateManager.isOnSocketFight)
        {
            // Only broadcast during socket play, so the other side receives the same move record.
            this.ExIssueEvent(EventCode.Logic_Mc_CurrentDrag_DtoPathOfMc, dto);
        }

        StaticRotateUpdate instance = RyMonoSingleton<StaticRotateUpdate>.Instance;
        // One-element rotation list at the default RotateSpeed. BeforeRotate_DragTrun runs before
        // the turn, while the two actions below handle the start and end of it.
        UpdateList ul = instance.CreatUL(new List<DtoPathOfMc> {dto}, RotateSpeed)
            .SetCalBeforeRotate(BeforeRotate_DragTrun);

        ul.SetEachRotateAction(re =>
        {
            isRotating = true;
            // A drag made while play has not started or is paused starts play through the classic
            // view's start button.
            if (!mcRotateManager.IsAllowStart || mcRotateManager.IsAllPause || mcRotateManager.isPausePlay)
            {
                Implement.ViewPlayClassic.Instance.OnClickButtonStartPlaying();
            }
        }, pathDto =>
        {
            isRotating = false;
            // Runs before the rotation is recorded, so the pieces are back under their own parents
            // when the manager and the other corners read them.
            DetachChildrens();
            mcRotateManager.AddRotationByName(recorder.name, CurrentRotation);
            // The finished dto is appended to the play path only after the animation completes,
            // not when it is queued.
            mcRotateManager.PathOfPlay_list.Add(pathDto);
            // Also records the rotation on the extra corner pieces that turned with this layer.
            CheckOtherRotation();
            IssMoveEventAndJudge(pathDto);
        });

        ul.Init();

        // The manager keeps the ID of the most recent rotation job.
        mcRotateManager.SaveRotateID(ul.ID);
    }

    public override void OnDrag(RyEventData eventData)
    {
        // Ignores any event whose payload is not a Gesture.
        Gesture g = eventData.Data as Gesture;
        if (g == null) return;
        var curPointObj = g.GetCurrentPickedObject();

        // Names containing "PyraminxEmpty" are skipped. In that case the state is left unchanged,
        // and only the Execute check at the end runs.
        if (curPointObj != null && !curPointObj.name.Contains("PyraminxEmpty"))
        {
            // Hover means a Pick was followed by a second piece (HoverGo), so a third piece now
            // settles the layer.
            if (CurrentEffect == CurrentEffective.Hover)
            {
                // 有HoverGo说明已经PickGo选中
                FindSonBaseMeshRednerer(HoverGo);
                // A move that stays on PickGo or HoverGo changes nothing.
                if (curPointObj.transform.parent.gameObject != PickGo &&
                    curPointObj.transform.parent.gameObject != HoverGo)
                {
                    // The branches match the (PickGo, HoverGo, current piece) kinds in order, and
                    // the first match wins. For example, Center3, then Center2, then Center3 uses
                    // the corner within 51 units of HoverGo.
                    if (PickGo.name.Contains(Center3) && HoverGo.name.Contains(Center2) &&
                        curPointObj.transform.parent.name.Contains(Center3))
                    {
                        DragGo = curPointObj.transform.parent.gameObject;

                        CurrentRotatePart = GetReferenceCorner(HoverGo.GetSonP_Posstion(), 51).Corner;
                        CurrentEffect = CurrentEffective.Execute;
                        recorder = HoverGo;
                    }
                    else if (PickGo.name.Contains(Center3) && HoverGo.name.Contains(Center2) &&
                             curPointObj.transform.parent.name.Contains(Center))
                    {
                        // Uses the corner 55 to 65 units from PickGo, and the newly reached piece
                        // becomes the recorder.
                        DragGo = curPointObj.transform.parent.gameObject;
                        // 6.5固定
                        CurrentRotatePart = GetReferenceCorner(PickGo.GetSonP_Posstion(), 55, 65).Corner;
                        CurrentEffect = CurrentEffective.Execute;
                        recorder = DragGo;
                    }
                    else if (PickGo.name.Contains(Center2) && HoverGo.name.Contains(Center3) &&
                             curPointObj.transform.parent.name.Contains(Line))
                    {
                        // The original PickGo is kept because the _Mid branch still needs it as
                        // the recorder after PickGo has been replaced by the line piece.
                        var tmpPickGo = PickGo;
                        PickGo = curPointObj.transform.parent.gameObject;
                        // A line piece without "_Mid" uses a corner 63 to 73 units away, and the
                        // recorder is then moved to a plain Center piece near that corner.
                        if (!PickGo.name.Contains("_Mid"))
                        {
                            CurrentRotatePart = GetReferenceCorner(PickGo.GetSonP_Posstion(), 63, 73).Corner;
                            CurrentEffect = CurrentEffective.Execute;
                            // 此时应该更正HoverGo为第四层那个
                            AttachSignFourLayer();
                        }
                        else
                        {
                            //第四层不允许旋转
                            CurrentRotatePart = GetReferenceCorner(HoverGo.GetSonP_Posstion(), 56).Corner;
                            // For a _Mid line, the corner is searched for near HoverGo instead,
                            // and the first picked piece stays as the recorder.
                            CurrentEffect = CurrentEffective.Execute;
                            recorder = tmpPickGo;
                        }
                    }
                    else if (PickGo.name.Contains(Center2) && HoverGo.name.Contains(Center) &&
                             curPointObj.transform.parent.name.Contains(Center2))
                    {
                        // The old HoverGo becomes the recorder before HoverGo is replaced by the
                        // new Center2 piece. The corner must then lie 60 to 70 units from both
                        // pieces.
                        recorder = HoverGo;
                        HoverGo = curPointObj.transform.parent.gameObject;
                        // First throws InvalidOperationException when no corner falls in both
                        // bands, so the drag is aborted by an exception rather than ignored.
                        CurrentRotatePart = ReferenceCornersDic.Values.First(value =>
                        {
                            var corPos = value.Corner.transform.position;
                            if ((Vector3.Distance(corPos, PickGo.GetSonP_Posstion()) > 60 &&
                                 Vector3.Distance(corPos, PickGo.GetSonP_Posstion()) < 70) &&
                                (Vector3.Distance(corPos, HoverGo.GetSonP_Posstion()) > 60 &&
                                 Vector3.Distance(corPos, HoverGo.GetSonP_Posstion()) < 70))
                            {
                                return true;
                            }
                            else
                            {
                                return false;
                            }
                        }).Corner;
                        CurrentEffect = CurrentEffective.Execute;
                    }
                    else if (PickGo.name.Contains(Center) && HoverGo.name.Contains(Center2) &&
                             curPointObj.transform.parent.name.Contains(Center3))
                    {
                        // 直接PickGo和HoverGo值颠倒即可
                        recorder = PickGo;
                        // Swaps roles: the old PickGo becomes both recorder and HoverGo, and the
                        // Center3 piece just reached becomes PickGo.
                        HoverGo = PickGo;
                        PickGo = curPointObj.transform.parent.gameObject;
                        CurrentRotatePart = GetReferenceCorner(PickGo.GetSonP_Posstion(), 55, 65).Corner;
                        CurrentEffect = CurrentEffective.Execute;
                    }
                    else
                    {
                        // Any other combination cancels the gesture, so further drag events do
                        // nothing until a new Pick.
                        CurrentEffect = CurrentEffective.None;
                    }
                }
            }
            else if (CurrentEffect == CurrentEffective.Pick)
            {
                // 玩家Pick到了物质不需要操作
                if (PickGo.name.Contains(Corner))
                {
                    // A corner piece rotates as soon as the drag starts. Its CurrentRotatePart was
                    // already set in OnPick.
                    CurrentEffect = CurrentEffective.Execute;
                    recorder = PickGo;
                }
                else if (curPointObj.transform.parent.gameObject != PickGo)
                {
                    // The remaining cases look at the kind of PickGo together with the piece now
                    // under the finger.
                    if (PickGo.name.Contains(Line))
                    {
                        // Dragging from a line onto a Corner2 piece switches the pick to that
                        // Corner2 piece. Its rotate part is then found by its representative name.
                        if (curPointObj.transform.parent.name.Contains(Corner2))
                        {
                            PickGo = curPointObj.transform.parent.gameObject;
                            CurrentRotatePart = GetReferenceCornerByRepresentName(PickGo.name).Corner;
                            CurrentEffect = CurrentEffective.Execute;
                            recorder = PickGo;
                        }
                        else if (curPointObj.transform.parent.name.Contains(Center3) ||
                                 curPointObj.transform.parent.name.Contains(Center2))
                        {
                            // Names containing "2" or "_Mid" take the second branch, which
                            // searches near HoverGo within 56 and uses a Center2 recorder.
                            if (!PickGo.name.Contains("2") && !PickGo.name.Contains("_Mid"))
                            {
                                HoverGo = curPointObj.transform.parent.gameObject;
                                CurrentRotatePart = GetReferenceCorner(PickGo.GetSonP_Posstion(), 63, 73).Corner;
                                CurrentEffect = CurrentEffective.Execute;
                                // 此时应该更正HoverGo为第四层那个
                                AttachSignFourLayer();
                            }
                            else
                            {
                                //第四层不允许旋转
                                // 需要特该方法进一步更正HoverGo的值
                                HoverGo = curPointObj.transform.parent.gameObject;
                                CurrentRotatePart = GetReferenceCorner(HoverGo.GetSonP_Posstion(), 56).Corner;
                                CurrentEffect = CurrentEffective.Execute;
                                AttachSignThreeLayer();
                            }
                        }
                        else
                        {
                            // 玩家移出了范围
                            CurrentEffect = CurrentEffective.None;
                        }
                    }
                    else if (PickGo.name.Contains(Center3) && curPointObj.transform.parent.name.Contains(Line))
                    {
                        // HoverGo is set before the test below, because the test reads HoverGo's
                        // name.
                        HoverGo = curPointObj.transform.parent.gameObject;
                        if (!HoverGo.name.Contains("2") && !HoverGo.name.Contains("_Mid"))
                        {
                            CurrentRotatePart = GetReferenceCorner(HoverGo.GetSonP_Posstion(), 63, 73).Corner;
                            CurrentEffect = CurrentEffective.Execute;
                            AttachSignFourLayer();
                        }
                        else
                        {
                            // 需要特该方法进一步更正HoverGo的值
                            CurrentRotatePart = ReferenceCornersDic.First(kvp =>
                            {
                                // Accepts the first reference corner that lies within 56 units of
                                // both PickGo and HoverGo.
                                Vector3 cor = kvp.Value.Corner.transform.position;
                                if (Vector3.Distance(cor, PickGo.GetSonP_Posstion()) < 56 &&
                                    Vector3.Distance(cor, HoverGo.GetSonP_Posstion()) < 56)
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }).Value.Corner;
                            CurrentEffect = CurrentEffective.Execute;

                            // Same query as AttachSignThreeLayer: the first Center2 piece within
                            // 56.54503 + 5 = 61.54503 of the chosen corner.
                            recorder = mcRotateManager.McRotateDictionary.Values
                                .Select(v => v.Corner)
                                .Where(go => go.name.Contains(Center2))
                                .First(go => DistanceLessThen(go.GetSonP_Posstion(), Center2ToCornerDistance,
                                    DistanceTolerance));
                        }
                    }
                    else if (PickGo.name.Contains(Center3) && curPointObj.transform.parent.name.Contains(Center))
                    {
                        // Center3 is tested first and Center2 second. The last test therefore only
                        // sees names that matched neither.
                        if (curPointObj.transform.parent.name.Contains(Center3))
                        {
                            HoverGo = curPointObj.transform.parent.gameObject;
                            ReferenceCorner instance = GetReferenceCorner(PickGo.GetSonP_Posstion(),
                                HoverGo.GetSonP_Posstion(), 51);
                            // The result can be null here. In that case the method leaves at once,
                            // keeping the current state and skipping the Execute check.
                            if (instance == null) return;
                            CurrentRotatePart = instance.Corner;
                            CurrentEffect = CurrentEffective.Execute;
                            AttachSignThreeLayer();
                        }
                        else if (curPointObj.transform.parent.name.Contains(Center2))
                        {
                            HoverGo = curPointObj.transform.parent.gameObject;
                            ReferenceCorner instance = GetReferenceCorner(PickGo.GetSonP_Posstion(),
                                HoverGo.GetSonP_Posstion(), 55);
                            if (instance == null) return;
                            CurrentRotatePart = instance.Corner;
                            // Center3 followed by Center2 is not enough to decide. The state moves
                            // to Hover and waits for a third piece in the Hover block above.
                            CurrentEffect = CurrentEffective.Hover;
                            FindSonBaseMeshRednerer(HoverGo);
                        }
                        else if (curPointObj.transform.parent.name.Contains(Center))
                        {
                            // Center3 followed by a plain Center piece takes the corner 55 to 65
                            // units from PickGo, with a plain Center recorder.
                            HoverGo = curPointObj.transform.parent.gameObject;
                            ReferenceCorner instance = GetReferenceCorner(PickGo.GetSonP_Posstion(),
                                55, 65);
                            if (instance == null) return;
                            CurrentRotatePart = instance.Corner;
                            CurrentEffect = CurrentEffective.Execute;
                            AttachSignFourLayer();
                        }
                    }
                    else if (PickGo.name.Contains(Center2) && curPointObj.transform.parent.name.Contains(Line))
                    {
                        HoverGo = curPointObj.transform.parent.gameObject;
                        //现第四层禁用
                        if (!HoverGo.name.Contains("2") && !HoverGo.name.Contains("_Mid"))
                        {
                            CurrentRotatePart = GetReferenceCorner(HoverGo.GetSonP_Posstion(), 63, 73).Corner;
                            // PickGo becomes the line piece, so later reads see the piece that set
                            // the layer.
                            PickGo = HoverGo;
                            CurrentEffect = CurrentEffective.Execute;
                            AttachSignFourLayer();
                        }
                        else
                        {
                            // Searches for a corner within 56 units of both pieces, then uses a
                            // Center2 recorder.
                            CurrentRotatePart = GetReferenceCorner(PickGo.GetSonP_Posstion(),
                                HoverGo.GetSonP_Posstion(),
                                56).Corner;
                            CurrentEffect = CurrentEffective.Execute;
                            AttachSignThreeLayer();
                        }
                    }
                    else if (PickGo.name.Contains(Center2) && curPointObj.transform.parent.name.Contains(Center))
                    {
                        HoverGo = curPointObj.transform.parent.gameObject;
                        if (HoverGo.name.Contains(Center2))
                        {
                            // Two Center2 pieces fix the corner as the one 60 to 70 units from
                            // both. AttachSignFourLayer then replaces the recorder.
                            CurrentRotatePart = ReferenceCornersDic.Values.First(value =>
                            {
                                var corPos = value.Corner.transform.position;
                                if ((Vector3.Distance(corPos, PickGo.GetSonP_Posstion()) > 60 &&
                                     Vector3.Distance(corPos, PickGo.GetSonP_Posstion()) < 70) &&
                                    (Vector3.Distance(corPos, HoverGo.GetSonP_Posstion()) > 60 &&
                                     Vector3.Distance(corPos, HoverGo.GetSonP_Posstion()) < 70))
                                {
                                    return true;
                                }
                                else
                                {
                                    return false;
                                }
                            }).Corner;
                            CurrentEffect = CurrentEffective.Execute;
                            AttachSignFourLayer();
                        }
                        else
                        {
                            // Any other Center kind leaves the gesture in Hover until a third
                            // piece is reached.
                            FindSonBaseMeshRednerer(HoverGo);
                            CurrentEffect = CurrentEffective.Hover;
                        }
                    }
                    else if (PickGo.name.Contains(Center) && curPointObj.transform.parent.name.Contains(Center))
                    {
                        HoverGo = curPointObj.transform.parent.gameObject;
                        if (HoverGo.name.Contains(Center3))
                        {
                            // Roles swap so that the Center3 piece is PickGo, which puts the
                            // corner search on the inner piece.
                            HoverGo = PickGo;
                            PickGo = curPointObj.transform.parent.gameObject;
                            CurrentRotatePart = GetReferenceCorner(PickGo.GetSonP_Posstion(), 55, 65).Corner;
                            CurrentEffect = CurrentEffective.Execute;
                            AttachSignFourLayer();
                        }
                        else
                        {
                            FindSonBaseMeshRednerer(HoverGo);
                            CurrentEffect = CurrentEffective.Hover;
                        }
                    }
                    else
                    {
                        // Every other pairing cancels the gesture.
                        CurrentEffect = CurrentEffective.None;
                    }
                }
            }
        }

        if (CurrentEffect == CurrentEffective.Execute)
        {
            // The rotate part is projected to screen space so that it can act as the pivot for the
            // drag direction.
            Vector3 temp = Camera.main.WorldToScreenPoint(CurrentRotatePart.transform.position);
            // Vector2 values convert to Vector3 with z = 0, so only the z of the cross product
            // matters. For example, a start at (1,0) and a current point at (0,1) relative to the
            // pivot give z = 1·1 − 0·0 = 1.
            Vector3 t3 = Vector3.Cross(g.startPosition - new Vector2(temp.x, temp.y), g.position - new Vector2(temp.x, temp.y));
            // Negative z, a clockwise drag on screen, gives +120, and z of zero or more gives
            // −120. The example above therefore gives −120.
            CurrentRotation = t3.z < 0 ? 120 : -120;
            CalculateBeforeUpdate();
            // Reset after queuing, so one drag sets off at most one rotation until the next Pick.
            CurrentEffect = CurrentEffective.None;
        }
    }

    private void AttachSignThreeLayer()
    {
        // Picks the first Center2 piece whose position is within Center2ToCornerDistance + 5 of
        // the current rotate part. First throws when there is none, so CurrentRotatePart must
        // already be set.
        recorder = mcRotateManager.McRotateDictionary.Values
            .Select(v => v.Corner)
            .Where(go => go.name.Contains(Center2))
            .First(go => DistanceLessThen(go.GetSonP_Posstion(), Center2ToCornerDistance,
                DistanceTolerance));
    }

    private void AttachSignFourLayer()
    {
        // Picks the first plain Center piece, one without Center2 or Center3 in its name, within
        // 74.26352 of the current rotate part.
        recorder = mcRotateManager.McRotateDictionary.Values
            .Select(g => g.Corner)
            .Where(go =>
                go.name.Contains(Center) && !go.name.Contains(Center2) && !go.name.Contains(Center3))
            .First(go => DistanceLessThen(go.GetSonP_Posstion(), LineLongDistance, DistanceTolerance));
    }

    #region OnTouch,Pick

    protected override void OnTouchDown(RyEventData eventData)
    {
        Gesture g = eventData.Data as Gesture;
        // Touch-down events are cast without a null check, unlike OnDrag.
        GameObject curPointObj = g.pickedObject;

        if (curPointObj != null && !curPointObj.name.Equals("PyraminxEmpty"))
        {
            // Collider objects are children of the piece, so the parent is the piece itself.
            curPointObj = curPointObj.transform.parent.gameObject;

            //这句代码控制点的是非是小体块
            if (curPointObj.transform.parent.name.Equals(McRoot.name) && isTouchEffectAbleOnCurrentRotate)
            {
                FindSonBaseMeshRednerer(curPointObj);
            }
        }
    }

    public override void OnPick(RyEventData eventData)
    {
        var curPointObj = eventData.Data as GameObject;

        if (curPointObj != null && !curPointObj.name.Equals("PyraminxEmpty"))
        {
            // The picked collider's parent is kept as the piece for all later OnDrag matching.
            PickGo = curPointObj.transform.parent.gameObject;

            if (PickGo.name.Contains(Corner))
            {
                CurrentEffect = CurrentEffective.Pick;
                // A corner piece already fixes its reference corner here. For Center and Line
                // pieces the corner is decided later in OnDrag.
                CurrentRotatePart = GetReferenceCornerByRepresentName(PickGo.name).Corner;
            }
            else if (PickGo.name.Contains(Center) || PickGo.name.Contains(Line))
            {
                // Any other name leaves CurrentEffect as it was.
                CurrentEffect = CurrentEffective.Pick;
            }

            if (isTouchEffectAbleOnCurrentRotate)
            {
                FindSonBaseMeshRednerer(PickGo);
            }
        }
    }

    #endregion


    public override void SetSelfRotateCell()
    {
        // Hands self-rotation to the manager's core cell.
        mcRotateManager.CoreCell.SendGestrue();
    }

    /// <summary>
    /// 计算得到呗select的体块即将发生的变化
    /// </summary>
    /// <returns>返回</returns>
    RotateElement calculateBR(DtoPathOfMc dto)
    {
        // Reverses the format built in CalculateBeforeUpdate. "A,B" gives recorder
        // McRotateDictionary["A"] and rotate part ReferenceCornersDic[ReferenceCorner + "B"]. A
        // missing key throws KeyNotFoundException.
        var key = dto.CornerName.Split(',');
        var temp0 = key[0]; //此时变化体块
        recorder = mcRotateManager.McRotateDictionary[temp0].Corner;
        var temp1 = ReferenceCorner + key[1];
        CurrentRotatePart = ReferenceCornersDic[temp1].Corner;

        CurrentRotation = dto.Rotation; //获取到当前交互体块的标准旋转角度

        // R is set to the rotate part's world position. It is later passed as the axis to
        // RotateAround, with CorePos as the pivot point.
        R = CurrentRotatePart.transform.position;

        // Attaching happens here, inside the pre-rotation step, so every path that uses
        // calculateBR has its pieces reparented before it turns.
        AttachChildrens();

        return new RotateElement(CurrentRotatePart, CurrentRotation, R, CorePos);
    }


    /// <summary>
    /// Left empty, so this hook does nothing for this puzzle.
    /// </summary>
    protected override void DoNextInitPath()
    {
    }

    protected override void InitCorner(string CornerName)
    {
    }

    protected override void InitPathUpdate()
    {
    }

    protected override void InitData()
    {
        base.InitData();

        // Set after base.InitData, so this is the last value written to calculateBeforeRotate in
        // this method.
        calculateBeforeRotate = calculateBR;
    }

    /// <summary>
    /// 通过离点击点的距离来查找对应的ReferenceCorner
    /// </summary>
    /// <param name="distance"></param>
    /// <returns></returns>
    private ReferenceCorner GetReferenceCorner(Vector3 vector3, int biggerThen, int LessThen)
    {
        // Returns the first reference corner whose distance from the point is strictly between the
        // two bounds. A corner at 60 passes (55, 65), while one at 55 or 52 does not. Enumeration
        // order settles ties, and no match throws.
        return ReferenceCornersDic.First(kvp =>
        {
            var corPos = kvp.Value.Corner.transform.position;
            var tmpDis = Vector3.Distance(corPos, vector3);
            if (tmpDis > biggerThen && tmpDis < LessThen) //resetdistance做容错处理
            {
                return true;
            }
            else
            {
                return false;
            }
        }).Value;
    }

    private ReferenceCorner GetReferenceCorner(Vector3 vector3, int LessThen)
    {
        // Returns the first corner strictly closer than LessThen. First throws when none
        // qualifies.
        return ReferenceCornersDic.First(kvp =>
        {
            var corPos = kvp.Value.Corner.transform.position;
            if (Vector3.Distance(corPos, vector3) < LessThen && Vector3.Distance(corPos, vector3) < LessThen) //resetdistance做容错处理
            {
                return true;
            }
            else
            {
                return false;
            }
        }).Value;
    }

    private ReferenceCorner GetReferenceCorner(Vector3 vectorA, Vector3 vectorB, int LessThen)
    {
        // Returns the first corner within LessThen of both points.
        var instance = ReferenceCornersDic.FirstOrDefault(kvp =>
        {
            var corPos = kvp.Value.Corner.transform.position;
            if (Vector3.Distance(corPos, vectorA) < LessThen && Vector3.Distance(corPos, vectorB) < LessThen)
            {
                return true;
            }
            else
            {
                return false;
            }
        });

        if (instance.Equals(null))
        {
            throw new Exception("字典中找不到符合条件的");
        }
        else
        {
            return instance.Value;
        }
    }

    public override void AttachChildrens()
    {
        // The recorder chooses which group of pieces is attached, so it must be set first.
        if (recorder == null) throw new Exception("Attach标记块为空");

        CurrentAttachKey = CurrentRotatePart.name.Replace(ReferenceCorner, string.Empty);
        List<Transform> GetAttachList = new List<Transform>();
        List<string> cornerStringList = new List<string>();
        // Corner2 is tested before Corner, and Center2 before Center, so the first matching name
        // picks one of the four groups. A recorder matching none attaches nothing.
        if (recorder.name.Contains(Corner2))
        {
            cornerStringList.Add(recorder.name);
            GetAttachList.Add(recorder.transform);
            // For Corner2, the group is the recorder, the Corner piece with the same key suffix,
            // and the non-_Mid line pieces within 37.58025.
            GetAttachList.Add(mcRotateManager.McRotateDictionary[Corner + CurrentAttachKey].Corner.transform);
            GetAttachList.AddRange(mcRotateManager.McRotateDictionary
                .Select(kvp => kvp.Value.Corner)
                .Where(go => GetLayertwo(go))
                .Select(go => go.transform));
        }
        else if (recorder.name.Contains(Corner))
        {
            cornerStringList.Add(recorder.name);
            GetAttachList.Add(recorder.transform);
        }
        else if (recorder.name.Contains(Center2))
        {
            // For Center2, the group is the Corner and Corner2 pieces for the key, plus every
            // non-Corner piece within 56.03271. The Center2 names in that set are reported.
            GetAttachList.Add(mcRotateManager.McRotateDictionary[Corner + CurrentAttachKey].Corner.transform);
            GetAttachList.Add(mcRotateManager.McRotateDictionary[Corner2 + CurrentAttachKey].Corner.transform);
            GetAttachList.AddRange(mcRotateManager.McRotateDictionary
                .Select(kvp => kvp.Value.Corner)
                .Where(go => GetLayerThree(go))
                .Select(go => go.transform));
            cornerStringList.AddRange(
                GetAttachList.Where(item => item.name.Contains(Center2)).Select(item => item.name));
        }
        else if (recorder.name.Contains(Center))
        {
            // For a plain Center recorder, the group is the Corner and Corner2 pieces plus every
            // non-Corner piece within 74.26352. The names reported are the Center names without
            // "2" or "3".
            GetAttachList.Add(mcRotateManager.McRotateDictionary[Corner + CurrentAttachKey].Corner.transform);
            GetAttachList.Add(mcRotateManager.McRotateDictionary[Corner2 + CurrentAttachKey].Corner.transform);
            GetAttachList.AddRange(mcRotateManager.McRotateDictionary
                .Select(kvp => kvp.Value.Corner)
                .Where(go => GetLayerFour(go))
                .Select(go => go.transform));
            cornerStringList.AddRange(GetAttachList
                .Where(item => item.name.Contains(Center) && !item.name.Contains("2") && !item.name.Contains("3"))
                .Select(item => item.name).ToList());
        }

        GetAttachList.ForEach(item =>
        {
            // Reparenting makes each piece follow the rotate part's transform while it turns.
            // DetachChildrens must run afterwards to undo this.
            item.parent = CurrentRotatePart.transform;
            if (isTouchEffectAbleOnCurrentRotate)
            {
                FindSonBaseMeshRednerer(item.gameObject);
            }
        });

        // Reports which marker pieces were attached and under which key.
        SendEndLessModeAttachData(cornerStringList, CurrentAttachKey);
    }

    private bool DistanceLessThen(Vector3 v3, float LessThan, float tolerance)
    {
        // Measures from the rotate part's current position, so CurrentRotatePart must already be
        // set. The bound is exclusive: LessThan + tolerance.
        return Vector3.Distance(v3, CurrentRotatePart.transform.position) < LessThan + tolerance;
    }

    #region Attach判断逻辑

    private bool GetLayertwo(GameObject go)
    {
        // Only non-_Mid line pieces within 32.58025 + 5 of the rotate part count.
        if (go.name.Contains(Line) && !go.name.Contains("_Mid") &&
            DistanceLessThen(go.GetSonP_Posstion(), LineShortDistance, DistanceTolerance))
        {
            return true;
        }
        else return false;
    }

    private bool GetLayerThree(GameObject go)
    {
        // Any non-Corner piece within 51.03271 + 5 = 56.03271 counts.
        if (!go.name.Contains(Corner) &&
            DistanceLessThen(go.GetSonP_Posstion(), HalfCornerDistance, DistanceTolerance)
        )
        {
            return true;
        }

        return false;
    }

    private bool GetLayerFour(GameObject go)
    {
        // Corner pieces are attached by explicit key in AttachChildrens, so they are excluded
        // here.
        if (go.name.Contains(Corner)) return false;
        if (DistanceLessThen(go.GetSonP_Posstion(), LineLongDistance, DistanceTolerance))
        {
            return true;
        }
        else
        {
            return false;
        }
    }

    #endregion

    #region Rember与NoRember

    public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
    {
        // calculateBR already runs AttachChildrens once, and then the next line calls it again
        // before the turn.
        calculateBR(dtoPathOfMc);

        AttachChildrens();

        //实际转动
        CurrentRotatePart.transform.RotateAround(CorePos, R, CurrentRotation);

        // The rotation is recorded on the recorder, and CheckOtherRotation then records it on the
        // extra corner pieces.
        mcRotateManager.AddRotationByName(recorder.name, CurrentRotation);
        DetachChildrens();
        CheckOtherRotation();
    }

    private void CheckOtherRotation()
    {
        // The Corner2 test comes first. A Center recorder, including Center2 or Center3, and a
        // Line recorder both take OnLayer3, and any other name records nothing extra.
        if (recorder.name.Contains(Corner2))
        {
            OnLayer2();
        }
        else if (recorder.name.Contains(Center))
        {
            OnLayer3();
        }
        else if (recorder.name.Contains(Line))
        {
            OnLayer3();
        }
    }

    private void OnLayer2()
    {
        var tmp = CurrentRotatePart.name.Replace(ReferenceCorner, string.Empty);
        // The Corner piece sharing the rotate part's suffix turned along with the layer, so it
        // gets the same rotation.
        mcRotateManager.AddRotationByName(Corner + tmp, CurrentRotation);
    }

    private void OnLayer3()
    {
        var tmp = CurrentRotatePart.name.Replace(ReferenceCorner, string.Empty);
        // Both the Corner and the Corner2 pieces for the suffix are recorded, matching what
        // AttachChildrens attached for Center recorders.
        mcRotateManager.AddRotationByName(Corner + tmp, CurrentRotation);
        mcRotateManager.AddRotationByName(Corner2 + tmp, CurrentRotation);
    }

    public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
    {
        // Same turn as RotateAndRember, but no rotation is recorded on any piece.
        calculateBR(dtoPathOfMc);

        AttachChildrens();

        //实际转动
        CurrentRotatePart.transform.RotateAround(CorePos, R, CurrentRotation);

        DetachChildrens();
    }

    #endregion

    public override void ShowInitPath(int customRotateSpeed = 0)
    {
        base.ShowInitPath(customRotateSpeed);

        // Replays InitPathList at the given speed. Each step is prepared by BeforeRotate_SelfTrun
        // instead of calculateBR.
        UpdateList ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(InitPathList, customRotateSpeed)
            .SetCalBeforeRotate(BeforeRotate_SelfTrun);

        ul.SetEachRotateAction(null, re =>
        {
            DetachChildrens();
            mcRotateManager.AddRotationByName(recorder.name, CurrentRotation);
            CheckOtherRotation();
            // Each completed step is recorded and appended to ActuallyInitPathList, so that list
            // grows as the animation goes on.
            mcRotateManager.ActuallyInitPathList.Add(re);
        }).SetEdgeAction(() =>
        {
            isRotating = true;
            // Touch effects are turned off for the whole replay. isRotating stays true throughout,
            // so RequestRotate refuses other requests.
            RequestSetTouchEffectAble(false);
        }, () =>
        {
            isRotating = false;
            // Once the last step ends, the rotating flag is cleared and play is allowed to start.
            AllowStart();
        });

        ul.Init();

        mcRotateManager.SaveRotateID(ul.ID);
    }

    public override bool RequestRotate(DtoPathOfMc dtoPathOfMc, Action onEachFinish = null,
        Action onWholeRotateFinish = null, int speed = 0)
    {
        // Refuses while another rotation is running. The list overload checks the same flag.
        if (isRotating) return false;

        var tmpDtoList = new List<DtoPathOfMc> {dtoPathOfMc};

        // Wraps the single record so that both overloads share one queuing path.
        return RequestRotate(tmpDtoList, onEachFinish, onWholeRotateFinish, speed);
    }

    protected override bool RequestRotate(List<DtoPathOfMc> list, Action onEachFinish = null,
        Action onWholeRotateFinish = null, int speed = 0)
    {
        if (isRotating) return false;

        StaticRotateUpdate instance = RyMonoSingleton<StaticRotateUpdate>.Instance;
        // A speed of 0 means the default RotateSpeed.
        UpdateList ul = instance.CreatUL(list, speed == 0 ? RotateSpeed : speed)
            .SetCalBeforeRotate(calculateBR);
        // Unlike the drag and replay paths, no rotation is recorded here. Each step only detaches
        // its pieces and calls the optional callbacks.
        ul.SetEachRotateAction(re => { isRotating = true; }, dto =>
        {
            isRotating = false;
            DetachChildrens();
            if (onEachFinish != null)
            {
                onEachFinish.Invoke();
            }
        }).SetEdgeAction(null, () =>
        {
            if (onWholeRotateFinish != null)
            {
                onWholeRotateFinish.Invoke();
            }
        });

        ul.Init();

        mcRotateManager.SaveRotateID(ul.ID);
        // True means the job was queued, not that it has finished. Completion is reported through
        // onWholeRotateFinish.
        return true;
    }
}
