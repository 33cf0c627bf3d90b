/*
 * Turns drags on the 5x5 cube into ±90 layer rotations around axes read from
 * FreeView_5x5Cube.Instance. SetCurrRotate classifies a drag by the coordinates of two points to
 * choose an axis and a direction. CalculateBeforeUpdate packs that choice into a DtoPathOfMc,
 * broadcasts it during socket fights and starts a one-step animated rotation. InitData installs
 * CurrentRE, which attaches a layer's children and returns the element to spin for a given path
 * step.
 */
using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using DG.Tweening;
using Velmelor.Extend;
using UnityEngine;

public class Mc5x5CubeCorner : AbsBallCubeCorner
{
    /// <summary>
    /// This is a lazy per-thread singleton, and the private constructor leaves Instance as the only
    /// way to get one.
    /// </summary>
    [ThreadStatic]
    private static Mc5x5CubeCorner _instance;
    private Mc5x5CubeCorner() { }

    
    public static Mc5x5CubeCorner Instance
    {
        get
        {
            return _instance ?? (_instance = new Mc5x5CubeCorner());
        }
    }


    /// <summary>
    /// These properties read the view singleton of the current thread on each access, so they
    /// return whatever its SetAllRotate last computed.
    /// </summary>
    private Vector3 AxisZ
    {
        get
        {
            return FreeView_5x5Cube.Instance.AxisZ;
        }
    }
    private Vector3 AxisX
    {
        get
        {
            return FreeView_5x5Cube.Instance.AxisX;
        }
    }
    private Vector3 AxisY
    {
        get
        {
            return FreeView_5x5Cube.Instance.AxisY;
        }
    }



    /// <summary>
    /// SetCurrRotate compares face coordinates against aty. The _Axis fields copy the axis values
    /// at this point, so later changes to the view's axes do not reach them. CurrentRE is assigned
    /// last, so it is the callback left in calculateBeforeRotate.
    /// </summary>
    protected override void InitData()
    {
        aty = 55.5f;
        calculateBeforeRotate = InitThisPath;
        _AxisX = AxisX;
        _AxisY = AxisY;
        _AxisZ = AxisZ;
        calculateBeforeRotate = CurrentRE;
    }


    /// <summary>
    /// Applies the step's name and turn, attaches the layer, then rotates the parent of the current
    /// part by CurrentRotation about CurrentAxis around CorePos.
    /// </summary>
    private RotateElement CurrentRE(DtoPathOfMc dtoPathOfMc)
    {

        SetCurrRotate(dtoPathOfMc.CornerName, dtoPathOfMc.Rotation);

        AttachChildrens();
        return new RotateElement(CurrentRotatePart.transform.parent.gameObject, CurrentRotation, CurrentAxis, CorePos);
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
        // The name has the form parent name, '~', axis text, which is the same shape the endless
        // mode splits on '~'.
        var dto = DtoFactory.CreateDtoPathOfMc(CurrentRotatePart.transform.parent.name + "~" + CurrentAxis, CurrentRotation);
        var dtoList = new List<DtoPathOfMc>(){dto};
        // During a socket fight the move is broadcast before it is animated.
        if (mcRotateManager.isOnSocketFight)
        {
            this.ExIssueEvent(EventCode.Logic_Mc_CurrentDrag_DtoPathOfMc, dto);
        }

        // isRotating is true while this single step runs. At the end the children are detached,
        // and each finished step is recorded and raises the move event and the finish check.
        var u_rotate = StaticRotateUpdate.Instance.CreatUL(dtoList, RotateSpeed)
           .SetCalBeforeRotate(BeforeRotate_DragTrun).SetEachRotateAction(null, pathofMc =>
          {
              AddToManagerPlayList();
              IssMoveEventAndJudge(pathofMc);
          }).SetEdgeAction(() =>
       {
           isRotating = true;
       }, () =>
       {
           isRotating = false;
           DetachChildrens();
       }).Init();
        mcRotateManager.SaveRotateID(u_rotate.ID);
    }

