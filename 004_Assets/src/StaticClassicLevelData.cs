/*
 * Holds the classic mode level table and the cube introduction table loaded from local data, plus
 * per-cube flags saved from the server for showing the structure introduction and the solving
 * hints. InitData must run before the level and introduction lookups, which scan the lists by cube
 * name. The flag lookups treat a cube never saved as false.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Velmelor.Data;
using Velmelor.LocalData;

/// <summary>
/// 经典模式关卡数据（本地表 LD_ClassicLevelTable / LD_McClassicIntroduceTable），
/// 以及服务器下发的每个魔方是否弹出结构介绍与解题思路
/// </summary>
public class StaticClassicLevelData : RyDataBase
{
    #region [单例模式]

    /// <summary>
    /// One lazily built instance per thread.
    /// </summary>
    [ThreadStatic]
    private static StaticClassicLevelData m_Instance;

    private StaticClassicLevelData() { }

    public static StaticClassicLevelData Instance
    {
        get
        {
            return m_Instance ?? (m_Instance = new StaticClassicLevelData());
        }
    }
    #endregion

    /// <summary>
    /// 所有经典关卡
    /// </summary>
    public List<LD_ClassicLevelTable> allClassicLevelData;

    private List<LD_McClassicIntroduceTable> introduceList;

    //魔方名 -> 是否弹出结构介绍
    private readonly Dictionary<string, bool> introduceDic = new Dictionary<string, bool>();

    //魔方名 -> 是否弹出解题思路
    private readonly Dictionary<string, bool> solveIdeaDic = new Dictionary<string, bool>();

    protected override void InitData()
    {
        allClassicLevelData = RyLocalDataWrapper<LD_ClassicLevelTable>.AllData;
        introduceList = RyLocalDataWrapper<LD_McClassicIntroduceTable>.AllData;
    }

    protected override void RegisterCareEvent()
    {
    }

    /// <summary>
    /// 魔方经典模式的最大关卡序号（没有关卡时为0）
    /// </summary>
    public int GetMaxLevelIndex(string mcName)
    {
        var levels = allClassicLevelData.Where(table => table.AssetName.Equals(mcName)).ToList();
        // An empty result gives 0, since Max would throw on it; levels 0, 1 and 2 give 2.
        return levels.Count == 0 ? 0 : levels.Max(table => table.LevelId);
    }

    public LD_ClassicLevelTable GetSingleClassicTable(string mcName, int levelIndex)
    {
        // Returns the first match, or null if none.
        return allClassicLevelData.Find(table => table.AssetName.Equals(mcName) && table.LevelId == levelIndex);
    }

    /// <summary>
    /// 经典模式只有第0关
    /// </summary>
    public bool isMcClassicLevelOnlyZero(string mcName)
    {
        // True both when the only level is 0 and when the cube has no levels at all.
        return GetMaxLevelIndex(mcName) == 0;
    }

    public void SaveClassicIntroduceAndSolveIdea(bool introduce, bool solveIdea, string mcName)
    {
        // Saving again for the same name overwrites both flags.
        introduceDic[mcName] = introduce;
        solveIdeaDic[mcName] = solveIdea;
    }

    /// <summary>
    /// 是否弹出结构介绍
    /// </summary>
    public bool isIntroduce(string mcName)
    {
        bool value;
        // A name never saved reads as false.
        return introduceDic.TryGetValue(mcName, out value) && value;
    }

    /// <summary>
    /// 是否弹出解题思路
    /// </summary>
    public bool isSolveIdea(string mcName)
    {
        bool value;
        return solveIdeaDic.TryGetValue(mcName, out value) && value;
    }

    /// <summary>
    /// 本地表中是否有该魔方的介绍
    /// </summary>
    public bool HasIntroduce(string mcName)
    {
        return introduceList.Exists(table => table.McName.Equals(mcName));
    }

    /// <summary>
    /// 魔方的结构介绍，没有则为 null
    /// </summary>
    public McStructureIntroduceWithLD GetMcInTroduce(string mcName)
    {
        LD_McClassicIntroduceTable table = introduceList.Find(item => item.McName.Equals(mcName));
        // Each call builds a new object and parses both JSON columns again.
        return table == null ? null : new McStructureIntroduceWithLD(table);
    }
}
