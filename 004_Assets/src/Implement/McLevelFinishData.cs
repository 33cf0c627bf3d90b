using static Com.Dorvilio.Model.McProtobufMessage;

namespace Implement
{
    /// <summary>
    /// 关卡完成数据状态
    /// </summary>
    public sealed class McLevelFinishData
    {
        /// <summary>
        /// 升级的级别
        /// </summary>
        public string newlevel;

        /// <summary>
        /// 升级的称号
        /// </summary>
        public string newTitle;

        /// <summary>
        /// 是否破国服纪录
        /// </summary>
        public bool breakCountryBest;

        /// <summary>
        /// 是否破国服平均值纪录
        /// </summary>
        public bool breakCountryAverageBest;

        /// <summary>
        /// 是否破世界纪录
        /// </summary>
        public bool breakWorldBest;

        /// <summary>
        /// 是否破世界平均值纪录
        /// </summary>
        public bool breakWorldAverageBest;

        /// <summary>
        /// 星级
        /// </summary>
        public int starCount;

        /// <summary>
        /// unlockMc
        /// </summary>
        public string unlockMc;

        /// <summary>
        /// residueGoldCount
        /// </summary>
        public int residueGoldCount;

        /// <summary>
        /// residueExpCount
        /// </summary>
        public int residueExpCount;

        /// <summary>
        /// residueIntellectCount
        /// </summary>
        public int residueIntellectCount;

        /// <summary>
        /// Leaves every member at its default: null strings, false flags and zero counts.
        /// </summary>
        public McLevelFinishData()
        {

        }

        /// <summary>
        /// Only dtoPass, PassLevelAward and IsSuccess are filled here, and IsSuccess is true unless
        /// passed. The public fields above keep their defaults until set separately.
        /// </summary>
        public McLevelFinishData(DtoPass dtopass, DtoResp_PassLevelResult passLevelAward, bool Issuccess = true)
        {
            dtoPass = dtopass;
            PassLevelAward = passLevelAward;
            IsSuccess = Issuccess;
        }

        public DtoPass dtoPass { get; set; }

        public DtoResp_PassLevelResult PassLevelAward { get; set; }

        /// <summary>
        /// 是否通关成功
        /// </summary>
        public bool IsSuccess { get; set; }
    }

}
