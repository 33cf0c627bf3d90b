/*
 * Plays shop, payment, gift and bag flows through the scripted client against the in-process
 * server and checks both the screen dumps and the user records on the server. User seeds an
 * account under Server.Sync with notices cleared, today's check-in set and, unless gift is true,
 * its items emptied, then applies an optional setup. Send posts one request with string pairs
 * straight to the server, so refusals can be checked by error code after the UI flow. Tests that
 * need a paid order set the server's PayAnswer before sending; with the default answer, orders are
 * refused as waiting for payment.
 */
extern alias server;

using System;
using System.IO;
using System.Linq;
using Com.Dorvilio.Model;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Net;
using Share_mc;
using Share_mc.Protocol;
using server::GameServer;
using Xunit;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Mc.Tests
{
    /// <summary>
    /// Shop and currency exchange (J24), real-money purchase that stays unpaid (J25), gift and first-pay popups (J26), bag (J27).
    /// </summary>
    public class ShopBagTests
    {
        /// <summary>An account made on the server (checked in today: no sign-in popup; no notices; no new-player gift unless kept).</summary>
        private static UserRecord User(GameSession game, string name, Action<UserRecord> setup = null, bool gift = false)
        {
            lock (game.Server.Sync)
            {
                // Notices are cleared for the whole server, not only for this user, so the account
                // reaches the main screen without a notice in front.
                game.Server.State.Notices.Clear();
                UserRecord user = game.Server.State.CreateUser(name, "pass123", null);
                if (!gift)
                {
                    // Clearing the items drops the new-player gift a new account gets, so its
                    // popup does not open; passing gift as true keeps it.
                    user.UserItems.Clear();
                }
                user.LastCheckInYear = DateTime.Now.Year;
                user.LastCheckInDay = DateTime.Now.DayOfYear;
                // Setup runs last and inside the lock, so it can override the defaults above, for
                // example LastCheckInDay = -1 to bring the sign-in popup back.
                setup?.Invoke(user);
                return user;
            }
        }

        /// <summary>A request as the client sends it, straight to the server stand-in; returns the error code.</summary>
        private static ushort Send(GameSession game, UserRecord user, McLogicCode code, params string[] pairs)
        {
            string token;
            lock (game.Server.Sync)
            {
                token = game.Server.State.NewSession(user);
            }
            var complex = new Dto_Complex();
            // Pairs are read two at a time and an odd last string is ignored; "id", "1" gives one
            // pair.
            for (int i = 0; i + 1 < pairs.Length; i += 2)
            {
                complex.AppendData(pairs[i], pairs[i + 1]);
            }
            byte[] req = RyNetModelEncoder.Instance.Encode(new HttpReq(0, code.Value, McProtobufSerializer.Serialize(complex)));
            // Only the decoded error code is returned, and the token handed back through the out
            // parameter is dropped.
            return RyNetModelEncoder.Instance.GetResp(game.Server.Handle(req, token, out token)).ErrorCode;
        }

        /// <summary>Cells of the bag's head grid: 1 default head, 2 blue head, 3 gold ring (same-named cells are addressed by their number).</summary>
        private const string HeadCell = "view_bag/rygrid_head/button_headandring_cell#";

        /// <summary>
        /// One gold purchase: pick the gold cell, confirm, dump the result message, then close it.
        /// The first test runs it twice.
        /// </summary>
        private static readonly string[] BuyGold = { "click button_buy_gold_cell", "run 0.5", "click button_ok", "run 2", "screen", "click button_ok", "run 0.5" };

        [Fact]
        public void IntellectBuysGoldTwiceAndTheBarShowsBothBalances()
        {
            using (var game = new GameSession())
            {
                UserRecord user = User(game, "shop1");
                string output = game.Play("phone", GameSession.Login("shop1", new[] { "click button_shop", "run 2" }.Concat(BuyGold).Concat(BuyGold).Concat(new[] { "screen" }).ToArray()));

                Assert.Contains("label_message = 兑换成功", output);
                // Two purchases take the account from 1000 gold and 100 intellect to 1200 and 80,
                // so each trade is 10 intellect for 100 gold.
                Assert.Equal(new[] { 1200, 80 }, new[] { user.Gold, user.Intellect });
                Assert.Contains("label_gold_value = 1200", output);
                Assert.Contains("label_intellect_value = 80", output);
            }
        }

        [Fact]
        public void ShortIntellectIsRefusedByTheShopAndByTheServer()
        {
            using (var game = new GameSession())
            {
                // With only 5 intellect the trade is refused both in the shop and when id 1 is
                // sent directly, and neither balance moves.
                UserRecord user = User(game, "shop2", u => u.Intellect = 5);
                string output = game.Play("phone", GameSession.Login("shop2", "click button_shop", "run 2", "click button_buy_gold_cell", "run 0.5", "click button_ok", "run 1", "screen"));

                Assert.Contains("label_message = 智力不足", output);
                Assert.Equal(McErrorCode.Shop_IntellectNotEnough.Value, Send(game, user, McLogicCode.Shop_Exchange, "id", "1"));
                Assert.Equal(new[] { 1000, 5 }, new[] { user.Gold, user.Intellect });
            }
        }

        [Fact]
        public void RealMoneyItemShowsPurchaseNotEnabledAndGrantsNothing()
        {
            using (var game = new GameSession())
            {
                UserRecord user = User(game, "shop3");
                string output = game.Play("phone", GameSession.Login("shop3", "click button_shop", "run 2", "click button_buy_intellect_cell", "run 0.5", "screen",
                    "click button_ok", "run 0.2", "screen"));

                // Buying intellect for money asks for confirmation, the payment list is empty, and
                // confirming only shows that purchase is disabled.
                Assert.Contains("label_message = 将使用0.06 人民币兑换60 智力，您确定要兑换吗？", output);
                Assert.Contains("现有的支付list长度：0", output);
                Assert.Contains("label_float_tip = 商城购买功能尚未启用。", output);
                // 不经支付的直接兑换与支付核对都被拒绝（桩默认未支付）
                Assert.Equal(McErrorCode.WxPay_WaitingWXNotify.Value, Send(game, user, McLogicCode.Shop_Exchange, "id", "3"));
                // Verifying an order is refused as waiting for the payment notice while PayAnswer
                // is left at its default.
                Assert.Equal(McErrorCode.WxPay_WaitingWXNotify.Value, Send(game, user, McLogicCode.WxPay_RequestVerifyOrder, "PrepayId", "p1", "PayStageCode", "true"));
                // Intellect stays at 100, and nothing is queued in GoodsToSee to be shown to the
                // player.
                Assert.Equal(100, user.Intellect);
                Assert.Empty(user.GoodsToSee);
            }
        }

        [Fact]
        public void OrderThatTheTestMarksPaidIsDeliveredShownAndAcknowledged()
        {
            using (var game = new GameSession())
            {
                UserRecord user = User(game, "shop4");
                // With PayAnswer set to Paid the verify request succeeds and queues exactly one
                // purchase in GoodsToSee for the client to show.
                game.Server.PayAnswer = PayAnswer.Paid;
                Assert.Equal(RyErrorCode.Common_Success.Value, Send(game, user, McLogicCode.WxPay_RequestVerifyOrder, "PrepayId", "p1", "PayStageCode", "true"));
                Assert.Single(user.GoodsToSee);

                // After login the script waits 25 seconds, opens the intellect add button, dumps
                // the purchase popup and acknowledges it.
                string output = game.Play("phone", GameSession.Login("shop4", "run 25", "click button_intellect_add", "run 1", "screen", "click button_ensure", "run 2"));

                Assert.Contains("label_title = 购买成功", output);
                Assert.Contains("label_left = x 60", output);
                // 160 is the starting 100 plus the 60 delivered, and GoodsToSee empties once the
                // popup is acknowledged.
                Assert.Equal(160, user.Intellect);
                Assert.Empty(user.GoodsToSee);
            }
        }

        [Fact]
        public void NewPlayerGiftIsClaimedOnceAndFirstPayLeadsThroughThePayActivityToTheShop()
        {
            using (var game = new GameSession())
            {
                // With gift kept and LastCheckInDay at -1, login shows the gift and then the
                // sign-in view; the sign-in view is left by its return button before first-pay is
                // opened.
                UserRecord user = User(game, "gift1", u => u.LastCheckInDay = -1, true);
                string first = game.Play("phone", GameSession.Login("gift1", "screen", "click button_ensure", "run 1", "click view_signup/button_return", "run 1",
                    "click button_first_pay", "run 1", "screen", "click view_pay_activity_notice/button_ok", "run 2", "screen",
                    "click button_activity_quest_cell/button_ensure", "run 2", "screen"));
                // A second device logs into the same account to check that the gift popup no
                // longer appears once the gift is claimed.
                string second = game.Play("phone2", GameSession.Login("gift1", "screen"));

                Assert.Contains("label_title = 新手礼包", first);
                // Gold 1500 is the starting 1000 plus the gift, with no sign-in reward, since the
                // sign-in view was left without signing.
                Assert.Equal(1500, user.Gold);
                // the operator's first-pay activity: 首充 shows its note, which leads to the activity and its quest to the shop
                Assert.Contains("view_pay_activity_notice/label_title = 充值活动", first);
                Assert.Contains("view_activity/widget_activity_detail/label_activity_title = 首充有礼", first);
                Assert.Contains("button_activity_quest_cell/label_desc = 首次充值智力，买1送1", first);
                Assert.Contains("view_shop/label_shop_title = 商城", first);
                Assert.DoesNotContain("view_new_player_gift", second);
                // A direct claim of the gift is refused once it has been taken, and gold does not
                // change.
                Assert.Equal(McErrorCode.USER_UnGetNewPlayerGift_DontExists.Value, Send(game, user, McLogicCode.User_GetNewPlayerGift));
                Assert.Equal(1500, user.Gold);
            }
        }

        [Fact]
        public void HeadIsBoughtAndUsedAndBuyingItAgainIsRefused()
        {
            using (var game = new GameSession())
            {
                UserRecord user = User(game, "bag1");
                // The script opens the bag, selects head cell 2, buys it with the action button,
                // then presses the same button again to use it.
                string output = game.Play("phone", GameSession.Login("bag1", "click button_backpack", "run 2", "screen", "click " + HeadCell + "2", "run 1", "screen",
                    "click button_action_cell", "run 2", "screen", "click button_action_cell", "run 0.2", "screen"));

                Assert.Contains("label_head_name = 蓝色头像", output);
                Assert.Contains("label_desc = 购买需要花费：金币 100", output);
                Assert.Contains("button_action_cell/label = 使用", output);
                Assert.Contains("label_float_tip = 成功更换头像", output);
                Assert.Equal("head_001", user.HeadImage);
                // The blue head costs 100 gold, leaving 900; buying it again by request is refused
                // and nothing is charged.
                Assert.Equal(900, user.Gold);
                Assert.Equal(McErrorCode.Item_OwnedHeadAlready.Value, Send(game, user, McLogicCode.Item_BuyInvisibleItem, "itemID", "20000002", "itemType", "Head", "itemExtra", "head_001"));
                Assert.Equal(900, user.Gold);
            }
        }

        [Fact]
        public void CardsOfTheWelcomeMailAreUsedOrSoldInTheBagAndAHeadWithoutEnoughGoldIsRefused()
        {
            using (var game = new GameSession())
            {
                // 50 gold is below the head's 100 price, and the owned double triangle skin makes
                // its trial card pay out gold later instead of granting the skin.
                UserRecord user = User(game, "bag2", u =>
                {
                    u.Gold = 50;
                    u.OwnSkins.Add(new DtoOwnMcSkinItem { Id = 901, SkinID = 1, McName = "mc_double_triangle", isRealOwn = true, TimeLimitLine = "" });
                });
                // Each later script on the same phone starts by logging in again through the
                // last-login button.
                string[] relogin = { "run 6", "click button_last_login", "run 6" };
                string output = game.Play("phone", GameSession.Login("bag2", "click button_backpack", "run 2", "click " + HeadCell + "2", "run 1", "click button_action_cell", "run 0.2", "screen"));
                Assert.Contains("label_float_tip = 金币不足", output);
                Assert.Empty(user.OwnHeads);

                // the operator's welcome mail brings gold and three trial cards
                output = game.Play("phone", relogin.Concat(new[] { "click view_pay/button_mail", "run 1", "click button_system_mail", "run 0.3", "click button_auto_get", "run 1", "screen" }).ToArray());
                // Card always clicks the first experience card cell, so each use or sale acts on
                // whichever card is first at that moment.
                const string Card = "click view_bag/rygrid_experience_card/button_experience_card_cell#1";
                const string Action = "click view_item_dialog/rygrid_signup_bottom/button_action_cell#";
                string[] cards = relogin.Concat(new[] { "click button_backpack", "run 2", "click button_experience_card", "run 1", "screen" }).ToArray();
                // The second action button on the first card sells it, and the later script uses
                // the first action button for the next card.
                output = game.Play("phone", cards.Concat(new[] { Card, "run 1", Action + "2", "run 2", "screen" }).ToArray());
                // the puzzle's trial dialog stays open: the next card is taken on another visit to the bag
                output += game.Play("phone", cards.Concat(new[] { Card, "run 1", Action + "1", "run 0.5", "screen", "click button_ok", "run 0.5", "screen", "run 2",
                    Card, "run 1", Action + "2", "run 2", "screen" }).ToArray());

                Assert.Contains("button_experience_card_cell/label_item_name = 口袋魔方体验卡", output);
                Assert.Contains("button_experience_card_cell/label_count = 2", output);
                Assert.Contains("label_desc = 成功使用魔方体验卡，是否立即体验？", output);
                Assert.Contains("label_float_tip = 出售成功", output);
                Assert.Contains("button_experience_card_cell/label_item_name = 双三角皮肤体验卡", output);
                Assert.Contains("你已经拥有该皮肤，使用该体验卡获得10金币", output);
                Assert.Contains("mc_pocket_cube", user.OwnedMc);
                Assert.Empty(user.Items);
                // Gold ends at 170 from 50 after the mail's gold, the sold card and the 10 paid
                // for the already-owned skin's card, and no items remain.
                Assert.Equal(170, user.Gold);
                // Selling item 60000001 again is refused because the bag holds no items.
                Assert.Equal(McErrorCode.Item_SellNoItem.Value, Send(game, user, McLogicCode.Item_SellToSystem, "ItemID", "60000001"));
            }
        }

        [Fact]
        public void SkinIsBoughtAndUsedInThePreviewAndDressesThePuzzleInPlay()
        {
            using (var game = new GameSession())
            {
                UserRecord user = User(game, "bag4");
                // The skin is picked from the bag, bought and then used from the preview's first
                // button, and the level view that opens goes to the top level to start play.
                string output = game.Play("phone", GameSession.Login("bag4", "click button_backpack", "run 2", "click view_bag/rygrid_skin/button_skin_cell#2", "run 3", "screen",
                    "click view_item_show/rygrid_button/button_cell#1", "run 2", "click view_item_show/rygrid_button/button_cell#1", "run 2", "screen",
                    "click view_item_dialog/rygrid_signup_bottom/button_action_cell#1", "run 6", "click button_max_level", "run 8", "screen"));

                // 预览视图打开后才收到按钮信息：先"购买"，买下后"使用"，使用后跳关卡选择
                Assert.Contains("view_item_show/label_desc = 购买需要花费：金币 100", output);
                Assert.Contains("view_item_show/rygrid_button/button_cell/label = 使用", output);
                Assert.Contains("button_action_cell/label = 挑战升级", output);
                Assert.Equal(900, user.Gold);
                // Skin 201 is the current skin of entry 3, the same value sent as mcId in the
                // refused request below.
                Assert.Equal(201, user.CurrentSkins[3]);
                // 三立方换上皮肤：目标图为皮肤的展示图
                Assert.Contains("view_play_classic/button_target/texture_target = 201", output);
                // 另一台手机登录：当前皮肤随进入游戏下发，三立方仍穿着它
                string other = game.Play("phone2", GameSession.Login("bag4", "click button_backpack", "run 2", "click view_bag/rygrid_mc/button_mc_cell#3", "run 3",
                    "click view_item_show/rygrid_button/button_cell#1", "run 6", "click button_max_level", "run 8", "screen"));
                Assert.Contains("view_play_classic/button_target/texture_target = 201", other);
                // Using an unknown skin item 999 is refused, and the current skin stays 201.
                Assert.Equal(McErrorCode.Item_DontExit.Value, Send(game, user, McLogicCode.Item_UseInvisibleItem, "itemID", "999", "itemType", "McSkin", "mcId", "3"));
                Assert.Equal(201, user.CurrentSkins[3]);
            }
        }

        [Fact]
        public void RingIsBoughtAndWornAndAnUnownedOrOwnedRingIsRefused()
        {
            using (var game = new GameSession())
            {
                UserRecord user = User(game, "bag5");
                // The gold ring is head cell 3; the action button first buys it and then, pressed
                // again, wears it.
                string output = game.Play("phone", GameSession.Login("bag5", "click button_backpack", "run 2", "click " + HeadCell + "3", "run 1", "screen",
                    "click button_action_cell", "run 2", "click button_action_cell", "run 0.3", "screen"));

                Assert.Contains("label_title = 金色头像框", output);
                Assert.Contains("label_float_tip = 成功更换头像框", output);
                Assert.Equal("head_outside_gold", user.AvatarBox);
                // The ring costs 100 gold, leaving 900; a second purchase and the use of the
                // unknown ring 999 are both refused without charging.
                Assert.Equal(900, user.Gold);
                Assert.Equal(McErrorCode.Item_OwnedHeadAlready.Value, Send(game, user, McLogicCode.Item_BuyInvisibleItem, "itemID", "30000001", "itemType", "HeadRing", "itemExtra", "head_outside_gold"));
                Assert.Equal(McErrorCode.Item_DontExit.Value, Send(game, user, McLogicCode.Item_UseInvisibleItem, "itemID", "999", "itemType", "HeadRing"));
                Assert.Equal(900, user.Gold);
            }
        }

        [Fact]
        public void EveryPuzzleOfTheBagIsPreviewedAndOneIsBoughtFromThePreview()
        {
            using (var game = new GameSession())
            {
                UserRecord user = User(game, "bag3");
                // The puzzle count comes from the static item table: a row counts when its second
                // '='-separated field is McItem.
                int puzzles = File.ReadAllLines(Path.Combine(game.ResourcesPath, "localdataList", "LD_StaticItemTable.txt")).Count(row => row.Split('=')[1] == "McItem");
                var steps = new[] { "click button_backpack", "run 2" }.ToList();
                // Cells are numbered from 1; each preview is dumped and then left with the back
                // button.
                for (int i = 1; i <= puzzles; i++)
                {
                    steps.AddRange(new[] { "click rygrid_mc/button_mc_cell#" + i, "run 3", "screen", "click view_item_show/button_back", "run 4" });
                }
                // Cell 6 is opened again and bought from the preview's first button.
                steps.AddRange(new[] { "click rygrid_mc/button_mc_cell#6", "run 3", "click view_item_show/rygrid_button/button_cell#1", "run 2", "screen" });
                string output = game.Play("phone", GameSession.Login("bag3", steps.ToArray()));

                Assert.DoesNotContain("mc_double_cube加载失败", output);
                Assert.DoesNotContain("Exception", output);
                Assert.Contains("view_item_show/label_self_desc = 先还原底层，再还原顶层", output);
                // The text before the last dump holds the previews and the last dump holds the
                // purchase; each preview shows one self description, so their count equals the
                // puzzle count.
                string previews = output.Substring(0, output.LastIndexOf("[ui_root]")), bought = output.Substring(output.LastIndexOf("[ui_root]"));
                Assert.Equal(puzzles, previews.Split("ui_root/view_normal_root_publish/view_item_show/label_self_desc = ").Length - 1);
                // 四阶立方：预览中购买后按钮变为经典教学与挑战升级
                Assert.Contains("view_item_show/label_desc = 购买需要花费：智力 30", output);
                Assert.Contains("view_item_show/label_title = 四阶立方", bought);
                Assert.Contains("view_item_show/rygrid_button/button_cell/label = 挑战升级", bought);
                lock (game.Server.Sync)
                {
                    Assert.Contains("mc_4x4_cube", user.OwnedMc);
                    // Intellect 70 is the starting 100 less the 30 the preview asked.
                    Assert.Equal(70, user.Intellect);
                }
            }
        }
    }
}
