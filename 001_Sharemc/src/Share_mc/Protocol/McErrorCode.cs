/*
 * Declares the game's result codes as static instances of an enum-like class built on RyErrorCode,
 * each created with a name string and a Chinese explanation, and carrying an RyEnumExplain
 * attribute with explanation text. Numeric lookups go through the base type's shared tables keyed
 * by the RyErrorCode type name. StaticInit is reached by reflection from RyShareMcStart.LibInit,
 * which looks it up by that exact name. The explicit ushort conversion and GetRyErrorCode then map
 * a numeric index back to an instance. Some entries report outcomes such as an allowed entry or a
 * sent reward rather than failures.
 */
using Rycommon.Attribute;
using Rycommon.BaseType.InheritEnum;

namespace Share_mc.Protocol
{
    /// <summary>
    /// The type name given here is the same string as the key both lookups below use,
    /// typeof(RyErrorCode).Name.
    /// </summary>
    [RyIsEnum("RyImplErrorCode")]
    [RyEnumTypeName("RyErrorCode")]
    public class McErrorCode : RyErrorCode
    {
        /// <summary>
        /// Login codes: account missing, account or password empty, account and password not
        /// matching, account already registered.
        /// </summary>
        [RyEnumExplain("账号不存在")]
        public static readonly McErrorCode LOGIN_ACCOUNT_DONT_EXIST = new McErrorCode("LOGIN_ACCOUNT_DONT_EXIST", "账号不存在");

        [RyEnumExplain("账号或者密码为空")]
        public static readonly McErrorCode LOGIN_ACCOUNT_PASSWORD_NULL = new McErrorCode("LOGIN_ACCOUNT_PASSWORD_NULL", "账号或者密码为空");

        [RyEnumExplain("账号密码不匹配")]
        public static readonly McErrorCode LOGIN_ACCOUNT_DONT_MATCH = new McErrorCode("LOGIN_ACCOUNT_DONT_MATCH", "账号密码不匹配");

        [RyEnumExplain("账号已经被注册")]
        public static readonly McErrorCode LOGIN_ACCOUNT_REGISTERED = new McErrorCode("LOGIN_ACCOUNT_REGISTERED", "账号已经被注册");

        /// <summary>
        /// Mail codes: nothing to send, claiming another player's mail, mail already claimed, and
        /// mail to claim not found.
        /// </summary>
        [RyEnumExplain("要发送的邮件数据为空")]
        public static readonly McErrorCode MAIL_SENDDATA_NULL = new McErrorCode("MAIL_SENDDATA_NULL", "要发送的邮件数据为空");

        [RyEnumExplain("不允许领取他人的邮件")]
        public static readonly McErrorCode MAIL_GET_OTHER_BAN = new McErrorCode("MAIL_GET_OTHER_BAN", "不允许领取他人的邮件");

        [RyEnumExplain("邮件已经被领取过")]
        public static readonly McErrorCode MAIL_ALREADY_RECEIVE = new McErrorCode("MAIL_ALREADY_RECEIVE", "邮件已经被领取过");

        [RyEnumExplain("要领取的邮件不存在")]
        public static readonly McErrorCode MAIL_GET_NULL = new McErrorCode("MAIL_GET_NULL", "要领取的邮件不存在");

        /// <summary>
        /// Friend codes: no friendship, already friends, request already sent, and no request
        /// record.
        /// </summary>
        [RyEnumExplain("好友关系不存在")]
        public static readonly McErrorCode FRIEND_FRIENDS_DONT_EXIST = new McErrorCode("FRIEND_FRIENDS_DONT_EXIST", "好友关系不存在");

        [RyEnumExplain("和目标用户已经是好友关系")]
        public static readonly McErrorCode FRIEND_FRIENDS_EXIST = new McErrorCode("FRIEND_FRIENDS_EXIST", "和目标用户已经是好友关系");

        [RyEnumExplain("已经申请过好友")]
        public static readonly McErrorCode FRIEND_APPLY_EXIST = new McErrorCode("FRIEND_APPLY_EXIST", "已经申请过好友");

