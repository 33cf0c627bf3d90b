/*
 * Defines the game's protocol logic codes as a class-based enumeration. Each public static
 * readonly field holds one McLogicCode instance, which the static constructor builds from a name
 * string and an explanation string; the same explanation is also attached to the field as an
 * RyEnumExplain attribute. The class derives from RyLogicCode. The explicit ushort conversion and
 * GetRyLogicCode turn a received number back into an instance by reading RyUshortEnum's shared
 * dictionaries under the key "RyLogicCode", the same string given to RyEnumTypeName on the class.
 * Both are static members, so calling either one runs the static constructor first if it has not
 * run yet.
 */
using Rycommon.Attribute;
using Rycommon.BaseType.InheritEnum;
using System;

namespace Share_mc.Protocol
{
    /// <summary>
    /// Mc项目的协议逻辑码
    /// </summary>
    [RyEnumTypeName("RyLogicCode")]
    public class McLogicCode : RyLogicCode
    {
        #region 简单标量
        /// <summary>
        /// 从服务器获取运行时配置信息
        /// </summary>
        [RyEnumExplain("从服务器获取运行时配置信息")]
        public static readonly McLogicCode Login_ConfigByServer;
        /// <summary>
        /// 获取公告
        /// </summary>
        [RyEnumExplain("获取公告")]
        public static readonly McLogicCode Login_Notice;
        /// <summary>
        /// 登录
        /// </summary>
        [RyEnumExplain("登录")]
        public static readonly McLogicCode Login_Login;
        /// <summary>
        /// 注册
        /// </summary>
        [RyEnumExplain("注册")]
        public static readonly McLogicCode Login_Register;
        /// <summary>
        /// 进入游戏
        /// </summary>
        [RyEnumExplain("进入游戏并下发进入游戏所需的所有数据")]
        public static readonly McLogicCode Login_EnterGame;
        /// <summary>
        /// 用户离线
        /// </summary>
        [RyEnumExplain("用户离线")]
        public static readonly McLogicCode Login_OffLine;
        /// <summary>
        /// 获取新版本更新
        /// </summary>
        [RyEnumExplain("获取新版本更新内容")]
        public static readonly McLogicCode Login_NewVersionContent;

        /// <summary>
        /// 心跳确认
        /// </summary>
        [RyEnumExplain("心跳连接保持确认")]
        public static readonly McLogicCode Heartbeat_Alive;
        /// <summary>
        /// 循环周期时间下发数据
        /// </summary>
        [RyEnumExplain("循环周期数据更新")]
        public static readonly McLogicCode Loop_Update;
        /// <summary>
        /// 获取实时公告
        /// </summary>
        [RyEnumExplain("获取实时公告")]
        public static readonly McLogicCode Loop_Notice;
        /// <summary>
        /// Unlike the fields around it, this one has no summary. Its explanation exists only in the
        /// attribute and in the identical string passed to its constructor in the static
        /// constructor below.
        /// </summary>
        [RyEnumExplain("获取所有用户公告")]
        public static readonly McLogicCode Loop_AllUserNotice;
        /// <summary>
        /// 请求核对订单
        /// </summary>
        [RyEnumExplain("请求核对订单支付情况")]
        public static readonly McLogicCode WxPay_RequestVerifyOrder;
        /// <summary>
        /// 看过这些订单了
        /// </summary>
        [RyEnumExplain("客户已经看过这些订单的货物")]
        public static readonly McLogicCode WxPay_HaveSeenOrders;

        /// <summary>
        /// 请求用户邮件数据
        /// </summary>
        [RyEnumExplain("请求所有邮件数据")]
        public static readonly McLogicCode Mail_AllMailData;
        /// <summary>
        /// 发送邮件
        /// </summary>
        [RyEnumExplain("发送邮件")]
        public static readonly McLogicCode Mail_SendMail;
        /// <summary>
        /// 获取邮件内商品
        /// </summary>
        [RyEnumExplain("领取邮件中包含的物品")]
        public static readonly McLogicCode Mail_GetGoods;
        /// <summary>
        /// 自动获取物品
        /// </summary>
        [RyEnumExplain("一键领取所有邮件中的物品")]
        public static readonly McLogicCode Mail_AutoGetAllGoods;
        /// <summary>
        /// 已经读取邮件
        /// </summary>
        [RyEnumExplain("邮件已经读取")]
        public static readonly McLogicCode Mail_SetMailBeenRead;
        /// <summary>
        /// 将所有已经阅读过的邮件状态设为不下发
        /// </summary>
        [RyEnumExplain("所有已经阅读过的邮件设为不下发")]
        public static readonly McLogicCode Mail_DeleteAllBeenRead;
        /// <summary>
        /// 系统管理员发送邮件
        /// </summary>
        [RyEnumExplain("系统管理员发送邮件")]
        public static readonly McLogicCode Mail_SendMailByAdmin;


        /// <summary>
        /// 请求所有好友数据
        /// </summary>
        [RyEnumExplain("请求所有好友数据")]
        public static readonly McLogicCode Friend_AllFriend;

        /// <summary>
        /// 请求推荐好友数据
        /// </summary>
        [RyEnumExplain("请求好友推荐数据")]
        public static readonly McLogicCode Friend_RecommendFriend;

        /// <summary>
        /// 添加好友
        /// </summary>
        [RyEnumExplain("添加好友")]
        public static readonly McLogicCode Friend_AddFriend;

        /// <summary>
        /// 删除好友
        /// </summary>
        [RyEnumExplain("删除好友")]
        public static readonly McLogicCode Friend_DeleteFriend;

        /// <summary>
        /// 请求所有好友申请数据
        /// </summary>
        [RyEnumExplain("请求所有好友申请数据")]
        public static readonly McLogicCode Friend_AllFriendApply;

        /// <summary>
        /// 查找好友
        /// </summary>
        [RyEnumExplain("搜索好友")]
        public static readonly McLogicCode Friend_SeachFriend;

        /// <summary>
        /// 同意好友申请
        /// </summary>
        [RyEnumExplain("接受好友申请")]
        public static readonly McLogicCode Friend_AcceptApply;

        /// <summary>
        /// 拒绝好友申请
        /// </summary>
        [RyEnumExplain("拒绝好友申请")]
        public static readonly McLogicCode Friend_RefuseApply;


        /// <summary>
        /// 请求所有的每日任务数据
        /// </summary>
        [RyEnumExplain("请求所有的每日任务数据")]
        public static readonly McLogicCode TaskDay_AllRecord;

        /// <summary>
        /// 更新任务完成次数
        /// </summary>
        [RyEnumExplain("更新任务完成次数")]
        public static readonly McLogicCode TaskDay_UpdateCompleteCount;


        /// <summary>
        /// 请求所有的静态每日任务数据
        /// </summary>
        [RyEnumExplain("请求所有的静态每日任务数据")]
        public static readonly McLogicCode TaskDay_StaticTaskDay;

        /// <summary>
        /// 领取任务奖励
        /// </summary>
        [RyEnumExplain("领取任务奖励")]
        public static readonly McLogicCode TaskDay_GetTaskReword;


        /// <summary>
        /// 请求用户扩
        /// </summary>
        [RyEnumExplain("请求用户扩展数据")]
        public static readonly McLogicCode User_GetUserExtend;


        /// <summary>
        /// 更新用户体力
        /// </summary>
        [RyEnumExplain("更新用户体力自动恢复")]
        public static readonly McLogicCode User_UpdateStamina;

        /// <summary>
        /// 请求重设密码
        /// </summary>
        [RyEnumExplain("请求重设密码")]
        public static readonly McLogicCode User_RequestReset;

        /// <summary>
        /// 重设密码
        /// </summary>
        [RyEnumExplain("重设密码")]
        public static readonly McLogicCode User_ResetPassword;

        /// <summary>
        /// 用户资料提交
        /// </summary>
        [RyEnumExplain("用户资料提交")]
        public static readonly McLogicCode User_InfoSubmit;

