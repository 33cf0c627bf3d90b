/*
 * Keeps the cube catalogue read from local tables and the per-player cube state that arrives in
 * game events, and converts between asset names, display names, ids, level textures and allowed
 * materials. InitData loads the detail rows, builds cell entries sorted by each row's OrderIndex
 * and fills the id-to-name and name-to-colour-mapping dictionaries. The event handlers later
 * replace McInfoDic and LimitFreeMcDictionary whole. Catalogue lookups need InitData to have run,
 * and GetMccInfo also needs the enter-game event, because McInfoDic is null before it. The
 * serializable classes at the top are JsonUtility shapes for the table's JSON columns.
 */
using System;
using System.Collections.Generic;
using System.Linq;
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
/// JSON shape of the AllowCorner column: JsonUtility cannot parse a bare top-level array, so the
/// list sits in the ColorMappingList field of a wrapper object.
/// </summary>
[Serializable]
public class ColorAllowAndMappingList
{
    public List<ColorAllowAndMapping> ColorMappingList = new List<ColorAllowAndMapping>();
}

[Serializable]
public class ColorAllowAndMapping
{
    public string ColorAllowCornerPath;
    public string MappingPath;

    /// <summary>
    /// Pairs a corner path with a mapping path; the parameterless constructor below lets a
    /// serializer create an empty instance.
    /// </summary>
    public ColorAllowAndMapping(string colorAllowCornerPath, string mappingPath)
    {
        ColorAllowCornerPath = colorAllowCornerPath;
        MappingPath = mappingPath;
    }

    public ColorAllowAndMapping()
    {
    }
}

/// <summary>
/// JSON shape of the AllowColor column read by GetAllowTextureList; each string has the form
/// "child^child~materialName".
/// </summary>
[Serializable]
public class McAllowColorListForJson
{
    public List<string> AllowColorList = new List<string>();

    public McAllowColorListForJson()
    {
    }

    public McAllowColorListForJson(List<string> list)
    {
        AllowColorList = list;
    }
}

namespace Implement
{
    /// <summary>
    /// 记录魔方数据.
    /// </summary>
    public sealed class McDetailData : RyDataBase
    {
        #region 初始化单例

        /// <summary>
        /// One lazily created instance per thread, because the field is ThreadStatic.
        /// </summary>
        [ThreadStaticAttribute]
        private static McDetailData _instance;

        public static McDetailData Instance
        {
            get { return _instance ?? (_instance = new McDetailData()); }
        }

        #endregion

        #region 属性

        private McDetailData()
        {
            // These dictionaries exist but stay empty until InitData and the events fill them;
            // McInfoDic is not created here and stays null until OnEnterGame.
            McColorMappingDic = new Dictionary<string, List<ColorAllowAndMapping>>();
            LimitFreeMcDictionary = new Dictionary<string, DtoLimitFreeMc>();

            dareDiffcultyDictionary = new Dictionary<int, string>();
            dareDiffcultyDictionary.Add(1, "容易");
            dareDiffcultyDictionary.Add(2, "中等");
            dareDiffcultyDictionary.Add(3, "困难");

            typeDictionary = new Dictionary<PassLevelType, string>();
            typeDictionary.Add(PassLevelType.Classisc, "经典模式");
            typeDictionary.Add(PassLevelType.Dare, "挑战模式");
            typeDictionary.Add(PassLevelType.Fight, "对战模式");
        }

        //缓存魔方ID和名字的映射关系
        private readonly Dictionary<int, string> McIDAndNameDic = new Dictionary<int, string>();
        //缓存魔方名字和魔方可以旋转的角色映射关系
        private readonly Dictionary<string, List<ColorAllowAndMapping>> McColorMappingDic;

        public List<LD_McDetailTable> AllMcDetails;
        //以上面list<LD_McDetailTable>的顺序，McCellData与Detail对应
        public List<McCellData> AfterSortCellDatas;

