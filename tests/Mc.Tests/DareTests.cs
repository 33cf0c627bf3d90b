extern alias server;

using System.Collections.Generic;
using System.Linq;
using System.Threading;
using Implement;
using Implement.Mc.AbsBaseClass;
using Rycommon.Event;
using server::GameServer;
using UnityEngine;
using UnityPlayer;
using Velmelor.Frame;
using Xunit;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Mc.Tests
{
    /// <summary>
    /// Dare mode (J11): the time and step limits the server gives on entering a level or a match against a recorded mate, buying
    /// more time with gold when a limit is hit, and the pass after buying.
    /// </summary>
    [Collection("Frame")]
    public class DareTests
    {
        /// <summary>An account made on the server beforehand logs in and taps the dare building.</summary>
        private static string[] ToDareMap(string name, params string[] then)
        {
            return GameSession.Login(name, new[] { "tap cube_dare", "run 3" }.Concat(then).ToArray());
        }

        [Fact]
        public void DareLevelRunsOutOfTimeBuysThirtySecondsWithGoldAndIsRefusedWhenGoldIsShort()
        {
            using (var game = new GameSession())
            {
                UserRecord user = game.CreateUser("dare1");
                // RunOutTwice is read lazily while the phone plays. Its gold change lands between
                // commands, after the first purchase.
                string output = game.Play("phone", RunOutTwice(game, user));
                Assert.Contains("view_play_classic/label_level_type = 挑战模式", output);
                Assert.Contains("view_play_classic/label_level_index = 难度：容易", output);
                // The level gives a 60 s limit and 25 steps. The short target view repeats the
                // time.
                Assert.Contains("view_play_classic/label_time_num = 01:00.00", output);
                Assert.Contains("view_play_classic/label_steps_num = 25", output);
                Assert.Contains("view_play_target_short/label_time_target = 时间: 01:00.00", output);
                Assert.Contains("view_dare_buy_dialog/label_message = 是否花费100金币购买30秒", output);
                // This screen is taken one second of play after buying 30 s, with the time already
                // run out.
                Assert.Contains("view_play_classic/label_time_num = 00:29.", output);
                Assert.Contains("view_dialog/label_message = 金币不足", output);
                // The result shows the level's target and the 30 s bought once. The refused second
                // purchase adds nothing.
                Assert.Contains("widget_result_dare/label_target_time = 目标: 01:00.00 + 额外: 00:30.00", output);
                lock (game.Server.Sync)
                {
                    Assert.Equal(57, user.Stamina);
                    // The 50 gold set by RunOutTwice is left untouched, because the second
                    // purchase was refused.
                    Assert.Equal(50, user.Gold);
                }
            }
        }

        /// <summary>
        /// In the in-process game: a dare level entered from the dare map's level wheel, the time runs out and 30 s are bought; the puzzle solved afterwards is passed by Pass_DarePassAfterBuy.
        /// </summary>
        [Fact]
        public void DareLevelSolvedAfterBuyingIsPassedWithTheBoughtTimeShown()
        {
            var game = PuzzleEngine.Instance;
            UserRecord user;
            int gold;
            lock (game.Session.Server.Sync)
            {
                // This account is shared by the tests in this process, so its gold is read first
                // and the balance is checked by difference.
                user = game.Session.Server.State.FindByName("triangles");
                gold = user.Gold;
            }
            lock (game.Session.Server.Sync)
            {
                // The level's record is dropped so the progress and victory asserted below come
                // from this pass alone.
                user.Levels.Remove("mc_double_triangle#1");
            }
            game.ToMap("cube_dare");
            game.Execute("tap mc_double_triangle_fire_level_select", "run 3", "tap level_index_plane_0");
            game.Execute("run 12", "click view_play_target_short/button_return", "run 1");
            Assert.Equal("01:00.00", game.Call(() => Player.Find("view_play_classic/label_time_num").GetComponent<UILabel>().text));
            // A 62 s run passes the 60 s limit, so the buy dialog must be open.
            game.Execute("click button_start", "run 62");
            Assert.NotNull(game.Call(() => Player.Find("view_dare_buy_dialog/button_ok")));

            // undo the scramble swipe by swipe; whenever a limit is hit the buy dialog is taken (30 s for 100 gold, 10 steps for 50)
            int spent = 0;
            // The scramble is undone from its last turn back.
            var path = game.Call(() => McRotateManager.Instance.InitPath_list.Select(p => new KeyValuePair<string, int>(p.CornerName, p.Rotation)).Reverse().ToList());
            foreach (var step in path)
            {
                // done adds up the angle each swipe turned. A step is undone once its angle plus
                // done is a multiple of 360: 120 needs 240 more, two 120 swipes. The loop also
                // stops if the puzzle finishes early.
                for (int done = 0; (step.Value + done) % 360 != 0 && !game.Call(() => McRotateManager.Instance.isFinish);)
                {
                    if (game.Call(() => Player.Find("view_dare_buy_dialog/button_ok") != null))
                    {
                        // The dialog's title tells which limit was hit: time costs 100 gold, steps
                        // cost 50.
                        spent += game.Call(() => Player.Find("view_dare_buy_dialog/label_title").GetComponent<UILabel>().text) == "购买时间" ? 100 : 50;
                        game.Execute("click view_dare_buy_dialog/button_ok", "run 1");
                        // The swipe is tried again once the dialog is closed; nothing was turned.
                        continue;
                    }
                    done += game.Swipe(step.Key.ToLower() + "_son_base", 40, 0, step.Key);
                }
            }
            game.Execute("run 3");
            // The gold award label may be missing; then the award is 0. Its text is like x14.
            int award = game.Call(() => Player.Find("view_level_finish/sprite_gold_award/label_gold_award") == null ? 0
                : int.Parse(Player.Find("view_level_finish/sprite_gold_award/label_gold_award").GetComponent<UILabel>().text.TrimStart('x')));
            Assert.Equal("胜利", game.Call(() => Player.Find("view_level_finish/widget_level_win/label_pass").GetComponent<UILabel>().text));
            Assert.Contains("额外", game.Call(() => Player.Find("view_level_finish/widget_result_dare/label_target_time").GetComponent<UILabel>().text));
            lock (game.Session.Server.Sync)
            {
                Assert.Equal(2, user.Progress("mc_double_triangle", 1).Max);
                Assert.Equal(1, user.Stat("mc_double_triangle").DareVictoryCount);
                // The balance is the starting gold, minus every purchase, plus the award.
                Assert.Equal(gold - spent + award, user.Gold);
            }
        }

        /// <summary>Help in a dare level entered from the dare map solves the puzzle by itself.</summary>
        [Fact]
        public void HelpSolvesADareLevel()
        {
            var game = PuzzleEngine.Instance;
            lock (game.Session.Server.Sync)
            {
                // Stamina is refilled, since earlier tests on this shared account may have spent
                // it.
                game.Session.Server.State.FindByName("triangles").Stamina = ServerState.MaxStamina;
            }
            game.ToMap("cube_dare");
            game.Execute("tap mc_double_triangle_fire_level_select", "run 3", "tap level_index_plane_0", "run 12",
                "click view_play_target_short/button_return", "run 1", "click view_play_classic/button_help");
            // This waits up to 60 s of game time for help to finish the puzzle.
            for (int i = 0; i < 60 && !game.Call(() => McRotateManager.Instance.isFinish); i++)
            {
                game.Execute("run 1");
            }
            Assert.True(game.Call(() => McRotateManager.Instance.isFinish && McRotateManager.Instance.isHelp));
            Assert.NotNull(game.Call(() => Player.Find("view_play_classic/widget_help")));
        }

        /// <summary>
        /// Dare against a recorded mate: the map's match list (Pass_ReqMateData) shows another player's best, and tapping it enters
        /// the middle dare level (playerMode) with that player's time and steps as the limits.
        /// </summary>
        [Fact]
        public void DareAgainstARecordedMateTakesTheMatesTimeAndStepsAsLimits()
        {
            using (var game = new GameSession())
            {
                UserRecord mate = game.CreateUser("mate1");
                UserRecord user = game.CreateUser("dare2");
                lock (game.Server.Sync)
                {
                    // Best times are in hundredths of a second: 4000 shows as 00:40.00 in the list
                    // and as the level's limit.
                    mate.Stat("mc_double_triangle").SelfBest = 4000;
                    // EndIndex becomes the step limit, 18.
                    mate.Stat("mc_double_triangle").EndIndex = 18;
                }
                string output = game.Play("phone", ToDareMap("dare2", "tap mc_double_triangle_fire_level_select", "run 3", "screen",
                    "click button_matching_cell", "run 8", "screen"));
                Assert.Contains("rygrid_matching/button_matching_cell/label_player_name = mate1", output);
                Assert.Contains("rygrid_matching/button_matching_cell/label_time = 00:40.00", output);
                Assert.Contains("view_play_classic/label_level_index = 难度：中等", output);
                Assert.Contains("view_play_classic/label_time_num = 00:40.00", output);
                Assert.Contains("view_play_classic/label_steps_num = 18", output);
                Assert.Contains("view_play_target_short/label_desc = 挑战玩家", output);
                // The mate level offers its own award, x14, shown before play.
                Assert.Contains("view_play_target_short/sprite_gold_award/label_gold_award = x14", output);
                lock (game.Server.Sync)
                {
                    Assert.Equal(57, user.Stamina);
                }
            }
        }

        /// <summary>
        /// Enters the first dare level of the double triangle, lets the time run out and buys 30 s; once the server has taken the
        /// 100 gold, the rest of the gold is spent elsewhere (the client learns it from its loop update), and the second time out
        /// can only be given up.
        /// </summary>
        private static IEnumerable<string> RunOutTwice(GameSession game, UserRecord user)
        {
            // The first run 62 outlasts the 60 s limit, and the buy dialog is accepted for 30 s.
            foreach (string command in ToDareMap("dare1", "tap mc_double_triangle_fire_level_select", "run 3", "tap level_index_plane_0", "run 5",
                "screen", "click view_play_target_short/button_return", "run 1", "click button_start", "run 62", "screen",
                "click view_dare_buy_dialog/button_ok", "run 1"))
            {
                yield return command;
            }
            // This runs when the phone asks for the next command. It polls until the server has
            // taken 100 gold (1000 to 900), then leaves 50, too little for a second purchase.
            for (bool bought = false; !bought; Thread.Sleep(20))
            {
                lock (game.Server.Sync)
                {
                    bought = user.Gold == 900;
                    user.Gold = bought ? 50 : user.Gold;
                }
            }
            // run 31 outlasts the bought 30 s. The second purchase is refused for lack of gold,
            // the refusal is closed, and the buy dialog's return gives up the level.
            foreach (string command in new[]
            {
                "screen", "run 31", "click view_dare_buy_dialog/button_ok", "run 1", "screen", "click view_dialog/button_ok", "run 0.5",
                "click view_dare_buy_dialog/button_return", "run 3", "screen"
            })
            {
                yield return command;
            }
        }
    }
}