        /// <summary>
        /// 邮箱提交
        /// </summary>
        [RyEnumExplain("邮箱提交")]
        public static readonly McLogicCode User_EmailSubmit;
        /// <summary>
        /// 国籍提交
        /// </summary>
        [RyEnumExplain("国籍提交")]
        public static readonly McLogicCode User_NationalitySubmit;
        /// <summary>
        /// 昵称提交
        /// </summary>
        [RyEnumExplain("昵称提交")]
        public static readonly McLogicCode User_NickNameSubmit;

        /// <summary>
        /// 请求系统帮助
        /// </summary>
        [RyEnumExplain("请求系统帮助")]
        public static readonly McLogicCode User_SystemHelp;

        /// <summary>
        /// 更换头像
        /// </summary>
        [RyEnumExplain("更换头像")]
        public static readonly McLogicCode User_UpdateHead;
        /// <summary>
        /// 查看公式
        /// </summary>
        [RyEnumExplain("请求查看公式")]
        public static readonly McLogicCode User_WatchFormula;


        /// <summary>
        /// 请求获取新手礼包
        /// </summary>
        [RyEnumExplain("获取新手礼包")]
        public static readonly McLogicCode User_GetNewPlayerGift;


        /// <summary>
        /// 用回第三方头像
        /// </summary>
        [RyEnumExplain("用回3方头像")]
        public static readonly McLogicCode User_BackToThridHead;

        /// <summary>
        /// 获取已经拥有的头像
        /// </summary>
        [RyEnumExplain("获取已经拥有的头像")]
        public static readonly McLogicCode User_GetOwnedHead;

        /// <summary>
        /// 设定状态
        /// </summary>
        [RyEnumExplain("设定经典模式两个弹窗的状态")]
        public static readonly McLogicCode User_SetClassicPopMcDescShowState;


        /// <summary>
        /// 请求世界排行榜数据
        /// </summary>
        [RyEnumExplain("请求世界排行榜数据")]
        public static readonly McLogicCode Billboard_WorldBillboardData;

        /// <summary>
        /// 请求自身排名上下范围的排行榜数据
        /// </summary>
        [RyEnumExplain("请求自身范围的排行榜数据")]
        public static readonly McLogicCode Billboard_SelfBillboardData;


        /// <summary>
        /// 请求指定魔方的排行榜数据
        /// </summary>
        [RyEnumExplain("请求指定魔方的排行榜数据")]
        public static readonly McLogicCode Billboard_McBillboardData;

        /// <summary>
        /// 请求世界和好友排行榜数据
        /// </summary>
        [RyEnumExplain("请求世界和好友排行榜数据")]
        public static readonly McLogicCode Billboard_UserLevelBillboardData;

        /// <summary>
        /// 获取世界和自身的总分排行
        /// </summary>
        [RyEnumExplain("段卫分排行榜数据")]
        public static readonly McLogicCode Billboard_GetWorldAndSelf;




        /// <summary>
        /// 每日签到的逻辑码
        /// </summary>
        [RyEnumExplain("请求签到")]
        public static readonly McLogicCode CheckIn_CheckIn;




        /// <summary>
        /// 魔方闯关结束
        /// </summary>
        [RyEnumExplain("魔方闯关结束")]
        public static readonly McLogicCode Pass_Over;

        /// <summary>
        /// 请求进入关卡的逻辑码
        /// </summary>
        [RyEnumExplain("请求进入魔方关卡")]
        public static readonly McLogicCode Pass_EnterLevel;

        /// <summary>
        /// 请求指定魔方的上次游戏数
        /// </summary>
        [RyEnumExplain("请求指定魔方的上次游戏数据")]
        public static readonly McLogicCode Pass_LastMcData;

        /// <summary>
        /// 更新最后一次选择的魔方数据
        /// </summary>
        [RyEnumExplain("更新当前选择魔方数据")]
        public static readonly McLogicCode Pass_UpdateLastMc;

        /// <summary>
        /// 请求匹配对手
        /// </summary>
        [RyEnumExplain("请求匹配对手数据")]
        public static readonly McLogicCode Pass_ReqMateData;
        /// <summary>
        /// 请求通过当前魔方并更新数据
        /// </summary>
        [RyEnumExplain("购买步数和时间后请求通关")]
        public static readonly McLogicCode Pass_DarePassAfterBuy;
        /// <summary>
        /// 购买时间
        /// </summary>
        [RyEnumExplain("购买时间")]
        public static readonly McLogicCode Pass_BuySpendTime;/// <summary>
        /// 购买游戏步数内容和费用
        /// </summary>
        [RyEnumExplain("购买步数")]
        public static readonly McLogicCode Pass_BuySpendStep;
        /// <summary>
        /// 购买存档槽位
        /// </summary>
        [RyEnumExplain("购买存档槽位")]
        public static readonly McLogicCode Pass_BuyArchiveSlot;
        /// <summary>
        /// 存档记录
        /// </summary>
        [RyEnumExplain("增加或更新存档")]
        public static readonly McLogicCode Pass_AddOrUpdateArchive;
        /// <summary>
        /// 查询存档记录
        /// </summary>
        [RyEnumExplain("存档记录查询")]
        public static readonly McLogicCode Pass_ArchiveQuery;
        /// <summary>
        /// 查询当前用户已拥有的魔方
        /// </summary>
        [RyEnumExplain("拥有魔方查询")]
        public static readonly McLogicCode Pass_OwnMcQuery;
        /// <summary>
        /// 领取免费魔方
        /// </summary>
        [RyEnumExplain("获取免费魔方")]
        public static readonly McLogicCode Pass_GetFreeMc;


        /// <summary>
        /// 货币兑换
        /// </summary>
        [RyEnumExplain("请求货币兑换")]
        public static readonly McLogicCode Shop_Exchange;

        /// <summary>
        /// 微信支付后的验证
        /// </summary>
        [RyEnumExplain("请求货币兑换")]
        public static readonly McLogicCode Shop_RequestGetGoodsAfterWxPay;

        /// <summary>
        /// 进入对战
        /// </summary>
        [RyEnumExplain("进入对战关卡")]
        public static readonly McLogicCode Fight_Enter;
        /// <summary>
        /// 发起对战
        /// </summary>
        [RyEnumExplain("发起对战请求")]
        public static readonly McLogicCode Fight_Sponsor;
        /// <summary>
        /// 接受对战请求
        /// </summary>
        [RyEnumExplain("接受对战请求")]
        public static readonly McLogicCode Fight_Accept;
        /// <summary>
        /// 拒绝对战请求
        /// </summary>
        [RyEnumExplain("拒绝对战请求")]
        public static readonly McLogicCode Fight_Refuse;
        /// <summary>
        /// 对战完成
        /// </summary>
        [RyEnumExplain("对战完成")]
        public static readonly McLogicCode Fight_Completed;
        /// <summary>
        /// 是否存在与当前用户相关的发起对战请求信息记录
        /// </summary>
        [RyEnumExplain("查询是否有当前用户的对战请求记录")]
        public static readonly McLogicCode Fight_QueryRecord;

        /// <summary>
        /// 标记当前战斗记录已处理
        /// </summary>
        [RyEnumExplain("标记当前已在客户端查看过的战斗记录")]
        public static readonly McLogicCode Fight_MarkProcessed;

        /// <summary>
        /// 某用户的对战使用记录
        /// </summary>
        [RyEnumExplain("已完成的历史对战记录")]
        public static readonly McLogicCode Fight_Histroy;

        /// <summary>
        /// 对战退出判负
        /// </summary>
        [RyEnumExplain("对战退出判负")]
        public static readonly McLogicCode Fight_Quit;



        /// <summary>
        /// 提交用户反馈
        /// </summary>
        [RyEnumExplain("提交用户反馈")]
        public static readonly McLogicCode Feedback_Submit;

        /// <summary>
        /// 触发游戏行为
        /// </summary>
        [RyEnumExplain("触发游戏行为")]
        public static readonly McLogicCode GamStatus_Trigger;



        /// <summary>
        /// 获取用户新手引导数据
        /// </summary>
        [RyEnumExplain("获取用户新手引导完成数据")]
        public static readonly McLogicCode Guide_CompleteData;

