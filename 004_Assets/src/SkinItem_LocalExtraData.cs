/*
 * Serializable record of per-skin settings. It holds the skin and item ids, flags for strict
 * finish judging, model change and repainting, and the paths and names used to load the character
 * select, level select and play scenes.
 */
using System;

[Serializable]
public class SkinItem_LocalExtraData
{
    public int SkinID;
    public int ItemID;
    public bool IsNeedStrictFinishJudge;
    public bool isChangeModel;

    public string LoadMcSelectClassicPath;
    public string LoadMcSelectDarePath;
    public string LoadLevelSelectClassicName;
    public string LoadLevelSelectDareName;

    public string LoadMcPlayPath;
    public string AfterLoadmcName;

    public bool IsNeedRePaint;

    public SkinItem_LocalExtraData() { }
    /// <summary>
    /// Each parameter fills the field of matching meaning; loadmcpath and afterloadmcname fill
    /// LoadMcPlayPath and AfterLoadmcName. The parameterless constructor leaves every field at its
    /// default.
    /// </summary>
    public SkinItem_LocalExtraData(int skinid,int itemid,bool isstrictJudge,bool ischangeModel, string mcselectclassic,string mcselectdare,string levelselectclassic, string levelselectdare, string loadmcpath, string afterloadmcname,bool isNeedPaint)
    {
        SkinID = skinid;
        ItemID = itemid;
        LoadMcSelectClassicPath = mcselectclassic;
        LoadMcSelectDarePath = mcselectdare;
        IsNeedStrictFinishJudge = isstrictJudge;
        this.isChangeModel = ischangeModel;
        this.LoadLevelSelectClassicName = levelselectclassic;
        this.LoadLevelSelectDareName = levelselectdare; 
        LoadMcPlayPath = loadmcpath;
        AfterLoadmcName = afterloadmcname;
        IsNeedRePaint = isNeedPaint;
    }
}
