/*
 * Drives the diamond pyraminx during play. A thread-static singleton picks a corner and gathers
 * the face and edge pieces lying near it under that corner. It then turns the corner about the
 * axis from the core to the corner's marker and returns the gathered pieces to the corner's
 * parent. ReadPosDic, called from InitData, fills the piece lists and the cached marker positions
 * that attaching and axis lookup read, so it has to run before any turn. Turns come from three
 * paths: the scramble in ShowInitPath, scripted requests through RequestRotate, and touch, where
 * OnPick chooses the part, OnDrag sets the direction and CalculateBeforeUpdate animates it; all
 * three share the isRotating flag.
 */
using DG.Tweening;
using Mc.AbsBaseClass;
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Extend;
using Velmelor.Frame;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Com.Dorvilio.Model.McProtobufMessage;

public class McPyraminxDiamondCorner : AbsRotateCorner
{
    #region singleton
    /// <summary>
    /// ThreadStatic gives each thread its own instance, and the lazy getter builds one on first
    /// access on that thread, so another thread would get a separate object that has not been
    /// initialised.
    /// </summary>
    [ThreadStatic]
    static McPyraminxDiamondCorner _instance;
    public static McPyraminxDiamondCorner Instance
    {
        get
        {
            return _instance ?? (_instance = new McPyraminxDiamondCorner());
        }
    }
    #endregion


    McPyraminxDiamondCorner()
    {
        // Maps each turnable corner's name to the name of a marker child of McRoot. The marker's
        // cached position in PosDic gives both the corner's turning axis and the centre used for
        // attaching pieces.
        CornerToPosDic = new Dictionary<string, string>
        {
             {"CornerTop","topp" }//顶角
            ,{"CornerBot","botp" }//底角
            ,{"CornerLeft","leftp" }//左
            ,{"CornerRight","rightp" }//右
            ,{"CornerFront","frontp" }//前
            ,{"CornerBack","backp" }//后
        };
        PosDic = new Dictionary<string, Vector3>();
    }

    protected override void InitData()
    {
        ReadPosDic();
        // Turns started through the base class's calculateBeforeRotate hook use the same
        // attach-then-describe step that RequestRotate uses.
        calculateBeforeRotate = beforeRotate;
    }

    #region prop
    public List<GameObject> CenterFaceList { get; private set; }
    public List<GameObject> EdgeList { get; private set; }
    public Dictionary<string, Vector3> FaceOriginalPosDic { get; private set; }//面初始位置
    Dictionary<string, string> CornerToPosDic;
    Dictionary<string, Vector3> PosDic;
    /// <summary>
    /// A face or edge whose p child lies closer than this many world units to the corner's marker
    /// turns with the corner.
    /// </summary>
    private const int AttachDistance = 45;
    /// <summary>
    /// Set by the first valid pick of a touch so that later picks in the same touch cannot reselect
    /// the part. It is cleared on touch up and again once a drag has started a turn.
    /// </summary>
    private bool isPickOnce = false;
    /// <summary>
    /// True from a valid pick until the drag that starts a turn; OnDrag ignores drags while it is
    /// false.
    /// </summary>
    private bool isDrag = false;
    #endregion
    #region override
    public override void SetSelfRotateCell()
    {
        mcRotateManager.CoreCell.SendGestrue();
    }
    public override void BeforeFightInit()
    {
    }
    public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
    {
        RotateNoRember(dtoPathOfMc);
        mcRotateManager.AddRotationByName(dtoPathOfMc);

    }
    public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
    {

        // Performs an instant, unanimated turn: select the corner, gather its neighbours, rotate
        // by dtoPathOfMc.Rotation degrees about the core-to-marker axis through CorePos, then
        // release the pieces so the next turn can regroup them.
        InitCorner(dtoPathOfMc.CornerName);
        AttachChildrens();
        CurrentRotatePart.transform.RotateAround(CorePos, GetRotatePartPos() - CorePos, dtoPathOfMc.Rotation);

        DetachChildrens();
    }

