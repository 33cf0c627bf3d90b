/*
 * Wraps the reference object found at "Reference/<actual name>" under a root, together with the
 * corner names it stands for. If the child is missing, reading gameObject from the null lookup
 * throws. The first constructor uses McRoot from the rotate manager as the root; the second takes
 * the root as a parameter.
 */
using UnityEngine;
using System.Collections.Generic;
using Velmelor.Frame;
using System.Linq;
using Implement.Mc.AbsBaseClass;

/// <summary>
/// 旋转角(reference)实例
/// </summary>
public class ReferenceCorner
{
    public GameObject Corner;

    /// <summary>
    /// 名称代号
    /// </summary>
    public List<string> RepresentName;

    /// <summary>
    /// 真实名称
    /// </summary>
    public string ActuallyName;

    public ReferenceCorner(string actuallyName, params string[] representName)
    {
        GameObject go = RyApp.GetRyManager<McRotateManager>().McRoot;
        Corner = go.transform.FindChild("Reference/" + actuallyName).gameObject;
        RepresentName = representName.ToList();
        ActuallyName = actuallyName;
    }

    public ReferenceCorner(string actuallyName, GameObject root, params string[] representName)
    {
        Corner = root.transform.FindChild("Reference/" + actuallyName).gameObject;
        RepresentName = representName.ToList();
        ActuallyName = actuallyName;
    }

    public bool isRepresent(string name)
    {
        // Matches exactly and is case-sensitive, using the list's default string equality.
        return RepresentName.Contains(name);
    }
}
