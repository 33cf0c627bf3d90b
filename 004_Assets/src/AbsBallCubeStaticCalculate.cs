/*
 * Runs one rotation step of a cube whose voxels all sit on edges. RotateRE reads a corner name and
 * an axis from the path entry, takes that corner's "face" child as AttachSign and cleans up the
 * axis. Attach then moves the other corners that line up with it under the sign's "p" child, and a
 * RotateElement is built around the picked corner. Detach later moves those corners back under
 * Root. AttachSign, CurrentAxis and _CorePos are shared between these steps, so initCorner has to
 * run before RotateRE to give _CorePos a value.
 */
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using UnityEngine;
using System.Collections.Generic;
using Implement.Mc.AbsBaseClass;
/// <summary>
/// @summary 所有体素在边上的魔方逻辑放在这里
/// </summary>

public abstract class AbsBallCubeStaticCalculate : AbsStaticCalculate
{
    protected AbsBallCubeStaticCalculate(string mcName) : base(mcName) { }

    protected override void Attach()
    {
        var P = AttachSign.transform.FindChild("p");

        // Loops over the corner of every rotate part except the picked corner itself, which is
        // AttachSign's parent. Each corner that qualifies is reparented under p, so it turns
        // together with that corner.
        foreach (var childCorner in RotatePartDic.Values.Select(cd => cd.Corner).Where(value => !AttachSign.transform.parent.name.Equals(value.name)))
        {
            // The axis component whose magnitude is 1 or more decides the test, and at most one
            // branch can match. For example, with (0,0,-1) only x and y are below 1, so the Z
            // distance is checked.
            if (Mathf.Abs(CurrentAxis.x) < 1 && Mathf.Abs(CurrentAxis.y) < 1 && AttachByZ(childCorner))
            {
                childCorner.transform.parent = P;
            }
            else if (Mathf.Abs(CurrentAxis.y) < 1 && Mathf.Abs(CurrentAxis.z) < 1 && AttachByX(childCorner))
            {
                childCorner.transform.parent = P;
            }
            else if (Mathf.Abs(CurrentAxis.x) < 1 && Mathf.Abs(CurrentAxis.z) < 1 && AttachByY(childCorner))
            {
                childCorner.transform.parent = P;
            }
        }
    }

    /// <summary>
    /// True when the corner lies within 5 world units of the picked corner along X, which means it
    /// shares that layer.
    /// </summary>
    private bool AttachByX(GameObject corner)
    {
        //判断吸附视图X轴上的距离
        if (Mathf.Abs(AttachSign.transform.parent.position.x - corner.transform.position.x) < 5)
        {
            return true;
        }
        return false;
    }

    private bool AttachByY(GameObject corner)
    {
        //判断吸附视图Y轴上的距离
        if (Mathf.Abs(AttachSign.transform.parent.position.y - corner.transform.position.y) < 5)
        {
            return true;
        }
        return false;
    }

    private bool AttachByZ(GameObject corner)
    {
        //判断吸附视图Z轴上的距离
        if (Mathf.Abs(AttachSign.transform.parent.position.z - corner.transform.position.z) < 5)
        {
            return true;
        }
        return false;
    }

    /// <summary>
    /// 分离 - 将p下除外侧面板以外的所有孩子转移回根节点下
    /// </summary>
    protected override void Detach()
    {
        var list = new List<Transform>();

        // Without an AttachSign there is no p to empty, so the method logs and stops.
        if (AttachSign == null)
        {
            RyDebuger.LogError("这里竟然是空！");
            return;
        }
        var p = AttachSign.transform.FindChild("p");
        var childCount = p.childCount;
        // Children are gathered first and moved afterwards, because changing a parent while
        // indexing p's children would shift the indices. Outside panels stay under p.
        for (var i = 0; i < childCount; i++)
        {
            var child = p.GetChild(i);
            if (child.name.Contains("Outside_panel_"))
            {
                continue;
            }
            list.Add(child);
        }

        var length = list.Count;

        for (var i = 0; i < length; i++)
        {
            list[i].parent = Root.transform;
        }
        if (p.childCount != 0)
        {
            RyDebuger.LogError(string.Format("p仍然存在子物体,这个P来自旋转块{0}", AttachSign));
        }
    }