    public override void ShowInitPath(int customRotateSpeed = 0)
    {
        base.ShowInitPath(customRotateSpeed);

        RyDebuger.LogError("进入");

        // Plays the scramble path. While it runs, isRotating is set and touch effects are off;
        // when the whole list ends, turning is unlocked and play is allowed to start.
        UpdateList UL = StaticRotateUpdate.Instance.CreatUL(
                                                            InitPathList, InitRotateSpeed).SetCalBeforeRotate(BeforeRotate_SelfTrun)
                                                            .SetEdgeAction(() =>
                                                            {
                                                                isRotating = true;

                                                                this.RequestSetTouchEffectAble(false);
                                                            },
                                                                            () =>
                                                            {
                                                                isRotating = false;
                                                                AllowStart();
                                                            })
                                                            .SetEachRotateAction(null,
                                                                                 (DtoPathOfMc dpm) =>
                                                                                 {
                                                                                     // After each scramble step the pieces are released,
                                                                                     // and the step is recorded as a rotation and
                                                                                     // appended to ActuallyInitPathList. That list
                                                                                     // therefore holds only the scramble steps completed
                                                                                     // so far.
                                                                                     DetachChildrens();
                                                                                     mcRotateManager.AddRotationByName(dpm);
                                                                                     mcRotateManager.ActuallyInitPathList.Add(dpm);
                                                                                 }).Init();
        mcRotateManager.SaveRotateID(UL.ID);
    }

    /// <summary>
    /// Prepares one animated turn by attaching the pieces near the named corner. It returns the
    /// part to rotate, the angle, the axis from CorePos toward the corner's marker, and CorePos as
    /// the pivot.
    /// </summary>
    private RotateElement beforeRotate(DtoPathOfMc dtoPathOfMc)
    {
        InitCorner(dtoPathOfMc.CornerName);
        AttachChildrens();
        return new RotateElement(CurrentRotatePart, dtoPathOfMc.Rotation, GetRotatePartPos() - CorePos, CorePos);
    }
    #region 交互相关
    protected override void OnTouchDown(RyEventData eventData)
    {
        Gesture gesture = eventData.Data as Gesture;
        if (gesture != null && gesture.pickedObject != null)
        {
            if (isTouchEffectAbleOnCurrentRotate)
            {
                // Highlights the pieces under the touched object's parent, but only when touch
                // effects are enabled for the current turn.
                FindSonBaseMeshRednerer(gesture.pickedObject.transform.parent);
            }
        }
    }
    protected override void OnTouchUp(RyEventData eventData)
    {
        base.OnTouchUp(eventData);
        isDrag = false;
        isPickOnce = false;
    }
    public override void OnPick(RyEventData eventData)
    {
        GameObject go = eventData.Data as GameObject;
        if (isRotating)
        {
            return;
        }
        if (go == null)
        {
            return;
        }
        // The pick reports a child object; its parent is the piece whose name is matched against
        // McRotateDictionary.
        go = go.transform.parent.gameObject;
        List<CornerDetail> cds = mcRotateManager.McRotateDictionary.Values.ToList();
        // Picks whose parent matches no McRotateDictionary entry are ignored. A match may also be
        // a face centre, which OnDrag handles separately.
        if (cds.Find(
            s =>
            {
                return s.Corner.name.Equals(go.name);
            }
            ) == null)
        {
            return;
        }
        else
        {
            if (isPickOnce)
            {
                return;
            }
            // Only the first valid pick of a touch selects the part, and isDrag lets the following
            // drag choose the turn direction.
            InitCorner(go.name);
            isDrag = true;
            isPickOnce = true;


            FindSonBaseMeshRednerer(go);

        }
    }
    public override void OnDrag(RyEventData eventData)
    {
        if (!isRotating)
        {
            if (isDrag)
            {
                Gesture gesture = eventData.Data as Gesture;
                GameObject go = gesture.GetCurrentPickedObject();
                if (go == null)
                {
                    return;
                }
                go = go.gameObject.transform.parent.gameObject;

                // Collider helper objects never choose or replace the part being turned.
                if (go == null || go.name.Contains("collider_"))
                {
                    return;
                }
                bool flag = false;
                // When the pick landed on a face centre, the turn waits until the drag passes over
                // a corner, and that corner becomes the part to turn. When a corner was picked,
                // the first drag event starts the turn.
                if (CurrentRotatePart.name.Contains("Face"))//如果上一次按的是中心块
                {
                    if (go.name.Contains("Corner"))
                    {
                        CurrentRotatePart = go;
                        flag = true;
                    }
                }
                else
                {
                    flag = true;
                }
                if (flag)
                {


                    // Sets the direction from the drag and starts or resumes the game if needed.
                    // It then animates the turn and clears both drag flags, so one drag gives one
                    // turn.
                    AllCalculate(gesture);
                    if (!mcRotateManager.IsAllowStart || (mcRotateManager.IsAllPause || mcRotateManager.isPausePlay))//如果没有开始,则为开始
                    {
                        Implement.ViewPlayClassic.Instance.OnClickButtonStartPlaying();
                    }
                    CalculateBeforeUpdate();
                    isDrag = false;
                    isPickOnce = false;
                }
            }
        }
    }

