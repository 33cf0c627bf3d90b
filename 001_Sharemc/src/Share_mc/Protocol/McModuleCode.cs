/*
 * Defines the protocol's fixed set of module codes as static instances of a RyModuleCode subtype,
 * each with a name, a Chinese explanation and, for some, an explicit byte index. The static
 * constructor builds every instance in one pass. The two conversion members then look instances up
 * by number through RyByteEnum's shared dictionaries. Those dictionaries are keyed by the base
 * type name RyModuleCode, not by this subtype's name, so lookup by number relies on what the base
 * constructors record there.
 */
namespace Share_mc.Protocol
{
    using System;

    using Rycommon.BaseType;
    using Rycommon.BaseType.InheritEnum;
    using Rycommon.Attribute;

    /// <summary>
    /// 定义模块协议码
    /// </summary>
    public class McModuleCode : RyModuleCode
    {
        #region --- 顶级模块 编码值字段段---

        /// <summary>
        /// 抽象顶级模块入口
        /// </summary>
        [RyEnumExplain("抽象顶级模块入口")]
        public static readonly McModuleCode AbsRoot;

        #endregion ---

        #region --- 一级模块 编码值字段段---

        /// <summary>
        /// 登录模块
        /// </summary>
        [RyEnumExplain("登录模块")]
        public static readonly McModuleCode Login;

        /// <summary>
        /// 心跳模块
        /// </summary>
        [RyEnumExplain("心跳模块")]
        public static readonly McModuleCode Heartbeat;

        /// <summary>
        /// 用户模块
        /// </summary>
        [RyEnumExplain("用户模块")]
        public static readonly McModuleCode User;

        /// <summary>
        /// 每日任务模块
        /// </summary>
        [RyEnumExplain("每日任务模块")]
        public static readonly McModuleCode Taskday;

        /// <summary>
        /// 邮件模块
        /// </summary>
        [RyEnumExplain("邮件模块")]
        public static readonly McModuleCode Mail;

        /// <summary>
        /// 好友模块
        /// </summary>
        [RyEnumExplain("好友模块")]
        public static readonly McModuleCode Friend;

        /// <summary>
        /// 排行榜模块
        /// </summary>
        [RyEnumExplain("排行榜模块")]
        public static readonly McModuleCode Billboard;

        /// <summary>
        /// 签到模块
        /// </summary>
        [RyEnumExplain("签到模块")]
        public static readonly McModuleCode CheckIn;

        /// <summary>
        /// 通关模块
        /// </summary>
        [RyEnumExplain("通关模块")]
        public static readonly McModuleCode Pass;

        /// <summary>
        /// 商店模块
        /// </summary>
        [RyEnumExplain("商店模块")]
        public static readonly McModuleCode Shop;

        /// <summary>
        /// 对战模块
        /// </summary>
        [RyEnumExplain("对战模块")]
        public static readonly McModuleCode Fight;

        /// <summary>
        /// 反馈模块
        /// </summary>
        [RyEnumExplain("反馈模块")]
        public static readonly McModuleCode Feedback;

