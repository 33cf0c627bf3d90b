/*
 * Declares a fixed catalogue of screen identifiers as static readonly instances of a RyViewId
 * subclass. Each instance is built from a name string and a Chinese description. The constructors
 * that take values are private, so new ids come only from this class or from subclasses through
 * the protected parameterless constructor.
 */
using Velmelor.View;

namespace Implement.View
{
    public class ImplViewId : RyViewId
    {


        /// <summary>
        /// Passes an explicit ushort index through to RyViewId together with the name and
        /// description.
        /// </summary>
        private ImplViewId(ushort index, string name, string instanceEnumExplain) : base(index, name,
            instanceEnumExplain)
        {
        }

        /// <summary>
        /// Only the name and description reach the base, so any index for these ids is settled
        /// inside RyViewId.
        /// </summary>
        private ImplViewId(string name, string instanceEnumExplain) : base(name, instanceEnumExplain)
        {
        }

        // ReSharper disable once UnusedMember.Local
        protected ImplViewId()
        {
        }

        private static void StaticInit()
        {
            var id = new ImplViewId();
        }

        /// <summary>
        /// Static readonly initializers run in declaration order when the type is initialized, so
        /// the ids are created from top to bottom. Every name string here equals its field name.
        /// This group covers the main, mask overlay, login and pinned pay screens.
        /// </summary>
        public static readonly ImplViewId ViewMain = new ImplViewId("ViewMain", "主视图");
        public static readonly ImplViewId ViewMask = new ImplViewId("ViewMask", "遮罩视图");
        public static readonly ImplViewId ViewLogin = new ImplViewId("ViewLogin", "登录视图");
        public static readonly ImplViewId ViewPay = new ImplViewId("ViewPay", "置顶支付视图");

        /// <summary>
        /// Covers friends, the cube map and level selection, tasks, user details, mail and mail
        /// gifting, the leaderboard, friend requests, settings, sign-in and the shop.
        /// </summary>
        public static readonly ImplViewId ViewFriend = new ImplViewId("ViewFriend", "好友视图");
        public static readonly ImplViewId ViewFriendListOption = new ImplViewId("ViewFriendListOption", "好友列表视图");
        public static readonly ImplViewId ViewMcSelect = new ImplViewId("ViewMcSelect", "魔方选择地图视图");
        public static readonly ImplViewId ViewLevelSelect = new ImplViewId("ViewLevelSelect", "关卡选择视图");
        public static readonly ImplViewId ViewTask = new ImplViewId("ViewTask", "任务视图");
        public static readonly ImplViewId ViewUserDetailInfo = new ImplViewId("ViewUserDetailInfo", "用户详情视图");
        public static readonly ImplViewId ViewMail = new ImplViewId("ViewMail", "邮箱视图");
        public static readonly ImplViewId ViewMailSendGift = new ImplViewId("ViewMailSendGift", "邮箱赠送视图");
        public static readonly ImplViewId ViewBillboard = new ImplViewId("ViewBillboard", "排行榜视图");
        public static readonly ImplViewId ViewFriendRequestOption = new ImplViewId("ViewFriendRequestOption", "好友申请选项视图");
        public static readonly ImplViewId ViewOption = new ImplViewId("ViewOption", "设置视图");
        public static readonly ImplViewId ViewSignup = new ImplViewId("ViewSignup", "签到视图");
        public static readonly ImplViewId ViewShop = new ImplViewId("ViewShop", "商店视图");
        /// <summary>
        /// Classic play, level completion and difficulty choice, followed by the fight view, the
        /// fight prompt, the fight result and user feedback.
        /// </summary>
        public static readonly ImplViewId ViewPlayClassic = new ImplViewId("ViewPlayClassic", "魔方经典模式视图");
        public static readonly ImplViewId ViewLevelFinish = new ImplViewId("ViewLevelFinish", "魔方完成视图");
        public static readonly ImplViewId ViewMcDiffcultyChose = new ImplViewId("ViewMcDiffcultyChose", "魔方难度选择视图");
        public static readonly ImplViewId ViewFight = new ImplViewId("ViewFight", "对战视图");
        public static readonly ImplViewId ViewFightDialog = new ImplViewId("ViewFightDialog", "对战询问窗口");
        public static readonly ImplViewId ViewFightFinish = new ImplViewId("ViewFightFinish", "对战完成");
        public static readonly ImplViewId ViewFeedback = new ImplViewId("ViewFeedback", "用户反馈");

        /// <summary>
        /// The cube list and the flashing logo screen.
        /// </summary>
        public static readonly ImplViewId ViewMcList = new ImplViewId("ViewMcList", "魔方列表");
        public static readonly ImplViewId ViewFlashLogo = new ImplViewId("ViewFlashLogo", "闪烁logo视图");