        /// <summary>
        /// 限时免费的魔方字典
        /// </summary>
        public Dictionary<string, DtoLimitFreeMc> LimitFreeMcDictionary;

        /// <summary>
        /// 记录魔方名字和此魔方的信息的字典（魔方ID，已经通过的关卡数）
        /// </summary>
        public Dictionary<string, DtoMcInfo> McInfoDic;

        /// <summary>
        /// 难度系数字典
        /// </summary>
        private readonly Dictionary<int, string> dareDiffcultyDictionary;

        /// <summary>
        /// 记录魔方模式的英文到中文的字典
        /// </summary>
        private readonly Dictionary<PassLevelType, string> typeDictionary;
        #endregion

        /// <summary>
        /// 游戏中魔方的默认材质球
        /// </summary>
        public Material DefaultMaterial;

        protected override void InitData()
        {
            AllMcDetails = RyLocalDataWrapper<LD_McDetailTable>.AllData;

            // ToDictionary throws ArgumentException if two rows share an asset name, so
            // McAssestName must be unique in the table.
            var tempDic = AllMcDetails.ToDictionary(table => table.McAssestName, table => table.OrderIndex);
            AfterSortCellDatas = AllMcDetails.Select(detail => new McCellData(detail.McAssestName, detail.NameCHN))
                                             .ToList();
            // Orders the cells by the OrderIndex of their rows: rows A (OrderIndex 3), B (1) and C
            // (2) give cells B, C, A. The cell list therefore follows AllMcDetails order only when
            // OrderIndex does.
            AfterSortCellDatas.Sort((a, b) => tempDic[a.McName].CompareTo(tempDic[b.McName]));

            ListToDic();

            // Resources.Load returns null when no material exists at this path under a Resources
            // folder.
            DefaultMaterial = Resources.Load<Material>("Materials/mc_common/default_CM");
        }

        protected override void RegisterCareEvent()
        {
            // The enter-game event fills the player's cube info and the free list; the periodic
            // loop update refreshes only the free list.
            this.ExWatchEvent(EventCode.Data_EnterGameCompleted, OnEnterGame);

            //同步数据
            this.ExWatchEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);
        }

        private void OnLoopUpdate(RyEventData eventData)
        {
            // The free dictionary is rebuilt from the message rather than merged, so a cube absent
            // from LimitFreeMcList is no longer free; ToDictionary throws on a repeated McName.
            var message = eventData.Data as DtoLoopUpdate;

            //更新限时免费的魔方
            LimitFreeMcDictionary = message.LimitFreeMcList.ToDictionary(limit => limit.McName, limit => limit);
        }

        private void OnEnterGame(RyEventData eventData)
        {
            var message = eventData.Data as DtoEnterGame;
            var mcInfos = message.McInfos;
            // McInfoDic is created only here, keyed by cube name; a repeated name in McInfos makes
            // ToDictionary throw.
            McInfoDic = mcInfos.ToDictionary(item => item.McName, item => item);


            //更新限时免费的魔方
            LimitFreeMcDictionary = message.LimitFreeMcList.ToDictionary(limit => limit.McName, limit => limit);
        }

        /// <summary>
        /// 根据魔方名字，获取此魔方玩家已经通过的关卡数，
        /// 如果关卡数为-1. 则是不允许游戏的魔方（因为魔方之间的数据也是为了显示而处理的）
        /// </summary>
        public DtoMcInfo GetMccInfo(string mcName)
        {
            // Unlike the other lookups, a missing name throws instead of logging and returning a
            // default.
            if (McInfoDic.ContainsKey(mcName))
            {
                return McInfoDic[mcName];
            }
            throw new Exception(string.Format(@"字典中没有 {0} 这个魔方名", mcName));
        }

        #region 其他的方法

