/*
 * Replays recorded rotation paths without the live scene. It builds the same four reference
 * corners under its own _Root and turns each path entry into an attach step plus a RotateElement
 * around the core position. Detach then moves the attached pieces back under _Root.
 */
using UnityEngine;
using System.Collections.Generic;
using System;
using System.Linq;

public abstract class AbsTriangleStaticCalculate : AbsStaticCalculate
{
    protected AbsTriangleStaticCalculate(string mcName)
        : base(mcName)
    {
    }

    protected GameObject CurrentAttachParent;
    protected readonly Dictionary<string, ReferenceCorner> ReferenceCornersDic = new Dictionary<string, ReferenceCorner>();

    protected override void initCorner()
    {
        // The core position is read once here, and every RotateElement this class builds pivots on
        // it.
        _CorePos = Root.transform.FindChild("Core").transform.position;
        InitDic();
    }

    protected virtual void InitDic()
    {
        ReferenceCornersDic.Clear();
        ReferenceCornersDic.Add("ReferenceCornerA", new ReferenceCorner("ReferenceCornerA", _Root, "CornerA", "Corner2A"));
        ReferenceCornersDic.Add("ReferenceCornerB", new ReferenceCorner("ReferenceCornerB", _Root, "CornerB", "Corner2B"));
        ReferenceCornersDic.Add("ReferenceCornerC", new ReferenceCorner("ReferenceCornerC", _Root, "CornerC", "Corner2C"));
        ReferenceCornersDic.Add("ReferenceCornerD", new ReferenceCorner("ReferenceCornerD", _Root, "CornerD", "Corner2D"));
    }

    /// <summary>
    /// CornerName is "part,suffix". For example, "X,B" attaches RotatePartDic["X"] under
    /// ReferenceCornerB. A value with no comma throws when index 1 is read.
    /// </summary>
    protected override RotateElement RotateRE(Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc dtoPathOfMc)
    {
        string[] temarr = dtoPathOfMc.CornerName.Split(',');
        string rotatestr = temarr[0];

        AttachSign = RotatePartDic[rotatestr].Corner;

        string temstr = "ReferenceCorner" + temarr[1];
        CurrentAttachParent = ReferenceCornersDic[temstr].Corner;

        // Attach runs only after AttachSign and CurrentAttachParent are both set, because it works
        // from the pair.
        Attach();
        return new RotateElement(CurrentAttachParent, dtoPathOfMc.Rotation, CurrentAttachParent.transform.position - CorePos, _CorePos);
    }

    protected override void Detach()
    {
        // Single throws unless exactly one reference corner has children, so Detach must follow a
        // matching Attach.
        GameObject TempGo = ReferenceCornersDic.Select(rcd => rcd.Value.Corner).Single(go => go.transform.childCount > 0);
        int childCount = TempGo.transform.childCount;
        List<Transform> transforms = new List<Transform>();
        for (int i = 0; i < childCount; i++)
        {
            Transform child = TempGo.transform.GetChild(i);
            if (!child.name.Equals("p"))
                transforms.Add(child);
        }
        transforms.ForEach(item => item.parent = _Root.transform);
    }
}
