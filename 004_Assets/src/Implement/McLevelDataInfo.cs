/*
 * Holds what is needed to enter or request a level: the prefab asset name, the level index, the
 * PassLevelType and a McLoadType.
 */
using static Com.Dorvilio.Model.McProtobufMessage;


namespace Implement
{
    /// <summary>
    /// 进入/发送 关卡请求相关信息
    /// </summary>
    public sealed class McLevelDataInfo
    {


        /// <summary>
        /// Built from a classic-level table row: the type is always Classisc, the index is the
        /// row's LevelId, and the load type is Normal.
        /// </summary>
        public McLevelDataInfo(LD_ClassicLevelTable ldClassicLevel)
        {
            LevelType = PassLevelType.Classisc;
            McAssetName = ldClassicLevel.AssetName;
            LevelIndex = ldClassicLevel.LevelId;
            CurrentMcLoadType = McLoadType.Normal;
        }
        /// <summary>
        /// With only a name and type given, LevelIndex defaults to 1 and the load type to Normal.
        /// </summary>
        public McLevelDataInfo(string assetName, PassLevelType levelType, int levelIndex = 1, McLoadType type = McLoadType.Normal)
        {
            LevelType = levelType;
            McAssetName = assetName;
            LevelIndex = levelIndex;
            CurrentMcLoadType = type;
        }

        /// <summary>
        /// Leaves McAssetName null, and because its setter is private, no outside code can set it
        /// afterwards.
        /// </summary>
        public McLevelDataInfo()
        {
        }

        /// <summary>
        /// 关卡预设名称
        /// </summary>
        public string McAssetName { get; private set; }

        public McLoadType CurrentMcLoadType;

        /// <summary>
        /// 关卡索引
        /// </summary>
        public int LevelIndex { get; set; }

        /// <summary>
        /// 关卡类型
        /// </summary>
        public PassLevelType LevelType { get; set; }
    }
}