        [RyEnumExplain("好友申请记录不存在")]
        public static readonly McErrorCode FriendaApplyDontExist = new McErrorCode("FriendaApplyDontExist", "好友申请记录不存在");

        /// <summary>
        /// Task codes: completion count exceeded, task record missing, static task data missing,
        /// and reward already claimed.
        /// </summary>
        [RyEnumExplain("任务完成次数超出")]
        public static readonly McErrorCode COMPLETE_COUNT_OVERFLOW = new McErrorCode("COMPLETE_COUNT_OVERFLOW", "任务完成次数超出");

        [RyEnumExplain("任务记录不存在")]
        public static readonly McErrorCode Task_Record_Dont_Exist = new McErrorCode("Task_Record_Dont_Exist", "任务记录不存在");

        [RyEnumExplain("静态任务数据不存在")]
        public static readonly McErrorCode Task_Static_Dont_Exist = new McErrorCode("Task_Static_Dont_Exist", "静态任务数据不存在");

        [RyEnumExplain("任务奖励已经领取过了")]
        public static readonly McErrorCode Task_Already_Get = new McErrorCode("Task_Already_Get", "任务奖励已经领取过了");

        /// <summary>
        /// Reported when the player has already checked in today.
        /// </summary>
        [RyEnumExplain("今天已经签过到了")]
        public static readonly McErrorCode CheckIn_TodayYet = new McErrorCode("CheckIn_TodayYet", "今天已经签过到了");

        /// <summary>
        /// Level codes. Pass_SendAward and Pass_AllowEnter describe success: a cleared level with
        /// rewards sent, and permission to enter the level. The rest cover failure, too little
        /// stamina, gold short for buying time, steps or a save, intellect short for buying a cube,
        /// and a cube already owned.
        /// </summary>
        [RyEnumExplain("闯关成功下发奖励")]
        public static readonly McErrorCode Pass_SendAward = new McErrorCode("Pass_SendAward", "闯关成功下发奖励");

        [RyEnumExplain("闯关失败")]
        public static readonly McErrorCode Pass_Fail = new McErrorCode("Pass_Fail", "闯关失败");

        [RyEnumExplain("体力不满足闯关条件")]
        public static readonly McErrorCode Pass_StaminaNotEnough = new McErrorCode("Pass_StaminaNotEnough", "体力不满足闯关条件");

        [RyEnumExplain("金币不足以购买时间")]
        public static readonly McErrorCode Pass_BuySpendTimeNotEnough = new McErrorCode("Pass_BuySpendTimeNotEnough", "金币不足以购买时间");

        [RyEnumExplain("金币不足以购买步数")]
        public static readonly McErrorCode Pass_BuySpendStepNotEnough = new McErrorCode("Pass_BuySpendStepNotEnough", "金币不足以购买步数");

        [RyEnumExplain("允许进入请求关卡")]
        public static readonly McErrorCode Pass_AllowEnter = new McErrorCode("Pass_AllowEnter", "允许进入请求关卡");

        [RyEnumExplain("智力不足以购买魔方")]
        public static readonly McErrorCode Pass_BuyMcIntellectNotEnough = new McErrorCode("Pass_BuyMcIntellectNotEnough", "智力不足以购买魔方");

        [RyEnumExplain("目标魔方当前已拥有")]
        public static readonly McErrorCode Pass_McIsOwned = new McErrorCode("Pass_McIsOwned", "目标魔方当前已拥有");

        [RyEnumExplain("金币不足以购买存档")]
        public static readonly McErrorCode Pass_GoldNotEnough = new McErrorCode("Pass_GoldNotEnough", "金币不足以购买存档");

        /// <summary>
        /// User codes: negative intellect, gold or stamina, missing user, stamina update refused
        /// because the time has not come or the maximum is reached, nickname taken, missing
        /// extended data, email already bound, too little intellect for the system cube help, no
        /// unclaimed new-player gift, and not a third-party account.
        /// </summary>
        [RyEnumExplain("智力为负数")]
        public static readonly McErrorCode USER_INTELLECT_MINUS = new McErrorCode("USER_INTELLECT_MINUS", "智力为负数");

