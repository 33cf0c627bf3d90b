/*
 * Drives whole client sessions against the in-process game server and checks quests, the daily
 * sign-in, the activity view and the billboards, both by the screen dumps the client prints and by
 * the user records on the server. Each test builds its own GameSession, seeds users directly in
 * the server state under Server.Sync through User, plays scripted commands on a named device with
 * Play and Login, and then asserts on the text output. Send skips the client and posts one encoded
 * request to the server's Handle, so refusals such as an already claimed quest, an unfinished one
 * or a second sign-in can be checked by error code after the UI flow.
 */
extern alias server;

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
    public class QuestBillboardTests
    {
        private const string Task = "ui_root/view_normal_root_publish/view_task";
        private const string Board = "ui_root/view_normal_root_publish/view_billboard";

        /// <summary>From the start to the main screen as an existing user (the sign-in popup closed if it opened).</summary>
        private static UserRecord User(GameSession game, string name, int exp = 0, string nationality = "China")
        {
            // Server state is changed here only while holding Server.Sync, the same lock the tests
            // take when they edit or read server records directly.
            lock (game.Server.Sync)
            {
                // The null third argument is passed through as is; exp and nationality are set
                // afterwards so the board tests can rank by experience (9950 against 50) and
                // filter by country ("Japan" against the default "China").
                UserRecord user = game.Server.State.CreateUser(name, "pass123", null);
                user.Exp = exp;
                user.Nationality = nationality;
                // The guides are marked passed so that, after login, the client lands on the main
                // screen rather than in the new-player guide.
                GameSession.PastGuides(user);
                return user;
            }
        }

        /// <summary>A request as the client sends it, straight to the server stand-in; returns the error code.</summary>
        private static ushort Send(GameSession game, UserRecord user, McLogicCode code, object body = null, string key = null, string value = null)
        {
            string token;
            lock (game.Server.Sync)
            {
                // Each call opens a new session for the user and uses its token, so Send works
                // whether or not the scripted client is logged in as that user.
                token = game.Server.State.NewSession(user);
            }
            // A given body is serialized into bodyMessage; with no body, bodyMessage stays null,
            // as in the daily quest claim, which carries its id only as a key/value pair.
            var complex = new Dto_Complex { bodyMessage = body == null ? null : McProtobufSerializer.Serialize(body) };
            if (key != null)
            {
                // At most one pair is attached, for example key "id" with the quest id as a
                // string, or "index" with "2".
                complex.AppendData(key, value);
            }
            // Module code 0 and the logic code's value wrap the serialized complex, and the whole
            // request is encoded in the client's wire form.
            byte[] req = RyNetModelEncoder.Instance.Encode(new HttpReq(0, code.Value, McProtobufSerializer.Serialize(complex)));
            // Handle returns the encoded response and hands back a token through the out
            // parameter, which is dropped; only the decoded error code is returned, to be compared
            // with McErrorCode or RyErrorCode values.
            return RyNetModelEncoder.Instance.GetResp(game.Server.Handle(req, token, out token)).ErrorCode;
        }

        [Fact]
        public void DailyQuestDoneByViewingACardIsClaimedOnceWithAnAwardsPopup()
        {
            using (var game = new GameSession())
            {
                UserRecord alice = User(game, "alice");
                User(game, "bob", 500);
                DtoDailyQuest card;
                lock (game.Server.Sync)
                {
                    // The card-viewing quest is moved to the front of the list so that the
                    // script's cell path without a #number reaches it.
                    card = alice.DailyQuests.Single(q => q.DailyQuestType == "SeeOtherVisitingCard");
                    alice.DailyQuests.Remove(card);
                    alice.DailyQuests.Insert(0, card);
                    // Setting today's check-in day and year keeps the sign-in popup from opening
                    // at login, so the first click of the script finds the main screen.
                    alice.LastCheckInDay = System.DateTime.Now.DayOfYear;
                    alice.LastCheckInYear = System.DateTime.Now.Year;
                }
                // The script opens the task list, presses the quest's go button, which leads to
                // the world billboard, opens bob's card from the first row, and goes back twice to
                // the task list; it then claims the quest and closes the awards popup, with
                // "screen" dumping the UI between steps.
                string output = game.Play("phone", GameSession.Login("alice",
                    "click button_routine", "run 0.5", "click button_task", "run 2", "screen",
                    "click rygrid_daily_quest/button_daily_quest_cell/button_ensure", "run 2", "screen",
                    "click rygrid_billboard_world/button_world_billboard_cell/button_head", "run 2", "click view_visiting_card/button_return", "run 1",
                    "click view_billboard/button_return", "run 2", "screen",
                    "click rygrid_daily_quest/button_daily_quest_cell/button_ensure", "run 2", "screen",
                    "click view_show_awards/button_ensure", "run 1", "screen"));

                // The asserts follow the script in order: the quest's text, bob as the board's
                // first row, the claim label, the 50 award, and the claimed tick.
                Assert.Contains(Task + "/widget_daily_quest/scroll_view_daily_quest/rygrid_daily_quest/button_daily_quest_cell/label_quest_desc = 查看1次别人的名片", output);
                Assert.Contains(Board + "/widget_world_billboard/scroll_view_world_billboard/rygrid_billboard_world/button_world_billboard_cell/label_billboard_name = bob", output);
                Assert.Contains("button_daily_quest_cell/button_ensure/label_ensure = 领取", output);
                Assert.Contains("view_show_awards/rygrid_award/button_award_cell/label_num = x 50", output);
                Assert.Contains("button_daily_quest_cell/sprite_tick/label_tick_get = 已领取", output);
                lock (game.Server.Sync)
                {
                    // Gold 1050 is the starting 1000 plus the 50 shown in the awards popup, and
                    // exp 10 comes from the quest, since alice started at 0.
                    Assert.Equal(QuestStatus.GotAward, card.Status);
                    Assert.Equal(1050, alice.Gold);
                    Assert.Equal(10, alice.Exp);
                }
                // A second claim sent directly with the quest id is refused as already taken, so
                // the award cannot be collected twice.
                Assert.Equal(McErrorCode.Task_Already_Get.Value, Send(game, alice, McLogicCode.Quest_RequestGetDaily, null, "id", card.Id.ToString()));
            }
        }

        [Fact]
        public void ANewPlayersGrowUpQuestsAreListedAndUnlockingAPuzzleDoesOneThatIsClaimed()
        {
            using (var game = new GameSession())
            {
                UserRecord alice = User(game, "alice");
                lock (game.Server.Sync)
                {
                    alice.LastCheckInDay = System.DateTime.Now.DayOfYear;
                    alice.LastCheckInYear = System.DateTime.Now.Year;
                }
                // These steps reach the grow-up tab through the routine and task buttons; the same
                // steps are replayed after the relogin below.
                string[] growUp = { "click button_routine", "run 0.5", "click button_task", "run 2", "click button_grow_up", "run 1", "screen" };
                string output = game.Play("phone", GameSession.Login("alice", growUp));
                Assert.Contains("rygrid_grow_up_about_mc/button_about_mc_cell/label_desc = 解锁该魔方", output);
                Assert.Contains("rygrid_grow_up_about_mc/button_about_mc_cell/label_desc = 通关该魔方的全部经典关卡", output);
                // While any grow-up quest is still open, the all-done message must not show.
                Assert.DoesNotContain("恭喜你，完成了所有魔方的成长任务！", output);

                // the double cube unlocked on the map: its grow-up quest is done and claimed from the list
                game.Play("phone", new[] { "run 6", "click button_last_login", "run 6", "tap cube_classic", "run 3", "click button_go_left", "run 2", "tap mc_double_cube", "run 2",
                    "click view_buy_mc_dialog/button_ok", "run 1", "click button_action_cell", "run 2" });
                // A new run on the same device logs in again through button_last_login, reopens
                // the grow-up list and claims the third cell, the one the asserts below tie to the
                // double cube.
                output = game.Play("phone", new[] { "run 6", "click button_last_login", "run 6" }.Concat(growUp)
                    .Concat(new[] { "click rygrid_grow_up_about_mc/button_about_mc_cell#3", "run 2", "screen" }).ToArray());
                // The single red point on the grow-up tab marks the one quest that is ready to
                // claim.
                Assert.Contains("label_red_point_grow_up = 1", output);
                Assert.Contains("rygrid_grow_up_about_mc/button_about_mc_cell/label_status = 领取", output);
                Assert.Contains("view_show_awards/rygrid_award/button_award_cell/label_num = x 50", output);
                lock (game.Server.Sync)
                {
                    // The claim is recorded on the server as GotAward; gold 1050 and exp 10 are
                    // the starting values plus this quest's award.
                    Assert.Equal(QuestStatus.GotAward, alice.GrowUpQuests.Single(q => q.McName == "mc_double_cube").Status);
                    Assert.Equal(1050, alice.Gold);
                    Assert.Equal(10, alice.Exp);
                }
                // The request carries a full DtoMcGrowUpInfo body with status Finish, yet the
                // server refuses it because its own record shows the award taken.
                Assert.Equal(McErrorCode.Task_Already_Get.Value, Send(game, alice, McLogicCode.Quest_RequestGetGrowUpAboutMc,
                    new DtoMcGrowUpInfo { Id = alice.GrowUpQuests.Single(q => q.McName == "mc_double_cube").Id, McName = "mc_double_cube", Status = QuestStatus.Finish, ExtraDesc = "" }));
            }
        }

        [Fact]
        public void UnfinishedQuestsCannotBeClaimed()
        {
            using (var game = new GameSession())
            {
                UserRecord alice = User(game, "alice");
                // A fresh user's first daily quest and first flash quest are unfinished, so claims
                // for them and for the grow-up level reward at index 2 must each be refused.
                DtoDailyQuest daily = alice.DailyQuests[0];
                DtoQuestInfo flash = alice.FlashQuests[0];

                Assert.Equal(McErrorCode.Quest_DailyDontExit.Value, Send(game, alice, McLogicCode.Quest_RequestGetDaily, null, "id", daily.Id.ToString()));
                // The flash claim sends the quest object itself as its body, unlike the daily
                // claim's id pair, and both are refused with the same Quest_DailyDontExit code.
                Assert.Equal(McErrorCode.Quest_DailyDontExit.Value, Send(game, alice, McLogicCode.Quest_RequestGetFlash, flash));
                Assert.Equal(McErrorCode.Quest_GrowUpReachLevelDontExit.Value, Send(game, alice, McLogicCode.Quest_RequestGetGrowUpReachLevel, null, "index", "2"));
                // Gold stays at the starting 1000, so none of the refused claims paid out.
                Assert.Equal(1000, alice.Gold);
            }
        }

        [Fact]
        public void SignInOnceADayTheSecondTimeIsRefused()
        {
            using (var game = new GameSession())
            {
                UserRecord alice = User(game, "alice");
                // This user is not marked as checked in, so the sign-in popup shows at login; the
                // first day cell is tapped twice, 3 seconds apart.
                string output = game.Play("phone", GameSession.Login("alice", "screen", "click rygrid_signup_up/button_day_cell", "run 0.5", "screen",
                    "run 3", "click rygrid_signup_up/button_day_cell", "run 0.5", "screen"));

                Assert.Contains("view_signup/rygrid_signup_up/button_day_cell/label_day = 第一天", output);
                Assert.Contains("label_float_tip = 成功签到", output);
                Assert.Contains("label_float_tip = 你已经签到", output);
                // One sign-in adds 10 to the starting 1000, and the second tap pays nothing.
                Assert.Equal(1010, alice.Gold);
                // A direct check-in request is refused as well, and the count stays at 1.
                Assert.Equal(McErrorCode.CheckIn_TodayYet.Value, Send(game, alice, McLogicCode.CheckIn_CheckIn));
                Assert.Equal(1, alice.CheckInCount);
            }
        }

        [Fact]
        public void WithNoActivityRunningTheActivityViewShowsItsEmptyStateBesideTheNotices()
        {
            using (var game = new GameSession())
            {
                lock (game.Server.Sync)
                {
                    // an operator who runs no activity
                    game.Server.State.Activities.Clear();
                }
                game.CreateUser("alice");
                string output = game.Play("phone", GameSession.Login("alice", "click button_activity", "run 2", "screen",
                    "click rygrid_notice/button_notice_cell#2", "run 1", "screen"));
                string notice = "view_activity/widget_notice_detail/";

                Assert.Contains("view_activity/widget_no_activity/label_no_activity = 当前没有活动", output);
                Assert.Contains(notice + "rygrid_notice/button_notice_cell/label_notice_title = 新魔方上线", output);
                // The texture is checked only in the last dump, taken after the second notice cell
                // was opened, so it shows that the detail switched to that notice.
                Assert.Contains(notice + "widget_notice_texture/texture_notice = notice_new_mc_chn", output.Substring(output.LastIndexOf("[ui_root]")));
                Assert.DoesNotContain("label_no_notice", output);
                Assert.DoesNotContain("button_ranking", output);
                // No exception may appear anywhere in the client's log.
                Assert.DoesNotContain("Exception", output);
            }
        }

        [Fact]
        public void ExperienceBoardShowsAPlayerPastTheLastTitleAtTheTopLevelAndStillDrawsTheRowsBelow()
        {
            using (var game = new GameSession())
            {
                // With 9950 exp alice is beyond the last title; the board must show her level as
                // 100 and still draw bob's row at level 1 beneath her.
                UserRecord alice = User(game, "alice", 9950);
                User(game, "bob", 50);
                lock (game.Server.Sync)
                {
                    alice.LastCheckInDay = System.DateTime.Now.DayOfYear;
                    alice.LastCheckInYear = System.DateTime.Now.Year;
                }
                string board = game.Play("phone", GameSession.Login("alice",
                    "click button_puzzlers", "run 0.5", "click button_billboard", "run 2", "screen"));

                string cell = "rygrid_billboard_world/button_world_billboard_cell/";
                Assert.Contains(cell + "label_exp_level = Lv.[FFF001FF]100[-]", board);
                Assert.Contains(cell + "label_billboard_name = bob", board);
                Assert.Contains(cell + "label_exp_level = Lv.[FFF001FF]1[-]", board);
            }
        }

        [Fact]
        public void PuzzleBoardListsTimesInOrderAndFiltersByCountry()
        {
            using (var game = new GameSession())
            {
                UserRecord alice = User(game, "alice");
                UserRecord bob = User(game, "bob", 0, "Japan");
                UserRecord carol = User(game, "carol");
                lock (game.Server.Sync)
                {
                    // Best times on the double triangle are 3000, 5000 and 9000, giving the world
                    // order alice, bob, carol; 3000 shows as 00:30.00, and bob alone is in Japan.
                    alice.Stat("mc_double_triangle").SelfBest = 3000;
                    bob.Stat("mc_double_triangle").SelfBest = 5000;
                    carol.Stat("mc_double_triangle").SelfBest = 9000;
                    alice.LastCheckInDay = carol.LastCheckInDay = System.DateTime.Now.DayOfYear;
                    alice.LastCheckInYear = carol.LastCheckInYear = System.DateTime.Now.Year;
                }
                string output = game.Play("phone", GameSession.Login("alice",
                    "click button_puzzlers", "run 0.5", "click button_billboard", "run 2", "click button_mc_position", "run 1",
                    "click rygrid_billboard_mc/button_mc_cell", "run 2", "screen", "click toggle_is_nationality", "run 2", "screen"));

                // Each dump begins with the [ui_root] marker, so the last two pieces are the world
                // ranking and, after the nationality toggle, the country ranking.
                string[] screens = output.Split("[ui_root]");
                string world = screens[screens.Length - 2], country = screens[screens.Length - 1];
                string names = "rygrid_mc_time_rank/button_mc_time_billboard_cell/label_player_name = ";
                // Row order is checked by where each name first occurs; the screen text is passed
                // as the failure message.
                Assert.True(world.IndexOf(names + "alice") < world.IndexOf(names + "bob") && world.IndexOf(names + "bob") < world.IndexOf(names + "carol"), world);
                Assert.Contains("label_player_time_mc_time_my_pos = 我的单次记录: 00:30.00  世界排行", world);
                Assert.Contains(names + "carol", country);
                // The country filter keeps carol and drops bob's Japan row, while alice's own line
                // switches from world to regional ranking.
                Assert.DoesNotContain(names + "bob", country);
                Assert.Contains("label_player_time_mc_time_my_pos = 我的单次记录: 00:30.00  地区排行", country);

                // the slowest player's own row stays in its place, last, once; another's card shows his world and country ranks
                output = game.Play("pad", GameSession.Login("carol",
                    "click button_puzzlers", "run 0.5", "click button_billboard", "run 2", "click button_mc_position", "run 1",
                    "click rygrid_billboard_mc/button_mc_cell", "run 2", "screen", "click rygrid_mc_time_rank/button_mc_time_billboard_cell#2/button_head", "run 2", "screen"));
                screens = output.Split("[ui_root]");
                world = screens[screens.Length - 2];
                // Splitting on the row prefix yields one more piece than there are rows, so 3
                // means exactly three rows: carol's own row is not repeated.
                Assert.Equal(3, world.Split(names).Length - 1);
                Assert.True(world.IndexOf(names + "bob") < world.IndexOf(names + "carol"), world);
                // Carol's own position is 3 because her 9000 is the slowest of the three.
                Assert.Contains("label_player_rank_mc_time_my_pos = 3", world);
                string card = screens[screens.Length - 1];
                // Bob's card shows world rank 2 behind alice and country rank 1, since he is the
                // only player in Japan.
                Assert.Contains("view_visiting_card/label_name = bob", card);
                Assert.Contains("sprite_world_rank/label_single_world_rank = 2", card);
                Assert.Contains("sprite_country_rank/label_single_country_rank = 1", card);
            }
        }
    }
}
