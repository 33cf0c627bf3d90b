/*
 * Holds the title rows read from local table data in McTitleList, which is an empty list until
 * InitData replaces it.
 */
using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.LocalData;
using UnityEngine;

/// <summary>
/// 称号静态数据
/// </summary>
public class StaticMcTitleData : RyDataBase
{
    #region 初始化单例

    /// <summary>
    /// Each thread gets its own lazily created instance because the field is ThreadStatic.
    /// </summary>
    [ThreadStaticAttribute]
    private static StaticMcTitleData _instance;

    public static StaticMcTitleData Instance
    {
        get { return _instance ?? (_instance = new StaticMcTitleData()); }
    }

    #endregion

    /// <summary>
    /// 本地称号数据
    /// </summary>
    public List<LD_McTitleTable> McTitleList = new List<LD_McTitleTable>();

    private StaticMcTitleData()
    {
    }

    protected override void InitData()
    {
        McTitleList = RyLocalDataWrapper<LD_McTitleTable>.AllData;
    }

    protected override void RegisterCareEvent()
    {
    }
}
