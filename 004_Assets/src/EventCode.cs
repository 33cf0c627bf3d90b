/*
 * Defines the game's event identifiers as a class-based enumeration: each public static readonly
 * EventCode field is one event, built from a name string and a Chinese explanation, and grouped by
 * prefix into View, Scene, Data, Logic, RedPoint and Quest regions. C# runs the field initializers
 * in the order they are written, so any work the RyEventCode base constructor does on creation
 * follows this declaration order. The explicit int cast goes the other way. It reads
 * RyUshortEnum's shared tables under the key "RyEventCode" to turn a numeric index back into an
 * instance.
 */
using Rycommon.Attribute;
using Rycommon.BaseType.InheritEnum;
using UnityEngine;
using Rycommon.Data;
using Rycommon.Event;

/// <summary>
/// Subclass of RyEventCode whose instances act as enum members. Every field below is created once,
/// when the class initializes, and is never reassigned, so listeners can compare codes by
/// reference. Most fields carry a RyEnumExplain attribute whose text usually matches the
/// constructor's explanation string. The View region has no such attributes, and a few fields
/// elsewhere lack them too. For those fields, the explanation string passed to the constructor is
/// the only description the code attaches. The name string usually equals the field name, but match
/// on the field itself when subscribing.
/// </summary>
public class EventCode : RyEventCode
{
    /// <summary>
    /// Passes a caller-chosen index to the base constructor together with the name and explanation.
    /// Because the parameter is a ushort, the index is limited to the range 0 to 65535 at compile
    /// time. The constructor is private, so only code inside this class can pick an index this way.
    /// The fields below do not use this overload.
    /// </summary>
    private EventCode(ushort index, string name, string instanceEnumExplain) : base(index, name, instanceEnumExplain) { }
    /// <summary>
    /// Constructor used by every static field in this class. It forwards only the name and the
    /// explanation text, so any index the instance ends up with is not supplied here. Whatever the
    /// base constructor does with these two strings happens once per field, during class
    /// initialization. It runs in the textual order of the declarations, so inserting a field in
    /// the middle places it among its neighbours in that sequence. A field created with an empty
    /// explanation still goes through this same path.
    /// </summary>
    private EventCode(string name, string instanceEnumExplain) : base(name, instanceEnumExplain) { }
    /// <summary>
    /// Parameterless constructor, protected so subclasses can use it; StaticInit below also uses
    /// it. It passes no name or explanation, so the base type's own parameterless constructor
    /// decides the instance's state. Instances made this way are not among the named codes declared
    /// in this class.
    /// </summary>
    protected EventCode() { }

    #region 静态init方法

    /// <summary>
    /// 静态初始化
    /// </summary>
    private static void StaticInit()
    {
        // Builds one throwaway instance through the parameterless constructor and keeps no
        // reference to it. The only visible effect is running that constructor chain, including
        // whatever RyEventCode's parameterless constructor does. The local variable is discarded
        // when the method returns, so nothing here can later be compared against the static
        // fields.
        EventCode instance = new EventCode();
    }

    /// <summary>
    /// Explicit conversion from an int index to an EventCode, written by callers as
    /// (EventCode)someInt. The operator keeps no cache. Each cast reads the upper-limit value and
    /// the instance list from RyUshortEnum again, both under the fixed key "RyEventCode" rather
    /// than this subclass's own name. So the lookup uses whatever those shared tables hold at the
    /// moment of the cast. The result may be null, either when the bound check rejects the index or
    /// when the stored entry is not an EventCode. Callers must check for null before using it.
    /// </summary>
    public static explicit operator EventCode(int sourceIndex)
    {
        //获取索引上限
        int indexUpLimit = (int)(RyUshortEnum.SonTypeInstanceIndexDictionary["RyEventCode"] + 1);
        // The limit is the stored value plus one, and only indexes strictly greater than that
        // limit are rejected. For example, if the dictionary holds 9, the limit is 10: a
        // sourceIndex of 11 returns null, while 10, 9 or 0 continue to the list lookup. The check
        // has no lower bound, so a negative sourceIndex also passes this test and goes to the
        // lookup unchanged.
        if (sourceIndex > indexUpLimit)
        {
            // Returning null is allowed here because EventCode is a reference type. Callers cannot
            // tell this out-of-range case apart from the null that the later as-conversion
            // produces when the stored entry is of another type. Both cases arrive as the same
            // null value.
            return null;
        }
        else
        {
            // Reads the entry at sourceIndex from the list stored under "RyEventCode" and converts
            // it with as. The as operator never throws on a type mismatch: an entry that is not an
            // EventCode, such as a base-type instance or another subclass's member stored under
            // the same key, yields null. The key is a literal string, so renaming the base class
            // without changing this text would make the lookup search under the old name.
            return RyUshortEnum.SonTypeInstanceListDictionary["RyEventCode"][sourceIndex] as EventCode;
        }
    }
    #endregion
    #region 界面
    /// <summary>
    /// ui-打开遮罩
    /// </summary>
    public static readonly EventCode View_OpenMask = new EventCode("View_OpenMask", "打开遮罩视图");
    /// <summary>
    /// ui-打开好友
    /// </summary>
    public static readonly EventCode View_OpenFriend = new EventCode("View_OpenFriend", "打开好友视图");
    /// <summary>
    /// ui-好友返回
    /// </summary>
    public static readonly EventCode View_FriendReturn = new EventCode("View_FriendReturn", "好友视图返回");
    /// <summary>
    /// ui-用户详情返回
    /// </summary>
    public static readonly EventCode View_UserDetailReturn = new EventCode("View_UserDetailReturn", "用户信息视图返回");
    /// <summary>
    /// ui-打开用户详情
    /// </summary>
    public static readonly EventCode View_OpenUserDetail = new EventCode("View_OpenUserDetail", "打开用户信息视图");
    /// <summary>
    /// 离开主视图
    /// </summary>
    public static readonly EventCode View_LeaveMain = new EventCode("View_LeaveMain", "离开主视图");
    /// <summary>
    /// 进入游戏
    /// </summary>
    public static readonly EventCode View_EnterGame = new EventCode("View_EnterGame", "进入游戏");
    /// <summary>
    /// 打开选择魔方视图
    /// </summary>
    public static readonly EventCode View_OpenMcSelect = new EventCode("View_OpenMcSelect", "打开魔方选择视图");
    /// <summary>
    /// 打开邮件视图
    /// </summary>
    public static readonly EventCode View_OpenMail = new EventCode("View_OpenMail", "打开邮件视图");
    /// <summary>
    /// 关闭好友页面
    /// </summary>
    public static readonly EventCode View_FriendOptionReturn = new EventCode("View_FriendOptionReturn", "好友选项视图返回");
    /// <summary>
    /// 返回主页面
    /// </summary>
    public static readonly EventCode View_ReturnMain = new EventCode("View_ReturnMain", "返回主视图");
    /// <summary>
    /// 关闭任务页面
    /// </summary>
    public static readonly EventCode View_TaskReturn = new EventCode("View_TaskReturn", "任务视图返回");
    /// <summary>
    /// 打开赠送界面
    /// </summary>
    public static readonly EventCode View_OpenMailSendGift = new EventCode("View_OpenMailSendGift", "打开赠送视图");
    /// <summary>
    /// 打开排行榜页面
    /// </summary>
    public static readonly EventCode View_OpenBillboard = new EventCode("View_OpenBillboard", "打开排行榜视图");
    /// <summary>
    /// 关闭排行榜页面
    /// </summary>
    public static readonly EventCode View_BillboardRetrun = new EventCode("View_BillboardRetrun", "排行榜视图返回");
    /// <summary>
    /// 打开好友申请视图
    /// </summary>
    public static readonly EventCode View_OpenFriendRequestOption = new EventCode("View_OpenFriendRequestOption", "打开好友申请选项视图");
    /// <summary>
    /// 关闭好友申请视图
    /// </summary>
    public static readonly EventCode View_FriendRequestOptionReturn = new EventCode("View_FriendRequestOptionReturn", "好友申请选项视图返回");
    /// <summary>
    /// 打开任务视图
    /// </summary>
    public static readonly EventCode View_OpenTask = new EventCode("View_OpenTask", "打开任务视图");
    /// <summary>
    /// 打开选项视图
    /// </summary>
    public static readonly EventCode View_OpenOption = new EventCode("View_OpenOption", "打开选项视图");
    /// <summary>
    /// 关闭选项视图
    /// </summary>
    public static readonly EventCode View_OptionReturn = new EventCode("View_OptionReturn", "选项视图返回");
    /// <summary>
    /// 打开签到视图
    /// </summary>
    public static readonly EventCode View_OpenSignup = new EventCode("View_OpenSignup", "打开签到视图");
    /// <summary>
    /// 关闭签到视图
    /// </summary>
    public static readonly EventCode View_SignupReturn = new EventCode("View_SignupReturn", "签到视图返回");
    /// <summary>
    /// 打开商店视图
    /// </summary>
    public static readonly EventCode View_OpenShop = new EventCode("View_OpenShop", "打开商店视图");
    /// <summary>
    /// 关闭商店视图
    /// </summary>
    public static readonly EventCode View_ShopReturn = new EventCode("View_ShopReturn", "商店视图返回");