        /// <summary>
        /// 更新用户新手引导数据
        /// </summary>
        [RyEnumExplain("更新用户新手引导完成数据")]
        public static readonly McLogicCode Guide_Update;

        /// <summary>
        /// 重置用户新手引导
        /// </summary>
        [RyEnumExplain("重置新手引导")]
        public static readonly McLogicCode Guide_Reset;




        /// <summary>
        /// 清除当前注册账号
        /// </summary>
        [RyEnumExplain("清除一个用户的数据库数据")]
        public static readonly McLogicCode DevelopTest_DeleteUser;
        /// <summary>
        /// 获取当前的资源目录
        /// </summary>
        [RyEnumExplain("获取当前的资源目录")]
        public static readonly McLogicCode DevelopTest_ABCatalog;


        /// <summary>
        /// 获取自定义头像的详细信息
        /// </summary>
        [RyEnumExplain("获取自定义头像数据")]
        public static readonly McLogicCode CustomHead_GetAllHeadInfo;
        /// <summary>
        /// 获取头像二进制
        /// </summary>
        [RyEnumExplain("获取自定义头像二进制数据")]
        public static readonly McLogicCode CustomHead_GetHeadBinary;
        /// <summary>
        /// 一次性获取所有需要下载的头像
        /// </summary>
        [RyEnumExplain("一次性获取所有需要下载的头像")]
        public static readonly McLogicCode CustomHead_GetAllHeadBinarys;
        /// <summary>
        /// 更新头像
        /// </summary>
        [RyEnumExplain("更新头像")]
        public static readonly McLogicCode CustomHead_Update;


        /// <summary>
        /// 同时获取当前用户的个人信息界面统计数据以及Vip信息
        /// </summary>
        [RyEnumExplain("获得用户的统计数据")]
        public static readonly McLogicCode UserInfoStatistics_GetUserStatistics;
        /// <summary>
        /// 获取某个用户的统计数据
        /// </summary>
        [RyEnumExplain("获得其他用户的统计数据")]
        public static readonly McLogicCode UserInfoStatistics_GetTargetStatistics;




        /// <summary>
        /// 进入实时对战模块
        /// </summary>
        [RyEnumExplain("进入实时对战模块")]
        public static readonly McLogicCode RuntimeFight_Enter;
        /// <summary>
        /// 发起实时对战
        /// </summary>
        [RyEnumExplain("发起实时对战")]
        public static readonly McLogicCode RuntimeFight_Sponsor;
        /// <summary>
        /// 创建战斗房间
        /// </summary>
        [RyEnumExplain("创建对战房间")]
        public static readonly McLogicCode RuntimeFight_CreateRoom;
        /// <summary>
        /// 创建立战斗房间以广播的形式告知客户端
        /// </summary>
        [RyEnumExplain("新的战斗房间被创建")]
        public static readonly McLogicCode RuntimeFight_NewFightRoomCreated;
        /// <summary>
        /// 客户端通过 NewFightRoomCreated 知会后申请进入战斗房间
        /// </summary>
        [RyEnumExplain("进入战斗房间")]
        public static readonly McLogicCode RuntimeFight_EnterRoom;
        /// <summary>
        /// 离开战斗房间逻辑码
        /// </summary>
        [RyEnumExplain("离开战斗房间")]
        public static readonly McLogicCode RuntimeFight_LeaveRoom;
        /// <summary>
        /// 战斗房间回收后通知客户端逻辑码
        /// </summary>
        [RyEnumExplain("战斗房间被回收")]
        public static readonly McLogicCode RuntimeFight_FightRoomRecycled;
        /// <summary>
        /// 战斗房间数据改变逻辑码
        /// </summary>
        [RyEnumExplain("房间成员及数据改变")]
        public static readonly McLogicCode RuntimeFight_RoomChanged;
        /// <summary>
        /// 战斗房间查询
        /// </summary>
        [RyEnumExplain("战斗房间查询")]
        public static readonly McLogicCode RuntimeFight_FightRoomQuery;
        /// <summary>
        /// 客户端战斗准备已就绪逻辑码
        /// </summary>
        [RyEnumExplain("当房间处于准备状态时用户准备OK")]
        public static readonly McLogicCode RuntimeFight_InPrepareReady;
        /// <summary>
        /// 所有用户都已准备就绪逻辑码
        /// </summary>
        [RyEnumExplain("所有用户都已准备就绪")]
        public static readonly McLogicCode RuntimeFight_AllUserReady;



        /// <summary>
        /// 禁止在战斗状态下离开房间逻辑码
        /// </summary>
        [RyEnumExplain("禁止在战斗状态下离开房间")]
        public static readonly McLogicCode RuntimeFight_ForbidExitInFightState;
        /// <summary>
        /// 房主退房间倒计时结束后离开房间的逻辑码
        /// </summary>
        [RyEnumExplain("房主已强制退出房间回收")]
        public static readonly McLogicCode RuntimeFight_HostIsExited;
        /// <summary>
        /// 非房主的挑战玩家退房间倒计时结束后离开房间的逻辑码
        /// </summary>
        [RyEnumExplain("非房主的挑战玩家已强制退出")]
        public static readonly McLogicCode RuntimeFight_NotHostIsExited;
        /// <summary>
        /// 房主点击开始战斗时玩家可能已经离场了，所以需要确认后告知客户端逻辑码
        /// </summary>
        [RyEnumExplain("房主点击开始战斗")]
        public static readonly McLogicCode RuntimeFight_StartFightByHost;
        /// <summary>
        /// 客户端战斗准备已就绪逻辑码
        /// </summary>
        [RyEnumExplain("客户端战斗准备已就绪")]
        public static readonly McLogicCode RuntimeFight_FightReadyed;
        /// <summary>
        /// 实时对战倒计时3,2,1哪个倒计时后所有用户都生成了自己的魔方
        /// </summary>
        [RyEnumExplain("实时对战倒计时")]
        public static readonly McLogicCode RuntimeFight_CountDown;
        /// <summary>
        /// 请求匹配逻辑码
        /// </summary>
        [RyEnumExplain("请求匹配")]
        public static readonly McLogicCode RuntimeFight_RequireMatch;
        /// <summary>
        /// 匹配完成逻辑码
        /// </summary>
        [RyEnumExplain("匹配完成")]
        public static readonly McLogicCode RuntimeFight_MatchCompleted;
        /// <summary>
        /// 匹配失败逻辑码
        /// </summary>
        [RyEnumExplain("匹配失败")]
        public static readonly McLogicCode RuntimeFight_MatchFaild;
        /// <summary>
        /// 开始战斗逻辑码
        /// </summary>
        [RyEnumExplain("开始战斗")]
        public static readonly McLogicCode RuntimeFight_FightStart;
        /// <summary>
        /// 角度更新
        /// </summary>
        [RyEnumExplain("视角更新")]
        public static readonly McLogicCode RuntimeFight_AngleUpdate;
        /// <summary>
        /// 用户状态更新
        /// </summary>
        [RyEnumExplain("状态更新")]
        public static readonly McLogicCode RuntimeFight_StateUpdate;
        /// <summary>
        /// 初始魔方路径提交并重新下发逻辑码
        /// </summary>
        [RyEnumExplain("魔方初始化初级数据提交")]
        public static readonly McLogicCode RuntimeFight_SubmitInitPath;
        /// <summary>
        /// 用户完成了当前魔方逻辑码
        /// </summary>
        [RyEnumExplain("用户完成魔方")]
        public static readonly McLogicCode RuntimeFight_CompleteMc;
        /// <summary>
        /// 有用户已经完成魔方逻辑码
        /// </summary>
        [RyEnumExplain("有用户完成了魔方")]
        public static readonly McLogicCode RuntimeFight_HasUserCompletedMc;
        /// <summary>
        /// 又用户离开房间逻辑码
        /// </summary>
        [RyEnumExplain("有用户离开了房间战斗房间状态")]
        public static readonly McLogicCode RuntimeFight_HasUserLeaveInFight;
        /// <summary>
        /// 实时对战结束逻辑码
        /// </summary>
        [RyEnumExplain("实时对战已结束")]
        public static readonly McLogicCode RuntimeFight_FightOver;