        /// <summary>
        /// 对战模块
        /// </summary>
        [RyEnumExplain("对战模块")]
        public static readonly McModuleCode GameStatus;
        /// <summary>
        /// 循环更新模块
        /// </summary>
        [RyEnumExplain("循环更新模块")]
        public static readonly McModuleCode Loop;
        /// <summary>
        /// 新手引导功能模块
        /// </summary>
        [RyEnumExplain("新手引导功能模块")]
        public static readonly McModuleCode Guide;
        /// <summary>
        /// 自定义头像模块
        /// </summary>
        [RyEnumExplain("自定义头像模块")]
        public static readonly McModuleCode CustomHead;
        /// <summary>
        /// 装饰美化模块
        /// </summary>
        [RyEnumExplain("装饰美化模块")]
        public static readonly McModuleCode Decorate;
        /// <summary>
        /// 用户信息统计模块
        /// </summary>
        [RyEnumExplain("用户信息统计模块")]
        public static readonly McModuleCode UserInfoStatistics;
        /// <summary>
        /// 实时对战登录模块
        /// </summary>
        [RyEnumExplain("实时对战登录模块")]
        public static readonly McModuleCode RuntimeFightLogin;
        /// <summary>
        /// 实时对战准备模块
        /// </summary>
        [RyEnumExplain("实时对战准备模块")]
        public static readonly McModuleCode RuntimeFightPrepare;
        /// <summary>
        /// 实时对战匹配模块
        /// </summary>
        [RyEnumExplain("实时对战匹配模块")]
        public static readonly McModuleCode RuntimeFightMatch;
        /// <summary>
        /// 实时对战战斗模块
        /// </summary>
        [RyEnumExplain("实时对战战斗模块")]
        public static readonly McModuleCode RuntimeFightCombat;
        /// <summary>
        /// 微信支付模块
        /// </summary>
        [RyEnumExplain("微信支付模块")]
        public static readonly McModuleCode WxPay;
        /// <summary>
        /// 新·任务 模块
        /// </summary>
        [RyEnumExplain("新·任务 模块")]
        public static readonly McModuleCode Quest;
        /// <summary>
        /// 活动模块
        /// </summary>
        [RyEnumExplain("活动模块")]
        public static readonly McModuleCode Activity;
        /// <summary>
        /// 开发测试快捷功能模块
        /// </summary>
        [RyEnumExplain("开发测试快捷功能模块")]
        public static readonly McModuleCode DevelopTest;
        /// <summary>
        /// 自制公式模块
        /// </summary>
        [RyEnumExplain("自制公式模块")]
        public static readonly McModuleCode CustomFormula;
        /// <summary>
        /// 系统邮件模块
        /// </summary>
        [RyEnumExplain("系统邮件模块")]
        public static readonly McModuleCode SystemMail;
        /// <summary>
        /// 道具模块
        /// </summary>
        [RyEnumExplain("道具模块")]
        public static readonly McModuleCode Item;
        /// <summary>
        /// 公告模块
        /// </summary>
        [RyEnumExplain("公告模块")]
        public static readonly McModuleCode Notice;
        #endregion ---

        #region --- 初始化 ---
        static McModuleCode()
        {
            // Instances are created in field declaration order, and AbsRoot takes index 0 so that
            // Login starts at 1.
            AbsRoot = new McModuleCode(0, "Login", "抽象顶级模块入口");
            Login = new McModuleCode(1, "Login", "登录模块");
            Heartbeat = new McModuleCode(2, "Heartbeat", "心跳模块");
            User = new McModuleCode(3, "User", "用户模块");
            Taskday = new McModuleCode(4, "Taskday", "每日任务模块");
            Mail = new McModuleCode(5, "Mail", "邮件模块");
            Friend = new McModuleCode(6, "Friend", "好友模块");
            Billboard = new McModuleCode(7, "Billboard", "排行榜模块");
            CheckIn = new McModuleCode(8, "CheckIn", "签到模块");
            Pass = new McModuleCode(9, "Pass", "通关模块");
            Shop = new McModuleCode(10, "Shop", "商店模块");
            // Fight is registered under the name RuntimeFight rather than its field name, so
            // anything that matches codes by name sees that string.
            Fight = new McModuleCode(11, "RuntimeFight", "对战模块");
            Feedback = new McModuleCode(12, "Feedback", "反馈模块");
            GameStatus = new McModuleCode(13, "GameStatus", "对战模块");
            Loop = new McModuleCode(14, "Loop", "循环更新模块");
            // From here most entries omit the index, so their number comes from the base
            // constructor rather than from this list; Decorate is the only later entry that passes
            // one explicitly (17).
            Guide = new McModuleCode("Guide", "新手引导功能模块");
            CustomHead = new McModuleCode("CustomHead", "自定义头像模块");
            Decorate = new McModuleCode(17, "Decorate", "装饰美化模块");
            UserInfoStatistics = new McModuleCode("Decorate", "用户信息统计模块");
            RuntimeFightLogin = new McModuleCode("RuntimeFightLogin", "实时对战登录模块");
            RuntimeFightPrepare = new McModuleCode("RuntimeFightPrepare", "实时对战准备模块");
            RuntimeFightMatch = new McModuleCode("RuntimeFightMatch", "实时对战匹配模块");
            RuntimeFightCombat = new McModuleCode("RuntimeFightCombat", "实时对战战斗模块");
            WxPay = new McModuleCode("WxPay", "微信支付模块");
            Quest = new McModuleCode("Quest", "新·任务 模块");
            Activity = new McModuleCode("Activity", "活动模块");
            DevelopTest = new McModuleCode("DevelopTest", "开发测试快捷功能模块");
            CustomFormula = new McModuleCode("CustomFormula", "自制公式模块");
            SystemMail = new McModuleCode("SystemMail", "系统邮件模块");
            Item = new McModuleCode("Item", "道具模块");
            Notice = new McModuleCode("Notice", "公告模块");
        }
        #endregion ---

