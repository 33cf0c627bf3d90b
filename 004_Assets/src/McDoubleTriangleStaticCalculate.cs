/*
 * Applies double-triangle turns to the corner objects in _Dic. RotateRE looks up the turned corner
 * and its "<lowercase>v" center, Attach moves each listed piece within 30 units of that center
 * under the corner, and the returned RotateElement turns about CorePos. Detach later finds the
 * corner holding the attached pieces and moves them back to AttachSign's parent, so it relies on
 * the AttachSign set by the last RotateRE.
 */
using System.Linq;
using UnityEngine;
using System.Collections.Generic;
using Implement.Mc.AbsBaseClass;
using static Com.Dorvilio.Model.McProtobufMessage;

//双三角几何学算法
public class McDoubleTriangleStaticCalculate : AbsStaticCalculate
{
    private GameObject CurrentCenter;
    public McDoubleTriangleStaticCalculate()
        : base("mc_double_triangle")
    {
        // Corner names that Detach searches for the corner holding attached pieces.
        AttachList = new List<string>() { "A", "B", "C", "D" };

        // 这个顺序重要，有先后之分
        FaceNameList = new List<string>() { "lab",
            "lac",
            "lad",
            "lbc",
            "lbd",
            "lcd",
            "fa",
            "fb",
            "fc",
            "fd" };
    }

    List<string> AttachList;
    List<string> FaceNameList;

    //标定转动中心
    protected override void Attach()
    {
        FaceNameList.ForEach((string faceName) =>
        {
            GameObject face = _Dic[faceName].Corner;
            // Same 30-unit rule as the scene-side corner class, and here too the wrapper is
            // reparented rather than the piece itself.
            if (Vector3.Distance(CurrentCenter.transform.position, face.transform.position) < 30.0f)
            {
                face.transform.parent.parent = AttachSign.transform;
            }
        });
    }

    //解除标定
    protected override void Detach()
    {
        // The holding corner is taken as the first of A to D that has more than one child.
        GameObject shell = _Dic.Values.Select((CornerDetail kvp) =>
        {
            return kvp.Corner;
        }).Where((GameObject go) =>
        {
            return AttachList.Contains(go.name);
        }).ToList().Find((GameObject go) =>
        {
            return go.transform.childCount > 1;
        });

        int children = shell.transform.childCount;
        List<Transform> transformList = new List<Transform>();

        for (int i = 0; i < children; i++)
        {
            Transform child = shell.transform.GetChild(i);
            // Panel children stay with the corner.
            if (!child.name.Contains("Outside_panel_"))
            {
                transformList.Add(child.transform);
            }
        }

        transformList.ForEach((Transform item) =>
        {
            item.parent = AttachSign.transform.parent;
        });
    }

    //描述当前的转法
    protected override RotateElement RotateRE(DtoPathOfMc dtoPathOfMc)
    {
        AttachSign = _Dic[dtoPathOfMc.CornerName].Corner;
        CurrentCenter = _Dic[AttachSign.name.ToLower() + "v"].Corner;
        Attach();
        return new RotateElement(AttachSign, dtoPathOfMc.Rotation,
            CurrentCenter.transform.position - CorePos, CorePos);
    }

    //魔方的中心点 所有魔方块旋转的圆心
    protected override void initCorner()
    {
        // CorePos, the pivot of every turn, comes from the "corep" child of Root.
        GameObject centerPVOb = Root.transform.FindChild("corep").gameObject;
        _CorePos = centerPVOb.transform.position;
    }
}
