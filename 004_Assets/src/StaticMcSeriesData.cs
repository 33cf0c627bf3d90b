/*
 * Maps cube series enum values to asset folder names and Chinese display names, and finds a cube's
 * series by searching per-series name lists. InitData and RegisterCareEvent do nothing, so lookups
 * use only the two dictionaries set in field initialisers.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velmelor.Data;

/// <summary>
/// 魔方系列的键值对
/// 通过魔方名字返回系列名字。
/// </summary>
public class StaticMcSeriesData : RyDataBase
{
    #region 初始化单例

    [ThreadStaticAttribute]
    private static StaticMcSeriesData _instance;

    public static StaticMcSeriesData Instance
    {
        get { return _instance ?? (_instance = new StaticMcSeriesData()); }
    }

    #endregion

    private StaticMcSeriesData()
    {
    }

    /// <summary>
    /// Each series starts with an empty name list; GetSeriesCHNByMcName finds a cube only after its
    /// name is in one of these lists.
    /// </summary>
    private readonly Dictionary<McSeries, List<string>> McSeriesDic = new Dictionary<McSeries, List<string>>
    {
        {McSeries.PyraminxSeries, new List<string>()},
        {McSeries.WellnessBallSeries, new List<string>()},
        {McSeries.SpecialSeries, new List<string>()},
        {McSeries.SkewbSeries, new List<string>()}
    };

    public readonly Dictionary<McSeries, string> SeriesNameDic = new Dictionary<McSeries, string>
    {
        {McSeries.PyraminxSeries, "pyraminx_series"},
        {McSeries.WellnessBallSeries, "wellness_ball_series"},
        {McSeries.SpecialSeries, "special_series"},
        {McSeries.SkewbSeries, "skewb_series"}
    };

    protected override void InitData()
    {
    }

    protected override void RegisterCareEvent()
    {
    }

    public string GetSeriesCHNByMcName(string mcName)
    {
        // First throws InvalidOperationException when no series list contains mcName; if several
        // do, the dictionary's enumeration order decides.
        var series = McSeriesDic.First(kvp => kvp.Value.Contains(mcName));
        return GetEnumCHN(series.Key);
    }

    public McSeries GetSeries(string seriesAssetName)
    {
        // Reverse lookup from folder name to enum value: "skewb_series" gives SkewbSeries, and an
        // unknown name throws InvalidOperationException.
        return SeriesNameDic.First(kvp => kvp.Value.Equals(seriesAssetName)).Key;
    }

    public string GetEnumCHN(McSeries mcSeries)
    {
        switch (mcSeries)
        {
            case McSeries.PyraminxSeries:
                return "金字塔系列";

            case McSeries.SpecialSeries:
                return "特别推荐系列";

            case McSeries.WellnessBallSeries:
                return "立方体系列";

            case McSeries.SkewbSeries:
                return "斜转系列";

            // Any enum value other than the four handled above throws.
            default: throw new Exception("没有这个系列");
        }
    }
}