    /// <summary>
    /// The path-replay and corner hooks below are empty for this cube.
    /// </summary>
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
    /// dragPoint comes from AttackTra and carPoint from DragTra. A branch matches when one
    /// dragPoint coordinate is within 1 of ±aty, which puts it on a face, and another coordinate
    /// differs by less than 1 between the two points. Branches are tried in order and the first
    /// match wins. When no branch matches, CurrentAxis and CurrentRotation keep their earlier
    /// values.
    /// </summary>
    protected override void SetCurrRotate()
    {
        CurrentRotatePart = DragTra.gameObject;
        Vector3 dragPoint = McUsing.GetSonP_Posstion(AttackTra);
        Vector3 carPoint = McUsing.GetSonP_Posstion(DragTra);

        // For example, dragPoint (10, 55.5, 3) and carPoint (20, 55.2, 3.4) lie on the +y face
        // with z within 1. That selects AxisZ, and carPoint.x > dragPoint.x gives 90; on the -y
        // face the same drag gives -90.
        if (Mathf.Abs(Mathf.Abs(dragPoint.y) - aty) < 1 && Mathf.Abs(carPoint.z - dragPoint.z) < 1)
        {
            CurrentAxis = AxisZ;

            if (dragPoint.y > 0)
            {
                if (carPoint.x > dragPoint.x)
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
                if (carPoint.x > dragPoint.x)
                {
                    CurrentRotation = -90;
                }
                else
                {
                    CurrentRotation = 90;
                }
            }
        }
        else if (Mathf.Abs(Mathf.Abs(dragPoint.x) - aty) < 1 && Mathf.Abs(carPoint.z - dragPoint.z) < 1)
        {
            CurrentAxis = AxisZ;

            if (dragPoint.x > 0)
            {
                if (carPoint.y < dragPoint.y)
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
                if (carPoint.y < dragPoint.y)
                {
                    CurrentRotation = -90;
                }
                else
                {
                    CurrentRotation = 90;
                }
            }
        }
        else if (Mathf.Abs(Mathf.Abs(dragPoint.y) - aty) < 1 && Mathf.Abs(carPoint.x - dragPoint.x) < 1)
        {
            CurrentAxis = AxisX;

            if (dragPoint.y > 0)
            {
                if (carPoint.z < dragPoint.z)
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
                if (carPoint.z < dragPoint.z)
                {
                    CurrentRotation = -90;

                }
                else
                {
                    CurrentRotation = 90;
                }
            }

        }
        else if (Mathf.Abs(Mathf.Abs(dragPoint.z) - aty) < 1 && Mathf.Abs(carPoint.x - dragPoint.x) < 1)
        {
            CurrentAxis = AxisX;

            if (dragPoint.z > 0)
            {
                if (carPoint.y > dragPoint.y)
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
                if (carPoint.y > dragPoint.y)
                {
                    CurrentRotation = -90;

                }
                else
                {
                    CurrentRotation = 90;
                }
            }
        }

        else if (Mathf.Abs(Mathf.Abs(dragPoint.z) - aty) < 1 && Mathf.Abs(carPoint.y - dragPoint.y) < 1)
        {
            CurrentAxis = AxisY;

            if (dragPoint.z > 0)
            {
                if (carPoint.x > dragPoint.x)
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
                if (carPoint.x > dragPoint.x)
                {
                    CurrentRotation = -90;
                }
                else
                {
                    CurrentRotation = 90;
                }
            }

        }
        else if (Mathf.Abs(Mathf.Abs(dragPoint.x) - aty) < 1 && Mathf.Abs(carPoint.y - dragPoint.y) < 1)
        {
            CurrentAxis = AxisY;

            if (dragPoint.x > 0)
            {
                if (carPoint.z < dragPoint.z)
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
                if (carPoint.z < dragPoint.z)
                {
                    CurrentRotation = -90;

                }
                else
                {
                    CurrentRotation = 90;
                }
            }
        }
        CurrentRotatePart = DragTra.gameObject;

    }
}
