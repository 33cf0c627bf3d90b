/*
 * Turns the pieces of a 4x4 triangular puzzle, both from touch input and from queued or replayed
 * moves. OnPick and OnDrag move CurrentEffect through None, Pick, Hover and Execute until a
 * reference corner is chosen as the turning part. The turn direction then comes from the drag
 * gesture. CalculateBeforeUpdate packs the move into a DtoPathOfMc and queues it on
 * StaticRotateUpdate. Before each queued turn, calculateBR reads the DTO back into the shared
 * fields recorder, CurrentRotatePart and CurrentRotation. AttachChildrens then parents the
 * affected pieces under the reference corner, and DetachChildrens returns them to McRoot, so these
 * calls must stay in that order.
 */
using Rycommon.Event;
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Implement;
using Velmelor.Extend;
using Velmelor.Frame;
using UnityEngine;
using Action = System.Action;
using Object = System.Object;

public class Mc4x4TriangleCorner : AbsTriangleCorner
{
    #region 单例实现

    /// <summary>
    /// Because the field is ThreadStatic, each thread that reads Instance lazily builds its own
    /// object.
    /// </summary>
    [ThreadStatic()]
    private static Mc4x4TriangleCorner _instance;
    public static Mc4x4TriangleCorner Instance
    {
        get { return _instance ?? (_instance = new Mc4x4TriangleCorner()); }
    }

    #endregion

    #region 初始化

    protected override void InitData()
    {
        base.InitData();

        // Installs calculateBR as the per-turn setup step that RequestRotate passes to
        // StaticRotateUpdate.
        calculateBeforeRotate = calculateBR;
    }

    public override void SetSelfRotateCell()
    {
        mcRotateManager.CoreCell.SendGestrue();
    }

    #endregion

    public override void BeforeFightInit()
    {
    }

    #region 核心交互逻辑和拖动逻辑

    #region Touch

    /// <summary>
    /// Clearing CurrentEffect first means a tap on nothing, or on a PyraminxEmpty object, leaves no
    /// pick behind. The picked mesh's parent is stored as the piece. A Corner piece has its
    /// reference corner resolved at once, so the first drag can execute. Center and Line pieces
    /// only enter Pick, because their axis depends on where the drag goes next.
    /// </summary>
    public override void OnPick(RyEventData eventData)
    {
        GameObject selected = eventData.Data as GameObject;
        CurrentEffect = CurrentEffective.None;

        if (selected != null && !selected.name.Contains("PyraminxEmpty"))
        {
            PickGo = selected.transform.parent.gameObject;
            if (PickGo.name.Contains(Corner))
            {
                CurrentEffect = CurrentEffective.Pick;
                ReferenceCorner relCorner = GetReferenceCornerByRepresentName(PickGo.name);
                CurrentRotatePart = relCorner.Corner;
            }
            else if (PickGo.name.Contains(Center) || PickGo.name.Contains(Line))
            {
                CurrentEffect = CurrentEffective.Pick;

                Debug.Log("这里应该就只用pick一次然后就成功旋转");
            }
        }
    }

