/*
 * Turns a drag on the 4x4 cube into one quarter turn. SetCurrRotate compares the positions of the
 * pressed piece (AttackTra) and the dragged piece (DragTra) to pick an axis and a ±90 degree
 * angle. CalculateBeforeUpdate packs the chosen part and angle into a path DTO and queues it on
 * StaticRotateUpdate. When the queue runs that path, CurrentRE, which InitData installs as
 * calculateBeforeRotate, applies the path's corner name and rotation, attaches the layer's
 * children and returns the RotateElement to animate. isRotating is true while a turn runs, and
 * children are detached when it ends.
 */
using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using UnityEngine;
using Velmelor.Frame;
using Velmelor.Extend;
public class Mc4x4CubeCorner : AbsBallCubeCorner
{
    #region 单例
    /// <summary>
    /// The backing field is ThreadStatic, so each thread that reads Instance lazily creates and
    /// keeps its own instance.
    /// </summary>
    [ThreadStatic]
    private static Mc4x4CubeCorner _instance = null;
    public static Mc4x4CubeCorner Instance
    {
        get
        {
            return _instance ?? (_instance = new Mc4x4CubeCorner());

        }
    }
    #endregion

    #region 角块定义
    public Mc4x4CubeCorner() : base()
    {
    }
    #endregion




    /// <summary>
    /// These are read from the free view on every access, so they follow its current orientation.
    /// </summary>
    Vector3 AxisZ { get { return FreeView_4x4Cube.Instance.AxisZ; } }
    Vector3 AxisX { get { return FreeView_4x4Cube.Instance.AxisX; } }
    Vector3 AxisY { get { return FreeView_4x4Cube.Instance.AxisY; } }
    protected override void InitData()
    {

        // This is how far a face lies from the cube centre. SetCurrRotate treats a piece as lying
        // on a face when the absolute value of one of its coordinates is within 1 of this value.
        aty = 44.2f;
        this.calculateBeforeRotate = this.InitThisPath;
        // These are copies taken at init time, while the AxisX/Y/Z properties are read live.
        _AxisX = AxisX;
        _AxisY = AxisY;
        _AxisZ = AxisZ;
        // This is the assignment that remains, so each queued step rebuilds its RotateElement
        // through CurrentRE.
        calculateBeforeRotate = CurrentRE;
    }

    public override void SetSelfRotateCell()
    {
        mcRotateManager.CoreCell.SendGameObject();
    }

    public override void BeforeFightInit()
    {
    }

    public override void CalculateBeforeUpdate()
    {
        // The path key is the rotating part's parent name and the axis's string form, joined by
        // '~'. The signed rotation travels with it.
        DtoPathOfMc path = DtoFactory.CreateDtoPathOfMc(
            CurrentRotatePart.transform.parent.name + "~" + CurrentAxis,
            CurrentRotation
        );
        List<DtoPathOfMc> pathList = new List<DtoPathOfMc>() { path };
        // Only in a socket fight is the same path also raised as a Logic_Mc_CurrentDrag event.
        if (mcRotateManager.isOnSocketFight)
        {
            this.ExIssueEvent(EventCode.Logic_Mc_CurrentDrag_DtoPathOfMc, data: path);
        }
        UpdateList updateList = RyMonoSingleton<StaticRotateUpdate>.Instance.CreatUL(pathList, RotateSpeed)
                                                    //转之前:设置Element
                                                    .SetCalBeforeRotate(BeforeRotate_DragTrun)
                                                    .SetEachRotateAction(null, pathofMc =>
                                                    {
                                                        // On each step, the turn is first recorded in the
                                                        // manager's play list, then the move event is issued
                                                        // and the result judged.
                                                        AddToManagerPlayList();
                                                        IssMoveEventAndJudge(pathofMc);
                                                    })
                                                    .SetEdgeAction(() =>
                                                    {
                                                        // The start edge marks the corner as busy for the
                                                        // length of the turn.
                                                        isRotating = true;

                                                    }, () =>
                                                    {

                                                        // The end edge clears the flag, then detaches the
                                                        // children that CurrentRE attached to the rotating
                                                        // layer.
                                                        isRotating = false;
                                                        DetachChildrens();

                                                    }).Init();
        // The manager keeps the queue's ID for this turn.
        mcRotateManager.SaveRotateID(updateList.ID);
    }