        /// <summary>
        /// 将List转为字典
        /// </summary>
        private void ListToDic()
        {
            // Dictionary.Add throws on a repeated id or asset name, and neither dictionary is
            // cleared first, so this expects to run once per instance over unique rows.
            AllMcDetails.ForEach(
                a =>
                {
                    McIDAndNameDic.Add(a.id, a.McAssestName);
                    // The literal text "NULL" in AllowCorner stores a null list, so GetMappingList
                    // returns null both for such cubes and for unknown names.
                    McColorMappingDic.Add(a.McAssestName, a.AllowCorner.Equals("NULL")
                        ? null
                        : JsonUtility.FromJson<ColorAllowAndMappingList>(a.AllowCorner).ColorMappingList);
                });
        }

        /// <summary>
        /// 根据魔方名字返回中文名称
        /// </summary>
        /// <example>"Men-LaoWaiTao-H1" 返回老外桃</example>
        public string GetCHNByAssest(string assestName)
        {
            // Substring match: the first row, in table order, whose asset name contains the
            // argument wins, so "LaoWaiTao" finds "Men-LaoWaiTao-H1" and an empty argument matches
            // the first row.
            var mcInfo = AllMcDetails.Find(a => a.McAssestName.Contains(assestName));
            if (mcInfo != null)
            {
                return mcInfo.NameCHN;
            }
            else
            {
                RyDebuger.LogError(string.Format(@"找不到资源名为：{0}的魔方", assestName));
                return string.Empty;
            }
        }

        /// <summary>
        /// 根据魔方中文名称返回魔方资源名
        /// </summary>
        public string GetAssestByChn(string mcChn)
        {
            // Exact match on the display name; a miss logs an error and returns an empty string.
            var mcInfo = AllMcDetails.Find(a => a.NameCHN.Equals(mcChn));
            if (mcInfo != null)
            {
                return mcInfo.McAssestName;
            }
            RyDebuger.LogError(string.Format("找不到中文名为:{0}的魔方", mcChn));
                return string.Empty;
        }

        /// <summary>
        /// 通过名字查找魔方信息.
        /// </summary>
        public LD_McDetailTable GetSingle(string mcName)
        {
            // Returns null without logging when no row has exactly this asset name.
            var mcDetail = AllMcDetails.Find(item => item.McAssestName.Equals(mcName));

            return mcDetail;
        }

        /// <summary>
        /// 通过难度系数获取难度系数的中文(LD_LevelDetailTable.LevelIndex)
        /// </summary>
        public string GetDiffcultyCHN(int levelindex)
        {
            // Only keys 1 to 3 are in the difficulty dictionary; any other value yields an empty
            // string.
            if (dareDiffcultyDictionary.ContainsKey(levelindex))
            {
                return dareDiffcultyDictionary[levelindex];

            }
            return string.Empty;

        }

        /// <summary>
        /// 通过模式类型获取中文
        /// </summary>
        /// <returns></returns>
        public string GetTypeCHN(PassLevelType levelType)
        {
            if (typeDictionary.ContainsKey(levelType))
            {
                return typeDictionary[levelType];

            }
            return string.Empty;
        }

        /// <summary>
        /// 根据名字(mc-LaoWaiTao-H1)返回id.
        /// </summary>
        /// <param name="name"></param>
        /// <returns></returns>
        public int GetMcID(string name)
        {
            // Reverse lookup by value with a linear scan of the dictionary; -1 is the miss value,
            // and an error is logged.
            if (McIDAndNameDic.ContainsValue(name))
            {
                return McIDAndNameDic.First(m => m.Value.Equals(name)).Key;
            }
            RyDebuger.LogError(string.Format("字典中不包含名为{0}的魔方", name));
            return -1;
        }

        /// <summary>
        /// 根据魔方ID返回魔方名字.
        /// </summary>
        public string GetMcName(int id)
        {
            if (McIDAndNameDic.ContainsKey(id))
            {
                return McIDAndNameDic[id];
            }
            RyDebuger.LogError(string.Format("字典中不包含id为{0}的魔方", id));
            return null;
        }