        /// <summary>
        /// 自制公式提交逻辑码
        /// </summary>
        [RyEnumExplain("提交自制公式")]
        public static readonly McLogicCode CustomFormula_Submit;

        /// <summary>
        /// 管理员创建却自制公式
        /// </summary>
        [RyEnumExplain("管理员提交公式")]
        public static readonly McLogicCode CustomFormula_SubmitByAdmin;

        /// <summary>
        /// 管理员创建额外公式
        /// </summary>
        [RyEnumExplain("管理员提交经典关卡公式")]
        public static readonly McLogicCode CustomFormula_ExtraClassicSubmitByAdmin;
        /// <summary>
        /// 查询额外的公式
        /// </summary>
        [RyEnumExplain("经典关卡额外公式查询")]
        public static readonly McLogicCode CustomFormula_ExtraClassicQuery;


        /// <summary>
        /// 自制公式查询逻辑码
        /// </summary>
        [RyEnumExplain("查询自制公式")]
        public static readonly McLogicCode CustomFormula_Query;
        /// <summary>
        /// 管理员查看全部的公式
        /// </summary>
        [RyEnumExplain("需要审核公式查询")]
        public static readonly McLogicCode CustomFormula_QueryByAdmin;

        /// <summary>
        /// 更改是否公开状态
        /// </summary>
        [RyEnumExplain("更改是否公开状态")]
        public static readonly McLogicCode CustomFormula_ChangeOpen;

        /// <summary>
        /// 更改公式状态 
        /// </summary>
        [RyEnumExplain("更改是否公开状态")]
        public static readonly McLogicCode CustomFormula_ChangeStatus;
        /// <summary>
        /// 管理员将公式设为已审核状态
        /// </summary>
        [RyEnumExplain("管理员变更公式状态")]
        public static readonly McLogicCode CustomFormula_ChangeStatusByAdmin;

        /// <summary>
        /// 请求录制公式的逻辑码
        /// </summary>
        [RyEnumExplain("请求进入公式录制")]
        public static readonly McLogicCode CustomFormula_RequestEnterTranscribe;
        /// <summary>
        /// 请求购买次数的逻辑码
        /// </summary>
        [RyEnumExplain("请求购买次数")]
        public static readonly McLogicCode CustomFormula_RequestBuyTranscribeCount;
        /// <summary>
        /// 自制关卡点赞与否
        /// </summary>
        [RyEnumExplain("设定点赞与否")]
        public static readonly McLogicCode CustomFormula_SetGoodMark;
        /// <summary>
        /// 请求自制公式列表
        /// </summary>
        [RyEnumExplain("请求进入自制公式")]
        public static readonly McLogicCode CustomFormula_RequestEnterCustomFormula;

        /// <summary>
        /// 管理员上传公式缩略图
        /// </summary>
        [RyEnumExplain("管理员上传系统公式图片")]
        public static readonly McLogicCode CustomFormula_AdminUpLoadSystemFormulaIMG;

        /// <summary>
        /// 管理员拷贝制作公式到经典关卡下
        /// </summary>
        [RyEnumExplain("管理员将原本是自制公式的公式复制到经典关卡公式里面")]
        public static readonly McLogicCode CustomFormula_AdminMoveCustomformulaToExtraClassic;




        /// <summary>
        /// 请求获取闪光任务以及奖励
        /// </summary>
        [RyEnumExplain("请求获取新手任务奖励")]
        public static readonly McLogicCode Quest_RequestGetFlash;
        /// <summary>
        /// 请求获取成长任务关于魔方的任务的完成情况以及奖励
        /// </summary>
        [RyEnumExplain("请求获取成长任务-有关魔方奖励")]
        public static readonly McLogicCode Quest_RequestGetGrowUpAboutMc;
        /// <summary>
        /// 请求获取成长任务关于等级达到的奖励
        /// </summary>
        [RyEnumExplain("请求获取成长任务-达到等级 奖励")]
        public static readonly McLogicCode Quest_RequestGetGrowUpReachLevel;
        /// <summary>
        /// 获取日常任务逻辑码
        /// </summary>
        [RyEnumExplain("请求获取日常任务")]
        public static readonly McLogicCode Quest_RequestGetDaily;

        /// <summary>
        /// 获得活动奖励 逻辑码
        /// </summary>
        [RyEnumExplain("请求获得活动奖励")]
        public static readonly McLogicCode Activity_RequestGetAward;
        /// <summary>
        /// 管理员创建活动
        /// </summary>
        [RyEnumExplain("管理员创建活动")]
        public static readonly McLogicCode Activity_AdminCreatActivity;

        /// <summary>
        /// 获取排位赛数据
        /// </summary>
        [RyEnumExplain("管理员创建活动")]
        public static readonly McLogicCode Activity_GetDareRankMatcingRanking;
        /// <summary>
        /// 管理员创建排位赛活动
        /// </summary>
        [RyEnumExplain("管理员创建排位赛活动")]
        public static readonly McLogicCode Activity_AdminCreatActivity_DareRankingMatch;
        /// <summary>
        /// 管理员查询最后活动结束时间
        /// </summary>
        [RyEnumExplain("管理员查询最后的活动结束时间")]
        public static readonly McLogicCode Activity_AdminGetLastActivityEndTime;




        /// <summary>
        /// 系统邮件获取奖励
        /// </summary>
        [RyEnumExplain("系统邮件-获取奖励")]
        public static readonly McLogicCode SystemMail_GetAward;
        /// <summary>
        /// 系统邮件自动获取
        /// </summary>
        [RyEnumExplain("系统邮件-自动获取奖励")]
        public static readonly McLogicCode SystemMail_AutoGet;

        /// <summary>
        /// 系统邮件已经阅读阅读
        /// </summary>
        [RyEnumExplain("系统邮件-已经阅读")]
        public static readonly McLogicCode SystemMail_BeenRead;
        /// <summary>
        /// 系统邮件装置管理员新增系统邮件计划
        /// </summary>
        [RyEnumExplain("管理员新增邮件计划")]
        public static readonly McLogicCode SystemMail_AdminAddMailPlan;
        /// <summary>
        /// 管理员查看所有邮件
        /// </summary>
        [RyEnumExplain("管理员查看所有邮件")]
        public static readonly McLogicCode SystemMail_AdminCheckAllPlan;
        /// <summary>
        /// 系统邮件详细数据变更
        /// </summary>
        [RyEnumExplain("管理员要求重新加载系统邮件字典")]
        public static readonly McLogicCode SystemMail_AdminReRead;
        /// <summary>
        /// 系统邮件装置删除所有已经读完的系统邮件
        /// </summary>
        [RyEnumExplain("删除已经读过的邮件")]
        public static readonly McLogicCode SystemMail_DeleteBeenReadSystemMail;
        /// <summary>
        /// 删除一个已经阅读过的邮件
        /// </summary>
        [RyEnumExplain("删除一个系统邮件")]
        public static readonly McLogicCode SystemMail_DeleteSingleMail;


        /// <summary>
        /// 使用道具
        /// </summary>
        [RyEnumExplain("系统邮件-已经阅读")]
        public static readonly McLogicCode Item_Use;
        /// <summary>
        /// 获得用户所有道具
        /// </summary>
        [RyEnumExplain("获取用户所有道具")]
        public static readonly McLogicCode Item_GetAllItem;
        /// <summary>
        /// 管理员获取每种道具3个
        /// </summary>
        [RyEnumExplain("管理员获取所有道具各3个")]
        public static readonly McLogicCode Item_AdminGetAllItem;
        /// <summary>
        /// 管理员设定价格表
        /// </summary>
        [RyEnumExplain("管理员设定价格表")]
        public static readonly McLogicCode Item_AdminSetPrice;

