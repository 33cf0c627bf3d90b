/*
 * Chooses which scene objects turn with CurrentAttachParent and parents them under it, based on
 * the name of AttachSign. Depending on that name, it takes the sign itself, or the two matching
 * corners plus every piece that passes one of three distance filters on its "p" position.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Implement;
using DG.Tweening;
using Rycommon.Event;

using Rycommon.Debug;
using Velmelor.Frame;

public class Mc5x5TriangleStaticCalculate : AbsTriangleStaticCalculate
{


    /// <summary>
    /// Passes this puzzle's identifier string to the base class.
    /// </summary>
    public Mc5x5TriangleStaticCalculate() : base("mc_5x5_triangle")
    {

    }

    protected override void Attach()
    {
        // Example: a parent named "ReferenceCorner3" gives the keys "Corner3" and "Corner23".
        string ParentCornerName = CurrentAttachParent.name.Replace("ReferenceCorner", string.Empty);
        List<Transform> AttachTransform = new List<Transform>();


        // "Corner2" must be tested before "Corner", and "Center2" before "Center", because
        // Contains("Corner") is also true for names with "Corner2".
        if (AttachSign.name.Contains("Corner2"))
        {
            AttachTransform.Add(AttachSign.transform);
            AttachTransform.Add(RotatePartDic["Corner" + ParentCornerName].Corner.transform);
            AttachTransform.AddRange(RotatePartDic.Select(kvp => kvp.Value.Corner).Where(go => GetLayertwo(go)).Select(go => go.transform));
        }
        else if (AttachSign.name.Contains("Corner"))
        {
            AttachTransform.Add(AttachSign.transform);
        }
        else if (AttachSign.name.Contains("Center2"))
        {

            AttachTransform.Add(RotatePartDic["Corner" + ParentCornerName].Corner.transform);
            AttachTransform.Add(RotatePartDic["Corner2" + ParentCornerName].Corner.transform);
            AttachTransform.AddRange(RotatePartDic.Select(kvp => kvp.Value.Corner).Where(go => GetLayerThree(go)).Select(go => go.transform));
        }
        else if (AttachSign.name.Contains("Center"))
        {
            AttachTransform.Add(RotatePartDic["Corner" + ParentCornerName].Corner.transform);
            AttachTransform.Add(RotatePartDic["Corner2" + ParentCornerName].Corner.transform);
            AttachTransform.AddRange(RotatePartDic.Select(kvp => kvp.Value.Corner).Where(go => GetLayerFour(go)).Select(go => go.transform));
        }

        // Every collected transform is parented under CurrentAttachParent; the branches do not
        // remove duplicates.
        AttachTransform.ForEach(item => { item.parent = CurrentAttachParent.transform; });


    }

    /// <summary>
    /// Distance from the attach parent is compared against the limit plus the tolerance.
    /// </summary>
    bool DistanceLessThen(Vector3 v3, float LessThan, float tolerance)
    {

        return Vector3.Distance(v3, CurrentAttachParent.transform.position) < LessThan + tolerance;
    }

    /// <summary>
    /// Keeps objects whose names contain "Line" but not "_Mid" and whose "p" lies within the given
    /// distance plus 5.
    /// </summary>
    bool GetLayertwo(GameObject go)
    {
        if (go.name.Contains("Line") && !go.name.Contains("_Mid") && DistanceLessThen(McUsing.GetSonP_Posstion(go), 32.58025f, 5))
        {
            return true;
        }
        return false;
    }

    bool GetLayerThree(GameObject go)
    {
        if (!go.name.Contains("Corner") && DistanceLessThen(McUsing.GetSonP_Posstion(go), 51.03271f, 5))
        {
            return true;
        }
        return false;
    }
    bool GetLayerFour(GameObject go)
    {
        if (go.name.Contains("Corner"))
        {
            return false;
        }
        if (DistanceLessThen(McUsing.GetSonP_Posstion(go), 69.26352f, 5))
        {
            return true;
        }
        return false;
    }
}