        /// <summary>
        /// 获取摄像机拍到的魔方图片，作为关卡最高成绩的标志
        /// </summary>
        /// <param name="mcName"></param>
        /// <param name="levelindex"></param>
        /// <param name="mcActuallyLoadName">当此魔方没有对应的图片时，则加载此图片(目前只支持经典模式)</param>
        /// <returns></returns>
        public Texture GetMcTexture(string mcName, int levelindex = -1,string mcActuallyLoadName=null)
        {
            // levelNum becomes the texture file name: -1 when the cube has no classic levels, the
            // last matching level's target number when levelindex is -1 or 0, and otherwise the
            // target number of the level whose LevelId equals levelindex.
            int levelNum = 0;
            var levelList = RyAbsFrame.GetRyData<StaticClassicLevelData>().allClassicLevelData.FindAll(item => item.AssetName.Equals(mcName));
            if (levelList.Count == 0)
            {
                levelNum = -1;
            }
            else if(levelindex == -1 || levelindex==0)
            {
                levelNum = levelList.Last().LevelTargetNum;
            }
            else
            {
                levelNum = levelList.Find(item => item.LevelId == levelindex).LevelTargetNum;
            }

            // The folder is mcActuallyLoadName when IsNullOrEmpty does not reject it and it
            // differs from mcName, else mcName; mcName "A" with levelNum 3 and no alternative
            // loads "texture/level_target/A/3".
            string path = string.Format("texture/level_target/{0}/{1}", !mcActuallyLoadName.IsNullOrEmpty()&&!mcName.Equals(mcActuallyLoadName)? mcActuallyLoadName:mcName, levelNum);
            var mcTexture = Resources.Load<Texture>(path);
            return mcTexture;
        }

        /// <summary>
        /// 获取魔方可执行的材质数组
        /// </summary>
        public List<Material> GetAllowTextureList(GameObject mcRoot)
        {
            // DefaultMaterial is first, so the result holds at least one entry even when no
            // configured material resolves.
            List<Material> materialList = new List<Material> { DefaultMaterial };
            // The row is found by the root object's name, so mcRoot must carry exactly the cube's
            // asset name.
            var data = AllMcDetails.Find(data1 => data1.McAssestName.Equals(mcRoot.name));
            var list = McUsing.FromJson<McAllowColorListForJson>(data.AllowColor).AllowColorList;
            list.ForEach(a =>
            {
                Test(a, mcRoot, ref materialList);
            });

            return materialList;
        }

        private void Test(string item, GameObject mcRoot, ref List<Material> materialList)
        {
            // Each entry splits on '~' into a child path and a material name, and the path splits
            // on '^' into child names: "Body^Face1~Red" walks mcRoot/Body/Face1 and looks for
            // material "Red".
            var sp = item.Split('~');
            var pathList = sp[0].Split('^').ToList();
            Transform tr = mcRoot.transform;
            // Each segment replaces tr with the named child of the current transform, so segments
            // must run from the root downward.
            pathList.ForEach(path => tr = tr.FindChild(path));
            // Unity appends " (Instance)" to instanced material names; stripping it lets an
            // instanced material match the configured name too.
            var material = tr.GetComponent<MeshRenderer>().sharedMaterials.ToList()
                .Find(m => m.name.Replace(" (Instance)", string.Empty).Equals(sp[1]));
            // An entry whose renderer has no material of that name adds nothing and is not
            // reported.
            if (material != null)
            {
                materialList.Add(material);
            }
        }

        /// <summary>
        /// (自定义地图专用)通过名字返回可变换的颜色
        /// </summary>
        /// <param name="mcName"></param>
        /// <returns></returns>
        public List<ColorAllowAndMapping> GetMappingList(string mcName)
        {
            // Returns null for names not in the catalogue, the same value a cube with AllowCorner
            // "NULL" yields.
            if (McColorMappingDic.ContainsKey(mcName))
            {
                return McColorMappingDic[mcName];
            }
            return null;
        }
        #endregion
    }
}