    /// <summary>
    /// Opens the classic play mode view. No View code in this region has a RyEnumExplain attribute
    /// or an XML summary on these lines. That leaves the constructor's explanation string as the
    /// only description attached to this event. It pairs by name with View_PlayClassicReturn
    /// declared just below.
    /// </summary>
    public static readonly EventCode View_OpenPlayClassic = new EventCode("View_OpenPlayClassic", "打开Play经典模式视图");
    /// <summary>
    /// Counterpart to View_OpenPlayClassic, following the Open/Return naming used across the View
    /// region for showing and closing a view. Its explanation text starts with lowercase "play"
    /// while the opening event uses "Play". Code that compares explanation strings would therefore
    /// see them as different words.
    /// </summary>
    public static readonly EventCode View_PlayClassicReturn = new EventCode("View_PlayClassicReturn", "play经典模式视图关闭");

    /// <summary>
    /// Opens the level-finished view. Its closing counterpart is View_LevelFinishReturn, declared
    /// two lines below. In between sits the challenge difficulty code, which has nothing to do with
    /// this pair.
    /// </summary>
    public static readonly EventCode View_OpenLevelFinish = new EventCode("View_OpenLevelFinish", "打开关卡完成视图");
    /// <summary>
    /// Opens the difficulty selection view for challenge mode. The spelling of the field name and
    /// of its string must be used exactly as written when subscribing. No matching Return code for
    /// this view is declared in this class.
    /// </summary>
    public static readonly EventCode View_OpenChallangeDiffcultyChose = new EventCode("View_OpenChallangeDiffcultyChose", "打开挑战模式难度选择视图");
    /// <summary>
    /// Return counterpart of View_OpenLevelFinish. The explanation calls it a page closing, the
    /// wording several other entries in this file use for closing a view.
    /// </summary>
    public static readonly EventCode View_LevelFinishReturn = new EventCode("View_LevelFinishReturn", "关卡完成页面关闭");
    /// <summary>
    /// Asks the classic play view to reset. Unlike the Open and Return codes around it, this name
    /// does not describe showing or hiding a view; it describes resetting one.
    /// </summary>
    public static readonly EventCode View_PlayClassicReset = new EventCode("View_PlayClassicReset", "重置play视图");
    /// <summary>
    /// Announces a tab change in the shop view. The name is written with underscores between the
    /// words, unlike View_FriendChangeTab, View_BagChangeTab and View_FightChangeTab declared
    /// later. Subscribers must refer to this exact field, because nothing links it to the other
    /// tab-change codes.
    /// </summary>
    public static readonly EventCode View_Shop_Change_Tab = new EventCode("View_Shop_Change_Tab", "商店视图改变标签页");
    /// <summary>
    /// Opens the login page. The login guide toggles (View_LoginGuideActive and
    /// View_LoginGuideUnActive) and the login mode chooser are separate codes further down. This
    /// code does not cover them.
    /// </summary>
    public static readonly EventCode View_OpenLogin = new EventCode("View_OpenLogin", "打开登录页面");
    /// <summary>
    /// Opens the fight view. View_FightReturn two lines below is its closing counterpart by name.
    /// View_FightUpdate, which has neither role, follows a few lines later.
    /// </summary>
    public static readonly EventCode View_OpenFight = new EventCode("View_OpenFight", "打开对战视图");
    /// <summary>
    /// Opens the fight dialog view. By name it pairs with View_FightDialogReturn at the end of this
    /// group, although that code's explanation text speaks of a fight detail view.
    /// </summary>
    public static readonly EventCode View_OpenFightDialog = new EventCode("View_OpenFightDialog", "打开对战询问视图");
    /// <summary>
    /// Return counterpart of View_OpenFight, declared after the dialog code rather than directly
    /// beside its opening event.
    /// </summary>
    public static readonly EventCode View_FightReturn = new EventCode("View_FightReturn", "对战视图返回");
    /// <summary>
    /// Opens the fight-finished view. Like the level-finish pair above, it has its own Return code
    /// on the next line.
    /// </summary>
    public static readonly EventCode View_OpenFightFinish = new EventCode("View_OpenFightFinish", "打开对战完成视图");
    /// <summary>
    /// Return counterpart of View_OpenFightFinish, kept separate from View_FightReturn so the two
    /// views can be closed independently.
    /// </summary>
    public static readonly EventCode View_FightFinishReturn = new EventCode("View_FightFinishReturn", "对战完成视图返回");
    /// <summary>
    /// Signals that the fight view should update. It is the only code in this block that is neither
    /// an Open nor a Return event, so a listener for it does not change which view is shown unless
    /// its own handler does so.
    /// </summary>
    public static readonly EventCode View_FightUpdate = new EventCode("View_FightUpdate", "对战视图更新");
    /// <summary>
    /// Return counterpart, by name, of View_OpenFightDialog. Its explanation text describes a fight
    /// detail view instead. Go by the field when wiring subscribers.
    /// </summary>
    public static readonly EventCode View_FightDialogReturn = new EventCode("View_FightDialogReturn", "对战详情视图返回");
    /// <summary>
    /// 打开反馈视图
    /// </summary>
    public static readonly EventCode View_OpenFeedback = new EventCode("View_OpenFeedback", "打开反馈视图");
    /// <summary>
    /// 打开带确认图的会话视图
    /// </summary>
    public static readonly EventCode View_OpenDialogWithSprite = new EventCode("View_OpenDialogWithSprite", "打开带图片的会话视图");
    /// <summary>
    /// 打开魔方列表视图
    /// </summary>
    public static readonly EventCode View_OpenMcList = new EventCode("View_OpenMcList", "打开魔方列表视图");
    /// <summary>
    /// 打开公告视图
    /// </summary>
    public static readonly EventCode View_OpenNotice = new EventCode("View_OpenNotice", "打开公告视图");
    /// <summary>
    /// 关闭签到试图
    /// </summary>
    public static readonly EventCode View_SignUpReturn = new EventCode("View_SignUpReturn", "关闭签到视图");
    /// <summary>
    /// 打开玩的目标视图
    /// </summary>
    public static readonly EventCode View_OpenPlayTarget = new EventCode("View_OpenPlayTarget", "打开玩的target视图");
    /// <summary>
    /// 打开玩的目标视图 短
    /// </summary>
    public static readonly EventCode View_OpenPlayTargetShort = new EventCode("View_OpenPlayTargetShort", "打开玩的target视图_短");
    /// <summary>
    /// 打开vr魔方融合视图
    /// </summary>
    public static readonly EventCode View_OpenVrRoom = new EventCode("View_OpenVrRoom", "打开VrRoom视图");
    /// <summary>
    /// 打开新手指引视图
    /// </summary>
    public static readonly EventCode View_OpenGuide = new EventCode("View_OpenGuide", "打开新手指引视图");
    /// <summary>
    /// 打开更换头像视图
    /// </summary>
    public static readonly EventCode View_OpenChangeHead = new EventCode("View_OpenChangeHead", "打开更换头像视图");
    /// <summary>
    /// 打开魔方公式视图
    /// </summary>
    public static readonly EventCode View_OpenMcFormula = new EventCode("View_OpenMcFormula", "打开魔方公式视图");
    /// <summary>
    /// 打开实时公告视图
    /// </summary>
    public static readonly EventCode View_OpenLoopNotice = new EventCode("View_OpenLoopNotice", "打开实时公告视图");
    /// <summary>
    /// 打开实时公告视图,无固定部分的
    /// </summary>
    public static readonly EventCode View_OpenLoopNoticeNoFixed = new EventCode("View_OpenLoopNoticeNoFixed", "打开实时公告视图无固定视图版本");
    /// <summary>
    /// 打开公式对话窗
    /// </summary>
    public static readonly EventCode View_OpenFormulaDialog = new EventCode("View_OpenFormulaDialog", "打开购买公式会话窗口");
    /// <summary>
    /// 打开魔方皮肤列表
    /// </summary>
    public static readonly EventCode View_OpenMcSkin = new EventCode("View_OpenMcSkin", "打开魔方皮肤列表");
    /// <summary>
    /// 打开名片视图
    /// </summary>
    public static readonly EventCode View_OpenVisitingCard = new EventCode("View_OpenVisitingCard", "打开名片视图");
    /// <summary>
    /// 打开挑战询问窗口
    /// </summary>
    public static readonly EventCode View_OpenDareBuyDialog = new EventCode("View_OpenDareBuyDialog", "打开挑战询问购买视图");
    /// <summary>
    /// 打开用户所属国家选择视图
    /// </summary>
    public static readonly EventCode View_OpenUserNationality = new EventCode("View_OpenUserNationality", "打开用户国际选择试图");
    /// <summary>
    /// 打开读档视图
    /// </summary>
    public static readonly EventCode View_OpenLoadSlot = new EventCode("View_OpenLoadSlot", "打开读档");
    /// <summary>
    /// 打开存档视图
    /// </summary>
    public static readonly EventCode View_OpenSavedSlot = new EventCode("View_OpenSavedSlot", "打开存档");
    /// <summary>
    /// 打开别人的名片视图
    /// </summary>
    public static readonly EventCode View_OpenOtherVisitingCard = new EventCode("View_OpenOtherVisitingCard", "打开别人的名片视图");
    /// <summary>
    /// 打开购买魔方询问窗口
    /// </summary>
    public static readonly EventCode View_OpenBuyMcDialog = new EventCode("View_OpenBuyMcDialog", "打开购买魔方会话窗口");
    /// <summary>
    /// 打开带有取消句柄的可视化窗口
    /// </summary>
    public static readonly EventCode View_OpenViewDialogWithCancel = new EventCode("View_OpenViewDialogWithCancel", "打开带取消逻辑的会话窗口");
    /// <summary>
    /// 打开魔方详情list
    /// </summary>
    public static readonly EventCode View_OpenViewMcDetailList = new EventCode("View_OpenViewMcDetailList", "打开魔方详情列表视图");
    /// <summary>
    /// 打开对战房间视图
    /// </summary>
    public static readonly EventCode View_OpenViewFightRoomList = new EventCode("View_OpenViewFightRoomList", "打开对战房间列表list");
    /// <summary>
    /// 打开强联网的对战发起者
    /// </summary>
    public static readonly EventCode View_OpenSocketFightRequestDialogSender = new EventCode("View_OpenSocketFightRequestDialogSender", "打开事实对战请求对战会话窗口 发送者版本");
    /// <summary>
    /// 打开强联网对战的对战被接受者
    /// </summary>
    public static readonly EventCode View_OpenSocketFightRequestDialogAccepter = new EventCode("View_OpenSocketFightRequestDialogAccepter", "打开事实对战请求对战会话窗口 接受者版本");
    /// <summary>
    /// 打开强联网对战房间
    /// </summary>
    public static readonly EventCode View_OpenSocketFightRoom = new EventCode("View_OpenSocketFightRoom", "打开一个强联网的对战房间");
    /// <summary>
    /// 打开强联网对战玩视图
    /// </summary>
    public static readonly EventCode View_OpenViewSocketFightMcPlaying = new EventCode("View_OpenViewSocketFightMcPlaying", "强联网对战玩视图");
    
