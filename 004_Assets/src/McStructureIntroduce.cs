using System;
using System.Collections.Generic;

/// <summary>
/// 魔方结构/操作介绍中的一条（图文）
/// </summary>
[Serializable]
public class McStructureIntroduce
{
    /// <summary>
    /// Chinese and English text of one entry, shown alongside the image at TexturePath.
    /// </summary>
    public string Chn;
    public string Eng;
    /// <summary>
    /// Resources 下的图片路径
    /// </summary>
    public string TexturePath;
}

/// <summary>
/// 介绍列表，LD_McClassicIntroduceTable 的 Structure 与 ControlDesc 列即此类的 json
/// </summary>
[Serializable]
public class McStructureIntroduceList
{
    public List<McStructureIntroduce> List = new List<McStructureIntroduce>();
}

/// <summary>
/// 由 LD_McClassicIntroduceTable 一行解析出的经典模式魔方介绍
/// </summary>
public class McStructureIntroduceWithLD
{
    public string McName;
    public int Diffculty;
    public string ExtraCHN;
    public string ExtraENG;
    /// <summary>
    /// 操作介绍
    /// </summary>
    public McStructureIntroduceList ControlList;
    /// <summary>
    /// 结构介绍
    /// </summary>
    public McStructureIntroduceList StructureList;

    public McStructureIntroduceWithLD(LD_McClassicIntroduceTable table)
    {
        McName = table.McName;
        Diffculty = table.Diffculty;
        ExtraCHN = table.ExtraDescChn;
        ExtraENG = table.ExtraDescEng;
        // A column whose JSON deserializes to null (such as the text null) becomes an empty list,
        // so both lists can be iterated without null checks.
        ControlList = McUsing.FromJson<McStructureIntroduceList>(table.ControlDesc) ?? new McStructureIntroduceList();
        StructureList = McUsing.FromJson<McStructureIntroduceList>(table.Structure) ?? new McStructureIntroduceList();
    }
}
