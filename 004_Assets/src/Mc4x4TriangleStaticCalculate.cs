/*
 * Performs the non-animated attach step for the "mc_4x4_triangle" model, moving the pieces that
 * turn with a layer under CurrentAttachParent. The layer is chosen by AttachSign's name. Corner2
 * is tested first, because any name containing "Corner2" also contains "Corner". Line and Center
 * layers gather within a fixed 70-unit radius.
 */
using System;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using ProtoBuf;
using Velmelor.Extend;
using UnityEngine;
using Object = UnityEngine.Object;

public class Mc4x4TriangleStaticCalculate : AbsTriangleStaticCalculate
{
    public Mc4x4TriangleStaticCalculate() : base("mc_4x4_triangle")
    {
    }

    protected override void Attach()
    {
        var childs = new System.Collections.Generic.List<Transform>();

        if (AttachSign.name.Contains("Corner2"))
        {
            // Corner2 takes only Line or Corner pieces whose GetSonP_Posstion lies within 45 units
            // of the attach parent.
            childs.AddRange(RotatePartDic.Select(kvp => kvp.Value.Corner).Where(go => Vector3.Distance(CurrentAttachParent.transform.position, go.GetSonP_Posstion()) < 45f && (go.name.Contains("Line") || go.name.Contains("Corner"))).Select(go => go.transform));
        }
        else if (AttachSign.name.Contains("Corner"))
        {
            childs.Add(AttachSign.transform);
        }
        else if (AttachSign.name.Contains("Line") || AttachSign.name.Contains("Center"))
        {
            childs.AddRange(RotatePartDic.Select(kvp => kvp.Value.Corner).Where(go => Vector3.Distance(CurrentAttachParent.transform.position, go.GetSonP_Posstion()) < 70f && !go.name.Contains("Reference") && !go.name.Equals("Core")).Select(go => go.transform));
        }

        childs.ForEach(item =>
        {
            item.parent = CurrentAttachParent.transform;
        });
    }
}
