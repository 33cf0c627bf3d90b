/*
 * Turns groups of balls on a double-cube puzzle in response to pick-and-drag input, and replays
 * turns given as path entries. OnPick records the first ball touched and OnDrag records the
 * second. AllowToDragTwoBall checks that the two balls lie in a line, SetCurrRotate turns their
 * "p" anchor positions into an axis and a ±90 angle, and CalculateBeforeUpdate queues the animated
 * turn. Before a turn, AttachChildrens parents nearby balls under the turning part, and
 * DetachChildrens moves them back afterwards, so the two calls must bracket every rotation. State
 * lives in instance fields, and isPickOnce blocks new picks until the queued turn ends.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Extend;

public class McDoubleCubeCorner : AbsBallCubeCorner
{

    /// <summary>
    /// One lazily created instance per thread, because the field is ThreadStatic; each thread that
    /// reads Instance gets its own object with its own pick and drag state.
    /// </summary>
    [ThreadStatic]
    private static McDoubleCubeCorner _instance;
    public float UnitDistane = 11.8f;

    /// <summary>
    /// Distance from the centre, on one coordinate, of a ball on an outer layer. SetCurrRotate
    /// matches against it with a tolerance of 1, so a "p" at y = -21.3 counts as the bottom layer.
    /// </summary>
    public float UnitDistanceHalfBigger = 21.8f;

    /// <summary>
    /// Set by the first accepted pick and cleared only when the queued turn ends or the drag is
    /// rejected, so further picks are ignored while a turn is pending.
    /// </summary>
    bool isPickOnce = false;

    /// <summary>
    /// Allows exactly one accepted drag per pick; OnDrag clears it as soon as a turn is queued.
    /// </summary>
    bool isDrag = false;
    Transform pickGO;
    Transform dragGo;


    static McDoubleCubeCorner()
    {
    }

    /// <summary>
    /// Private, so the object can only be obtained through Instance.
    /// </summary>
    private McDoubleCubeCorner() : base()
    {
    }

    public static McDoubleCubeCorner Instance
    {
        get
        {
            // Created on first access in each thread and reused afterwards.
            return _instance ?? (_instance = new McDoubleCubeCorner());
        }
    }

    private Vector3 AxisZ
    {
        get
        {
            // Read from FreeView_DoubleCube.Instance on every access rather than stored here.
            return FreeView_DoubleCube.Instance.AxisZ;
        }
    }

    private Vector3 AxisX
    {
        get
        {
            return FreeView_DoubleCube.Instance.AxisX;
        }
    }

    private Vector3 AxisY
    {
        get
        {
            return FreeView_DoubleCube.Instance.AxisY;
        }
    }

    protected override void InitData()
    {
        // Makes CurrentRE the step that turns each queued path entry into a RotateElement before
        // it rotates.
        calculateBeforeRotate = CurrentRE;
    }

    public override void SetSelfRotateCell()
    {
        mcRotateManager.CoreCell.SendGameObject();
    }

    public override void BeforeFightInit()
    {
    }

    protected override void InitCorner(string CornerName)
    {
    }

    /// <summary>
    /// 在golbal里面执行
    /// </summary>
    public override void OnPick(Rycommon.Event.RyEventData eventData)
    {
        // If the event data is not a GameObject, pickGO keeps whatever it held from an earlier
        // pick.
        GameObject pickGameObject = eventData.Data as GameObject;
        if (pickGameObject != null)
        {
            pickGO = pickGameObject.transform;
        }
        // The mask collider is never accepted as a pick. Once a pick is accepted, later picks are
        // ignored until isPickOnce is cleared.
        if (!isPickOnce && !pickGO.name.Equals("sphere_mask_collider"))
        {
            isPickOnce = true;
            isDrag = true;
            FindSonBaseMeshRednerer(pickGO.transform.parent.gameObject);
        }
    }

    /// <summary>
    /// 在golbal里面执行
    /// </summary>
    public override void OnDrag(Rycommon.Event.RyEventData eventData)
    {
        if (isDrag)
        {
            GameObject pickGameObject = eventData.Data as GameObject;
            if (pickGameObject != null)
            {
                // As in OnPick, a non-GameObject payload leaves dragGo at its previous value.
                dragGo = pickGameObject.transform;
            }
            // Dragging over the picked ball itself or over the mask collider keeps waiting, with
            // isDrag still set, for a real second ball.
            if (dragGo == pickGO || dragGo.name.Equals("sphere_mask_collider"))
            {
                return;
            }
            if (!AllowToDragTwoBall())
            {
                Rycommon.Debug.RyDebuger.Log("此次拖动无效");
                // Both flags are reset, so the user can start again with a fresh pick.
                isPickOnce = false;
                isDrag = false;
                return;
            }

            // Order matters: SetCurrRotate must fill CurrentAxis, CurrentRotation and
            // CurrentRotatePart before CalculateBeforeUpdate reads them.
            SetCurrRotate();
            CalculateBeforeUpdate();
            isDrag = false;

            // If play has not started or is paused, the start button handler is triggered once a
            // turn has been queued.
            if (mcRotateManager.IsAllowStart == false
    || mcRotateManager.IsAllPause == true || mcRotateManager.isPausePlay == true)
            {
                Implement.ViewPlayClassic.Instance.OnClickButtonStartPlaying();
            }
        }
    }

    protected override void SetCurrRotate()
    {
        #region X

        // The checks run in a fixed order and the first match wins. This one applies when the
        // picked ball is on the top or bottom layer (|y| near 21.8) and the drag target shares its
        // z. Example: pick at (0, 21.8, 0) and drag to x = 11.8 gives AxisZ and +90; the same drag
        // on the bottom layer gives -90.
        if (Mathf.Abs(Mathf.Abs(pickGO.FindChild("p").position.y) - UnitDistanceHalfBigger) < 1f)
        {
            if (Mathf.Abs(dragGo.FindChild("p").position.z - pickGO.FindChild("p").position.z) < 1f)
            {
                CurrentAxis = AxisZ;
                if (pickGO.FindChild("p").position.y > 0)
                {
                    if (dragGo.FindChild("p").position.x > pickGO.FindChild("p").position.x)
                    {
                        CurrentRotation = 90;
                    }
                    else
                    {
                        CurrentRotation = -90;
                    }
                }
                else
                {
                    if (dragGo.FindChild("p").position.x > pickGO.FindChild("p").position.x)
                    {
                        CurrentRotation = -90;
                    }
                    else
                    {
                        CurrentRotation = 90;
                    }
                }
                CurrentRotatePart = dragGo.gameObject;
                return;

            }
        }

        // Picked ball on the left or right layer (|x| near 21.8) and a drag with the same z also
        // turns about AxisZ. On the +x side, dragging downward gives +90.
        if (Mathf.Abs(Mathf.Abs(pickGO.FindChild("p").position.x) - UnitDistanceHalfBigger) < 1f)
        {
            if (Mathf.Abs(dragGo.FindChild("p").position.z - pickGO.FindChild("p").position.z) < 1f)
            {
                CurrentAxis = AxisZ;
                if (pickGO.FindChild("p").position.x > 0)
                {
                    if (dragGo.FindChild("p").position.y < pickGO.FindChild("p").position.y)
                    {
                        CurrentRotation = 90;
                    }
                    else
                    {
                        CurrentRotation = -90;
                    }
                }
                else
                {
                    if (dragGo.FindChild("p").position.y < pickGO.FindChild("p").position.y)
                    {
                        CurrentRotation = -90;
                    }
                    else
                    {
                        CurrentRotation = 90;
                    }
                }
                CurrentRotatePart = dragGo.gameObject;
                return;

            }
        }
        #endregion
        #region Y

        // This case is reached only if the z-sharing cases above did not match. A top or bottom
        // ball dragged along z with the same x turns about AxisX.
        if (Mathf.Abs(Mathf.Abs(pickGO.FindChild("p").position.y) - UnitDistanceHalfBigger) < 1f)
        {
            if (Mathf.Abs(dragGo.FindChild("p").position.x - pickGO.FindChild("p").position.x) < 1f)
            {
                CurrentAxis = AxisX;
                if (pickGO.FindChild("p").position.y > 0)
                {
                    if (dragGo.FindChild("p").position.z < pickGO.FindChild("p").position.z)
                    {
                        CurrentRotation = 90;
                    }
                    else
                    {
                        CurrentRotation = -90;
                    }
                }
                else
                {
                    if (dragGo.FindChild("p").position.z < pickGO.FindChild("p").position.z)
                    {
                        CurrentRotation = -90;
                    }
                    else
                    {
                        CurrentRotation = 90;
                    }
                }
                CurrentRotatePart = dragGo.gameObject;
                return;
            }
        }

        // Front or back layer (|z| near 21.8) with the same x turns about AxisX; the sign comes
        // from the y direction of the drag and the side of the layer.
        if (Mathf.Abs(Mathf.Abs(pickGO.FindChild("p").position.z) - UnitDistanceHalfBigger) < 1f)
        {
            if (Mathf.Abs(dragGo.FindChild("p").position.x - pickGO.FindChild("p").position.x) < 1f)
            {
                CurrentAxis = AxisX;
                if (pickGO.FindChild("p").position.z > 0)
                {
                    if (dragGo.FindChild("p").position.y > pickGO.FindChild("p").position.y)
                    {
                        CurrentRotation = 90;
                    }
                    else
                    {
                        CurrentRotation = -90;
                    }
                }
                else
                {
                    if (dragGo.FindChild("p").position.y > pickGO.FindChild("p").position.y)
                    {
                        CurrentRotation = -90;
                    }
                    else
                    {
                        CurrentRotation = 90;

                    }
                }
                CurrentRotatePart = dragGo.gameObject;
                return;
            }
        }

        #endregion
        #region Z

        // Front or back layer with the same y turns about AxisY; the sign comes from the x
        // direction of the drag.
        if (Mathf.Abs(Mathf.Abs(pickGO.FindChild("p").position.z) - UnitDistanceHalfBigger) < 1f)
        {
            if (Mathf.Abs(dragGo.FindChild("p").position.y - pickGO.FindChild("p").position.y) < 1f)
            {
                CurrentAxis = AxisY;
                if (pickGO.FindChild("p").position.z > 0)
                {
                    if (dragGo.FindChild("p").position.x > pickGO.FindChild("p").position.x)
                    {
                        CurrentRotation = 90;
                    }
                    else
                    {
                        CurrentRotation = -90;
                    }
                }
                else
                {
                    if (dragGo.FindChild("p").position.x > pickGO.FindChild("p").position.x)
                    {
                        CurrentRotation = -90;
                    }
                    else
                    {
                        CurrentRotation = 90;
                    }
                }
                CurrentRotatePart = dragGo.gameObject;
                return;
            }
        }


        // This last case does not return; it reaches the shared assignment below. If no case
        // matched, CurrentAxis and CurrentRotation keep their previous values.
        if (Mathf.Abs(Mathf.Abs(pickGO.FindChild("p").position.x) - UnitDistanceHalfBigger) < 1f)
        {
            if (Mathf.Abs(dragGo.FindChild("p").position.y - pickGO.FindChild("p").position.y) < 1f)
            {
                CurrentAxis = AxisY;
                if (pickGO.FindChild("p").position.x > 0)
                {
                    if (dragGo.FindChild("p").position.z < pickGO.FindChild("p").position.z)
                    {
                        CurrentRotation = 90;
                    }
                    else
                    {
                        CurrentRotation = -90;
                    }
                }
                else
                {
                    if (dragGo.FindChild("p").position.z < pickGO.FindChild("p").position.z)
                    {
                        CurrentRotation = -90;
                    }
                    else
                    {
                        CurrentRotation = 90;
                    }
                }
            }

        }
        #endregion
        CurrentRotatePart = dragGo.gameObject;
    }
    /// <summary>
    /// Accepts two balls if they share a parent, or if their "p" anchors differ by more than 1 unit
    /// on at most one coordinate. Example: (21.8, 0, 11.8) and (21.8, 11.8, 11.8) differ only on y,
    /// so the drag is allowed; a diagonal drag differing on x and y is rejected.
    /// </summary>
    private bool AllowToDragTwoBall()
    {
        //坐标轴不同列
        int result = 0;
        if (pickGO.parent == dragGo.parent)
        {
            return true;
        }

        var dragBallPos = dragGo.FindChild("p");
        var pickBallPos = pickGO.FindChild("p");

        // A ball without a "p" anchor cannot be compared, so the drag is refused.
        if (dragBallPos == null || pickBallPos == null)
        {
            return false;
        }
        var pickPosition = pickBallPos.position;
        var dragPosition = dragBallPos.position;
        if (Mathf.Abs(pickPosition.x - dragPosition.x) > 1)
        {
            result++;
        }
        if (Mathf.Abs(pickPosition.y - dragPosition.y) > 1)
        {
            result++;
        }
        if (Mathf.Abs(pickPosition.z - dragPosition.z) > 1)
        {
            result++;
        }

        return result <= 1;

    }

    /// <summary>
    /// 旋转前的预更新 加入变化table加入缓原加入勾子
    /// </summary>
    public override void CalculateBeforeUpdate()
    {

        // The key is the name of the turning part's parent, then "~", then the axis vector's
        // string form. AddToPlayList builds the same key after each step.
        DtoPathOfMc pathOfM = DtoFactory.CreateDtoPathOfMc(CurrentRotatePart.transform.parent.name + "~" + CurrentAxis, CurrentRotation);
        List<DtoPathOfMc> dtoPathOfMcList = new List<DtoPathOfMc>() { pathOfM };
        //发送拖动 多人才发送
        if (mcRotateManager.isOnSocketFight)
        {
            // The drag is sent to others only during a socket fight; single-player turns stay
            // local.
            this.ExIssueEvent(EventCode.Logic_Mc_CurrentDrag_DtoPathOfMc, pathOfM);
        }

        // The queued turn runs BeforeRotate_DragTrun first. After each step it records the turn in
        // the play list and issues the move event. The end action clears isPickOnce and isRotating
        // and detaches the attached balls, which unlocks the next pick.
        UpdateList ul = Velmelor.Frame.RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(dtoPathOfMcList, RotateSpeed)
        .SetCalBeforeRotate((re) => { return BeforeRotate_DragTrun(re); })
        .SetEachRotateAction(null, (pathofMc) =>
        {
            AddToPlayList();
            IssMoveEventAndJudge(pathofMc);

        })
        .SetEdgeAction(
        () =>
        {
            isRotating = true;

        },
        () =>
        {

            isPickOnce = false;
            isRotating = false;

            DetachChildrens();
        }
        ).Init();
        // The manager keeps the update list ID of this turn.
        mcRotateManager.SaveRotateID(ul.ID);
    }

    protected override void AddToPlayList()
    {
        string rotateIntoString = string.Format("{0}~{1}", CurrentRotatePart.transform.parent.name, CurrentAxis);
        DtoPathOfMc index = DtoFactory.CreateDtoPathOfMc(rotateIntoString, CurrentRotation);
        // Appends the finished turn to PathOfPlay_list in the same "parent~axis" plus angle form
        // that is queued for a drag.
        mcRotateManager.PathOfPlay_list.Add(index);
    }

    /// <summary>
    /// Rebuilds the rotation state from a path entry, attaches nearby balls, and returns the
    /// element to rotate: the turning part's parent, rotated around CorePos.
    /// </summary>
    private RotateElement CurrentRE(DtoPathOfMc dto)
    {
        SetCurrRotate((dto.CornerName), dto.Rotation);
        AttachChildrens();
        return new RotateElement(CurrentRotatePart.transform.parent.gameObject, CurrentRotation, CurrentAxis, CorePos);
    }

    protected override void InitPathUpdate()
    {

    }
    protected override void DoNextInitPath()
    {

    }

    /// <summary>
    /// 当前球球排列的规律
    /// 直接通过引用赋值
    /// </summary>
    public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
    {
        // Only delegates: no turn is written to PathOfPlay_list on this path.
        RotateNoRember(dtoPathOfMc);
    }

    /// <summary>
    /// 魔方魔方核心转圈
    /// </summary>
    public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
    {
        // Turns instantly, with no animation. Attaching before RotateAround carries the nearby
        // balls along, and detaching afterwards keeps them from following later turns.
        SetCurrRotate(dtoPathOfMc.CornerName, dtoPathOfMc.Rotation);
        AttachChildrens();
        CurrentRotatePart.transform.parent.RotateAround(CorePos, CurrentAxis, CurrentRotation);
        DetachChildrens();
    }

    /// <summary>
    /// 将小球绑定在魔方上
    /// </summary>
    public override void AttachChildrens()
    {
        var tempPositionObject = CurrentRotatePart.transform.FindChild("p");


        // A missing anchor is only logged; the method carries on with a null anchor.
        if (tempPositionObject == null)
        {
            Rycommon.Debug.RyDebuger.Log(CurrentRotatePart.name);
        }


        List<string> nameList = new List<string>();

        // Every entry whose corner name is not a substring of the turning group's name, so the
        // group's own corner is excluded.
        var blockCorner = RotateDictionary.Values
            .Where(kvp => !CurrentRotatePart.transform.parent.name.Contains(kvp.Corner.name))
            .ToList();


        blockCorner.ForEach(value =>
        {


            // The axis decides which coordinate is tested: an axis whose x and y parts are both
            // under 1 in size is treated as the z axis. Each matching corner is attached under the
            // anchor and its name recorded.
            if (Mathf.Abs(CurrentAxis.x) < 1
                && Mathf.Abs(CurrentAxis.y) < 1
            && AttachByZ(value.Corner))
            {

                nameList.Add(value.Corner.name);
                AttachUsing(value.Corner, tempPositionObject);
            }
            else if (Mathf.Abs(CurrentAxis.y) < 1
                &&
                Mathf.Abs(CurrentAxis.z) < 1
                && AttachByX(value.Corner))
            {
                nameList.Add(value.Corner.name);
                AttachUsing(value.Corner, tempPositionObject);
            }
            else if (Mathf.Abs(CurrentAxis.x) < 1
                && Mathf.Abs(CurrentAxis.z) < 1
                && AttachByY(value.Corner))
            {
                nameList.Add(value.Corner.name);
                AttachUsing(value.Corner, tempPositionObject);
            }

        });

        // The names of the attached corners and the axis string are passed on once the loop ends.
        SendEndLessModeAttachData(nameList, CurrentAxis.ToString());

    }



    /// <summary>
    /// True if any ball of the corner, other than "base" and the outside panels, has its "p" within
    /// 5 units on x of the turning part's "p". Example: 21.8 against 21.8 matches, but 10.0 against
    /// 21.8 (11.8 apart) does not.
    /// </summary>
    private bool AttachByX(GameObject corner)
    {
        var pic = CurrentRotatePart.transform.Find("p");


        for (int i = 0; i < corner.transform.childCount; i++)
        {
            var bal = corner.transform.GetChild(i);
            if (bal.name.Equals("base") || bal.name.Contains("Outside_panel_"))
            {
                continue;
            }

            var tempPic = bal.FindChild("p");
            if (Mathf.Abs(tempPic.position.x - pic.position.x) < 5)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same test as AttachByX, made on y.
    /// </summary>
    private bool AttachByY(GameObject corner)
    {
        var pic = CurrentRotatePart.transform.Find("p");


        for (int i = 0; i < corner.transform.childCount; i++)
        {
            var bal = corner.transform.GetChild(i);
            if (bal.name.Equals("base") || bal.name.Contains("Outside_panel_"))
            {
                continue;
            }

            var tempPic = bal.FindChild("p");
            if (Mathf.Abs(tempPic.position.y - pic.position.y) < 5)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// Same test as AttachByX, made on z.
    /// </summary>
    private bool AttachByZ(GameObject corner)
    {
        var pic = CurrentRotatePart.transform.Find("p");


        for (int i = 0; i < corner.transform.childCount; i++)
        {
            var bal = corner.transform.GetChild(i);
            if (bal.name.Equals("base") || bal.name.Contains("Outside_panel_"))
            {
                continue;
            }

            var tempPic = bal.FindChild("p");
            if (Mathf.Abs(tempPic.position.z - pic.position.z) < 5)
            {
                return true;
            }
        }
        return false;
    }

    /// <summary>
    /// 将小球与魔方拆分
    /// </summary>
    public override void DetachChildrens()
    {
        List<Transform> list = new List<Transform>();
        if (CurrentRotatePart == null)
        {
            Rycommon.Debug.RyDebuger.LogError("这里竟然是空！");
            return;
        }

        var pf = CurrentRotatePart.transform.FindChild("p");
        // The children are collected before any is moved, because reparenting during the loop
        // would shift the GetChild indices.
        int len = pf.childCount;
        //找到所有小球 保存起来

        for (int i = 0; i < len; i++)
        {
            var childTemp = pf.GetChild(i);
            if (childTemp.name.Contains("Outside_panel_"))
            {
                continue;
            }
            list.Add(childTemp);
        }


        //使得原来小球还原
        int listco = list.Count;
        // Each ball goes four levels up from itself: past the anchor and the turning part to the
        // parent of the turning group, undoing the attach.
        for (int i = 0; i < listco; i++)
        {
            //纠正第二种情况 pf的父亲脱节 打开诺亚方舟的门导致
            list[i].parent = list[i].parent.parent.parent.parent;
        }


        //纠正第一中情况 小球被下面的P收到新的P下方 导致小球随着新的P转

        if (pf.childCount != 0)
        {
            Rycommon.Debug.RyDebuger.LogError(string.Format("p仍然存在子物体,这个P来自旋转块{0}", CurrentRotatePart));
        }
        // Runs after the balls are moved back, each time the detach gets this far.
        RecoveryOriMAfterTouchEffect();

    }

    protected override void RealExcuteItemShowRotate()
    {


        // Plays the show sequence for CurrentShowPart at twice the normal speed. isRotating is set
        // at the start of each step and cleared at its end, and the balls are detached after every
        // step. NextPart runs after the whole list.
        UpdateList ul = Velmelor.Frame.RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(ItemShowPartDic[CurrentShowPart], RotateSpeed * 2)
        .SetCalBeforeRotate((re) => { return CurrentRE(re); })
        .SetEachRotateAction(
        (re) =>
        {
            isRotating = true;
        }
        , (dto) =>
        {
            isRotating = false;
            DetachChildrens();
        }
        )
        .SetEdgeAction(null, () =>
        {
            NextPart();
        }
        ).Init();
        mcRotateManager.SaveRotateID(ul.ID);
    }


}