        [RyEnumExplain("金币为负数")]
        public static readonly McErrorCode USER_GOLD_MINUS = new McErrorCode("USER_GOLD_MINUS", "金币为负数");


        [RyEnumExplain("用户不存在")]
        public static readonly McErrorCode USER_DONT_EXIST = new McErrorCode("USER_DONT_EXIST", "用户不存在");

        [RyEnumExplain("体力为负数")]
        public static readonly McErrorCode USER_STAMINA_MINUS = new McErrorCode("USER_STAMINA_MINUS", "体力为负数");

        [RyEnumExplain("更新体力失败时间未到")]
        public static readonly McErrorCode User_StaminaLess = new McErrorCode("User_StaminaLess", "更新体力失败时间未到");

        [RyEnumExplain("更新体力失败已到最大值")]
        public static readonly McErrorCode User_StaminaMax = new McErrorCode("User_StaminaMax", "更新体力失败已到最大值");

        [RyEnumExplain("昵称已存在")]
        public static readonly McErrorCode User_NickNameExist = new McErrorCode("User_NickNameExist", "昵称已存在");

        [RyEnumExplain("用户扩展数据不存在")]
        public static readonly McErrorCode USER_EXTEND_DONT_EXIST = new McErrorCode("USER_EXTEND_DONT_EXIST", "用户扩展数据不存在");

        [RyEnumExplain("已绑定过邮箱")]
        public static readonly McErrorCode USER_EMAIL_Binded = new McErrorCode("USER_EMAIL_Binded", "已绑定过邮箱");

        [RyEnumExplain("系统魔方帮助所需智力不足")]
        public static readonly McErrorCode USER_SystemHelp_NotEnough = new McErrorCode("USER_SystemHelp_NotEnough", "系统魔方帮助所需智力不足");

        [RyEnumExplain("不存在未领取的新手礼包")]
        public static readonly McErrorCode USER_UnGetNewPlayerGift_DontExists = new McErrorCode("USER_NewPlayerGift_DontExists", "不存在未领取的新手礼包");

        [RyEnumExplain("并非三方账号")]
        public static readonly McErrorCode User_NotThirdAccount = new McErrorCode("USER_NotThirdAccount", "并非三方账号");


        /// <summary>
        /// Reported when a shop exchange fails for lack of intellect.
        /// </summary>
        [RyEnumExplain("兑换失败智力不足")]
        public static readonly McErrorCode Shop_IntellectNotEnough = new McErrorCode("Shop_IntellectNotEnough", "兑换失败智力不足");

        /// <summary>
        /// Fight codes: too little intellect or stamina to fight, records not matching, and fight
        /// record not found.
        /// </summary>
        [RyEnumExplain("对战所需智力不足")]
        public static readonly McErrorCode Fight_IntellectNotEnough = new McErrorCode("Fight_IntellectNotEnough", "对战所需智力不足");

        [RyEnumExplain("对战所需体力不足")]
        public static readonly McErrorCode Fight_StaminaNotEnough = new McErrorCode("Fight_StaminaNotEnough", "对战所需体力不足");

        [RyEnumExplain("记录不匹配")]
        public static readonly McErrorCode Fight_RecordDontMatch = new McErrorCode("Fight_RecordDontMatch", "记录不匹配");

        [RyEnumExplain("对战记录不存在")]
        public static readonly McErrorCode Fight_RecordDontExist = new McErrorCode("Fight_RecordDontExist", "对战记录不存在");

        /// <summary>
        /// Reported when no statistics exist at all.
        /// </summary>
        [RyEnumExplain("没有任何统计数据")]
        public static readonly McErrorCode Stat_RecordDontExist = new McErrorCode("Stat_RecordDontExist", "没有任何统计数据");

        /// <summary>
        /// Live room codes: some player is not ready, or the room is already fighting.
        /// </summary>
        [RyEnumExplain("有玩家尚未准备")]
        public static readonly McErrorCode RuntimeFight_SomeoneNoReady = new McErrorCode("RuntimeFight_SomeoneNoReady", "有玩家尚未准备");

