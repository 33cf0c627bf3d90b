/*
 * Lets the player pick one of four reference corners (A to D) as a rotation pivot, by the distance
 * of touch points from each corner's position or by one of the corner names it stands for. It also
 * moves attached pieces off the reference corner back to McRoot, and asks the rotate manager to
 * stop a running rotation. InitData must run before any lookup, because the lookups search only
 * the entries InitReference adds.
 */
using UnityEngine;
using System.Collections.Generic;
using Mc.AbsBaseClass;
using Implement.Mc.AbsBaseClass;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Frame;
using Velmelor.Extend;
using System;

public abstract class AbsTriangleCorner : AbsRotateCorner
{
    /// <summary>
    /// 旋转的圆心
    /// </summary>
    protected Vector3 RotateCenter;
    protected const string Center = "Center";
    protected const string Center2 = "Center2";
    protected const string Line = "Line";
    protected const string Corner = "Corner";
    protected const string Corner2 = "Corner2";
    protected const string ReferenceCorner = "ReferenceCorner";

    /// <summary>
    /// Keyed by the reference corner's actual name; each value also lists the names it stands for,
    /// such as CornerA and Corner2A.
    /// </summary>
    public readonly Dictionary<string, ReferenceCorner> ReferenceCornersDic = new Dictionary<string, ReferenceCorner>();

    /// <summary>
    /// Bounds of a ring around a corner, in the same units as Vector3.Distance on world positions:
    /// the single-point lookup picks a corner whose distance is strictly between these two values,
    /// and the two-point lookup needs both points under DragMinEdge.
    /// </summary>
    protected int DragMinEdge = 60;
    protected int DragMaxEdge = 70;

    protected GameObject CorrectStepGo;

    protected GameObject PickGo;
    protected GameObject HoverGo;
    protected GameObject DragGo;
    protected CurrentEffective CurrentEffect;
    //本次旋转需要 Attach 的物体（旋转记录在它名下）
    protected GameObject recorder;
    //本次旋转的轴
    protected Vector3 R;

    protected AbsTriangleCorner()
    {
    }

    protected void InitReference()
    {
        // Clearing first lets InitData run more than once, since Dictionary.Add throws on a key
        // that is already present.
        ReferenceCornersDic.Clear();
        ReferenceCornersDic.Add("ReferenceCornerA", new ReferenceCorner("ReferenceCornerA", "CornerA", "Corner2A"));
        ReferenceCornersDic.Add("ReferenceCornerB", new ReferenceCorner("ReferenceCornerB", "CornerB", "Corner2B"));
        ReferenceCornersDic.Add("ReferenceCornerC", new ReferenceCorner("ReferenceCornerC", "CornerC", "Corner2C"));
        ReferenceCornersDic.Add("ReferenceCornerD", new ReferenceCorner("ReferenceCornerD", "CornerD", "Corner2D"));
    }

    protected override void InitData()
    {
        InitReference();
    }

    public override void DetachChildrens()
    {
        // SingleOrDefault gives null when no reference corner holds children, and throws if more
        // than one does.
        GameObject TempGo = ReferenceCornersDic.Select(rcd => rcd.Value.Corner).SingleOrDefault(go => go.transform.childCount > 0);
        if (TempGo == null) return;

        int childCount = TempGo.transform.childCount;
        // The children are gathered first and reparented afterward, because moving a child out
        // changes the parent's child indices and count during the loop.
        List<Transform> transforms = new List<Transform>();
        for (int i = 0; i < childCount; i++)
        {
            Transform child = TempGo.transform.GetChild(i);
            // A child named "p" stays on the corner and is never moved back to McRoot.
            if (!child.name.Equals("p"))
                transforms.Add(child);
        }
        transforms.ForEach(item => item.parent = McRoot.transform);
        RecoveryOriMAfterTouchEffect();
    }

    protected ReferenceCorner GetSelectReferenceCorner(Vector3 vector3)
    {
        // First throws if no corner matches. For example, a point 65 units from CornerB's
        // reference selects it, while exactly 60 or 70 units selects nothing.
        ReferenceCorner result = ReferenceCornersDic.First(kvp =>
        {
            Vector3 cornerPos = kvp.Value.Corner.transform.position;
            if (Vector3.Distance(cornerPos, vector3) > DragMinEdge && Vector3.Distance(cornerPos, vector3) < DragMaxEdge)
                return true;
            else
                return false;
        }).Value;

        return result;
    }

    protected ReferenceCorner GetSelectReferenceCorner(Vector3 v3A, Vector3 v3B)
    {
        ReferenceCorner result = ReferenceCornersDic.First(kvp =>
         {
             Vector3 temv3 = kvp.Value.Corner.transform.position;
             // Both the drag start and the current point must lie within DragMinEdge of the same
             // corner.
             if (Vector3.Distance(temv3, v3A) < DragMinEdge && Vector3.Distance(temv3, v3B) < DragMinEdge)
                 return true;
             else
                 return false;
         }).Value;

        return result;
    }

    protected ReferenceCorner GetReferenceCornerByRepresentName(string name)
    {
        // The match is exact, so "CornerA" or "Corner2A" finds ReferenceCornerA. With no match,
        // First throws.
        return ReferenceCornersDic.Values.First(value => value.isRepresent(name));
    }

    /// <summary>
    /// 请求终止此 mc 的当前动作
    /// </summary>
    public override void RequestBreakInit(bool isNeedToMoveIndex = true, Action callBack = null)
    {
        // Only a rotation that is running and not allowed to start again is paused. In every other
        // case the callback runs at once.
        if (mcRotateManager.isMcRotating && !mcRotateManager.IsAllowStart)
        {
            var currentUDL = mcRotateManager.GetCurrentUDL();
            // isRotating is cleared, and the caller notified, only when the pause completes, not
            // when Pause is called.
            currentUDL.SetPauseAction(null, () =>
            {
                isRotating = false;
                if (callBack!=null) callBack();
            });
            currentUDL.Pause(isNeedToMoveIndex);
        }
        else
        {
            if (callBack != null) callBack();
        }
    }

}