        /// <summary>
        /// 管理员从老表中将数据写入到新表
        /// </summary>
        [RyEnumExplain("管理员从老表将数据初始化")]
        public static readonly McLogicCode Item_AdminInitAllTableFromOldData;
        /// <summary>
        /// 管理检查搬运数据后的重复
        /// </summary>
        [RyEnumExplain("管理员检查搬运数据后的重复")]
        public static readonly McLogicCode Item_AdminCheckRepetOldData;

        /// <summary>
        /// 购买不可见道具
        /// </summary>
        [RyEnumExplain("购买不可见道具")]
        public static readonly McLogicCode Item_BuyInvisibleItem;

        /// <summary>
        /// 使用不可见道具
        /// </summary>
        [RyEnumExplain("使用不可见道具")]
        public static readonly McLogicCode Item_UseInvisibleItem;


        /// <summary>
        /// 用户将道具卖给系统
        /// </summary>
        [RyEnumExplain("道具卖回给系统")]
        public static readonly McLogicCode Item_SellToSystem;

        /// <summary>
        /// 管理员新增公告
        /// </summary>
        [RyEnumExplain("管理员新增公告")]
        public static readonly McLogicCode Notice_AdminAdd;

        /// <summary>
        /// 管理员查看所有
        /// </summary>
        [RyEnumExplain("管理员查看所有")]
        public static readonly McLogicCode Notice_AdminGetAll;

        #endregion



        #region 构造与索引创建
        /// <summary>
        /// Lets a subclass give an explicit ushort index along with the name and explanation. Every
        /// assignment in the static constructor uses the two-argument form instead, so those
        /// entries get no index from this class. Because the constructors are protected, new codes
        /// can only be created by this class or by a subclass.
        /// </summary>
        protected McLogicCode(ushort index,string name, string instanceEnumExplain) : base(index, name, instanceEnumExplain) { }
        /// <summary>
        /// This is the form used for every entry in the static constructor. It passes no index, so
        /// any number an entry carries is assigned inside the RyLogicCode base constructor rather
        /// than here.
        /// </summary>
        protected McLogicCode(string name, string instanceEnumExplain) : base(name, instanceEnumExplain) { }
        /// <summary>
        /// This is the parameterless form, and StaticInit is the only code in this class that uses
        /// it. It sets no name or explanation here and relies entirely on the base type's default
        /// constructor.
        /// </summary>
        protected McLogicCode() { }