    protected override RotateElement RotateRE(DtoPathOfMc dtoPathOfMc)
    {
        // CornerName looks like "A=(0,1,0)" or "A~(0,1,0)". Splitting gives "A" and "(0,1,0)",
        // whose tokens "0","1","0" become Vector3(0,1,0). Invariant culture parses "." as the
        // decimal point. If neither separator is present, the previous AttachSign and CurrentAxis
        // are kept.
        if (dtoPathOfMc.CornerName.Contains("="))
        {
            var arrays = dtoPathOfMc.CornerName.Split('=');
            AttachSign = GetFaceGameObject(arrays[0]);

            var axis = arrays[1];
            var axisXyz = axis.Split(new[] { "(", ")", "," }, System.StringSplitOptions.RemoveEmptyEntries);
            CurrentAxis = new Vector3(float.Parse(axisXyz[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(axisXyz[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(axisXyz[2], System.Globalization.CultureInfo.InvariantCulture));
            CurrentAxis = CheckAndReviseAxis(CurrentAxis);
        }
        else if (dtoPathOfMc.CornerName.Contains("~"))
        {
            var arrays = dtoPathOfMc.CornerName.Split('~');
            AttachSign = GetFaceGameObject(arrays[0]);

            var axis = arrays[1];
            var axisXyz = axis.Split(new[] { "(", ")", "," }, System.StringSplitOptions.RemoveEmptyEntries);
            CurrentAxis = new Vector3(float.Parse(axisXyz[0], System.Globalization.CultureInfo.InvariantCulture), float.Parse(axisXyz[1], System.Globalization.CultureInfo.InvariantCulture), float.Parse(axisXyz[2], System.Globalization.CultureInfo.InvariantCulture));
            CurrentAxis = CheckAndReviseAxis(CurrentAxis);
        }
        Attach();

        // The corner, which is the face's parent, is what rotates. It carries the attached corners
        // with it through p.
        return new RotateElement(AttachSign.transform.parent.gameObject, dtoPathOfMc.Rotation, CurrentAxis, _CorePos);

    }

    /// <summary>
    /// Returns the first child of the named corner whose name contains "face". Returns null if the
    /// key is unknown or no such child exists.
    /// </summary>
    protected virtual GameObject GetFaceGameObject(string parentName)
    {
        if (!RotatePartDic.ContainsKey(parentName))
        {
            RyDebuger.LogError(string.Format("找不到这个块！！！  {0}", parentName));
            return null;
        }

        var corner = RotatePartDic[parentName].Corner;

        if (corner == null)
        {
            RyDebuger.LogError(string.Format("找不到这个块！！！  {0}", parentName));
        }

        var childCount = corner.transform.childCount;

        GameObject go = null;

        for (var i = 0; i < childCount; i++)
        {
            var child = corner.transform.GetChild(i);
            if (child.name.Contains("face"))
            {
                go = child.gameObject;
                break;
            }
        }
        if (go != null)
        {
            return go;
        }
        RyDebuger.LogError(string.Format("！！！没有这个物体！！！传入的名字{0}", parentName));
        return null;
    }


    /// <summary>
    /// 轴修正，这里是为了兼容左右版增加的
    /// </summary>
    protected virtual Vector3 CheckAndReviseAxis(Vector3 Axis)
    {
        // Counts the components whose magnitude is above 0.01. A count of exactly one means the
        // axis is already aligned to a single axis.
        var length = 0;


        if (System.Math.Abs(Axis.x) > 0.01)
        {
            length += 1;
        }
        if (System.Math.Abs(Axis.y) > 0.01)
        {
            length += 1;
        }
        if (System.Math.Abs(Axis.z) > 0.01)
        {
            length += 1;
        }

        //长度为1是正常值
        if (length == 1)
        {
            return Axis;
        }


        //检测是否存在三个不为0的情况，如果出现则需要将近似为0的值调整为0
        var x = Mathf.Abs(Axis.x) < 1 ? 0 : Axis.x;
        var y = Mathf.Abs(Axis.y) < 1 ? 0 : Axis.y;
        var z = Mathf.Abs(Axis.z) < 1 ? 0 : Axis.z;

        var value = new Vector3(x, y, z);

        RyDebuger.LogError(string.Format("左右版,轴修正函数修正前（{0}，{1}，{2}）修正后{3}", Axis.x, Axis.y, Axis.z, value));
        return value;
    }

    protected override void initCorner()
    {

        //获取出正方体内核
        var core = Root.transform.FindChild("Core").transform;
        // The cached core position is passed into every RotateElement that RotateRE builds.
        _CorePos = core.transform.position;

    }
}
