/*
 * These tests cover buying puzzles on the map, entering classic and dare levels, activities and
 * level results. Users are made on the server with MakeUser and then driven through scripted
 * client plays ("phone" or "pad"). Output is split on "[ui_root]", so screens[0] holds the log
 * before the first "screen" command and screens[n] holds the n-th dump. Send skips the client
 * entirely: it encodes a request and passes it to the server's handler, and Pair reads one key
 * from the reply. Server-side user fields are always read or changed under Server.Sync.
 */
extern alias server;

using System.Linq;
using Com.Dorvilio.Model;
using Rycommon.Net;
using Share_mc;
using Share_mc.Protocol;
using server::GameServer;
using Xunit;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Mc.Tests
{
    /// <summary>
    /// Puzzle map and unlocking (J09), classic levels (J10) and activities (J30), played through the player; the server's level results.
    /// </summary>
    [Collection("Frame")]
    public class PlayModeTests
    {
        /// <summary>An account made on the server beforehand logs in and taps the classic building.</summary>
        private static string[] ToMap(string name, params string[] then)
        {
            // Commands are wrapped by GameSession.Login, so the player taps the classic building
            // after logging in and before the caller's commands run.
            return GameSession.Login(name, new[] { "tap cube_classic", "run 3" }.Concat(then).ToArray());
        }

        /// <summary>
        /// Intellect and stamina are set under Server.Sync after the account exists, so the first
        /// play sees these values and not the account defaults.
        /// </summary>
        private static UserRecord MakeUser(GameSession game, string name, int intellect = 100, int stamina = 60)
        {
            UserRecord user = game.CreateUser(name);
            lock (game.Server.Sync)
            {
                user.Intellect = intellect;
                user.Stamina = stamina;
                return user;
            }
        }

        [Fact]
        public void UnownedPuzzleIsBoughtWithIntellectPlayedAndLeftRefusedWhenShortAndSkewbShareStaysLocked()
        {
            using (var game = new GameSession())
            {
                // Ten intellect is below the price of 30 shown in the buy dialog, so confirming
                // the buy only produces the shortage tip.
                UserRecord user = MakeUser(game, "map1", intellect: 10);
                string output = game.Play("phone", ToMap("map1", "click button_go_right", "run 2", "tap mc_skewb_cube", "run 2", "screen",
                    "click button_share_now", "run 2", "click button_go_left", "run 2", "click button_go_left", "run 2",
                    "tap mc_double_cube", "run 2", "screen", "click view_buy_mc_dialog/button_ok", "run 0.1", "screen"));
                Assert.Contains("view_buy_mc_dialog/label_message = 解锁条件：分享", output);
                Assert.Contains("view_buy_mc_dialog/sprite_intellect/label_intellect_count = X 30", output);
                Assert.Contains("label_float_tip = 智力不足", output);
                lock (game.Server.Sync)
                {
                    Assert.DoesNotContain("mc_double_cube", user.OwnedMc);
                    Assert.DoesNotContain("mc_skewb_cube", user.OwnedMc);
                    // Raised under the lock between the two plays, so the second play finds enough
                    // intellect for both purchases.
                    user.Intellect = 100;
                }

                // bought, it opens straight to play (help stays off there); left, it goes to its level wheel and from there to the map,
                // whose skewb cube is unlocked with intellect too
                output = game.Play("pad", ToMap("map1", "click button_go_left", "run 2", "tap mc_double_cube", "run 2", "click view_buy_mc_dialog/button_ok", "run 1",
                    "click button_action_cell", "run 4", "click view_play_classic/button_help", "run 2", "screen",
                    "click view_play_classic/button_return", "run 1", "click view_dialog/button_ok", "run 5", "screen", "click view_mc_select/button_return", "run 3",
                    "click button_go_right", "run 2", "click button_go_right", "run 2", "tap mc_skewb_cube", "run 2", "click view_buy_mc_dialog/button_ok", "run 1",
                    "click button_action_cell", "run 4", "screen"));
                // screens[1] is the play view after help was pressed, screens[2] is the level
                // wheel after leaving, and screens[3] is the skewb cube's play view.
                string[] screens = output.Split("[ui_root]");
                Assert.Contains("view_play_classic/label_mc_name = 二阶立方", screens[1]);
                Assert.DoesNotContain("widget_help", screens[1]);
                Assert.Contains("view_mc_select/label_mc_name = 二阶立方", screens[2]);
                // After the leave dialog is confirmed, the play view is closed and only the level
                // wheel remains.
                Assert.DoesNotContain("view_play_classic", screens[2]);
                Assert.Contains("view_play_classic/label_mc_name = 斜转立方", screens[3]);
                Assert.DoesNotContain("Exception", output);
                lock (game.Server.Sync)
                {
                    Assert.Contains("mc_double_cube", user.OwnedMc);
                    Assert.Contains("mc_skewb_cube", user.OwnedMc);
                    // 100 intellect minus 30 for the double cube leaves 70, and minus 30 for the
                    // skewb cube leaves 40.
                    Assert.Equal(40, user.Intellect);
                }
            }
        }

        [Fact]
        public void APuzzleBoughtOnTheDareMapAndTheGhostCubeArePlayedFromTheirLevelWheels()
        {
            using (var game = new GameSession())
            {
                UserRecord user = MakeUser(game, "map2");
                string output = game.Play("phone", GameSession.Login("map2", "tap cube_dare", "run 3", "click button_go_left", "run 2",
                    "tap mc_double_cube_fire_level_select", "run 2", "click view_buy_mc_dialog/button_ok", "run 1", "click button_action_cell", "run 4",
                    "tap level_index_plane_0", "run 5", "click view_play_target_short/button_return", "run 1", "screen",
                    "click view_play_classic/button_return", "run 1", "click view_dialog/button_ok", "run 5", "click view_mc_select/button_return", "run 3",
                    "click view_mc_select/button_return", "run 3", "tap cube_classic", "run 3", "click button_go_left", "run 2",
                    "tap mc_3x3_ghost_cube_ice_level_select", "run 3", "click button_solve_idea", "run 2", "screen",
                    "click view_classic_level_detail/button_return", "run 1", "tap level_index_plane_0", "run 5", "click view_play_target/button_return", "run 2", "screen"));
                // screens[1] is the dare level's play view, screens[2] is the ghost cube's level
                // detail, and screens[3] is its first classic level.
                string[] screens = output.Split("[ui_root]");
                Assert.Contains("view_play_classic/label_mc_name = 二阶立方", screens[1]);
                // In dare mode the level label shows a difficulty instead of a level number.
                Assert.Contains("view_play_classic/label_level_index = 难度：容易", screens[1]);
                // the level detail (破解进度) lists the ghost cube's levels, the last one its free play
                Assert.Contains("button_classic_level_solve_idea_cell/label_level_num = 关卡：4", screens[2]);
                Assert.Contains("button_classic_level_solve_idea_cell/label_desc = 自由还原三阶鬼魔方", screens[2]);
                Assert.Contains("view_play_classic/label_mc_name = 三阶鬼魔方", screens[3]);
                Assert.Contains("view_play_classic/label_level_index = 关卡：1", screens[3]);
                Assert.DoesNotContain("Exception", output);
                lock (game.Server.Sync)
                {
                    Assert.Contains("mc_double_cube", user.OwnedMc);
                    // Entering the dare level and the ghost cube's first level cost 5 stamina
                    // between them.
                    Assert.Equal(ServerState.MaxStamina - 5, user.Stamina);
                }
            }
        }

        [Fact]
        public void EnteringAClassicLevelCostsStaminaAndIsRefusedWhenTired()
        {
            using (var game = new GameSession())
            {
                // One stamina is less than the 2 this level takes (30 becomes 28 below), so
                // tapping the level gives the tired dialog and no play view.
                UserRecord user = MakeUser(game, "lvl1", stamina: 1);
                string output = game.Play("phone", ToMap("lvl1", "tap mc_double_triangle_ice_level_select", "run 3", "screen",
                    "tap level_index_plane_0", "run 2", "screen"));
                Assert.Contains("view_mc_select/widget_level_detail/label_level_index = 1", output);
                Assert.Contains("label_title = 没有足够体力", output);
                Assert.DoesNotContain("view_play_classic", output);

                lock (game.Server.Sync)
                {
                    user.Stamina = 30;
                }
                output = game.Play("pad", ToMap("lvl1", "tap mc_double_triangle_ice_level_select", "run 3", "tap level_index_plane_0", "run 5",
                    "click view_play_target/button_return", "run 2", "screen"));
                Assert.Contains("view_play_classic/label_level_index = 关卡：1", output);
                Assert.Contains("view_play_classic/label_stamina_value = 28", output);
                lock (game.Server.Sync)
                {
                    Assert.Equal(28, user.Stamina);
                }
            }
        }

        [Fact]
        public void TheOperatorsActivitiesAQuestDoneByUseIsClaimedOnceAnUnfinishedOneGoesToItsPuzzleAndTheRankedMatchHasItsBoard()
        {
            using (var game = new GameSession())
            {
                // Two users are needed so that the ranked match's board lists a rival next to the
                // player.
                UserRecord rival = MakeUser(game, "act0");
                UserRecord user = MakeUser(game, "act1");
                // the rival's solve of the ranked match's puzzle, as the rival's client reports it
                Assert.Equal(McErrorCode.Pass_SendAward.Value, Send(game, rival, McLogicCode.Pass_Over,
                    new DtoPass { McName = "mc_double_triangle", LevelIndex = 1, SpendTime = 900, SpendStep = 9 }).ErrorCode);
                // unlocking the double cube on the map does the double cube week's first quest
                game.Play("phone", ToMap("act1", "click button_go_left", "run 2", "tap mc_double_cube", "run 2", "click view_buy_mc_dialog/button_ok", "run 1", "click button_action_cell", "run 2"));
                // Gold is read after the unlock play and before the claim, so the later +40
                // measures the claimed award alone.
                int gold;
                lock (game.Server.Sync)
                {
                    gold = user.Gold;
                }
                // Each prefix ends in '#', and a cell index is appended to it, for example
                // Activity + "3" or Quest + "1/button_ensure".
                const string Activity = "click view_activity/scroll_view_activity/rygrid_activity/button_activity_cell#";
                const string Quest = "view_activity/widget_bottom/scroll_view_activity_quest/rygrid_activity_quest/button_activity_quest_cell#";
                // Shared opening for each later play: log in with the last-login button, then open
                // the activity view.
                string[] open = { "run 6", "click button_last_login", "run 6", "click button_activity", "run 2" };
                string output = game.Play("phone", open.Concat(new[] { "screen", Activity + "3", "run 1", "screen", "click " + Quest + "1/button_ensure", "run 2", "screen" }).ToArray());
                Assert.Contains("view_activity/widget_activity_detail/label_activity_title = 二阶立方解锁周", output);
                Assert.Contains("button_activity_quest_cell/label_desc = 解锁活动魔方", output);
                Assert.Contains("button_activity_quest_cell/button_ensure/label_ensure = 领取", output);
                Assert.Contains("rygrid_quest_award_show/button_quest_award_single_cell/label_award_num = x 40", output);
                Assert.Contains("label_activity_red_point_num = 1", output);
                lock (game.Server.Sync)
                {
                    // The 40 gold matches the "x 40" award shown on the quest, and quest record
                    // 201 is marked as awarded.
                    Assert.Equal(gold + 40, user.Gold);
                    Assert.Equal(QuestStatus.GotAward, user.ActivityQuests.Single(q => q.RecordID == 201).Status);
                }

                // In this second play the claim label is gone from the same activity, so the quest
                // can be claimed only once.
                output = game.Play("phone", open.Concat(new[] { Activity + "3", "run 1", "screen", Activity + "5", "run 1", "screen",
                    "click view_activity/widget_activity_detail/widget_dare_ranking_match/button_ranking_billboard", "run 2", "screen" }).ToArray());
                Assert.DoesNotContain("button_ensure/label_ensure = 领取", output);
                Assert.Contains("view_activity/widget_activity_detail/label_activity_title = 双三角排位赛", output);
                Assert.Contains("button_ranking_match_cell/label_ranking = 排名：1", output);
                Assert.Contains("rygrid_dare_ranking/button_dare_ranking_cell/label_user_name = act0", output);

                // 马上参与 goes to the ranked match's puzzle in dare mode
                output = game.Play("phone", open.Concat(new[] { Activity + "5", "run 1",
                    "click view_activity/widget_activity_detail/widget_dare_ranking_match/button_ranking_go_play", "run 4", "screen" }).ToArray());
                Assert.Contains("view_mc_select/label_level_type = 挑战模式", output);
                Assert.Contains("view_mc_select/label_mc_name = 双三角", output);

                // The second quest is not finished, so its button goes to the puzzle's dare mode
                // instead of paying out; gold therefore stays at +40.
                output = game.Play("phone", open.Concat(new[] { Activity + "2", "run 1", "screen", "click " + Quest + "2/button_ensure", "run 4", "screen" }).ToArray());
                Assert.Contains("button_activity_quest_cell/label_desc = 通过活动魔方的全部挑战关卡", output);
                Assert.Contains("view_mc_select/label_level_type = 挑战模式", output);
                Assert.Contains("view_mc_select/label_mc_name = 双三角", output);
                lock (game.Server.Sync)
                {
                    Assert.Equal(gold + 40, user.Gold);
                }
            }
        }

        [Fact]
        public void PassingLevelsKeepsTheBestAverageOfTheLastFiveAndItRanksTheDareMatch()
        {
            using (var game = new GameSession())
            {
                UserRecord other = MakeUser(game, "avg0");
                UserRecord user = MakeUser(game, "avg1");
                lock (game.Server.Sync)
                {
                    // A world average of 900 for the other player, which the user's best average
                    // has to beat.
                    other.Stat("mc_double_triangle").AverageBest = 900;
                }
                IHttpResp resp = null;
                // Each pass adds a time to a window of the last five. For example, the sixth pass
                // drops the 1000, so the window holds 2000 and four 600s, and 4400 / 5 = 880.
                foreach (int time in new[] { 1000, 2000, 600, 600, 600, 600, 600 })
                {
                    resp = Send(game, user, McLogicCode.Pass_Over, new DtoPass { McName = "mc_double_triangle", LevelIndex = 1, SpendTime = time, SpendStep = 9 });
                    Assert.Equal(McErrorCode.Pass_SendAward.Value, resp.ErrorCode);
                }
                // averages of the last five: 1000, 1500, 1200, 1050, 960, 880, 600; the best is kept and beats the other player's 900
                Assert.Equal(600, user.Stat("mc_double_triangle").AverageBest);
                Assert.Equal(600, user.Stat("mc_double_triangle").SelfBest);
                // The reply to the last pass reports the world best broken, because 600 is below
                // the other player's 900.
                Assert.Equal("true", Pair(resp, "breakWorldAverageBest"));

                // the operator's ranked match on the double triangle
                resp = Send(game, user, McLogicCode.Activity_GetDareRankMatcingRanking, null, "activityID", "4");
                var board = McProtobufSerializer.DeSerialize<Dto_Complex>(resp.MessageBytes).GetMessage<System.Collections.Generic.List<Dto_DareRankMatchBillboard>>();
                // The board is ordered by average time: avg1 at 600 comes before avg0 at 900.
                Assert.Equal(new[] { "avg1", "avg0" }, board.Select(b => b.UserName));
                Assert.Equal(600, board[0].AverageTime);
            }
        }

        /// <summary>A request as the client sends it, straight to the server stand-in.</summary>
        private static IHttpResp Send(GameSession game, UserRecord user, McLogicCode code, object body, params string[] pairs)
        {
            // Each call opens a new server session for the user and sends the request with that
            // token.
            string token;
            lock (game.Server.Sync)
            {
                token = game.Server.State.NewSession(user);
            }
            // A null body leaves bodyMessage unset, so the request carries only the key/value
            // pairs.
            var complex = new Dto_Complex { bodyMessage = body == null ? null : McProtobufSerializer.Serialize(body) };
            // The pairs are read two at a time, a key followed by its value.
            for (int i = 0; i < pairs.Length; i += 2)
            {
                complex.AppendData(pairs[i], pairs[i + 1]);
            }
            byte[] req = RyNetModelEncoder.Instance.Encode(new HttpReq(0, code.Value, McProtobufSerializer.Serialize(complex)));
            // The server's reply bytes are decoded into a response; the token it returns through
            // out is not used after this.
            return RyNetModelEncoder.Instance.GetResp(game.Server.Handle(req, token, out token));
        }

        private static string Pair(IHttpResp resp, string key)
        {
            // First throws if the reply has no pair with this key, so asking for a missing key
            // fails the test.
            return McProtobufSerializer.DeSerialize<Dto_Complex>(resp.MessageBytes).pairs.First(p => p.key == key).value;
        }
    }
}