    public override void RequestBreakInit(bool isNeedToMoveIndex = true, Action callBack = null)
    {
        // Only a scramble still in progress (rotating, and play not yet allowed) is paused, and
        // the callback then runs when the pause completes. Otherwise there is nothing to stop and
        // the callback runs at once.
        if (mcRotateManager.isMcRotating && !mcRotateManager.IsAllowStart)
        {
            var ud = mcRotateManager.GetCurrentUDL(-1);
            ud.SetPauseAction(null,
                              () =>
                              {
                                  isRotating = false;
                                  RyDebuger.LogError("暂停！");
                                  if (callBack != null)
                                  {
                                      callBack();
                                  }
                              });
            ud.Pause(isNeedToMoveIndex);
        }
        else
        {
            if (callBack != null)
            {
                callBack();
            }
        }
    }


    public override void CalculateBeforeUpdate()
    {
        // Builds a one-step path from the chosen part and direction. In a socket fight this same
        // step is broadcast before it is animated.
        var dto = DtoFactory.CreateDtoPathOfMc(CurrentRotatePart.name, CurrentRotation);
        var list = new List<DtoPathOfMc>() { dto };
        if (mcRotateManager.isOnSocketFight)
        {
            this.ExIssueEvent(EventCode.Logic_Mc_CurrentDrag_DtoPathOfMc, dto);
        }

        UpdateList UL = StaticRotateUpdate.Instance.CreatUL(
                                                            list, RotateSpeed)
                                                            .SetCalBeforeRotate(BeforeRotate_DragTrun)
                                                            .SetEachRotateAction(null,
                                                                (pathofMc) =>
                                                                {
                                                                    AddToPlayList();
                                                                    DetachChildrens();
                                                                    // The rotation is recorded from the dto built above,
                                                                    // while the move event receives the step passed back
                                                                    // by the update list.
                                                                    mcRotateManager.AddRotationByName(dto);
                                                                    IssMoveEventAndJudge(pathofMc);
                                                                })
                                                            .SetEdgeAction(() =>
                                                            {
                                                                isRotating = true;

                                                            },
                                                                                    () =>
                                                                                    {
                                                                                        // Clearing isPickOnce when the turn ends lets the
                                                                                        // next touch pick a part again.
                                                                                        isRotating = false;
                                                                                        isPickOnce = false;
                                                                                    })
                                                                                    .Init();
        mcRotateManager.SaveRotateID(UL.ID);
    }
    #endregion
    #endregion
    #region function
    /// <summary>
    /// 全部计算
    /// </summary>
    /// <param name="gesture"></param>
    void AllCalculate(Gesture gesture)
    {
        // CurrentRotatePart must be one of the six mapped corners, because CornerToPosDic is
        // indexed directly here. Its marker is projected to screen space and serves as the pivot
        // of the drag.
        Vector3 pos = mcRotateManager.GetOtherObjectByName(CornerToPosDic[CurrentRotatePart.name]).transform.position;

        Vector3 centerRotatePart = Camera.main.WorldToScreenPoint(pos);

        // The z of the cross product of the start and current touch offsets from the pivot gives
        // the turning sense. Offsets (10,0) then (0,10) give z = 10·10 − 0·0 = 100, so
        // CurrentRotation is −90; the reverse drag gives −100 and +90. A z of exactly 0 also gives
        // −90.
        Vector3 result = Vector3.Cross(gesture.startPosition - (Vector2)centerRotatePart, gesture.position - (Vector2)centerRotatePart);
        CurrentRotation = result.z < 0 ? 90 : -90;



    }