        /// <summary>
        /// Full and short versions of the play-goal screen.
        /// </summary>
        public static readonly ImplViewId ViewPlayTarget = new ImplViewId("ViewPlayTarget", "玩游戏目标视图");
        public static readonly ImplViewId ViewPlayTargetShort = new ImplViewId("ViewPlayTargetShort", "玩游戏目标视图_短");

        /// <summary>
        /// The newbie guide, avatar change, cube formula display and the live scrolling notice.
        /// </summary>
        public static readonly ImplViewId ViewGuide = new ImplViewId("ViewGuide", "新手指引视图");
        public static readonly ImplViewId ViewChangeHead = new ImplViewId("ViewChangeHead", "换头像视图");
        public static readonly ImplViewId ViewMcFormula = new ImplViewId("ViewMcFormula", "魔方公示展示视图");
        public static readonly ImplViewId ViewLoopNotice = new ImplViewId("ViewLoopNotice", "实时公告视图");
        
        /// <summary>
        /// A variant of the scrolling notice without the Fixed view, then the dialog for buying a
        /// formula and the cube skin list.
        /// </summary>
        public static readonly ImplViewId ViewLoopNoticeNoFixed = new ImplViewId("ViewLoopNoticeNoFixed", "实时公告视图无Fixed视图版");
        public static readonly ImplViewId ViewFormulaDialog = new ImplViewId("ViewFormulaDialog", "购买公式会话窗口");
        public static readonly ImplViewId ViewMcSkinList = new ImplViewId("ViewMcSkinList", "魔方皮肤列表视图");

        /// <summary>
        /// Business cards for the player and for other players.
        /// </summary>
        public static readonly ImplViewId ViewVisitingCard = new ImplViewId("ViewVisitingCard", "个人名片视图");
        public static readonly ImplViewId ViewOtherVisitingCard = new ImplViewId("ViewOtherVisitingCard", "别人的名片视图");

        /// <summary>
        /// The VR room screen.
        /// </summary>
        public static readonly ImplViewId ViewVrRoom = new ImplViewId("ViewVrRoom", "VrRoom视图");

        /// <summary>
        /// The prompt for buying a challenge and the nationality picker.
        /// </summary>
        public static readonly ImplViewId ViewDareBuyDialog = new ImplViewId("ViewDareBuyDialog", "挑战询问购买");
        public static readonly ImplViewId ViewUserNationality = new ImplViewId("ViewUserNationality", "用户国籍选择");

        /// <summary>
        /// The save and load slot screens, the cube purchase dialog and a dialog that has cancel
        /// handling.
        /// </summary>
        public static readonly ImplViewId ViewLoadSlot = new ImplViewId("ViewLoadSlot", "存档");
        public static readonly ImplViewId ViewSaveSlot = new ImplViewId("ViewSaveSlot", "读档");
        public static readonly ImplViewId ViewBuyMcDialog = new ImplViewId("ViewBuyMcDialog", "购买魔方回话视图");
        public static readonly ImplViewId ViewDIalogWithCancel = new ImplViewId("ViewDIalogWithCancel", "带取消逻辑的会话窗口");

        /// <summary>
        /// The detailed cube list.
        /// </summary>
        public static readonly ImplViewId ViewMcDetailList = new ImplViewId("ViewMcDetailList", "魔方详情列表视图");

        /// <summary>
        /// The list of fight rooms.
        /// </summary>
        public static readonly ImplViewId ViewFightRoomList = new ImplViewId("ViewFightRoomList", "对战房间列表");

        /// <summary>
        /// The sender side of the networked fight request dialog.
        /// </summary>
        public static readonly ImplViewId ViewSocketFightRequestDialogSender = new ImplViewId("ViewSocketFightRequestDialogSender", "对战询问会话窗口发送者");

        /// <summary>
        /// The accepting side of the networked fight request dialog.
        /// </summary>
        public static readonly ImplViewId ViewSocketFightRequestDialogAccepter = new ImplViewId("ViewSocketFightRequestDialogAccepter", "对战询问会话窗口发送者");
        /// <summary>一个强联网的房间</summary>
        public static readonly ImplViewId ViewSocketFightRoom = new ImplViewId("ViewSocketFightRoom", "强联网房间视图");
        /// <summary>强联网模式的对战</summary>
        public static readonly ImplViewId ViewSocketFightMcPlaying = new ImplViewId("ViewSocketFightMcPlaying", "强联网模式对战的玩魔方视图");

        //=  闯关模式 魔方被购买
        public static readonly ImplViewId ViewGetNewMc = new ImplViewId("ViewGetNewMc", "获得新魔方视图");

        /// <summary>
        /// Choice of login mode.
        /// </summary>
        public static readonly ImplViewId ViewLoginModeChoose = new ImplViewId("ViewLoginModeChoose", "登录模式选择视图");

