/*
 * Narrows the cube skin list for formula transcription: it reuses the base list without original
 * skins and attaches a different cell component. On a click it sets the skin for the custom
 * formula, then issues the chosen skin as an event, and it closes the view only inside that
 * callback.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Implement;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.UIExtendFrame.Ngui;
using UnityEngine;
using View.ViewScript;

public class ViewMcSkinListForFormulaTranscribe : ViewMcSkinList
{
    /// <summary>
    /// Separate from the base class's field, so this view gets its own per-thread instance.
    /// </summary>
    [ThreadStatic]
    private static ViewMcSkinListForFormulaTranscribe _instance;

    public static ViewMcSkinListForFormulaTranscribe Instance
    {
        get { return _instance ?? (_instance = new ViewMcSkinListForFormulaTranscribe()); }
    }

    protected override void InitData()
    {
        base.InitData();

    }

    protected override List<InvisibleItem_Skin> GetSkinDataList()
    {
        var mcskinDataList = base.GetSkinDataList();
        // Drops every entry for which McUsing.isSkinOriginal returns true.
        mcskinDataList.RemoveAll(McUsing.isSkinOriginal);
        return mcskinDataList;
    }

    protected override void InitSkinCell(List<Transform> sonList)
    {
        sonList.Select(son => son.gameObject.AddComponent<McSkinForFormulaTranscribeCell>())
            .ForEach(scw => { scw.Init(ViewRoot.name); });
    }

    protected override void OnClickMcListItem(GridItemBase gridItemBase)
    {
        PlayClickSoundEffect();

        var skin = gridItemBase.data as InvisibleItem_Skin;
        //体验原皮不需要再次服务器申请
        //定制魔方所有皮肤都不需要服务器申请
        RyAbsFrame.GetRyManager<McSkinManager>().SetSkinForCustomFormula(skin, () =>
        {
            this.ExIssueEvent(EventCode.Logic_FormulaTranscribeChooseSkin, skin);
            CloseAndReturn();
        });
    }
}
