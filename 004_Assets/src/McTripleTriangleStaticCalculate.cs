/*
 * Rotates groups of corner objects about a reference corner of a triple-triangle piece by
 * reparenting them under it for the rotation and moving them back afterwards. initCorner reads the
 * core position and fills ReferenceDic. RotateRE sets AttachSign, calls Attach, and builds a
 * RotateElement from the chosen corner. Detach relies on the reference left by the last Attach.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using UnityEngine;
using System.Collections.Generic;
using System.Linq;
using System;

public class ReferenceCornerForTriple
{
    public GameObject RepresentCorner;
    public GameObject SelfGo;

    public ReferenceCornerForTriple(GameObject rc,GameObject sg)
    {
        this.RepresentCorner = rc;
        this.SelfGo = sg;
    }
}

public class McTripleTriangleStaticCalculate : AbsTriangleStaticCalculate
{
    

    public McTripleTriangleStaticCalculate() : base("mc_triple_triangle") { }
    private Dictionary<string, GameObject> ReferenceDic = new Dictionary<string, GameObject>();

    /// <summary>
    /// Set by Attach and read later by Detach, so Detach needs an Attach before it.
    /// </summary>
    GameObject reference = null;

    protected override void Attach()
    {
        // A one-letter name such as "A" moves only itself; a name such as "A2" also takes its
        // partner "A" and nearby edge corners.
        if(AttachSign.name.Length == 1)//单独的
        {
            reference = ReferenceDic[AttachSign.name];
            AttachSign.transform.parent = reference.transform;
        }
        else//冗余的
        {
            reference = ReferenceDic[AttachSign.name];
            AttachSign.transform.parent = reference.transform;
            GameObject correspondCorner = RotatePartDic[AttachSign.name.Replace("2", string.Empty)].Corner;
            correspondCorner.transform.parent = reference.transform;
            // Keeps "Line_" corners whose distance from the reference is within 3 of 24.49, that
            // is between 21.49 and 27.49.
            List<GameObject> EdgeCorner = RotatePartDic.Values.Select(value => value.Corner).Where(value => value.name.Contains("Line_") && Mathf.Abs(Vector3.Distance(McUsing.GetSonP_Posstion(value), reference.transform.position) - 24.49f) < 3f).ToList();
            EdgeCorner.ForEach((item) => {
                item.transform.parent = reference.transform;
            });
        }
    }

    protected override void Detach()
    {
        // Only one-letter keys are checked, and the first such corner that still has children is
        // used.
        GameObject temp = ReferenceDic.Where(kvp => kvp.Key.Length == 1).Select(kvp => kvp.Value).ToList().Find(go => go.transform.childCount > 0);


        int tempchildrenNumber = temp.transform.childCount;
        // Children are copied out first because reparenting inside a GetChild loop would shift the
        // indices.
        List<Transform> tempTs = new List<Transform>();
        for (int j = 0; j < tempchildrenNumber; j++)
        {
            Transform childTemp = temp.transform.GetChild(j);
            tempTs.Add(childTemp);
        }
        tempTs.ForEach((item) => {
            item.parent = reference.transform.parent;
        });
    }

    protected override void InitDic()
    {
        // Cleared first so a repeated call does not make Add throw on duplicate keys.
        ReferenceDic.Clear();
        GameObject av = _Dic["av"].Corner;
        GameObject bv = _Dic["bv"].Corner;
        GameObject cv = _Dic["cv"].Corner;
        GameObject dv = _Dic["dv"].Corner;
        // Each letter and its "2" variant map to the same corner.
        ReferenceDic.Add("A", av);
        ReferenceDic.Add("A2", av);
        ReferenceDic.Add("B", bv);
        ReferenceDic.Add("B2", bv);
        ReferenceDic.Add("C", cv);
        ReferenceDic.Add("C2", cv);
        ReferenceDic.Add("D", dv);
        ReferenceDic.Add("D2", dv);
    }

    protected override RotateElement RotateRE(DtoPathOfMc dtoPathOfMc)
    {
        AttachSign = _Dic[dtoPathOfMc.CornerName].Corner;
        GameObject rc = ReferenceDic[dtoPathOfMc.CornerName];
        Attach();
        // The offset is the reference corner's position relative to the core.
        return new RotateElement(rc, dtoPathOfMc.Rotation, rc.transform.position - CorePos,CorePos);
    }

    protected override void initCorner()
    {
        _CorePos = Root.transform.FindChild("corep").position;
        InitDic();
    }
}
