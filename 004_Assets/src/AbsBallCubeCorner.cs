/*
 * Abstract base for a corner piece that turns drags and recorded path steps into 90-degree layer
 * turns around CorePos. A drag runs OnPick, then OnDrag. OnDrag derives an axis and a sign from
 * the "p" children of the picked and dragged objects, parents the matching corners under the
 * turning part's "p" child, and starts the turn. Recorded steps carry a CornerName string that
 * SetCurrRotate(string,int) parses. RotateNoRember applies a step at once; the other entry points
 * queue steps in an UpdateList whose per-step callbacks call DetachChildrens. AttachChildrens must
 * always be undone by DetachChildrens before the next attach.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using UnityEngine;
using Implement;
using DG.Tweening;

using Rycommon.Event;

using Rycommon.Debug;
using Velmelor.Frame;

public abstract class AbsBallCubeCorner : Mc.AbsBaseClass.AbsRotateCorner
{
    /// <summary>
    /// Object picked first in a drag; its "p" child's position sets which face and sign
    /// SetCurrRotate() uses.
    /// </summary>
    protected Transform AttackTra;
    /// <summary>
    /// Object the drag reached; SetCurrRotate() makes its GameObject the part that turns.
    /// </summary>
    protected Transform DragTra;
    /// <summary>
    /// Axis of the current turn; AttachChildrens reads which component is at least 1 to pick the
    /// corners to carry.
    /// </summary>
    protected Vector3 CurrentAxis;
    /// <summary>
    /// Set by a valid pick and cleared after a drag is applied or rejected, so one pick yields at
    /// most one turn.
    /// </summary>
    bool isPickOnce;
    bool isDrag;
    /// <summary>
    /// Candidate axes that the drag-based SetCurrRotate() copies into CurrentAxis.
    /// </summary>
    protected Vector3 _AxisZ;
    protected Vector3 _AxisX;
    protected Vector3 _AxisY;

    /// <summary>
    /// SetCurrRotate() only matches a branch when one coordinate of the picked "p" child has a
    /// magnitude within 1 of this value.
    /// </summary>
    protected float aty = 21.8f;
    protected float atz = 11.8f;
    #region (SetCurrRotate)
    /// <summary>
    /// Checks '=' first, then '~', then ','. Example: "CornerA=(0,0,1)" gives the face of CornerA,
    /// the axis (0,0,1) and CurrentRotation = rotation. A four-part form "obj1,child1,obj2,child2"
    /// sets AttackTra and DragTra and leaves the axis and sign to the drag logic. Any other text
    /// reuses the current AttackTra and DragTra.
    /// </summary>
    protected virtual void SetCurrRotate(string exDesc, int rotation = 0)
    {
        if (exDesc.Contains("="))
        {
            string[] items = exDesc.Split('=');
            // The part that turns is the corner's "face" child, not the corner, so later code
            // reaches the corner through transform.parent.
            CurrentRotatePart = GetFaceGameObject(items[0]);
            string newDesc = items[1];
            CurrentRotation = rotation;
            string[] SplitPattern = new string[] { "(", ")", "," };
            // Dropping empty entries turns "(0,0,1)" into exactly three numbers. The invariant
            // culture keeps '.' as the decimal mark on every locale.
            string[] axisSplitList = newDesc.Split(SplitPattern, StringSplitOptions.RemoveEmptyEntries);
            CurrentAxis = new Vector3(float.Parse(axisSplitList[0], CultureInfo.InvariantCulture), float.Parse(axisSplitList[1], CultureInfo.InvariantCulture), float.Parse(axisSplitList[2], CultureInfo.InvariantCulture));
            CurrentAxis = CheckAndReviseAxis(CurrentAxis);
        }
        else if (exDesc.Contains("~"))
        {
            string[] items = exDesc.Split('~');
            CurrentRotatePart = GetFaceGameObject(items[0]);
            CurrentRotation = rotation;
            string newDesc = items[1];
            string[] SplitPattern = new string[] { "(", ")", "," };
            string[] axisSplitList = newDesc.Split(SplitPattern, StringSplitOptions.RemoveEmptyEntries);
            CurrentAxis = new Vector3(float.Parse(axisSplitList[0], CultureInfo.InvariantCulture), float.Parse(axisSplitList[1], CultureInfo.InvariantCulture), float.Parse(axisSplitList[2], CultureInfo.InvariantCulture));
            CurrentAxis = CheckAndReviseAxis(CurrentAxis);
        }

        else if (exDesc.Contains(","))
        {
            string[] items = exDesc.Split(',');
            // Each half names a root object and one of its children.
            AttackTra = GameObject.Find(items[0]).transform.FindChild(items[1]);
            DragTra = GameObject.Find(items[2]).transform.FindChild(items[3]);
            // When both halves name the same transform, the axis, the sign and CurrentRotatePart
            // keep their previous values.
            if (AttackTra != DragTra)
            {
                SetCurrRotate();
            }
        }
        else
        {
            SetCurrRotate();
        }
    }
    #endregion
    /// <summary>
    /// 通过名字获取面的物体
    /// </summary>
    /// <param name="parentName"></param>
    protected virtual GameObject GetFaceGameObject(string parentName)
    {
        if (!mcRotateManager.McRotateDictionary.ContainsKey(parentName))
        {
            RyDebuger.LogError(string.Format("找不到这个块！！！  {0}", parentName));
            return null;
        }           
        GameObject FatherObject = mcRotateManager.McRotateDictionary[parentName].Corner;
        if (FatherObject == null)
        {
            RyDebuger.LogError(string.Format("找不到这个块！！！  {0}", parentName));
            return null;
        }
        int imeCount = FatherObject.transform.childCount;
        GameObject targetGameObject = null;
        for (int i = 0; i < imeCount; i++)
        {
            Transform child = FatherObject.transform.GetChild(i);
            if (child.name.Contains("face"))
            {
                targetGameObject = child.gameObject;
                break;
            }
        }
        if (targetGameObject != null)
        {
            return targetGameObject;
        }
        else
        {

            RyDebuger.LogError(string.Format("！！！没有这个物体！！！传入的名字{0}", parentName));
            return null;
        }
    }
    /// <summary>
    /// Tries six position tests in order and applies the first that matches. Each test needs the
    /// picked "p" to lie at about ±aty on one coordinate and the dragged "p" to share a second
    /// coordinate within 1. The third axis is then the turn axis. The sign comes from the drag
    /// direction, mirrored on the negative side. If nothing matches, the axis and rotation keep
    /// their old values.
    /// </summary>
    protected virtual void SetCurrRotate()
    {
        // Example: picked p at (0, 21.8, 5) and dragged p at (3, 21.8, 5). |21.8| - aty = 0 < 1
        // and the z difference is 0, so the axis is _AxisZ. y > 0 and 3 > 0 give 90.
        if (Mathf.Abs(Mathf.Abs(AttackTra.FindChild("p").position.y) - aty) < 1f
            && Mathf.Abs(DragTra.FindChild("p").position.z - AttackTra.FindChild("p").position.z) < 1f)
        {
            CurrentAxis = _AxisZ;
            if (AttackTra.FindChild("p").position.y > 0)
            {
                if (DragTra.FindChild("p").position.x > AttackTra.FindChild("p").position.x)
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
                if (DragTra.FindChild("p").position.x > AttackTra.FindChild("p").position.x)
                {
                    CurrentRotation = -90;
                }
                else
                {
                    CurrentRotation = 90;
                }
            }
        }
        else if (Mathf.Abs(Mathf.Abs(AttackTra.FindChild("p").position.x) - aty) < 1f
            && Mathf.Abs(DragTra.FindChild("p").position.z - AttackTra.FindChild("p").position.z) < 1f)
        {
            CurrentAxis = _AxisZ;
            if (AttackTra.FindChild("p").position.x > 0)
            {
                if (DragTra.FindChild("p").position.y < AttackTra.FindChild("p").position.y)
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
                if (DragTra.FindChild("p").position.y < AttackTra.FindChild("p").position.y)
                {
                    CurrentRotation = -90;
                }
                else
                {
                    CurrentRotation = 90;
                }
            }
        }
        else if (Mathf.Abs(Mathf.Abs(AttackTra.FindChild("p").position.y) - aty) < 1f
            && Mathf.Abs(DragTra.FindChild("p").position.x - AttackTra.FindChild("p").position.x) < 1f)
        {
            CurrentAxis = _AxisX;
            if (AttackTra.FindChild("p").position.y > 0)
            {
                if (DragTra.FindChild("p").position.z < AttackTra.FindChild("p").position.z)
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
                if (DragTra.FindChild("p").position.z < AttackTra.FindChild("p").position.z)
                {
                    CurrentRotation = -90;
                }
                else
                {
                    CurrentRotation = 90;
                }
            }
        }
        else if (Mathf.Abs(Mathf.Abs(AttackTra.FindChild("p").position.z) - aty) < 1f
            && Mathf.Abs(DragTra.FindChild("p").position.x - AttackTra.FindChild("p").position.x) < 1f)
        {
            CurrentAxis = _AxisX;
            if (AttackTra.FindChild("p").position.z > 0)
            {
                if (DragTra.FindChild("p").position.y > AttackTra.FindChild("p").position.y)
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
                if (DragTra.FindChild("p").position.y > AttackTra.FindChild("p").position.y)
                {
                    CurrentRotation = -90;
                }
                else
                {
                    CurrentRotation = 90;
                }
            }
        }
        else if (Mathf.Abs(Mathf.Abs(AttackTra.FindChild("p").position.z) - aty) < 1f
            && Mathf.Abs(DragTra.FindChild("p").position.y - AttackTra.FindChild("p").position.y) < 1f)
        {
            CurrentAxis = _AxisY;
            if (AttackTra.FindChild("p").position.z > 0)
            {
                if (DragTra.FindChild("p").position.x > AttackTra.FindChild("p").position.x)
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
                if (DragTra.FindChild("p").position.x > AttackTra.FindChild("p").position.x)
                {
                    CurrentRotation = -90;
                }
                else
                {
                    CurrentRotation = 90;
                }
            }
        }
        else if (Mathf.Abs(Mathf.Abs(AttackTra.FindChild("p").position.x) - aty) < 1f
            && Mathf.Abs(DragTra.FindChild("p").position.y - AttackTra.FindChild("p").position.y) < 1f)
        {
            CurrentAxis = _AxisY;
            if (AttackTra.FindChild("p").position.x > 0)
            {
                if (DragTra.FindChild("p").position.z < AttackTra.FindChild("p").position.z)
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
                if (DragTra.FindChild("p").position.z < AttackTra.FindChild("p").position.z)
                {
                    CurrentRotation = -90;
                }
                else
                {
                    CurrentRotation = 90;
                }
            }
        }

        // This runs even when no branch matched, so the dragged object becomes the part that turns
        // in every case.
        CurrentRotatePart = DragTra.gameObject;
    }
    #region (RequestBreakInit)
    /// <summary>
    /// If a rotation list is playing and starting is not allowed, the current UpdateList is paused.
    /// The callback then runs only after the pause completes, with isRotating cleared. Otherwise
    /// the callback runs at once.
    /// </summary>
    public override void RequestBreakInit(bool isNeedToMoveIndex = true,Action callBack = null)
    {
        if (mcRotateManager.isMcRotating && !mcRotateManager.IsAllowStart)
        {
            UpdateList udl = mcRotateManager.GetCurrentUDL();
            udl.SetPauseAction(null, () =>
            {
                isRotating = false;
                if (callBack != null)
                {
                    callBack();
                }
            });
            udl.Pause(isNeedToMoveIndex); 
        }
        else
        {
            if (callBack != null)
            {
                callBack();
            }
        }
    }
    #endregion
    /// <summary>
    /// Counts components whose magnitude is above 0.01. With exactly one, the axis is returned
    /// unchanged. Otherwise every component below 1 in magnitude is zeroed. Example: (1, 0.3, 0)
    /// becomes (1, 0, 0), and (0.5, 0.5, 0) becomes (0, 0, 0).
    /// </summary>
    protected virtual Vector3 CheckAndReviseAxis(Vector3 Axis)
    {
        int ZeroSum = 0;
        if (Math.Abs(Axis.x) > 0.01)
        {
            ZeroSum += 1;
        }
        if (Math.Abs(Axis.y) > 0.01)
        {
            ZeroSum += 1;
        }
        if (Math.Abs(Axis.z) > 0.01)
        {
            ZeroSum += 1;
        }
        if (ZeroSum == 1)
        {
            return Axis;
        }
        float x = Mathf.Abs(Axis.x) < 1 ? 0 : Axis.x;
        float y = Mathf.Abs(Axis.y) < 1 ? 0 : Axis.y;
        float z = Mathf.Abs(Axis.z) < 1 ? 0 : Axis.z;
        Vector3 newAxis = new Vector3(x, y, z);
        return newAxis;
    }
    public override void AttachChildrens()
    {
        // Attached corners become children of this "p" transform, so turning the corner carries
        // them along.
        Transform t = CurrentRotatePart.transform.FindChild("p");
        if (t == null)
        {
            RyDebuger.Log(CurrentRotatePart.name);
        }
        // Starts with the turning corner's own name; the query below skips that corner by
        // comparing names.
        List<string> NameList = new List<string>();
        NameList.Add(CurrentRotatePart.transform.parent.name);
        foreach (var Value in (from value
                               in RotateDictionary.Values
                               where !CurrentRotatePart.transform.parent.name.Equals(value.Corner.name)
                               select value))
        {
            // An axis with x and y below 1 counts as Z. Corners within 5 units of the turning
            // corner along that axis are carried. Example: turning corner at z = 20 and another at
            // z = 17 gives 3 < 5, so it is attached.
            if (Mathf.Abs(CurrentAxis.x) < 1 && Mathf.Abs(CurrentAxis.y) < 1 && AttachByZ(Value.Corner))
            {
                AttachUsing(Value.Corner, t);
                NameList.Add(Value.Corner.name);
            }
            else if (Mathf.Abs(CurrentAxis.y) < 1 && Mathf.Abs(CurrentAxis.z) < 1 && AttachByX(Value.Corner))
            {
                AttachUsing(Value.Corner, t);
                NameList.Add(Value.Corner.name);
            }
            else if (Mathf.Abs(CurrentAxis.x) < 1 && Mathf.Abs(CurrentAxis.z) < 1 && AttachByY(Value.Corner))
            {
                AttachUsing(Value.Corner, t);
                NameList.Add(Value.Corner.name);
            }

        }
        // Reports the carried corner names together with the axis in its string form.
        SendEndLessModeAttachData(NameList, CurrentAxis.ToString());
    }
    /// <summary>
    /// Reparents one corner and, if the touch effect is on, applies the highlight to it.
    /// </summary>
    protected void AttachUsing(GameObject needToAttach, Transform attachTo)
    {
        needToAttach.transform.parent = attachTo;
        if (isTouchEffectAbleOnCurrentRotate)
        {
            FindSonBaseMeshRednerer(needToAttach);
        }
    }
    /// <summary>
    /// Collects the children first and moves them afterwards, because reparenting inside the index
    /// loop would shift later indices. Children whose names contain "Outside_panel_" stay under
    /// "p".
    /// </summary>
    public override void DetachChildrens()
    {
        List<Transform> tempList = new List<Transform>();
        if (CurrentRotatePart == null) { RyDebuger.LogError("这里竟然是空！"); return; };
        Transform t = CurrentRotatePart.transform.FindChild("p");
        int chidrenCount = t.childCount;
        for (int i = 0; i < chidrenCount; i++)
        {
            Transform son = t.GetChild(i);

            if (!son.name.Contains("Outside_panel_"))
            {
                tempList.Add(son);
            }

        }
        int ListCount = tempList.Count;
        for (int i = 0; i < ListCount; i++)
        {

            // Moves a child four levels up: from "p" past the face and the corner to the corner's
            // own parent, which is the level the corners started at.
            tempList[i].parent = tempList[i].parent.parent.parent.parent;
        }

        // Any child still under "p", including an "Outside_panel_" one, makes this log an error.
        if (t.childCount != 0)
        {
            RyDebuger.LogError(string.Format("p仍然存在子物体,这个P来自旋转块{0}", CurrentRotatePart));
        }
        RecoveryOriMAfterTouchEffect();
    }

    /// <summary>
    /// A corner counts as part of the X layer when its position is within 5 units of the turning
    /// corner in x. AttachByY and AttachByZ do the same in y and z.
    /// </summary>
    bool AttachByX(GameObject corner)
    {
        if (Mathf.Abs(CurrentRotatePart.transform.parent.position.x - corner.transform.position.x) < 5f)
        {
            return true;
        }

        return false;
    }
    bool AttachByY(GameObject corner)
    {
        if (Mathf.Abs(CurrentRotatePart.transform.parent.position.y - corner.transform.position.y) < 5f)
        {
            return true;
        }

        return false;
    }
    bool AttachByZ(GameObject corner)
    {
        if (Mathf.Abs(CurrentRotatePart.transform.parent.position.z - corner.transform.position.z) < 5f)
        {
            return true;
        }

        return false;
    }
    #region (Gesture.pickedObject
    /// <summary>
    /// Records the step as "cornerName=" plus the axis in its string form, e.g. "(0.0, 0.0, 1.0)",
    /// which is the '=' form SetCurrRotate(string,int) parses back. float.Parse accepts the spaces
    /// after the commas.
    /// </summary>
    protected void AddToManagerPlayList()
    {
        DtoPathOfMc emp = new DtoPathOfMc();
        emp.CornerName = CurrentRotatePart.transform.parent.name + "=" + CurrentAxis;
        emp.Rotation = CurrentRotation;
        mcRotateManager.PathOfPlay_list.Add(emp);
    }

    #endregion



    /// <summary>
    /// Ignored while a turn runs. A null payload keeps the previous AttackTra. Only the first pick
    /// of an object not named "cube_mask_collider" arms the drag and highlights the piece's parent.
    /// </summary>
    public override void OnPick(RyEventData eventData)
    {
        GameObject g = eventData.Data as GameObject;
        if (isRotating)
        {
            return;
        }
        if (g != null)
            AttackTra = g.transform;
        if (!isPickOnce && !AttackTra.name.Equals("cube_mask_collider"))
        {
            isPickOnce = true;
            isDrag = true;
            FindSonBaseMeshRednerer(AttackTra.transform.parent);
        }
    }

    /// <summary>
    /// Only applies the touch highlight; it does not change the pick or drag state.
    /// </summary>
    protected override void OnTouchDown(RyEventData eventData)
    {
        Gesture gesture = eventData.Data as Gesture;
        if (gesture == null || gesture.pickedObject == null || gesture.pickedObject.name.Equals("cube_mask_collider") || !isTouchEffectAbleOnCurrentRotate)
        {
            return;
        }
        FindSonBaseMeshRednerer(gesture.pickedObject.transform.parent);
    }

    /// <summary>
    /// Objects that share a parent always pass. Otherwise the two "p" positions may differ by more
    /// than 1 on at most one axis. Example: (0, 21.8, 5) to (3, 21.8, 5) differs on x only and
    /// passes; (3, 21.8, 8) differs on two axes and fails.
    /// </summary>
    bool AllowToDragTwoBall()
    {
        int ifDifferentNum = 0;
        if (AttackTra.parent == DragTra.parent)
        {
            return true;
        }
        try
        {
            Vector3 pAttack = AttackTra.FindChild("p").position;
            Vector3 pDrag = DragTra.FindChild("p").position;
            if (Mathf.Abs(pAttack.x - pDrag.x) > 1)
            {
                ifDifferentNum += 1;
            }
            if (Mathf.Abs(pAttack.y - pDrag.y) > 1)
            {
                ifDifferentNum += 1;
            }
            if (Mathf.Abs(pAttack.z - pDrag.z) > 1)
            {
                ifDifferentNum += 1;
            }
            return (ifDifferentNum <= 1);
        }
        catch (Exception)
        {
            // A missing "p" child ends up here. Both names are logged, then the exception is
            // rethrown.
            RyDebuger.LogError(string.Format("空了!PickGO:【{0}】,DragGo:【{1}】", AttackTra.name, DragTra.name));
            throw;
        }
    }
    #region (OnDrag
    /// <summary>
    /// Staying on the picked object, or crossing an object whose name contains "mask", keeps the
    /// drag armed. A rejected drag resets both flags, so a new pick is needed.
    /// </summary>
    public override void OnDrag(RyEventData eventData)
    {
        if (isDrag)
        {
            GameObject g = eventData.Data as GameObject;
            if (g != null)
                DragTra = g.transform;
            if (DragTra != AttackTra && !DragTra.name.Contains("mask"))
            {


                if (!AllowToDragTwoBall())
                {
                    RyDebuger.Log("此次拖动无效");
                    isDrag = false;
                    isPickOnce = false;
                    return;
                }
                if (!mcRotateManager.IsAllowStart || mcRotateManager.IsAllPause || mcRotateManager.isPausePlay)
                {
                    // If play has not started or is paused, this starts it through the view before
                    // the turn is set up.
                    ViewPlayClassic.Instance.OnClickButtonStartPlaying();
                    
                }


                SetCurrRotate();


                // Must run after SetCurrRotate(), which picks the axis and the part, and before
                // CalculateBeforeUpdate, so that the attached corners turn with the part.
                AttachChildrens();



                CalculateBeforeUpdate();


                isDrag = false;
                isPickOnce = false;
            }

        }
    }

    #endregion
    /// <summary>
    /// Queues InitPathList at InitRotateSpeed, with BeforeRotate_SelfTrun preparing each step.
    /// After each step the children are detached and the step is recorded. At the start the touch
    /// effect is turned off; at the end isRotating is cleared and AllowStart runs.
    /// </summary>
    public override void ShowInitPath(int customRotateSpeed = 0)
    {
        base.ShowInitPath(customRotateSpeed);
        UpdateList initUL = StaticRotateUpdate.Instance.CreatUL(InitPathList, InitRotateSpeed);
        initUL.SetCalBeforeRotate(BeforeRotate_SelfTrun).SetEachRotateAction(null, re =>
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
        }).Init();
        mcRotateManager.SaveRotateID(initUL.ID);
    }

    public virtual void CheckIfOtherRember(DtoPathOfMc dtoPathOfMc)
    {
    }
    /// <summary>
    /// Only delegates to RotateNoRember.
    /// </summary>
    public override void RotateAndRember(DtoPathOfMc dtoPathOfMc)
    {

        RotateNoRember(dtoPathOfMc);
    }

    /// <summary>
    /// Applies a step with no animation: parse, attach, turn the corner, detach.
    /// </summary>
    public override void RotateNoRember(DtoPathOfMc dtoPathOfMc)
    {
        SetCurrRotate(dtoPathOfMc.CornerName, dtoPathOfMc.Rotation);

        AttachChildrens();

        // A nonzero Rotation wins. Zero falls back to CurrentRotation. For the comma and plain
        // forms, that value comes from the drag geometry, e.g. ±90.
        int eachRotateValue = dtoPathOfMc.Rotation == 0 ? CurrentRotation : dtoPathOfMc.Rotation;
        // Turns the corner, which is the face's parent, about CorePos; the attached corners move
        // with it.
        CurrentRotatePart.transform.parent.RotateAround(CorePos, CurrentAxis, eachRotateValue);

        DetachChildrens();
    }
    protected DtoPathOfMc CreatDtoPathOfMc(string wholeName, int rotation)
    {
        return new DtoPathOfMc() { CornerName = wholeName, Rotation = rotation };
    }
    /// <summary>
    /// Same queue as ShowInitPath, but it records nothing and only sets IsAllowStart when the list
    /// ends.
    /// </summary>
    protected override void InitPathUpdate()
    {
        UpdateList initUL = StaticRotateUpdate.Instance.CreatUL(InitPathList, InitRotateSpeed);
        initUL.SetCalBeforeRotate(BeforeRotate_SelfTrun).SetEdgeAction(null, () =>
        {
            mcRotateManager.IsAllowStart = true;
        }).SetEachRotateAction(null, dto =>
        {
            DetachChildrens();
        }).Init();
        mcRotateManager.SaveRotateID(initUL.ID);
    }

    /// <summary>
    /// Used as the per-step setup callback: it parses the step, attaches the layer and returns the
    /// corner to turn. The matching per-step finish callbacks call DetachChildrens.
    /// </summary>
    protected virtual RotateElement InitThisPath(DtoPathOfMc dtoPathOfMc)
    {
        SetCurrRotate(dtoPathOfMc.CornerName, dtoPathOfMc.Rotation);

        AttachChildrens();
        return new RotateElement(CurrentRotatePart.transform.parent.gameObject, CurrentRotation, CurrentAxis, CorePos);
    }
    /// <summary>
    /// 请求旋转
    /// </summary>    
    /// <returns>是否能执行请求</returns>
    public override bool RequestRotate(DtoPathOfMc dtoPathOfMc, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
    {
        if (isRotating)
        {
            return false;
        }
        List<DtoPathOfMc> list = new List<DtoPathOfMc>() { dtoPathOfMc };
        return RequestRotate(list, onEachFinish, onWholeRotateFinish, speed);
    }
    /// <summary>
    /// Returns false while a turn runs; otherwise it queues the list and returns true. A speed of 0
    /// means RotateSpeed. isRotating is true only between the start and end of each step.
    /// </summary>
    protected override bool RequestRotate(List<DtoPathOfMc> list, Action onEachFinish = null, Action onWholeRotateFinish = null, int speed = 0)
    {
        if (isRotating)
        {
            return false;
        }
        UpdateList UL = StaticRotateUpdate.Instance.CreatUL(list, (speed == 0 ? RotateSpeed : speed));
        UL.SetCalBeforeRotate(InitThisPath).SetEachRotateAction(re => { isRotating = true; }, dto =>
        {
            isRotating = false;
            DetachChildrens();
            if (onEachFinish != null) onEachFinish();
        }).SetEdgeAction(null, () =>
        {
            if (onWholeRotateFinish != null) onWholeRotateFinish();
        }).Init();
        mcRotateManager.SaveRotateID(UL.ID);
        return true;
    }

    /// <summary>
    /// 实际的运行Feature旋转
    /// </summary>
    protected override void RealExcuteItemShowRotate()
    {
        // Plays the steps for the current show part at twice RotateSpeed, then moves on with
        // NextPart.
        UpdateList itemShowUL = StaticRotateUpdate.Instance.CreatUL(ItemShowPartDic[CurrentShowPart], RotateSpeed * 2);
        #region (旋转前的回调  InitThisPath)
        itemShowUL.SetCalBeforeRotate(InitThisPath).SetEachRotateAction(re =>
        {
            isRotating = true;
        }, dto =>
        {
            isRotating = false;
            DetachChildrens();

        }).SetEdgeAction(null, () =>
        {
            NextPart();
        }).Init();
        mcRotateManager.SaveRotateID(itemShowUL.ID);
    }
    #endregion
}