    protected override void SetCurrRotate()
    {
        // The branches below never change the rotating part, only the axis and angle.
        CurrentRotatePart = DragTra.gameObject;
        // The branches are tried in order, and the first match wins. The pressed piece must lie on
        // a face, meaning one |coordinate| is within 1 of aty, and the dragged piece must share a
        // second coordinate with it within 1. The third coordinate gives the direction. Example:
        // pressed at y = 44.2, dragged at the same z with a larger x, gives axis Z and +90. If no
        // branch matches, CurrentAxis and CurrentRotation keep their previous values.
        Vector3 pos_parentCurr = McUsing.GetSonP_Posstion(AttackTra);
        Vector3 pos_Curr = McUsing.GetSonP_Posstion(DragTra);
        //前赋值
        if (Mathf.Abs(Mathf.Abs(pos_parentCurr.y) - aty) < 1 && Mathf.Abs(pos_Curr.z - pos_parentCurr.z) < 1)//x-z
        {
            CurrentAxis = AxisZ;
            // On the opposite face (negative coordinate) the same drag direction gives the
            // opposite sign, as every branch below repeats.
            if (pos_parentCurr.y > 0)
            {
                if (pos_Curr.x > pos_parentCurr.x)
                {
                    CurrentRotation = 90;
                    //右
                }
                else
                {
                    CurrentRotation = -90;
                    //左
                }
            }
            else
            {
                //下边
                if (pos_Curr.x > pos_parentCurr.x)
                {
                    CurrentRotation = -90;
                    //右
                }
                else
                {
                    CurrentRotation = 90;
                    //左
                }
            }
        }
        else if (Mathf.Abs(Mathf.Abs(pos_parentCurr.x) - aty) < 1 && Mathf.Abs(pos_Curr.z - pos_parentCurr.z) < 1)//y-z
        {
            CurrentAxis = AxisZ;
            if (pos_parentCurr.x > 0)
            {
                if (pos_Curr.y < pos_parentCurr.y)
                {
                    CurrentRotation = 90;
                    //右
                }
                else
                {
                    CurrentRotation = -90;
                    //左
                }
            }
            else
            {
                //下边
                if (pos_Curr.y < pos_parentCurr.y)
                {
                    CurrentRotation = -90;
                    //右
                }
                else
                {
                    CurrentRotation = 90;
                    //左
                }
            }
        }
        else if (Mathf.Abs(Mathf.Abs(pos_parentCurr.y) - aty) < 1 && Mathf.Abs(pos_Curr.x - pos_parentCurr.x) < 1)//z-x
        {
            CurrentAxis = AxisX;
            if (pos_parentCurr.y > 0)
            {
                if (pos_Curr.z < pos_parentCurr.z)
                {
                    CurrentRotation = 90;
                    //右
                }
                else
                {
                    CurrentRotation = -90;
                    //左
                }
            }
            else
            {
                //下边
                if (pos_Curr.z < pos_parentCurr.z)
                {
                    CurrentRotation = -90;
                    //右
                }
                else
                {
                    CurrentRotation = 90;
                    //左
                }
            }
        }
        else if (Mathf.Abs(Mathf.Abs(pos_parentCurr.z) - aty) < 1 && Mathf.Abs(pos_Curr.x - pos_parentCurr.x) < 1)//y-x
        {
            CurrentAxis = AxisX;
            if (pos_parentCurr.z > 0)
            {
                if (pos_Curr.y > pos_parentCurr.y)
                {
                    CurrentRotation = 90;
                    //右
                }
                else
                {
                    CurrentRotation = -90;
                    //左
                }
            }
            else
            {
                //下边
                if (pos_Curr.y > pos_parentCurr.y)
                {
                    CurrentRotation = -90;
                    //右
                }
                else
                {
                    CurrentRotation = 90;
                    //左
                }
            }
        }
        else if (Mathf.Abs(Mathf.Abs(pos_parentCurr.z) - aty) < 1 && Mathf.Abs(pos_Curr.y - pos_parentCurr.y) < 1)//x-y
        {
            CurrentAxis = AxisY;
            if (pos_parentCurr.z > 0)
            {
                if (pos_Curr.x > pos_parentCurr.x)
                {
                    CurrentRotation = 90;
                    //右
                }
                else
                {
                    CurrentRotation = -90;
                    //左
                }
            }
            else
            {
                //下边
                if (pos_Curr.x > pos_parentCurr.x)
                {
                    CurrentRotation = -90;
                    //右
                }
                else
                {
                    CurrentRotation = 90;
                    //左
                }
            }
        }
        else if (Mathf.Abs(Mathf.Abs(pos_parentCurr.x) - aty) < 1 && Mathf.Abs(pos_Curr.y - pos_parentCurr.y) < 1)//z-y
        {
            CurrentAxis = AxisY;
            if (pos_parentCurr.x > 0)
            {
                if (pos_Curr.z < pos_parentCurr.z)
                {
                    CurrentRotation = 90;
                    //右
                }
                else
                {
                    CurrentRotation = -90;
                    //左
                }
            }
            else
            {
                //下边
                if (pos_Curr.z < pos_parentCurr.z)
                {
                    CurrentRotation = -90;
                    //右
                }
                else
                {
                    CurrentRotation = 90;
                    //左
                }
            }
        }

        CurrentRotatePart = DragTra.gameObject;
    }

    /// <summary>
    /// The 4x4 corner needs no extra path step here.
    /// </summary>
    protected override void DoNextInitPath()
    {
    }
    /// <summary>
    /// No per-corner setup is done for this cube.
    /// </summary>
    protected override void InitCorner(string CornerName)
    {

    }


    RotateElement CurrentRE(DtoPathOfMc dtoPathOfMc)
    {
        // The path's corner name and rotation are applied before children are attached. The
        // element then turns the current part's parent by CurrentRotation about CurrentAxis,
        // around CorePos.
        SetCurrRotate(dtoPathOfMc.CornerName, dtoPathOfMc.Rotation);

        AttachChildrens();
        return new RotateElement(CurrentRotatePart.transform.parent.gameObject, CurrentRotation, CurrentAxis, CorePos);
    }
}