    /// <summary>
    /// 激活 登录视图中的新手指引部分
    /// </summary>
    public static readonly EventCode View_LoginGuideActive = new EventCode("View_LoginGuideActive", "登录视图激活指引");
    /// <summary>
    /// 隐藏 登录视图中的新手指引部分
    /// </summary>
    public static readonly EventCode View_LoginGuideUnActive = new EventCode("View_LoginGuideUnActive", "登录视图隐藏指引");
    /// <summary>
    /// 获得新的魔方视图
    /// </summary>
    public static readonly EventCode View_OpenGetNewMc = new EventCode("View_OpenGetNewMc", "获得新魔方视图");
    /// <summary>
    /// 打开登录模式视图
    /// </summary>
    public static readonly EventCode View_OpenLoginModeChoose = new EventCode("View_OpenLoginModeChoose", "打开登录模式选择视图");
    /// <summary>
    /// 弱联网对战发起挑战视图
    /// </summary>
    public static readonly EventCode View_OpenFightSponsor = new EventCode("View_OpenFightSponsor", "打开弱联网发起挑战视图");
    /// <summary>
    /// 公式录制视图
    /// </summary>
    public static readonly EventCode View_OpenFormulaTranscribe = new EventCode("View_FormulaTranscribe", "打开公式录制视图");
    /// <summary>
    /// 选择颜色
    /// </summary>
    public static readonly EventCode View_OpenPluralityColorCorner = new EventCode("View_OpenPluralityColorCorner", "打开公式录制视图选择颜色");
    /// <summary>
    /// 公式库
    /// </summary>
    public static readonly EventCode View_OpenCustomFormulaDepot = new EventCode("View_OpenCustomFormulaDepot", "打开公式库视图");
    /// <summary>
    /// 管理员修改公式的状态
    /// </summary>
    public static readonly EventCode View_OpenCustomFormulaAdminChangeStatus = new EventCode("View_OpenCustomFormulaAdminChangeStatus", "打开管理员修改他人公式状态视图");
    /// <summary>
    /// 观看公式
    /// </summary>
    public static readonly EventCode View_OpenCustomFormula = new EventCode("View_OpenCustomFormula", "打开观看自制公式视图");
    /// <summary>
    /// 录制公式的次数商品
    /// </summary>
    public static readonly EventCode View_OpenCustomFormulaTrianscribePriceList = new EventCode("View_OpenCustomFormulaTrianscribePriceList", "打开录制公式次数商品展示视图");
    /// <summary>
    /// 邮箱玩家发送的详情
    /// </summary>
    public static readonly EventCode View_OpenSendMailContent = new EventCode("View_OpenSendMailContent", "玩家发送邮件详情视图");
    /// <summary>
    /// 邮箱的展示物品详情
    /// </summary>
    public static readonly EventCode View_OpenMailContent = new EventCode("View_OpenMailContent", "邮件详情视图");
    /// <summary>
    /// 系统邮箱物品详情
    /// </summary>
    public static readonly EventCode View_OpenSystemMailContent = new EventCode("View_OpenSystemMailContent", "系统邮件详情视图");
    /// <summary>
    /// 获得商品的视图展示
    /// </summary>
    public static readonly EventCode View_OpenShowGetGoods = new EventCode("View_OpenShowGetGoods", "支付后展示获取物品视图");
    /// <summary>
    /// 支付渠道选择视图
    /// </summary>
    public static readonly EventCode View_OpenPayChannelChoose = new EventCode("View_OpenPayChannelChoose", "支付渠道选择视图");
    /// <summary>
    /// 新手礼包支付视图
    /// </summary>
    public static readonly EventCode View_OpenNewPlayerGift = new EventCode("View_OpenNewPlayerGift", "新手礼包视图");
    /// <summary>
    /// 对战目标视图
    /// </summary>
    public static readonly EventCode View_OpenPlayTargetFight = new EventCode("View_OpenPlayTargetFight", "对战目标视图");
    /// <summary>
    /// 好友视图改变标签页
    /// </summary>
    public static readonly EventCode View_FriendChangeTab = new EventCode("View_FriendChangeTab", "好友视图变更tab");
    /// <summary>
    /// 活动的视图
    /// </summary>
    public static readonly EventCode View_OpenActivity = new EventCode("View_OpenActivity", "活动视图");
    /// <summary>
    /// 通用奖励的视图
    /// </summary>
    public static readonly EventCode View_OpenShowAwards = new EventCode("View_OpenShowAwards", "展示获得奖励的通用视图");