    protected override void InitPathUpdate()
    {

    }

    protected override void DoNextInitPath()
    {
    }

    /// <summary>
    /// The name must be a key in McRotateDictionary. The selected part becomes the one to turn, and
    /// Core becomes the turning centre.
    /// </summary>
    protected override void InitCorner(string CornerName)
    {
        CurrentRotatePart = mcRotateManager.McRotateDictionary[CornerName].Corner;
        CurrentCenter = Core;

    }

    public override void AttachChildrens()
    {
        // Faces and edges are regrouped under the corner according to where they are now, and then
        // the corner's own meshes are highlighted.
        CenterFaceList.ForEach(CheckDistanceToAttach);
        EdgeList.ForEach(CheckDistanceToAttach);
        FindSonBaseMeshRednerer(CurrentRotatePart);
    }

    private void CheckDistanceToAttach(GameObject go)
    {
        Transform p = go.transform.FindChild("p");
        if (p == null)
        {
            RyDebuger.LogError(string.Format("并找不到{0}的子物体有P", go.name));
            return;
        }
        // Distance is measured from the marker position cached by ReadPosDic, not from a live
        // transform. A piece whose p lies 30 units away is attached; one at 50 stays where it is.
        if (Vector3.Distance(GetRotatePartPos(), p.position) < AttachDistance)//如果抬起位置离某个OP的距离小于45
        {
            go.transform.parent = CurrentRotatePart.transform;
            if (isTouchEffectAbleOnCurrentRotate)
            {
                // Edge pieces are attached but never highlighted.
                if (!go.name.Contains("Edge"))
                {
                    FindSonBaseMeshRednerer(go);
                }
            }
        }
    }

    public override void DetachChildrens()
    {
        // Every corner is emptied, not only the one that turned, so no piece stays under any
        // corner after the turn.
        foreach (GameObject go in
                                                            from kvp in mcRotateManager.McRotateDictionary.Values
                                                            where kvp.Corner.name.Contains("Corner")
                                                            select kvp.Corner)
        {

            //分离所有子块
            //获取子物体个数
            int cout = go.transform.childCount;
            // Children are collected first and reparented afterwards, because changing a parent
            // while walking children by index would shift the remaining indices and skip pieces.
            List<GameObject> list = new List<GameObject>();
            //递归子物体，并添加组中
            for (int i = 0; i < cout; i++)
            {
                Transform son = go.transform.GetChild(i);
                // The corner's own marker p, its base object and any _son_ children stay under the
                // corner.
                if (son.name.Equals("p") || son.name.Equals("base") || son.name.Contains("_son_")) continue;
                list.Add(son.gameObject);
            }
            //设置子物体为父物体。则回到根目录下
            list.ForEach(son =>
            {
                son.transform.parent = go.transform.parent;
            });

        }
        RecoveryOriMAfterTouchEffect();
    }
    #endregion
    #region tools

