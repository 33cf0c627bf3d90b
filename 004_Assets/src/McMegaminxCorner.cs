/*
 * Turns one Megaminx face, either instantly or animated, and turns pointer gestures into turns. A
 * turn first looks up the named center, takes its center piece as CurrentRotatePart, and reparents
 * the five corners and five edges near it under the center's "p" node. Rotating the center piece
 * then carries those pieces along, and DetachChildrens moves them back out afterwards. Picking a
 * piece records which centers it borders. Dragging onto a neighboring piece chooses the center and
 * the direction, then queues an animated turn through StaticRotateUpdate. While a turn runs,
 * isRotating blocks new picks, drags and requests.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Implement.Mc.AbsBaseClass;
using Megaminx;
using Velmelor.Frame;
using Rycommon.Debug;
using Rycommon.Event;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
/// <summary>
/// 十二面体旋转块
/// </summary>
public class McMegaminxCorner : Mc.AbsBaseClass.AbsRotateCorner
{
    /// <summary>
    /// One instance per thread, created lazily by Instance.
    /// </summary>
    [ThreadStaticAttribute]
    private static McMegaminxCorner _instance;

    /// <summary>
    /// Set by a successful pick. It is cleared on touch up, on a rejected drag, and once a drag
    /// starts a turn.
    /// </summary>
    private bool IsPicked;

    private bool IsDrag;

    private GameObject PickedObj;
    /// <summary>
    /// Centers the picked piece borders: one for an edge, up to two for a corner. The first matches
    /// in CenterFaceDictionary order are used.
    /// </summary>
    private List<Megaminx.StaticCenterFaceAndSonP> PickedSureCenter = new List<Megaminx.StaticCenterFaceAndSonP>();
    /// <summary>
    /// World position of the picked piece's marker sphere, captured at pick time and used when the
    /// turn direction is worked out.
    /// </summary>
    private Vector3 PickObjSonPos;

    public static McMegaminxCorner Instance
    {
        get
        {
            return _instance ?? (_instance = new McMegaminxCorner());
        }
    }





    /// <summary>
    /// These four properties mirror the scene class's distance constants. The short values select a
    /// center's own ring of pieces, and the long values decide which centers a picked piece
    /// borders.
    /// </summary>
    private float CENTER_TO_CORNER_LONG_DISTANCE
    {
        get
        {
            return FreeView_Megaminx.CENTER_TO_CORNER_LONG_DISTANCE;
        }
    }

    private float CENTER_TO_CORNER_SHORT_DISTANCE
    {
        get
        {
            return FreeView_Megaminx.CENTER_TO_CORNER_SHORT_DISTANCE;
        }
    }


    private float CENTER_TO_EDGE_LONG_DISTANCE
    {
        get
        {
            return FreeView_Megaminx.CENTER_TO_EDGE_LONG_DISTANCE;
        }
    }

    private float CENTER_TO_EDGE_SHORT_DISTANCE
    {
        get
        {
            return FreeView_Megaminx.CENTER_TO_EDGE_SHORT_DISTANCE;
        }
    }

    /// <summary>
    /// 挂载子物体
    /// </summary>
    public override void AttachChildrens()
    {
        // CurrentRotatePart must already be set, as CalRotateElememt does, and its "p" child is
        // the live pivot the neighbors attach to.
        Transform CenterSonP = CurrentRotatePart.transform.FindChild("p");

        Dictionary<string, GameObject> EgdeDic = new Dictionary<string, GameObject>();
        Dictionary<string, GameObject> CornerDic = new Dictionary<string, GameObject>();
        foreach (var each in FreeView_Megaminx.Instance.FaceDictionary)
        {
            foreach (var go in each.Value)
            {
                // The grandparent of each marker is the whole piece. Pieces already collected are
                // skipped, because several of their faces appear in FaceDictionary.
                string gname = go.transform.parent.parent.name;

                if (CornerDic.ContainsKey(gname) || EgdeDic.ContainsKey(gname))
                    continue;

                if (gname.Contains("Corner") || gname.Contains("Edge"))
                {
                    // Distance is measured to the rotating center's live "p", not to the fixed
                    // reference point. A corner is taken when it matches the 24.6 distance, an
                    // edge when it matches 19.901, both using FloatEqual with 2f.
                    float d = Vector3.Distance(go.transform.position, CenterSonP.position);

                    if (gname.Contains("Corner"))
                    {
                        if (McUsing.FloatEqual(d, CENTER_TO_CORNER_SHORT_DISTANCE, 2f) && !CornerDic.ContainsKey(gname))
                        {
                            CornerDic.Add(gname, go.transform.parent.parent.gameObject);
                        }
                    }
                    else if (gname.Contains("Edge"))
                    {
                        if (McUsing.FloatEqual(d, CENTER_TO_EDGE_SHORT_DISTANCE, 2f) && !EgdeDic.ContainsKey(gname))
                        {
                            EgdeDic.Add(gname, go.transform.parent.parent.gameObject);
                        }
                    }
                }

                // Stops scanning once five corners and five edges are found, the full ring around
                // one pentagonal face.
                if (CornerDic.Count == 5 && EgdeDic.Count == 5)
                    break;
            }

            if (CornerDic.Count == 5 && EgdeDic.Count == 5)
                break;
        }

        // A count other than five is only logged. The pieces that were found are attached anyway.
        if (CornerDic.Count != 5)
            RyDebuger.LogError("这个不是5");

        if (EgdeDic.Count != 5)
            RyDebuger.LogError("这个又不是5");

        foreach (var all in CornerDic.Values)
        {
            FindSonBaseMeshRednerer(all);
            // Reparenting under the center's "p" makes the rotation of CurrentRotatePart move
            // these pieces as well.
            all.transform.parent = CenterSonP;
        }

        foreach (var all in EgdeDic.Values)
        {
            FindSonBaseMeshRednerer(all);
            all.transform.parent = CenterSonP;
        }

        FindSonBaseMeshRednerer(CurrentRotatePart);
    }

    /// <summary>
    /// 取消挂载
    /// </summary>
    public override void DetachChildrens()
    {
        // Children are gathered into a list first, because moving them out while reading by index
        // would shift the indices and skip some pieces.
        List<Transform> tList = new List<Transform>();

        Transform pTransform = CurrentRotatePart.transform.FindChild("p");

        int c = pTransform.childCount;

        for (int i = 0; i < c; i++)
        {
            Transform t = pTransform.GetChild(i);

            tList.Add(t);
        }
        tList.ForEach(item =>
        {
            // Returns each piece to the center piece's own parent, so the next turn starts from a
            // flat hierarchy.
            item.parent = CurrentRotatePart.transform.parent;
        });
        RecoveryOriMAfterTouchEffect();
    }

    public override void CalculateBeforeUpdate()
    {

    }

    /// <summary>
    /// 无记忆旋转
    /// </summary>
    /// <param name="dtoPathOfMc"></param>
    public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
    {
        // The calculation also attaches the neighboring pieces as a side effect.
        RotateElement r = CalRotateElememt(dtoPathOfMc);

        // Turns the center piece instantly. RotateNoRember adds nothing to any path list itself.
        CurrentRotatePart.transform.RotateAround(r.Point, r.Axis, r.Rotation);

        DetachChildrens();
    }

    /// <summary>
    /// 有记忆旋转
    /// </summary>
    /// <param name="dtoPathOfMc"></param>
    public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
    {
        // Identical to the instant turn; it records nothing more.
        RotateNoRember(dtoPathOfMc);
    }

    public override void CheckIfOtherRember(DtoPathOfMc dtoPathOfMc)
    {

    }

    public override void SetSelfRotateCell()
    {
        mcRotateManager.CoreCell.SendGestrue();
    }

    protected override void OnTouchUp(RyEventData eventData)
    {
        base.OnTouchUp(eventData);
        IsPicked = false;
    }

    /// <summary>
    /// 选中
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnPick(RyEventData eventData)
    {
        // Picks that are not GameObjects, or that arrive during a turn, are ignored.
        GameObject go = eventData.Data as GameObject;

        if (go == null)
            return;

        if (isRotating)
        {
            return;
        }

        // A new pick is accepted only when none is pending, and only on an object whose name
        // contains "face" other than "Empty_Collider".
        if (!IsPicked && !go.name.Equals("Empty_Collider") && go.name.Contains("face"))
        {
            PickedObj = go;

            RyDebuger.LogError(string.Format("选中物体：【{0}_{1}】", PickedObj.transform.parent.name, PickedObj.name));

            //获取当前点击物体在世界中的位置
            PickObjSonPos = McUsing.GetSonP_Posstion(PickedObj);

            IsPicked = true;

            IsDrag = false;

            // The previous pick's centers are discarded before the new ones are searched.
            PickedSureCenter.Clear();

            Dictionary<string, StaticCenterFaceAndSonP> CenterFaceDictionary = FreeView_Megaminx.Instance.CenterFaceDictionary;

            List<string> KeyList = CenterFaceDictionary.Keys.ToList();

            // An edge takes the first center whose reference point lies at the long edge distance,
            // 32.135, from its marker.
            if (go.transform.parent.name.Contains("Edge"))
            {
                //确认这个中心面
                for (int i = 0; i < CenterFaceDictionary.Count; i++)
                {
                    StaticCenterFaceAndSonP s = CenterFaceDictionary[KeyList[i]];

                    //只有中心只有一边、角两边符合就退出
                    if (McUsing.JudgeVector3DistanceTo(s.SonPPosition, McUsing.GetSonP_Posstion(go), CENTER_TO_EDGE_LONG_DISTANCE, 2f))
                    {
                        PickedSureCenter.Add(s);
                        break;
                    }
                }
            }
            else if (go.transform.parent.name.Contains("Corner"))
            {
                //确认这个中心面
                for (int i = 0; i < CenterFaceDictionary.Count; i++)
                {
                    // A corner collects centers at the long corner distance, 35.238, and stops
                    // after the second.
                    StaticCenterFaceAndSonP s = CenterFaceDictionary[KeyList[i]];
                    //只有中心只有一边、角两边符合就退出
                    if (McUsing.JudgeVector3DistanceTo(s.SonPPosition, McUsing.GetSonP_Posstion(go), CENTER_TO_CORNER_LONG_DISTANCE, 2f))
                    {
                        PickedSureCenter.Add(s);
                        if (PickedSureCenter.Count == 2)
                        {
                            break;
                        }
                    }
                }
            }
            else if (go.transform.parent.name.Contains("Center"))
            {
                WrongDragTips("DragCenterFirst");
            }
        }
        // Faces on center pieces also show the "DragCenterFirst" tip. This check does not depend
        // on a pick already being pending.
        if (go.name.Contains("face") && go.transform.parent.name.Contains("Center"))
        {
            WrongDragTips("DragCenterFirst");
        }
    }

    /// <summary>
    /// 拖动
    /// </summary>
    /// <param name="eventData"></param>
    public override void OnDrag(RyEventData eventData)
    {
        Gesture mcGesture = eventData.Data as Gesture;

        if (isRotating)
        {
            return;
        }

        if (mcGesture == null)
            return;

        // Only a move onto a different object, other than "base", while a pick is pending can
        // start a turn.
        GameObject go = mcGesture.GetCurrentPickedObject();

        //判断是不是小块儿进行拖动
        if (IsPicked == true && go != null && (!go.Equals(PickedObj)) && (!go.name.Equals("base")))
        {
            //确认这个中心面
            StaticCenterFaceAndSonP currentCenter = null;

            Vector3 sonPOfCurrObj = McUsing.GetSonP_Posstion(go);

            // At least one of the two pieces must be a corner, and neither may be a center.
            // Otherwise the pick is dropped.
            if ((!PickedObj.transform.parent.name.Contains("Corner")) && (!go.transform.parent.name.Contains("Corner")))
            {
                IsPicked = false;

                //拖动的不是角不动
                return;
            }
            if (PickedObj.transform.parent.name.Contains("Center") || go.transform.parent.name.Contains("Center"))
            {
                IsPicked = false;
                //操作的不能是中心位置的
                return;
            }


            //确定中心面
            if (PickedObj.transform.parent.name.Contains("Corner") && go.transform.parent.name.Contains("Corner"))
            {
                // Two corners share the center that lies at the long corner distance from the
                // current corner. If PickedSureCenter[0] does not match, PickedSureCenter[1] is
                // used.
                currentCenter = McUsing.JudgeVector3DistanceTo(PickedSureCenter[0].SonPPosition, sonPOfCurrObj, CENTER_TO_CORNER_LONG_DISTANCE, 2f) ? PickedSureCenter[0] : PickedSureCenter[1];
                IsDrag = true;
            }
            else if (PickedObj.transform.parent.name.Contains("Edge"))
            {
                // From an edge, the drag target is a corner after the checks above. The turn is
                // taken only if that corner lies at the long corner distance from the edge's one
                // center.
                if (McUsing.JudgeVector3DistanceTo(sonPOfCurrObj, PickedSureCenter[0].SonPPosition, CENTER_TO_CORNER_LONG_DISTANCE, 2f))
                {
                    currentCenter = PickedSureCenter[0];
                    IsDrag = true;
                }
            }
            else if (go.transform.parent.name.Contains("Edge"))
            {
                // From a corner onto an edge, the center at the long edge distance from the edge
                // is used. If PickedSureCenter[0] does not match, PickedSureCenter[1] is used.
                currentCenter = McUsing.JudgeVector3DistanceTo(sonPOfCurrObj, PickedSureCenter[0].SonPPosition, CENTER_TO_EDGE_LONG_DISTANCE, 2f) ? PickedSureCenter[0] : PickedSureCenter[1];
                IsDrag = true;
            }

            // An edge drag whose target does not border the edge's center keeps the pick pending
            // and does nothing.
            if (currentCenter == null)
                return;

            if (IsDrag)
            {
                IsPicked = false;

                IsDrag = false;

                //由夹角确定旋转方向
                float angle = Vector3.Angle(currentCenter.SonPPosition, Vector3.Cross(sonPOfCurrObj - currentCenter.SonPPosition, PickObjSonPos - currentCenter.SonPPosition));

                RyDebuger.LogError("旋转生效，夹角：" + angle);

                RyDebuger.LogError(string.Format("旋转生效：【{0}】=》【{1}】", PickedObj.transform.parent.name + "_" + PickedObj.name, go.transform.parent.name + "_" + go.name));

                // The cross product of the drag's two offsets from the center is compared with the
                // center's position, taken as a direction from the world origin. An angle below 50
                // degrees, for example 0 when they point the same way, gives -72. Otherwise, for
                // example 180, it gives +72.
                int ro = (angle < 50) ? -72 : 72;

                DtoPathOfMc dto = new DtoPathOfMc();
                dto.CornerName = currentCenter.CenterFace.name;
                dto.Rotation = ro;

                // If play has not started or is paused, play is started before the turn is queued.
                if (!mcRotateManager.IsAllowStart || mcRotateManager.IsAllPause || mcRotateManager.isPausePlay)
                {
                    ViewPlayClassic.Instance.OnClickButtonStartPlaying();
                }

                RequestRotate(dto,
                    () =>
                        {
                            // The move is recorded in the play path only after its animation
                            // finishes, and the move event and finish check run after that.
                            mcRotateManager.PathOfPlay_list.Add(dto);
                            IssMoveEventAndJudge(dto);
                        });
            }
        }
    }

    protected override void OnTouchDown(RyEventData eventData)
    {
        Gesture mcGeuture = eventData.Data as Gesture;

        if (mcGeuture != null && mcGeuture.pickedObject != null)
        {
            // The effect is applied to the parent piece of the touched face.
            if (isTouchEffectAbleOnCurrentRotate)
                FindSonBaseMeshRednerer(mcGeuture.pickedObject.transform.parent);
        }
    }

    protected override void InitData()
    {
        // Hooks the turn calculation in as the step that runs before each rotation.
        calculateBeforeRotate = CalRotateElememt;
    }

    protected override void InitCorner(string CornerName)
    {
    }

    protected override void InitPathUpdate()
    {
    }

    protected override void DoNextInitPath()
    {
    }

    public override void BeforeFightInit()
    {

    }

    #region -------------------------------------------------------  request rotate  ---------------------------------------------------------------------


    /// <summary>
    /// Wraps a single move into a list. It returns false without queuing anything while a turn is
    /// running.
    /// </summary>
    public override bool RequestRotate(DtoPathOfMc dtoPathOfMc,
        System.Action onEachFinish = null,
        System.Action onWholeRotateFinish = null,
        int speed = 0)
    {
        if (isRotating)
            return false;

        List<DtoPathOfMc> list;
        list = new List<DtoPathOfMc>() { dtoPathOfMc };

        return RequestRotate(list, onEachFinish, onWholeRotateFinish, speed);
    }

    protected override bool RequestRotate(List<DtoPathOfMc> list
       , System.Action onEachFinish = null
       , System.Action onWholeRotateFinish = null
       , int speed = 0)
    {
        if (isRotating)
            return false;



        // Queues the moves at the given speed, or at RotateSpeed when speed is 0. Each step sets
        // isRotating before it starts. When it ends, the step clears isRotating, detaches the
        // moved pieces, and then calls onEachFinish.
        UpdateList ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(list, speed == 0 ? RotateSpeed : speed)
            .SetCalBeforeRotate(BeforeRotate_DragTrun)
            .SetEachRotateAction(
            (RotateElement dto) =>
            {
                isRotating = true; ;
            },
            (DtoPathOfMc re) =>
            {
                isRotating = false;

                DetachChildrens();

                if (onEachFinish != null)
                    onEachFinish();
            })
            .SetEdgeAction(null, () =>
            {
                if (onWholeRotateFinish != null)
                {
                    onWholeRotateFinish();
                }
            }).Init();

        // The update list's ID is handed to the rotate manager.
        mcRotateManager.SaveRotateID(ul.ID);

        // true only means the moves were queued, not that they have finished.
        return true;
    }


    #endregion

    /// <summary>
    /// 计算旋转参数
    /// </summary>
    /// <returns></returns>
    private RotateElement CalRotateElememt(DtoPathOfMc dto)
    {
        // The indexer throws if dto.CornerName is not a scanned center name.
        StaticCenterFaceAndSonP s = FreeView_Megaminx.Instance.CenterFaceDictionary[dto.CornerName];

        // The whole center piece, the center face's parent, is what gets rotated.
        CurrentRotatePart = (s.CenterFace.transform.parent).gameObject;

        AttachChildrens();

        // The pivot position comes from the center's reference object under "Refrence", not from
        // the rotating "p".
        Vector3 vOfCenter = s.RefrenceObj.transform.position;

        return new RotateElement(CurrentRotatePart, dto.Rotation, vOfCenter, CorePos);
    }

    public override void ShowInitPath(int customRotateSpeed = 0)
    {
        // After the base step, the initial path is played at InitRotateSpeed.
        base.ShowInitPath(customRotateSpeed);


        //2. 给自身设置根据初始化路径，由于是由子变父所以要从后往前旋转
        UpdateList ul = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(InitPathList, InitRotateSpeed)
            .SetCalBeforeRotate(BeforeRotate_SelfTrun)
            .SetEachRotateAction(null,
            (DtoPathOfMc dto) =>
            {
                // Only steps that actually completed are added to ActuallyInitPathList.
                // SolveWholeMC later rebuilds its path from that list.
                DetachChildrens();

                //保存起始步数，只有初始化起效
                mcRotateManager.ActuallyInitPathList.Add(dto);
            })
            .SetEdgeAction(() => { isRotating = true; }, () =>
            {
                isRotating = false;

                // Play is allowed to start only after the whole initial path has finished and
                // isRotating is cleared.
                AllowStart();

            }).Init();

        mcRotateManager.SaveRotateID(ul.ID);
    }




}