        #region --- 构造器 ---

        /// <summary>
        /// Forwards an explicit byte index to the base type; being private, numbered codes can only
        /// be created inside this class.
        /// </summary>
        private McModuleCode(byte index, string name, string instanceEnumExplain)
            : base(index, name, instanceEnumExplain)
        {
            // NO_OP
        }
        /// <summary>
        /// Passes no index, leaving its assignment to the base constructor.
        /// </summary>
        private McModuleCode(string name, string instanceEnumExplain)
            : base(name, instanceEnumExplain)
        {
            // NO_OP
        }

        /// <summary>
        /// Creates an instance with no name or explanation through the base type's parameterless
        /// constructor; protected, so derived types can also reach it.
        /// </summary>
        protected McModuleCode()
        {
            // NO_OP
        }
        /// <summary>
        /// Creating any instance forces the static constructor to run first, so all the fields
        /// above are assigned before this method returns; the created object itself is discarded.
        /// </summary>
        static void StaticInit()
        {
            McModuleCode instance = new McModuleCode();
        }
        #endregion ---

        #region --- 扩展方法 ---

        /// <summary>
        /// 获得protocol模块代码实例
        /// </summary>
        /// <param name="sourceIndex"> 索引值 </param>
        /// <returns></returns>
        public static explicit operator McModuleCode(byte sourceIndex)
        {
            // The count is read under the base type's name, so numbered lookups share whatever the
            // base type recorded, not a list private to this subtype.
            int pin = RyByteEnum.SonTypeInstanceIndexDictionary[typeof(RyModuleCode).Name] + 1; // 加1 是因为填充了一个 0 Index 的实例
            byte pineRunSiteNumber = (byte)(pin);

            // For example, if the dictionary holds 30, pin is 31: index 32 returns null, while 31
            // or any lower value goes on to the list lookup.
            if (sourceIndex > pineRunSiteNumber)
                return null;

            // The as cast yields null instead of throwing when the element stored at that position
            // is not a McModuleCode.
            return RyByteEnum.SonTypeInstanceListDictionary[typeof(RyModuleCode).Name][sourceIndex] as McModuleCode;
        }

        /// <summary>
        /// 获得基类型
        /// </summary>
        /// <param name="sourceIndex"> 枚举值 </param>
        /// <returns> </returns>
        public static RyModuleCode GetRyModuleCode(ushort sourceIndex)
        {
            // Unlike the explicit operator, this compares no upper bound, and the ushort index
            // goes straight into the shared list kept under the base type name.
            var instance = RyByteEnum.SonTypeInstanceListDictionary[typeof(RyModuleCode).Name][sourceIndex];
            // The as cast gives null rather than an exception when the stored element is not a
            // RyModuleCode.
            var moduleCode = instance as RyModuleCode;
            return moduleCode;
        }
        #endregion ---
    }
}