    /// <summary>
    /// 打开首冲弹出视图
    /// </summary>
    public static readonly EventCode View_OpenFirstPay = new EventCode("View_OpenFirstPay", "首充通知视图");

    /// <summary>
    /// 修改标签页
    /// </summary>
    public static readonly EventCode View_FightChangeTab = new EventCode("View_FightChangeTab", "首充通知视图");

    /// <summary>
    /// 进入主视图出视图后加载的公告
    /// </summary>
    public static readonly EventCode View_OpenNoticeInMain = new EventCode("View_OpenNoticeInMain", "进入主视图后的花式弹公告");

    /// <summary>
    /// 道具会话窗口
    /// </summary>
    public static readonly EventCode View_OpenItemDialog = new EventCode("View_OpenItemDialog", "道具会话窗口");
    /// <summary>
    /// 背包视图
    /// </summary>
    public static readonly EventCode View_OpenBag = new EventCode("View_OpenBag", "背包视图");
    /// <summary>
    /// 背包视图改变标签页
    /// </summary>
    public static readonly EventCode View_BagChangeTab = new EventCode("View_BagChangeTab", "背包视图变更tab");
    /// <summary>
    /// 背包视图-不可见的道具更新
    /// </summary>
    public static readonly EventCode View_BagInvisiableItemUpdate = new EventCode("View_BagInvisiableItemUpdate", "不可见道具更新");
    /// <summary>
    /// 带蓝色背景的会话视图
    /// </summary>
    public static readonly EventCode View_OpenDialogWithBlueBackground = new EventCode("View_OpenDialogWithBlueBackground", "会话视图，蓝色背景版本");
    /// <summary>
    /// 充质活动中的静态图片视图
    /// </summary>
    public static readonly EventCode View_OpenPayActivityNotice = new EventCode("View_OpenPayActivityNotice", "充值活动静态通知视图");
    /// <summary>
    /// 公式录制场景可选的魔方列表
    /// </summary>
    public static readonly EventCode View_OpenMcSkinListForFormulaTranscribe = new EventCode("View_OpenMcSkinListForFormulaTranscribe", "打开专供给公式录制的皮肤列表");
    /// <summary>
    /// 打开排位赛的排行榜
    /// </summary>
    public static readonly EventCode View_OpenDareRankingMatchBillboard = new EventCode("View_OpenDareRankingMatchBillboard", "排位赛的排行榜");
    /// <summary>
    /// 经典模式视图-魔方介绍
    /// </summary>
    public static readonly EventCode View_OpenClassicMcIntroduce = new EventCode("View_OpenClassicMcIntroduce", "经典模式中的魔方介绍");
    /// <summary>
    /// 经典模式视图-某关卡详情解释视图
    /// </summary>
    public static readonly EventCode View_OpenClassicLevelDetail = new EventCode("View_OpenClassicLevelDetail", "经典关卡解释视图");
    /// <summary>
    /// 打开更新视图
    /// </summary>
    public static readonly EventCode View_OpenUpdateGame = new EventCode("View_OpenUpdateGame", "更新视图");
    /// <summary>
    /// 道具展示视图
    /// </summary>
    public static readonly EventCode View_OpenItemShow = new EventCode("View_OpenItemShow", "道具展示视图");
    /// <summary>
    /// 打开公式库视图的时候请求显示loading
    /// </summary>
    public static readonly EventCode View_RequestCustomFormulaDepotOpenLoading = new EventCode("View_RequestCustomFormulaDepotOpenLoading", "请求公式库视图打开loading");
    /// <summary>
    /// 打开背包的时候请求显示loading
    /// </summary>
    public static readonly EventCode View_RequestBagOpenSelfLoading = new EventCode("View_RequestBagOpenSelfLoading", "请求背包打开本身的loading");

    /// <summary>
    /// Raised when a skin is chosen in classic play, as a notice that the target texture should
    /// change. It has no summary and no attribute. Its position at the end of the View region,
    /// after the loading requests, says nothing about when it fires relative to them.
    /// </summary>
    public static readonly EventCode View_PlayClassicChooseSkinChangeTargetTexture = new EventCode("View_PlayClassicChooseSkinChangeTargetTexture", "选择了皮肤通知变更目标图");
    /// <summary>
    /// 无尽模式选择视图
    /// </summary>
    public static readonly EventCode View_OpenPlayEndless = new EventCode("View_OpenPlayEndless", "无尽模式视图");
    #endregion

    #region Scene场景
    /// <summary>
    /// 进入了主场景
    /// </summary>
    [RyEnumExplain("进入主场景")]
    public static readonly EventCode Scene_EnterMain = new EventCode("Scene_EnterMain", "进入主场景");
    /// <summary>
    /// 进入了play
    /// </summary>
    [RyEnumExplain("进入Play场景")]
    public static readonly EventCode Scene_EnterPlay = new EventCode("Scene_EnterPlay", "进入Play场景");
    /// <summary>
    /// 进入了选择关卡
    /// </summary>
    [RyEnumExplain("进入选择魔方关卡场景")]
    public static readonly EventCode Scene_EnterSelectLevel = new EventCode("Scene_EnterSelectLevel", "进入选择魔方关卡场景");
    /// <summary>
    /// 进入场景
    /// </summary>
    [RyEnumExplain("进入场景")]
    public static readonly EventCode Scene_In = new EventCode("Scene_In", "进入场景");
    /// <summary>
    /// 退出场景
    /// </summary>
    [RyEnumExplain("退出场景")]
    public static readonly EventCode Scene_Out = new EventCode("Scene_Out", "退出场景");
    /// <summary>
    /// 进入魔方选择场景
    /// </summary>
    [RyEnumExplain("进入魔方选择场景")]
    public static readonly EventCode Scene_Enter_Mc_Select = new EventCode("Scene_Enter_Mc_Select", "进入魔方选择场景");
    /// <summary>
    /// 进入VrRoom场景
    /// </summary>
    [RyEnumExplain("进入VrRoom场景")]
    public static readonly EventCode Scene_EnterVrRoom = new EventCode("Scene_EnterVrRoom", "进入VrRoom场景");
    /// <summary>
    /// 进入Vr Room场景 游客起始页
    /// </summary>
    [RyEnumExplain("进入登录场景")]
    public static readonly EventCode Scene_EnterVrRoomForLogin = new EventCode("Scene_EnterVrRoomForLogin", "进入登录场景");
    /// <summary>
    /// 进入公式录制场景
    /// </summary>
    [RyEnumExplain("进入公式录制场景")]
    public static readonly EventCode Scene_EnterSceneFormulaTranscribe = new EventCode("Scene_EnterSceneFormulaTranscribe", "进入公式录制场景");
    /// <summary>
    /// 进入自制公式观看场景
    /// </summary>
    [RyEnumExplain("进入自制公式观看场景")]
    public static readonly EventCode Scene_EnterSceneCustomFormula = new EventCode("Scene_EnterSceneCustomFormula", "进入自制公式观看场景");
    /// <summary>
    /// 进入道具展示场景
    /// </summary>
    [RyEnumExplain("进入道具展示场景")]
    public static readonly EventCode Scene_EnterSceneItemShow = new EventCode("Scene_EnterSceneItemShow", "进入道具展示场景");
    /// <summary>
    /// 进入无尽模式场景
    /// </summary>
    [RyEnumExplain("进入道具展示场景")]
    public static readonly EventCode Scene_EnterEndLess = new EventCode("Scene_EnterEndLess", string.Empty);
    #endregion Scene场景