    public Vector3 GetRotatePartPos()
    {
        // Resolves the current part to its cached marker position in two lookups. An unknown part
        // or a marker missing from PosDic logs an error and returns Vector3.zero, which makes the
        // axis run from the core to the world origin.
        if (!CornerToPosDic.ContainsKey(CurrentRotatePart.name))
        {
            RyDebuger.LogError(string.Format("找不到{0}", CurrentRotatePart.name));
            return Vector3.zero;
        }
        string name = CornerToPosDic[CurrentRotatePart.name];
        if (!PosDic.ContainsKey(name))
        {
            RyDebuger.LogError(string.Format("找不到{0}", name));
            return Vector3.zero;
        }
        return PosDic[name];
    }
    #endregion
    #region 文件读取
    public override bool RequestRotate(DtoPathOfMc dtoPathOfMc, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
    {
        // Refuses while a turn is running; otherwise it wraps the single step and goes through the
        // list overload.
        if (isRotating)
        {
            return false;
        }
        var list = new List<DtoPathOfMc>() { dtoPathOfMc };
        return RequestRotate(list, onEachFinish, onWholeRotateFinish, speed);
    }
    protected override bool RequestRotate(List<DtoPathOfMc> list, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
    {
        if (isRotating)
        {
            return false;
        }
        // A speed of 0 selects RotateSpeed. isRotating is raised when each step starts and dropped
        // when it ends, after which pieces are released and onEachFinish runs; onWholeRotateFinish
        // runs once the list is done. Returns true once the update list has been created and its
        // ID saved.
        UpdateList UL = StaticRotateUpdate.Instance.CreatUL(
                                                            list, speed == 0 ? RotateSpeed : speed)
                                                            .SetCalBeforeRotate(beforeRotate)
                                                            .SetEachRotateAction((re) =>
                                                            {
                                                                isRotating = true;
                                                            },
                                                                                 (dto) =>
                                                                                 {
                                                                                     isRotating = false;
                                                                                     DetachChildrens();
                                                                                     if (onEachFinish != null)
                                                                                     {
                                                                                         onEachFinish();
                                                                                     }
                                                                                 })
                                                            .SetEdgeAction(null,
                                                                                    () =>
                                                                                    {
                                                                                        if (onWholeRotateFinish != null)
                                                                                        {
                                                                                            onWholeRotateFinish();
                                                                                        }
                                                                                    })
                                                                                    .Init();
        mcRotateManager.SaveRotateID(UL.ID);
        return true;
    }

    public void ReadPosDic()
    {
        // The lists are rebuilt on every call from McRoot's direct children only; deeper
        // descendants are not scanned.
        CenterFaceList = new List<GameObject>();
        EdgeList = new List<GameObject>();
        FaceOriginalPosDic = new Dictionary<string, Vector3>();


        GameObject allObjectFather = mcRotateManager.McRoot;

        int cout = allObjectFather.transform.childCount;
        for (int i = 0; i < cout; i++)
        {
            Transform go = allObjectFather.transform.GetChild(i);
            if (go.name.Contains("Face"))
            {
                CenterFaceList.Add(go.gameObject);
                // Each face needs a p child and a unique name, since the FindChild result is read
                // directly and Dictionary.Add rejects repeated keys.
                FaceOriginalPosDic.Add(go.name, go.FindChild("p").position);
            }
            else if (go.name.Contains("Edge"))
            {
                EdgeList.Add(go.gameObject);
            }
        }

        // Marker positions are captured only here, so later movement of a marker is not seen by
        // GetRotatePartPos until this runs again. A missing marker is logged and skipped, and
        // turns of its corner then fall back to Vector3.zero.
        PosDic.Clear();
        foreach (var item in CornerToPosDic.Values)
        {
            Transform child = allObjectFather.transform.FindChild(item);
            if (child == null)
            {
                RyDebuger.LogError(string.Format("找不到{0}", item));
                continue;
            }
            PosDic.Add(item, child.transform.position);
        }
    }
    #endregion
}
