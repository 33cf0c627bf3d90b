/*
 * Replays Skewb turn records without user input. initCorner reads the reference points from the
 * named pieces and the Core position. RotateRE turns each record's named piece into an axis
 * through the core and attaches neighbouring pieces under that piece's p child. Detach then
 * returns them to _Root. The 14 reference names must exist as keys in _Dic before initCorner runs.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;

using Mc.AbsBaseClass;
using Mc;

using UnityEngine;
using Implement;
using Implement.Mc.AbsBaseClass;
using Rycommon.Debug;
using Velmelor.Extend;

public class SkewbCubeStaticCalculate : AbsStaticCalculate
{
    Dictionary<string, Vector3> AuxiliaryPointDic;

    float halfDiagonal;
    float cubeDiameter;

    /// <summary>
    /// The base is given the model key "mc_skewb_cube".
    /// </summary>
    public SkewbCubeStaticCalculate() : base("mc_skewb_cube")
    {
        var aux = new Dictionary<string, Vector3>();
        aux.Add("Topface_p", Vector3.zero);
        aux.Add("BotCorner21_p", Vector3.zero);
        aux.Add("Leftface_p", Vector3.zero);
        aux.Add("BotCorner22_p", Vector3.zero);
        aux.Add("TopCorner22_p", Vector3.zero);
        aux.Add("BotCorner11_p", Vector3.zero);
        aux.Add("Bottomface_p", Vector3.zero);
        aux.Add("Rightface_p", Vector3.zero);
        aux.Add("BotCorner12_p", Vector3.zero);
        aux.Add("Frontface_p", Vector3.zero);
        aux.Add("TopCorner11_p", Vector3.zero);
        aux.Add("TopCorner21_p", Vector3.zero);
        aux.Add("TopCorner12_p", Vector3.zero);
        aux.Add("Backface_p", Vector3.zero);

        AuxiliaryPointDic = aux;
    }

    /// <summary>
    /// 如果再有新的 立方体tag ,需重载
    /// </summary>
    protected override void Attach()
    {
        foreach (var go in RotatePartDic.Values.Select(value => value.Corner))
        {
            var pos = go.GetSonP_Posstion();

            bool toJudge;
            if (go.name.Contains("face"))
            {
                // Faces at halfDiagonal and corners at cubeDiameter from the axis point, within 5
                // units, are parented to AttachSign, the turning piece's p child.
                toJudge = Math.Abs(Vector3.Distance(CurrentAxis, pos) - halfDiagonal) < 5 ? true : false;
            }
            else if (go.name.Contains("Corner"))
                toJudge = Math.Abs(Vector3.Distance(CurrentAxis, pos) - cubeDiameter) < 5 ? true : false;
            else
                toJudge = false;

            if (toJudge)
            {
                go.transform.parent = AttachSign.transform;
            }
        }
    }

    protected override void Detach()
    {
        List<Transform> trans_list = new List<Transform>();

        for (int i = 0; i < AttachSign.transform.childCount; i++)
        {
            var trans = AttachSign.transform.GetChild(i);
            // Every child except p itself was attached for the turn and goes back to _Root.
            if (!trans.name.Equals("p")) trans_list.Add(trans);
        }

        trans_list.ForEach(item =>
        {
            item.transform.parent = _Root.transform;
        });

        CurrentAxis = Vector3.zero;
    }



    protected override RotateElement RotateRE(DtoPathOfMc dtoPathOfMc)
    {
        string[] pathOfMc = dtoPathOfMc.CornerName.Split(',');

        Vector3 pos = _Dic[pathOfMc[0]].Corner.GetSonP_Posstion();
        // First throws if no reference point lies within 5 units of the named piece.
        var pair = AuxiliaryPointDic.First(kvp => Vector3.Distance(pos, kvp.Value) < 5f);
        CurrentAxis = pair.Value;

        GameObject currentRotatePart = RotatePartDic[pathOfMc[0]].Corner;
        AttachSign = currentRotatePart.transform.FindChild("p").gameObject;

        Vector3 tpVec = StringToAxis(pathOfMc[1]);

        Attach();

        // The axis runs from the core to the matched reference point, and the core is the pivot.
        // With the core at the origin, the axis is the point's position.
        return new RotateElement(currentRotatePart, dtoPathOfMc.Rotation, CurrentAxis - CorePos, CorePos);
    }

    protected override void initCorner()
    {
        // Reference points are read from piece transforms in _Dic, so this must run before any
        // RotateRE.
        _CorePos = Root.transform.FindChild("Core").transform.position;
        var aux = AuxiliaryPointDic.Keys.ToList();
        aux.ForEach(key =>
        {
            AuxiliaryPointDic[key] = _Dic[key].Corner.transform.position;
        });

        cubeDiameter = Vector3.Distance(AuxiliaryPointDic["Topface_p"], AuxiliaryPointDic["Bottomface_p"]);
        halfDiagonal = (float)Math.Sqrt(2) * cubeDiameter / 2f;
    }

    #region 反射工具 函数

    Vector3 StringToAxis(string s)
    {
        string[] sArray = s.Split('=');
        Vector3 vector3 = new Vector3(JudgePlusMinus(sArray[0]), JudgePlusMinus(sArray[1]), JudgePlusMinus(sArray[2]));
        return vector3;
    }

    float JudgePlusMinus(string s)
    {
        if (s.Equals("0")) return 0;
        // Same sign decoding as the interactive class, mapping "+", "-" and "0" to 50, −50 and 0.
        if (s.Equals("+")) return 50;
        if (s.Equals("-")) return -50;

        RyDebuger.LogError("这个{0}并不符合规格".F(s));
        return 0f;
    }
    #endregion
}