    #region 数据
    /// <summary>
    /// 获取登录拉取数据获取完毕
    /// </summary>
    [RyEnumExplain("进入游戏数据获取完毕")]
    public static readonly EventCode Data_EnterGameCompleted = new EventCode("Data_EnterGameCompleted", "进入游戏数据获取完毕");
    /// <summary>
    /// 请求用户扩展数据
    /// </summary>
    [RyEnumExplain("请求用户扩展数据")]
    public static readonly EventCode Data_UserExtend = new EventCode("Data_UserExtend", "请求用户扩展数据");

    /// <summary>
    /// 获取好友推荐拉取数据成功
    /// </summary>
    [RyEnumExplain("成功获取好友推荐数据")]
    public static readonly EventCode Data_FriendRecommendSuccess = new EventCode("Data_FriendRecommendSuccess", "成功获取好友推荐数据");
    /// <summary>
    /// 请求邮箱的数据
    /// </summary>
    [RyEnumExplain("请求邮件数据")]
    public static readonly EventCode Data_RequestMailData = new EventCode("Data_RequestMailData", "请求邮件数据");
    /// <summary>
    /// 请求好友数据
    /// </summary>
    [RyEnumExplain("请求好友数据")]
    public static readonly EventCode Data_FriendList = new EventCode("Data_FriendList", "请求好友数据");
    /// <summary>
    /// 请求好友推荐数据
    /// </summary>
    [RyEnumExplain("请求好友推荐数据")]
    public static readonly EventCode Data_FriendRecommendList = new EventCode("Data_FriendRecommendList", "请求好友推荐数据");
    /// <summary>
    /// 请求好友申请数据
    /// </summary>
    [RyEnumExplain("请求好友申请数据")]
    public static readonly EventCode Data_FriendRequestList = new EventCode("Data_FriendRequestList", "请求好友申请数据");
    /// <summary>
    /// 请求任务记录数据
    /// </summary>
    [RyEnumExplain("请求任务记录数据")]
    public static readonly EventCode Data_RequestTaskDay = new EventCode("Data_RequestTaskDay", "请求任务记录数据");
    /// <summary>
    /// 循环更新拉数据
    /// </summary>
    [RyEnumExplain("循环更新拉数据")]
    public static readonly EventCode Data_LoopUpdate = new EventCode("Data_LoopUpdate", "循环更新拉数据");
    /// <summary>
    /// 自己三方头像更新拉取—
    /// </summary>
    [RyEnumExplain("自己三方头像更新完毕")]
    public static readonly EventCode Data_SelfHeadComplete = new EventCode("Data_SelfHeadComplete", "自己三方头像更新完毕");
    /// <summary>
    /// 本地自制公式被删除
    /// </summary>
    [RyEnumExplain("本地删除自制公式")]
    public static readonly EventCode Data_CustomFormulaLocalDelete = new EventCode("Data_CustomFormulaLocalDelete", "本地删除自制公式");
    /// <summary>
    /// 本地的自制公式记录发生变更
    /// </summary>
    [RyEnumExplain("本地自制公式数据记录变更")]
    public static readonly EventCode Data_CustomFormulaLocalDataChange = new EventCode("Data_CustomFormulaLocalDataChange", "本地自制公式数据记录变更");
    /// <summary>
    /// 用户所有的道具数据获取成功
    /// </summary>
    [RyEnumExplain("用户获取道具数据成功")]
    public static readonly EventCode Data_GetUserAllItem = new EventCode("Data_GetUserAllItem", "用户获取道具数据成功");
    /// <summary>
    /// 使用完道具后的数据更新
    /// </summary>
    [RyEnumExplain("使用完道具后的数据更新")]
    public static readonly EventCode Data_AfterUseItem = new EventCode("Data_AfterUseItem", "使用完道具后的数据更新");
    /// <summary>
    /// 世界排行榜的数据获取成功
    /// </summary>
    [RyEnumExplain("请求世界排行榜数据")]
    public static readonly EventCode Data_RequestWorldBillboard = new EventCode("Data_RequestWorldBillboard", "请求世界排行榜数据");
    /// <summary>
    /// 自己的排行榜视图-我的位置数据拉取
    /// </summary>
    [RyEnumExplain("请求排行榜我的位置数据")]
    public static readonly EventCode Data_RequestSelfBillboard = new EventCode("Data_RequestSelfBillboard", "请求排行榜我的位置数据");
    /// <summary>
    /// 排行版实时拉取头像
    /// </summary>
    [RyEnumExplain("请求排行榜的自定义头像")]
    public static readonly EventCode Data_RequestBillboardHead = new EventCode("Data_RequestBillboardHead", "请求排行榜的自定义头像");
    /// <summary>
    /// 对战实时拉取头像
    /// </summary>
    [RyEnumExplain("请求对战中的自定义头像")]
    public static readonly EventCode Data_RequestFightHead = new EventCode("Data_RequestFightHead", "请求对战中的自定义头像");

    /// <summary>
    /// Announces shop goods data. Unlike its neighbours in the Data region, it has a RyEnumExplain
    /// attribute but no XML summary; the attribute text is identical to the constructor's
    /// explanation string.
    /// </summary>
    [RyEnumExplain("获取商城商品数据")]
    public static readonly EventCode Data_GetShopGoods = new EventCode("Data_GetShopGoods", "获取商城商品数据");

    /// <summary>
    /// 经典玩法获得关卡的数据
    /// </summary>
    [RyEnumExplain("获得经典关卡数据")]
    public static readonly EventCode Data_GetClassicLevel = new EventCode("Data_GetClassicLevel", "获得经典关卡数据");

    /// <summary>
    /// 获得相机数据
    /// </summary>
    [RyEnumExplain("获得相机数据")]
    public static readonly EventCode Data_GetMcCamera = new EventCode("Data_GetMcCamera", "获得相机数据");

    /// <summary>
    /// 获得自由视角的数据包
    /// </summary>
    [RyEnumExplain("获取FreeView基类")]
    public static readonly EventCode Data_GetAbsMcFreeViewBase = new EventCode("Data_GetAbsMcFreeViewBase", "获取FreeView基类");

    /// <summary>
    /// 实时公告拆分完成
    /// </summary>
    [RyEnumExplain("实时公告切分完成")]
    public static readonly EventCode Data_LoopNoticeSplitecompletel = new EventCode("Data_LoopNoticeSplitecompletel", "实时公告切分完成");