    /// <summary>
    /// A small state machine driven by the piece under the finger. From Pick, a Corner executes at
    /// once. A Line dragged onto Corner2 re-picks that piece, and onto Center2 uses the line's
    /// position. Center2 onto Line uses the line's position, and Center2 onto another Center2 uses
    /// both positions. Center2 onto a plain Center, or Center onto Center2, enters Hover and
    /// highlights the hovered piece. From Hover, a third distinct piece completes the pattern.
    /// Every other combination, and every null reference corner, resets to None.
    /// </summary>
    public override void OnDrag(RyEventData eventData)
    {
        var gesture = eventData.Data as Gesture;
        if (gesture.GetCurrentPickedObject() != null && !gesture.GetCurrentPickedObject().name.Contains("PyraminxEmpty"))
        {
            // In Hover, the piece must differ from both PickGo and HoverGo before it is examined.
            if (CurrentEffect == CurrentEffective.Hover)
            {
                if (gesture.GetCurrentPickedObject().transform.parent.gameObject != PickGo && gesture.GetCurrentPickedObject().transform.parent.gameObject != HoverGo)
                {
                    // Three pieces in the order Center2, Center, Center2 pick the axis from the
                    // first and third positions.
                    if (PickGo.name.Contains(Center2) && HoverGo.name.Contains(Center) && gesture.GetCurrentPickedObject().transform.parent.name.Contains(Center2))
                    {
                        DragGo = gesture.GetCurrentPickedObject().transform.parent.gameObject;
                        ReferenceCorner relCorner = GetSelectReferenceCorner(PickGo.GetSonP_Posstion(), DragGo.GetSonP_Posstion());
                        if (relCorner == null)
                        {
                            CurrentEffect = CurrentEffective.None;
                            return;
                        }
                        CurrentRotatePart = relCorner.Corner;
                        CurrentEffect = CurrentEffective.Execute;
                    }
                    else if (PickGo.name.Contains(Center) && HoverGo.name.Contains(Center2) && gesture.GetCurrentPickedObject().transform.parent.name.Contains(Line))
                    {
                        DragGo = gesture.GetCurrentPickedObject().transform.parent.gameObject;
                        ReferenceCorner relCorner = GetSelectReferenceCorner(DragGo.GetSonP_Posstion());
                        if (relCorner == null)
                        {
                       
                            CurrentEffect = CurrentEffective.None;
                            return;
                        }
                        CurrentRotatePart = relCorner.Corner;
                        CurrentEffect = CurrentEffective.Execute;
                    }
                    else
                    {
                        CurrentEffect = CurrentEffective.None;
                        return;
                    }
                }
            }
            else if (CurrentEffect == CurrentEffective.Pick)
            {
                //pick更新区域边缘
                //pick 下一层的或中心块
                //pick 具体块 更新hover块

                if (PickGo.name.Contains(Corner))
                {
                    CurrentEffect = CurrentEffective.Execute;
                }
                else if (gesture.GetCurrentPickedObject().transform.parent.gameObject != PickGo)
                {
                    if (PickGo.name.Contains(Line))
                    {
                        if (gesture.GetCurrentPickedObject().transform.parent.name.Contains(Corner2))
                        {
                            //直接Execute 可以直接转需要更新hover点
                            PickGo = gesture.GetCurrentPickedObject().transform.parent.gameObject;
                            ReferenceCorner relCorner = GetReferenceCornerByRepresentName(PickGo.name);
                            if (relCorner == null)
                            {
                           
                                CurrentEffect = CurrentEffective.None;
                                return;
                            }
                            CurrentRotatePart = relCorner.Corner;
                            CurrentEffect = CurrentEffective.Execute;
                        }
                        else if (gesture.GetCurrentPickedObject().transform.parent.name.Contains(Center2))
                        {
                            HoverGo = gesture.GetCurrentPickedObject().transform.parent.gameObject;
                            ReferenceCorner relCorner = GetSelectReferenceCorner(PickGo.GetSonP_Posstion());
                            if (relCorner == null)
                            {
                           
                                CurrentEffect = CurrentEffective.None;
                                return;
                            }
                            CurrentRotatePart = relCorner.Corner;
                            CurrentEffect = CurrentEffective.Execute;
                        }
                        else
                        {
                            Debug.LogError("原版这里写了          dragonce = false; ");
                            CurrentEffect = CurrentEffective.None;
                            return;
                        }
                    }
                    else if (PickGo.name.Contains(Center2) && gesture.GetCurrentPickedObject().transform.parent.name.Contains(Line))
                    {
                        HoverGo = gesture.GetCurrentPickedObject().transform.parent.gameObject;
                        ReferenceCorner relCorner = GetSelectReferenceCorner(HoverGo.GetSonP_Posstion());
                        if (relCorner == null)
                        {
                           
                            CurrentEffect = CurrentEffective.None;
                            return;
                        }
                        CurrentRotatePart = relCorner.Corner;
                        CurrentEffect = CurrentEffective.Execute;
                    }
                    else if (PickGo.name.Contains(Center2) && gesture.GetCurrentPickedObject().transform.parent.name.Contains(Center))
                    {
                        if (gesture.GetCurrentPickedObject().transform.parent.name.Contains(Center2))
                        {
                            HoverGo = gesture.GetCurrentPickedObject().transform.parent.gameObject;
                            ReferenceCorner relCorner = GetSelectReferenceCorner(PickGo.GetSonP_Posstion(), HoverGo.GetSonP_Posstion());
                            if (relCorner == null)
                            {
                            
                                CurrentEffect = CurrentEffective.None;
                                return;
                            }
                            CurrentRotatePart = relCorner.Corner;
                            CurrentEffect = CurrentEffective.Execute;
                        }
                        else
                        {
                            HoverGo = gesture.GetCurrentPickedObject().transform.parent.gameObject;
                            CurrentEffect = CurrentEffective.Hover;
                            // Highlights the hovered piece so the user sees the intermediate
                            // selection.
                            FindSonBaseMeshRednerer(HoverGo);
                        }
                    }
                    else if (PickGo.name.Contains(Center) && gesture.GetCurrentPickedObject().transform.parent.name.Contains(Center2))
                    {
                        HoverGo = gesture.GetCurrentPickedObject().transform.parent.gameObject;
                        CurrentEffect = CurrentEffective.Hover;
                        FindSonBaseMeshRednerer(HoverGo);
                    }
                    else
                    {
                        Debug.LogError("原版这里写了          dragonce = false; ");
                        CurrentEffect = CurrentEffective.None;
                        return;
                    }
                }
            }
        }

        // P is the axis part projected to screen space, and v1 and v2 run from P to the drag start
        // and to the current touch. The sign of the cross product's z gives the turn sense. For
        // example, v1=(1,0) and v2=(0,-1) give z=1*(-1)-0*0=-1, which yields 120. Resetting to
        // None stops later drag events of the same gesture from queuing more turns.
        if (CurrentEffect == CurrentEffective.Execute)
        {
            // AttachChildrens and the rotation bookkeeping choose their piece set from recorder's
            // name.
            recorder = PickGo;
            Vector3 P = Camera.main.WorldToScreenPoint(CurrentRotatePart.transform.position);
            Vector3 v1 = gesture.startPosition - new Vector2(P.x, P.y);
            Vector3 v2 = gesture.position - new Vector2(P.x, P.y);
            Vector3 Cha = Vector3.Cross(v1, v2);
            CurrentRotation = Cha.z < 0 ? 120 : -120;

            CalculateBeforeUpdate();
            CurrentEffect = CurrentEffective.None;
        }
    }