        /// <summary>
        /// 静态构造函数
        /// </summary>
        static McLogicCode()
        {
            #region 简单标量
            // The runtime runs this static constructor once, before the first use of any static
            // member and before the first instance is created. It is the only place the static
            // readonly fields above can be assigned. A field declared above with no assignment
            // here would stay null, because nothing else in the class writes these fields. If any
            // construction throws, the type fails to initialise, and every later use of
            // McLogicCode throws TypeInitializationException.
            Login_ConfigByServer = new McLogicCode("Login_ConfigByServer", "从服务器获取运行时配置信息");
            // The login entries run in the same order as their field declarations. The blank lines
            // between groups carry no meaning; only the order of the statements decides which
            // instance is constructed first.
            Login_Notice = new McLogicCode("Login_Notice", "获取公告");
            Login_Login = new McLogicCode("Login_Login", "登录");
            Login_Register = new McLogicCode("Login_Register", "注册");
            // The explanation passed here is a separate copy of the attribute text on the field.
            // Editing one string leaves the other unchanged, so code reading the attribute and
            // code reading the instance can see different wording.
            Login_EnterGame = new McLogicCode("Login_EnterGame", "进入游戏并下发进入游戏所需的所有数据");
            Login_OffLine = new McLogicCode("Login_OffLine", "用户离线");
            // This is the last of the Login-prefixed entries. Its name string repeats the field
            // name exactly, as the other entries of this group do.
            Login_NewVersionContent = new McLogicCode("Login_NewVersionContent", "获取新版本更新内容");

            // Heartbeat and periodic Loop entries begin here. Each one is an ordinary instance
            // like the login codes; the constructor treats none of them specially.
            Heartbeat_Alive = new McLogicCode("Heartbeat_Alive", "心跳连接保持确认");
            Loop_Update = new McLogicCode("Loop_Update", "循环周期数据更新");
            Loop_Notice = new McLogicCode("Loop_Notice", "获取实时公告");
            // The attribute on this field is its only declared description, so this constructor
            // argument is the sole runtime copy of that text held by the instance.
            Loop_AllUserNotice = new McLogicCode("Loop_AllUserNotice", "获取所有用户公告");

            // The WxPay-prefixed pair starts here. It is kept separate from the Shop entry further
            // down that also refers to the same payment in its field name.
            WxPay_RequestVerifyOrder = new McLogicCode("WxPay_RequestVerifyOrder", "请求核对订单支付情况");

            // This is the second WxPay entry. Its explanation describes the customer having
            // already seen the goods of these orders.
            WxPay_HaveSeenOrders = new McLogicCode("WxPay_HaveSeenOrders", "客户已经看过这些订单的货物");

            // Mail entries start here and run through the admin send entry below. All of them go
            // through the same two-argument constructor.
            Mail_AllMailData = new McLogicCode("Mail_AllMailData", "请求所有邮件数据");

            Mail_SendMail = new McLogicCode("Mail_SendMail", "发送邮件");

            // This entry and the one after it cover collecting goods from one mail and from all
            // mails, according to their explanation strings.
            Mail_GetGoods = new McLogicCode("Mail_GetGoods", "领取邮件中包含的物品");

            Mail_AutoGetAllGoods = new McLogicCode("Mail_AutoGetAllGoods", "一键领取所有邮件中的物品");

            // This entry marks a mail as read. The next entry acts on every mail already read.
            Mail_SetMailBeenRead = new McLogicCode("Mail_SetMailBeenRead", "邮件已经读取");

            // Its explanation describes setting read mails to no longer be sent down. That is a
            // status change, even though the field name says Delete.
            Mail_DeleteAllBeenRead = new McLogicCode("Mail_DeleteAllBeenRead", "所有已经阅读过的邮件设为不下发");

            // This is the admin-side mail send. It is built the same way as the user entries, so
            // nothing in this class separates admin codes from user codes.
            Mail_SendMailByAdmin = new McLogicCode("Mail_SendMailByAdmin", "系统管理员发送邮件");



            // Friend-prefixed entries begin here. They cover listing, recommending, adding,
            // deleting, searching and answering friend applications.
            Friend_AllFriend = new McLogicCode("Friend_AllFriend", "请求所有好友数据");

            Friend_RecommendFriend = new McLogicCode("Friend_RecommendFriend", "请求好友推荐数据");

            Friend_AddFriend = new McLogicCode("Friend_AddFriend", "添加好友");

            Friend_DeleteFriend = new McLogicCode("Friend_DeleteFriend", "删除好友");

            // This entry lists pending friend applications. The accept and refuse entries below
            // act on those applications.
            Friend_AllFriendApply = new McLogicCode("Friend_AllFriendApply", "请求所有好友申请数据");

            // The name string keeps the field's spelling exactly, so the instance's name reads
            // Friend_SeachFriend just as the field does.
            Friend_SeachFriend = new McLogicCode("Friend_SeachFriend", "搜索好友");
            // Accept and refuse are separate codes rather than one code with a flag. Each one gets
            // its own instance.
            Friend_AcceptApply = new McLogicCode("Friend_AcceptApply", "接受好友申请");
            Friend_RefuseApply = new McLogicCode("Friend_RefuseApply", "拒绝好友申请");

            // TaskDay-prefixed entries begin here, starting with the request for every daily task
            // record.
            TaskDay_AllRecord = new McLogicCode("TaskDay_AllRecord", "请求所有的每日任务数据");
            // This entry updates the completion count of a daily task. Its explanation string
            // matches the attribute on the field.
            TaskDay_UpdateCompleteCount = new McLogicCode("TaskDay_UpdateCompleteCount", "更新任务完成次数");

            // This entry covers the static daily-task data. It is declared after the per-user
            // record entries, and construction follows the same order.
            TaskDay_StaticTaskDay = new McLogicCode("TaskDay_StaticTaskDay", "请求所有的静态每日任务数据");

            // The name keeps the field's own spelling, TaskDay_GetTaskReword.
            TaskDay_GetTaskReword = new McLogicCode("TaskDay_GetTaskReword", "领取任务奖励");

            // User-prefixed entries begin here, starting with the user's extended data.
            User_GetUserExtend = new McLogicCode("User_GetUserExtend", "请求用户扩展数据");

            // The explanation of this entry speaks of automatic stamina recovery.
            User_UpdateStamina = new McLogicCode("User_UpdateStamina", "更新用户体力自动恢复");
            // The password reset is split into a request code and a separate reset code on the
            // next statement.
            User_RequestReset = new McLogicCode("User_RequestReset", "请求重设密码");
            User_ResetPassword = new McLogicCode("User_ResetPassword", "重设密码");

            // Profile submission starts here. The email, nationality and nickname entries that
            // follow each get a code of their own.
            User_InfoSubmit = new McLogicCode("User_InfoSubmit", "用户资料提交");

            User_EmailSubmit = new McLogicCode("User_EmailSubmit", "邮箱提交");
            // The nationality submit sits between the email and nickname submits, in declaration
            // order.
            User_NationalitySubmit = new McLogicCode("User_NationalitySubmit", "国籍提交");
            User_NickNameSubmit = new McLogicCode("User_NickNameSubmit", "昵称提交");

            // This entry is a system help request. Like every entry, it takes only a name and an
            // explanation.
            User_SystemHelp = new McLogicCode("User_SystemHelp", "请求系统帮助");

            // This entry changes the avatar. Later entries cover going back to the third-party
            // avatar and listing owned avatars.
            User_UpdateHead = new McLogicCode("User_UpdateHead", "更换头像");

            // This entry requests viewing a formula. The CustomFormula entries further down are a
            // separate group with their own prefix.
            User_WatchFormula = new McLogicCode("User_WatchFormula", "请求查看公式");

            // This is the new-player gift request, built like every other entry.
            User_GetNewPlayerGift = new McLogicCode("User_GetNewPlayerGift", "获取新手礼包");

            // The name keeps the field's spelling, User_BackToThridHead, unchanged.
            User_BackToThridHead = new McLogicCode("User_BackToThridHead", "用回3方头像");

            // This entry lists avatars the user already owns. The missing space before the equals
            // sign does not matter to the compiler.
            User_GetOwnedHead= new McLogicCode("User_GetOwnedHead", "获取已经拥有的头像");

            // Its explanation says this entry sets the state of two popups in classic mode.
            User_SetClassicPopMcDescShowState= new McLogicCode("User_SetClassicPopMcDescShowState", "设定经典模式两个弹窗的状态");

            // Billboard entries begin here, starting with the world leaderboard.
            Billboard_WorldBillboardData = new McLogicCode("Billboard_WorldBillboardData", "请求世界排行榜数据");

            // This entry requests the leaderboard range around the user's own rank, according to
            // the field's summary.
            Billboard_SelfBillboardData = new McLogicCode("Billboard_SelfBillboardData", "请求自身范围的排行榜数据");


            // This entry is the leaderboard for a given cube. The entry after it covers the world
            // and friends leaderboards.
            Billboard_McBillboardData = new McLogicCode("Billboard_McBillboardData", "请求指定魔方的排行榜数据");
            Billboard_UserLevelBillboardData = new McLogicCode("Billboard_UserLevelBillboardData", "请求世界和好友排行榜数据");

            // This is the last Billboard entry. Its field summary speaks of world and own
            // total-score ranking.
            Billboard_GetWorldAndSelf= new McLogicCode("Billboard_GetWorldAndSelf", "段卫分排行榜数据");


            // This is the only CheckIn entry. It stands alone between the Billboard and Pass
            // groups.
            CheckIn_CheckIn = new McLogicCode("CheckIn_CheckIn", "请求签到");




            // Pass-prefixed entries start here, with the end of a cube level. Entering a level and
            // the last-game data follow.
            Pass_Over = new McLogicCode("Pass_Over", "魔方闯关结束");

            Pass_EnterLevel = new McLogicCode("Pass_EnterLevel", "请求进入魔方关卡");
            // This entry requests the last game data of a given cube. The next entry updates the
            // currently selected cube.
            Pass_LastMcData = new McLogicCode("Pass_LastMcData", "请求指定魔方的上次游戏数据");
            Pass_UpdateLastMc = new McLogicCode("Pass_UpdateLastMc", "更新当前选择魔方数据");

            // This entry requests opponent matching data within the Pass group. It is separate
            // from the RuntimeFight matching entries further down.
            Pass_ReqMateData = new McLogicCode("Pass_ReqMateData", "请求匹配对手数据");

            // Purchase-related Pass entries begin here: passing a level after buying, then buying
            // time, steps and archive slots.
            Pass_DarePassAfterBuy = new McLogicCode("Pass_DarePassAfterBuy", "购买步数和时间后请求通关");
            Pass_BuySpendTime = new McLogicCode("Pass_BuySpendTime", "购买时间");
            Pass_BuySpendStep = new McLogicCode("Pass_BuySpendStep", "购买步数");
            Pass_BuyArchiveSlot = new McLogicCode("Pass_BuyArchiveSlot", "购买存档槽位");
            // The archive entries cover adding or updating an archive and querying archive
            // records.
            Pass_AddOrUpdateArchive = new McLogicCode("Pass_AddOrUpdateArchive", "增加或更新存档");
            Pass_ArchiveQuery = new McLogicCode("Pass_ArchiveQuery", "存档记录查询");
            // This entry queries the cubes the user owns. The next entry claims a free cube.
            Pass_OwnMcQuery = new McLogicCode("Pass_OwnMcQuery", "拥有魔方查询");
            Pass_GetFreeMc = new McLogicCode("Pass_GetFreeMc", "获取免费魔方");




            // Shop entries begin here. The second one is named after a completed WeChat payment.
            Shop_Exchange = new McLogicCode("Shop_Exchange", "请求货币兑换");
            Shop_RequestGetGoodsAfterWxPay = new McLogicCode("Shop_RequestGetGoodsAfterWxPay", "请求获取微信支付成功后的商品");




            // Fight-prefixed entries cover entering, sponsoring, accepting, refusing and
            // completing a challenge. They are distinct from the RuntimeFight group further down.
            Fight_Enter = new McLogicCode("Fight_Enter", "进入对战关卡");
            Fight_Sponsor = new McLogicCode("Fight_Sponsor", "发起对战请求");
            Fight_Accept = new McLogicCode("Fight_Accept", "接受对战请求");
            Fight_Refuse = new McLogicCode("Fight_Refuse", "拒绝对战请求");
            Fight_Completed = new McLogicCode("Fight_Completed", "对战完成");

            // This entry asks whether a challenge record involving the current user exists. The
            // next entry marks a record as viewed on the client.
            Fight_QueryRecord = new McLogicCode("Fight_QueryRecord", "查询是否有当前用户的对战请求记录");
            Fight_MarkProcessed = new McLogicCode("Fight_MarkProcessed", "标记当前已在客户端查看过的战斗记录");

            // The name keeps the field's spelling, Fight_Histroy, unchanged.
            Fight_Histroy = new McLogicCode("Fight_Histroy", "已完成的历史对战记录");

            // Its explanation describes quitting a fight being judged a loss.
            Fight_Quit = new McLogicCode("Fight_Quit", "对战退出判负");





            // This is the only Feedback entry, for submitting user feedback.
            Feedback_Submit = new McLogicCode("Feedback_Submit", "提交用户反馈");





            // The name keeps the field's spelling, GamStatus_Trigger, unchanged.
            GamStatus_Trigger = new McLogicCode("GamStatus_Trigger", "触发游戏行为");



            // Guide entries cover reading, updating and resetting the new-player guide completion
            // data.
            Guide_CompleteData = new McLogicCode("Guide_CompleteData", "获取用户新手引导完成数据");
            Guide_Update = new McLogicCode("Guide_Update", "更新用户新手引导完成数据");
            Guide_Reset = new McLogicCode("Guide_Reset", "重置新手引导");



            // The DevelopTest entries are constructed unconditionally, like all others. Nothing in
            // this class restricts them to any build or environment.
            DevelopTest_DeleteUser = new McLogicCode("DevelopTest_DeleteUser", "清除一个用户的数据库数据");
            DevelopTest_ABCatalog = new McLogicCode("DevelopTest_ABCatalog", "获取当前的资源目录");

            // CustomHead entries begin here. They cover avatar info, one avatar's binary data, all
            // avatars still to be downloaded, and updates.
            CustomHead_GetAllHeadInfo = new McLogicCode("CustomHead_GetAllHeadInfo", "获取自定义头像数据");

            CustomHead_GetHeadBinary = new McLogicCode("CustomHead_GetHeadBinary", "获取自定义头像二进制数据");
            CustomHead_GetAllHeadBinarys = new McLogicCode("CustomHead_GetAllHeadBinarys", "一次性获取所有需要下载的头像");
            CustomHead_Update = new McLogicCode("CustomHead_Update", "更新头像");


            // This entry returns the current user's statistics. The next entry returns another
            // user's statistics.
            UserInfoStatistics_GetUserStatistics = new McLogicCode("UserInfoStatistics_GetUserStatistics", "获得用户的统计数据");
            UserInfoStatistics_GetTargetStatistics = new McLogicCode("UserInfoStatistics_GetTargetStatistics", "获得其他用户的统计数据");

            // RuntimeFight entries begin here, the largest group in the class. They cover rooms,
            // readiness, matching and the fight itself.
            RuntimeFight_Enter = new McLogicCode("RuntimeFight_Enter", "进入实时对战模块");

            RuntimeFight_Sponsor = new McLogicCode("RuntimeFight_Sponsor", "发起实时对战");

            // Creating a room is its own code. The broadcast that follows tells clients a new room
            // exists.
            RuntimeFight_CreateRoom = new McLogicCode("RuntimeFight_CreateRoom", "创建对战房间");

            RuntimeFight_NewFightRoomCreated = new McLogicCode("RuntimeFight_NewFightRoomCreated", "新的战斗房间被创建");



            // Entering, leaving, recycling, changing and querying a room each get a separate
            // entry.
            RuntimeFight_EnterRoom = new McLogicCode("RuntimeFight_EnterRoom", "进入战斗房间");
            RuntimeFight_LeaveRoom = new McLogicCode("RuntimeFight_LeaveRoom", "离开战斗房间");
            RuntimeFight_FightRoomRecycled = new McLogicCode("RuntimeFight_FightRoomRecycled", "战斗房间被回收");
            RuntimeFight_RoomChanged = new McLogicCode("RuntimeFight_RoomChanged", "房间成员及数据改变");
            RuntimeFight_FightRoomQuery = new McLogicCode("RuntimeFight_FightRoomQuery", "战斗房间查询");
            // This entry is readiness while the room is in its prepare state. The next entry
            // signals that all users are ready.
            RuntimeFight_InPrepareReady = new McLogicCode("RuntimeFight_InPrepareReady", "当房间处于准备状态时用户准备OK");
            RuntimeFight_AllUserReady = new McLogicCode("RuntimeFight_AllUserReady", "所有用户都已准备就绪");

            // The exit-related entries begin here. The first one forbids leaving during a fight;
            // the next two cover the host and a non-host being forced out.
            RuntimeFight_ForbidExitInFightState = new McLogicCode("RuntimeFight_ForbidExitInFightState", "禁止在战斗状态下离开房间");
            RuntimeFight_HostIsExited = new McLogicCode("RuntimeFight_HostIsExited", "房主已强制退出房间回收");
            RuntimeFight_NotHostIsExited = new McLogicCode("RuntimeFight_NotHostIsExited", "非房主的挑战玩家已强制退出");
            // This entry is the host's start request. FightReadyed and CountDown follow it in
            // declaration order.
            RuntimeFight_StartFightByHost = new McLogicCode("RuntimeFight_StartFightByHost", "房主点击开始战斗");
            RuntimeFight_FightReadyed = new McLogicCode("RuntimeFight_FightReadyed", "客户端战斗准备已就绪");
            RuntimeFight_CountDown = new McLogicCode("RuntimeFight_CountDown", "实时对战倒计时");
            // Matching has three entries: the request, completion, and failure.
            RuntimeFight_RequireMatch = new McLogicCode("RuntimeFight_RequireMatch", "请求匹配");
            RuntimeFight_MatchCompleted = new McLogicCode("RuntimeFight_MatchCompleted", "匹配完成");
            // The name keeps the field's spelling, RuntimeFight_MatchFaild, unchanged.
            RuntimeFight_MatchFaild = new McLogicCode("RuntimeFight_MatchFaild", "匹配失败");
            RuntimeFight_FightStart = new McLogicCode("RuntimeFight_FightStart", "开始战斗");
            // Angle and state updates are separate codes, so each kind of update carries its own
            // code.
            RuntimeFight_AngleUpdate = new McLogicCode("RuntimeFight_AngleUpdate", "视角更新");

            RuntimeFight_StateUpdate = new McLogicCode("RuntimeFight_StateUpdate", "状态更新");
            // This entry submits the initial cube path data. Its field summary says the path is
            // sent down again afterwards.
            RuntimeFight_SubmitInitPath = new McLogicCode("RuntimeFight_SubmitInitPath", "魔方初始化初级数据提交");

            // One entry is the user's own completion and the next is the notice that some user has
            // completed. These are two distinct instances.
            RuntimeFight_CompleteMc = new McLogicCode("RuntimeFight_CompleteMc", "用户完成魔方");
            RuntimeFight_HasUserCompletedMc = new McLogicCode("RuntimeFight_HasUserCompletedMc", "有用户完成了魔方");
            RuntimeFight_HasUserLeaveInFight = new McLogicCode("RuntimeFight_HasUserLeaveInFight", "有用户离开了房间战斗房间状态");
            // This is the last RuntimeFight entry, marking the end of the fight.
            RuntimeFight_FightOver = new McLogicCode("RuntimeFight_FightOver", "实时对战已结束");



            // CustomFormula entries begin here, starting with user and admin submission.
            CustomFormula_Submit = new McLogicCode("CustomFormula_Submit", "提交自制公式");
            CustomFormula_SubmitByAdmin = new McLogicCode("CustomFormula_SubmitByAdmin", "管理员提交公式");

            // These two entries are the admin submit and the query for the extra classic-level
            // formulas.
            CustomFormula_ExtraClassicSubmitByAdmin = new McLogicCode("CustomFormula_ExtraClassicSubmitByAdmin", "管理员提交经典关卡公式");
            CustomFormula_ExtraClassicQuery = new McLogicCode("CustomFormula_ExtraClassicQuery", "经典关卡额外公式查询");



            // This is the user query. The next entry is the admin query for formulas needing
            // review.
            CustomFormula_Query = new McLogicCode("CustomFormula_Query", "查询自制公式");
            CustomFormula_QueryByAdmin = new McLogicCode("CustomFormula_QueryByAdmin", "需要审核公式查询");

            // Changing the open state and changing the formula status are separate codes. A third
            // entry lets the admin change the status.
            CustomFormula_ChangeOpen = new McLogicCode("CustomFormula_ChangeOpen", "更改是否公开状态");

            CustomFormula_ChangeStatus = new McLogicCode("CustomFormula_ChangeStatus", "更改公式状态");
            CustomFormula_ChangeStatusByAdmin = new McLogicCode("CustomFormula_ChangeByAdmin", "管理员变更公式状态");

            // Recording has a request-to-enter code and a code for buying more recording attempts.
            CustomFormula_RequestEnterTranscribe = new McLogicCode("CustomFormula_RequestEnterTranscribe", "请求进入公式录制");
            CustomFormula_RequestBuyTranscribeCount = new McLogicCode("CustomFormula_RequestBuyTranscribeCount", "请求购买次数");
            // This entry sets or clears a like mark, according to its explanation.
            CustomFormula_SetGoodMark = new McLogicCode("CustomFormula_SetGoodMark", "设定点赞与否");
            CustomFormula_RequestEnterCustomFormula = new McLogicCode("CustomFormula_RequestEnterCustomFormula", "请求进入自制公式");


            // This is the admin upload of a system formula image. The next entry copies a custom
            // formula into the classic-level formulas.
            CustomFormula_AdminUpLoadSystemFormulaIMG = new McLogicCode("CustomFormula_AdminUpLoadSystemFormulaIMG", "管理员上传系统公式图片");

            CustomFormula_AdminMoveCustomformulaToExtraClassic = new McLogicCode("CustomFormula_AdminMoveCustomformulaToExtraClassic", "管理员将原本是自制公式的公式复制到经典关卡公式里面");

            // Quest entries cover new-player, two growth-task kinds and daily task rewards.
            Quest_RequestGetFlash = new McLogicCode("Quest_RequestGetFlash", "请求获取新手任务奖励");
            Quest_RequestGetGrowUpAboutMc = new McLogicCode("Quest_RequestGetGrowUpAboutMc", "请求获取成长任务-有关魔方奖励");
            Quest_RequestGetGrowUpReachLevel = new McLogicCode("Quest_RequestGetGrowUpReachLevel", "请求获取成长任务-达到等级 奖励");
            Quest_RequestGetDaily = new McLogicCode("Quest_RequestGetDaily", "请求获取日常任务");


            // Activity entries cover claiming an award and the admin-side creation and end-time
            // queries.
            Activity_RequestGetAward = new McLogicCode("Activity_RequestGetAward", "请求获得活动奖励");
            Activity_AdminCreatActivity = new McLogicCode("Activity_AdminCreatActivity", "管理员创建活动");


            Activity_GetDareRankMatcingRanking = new McLogicCode("Activity_GetDareRankMatcingRanking", "获取");
            // This is the admin creation of a ranking-match activity. It is built beside the
            // general activity creation entry.
            Activity_AdminCreatActivity_DareRankingMatch = new McLogicCode("Activity_AdminCreatActivity_DareRankingMatch", "管理员创建排位赛活动");

            Activity_AdminGetLastActivityEndTime = new McLogicCode("Activity_AdminGetLastActivityEndTime", "管理员查询最后的活动结束时间");


            // SystemMail entries begin here. They cover awards, automatic collection, the read
            // state, admin plans and deletion.
            SystemMail_GetAward = new McLogicCode("Mail_SystemMailGetAward", "系统邮件-获取奖励");
            SystemMail_AutoGet = new McLogicCode("SystemMail_AutoGet", "系统邮件-自动获取奖励");
            SystemMail_BeenRead = new McLogicCode("SystemMail_BeenRead", "系统邮件已经阅读");

            // The admin entries add a mail plan, view all plans, and ask for the system mail
            // dictionary to be reloaded.
            SystemMail_AdminAddMailPlan = new McLogicCode("SystemMail_AdminAddMailPlan", "管理员新增邮件计划");
            SystemMail_AdminCheckAllPlan = new McLogicCode("SystemMail_AdminCheckAllPlan", "管理员查看所有邮件");
            SystemMail_AdminReRead = new McLogicCode("SystemMail_AdminReRead", "管理员要求重新加载系统邮件字典");
            // Deleting all read system mail and deleting a single mail are separate entries.
            SystemMail_DeleteBeenReadSystemMail = new McLogicCode("SystemMail_DeleteBeenReadSystemMail", "删除已经读过的邮件");
            SystemMail_DeleteSingleMail = new McLogicCode("SystemMail_DeleteSingleMail", "删除一个系统邮件");

            // Item entries begin here. They cover using items, listing them, admin grants,
            // pricing, data migration, invisible items and selling back.
            Item_Use = new McLogicCode("Item_Use", "使用道具");
            Item_GetAllItem = new McLogicCode("Item_GetAllItem", "获取用户所有道具");
            // Its explanation says the admin gets three of every item.
            Item_AdminGetAllItem = new McLogicCode("Item_AdminGetAllItem", "管理员获取所有道具各3个");

            Item_AdminSetPrice = new McLogicCode("Item_AdminSetPrice", "管理员设定价格表");

            // These two admin entries cover filling the tables from old data and checking
            // duplicates after the move.
            Item_AdminInitAllTableFromOldData = new McLogicCode("Item_AdminInitAllTableFromOldData", "管理员从老表将数据初始化");
            Item_AdminCheckRepetOldData = new McLogicCode("Item_AdminCheckRepetOldData", "管理员检查搬运数据后的重复");

            // Buying and using invisible items are a separate pair from the ordinary Item_Use
            // entry.
            Item_BuyInvisibleItem = new McLogicCode("Item_BuyInvisibleItem", "购买不可见道具");

            Item_UseInvisibleItem = new McLogicCode("Item_UseInvisibleItem", "使用不可见道具");

            // This entry sells an item back to the system.
            Item_SellToSystem = new McLogicCode("Item_SellToSystem", "道具卖回给系统");

            // Notice entries let the admin add a notice and view all notices.
            Notice_AdminAdd = new McLogicCode("Notice_AdminAdd", "管理员新增公告");

            Notice_AdminGetAll = new McLogicCode("Notice_AdminGetAll", "管理员查看所有");
            #endregion
            // Writes a fixed line to standard output each time the type is initialised. That
            // happens once per application domain, after every field above has been assigned.
            Console.WriteLine("static McLogicCode");
        }