    /// <summary>
    /// 强联网对战房间请求数据完毕
    /// </summary>
    [RyEnumExplain("强联网对战房间请求数据完毕")]
    public static readonly EventCode Data_SocketFightRoomQueryComplete = new EventCode("Data_SocketFightRoomQueryComplete", "强联网对战房间请求数据完毕");
    /// <summary>
    /// 强联网对战房间进入成功
    /// </summary>
    [RyEnumExplain("强联网对战房间进入成功")]
    public static readonly EventCode Data_SocketFightRoomEnterSuccess = new EventCode("Data_SocketFightRoomEnterSuccess", "强联网对战房间进入成功");
    /// <summary>
    /// 强联网对战房间数据变更
    /// </summary>
    [RyEnumExplain("强联网对战房间数据变更")]
    public static readonly EventCode Data_SocketFightRoomChanged = new EventCode("Data_SocketFightRoomChanged", "强联网对战房间数据变更");
    /// <summary>
    /// 强联网对战被回收
    /// </summary>
    [RyEnumExplain("强联网对战房间被回收")]
    public static readonly EventCode Data_SocketFightRoomRecycled = new EventCode("Data_SocketFightRoomRecycled", "强联网对战房间解散");
    /// <summary>
    /// 强联网对战初始化 房间列表
    /// </summary>
    [RyEnumExplain("强联网对战初始化列表下发")]
    public static readonly EventCode Data_SocketFightInitListGet = new EventCode("Data_SocketFightInitListGet", "强联网对战初始化列表下发");
    /// <summary>
    /// 拉取三方头像成功
    /// </summary>
    [RyEnumExplain("获取三方头像成功")]
    public static readonly EventCode Data_GetThridHeadSuccess = new EventCode("Data_GetThridHeadSuccess", "获取三方头像成功");
    /// <summary>
    /// 选择的登录渠道
    /// </summary>
    [RyEnumExplain("登录渠道")]
    public static readonly EventCode Data_LoginChanelType = new EventCode("Data_LoginChanelType", "登录渠道");
    /// <summary>
    /// 注销清除数据
    /// </summary>
    [RyEnumExplain("注销清除数据")]
    public static readonly EventCode Data_LogOutCleanData = new EventCode("Data_LogOutCleanData", "注销清除数据");
    /// <summary>
    /// 活动任务数据更新
    /// </summary>
    [RyEnumExplain("活动任务数据更新")]
    public static readonly EventCode Data_ActivityQuestDataUpdate = new EventCode("Data_ActivityQuestDataUpdate", "活动任务数据更新");
    /// <summary>
    /// 循环更新活动任务数据
    /// </summary>
    [RyEnumExplain("循环更新了活动任务数据")]
    public static readonly EventCode Data_ActivityAllQuestUpdate = new EventCode("Data_ActivityAllQuestUpdate", "循环更新了活动任务数据");
    /// <summary>
    /// 循环更新新手任务数据
    /// </summary>
    [RyEnumExplain("循环更新了活动任务数据")]
    public static readonly EventCode Data_FlashQuestUpdate = new EventCode("Data_ActivityAllQuestUpdate", "循环更新了新手任务数据");
    /// <summary>
    /// 循环更新日常任务数据
    /// </summary>
    [RyEnumExplain("循环更新了日常任务数据")]
    public static readonly EventCode Data_DailyQuestUpdate = new EventCode("Data_ActivityAllQuestUpdate", "循环更新了日常任务数据");
    /// <summary>
    /// 道具列表更新
    /// </summary>
    [RyEnumExplain("道具列表更新")]
    public static readonly EventCode Data_ItemListUpdate = new EventCode("Data_ItemListUpdate", "道具列表更新");
    /// <summary>
    /// 拥有的未激活的头像道具更新
    /// </summary>
    [RyEnumExplain("拥有不可见的头像道具更新")]
    public static readonly EventCode Data_InvisiableItemHeadListUpdate = new EventCode("Data_InvisiableItemHeadListUpdate", "拥有不可见的头像道具更新");
    /// <summary>
    /// 拥有的未激活的头像框道具更新
    /// </summary>
    [RyEnumExplain("拥有不可见的头像框道具更新")]
    public static readonly EventCode Data_InvisiableItemHeadRingListUpdate = new EventCode("Data_InvisiableItemHeadRingListUpdate", "拥有不可见的头像框道具更新");
    /// <summary>
    /// 拥有的未激活的魔方道具更新
    /// </summary>
    [RyEnumExplain("拥有不可见的魔方道具更新")]
    public static readonly EventCode Data_InvisiableItemMcListUpdate = new EventCode("Data_InvisiableItemMcListUpdate", "拥有不可见的魔方道具更新");
    /// <summary>
    /// 拥有的未激活的魔方皮肤道具更新
    /// </summary>
    [RyEnumExplain("拥有不可见皮肤道具更新")]
    public static readonly EventCode Data_InvisiableItemSkinListUpdate = new EventCode("Data_InvisiableItemSkinListUpdate", "拥有不可见皮肤道具更新");
    /// <summary>
    /// 获取系统公式图片成功
    /// </summary>
    [RyEnumExplain("成功获取系统公式图片")]
    public static readonly EventCode Data_GetSystemFormulaImgSuccess = new EventCode("Data_GetSystemFormulaImgSuccess", "成功获取系统公式图片");

    #endregion


    #region Logic各种逻辑事件