    #endregion

    #region Socket

    public override void CalculateBeforeUpdate()
    {
        //这些都抽象出来嘛~直接发送吗? 直接发，统一信号会在操作速度很快时变得一致，导致魔方复原;
        var dtoPathOfMc = new DtoPathOfMc();
        // Format "pieceName,suffix": the ReferenceCorner prefix is removed here and added back by
        // calculateBR after splitting on the comma.
        dtoPathOfMc.CornerName = recorder.name + "," + CurrentRotatePart.name.Replace(ReferenceCorner, string.Empty);
        dtoPathOfMc.Rotation = CurrentRotation;

        //直接从这里发消息吧,2局导致魔方解不了顺序错，3层导致单步解有问题.
        if (mcRotateManager.isOnSocketFight)
        {
            // In a socket fight the move is issued as an event before it is animated locally.
            this.ExIssueEvent(EventCode.Logic_Mc_CurrentDrag_DtoPathOfMc, dtoPathOfMc);
        }

        var rotateUpdate = RyMonoSingleton<StaticRotateUpdate>.Instance;
        // At the start of each turn, playback is started if it is not allowed or is paused. At the
        // end, the pieces are detached and the rotation is counted for recorder and its linked
        // layers. The DTO is then appended to PathOfPlay_list and passed on.
        var updateList = rotateUpdate.CreatUL(new List<DtoPathOfMc>() {dtoPathOfMc}, RotateSpeed).SetCalBeforeRotate(BeforeRotate_DragTrun).SetEachRotateAction(re => //这里什么时候改变的SetCalBeforeRotate呢//由于最外层是Update是循环的,所以处理过的不会再进入
        {
            //直接播放,完善MC的切割逻辑后,交互逻辑是没有解决完全的
            if (!mcRotateManager.IsAllowStart || mcRotateManager.IsAllPause || mcRotateManager.isPausePlay)
            {
                ViewPlayClassic.Instance.OnClickButtonStartPlaying();
            }

            isRotating = true;
        }, dto =>
        {
            isRotating = false;
            DetachChildrens();
            mcRotateManager.AddRotationByName(recorder.name, CurrentRotation);
            CheckOtherRotation();
            //直接播放参加坑,完善MC的切割逻辑后,交互逻辑是没有解决完全的
            mcRotateManager.PathOfPlay_list.Add(dto);
            IssMoveEventAndJudge(dto);
        }).Init();
        // The queue ID is stored on the manager alongside other rotation IDs.
        mcRotateManager.SaveRotateID(updateList.ID);
    }


    #endregion

    #region 拖动过更新数据结构并发送

    protected override void InitPathUpdate()
    {
    }

    #endregion

    #region 拖动下一步的初始旋转

    protected override void DoNextInitPath()
    {
    }

    #endregion

    #region 初始化选择块并记录旋转

    protected override void InitCorner(string CornerName)
    {
    }

    #endregion

    #region Attach和Detach

