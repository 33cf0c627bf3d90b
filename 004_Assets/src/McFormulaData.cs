/*
 * Holds the formula rows read from local table data and finds one by id, returning null for the id
 * -1 or for an id with no row.
 */
using System;
using System.Collections.Generic;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.LocalData;

/// <summary>
/// 魔方公式数据，主要用于存储魔方公式的信息.
/// </summary>
public class McFormulaData : RyDataBase
{
    #region 初始化单例

    [ThreadStaticAttribute]
    private static McFormulaData _instance;

    public static McFormulaData Instance
    {
        get { return _instance ?? (_instance = new McFormulaData()); }
    }

    private McFormulaData()
    {
    }

    #endregion

    public List<LD_McFormulasTable> McFormulasTables;

    protected override void InitData()
    {
        McFormulasTables = RyLocalDataWrapper<LD_McFormulasTable>.AllData;
    }

    protected override void RegisterCareEvent()
    {
    }

    /// <summary>
    /// 通过获取单个公式ID，获取公式表的数据
    /// </summary>
    public LD_McFormulasTable GetSingle(int id)
    {
        // -1 means "no formula" and returns null silently, whereas an id that has no row logs an
        // error below.
        if (id == -1)
        {
            return null;
        }
        // Linear search over all rows; if ids repeat, the first row with this id is returned.
        var formula = McFormulasTables.Find(m => m.id == id);
        if (formula != null)
        {
            return formula;
        }
        else
        {
            RyDebuger.LogError(string.Format("找不到id为{0}的公式记录", id));
            return null;
        }
    }
}