        /// <summary>
        /// The waiting screen after a fight is started, formula recording, and color picking when a
        /// piece with several colors is selected.
        /// </summary>
        public static readonly ImplViewId ViewFightSponsor = new ImplViewId("ViewFightSponsor", "发起对战后的等待视图");
        public static readonly ImplViewId ViewFormulaTranscribe = new ImplViewId("ViewFormulaTranscribe", "公式录制视图");
        public static readonly ImplViewId ViewPluralityColorCorner = new ImplViewId("ViewPluralityColorCorner", "选中了有多个颜色的色块的选色视图");
        /// <summary>
        /// The formula library, the admin screen for changing the status of other players'
        /// formulas, watching a custom formula, and the shop for recording counts.
        /// </summary>
        public static readonly ImplViewId ViewCustomFormulaDepot = new ImplViewId("ViewCustomFormulaDepot", "公式库视图");
        public static readonly ImplViewId ViewCustomFormulaAdminChangeStatus = new ImplViewId("ViewCustomFormulaAdminChangeStatus", "管理员模式变更他人公式状态的选择视图");
        public static readonly ImplViewId ViewCustomFormula = new ImplViewId("ViewCustomFormula", "观看自制公式视图");
        public static readonly ImplViewId ViewCustomFormulaTrianscribePriceList = new ImplViewId("ViewCustomFormulaTrianscribePriceList", "录制公式次数商品展示视图");

        /// <summary>
        /// Detail screens for mail sent by players, for ordinary mail and for system mail.
        /// </summary>
        public static readonly ImplViewId ViewSendMailContent = new ImplViewId("ViewSendMailContent", "玩家发送邮件详情视图");
        public static readonly ImplViewId ViewMailContent = new ImplViewId("ViewMailContent", "邮件详情视图");

        public static readonly ImplViewId ViewSystemMailContent = new ImplViewId("ViewSystemMailContent", "邮件详情视图");

        /// <summary>
        /// Shows the items received after a payment.
        /// </summary>
        public static readonly ImplViewId ViewShowGetGoods = new ImplViewId("ViewShowGetGoods", "支付后展示获取物品视图");

        /// <summary>
        /// Choice of payment channel.
        /// </summary>
        public static readonly ImplViewId ViewPayChannelChoose = new ImplViewId("ViewPayChannelChoose", "支付渠道选择视图");

        /// <summary>
        /// Screens for the new player gift, fight goals, activities, generic award display, the
        /// first top-up notice, and the notices that pop up after entering the main screen.
        /// </summary>
        public static readonly ImplViewId ViewNewPlayerGift = new ImplViewId("ViewNewPlayerGift", "新手礼包视图");
        public static readonly ImplViewId ViewPlayTargetFight = new ImplViewId("ViewPlayTargetFight", "对战目标视图");
        public static readonly ImplViewId ViewActivity = new ImplViewId("ViewActivity", "活动视图");
        public static readonly ImplViewId ViewShowAwards = new ImplViewId("ViewShowAwards", "展示获得奖励的通用视图");
        public static readonly ImplViewId ViewFirstPay = new ImplViewId("ViewFirstPay", "首充通知视图");
        public static readonly ImplViewId ViewNoticeInMain = new ImplViewId("ViewNoticeInMain", "进入主视图后的花式弹公告");
        /// <summary>
        /// The item dialog, the bag, a blue-background dialog, the top-up activity notice and the
        /// ranked match leaderboard.
        /// </summary>
        public static readonly ImplViewId ViewItemDialog = new ImplViewId("ViewItemDialog", "道具会话窗口");
        public static readonly ImplViewId ViewBag = new ImplViewId("ViewBag", "背包视图");
        public static readonly ImplViewId ViewDialogWithBlueBackground = new ImplViewId("ViewDialogWithBlueBackground", "会话视图，蓝色背景版本");
        public static readonly ImplViewId ViewPayActivityNotice = new ImplViewId("ViewPayActivityNotice", "充值活动静态通知视图");
        public static readonly ImplViewId ViewDareRankingMatchBillboard = new ImplViewId("ViewDareRankingMatchBillboard", "排位赛的排行榜");
        /// <summary>
        /// The classic mode cube introduction, the classic level explanation, game update, item
        /// display and endless mode.
        /// </summary>
        public static readonly ImplViewId ViewClassicMcIntroduce = new ImplViewId("ViewClassicMcIntroduce", "经典模式中的魔方介绍");
        public static readonly ImplViewId ViewClassicLevelDetail = new ImplViewId("ViewClassicLevelDetail", "经典关卡解释视图");
        public static readonly ImplViewId ViewUpdateGame= new ImplViewId("ViewUpdateGame", "更新视图");
        public static readonly ImplViewId ViewItemShow = new ImplViewId("ViewItemShow", "道具展示视图");
        public static readonly ImplViewId ViewPlayEndless= new ImplViewId("ViewPlayEndless", "无尽模式视图");
        

    }
}
