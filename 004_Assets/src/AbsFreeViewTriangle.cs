/*
 * Checks a piece's placement by its distances to two reference corners, saves and restores the
 * materials of its face children, and compares rotations. GetSingleMaterials builds "parent~child"
 * names that PaintAllCorner splits to find each renderer again. ReferenceCornersDic must be filled
 * before JudgeDistance runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using UnityEngine;
using Implement;



/// <summary>
/// 抽象的定制基类实现
/// </summary>
public abstract class AbsFreeViewTriangle : AbsMcFreeViewBase
{
    protected readonly List<string> RandomCornerList;
    /// <summary>
    /// Largest allowed gap, in world units, between a measured distance and its expected value in
    /// JudgeDistance.
    /// </summary>
    protected const float DistanceTolerance = 5f;
    protected const string Center = "Center";
    protected const string Center2 = "Center2";
    protected const string Line = "Line";
    protected const string Corner = "Corner";
    protected const string Corner2 = "Corner2";
    protected const string ReferenceCorner = "ReferenceCorner";
    /// <summary>
    /// Keyed by "ReferenceCorner" plus a corner letter, such as "ReferenceCornerA"; it is not
    /// assigned in this class.
    /// </summary>
    protected Dictionary<string, ReferenceCorner> ReferenceCornersDic;

    protected List<GameObject> StrictJudgeList;

    public AbsFreeViewTriangle(string mcName) : base(mcName)
    {
        RandomCornerList = new List<string>();
        RandomCornerList.Add("A");
        RandomCornerList.Add("B");
        RandomCornerList.Add("C");
        RandomCornerList.Add("D");
        StrictJudgeList = new List<GameObject>();
    }

    protected bool JudgeDistance(GameObject go, string keyName, float LeftEqual, float rightEqual)
    {
        // Removing keyName leaves the corner letters, e.g. "LineAB" with keyName "Line" gives
        // "AB", so ReferenceCornerA and ReferenceCornerB are used; fewer than two letters left
        // makes the indexing throw.
        var cornerType = go.name.Replace(keyName, string.Empty);

        var leftPoint = ReferenceCornersDic[ReferenceCorner + cornerType[0]].Corner.transform.position;
        var rightPoint = ReferenceCornersDic[ReferenceCorner + cornerType[1]].Corner.transform.position;
        var goPosition = go.GetSonP_Posstion();
        // Each distance must stay within DistanceTolerance of its expected value; with 100
        // expected, 104 passes and 106 fails.
        if ((Mathf.Abs(Vector3.Distance(goPosition, leftPoint) - LeftEqual) > DistanceTolerance)
            || (Mathf.Abs(Vector3.Distance(goPosition, rightPoint) - rightEqual) > DistanceTolerance))
        {
            return false;
        }
        return true;
    }

    protected override List<McUsing.CornerMaterals> GetSingleMaterials(GameObject go)
    {
        var tempList = new List<McUsing.CornerMaterals>();
        var childs = new List<Transform>();
        var count = go.transform.childCount;
        for (var i = 0; i < count; i++)
        {
            var child = go.transform.GetChild(i);
            // Only children whose name contains "face" are recorded; other children are skipped.
            if (child.name.Contains("face"))
            {
                childs.Add(child);
            }
        }
        childs.ForEach(item =>
        {
            var mts = item.GetComponent<MeshRenderer>().materials;
            // Joining with '~' lets PaintAllCorner split the name back into the
            // faceMaterialsDictionary key and the child name.
            tempList.Add(new McUsing.CornerMaterals(string.Format("{0}~{1}", item.parent.name, item.name), mts));
        });

        return tempList;
    }

    public override void PaintAllCorner(List<McUsing.CornerMaterals> cornerMateralses)
    {
        cornerMateralses.ForEach(c =>
        {
            var coeNames = c.name.Split('~');
            var mr = faceMaterialsDictionary[coeNames[0]].transform.FindChild(coeNames[1]).GetComponent<MeshRenderer>();
            var materials = new List<Material>();
            c.materals.ForEach(m =>
            {
                // Names containing "default_CM" load from the shared mc_common folder; all others
                // load from the folder named by McName.
                var conName = m.Contains("default_CM") ? "mc_common" : McName;
                var resLoad = string.Format("Materials/{0}/{1}", conName, m);
                var mat = Resources.Load<Material>(resLoad);
                if (mat == null)
                {
                    Rycommon.Debug.RyDebuger.LogError(string.Format("在Materials/{0}文件夹中找不到{1}材质", conName, m));
                }
                // A missing material is logged and still added as null, so the array keeps the
                // recorded slot order.
                materials.Add(mat);
            });
            mr.materials = materials.ToArray();
        });
    }

    public override void ClassicUnActiveOutSidePanel(McUsing.CMList CMList, List<GameObject> SkinGoList)
    {

    }

    public override void ClassicUnActiveOutSidePanel(GameObject gameObject)
    {

    }

    protected bool AngleEqual(int rotationA, int rotationB)
    {
        // Both angles are brought into 0 to 359 first; -450 becomes -90, then 270, so it equals
        // 270.
        return Mathf.Abs(((rotationA + 360) % 360 + 360) % 360 - ((rotationB + 360) % 360 + 360) % 360) == 0;
    }
}
