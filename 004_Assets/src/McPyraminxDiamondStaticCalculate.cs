/*
 * Replays diamond pyraminx turns on the static model. For each step, RotateRE finds the named
 * corner, attaches the faces and edges within 45 units of its marker, and returns the rotation
 * about the core-to-marker axis; Detach later frees the pieces. initCorner sorts the entries of
 * _Dic into the face and edge lists, which Attach walks, so it must run before any step.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using System.Collections.Generic;
using System.Linq;
using Implement.Mc.AbsBaseClass;
using System;
using UnityEngine;
using Implement;

public class McPyraminxDiamondStaticCalculate : AbsStaticCalculate
{
    public McPyraminxDiamondStaticCalculate() : base("mc_pyraminx_diamond")
    {
        CenterFaceList = new List<GameObject>();
        EdgeList = new List<GameObject>();
        FaceOrianglePosDic = new Dictionary<string, Vector3>();

        CornerToPosDic = new Dictionary<string, string>
        {
            {"CornerTop","topp" }//顶角
            ,{"CornerBot","botp" }//底角
            ,{"CornerLeft","leftp" }//左
            ,{"CornerRight","rightp" }//右
            ,{"CornerFront","frontp" }//前
            ,{"CornerBack","backp" }//后
        };
    }

    #region CornerToPosDic
    Dictionary<string, string> CornerToPosDic;

    #endregion
    #region prop
    List<GameObject> CenterFaceList;//中心块组
    List<GameObject> EdgeList;//棱块
    Dictionary<string, Vector3> FaceOrianglePosDic;//面初始位置
    #endregion
    #region ovverride
    protected override void Attach()
    {
        CenterFaceList.ForEach(CheckDistanceToAttach);
        EdgeList.ForEach(CheckDistanceToAttach);
    }

    private void CheckDistanceToAttach(GameObject go)
    {
        Transform p = go.transform.FindChild("p");
        if (p == null)
        {
            RyDebuger.LogError(string.Format("并找不到{0}的子物体有P", go.name));
            return;
        }
        // Uses the same 45-unit rule as play: a piece whose p is 30 units from the marker is
        // attached to AttachSign, and one at 50 stays.
        if (Vector3.Distance(GetRotatePartPos(), p.position) < 45)//如果抬起位置离某个OP的距离小于45
        {
            go.transform.parent = AttachSign.transform;

        }
    }

    private Vector3 GetRotatePartPos()
    {
        if (!CornerToPosDic.ContainsKey(AttachSign.name))
        {
            RyDebuger.LogError(string.Format("找不到{0}", AttachSign.name));
            return Vector3.zero;
        }
        string name = CornerToPosDic[AttachSign.name];
        // The marker's position is read from its transform in _Dic on every call. An unknown name
        // logs an error and returns Vector3.zero.
        if (!_Dic.ContainsKey(name))
        {
            RyDebuger.LogError(string.Format("找不到{0}", name));
            return Vector3.zero;
        }
        return _Dic[name].Corner.transform.position;
    }

    protected override void Detach()
    {


        // Only the first corner that has any children is emptied, and all of its children move,
        // including any p or base objects.
        GameObject single = RotatePartDic.Values.Select(cd => { return cd.Corner; })
                             .ToList().Find(go => { return go.transform.childCount > 0; });

        List<Transform> sonList = new List<Transform>();
        // Children are listed before reparenting so that index shifts cannot skip any of them.
        int cout = single.transform.childCount;
        for (int i = 0; i < cout; i++)
        {
            Transform son = single.transform.GetChild(i);

            sonList.Add(son);
        }
        sonList.ForEach(item =>
        {
            item.transform.parent = single.transform.parent;
        });
    }

    protected override RotateElement RotateRE(DtoPathOfMc dtoPathOfMc)
    {
        // AttachSign must be set here first, because Attach and GetRotatePartPos both read it.
        AttachSign = _Dic[dtoPathOfMc.CornerName].Corner;
        Attach();
        return new RotateElement(AttachSign,
                                      dtoPathOfMc.Rotation,
                                      GetRotatePartPos() - CorePos,
                                      CorePos);
    }
    protected override void initCorner()
    {
        _CorePos = Root.transform.FindChild("Core").position;
        var ls = from cd in _Dic.Values
                 let go = cd.Corner
                 select go;
        foreach (GameObject go in ls)
        {

            // Edges and faces are told apart by name, and entries containing Ori_Position are kept
            // out of the face list.
            if (go.name.Contains("Edge"))
            {
                EdgeList.Add(go);
            }
            else if (go.name.Contains("Face") && !go.name.Contains("Ori_Position"))
            {
                CenterFaceList.Add(go);
                FaceOrianglePosDic.Add(go.name, McUsing.GetSonP_Posstion(go));
            }
        }
    }
    #endregion
}