        [RyEnumExplain("房间处于战斗中")]
        public static readonly McErrorCode RuntimeFight_RoomInFighting = new McErrorCode("RuntimeFight_RoomInFighting", "房间处于战斗中");


        /// <summary>
        /// Custom formula codes: gold or intellect short for a submission, formula not found, free
        /// attempts used up, intellect or gold short for buying attempts, item to buy not found,
        /// and entering recording with bought attempts, which reports a path taken rather than a
        /// failure.
        /// </summary>
        [RyEnumExplain("自制公式提交金币不足")]
        public static readonly McErrorCode CustomFormula_SubmitGoldNotEnough = new McErrorCode("CustomFormula_SubmitGoldNotEnough", "自制公式提交金币不足");

        [RyEnumExplain("自制公式提交智力不足")]
        public static readonly McErrorCode CustomFormula_SubmitIntellectNotEnough = new McErrorCode("CustomFormula_SubmitIntellectNotEnough", "自制公式提交智力不足");

        [RyEnumExplain("自制公式提交智力不足")]
        public static readonly McErrorCode CustomFormula_CanNotFound = new McErrorCode("CustomFormula_CanNotFound", "找不到制定的公式");

        [RyEnumExplain("不够免费次数")]
        public static readonly McErrorCode CustomFormula_FreeCountNotEnough = new McErrorCode("CustomFormula_FreeCountNotEnough", "不够免费次数");

        [RyEnumExplain("购买次数智力不足")]
        public static readonly McErrorCode CustomFormula_CountBuyIntellectNotEnough = new McErrorCode("CustomFormula_CountBuyIntellectNotEnough", "购买次数智力不足");

        [RyEnumExplain("购买次数金币不足")]
        public static readonly McErrorCode CustomFormula_CountBuyGoldNotEnough = new McErrorCode("CustomFormula_CountBuyGoldNotEnough", "购买次数金币不足");

        [RyEnumExplain("购买次数，找不到此商品")]
        public static readonly McErrorCode CustomFormula_CountBuyContFind = new McErrorCode("CustomFormula_CountBuyContFind", "购买次数，找不到此商品");

        [RyEnumExplain("用购买的次数进入公式录制")]
        public static readonly McErrorCode CustomFormula_EnterTranscribeByChargeCount = new McErrorCode("CustomFormula_EnterTranscribeByChargeCount", "用购买的次数进入公式录制");

        /// <summary>
        /// Reported while a payment still waits for confirmation from WeChat.
        /// </summary>
        [RyEnumExplain("交易正在等待微信确认")]
        public static readonly McErrorCode WxPay_WaitingWXNotify = new McErrorCode("WxPay_WaitingWXNotify", "交易正在等待微信确认");

        /// <summary>
        /// Quest codes: the daily quest, or the growth quest for reaching a level, does not exist.
        /// </summary>
        [RyEnumExplain("日常任务并不存在")]
        public static readonly McErrorCode Quest_DailyDontExit = new McErrorCode("Quest_DailyDontExit", "日常任务并不存在");

        [RyEnumExplain("到达等级的成长任务并不存在")]
        public static readonly McErrorCode Quest_GrowUpReachLevelDontExit = new McErrorCode("Quest_GrowUpReachLevelDontExit", "到达等级的成长任务并不存在");

        /// <summary>
        /// Activity codes: the activity has timed out, or no activity record was found.
        /// </summary>
        [RyEnumExplain("活动超时")]
        public static readonly McErrorCode Activity_TimeOut = new McErrorCode("Activity_TimeOut", "活动超时");

        [RyEnumExplain("没有发现活动记录")]
        public static readonly McErrorCode Activity_RecordNotExit = new McErrorCode("Activity_RecordNotExit", "没有发现活动记录");

        /// <summary>
        /// System mail code for a caller who is not an administrator.
        /// </summary>
        [RyEnumExplain("并不是管理员")]
        public static readonly McErrorCode SystemMail_NotAdmin = new McErrorCode("SystemMail_NotAdmin", "并不是管理员");
        /// <summary>
        /// Item codes: item missing or expired, cube, cube skin or avatar already owned, caller not
        /// an administrator, and nothing to sell.
        /// </summary>
        [RyEnumExplain("道具不存在")]
        public static readonly McErrorCode Item_DontExit = new McErrorCode("Item_DontExit", "道具不存在");
        [RyEnumExplain("道具已经超时")]
        public static readonly McErrorCode Item_OverTime = new McErrorCode("Item_OverTime", "道具已经超时");