    /// <summary>
    /// Picks the pieces that move with this turn and parents them under CurrentRotatePart, so one
    /// transform rotation turns them all. A Corner2 layer takes Line or Corner pieces within 45
    /// units of the axis part. A Corner takes only itself. A Line or Center takes every piece
    /// within DragMaxEdge except references and Core. Corner2 is tested before Corner, so a name
    /// matching both is treated as Corner2.
    /// </summary>
    public override void AttachChildrens()
    {
        if (recorder == null) throw new Exception("标记Attach的物体为空");

        var childs = new List<Transform>();

        List<string> nameList = new List<string>();

        if (recorder.name.Contains(Corner2))
        {
            childs.AddRange(mcRotateManager.McRotateDictionary.Select(kvp => kvp.Value.Corner).Where(go => Vector3.Distance(CurrentRotatePart.transform.position, go.GetSonP_Posstion()) < 45f && (go.name.Contains(Line) || go.name.Contains(Corner))).Select(go => go.transform));
        }
        else if (recorder.name.Contains(Corner))
        {
            childs.Add(recorder.transform);
        }
        else if (recorder.name.Contains(Line) || recorder.name.Contains(Center))
        {
            childs.AddRange(mcRotateManager.McRotateDictionary.Select(kvp => kvp.Value.Corner).Where(go => Vector3.Distance(CurrentRotatePart.transform.position, go.GetSonP_Posstion()) < DragMaxEdge && !go.name.Contains("Reference") && !go.name.Equals("Core")).Select(go => go.transform));
        }

        childs.ForEach(item =>
        {
            nameList.Add(item.name);
            item.parent = CurrentRotatePart.transform;
            if (isTouchEffectAbleOnCurrentRotate)
            {
                // Highlights each moving piece only while the touch effect is enabled.
                FindSonBaseMeshRednerer(item);
            }
        });

        // Sends the piece names with the last character of the reference corner's name, which
        // throws on an empty name.
        SendEndLessModeAttachData(nameList, CurrentRotatePart.name.Substring(CurrentRotatePart.name.Length - 1, 1));
    }

    public override void DetachChildrens()
    {
        // Single throws unless exactly one reference corner has children, so each AttachChildrens
        // must be followed by one DetachChildrens before the next attach. Children named p stay on
        // the corner.
        GameObject go = ReferenceCornersDic.Select(rcd => rcd.Value.Corner).Single(corner => corner.transform.childCount > 0);
        int childCount = go.transform.childCount;
        List<Transform> child = new List<Transform>();
        // Children are collected first, because reparenting inside this loop would shift the
        // GetChild indices.
        for (int i = 0; i < childCount; i++)
        {
            Transform _child = go.transform.GetChild(i);
            if (!_child.name.Equals("p")) child.Add(_child);
        }

        child.ForEach(item =>
        {
            item.parent = McRoot.transform;
        });

        // Runs after the reparenting to undo the touch highlight.
        RecoveryOriMAfterTouchEffect();
    }

    #endregion

    #region PowerOff_On

    /// <summary>
    /// 自动复原到PowerOff之前的样子,和自动复原到初始一致
    /// </summary>
    /// <param name="customRotateSpeed"></param>
    public override void ShowInitPath(int customRotateSpeed = 0)
    {
        base.ShowInitPath(customRotateSpeed);

        var rotateUpdate = RyMonoSingleton<StaticRotateUpdate>.Instance;
        // Replays InitPathList using BeforeRotate_SelfTrun. After each turn, pieces are detached,
        // rotations counted and the DTO recorded in ActuallyInitPathList. While the run lasts,
        // isRotating is set and touch effects are disabled. When it ends, the flag is cleared and
        // AllowStart is called.
        var updateList = rotateUpdate.CreatUL(InitPathList, customRotateSpeed).SetCalBeforeRotate(BeforeRotate_SelfTrun).SetEachRotateAction(null, re =>
        {
            DetachChildrens();
            mcRotateManager.AddRotationByName(recorder.name, CurrentRotation);
            CheckOtherRotation();
            mcRotateManager.ActuallyInitPathList.Add(re);
        }).SetEdgeAction(() =>
        {
            isRotating = true;
            RequestSetTouchEffectAble(false);
        }, () =>
        {
            isRotating = false;
            AllowStart();
        }).Init();
        mcRotateManager.SaveRotateID(updateList.ID);
    }

    #endregion