    /// <summary>
    /// 通信层切面事件-通信前
    /// </summary>
    [RyEnumExplain("通信切面事件-通信前")]
    public static readonly EventCode Logic_OpsatAopBefore = new EventCode("Logic_OpsatAopBefore", "通信切面事件-通信前");
    /// <summary>
    /// 通信层切面事件-通信后
    /// </summary>
    [RyEnumExplain("通信切面事件-通信后")]
    public static readonly EventCode Logic_OpsatAopAfter = new EventCode("Logic_OpsatAopAfter", "通信切面事件-通信后");
    /// <summary>
    /// 公式录制过程中倒退达到描述结束
    /// </summary>
    [RyEnumExplain("公式录制倒退时候达到描述结束")]
    public static readonly EventCode Logic_FormulaTranscribeTouchDescEnd = new EventCode("Logic_FormulaTranscribeThroughDescEnd", "公式录制倒退时候达到描述结束");
    /// <summary>
    /// 公式录制过程中倒退到时候达到描述开始
    /// </summary>
    [RyEnumExplain("公式录制倒退时候达到描述开始")]
    public static readonly EventCode Logic_FormulaTranscribeTouchDescStart = new EventCode("Logic_FormulaTranscribeThroughDescStart", "公式录制倒退时候达到描述开始");
    /// <summary>
    /// 选择了某一关
    /// </summary>
    [RyEnumExplain("选择了魔方关卡")]
    public static readonly EventCode Logic_LevelSelected = new EventCode("Logic_LevelSelected", "选择了魔方关卡");
    /// <summary>
    /// 点击任务
    /// </summary>
    [RyEnumExplain("逻辑、点击任务")]
    public static readonly EventCode Logic_OnclickTask = new EventCode("Logic_OnclickTask", "点击任务");
    /// <summary>
    /// 魔方动了一下
    /// </summary>
    [RyEnumExplain("魔方移动一下")]
    public static readonly EventCode Logic_MagicCubeMoveStep = new EventCode("Logic_MagicCubeMoveStep", "魔方移动一下");
    /// <summary>
    /// 魔方完成
    /// </summary>
    [RyEnumExplain("魔方完成")]
    public static readonly EventCode Logic_MagicCubeFinish = new EventCode("Logic_MagicCubeFinish", "魔方完成");
    /// <summary>
    /// 魔方执行复原步法完成
    /// </summary>
    [RyEnumExplain("魔方help完成")]
    public static readonly EventCode Logic_MagicCubeHelpFinish = new EventCode("Logic_MagicCubeHelpFinish", "魔方help完成");
    /// <summary>
    /// play界面开始按钮点击
    /// </summary>
    [RyEnumExplain("逻辑，游戏开始点击事件")]
    public static readonly EventCode Logic_McPlay_Start = new EventCode("Logic_McPlay_Start", "游戏开始点击事件");
    /// <summary>
    /// play界面暂停按钮点击
    /// </summary>
    [RyEnumExplain("逻辑，暂停点击事件")]
    public static readonly EventCode Logic_McPlay_Pause = new EventCode("Logic_McPlay_Pause", "暂停点击事件");
    /// <summary>
    /// 鼠标选中了旋转块
    /// </summary>
    [RyEnumExplain("选中旋转块")]
    public static readonly EventCode Logic_PickRotatePart = new EventCode("Logic_PickRotatePart", "选中旋转块");
    /// <summary>
    /// 鼠标拖动旋转块
    /// </summary>
    [RyEnumExplain("拖动旋转块")]
    public static readonly EventCode Logic_DragRotatePart = new EventCode("Logic_DragRotatePart", "拖动旋转块");
    /// <summary>
    /// 外部修改是否允许点击
    /// </summary>
    [RyEnumExplain("从外部设置是否允许点击效果")]
    public static readonly EventCode Logic_SetTouchEffectAble = new EventCode("Logic_SetTouchEffectAble", "从外部设置是否允许点击效果");
    /// <summary>
    /// TouchDown触碰到旋转块
    /// </summary>
    [RyEnumExplain("触碰旋转块")]
    public static readonly EventCode Logic_TouchDownRotatePart = new EventCode("Logic_TouchDownRotatePart", "触碰旋转块");
    /// <summary>
    /// 鼠标放开
    /// </summary>
    [RyEnumExplain("抬起鼠标")]
    public static readonly EventCode Logic_TouchUpRotatePart = new EventCode("Logic_TouchUpRotatePart", "抬起鼠标");
    /// <summary>
    /// 魔方加载完成
    /// </summary>
    [RyEnumExplain("魔方加载完成")]
    public static readonly EventCode Logic_McLoadCompleted = new EventCode("Logic_McLoadCompleted", "魔方加载完成");
    /// <summary>
    /// 公式录制魔方加载完成
    /// </summary>
    [RyEnumExplain("公式录制魔方加载完成")]
    public static readonly EventCode Logic_FromulaTranscribe_McLoadCompleted = new EventCode("Logic_FromulaTranscribe_McLoadCompleted", "公式录制魔方加载完成");
    /// <summary>
    /// 自制公式观看的时候开始了描述
    /// </summary>
    [RyEnumExplain("自制公式观看，步法描述开始")]
    public static readonly EventCode Logic_CustomFormulaDescBegin = new EventCode("Logic_CustomFormulaDescBegin", "自制公式观看，步法描述开始");
    /// <summary>
    /// 自制公式观看的时候结束了描述
    /// </summary>
    [RyEnumExplain("自制公式观看，步法描述结束")]
    public static readonly EventCode Logic_CustomFormulaDescEnd = new EventCode("Logic_CustomFormulaDescEnd", "自制公式观看，步法描述结束");
    /// <summary>
    /// 自制公式自动播放
    /// </summary>
    [RyEnumExplain("自制公式观看，自动播放")]
    public static readonly EventCode Logic_CustomFormulaAutoPlayed = new EventCode("Logic_CustomFormulaAutoPlayed", "自制公式观看，自动播放");
    /// <summary>
    /// 自制公式自动暂停
    /// </summary>
    [RyEnumExplain("自制公式观看，自动播放停止")]
    public static readonly EventCode Logic_CustomFormulaAutoPaused = new EventCode("Logic_CustomFormulaAutoPaused", "自制公式观看，自动播放停止");


    /// <summary>
    /// 点击录像按钮
    /// </summary>
    [RyEnumExplain("点击录像按钮")]
    public static readonly EventCode Logic_ClickREC = new EventCode("Logic_ClickREC", "点击录像按钮");
    /// <summary>
    /// 开始录像
    /// </summary>
    [RyEnumExplain("开始录像")]
    public static readonly EventCode Logic_StartREC = new EventCode("Logic_StartREC", "开始录像");
    /// <summary>
    /// 录像结束
    /// </summary>
    [RyEnumExplain("录像结束")]
    public static readonly EventCode Logic_EndREC = new EventCode("Logic_EndREC", "录像结束");
    /// <summary>
    /// 主场景设置自由视角
    /// </summary>
    [RyEnumExplain("主场景设置自由视角")]
    public static readonly EventCode Logic_SceneMain_SetFreeView = new EventCode("Logic_SceneMain_SetFreeView", "主场景设置自由视角");

    /// <summary>
    /// Requests loading a saved cube slot. It is the only entry in its stretch of the Logic region
    /// with neither a summary nor a RyEnumExplain attribute. The constructor's explanation string
    /// is therefore the only description this code carries. By name it sits beside the view-level
    /// View_OpenLoadSlot, but nothing in this class links the two codes.
    /// </summary>
    public static readonly EventCode Logic_Load_Mc_Slot = new EventCode("Logic_Load_Mc_Slot", "读取魔方存档");
    /// <summary>
    /// 请求魔方地图自传动画
    /// </summary>
    [RyEnumExplain("请求魔方地图自传动画")]
    public static readonly EventCode Logic_Request_Map_Anim = new EventCode("Logic_Request_Map_Anim", "请求魔方地图自传动画");
    /// <summary>
    /// 强联网对战房间全员准备
    /// </summary>
    [RyEnumExplain("强联网对战房间全员准备")]
    public static readonly EventCode Logic_SocketFightRoom_OnAllReady = new EventCode("Logic_SocketFight_OnAllReady", "强联网对战房间全员准备");
    /// <summary>
    /// 公式验算会用到的本次拖拽dto数据
    /// </summary>
    [RyEnumExplain("魔方拖拽生效后抛出的此次拖拽数据")]
    public static readonly EventCode Logic_Mc_CurrentDrag_DtoPathOfMc = new EventCode("Logic_Mc_CurrentDrag_DtoPathOfMc", "魔方拖拽生效后抛出的此次拖拽数据");
    /// <summary>
    /// vrRoom点击
    /// </summary>
    [RyEnumExplain("VrRoom有效点击")]
    public static readonly EventCode Logic_Vr_Room_Click = new EventCode("Logic_Vr_Room_Click", "VrRoom有效点击");

