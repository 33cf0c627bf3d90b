/*
 * Reuses McSkinCell unchanged except that the current-skin tint follows ViewFormulaTranscribe's
 * CurrentSkinID instead of SkinData.
 */
using UnityEngine;
using Velmelor.UIExtendFrame.Ngui;
using static Com.Dorvilio.Model.McProtobufMessage;
using System;
using Velmelor.Frame;
using Com.Dorvilio.Game;

/// <summary>
/// 公式抄写界面里的皮肤Cell。
/// </summary>
public class McSkinForFormulaTranscribeCell : McSkinCell
{
    protected override bool JudgeIsCurrentSkin(InvisibleItem_Skin sk)
    {
        // ItemExtra is parsed as an integer, as in the base InitData, and compared with the view's
        // selected skin id.
        return Convert.ToInt32(sk.ItemTable.ItemExtra)==ViewFormulaTranscribe.Instance.CurrentSkinID;
    }
   
}