        /// <summary>
        /// 静态构造
        /// </summary>
        private static void StaticInit()
        {
            // Creating an instance requires the static constructor to have finished first, so
            // calling this method forces every code above to be built. The instance itself is
            // discarded. Being private, it can only be called from inside this class.
            McLogicCode temp = new McLogicCode();
        }
        #endregion

        #region 类型转换

        /// <summary>
        /// 将ushort显示转换为逻辑码
        /// </summary>
        /// <param name="sourceIndex"></param>
        public static explicit operator McLogicCode(ushort sourceIndex)
        {

            // Reads the value stored under "RyLogicCode" in the shared index dictionary and adds
            // one to form the upper bound. For example, a stored 10 gives 11.
            int last = RyUshortEnum.SonTypeInstanceIndexDictionary["RyLogicCode"] + 1;
            // This narrowing cast is unchecked by default. A stored 65535 gives last 65536, which
            // wraps to 0 here, so only index 0 would pass the comparison below.
            UInt16 last16 = (UInt16)last;
            // The test is strictly greater. With last16 equal to 11, index 12 returns null, while
            // 11 and anything lower go on to the list lookup.
            if (sourceIndex > last16)
            {
                // Returns null rather than throwing, so callers of the explicit cast must check
                // the result before using it.
                return null;
            }
            else
            {
                // Indexes the shared instance list for "RyLogicCode" directly with the received
                // value, with no offset applied.
                RyUshortEnum source = RyUshortEnum.SonTypeInstanceListDictionary["RyLogicCode"][sourceIndex];
                // The as cast yields null instead of throwing when the stored instance is a
                // RyLogicCode but not a McLogicCode. So an index that passed the bound test can
                // still end in null.
                McLogicCode rel = source as McLogicCode;
                return rel;
            }
        }
        /// <summary>
        /// Does the same list lookup as the explicit operator, but without the upper-bound test and
        /// typed as RyLogicCode. It can therefore return base or other-subclass entries that the
        /// operator turns into null, and any index goes straight to the list's indexer.
        /// </summary>
        public static RyLogicCode GetRyLogicCode(ushort sourceIndex)
        {

            RyUshortEnum source = RyUshortEnum.SonTypeInstanceListDictionary["RyLogicCode"][sourceIndex];
            // A RyLogicCode result keeps entries of any subclass. Null comes back only when the
            // stored object is not a RyLogicCode at all.
            RyLogicCode rel = source as RyLogicCode;
            return rel;
        }

        #endregion
    }
}