    /// <summary>
    /// 强联网开始前假倒计时
    /// </summary>
    [RyEnumExplain("强联网的开始前假倒数")]
    public static readonly EventCode Logic_SocketFight_Fake_CountDown = new EventCode("Logic_SocketFight_Fake_CountDown", "强联网的开始前假倒数");
    /// <summary>
    /// 强联网游戏 真正开始
    /// </summary>
    [RyEnumExplain("强联网游戏 真·开始")]
    public static readonly EventCode Logic_SocketFight_Start_Play = new EventCode("Logic_SocketFight_Start_Play", "强联网游戏 真·开始 ");
    /// <summary>
    /// 强联网游戏 有人完成了
    /// </summary>
    [RyEnumExplain("强联网游戏，有人完成了魔方")]
    public static readonly EventCode Logic_SocketFight_SomeOne_Complete = new EventCode("Logic_SocketFight_SomeOne_Complete", "强联网游戏，有人完成了魔方");
    /// <summary>
    /// 强联网 有人在玩的时候离开
    /// </summary>
    [RyEnumExplain("强联网游戏，有人离开了房间（房间正在玩的时候）")]
    public static readonly EventCode Logic_SomeOneLeaveWhilePlaying = new EventCode("Logic_SomeOneLeaveWhilePlaying", "强联网游戏，有人离开了房间（房间正在玩的时候）");
    /// <summary>
    /// 主视图鼠标按下
    /// </summary>
    [RyEnumExplain("主视图鼠标按下")]
    public static readonly EventCode Logic_MouseDown = new EventCode("Logic_MouseDown", "主视图鼠标按下");
    /// <summary>
    /// 主视图鼠标弹起
    /// </summary>
    [RyEnumExplain("主视图鼠标弹起")]
    public static readonly EventCode Logic_MouseUp = new EventCode("Logic_MouseUp", "主视图鼠标弹起");
    /// <summary>
    /// 公式录制的时候选择了皮肤
    /// </summary>
    [RyEnumExplain("公式录制的时候选择了皮肤")]
    public static readonly EventCode Logic_FormulaTranscribeChooseSkin = new EventCode("Logic_FormulaTranscribeChooseSkin", "公式录制的时候选择了皮肤");
    /// <summary>
    /// 道具展示旋转通知
    /// </summary>
    [RyEnumExplain("道具展示的时候开始旋转了")]
    public static readonly EventCode Logic_ItemShowMcBeginRotate = new EventCode("Logic_ItemShowMcBeginRotate", "道具展示的时候开始旋转了");
    /// <summary>
    /// 道具展示视图旋转特效开始请求
    /// </summary>
    [RyEnumExplain("请求开始")]
    public static readonly EventCode Logic_RequestBeginRotateBaseObjEffect = new EventCode("Logic_RequestBeginRotateBaseObjEffect", "道具展示的时候开始旋转了");
    /// <summary>
    /// 道具展示的时候显示按钮的细节
    /// </summary>
    [RyEnumExplain("道具展示视图展示具体按钮的信息")]
    public static readonly EventCode Logic_ViewItemShowButtonInfo = new EventCode("Logic_ViewItemShowButtonInfo", "道具展示视图展示具体按钮的信息");
    /// <summary>
    /// 请求公式展示视图杀死书写特效
    /// </summary>
    [RyEnumExplain("请求公式展示视图杀死书写特效展示")]
    public static readonly EventCode Logic_RequestViewCustomFormulaKillTypeWriteEffect = new EventCode("Logic_RequestViewCustomFormulaKillTypeWriteEffect", "请求公式展示视图杀死书写特效展示");
    /// <summary>
    /// 签到成功
    /// </summary>
    [RyEnumExplain("签到成功")]
    public static readonly EventCode Logic_SignUpSuccess = new EventCode("Logic_SignUpSuccess", "签到成功");
    /// <summary>
    /// 请求实时语音
    /// </summary>
    [RyEnumExplain("请求实时语音")]
    public static readonly EventCode Logic_RequestRuntimVoice = new EventCode("Logic_RequestRuntimVoice", "请求实时语音");
    /// <summary>
    /// 停止实时语音
    /// </summary>
    [RyEnumExplain("停止实时语音")]
    public static readonly EventCode Logic_StopRuntimVoice = new EventCode("Logic_StopRuntimVoice", "停止实时语音");
    /// <summary>
    /// 移除实时语音
    /// </summary>
    [RyEnumExplain("移除实时语音")]
    public static readonly EventCode Logic_RemoveRuntimVoice = new EventCode("Logic_RemoveRuntimVoice", "移除实时语音");
    /// <summary>
    /// 变更声音角色
    /// </summary>
    [RyEnumExplain("变更声音角色")]
    public static readonly EventCode Logic_ChangeVoiceCharacter = new EventCode("Logic_ChangeVoiceCharacter", "变更声音角色");
    /// <summary>
    /// 抛出attach相关的数据
    /// </summary>
    [RyEnumExplain("变更声音角色")]
    public static readonly EventCode Logic_ThrowAttachCornerData = new EventCode("Logic_ThrowAttachCornerData", "抛出attach相关数据");
    #endregion

    #region 红点

    /// <summary>
    /// 邮箱
    /// </summary>
    [RyEnumExplain("邮件红点消息数量变化")]
    public static readonly EventCode RedPoint_MailUpdate = new EventCode("RedPoint_MailUpdate", "邮件红点消息数量变化");
    /// <summary>
    /// 好友
    /// </summary>
    [RyEnumExplain("好友红点消息数量变化")]
    public static readonly EventCode RedPoint_FriendUpdate = new EventCode("RedPoint_FriendUpdate", "好友红点消息数量变化");
    /// <summary>
    /// 对战
    /// </summary>
    [RyEnumExplain("战斗红点消息数量变化")]
    public static readonly EventCode RedPoint_FightUpdate = new EventCode("RedPoint_FightUpdate", "战斗红点消息数量变化");
    /// <summary>
    /// 任务
    /// </summary>
    [RyEnumExplain("任务红点消息数量变化")]
    public static readonly EventCode RedPoint_TaskUpdate = new EventCode("RedPoint_TaskUpdate", "任务红点消息数量变化");
    #endregion 红点

    #region 任务
    /// <summary>
    /// First code of the Quest region. It announces a status update for the novice ("Flash") quests
    /// and has an attribute but no XML summary. A separate Data_FlashQuestUpdate code exists in the
    /// Data region. This Quest code is its own instance, so listeners for one do not receive the
    /// other.
    /// </summary>
    [RyEnumExplain("任务-新手任务-更新状态")]
    public static readonly EventCode Quest_FlashUpdate = new EventCode("Quest_FlashUpdate", "任务-新手任务-更新状态");
    /// <summary>
    /// 成长等级任务更新。
    /// </summary>
    [RyEnumExplain("任务成长-到达等级 任务更新状态")]
    public static readonly EventCode Quest_GrowUpReachLevelUpdate = new EventCode("Quest_GrowUpUpdate", "任务成长-到达等级 任务更新状态");
    /// <summary>
    /// 里关于魔方成长数据更新
    /// </summary>
    [RyEnumExplain("关于魔方的成长任务-更新状态")]
    public static readonly EventCode Quest_GrowUpAboutMcUpdate = new EventCode("Quest_GrowUpAboutMcUpdate", "关于魔方的成长任务-更新状态");
    /// <summary>
    /// 成长目标 到达等级中完成了一个等级的任务
    /// </summary>
    [RyEnumExplain("任务成长-到达等级完成一个 任务更新状态")]
    public static readonly EventCode Quest_GrowUpReachLevelDoneOne = new EventCode("Quest_GrowUpReachLevelDoneOne", "任务成长-到达等级 完成一个任务更新状态");
    /// <summary>
    /// 日常任务数据变更。
    /// </summary>
    [RyEnumExplain("日常任务数据变更")]
    public static readonly EventCode Quest_DailyDataUpdate = new EventCode("Quest_DailyDataUpdate", "日常任务数据变更");
    /// <summary>
    /// 日常任务刷新
    /// </summary>
    [RyEnumExplain("日常任务数据-新数据")]
    public static readonly EventCode Quest_DailyNewData = new EventCode("Quest_DailyNewData", "日常任务数据-新数据");
    /// <summary>
    /// 日常任务完成了一项
    /// </summary>
    [RyEnumExplain("日常任务完成一项")]
    public static readonly EventCode Quest_DailyDoneOne = new EventCode("Quest_DailyDoneOne", "日常任务完成一项");
    /// <summary>
    /// 新手任务完成了一项
    /// </summary>
    [RyEnumExplain("新手任务完成一项")]
    public static readonly EventCode Quest_FlashDoneOne = new EventCode("Quest_FlashDoneOne", "新手任务完成一项");
    /// <summary>
    /// 成长任务完成了一项
    /// </summary>
    [RyEnumExplain("成长任务完成一项")]
    public static readonly EventCode Quest_GrowUpAboutMcDoneOne = new EventCode("Quest_GrowUpAboutMcDoneOne", "成长任务完成一项");
    #endregion
}