    /// <summary>
    /// Turns a DTO back into shared state: para[0] is a McRotateDictionary key, and para[1] is
    /// rejoined to the ReferenceCorner prefix as a ReferenceCornersDic key. A missing comma or an
    /// unknown name throws. R is the axis part's position, which is also passed to RotateElement
    /// along with CorePos. The pieces are attached before the RotateElement is returned.
    /// </summary>
    private RotateElement calculateBR(DtoPathOfMc dto)
    {
        string[] para = dto.CornerName.Split(',');
        string selectName = para[0];
        recorder = mcRotateManager.McRotateDictionary[selectName].Corner;
        string relName = ReferenceCorner + para[1];
        CurrentRotatePart = ReferenceCornersDic[relName].Corner;
        CurrentRotation = dto.Rotation;
        //ReferenceCorner referenceCorner is prepared
        R = CurrentRotatePart.transform.position;
        AttachChildrens();
        return new RotateElement(CurrentRotatePart, CurrentRotation, R, CorePos);
    }

    /// <summary>
    /// Besides recorder itself, a Corner2 turn also counts for the Corner piece of the same suffix.
    /// A Center or Line turn counts for both the Corner and Corner2 pieces. For example, a Line
    /// turn of 120 on suffix B adds 120 to Corner+"B" and to Corner2+"B".
    /// </summary>
    private void CheckOtherRotation()
    {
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
        string repName = CurrentRotatePart.name.Replace(ReferenceCorner, string.Empty);
        mcRotateManager.AddRotationByName(Corner + repName, CurrentRotation);
    }

    private void OnLayer3()
    {
        string repName = CurrentRotatePart.name.Replace(ReferenceCorner, string.Empty);
        mcRotateManager.AddRotationByName(Corner + repName, CurrentRotation);
        mcRotateManager.AddRotationByName(Corner2 + repName, CurrentRotation);
    }

    /// <summary>
    /// Applies a move in one frame without the queue. It rotates the reference corner, and
    /// everything attached to it, around CorePos with axis R by CurrentRotation degrees. It then
    /// counts the rotation and detaches.
    /// </summary>
    public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
    {
        //检索
        calculateBR(dtoPathOfMc);
        AttachChildrens();
        CurrentRotatePart.transform.RotateAround(CorePos, R, CurrentRotation);
        mcRotateManager.AddRotationByName(recorder.name, CurrentRotation);
        DetachChildrens();
        CheckOtherRotation();
    }

    /// <summary>
    /// Same immediate turn, but no rotation counts are updated.
    /// </summary>
    public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
    {
        calculateBR(dtoPathOfMc);
        AttachChildrens();
        CurrentRotatePart.transform.RotateAround(CorePos, R, CurrentRotation);
        DetachChildrens();
    }

    /// <summary>
    /// Refuses with false while a turn is running, otherwise queues the single move.
    /// </summary>
    public override bool RequestRotate(DtoPathOfMc dtoPathOfMc, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
    {
        //外部请求旋转
        if (isRotating) return false;
        //让在播放前IsAllowStart;这样点击start就不可以播放了

        var dtoPathOfMcs = new List<DtoPathOfMc>() {dtoPathOfMc};
        return RequestRotate(dtoPathOfMcs, onEachFinish, onWholeRotateFinish, speed);
    }

    /// <summary>
    /// 播放共有部分
    /// </summary>
    /// <param name="speed"></param>
    /// <returns></returns>
    protected override bool RequestRotate(List<DtoPathOfMc> list, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
    {
        // A speed of 0 falls back to RotateSpeed. Each turn is set up by calculateBeforeRotate,
        // which InitData sets to calculateBR. At the end of each turn the pieces are only detached
        // and onEachFinish called, with no rotation counts or play list changes. The method
        // returns true as soon as the list is queued.
        if (isRotating) return false;
        //让在播放前IsAllowStart;这样点击start就不可以播放了
        var rotateUpdate = RyMonoSingleton<StaticRotateUpdate>.Instance;
        var updateList = rotateUpdate.CreatUL(list, speed == 0 ? RotateSpeed : speed).SetCalBeforeRotate(calculateBeforeRotate).SetEachRotateAction(re => { isRotating = true; }, dto =>
        {
            isRotating = false;
            DetachChildrens();
            if (onEachFinish != null) onEachFinish();
        }).SetEdgeAction(null, () =>
        {
            if (onWholeRotateFinish != null) onWholeRotateFinish();
        }).Init();
        mcRotateManager.SaveRotateID(updateList.ID);
        return true;
    }

    #endregion

    #region touch Effect

    protected override void OnTouchDown(RyEventData eventData)
    {
        Gesture g = eventData.Data as Gesture;
        // Highlights the touched piece's parent only when something real is picked and the touch
        // effect is enabled.
        if (g != null && g.pickedObject != null && !g.pickedObject.name.Contains("PyraminxEmpty") && isTouchEffectAbleOnCurrentRotate)
        {
            FindSonBaseMeshRednerer(g.pickedObject.transform.parent);
        }
    }

    #endregion
}