        [RyEnumExplain("已经拥有魔方")]
        public static readonly McErrorCode Item_OwnedMcAlready = new McErrorCode("Item_OwnedMcAlready", "已经拥有魔方");
        [RyEnumExplain("已经拥有魔方皮肤")]
        public static readonly McErrorCode Item_OwnedMcSkinAlready = new McErrorCode("Item_OwnedMcSkinAlready", "已经拥有魔方皮肤");
        [RyEnumExplain("已经拥有头像")]
        public static readonly McErrorCode Item_OwnedHeadAlready = new McErrorCode("Item_OwnedHeadAlready", "已经拥有头像");
        [RyEnumExplain("道具-不是管理员")]
        public static readonly McErrorCode Item_NotAdmin = new McErrorCode("Item_NotAdmin", "道具-不是管理员");
        [RyEnumExplain("不存在可出售的物品")]
        public static readonly McErrorCode Item_SellNoItem = new McErrorCode("Item_SellNoItem", "不存在可出售的物品");
        /// <summary>
        /// Reported when no cube name was uploaded for decoration.
        /// </summary>
        [RyEnumExplain("没有上传魔方名")]
        public static readonly McErrorCode Decorate_NoMcName = new McErrorCode("Decorate_NoMcName", "没有上传魔方名");
        /// <summary>
        /// Notice code for a caller who is not an administrator.
        /// </summary>
        [RyEnumExplain("不是管理员")]
        public static readonly McErrorCode Notice_NotAdmin = new McErrorCode("Notice_NotAdmin", "不是管理员");

        /// <summary>
        /// Passes an explicit index to the base type, unlike the fields above, which use the
        /// name-only constructor.
        /// </summary>
        protected McErrorCode(ushort index, string name, string instanceEnumExplain) : base(index, name, instanceEnumExplain)
        {
        }

        protected McErrorCode(string name, string instanceEnumExplain) : base(name, instanceEnumExplain)
        {
        }

        /// <summary>
        /// Parameterless constructor, used by StaticInit to create a throwaway instance.
        /// </summary>
        protected McErrorCode()
        {
        }

        /// <summary>
        /// Private and static so RyShareMcStart.LibInit can call it by reflection under this exact
        /// name; renaming it breaks that call. Creating an instance touches the type during
        /// startup, and the local is never read.
        /// </summary>
        static void StaticInit()
        {
            McErrorCode test = new McErrorCode();
        }

        /// <summary>
        /// Maps a number to a code through the shared instance list for the RyErrorCode key. The
        /// limit is the stored index entry for that key plus one: with a stored 40 the limit is 41,
        /// so 42 returns null while 41 and below go on to the list lookup. The as cast yields null
        /// when the entry is not an McErrorCode, such as a code declared on RyErrorCode itself.
        /// </summary>
        public static explicit operator McErrorCode(ushort sourceIndex)
        {
            ushort maxIndex = (ushort)(SonTypeInstanceIndexDictionary[typeof(RyErrorCode).Name] + 1);
            if (sourceIndex > maxIndex)
                return null;

            RyUshortEnum ryEnum = SonTypeInstanceListDictionary[typeof(RyErrorCode).Name][sourceIndex];

            return ryEnum as McErrorCode;
        }

        /// <summary>
        /// Returns the entry at that index as an RyErrorCode, so codes declared on the base type
        /// and on this class both come back; unlike the conversion above, it does not compare the
        /// index with a limit first.
        /// </summary>
        public new static RyErrorCode GetRyErrorCode(ushort sourceIndex)
        {
            RyUshortEnum ryEnum = SonTypeInstanceListDictionary[typeof(RyErrorCode).Name][sourceIndex];

            return ryEnum as RyErrorCode;
        }
    }
}
