extern alias server;

using System;
using System.Collections.Generic;
using System.Linq;
using Implement;
using Implement.Mc.AbsBaseClass;
using server::GameServer;
using UnityEngine;
using UnityPlayer;
using Velmelor.Frame;
using Xunit;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Mc.Tests
{
    /// <summary>
    /// Classic level play (J10) and the in-play tools (J13) on the in-process game: a level is solved with swipes, the finish check
    /// sends Pass_Over, the finish view shows the server's awards, and its buttons play the level again or go on to the next one.
    /// </summary>
    [Collection("Frame")]
    public class LevelPlayTests
    {
        [Fact]
        public void ALevelBeforeTheLastIsAwardedByTheServerRetriedFollowedByTheNextLevelAndLeftForTheMap()
        {
            // The engine is shared by every test in the "Frame" collection and keeps state between
            // them. Reset therefore sets the award count and stamina first, and the later checks
            // are relative to the values read here.
            var game = PuzzleEngine.Instance;
            UserRecord user = Reset(game);
            int gold, exp, stamina;
            lock (game.Session.Server.Sync)
            {
                // With this "asset#index" entry removed, the wheel opens on level 1, as the next
                // assertion checks.
                user.Levels.Remove("mc_double_triangle#0");
                gold = user.Gold;
                exp = user.Exp;
                stamina = user.Stamina;
            }
            // the classic map, the double triangle's level wheel on its first level, whose plane enters it
            game.ToMap("cube_classic");
            game.Execute("tap mc_double_triangle_ice_level_select", "run 3");
            Assert.Equal("1", Label(game, "view_mc_select/widget_level_detail/label_level_index"));
            EnterOnTheWheel(game);
            Assert.Equal("关卡：1", Label(game, "view_play_classic/label_level_index"));
            Solve(game);
            // level 1 of the server's counting: 10 + 2 gold, 5 + 1 exp, no intellect
            Assert.Equal("x12", Label(game, "view_level_finish/sprite_gold_award/label_gold_award"));
            Assert.Equal("x6", Label(game, "view_level_finish/sprite_exp_award/label_exp_award"));
            Assert.Null(game.Call(() => Player.Find("view_level_finish/sprite_intellect_award")));
            // Reset set PassCount to 0, so one pass leaves 19 and the next pass leaves 18.
            Assert.Equal("剩余次数:19", Label(game, "view_level_finish/sprite_gold_award/label_gold_award_count"));
            Assert.Equal(new[] { "star", "star", "star" }, game.Call(() => new[] { "left", "mid", "right" }
                .Select(s => Player.Find("view_level_finish/widget_level_win/sprite_star_" + s).GetComponent<UISprite>().spriteName).ToArray()));
            lock (game.Session.Server.Sync)
            {
                // The server's figures must match the labels: +12 gold and +6 exp.
                Assert.Equal(gold + 12, user.Gold);
                Assert.Equal(exp + 6, user.Exp);
            }

            // retry: the same level is entered again (stamina paid) and scrambled anew
            game.Execute("click view_level_finish/widget_level_win/button_restart_win", "run 3");
            Assert.Null(game.Call(() => Player.Find("view_level_finish")));
            Assert.Equal("关卡：1", Label(game, "view_play_classic/label_level_index"));
            Assert.Equal("0", Label(game, "view_play_classic/label_steps_num"));
            Assert.False(game.Call(() => McRotateManager.Instance.isFinish));
            lock (game.Session.Server.Sync)
            {
                // Two entries so far (the first and the retry) cost 4 stamina, which is 2 each.
                Assert.Equal(stamina - 4, user.Stamina);
            }

            // next level: solved again, the finish view goes to the level wheel on the next level, whose plane enters it
            Solve(game);
            Assert.Equal("剩余次数:18", Label(game, "view_level_finish/sprite_gold_award/label_gold_award_count"));
            game.Execute("click view_level_finish/button_return", "run 5");
            Assert.Equal("2", Label(game, "view_mc_select/widget_level_detail/label_level_index"));
            EnterOnTheWheel(game);
            Assert.Equal("关卡：2", Label(game, "view_play_classic/label_level_index"));

            // solved, the finish view goes back to the map; another puzzle entered from there is played in a play view of its own
            Solve(game);
            // Level 2 awards 14 gold, two more than level 1's 12.
            Assert.Equal("x14", Label(game, "view_level_finish/sprite_gold_award/label_gold_award"));
            game.Execute("click view_level_finish/button_return_to_map", "run 5", "tap mc_triple_triangle_ice_level_select", "run 3");
            EnterOnTheWheel(game);
            Assert.Equal("三三角", Label(game, "view_play_classic/label_mc_name"));
            Assert.Equal("mc_triple_triangle", game.Call(() => ViewPlayClassic.Instance.mcLevelDataInfo.McAssetName));
            lock (game.Session.Server.Sync)
            {
                // Four entries cost 8 stamina: level 1, its retry, level 2, and the triple
                // triangle.
                Assert.Equal(stamina - 8, user.Stamina);
                // Passing levels 1 and 2 leaves the progress at 3.
                Assert.Equal(3, user.Progress("mc_double_triangle", 0).Current);
            }
        }

        [Fact]
        public void PauseHelpStepsFormulaStepsRestartAndSkinListWorkInPlay()
        {
            var game = PuzzleEngine.Instance;
            UserRecord user = Reset(game);
            // the level's extra formulas come with the server's operator data: the play view shows its "look at the formulas" tip, which help stops
            // the double triangle's level wheel on its first level, whose plane enters it
            lock (game.Session.Server.Sync)
            {
                user.Levels.Remove("mc_double_triangle#0");
            }
            game.ToMap("cube_classic");
            // The plane is tapped directly rather than through EnterOnTheWheel, so the target
            // view's formula cells can be checked before it is closed.
            game.Execute("tap mc_double_triangle_ice_level_select", "run 3", "tap level_index_plane_0", "run 5");
            Assert.NotNull(game.Call(() => Player.Find("view_play_target/widget_classic/rygrid_formula/button_formula_cell")));
            game.Execute("click view_play_target/button_return", "run 2");
            Assert.Equal("关卡：1", Label(game, "view_play_classic/label_level_index"));

            // a turn starts the clock; pause stops it and swaps the buttons, start goes on
            game.Swipe("a_son_base", 40, 0, "A");
            Assert.Equal("1", Label(game, "view_play_classic/label_steps_num"));
            game.Execute("click view_play_classic/button_pause", "run 0.5");
            // The time is read after pausing and must be unchanged one second later.
            string paused = Label(game, "view_play_classic/label_time_num");
            game.Execute("run 1");
            Assert.Equal(paused, Label(game, "view_play_classic/label_time_num"));
            Assert.Null(game.Call(() => Player.Find("view_play_classic/button_pause")));
            game.Execute("click view_play_classic/button_start", "run 1");
            Assert.NotEqual(paused, Label(game, "view_play_classic/label_time_num"));

            // help solves the puzzle by itself; its step and formula buttons turn the solution back and forth
            game.Execute("click view_play_classic/button_help", "run 10");
            Assert.True(game.Call(() => McRotateManager.Instance.isFinish && McRotateManager.Instance.isHelp));
            Assert.NotNull(game.Call(() => Player.Find("view_play_classic/widget_help")));
            var solved = game.Call(() => Places());
            game.Execute("click view_play_classic/button_go_back", "run 2");
            // One step back moves the parts off the solved places, and one step forward puts them
            // back.
            Assert.False(Same(solved, game.Call(() => Places())));
            game.Execute("click view_play_classic/button_go_front", "run 2");
            Assert.True(Same(solved, game.Call(() => Places())));
            game.Execute("click view_play_classic/button_go_back_formula", "run 8");
            Assert.False(Same(solved, game.Call(() => Places())));
            game.Execute("click view_play_classic/button_go_front_formula", "run 8");
            Assert.True(Same(solved, game.Call(() => Places())));

            // restart: paid with stamina, a new scramble, help and clock cleared
            game.Execute("click view_play_classic/button_restart", "run 3");
            Assert.False(game.Call(() => McRotateManager.Instance.isFinish || McRotateManager.Instance.isHelp));
            Assert.False(Same(solved, game.Call(() => Places())));
            Assert.Null(game.Call(() => Player.Find("view_play_classic/widget_help")));
            Assert.Equal("00:00.00", Label(game, "view_play_classic/label_time_num"));
            lock (game.Session.Server.Sync)
            {
                // Entering the level and restarting it cost 2 stamina each.
                Assert.Equal(ServerState.MaxStamina - 4, user.Stamina);
            }

            // back on the level wheel, its free play (the last level, a new game) has the skin list of this puzzle over the play view
            game.Execute("click view_play_classic/button_return", "run 1", "click view_dialog/button_ok", "run 5", "click view_mc_select/button_max_level", "run 3");
            if (game.Call(() => Player.Find("view_dialog/button_cancel")) != null)
            {
                game.Execute("click view_dialog/button_cancel", "run 3");   // "新开局" when a game of it was saved
            }
            game.Execute("click view_play_target/button_return", "run 2");
            // Level 4 is the free-play level picked by button_max_level.
            Assert.Equal("关卡：4", Label(game, "view_play_classic/label_level_index"));
            game.Execute("click view_play_classic/button_skin", "run 1");
            Assert.NotNull(game.Call(() => Player.Find("view_skin_list/scroll_view_mc_list/rygrid_skin_list/button_skin_cell")));
            game.Execute("click view_skin_list/button_return", "run 1");
            Assert.Null(game.Call(() => Player.Find("view_skin_list")));
        }

        /// <summary>
        /// The first solve of a puzzle holds its world record: the server makes it the players' notice, and another player's bar
        /// scrolls it after that player's next loop update.
        /// </summary>
        [Fact]
        public void ABrokenWorldRecordScrollsOnAnotherPlayersBar()
        {
            var game = PuzzleEngine.Instance;
            Reset(game);
            // The first solve of the double triangle by "triangles" is what sets the world record
            // that the other player sees.
            Enter(game);
            Solve(game);
            game.Session.CreateUser("watcher");
            string output = game.Session.Play("watcher", GameSession.Login("watcher",
                "click view_notice_in_main/widget_root", "run 1", "click view_notice_in_main/widget_root", "run 2", "screen",
                "run 21", "click sprite_loop_notice_rect", "run 1", "screen"));
            string[] screens = output.Split("[ui_root]");
            // Before the wait, the bar has no notice; after "run 21" it scrolls the record and can
            // be clicked open.
            Assert.DoesNotContain("label_notice = triangles", screens[1]);
            Assert.Contains("label_notice = triangles打破了世界纪录", screens[2]);
            Assert.Contains("view_loop_notice", screens[2]);
            Assert.Contains("triangles成为了魔方排行榜的第一名", screens[2]);
        }

        [Fact]
        public void StepBackWithNothingToUndoOnlySaysSo()
        {
            var game = PuzzleEngine.Instance;
            // No turn is made before the click, so the undo list is empty. The parts, the list and
            // the step count must all be left unchanged.
            Enter(game);
            var before = game.Call(() => Places());
            game.Execute("click view_play_classic/button_go_back", "run 0.5");
            Assert.Equal("没有上一步了", Label(game, "view_float_tip/label_float_tip"));
            Assert.True(Same(before, game.Call(() => Places())));
            Assert.Empty(game.Call(() => McRotateManager.Instance.PathOfPlay_list));
            Assert.Equal("0", Label(game, "view_play_classic/label_steps_num"));
        }

        /// <summary>Where each part of the puzzle stands (read on the game's thread).</summary>
        private static Dictionary<string, Vector3> Places()
        {
            // Keyed by part name. It reads Unity transforms, so it runs only inside game.Call.
            return McRotateManager.Instance.McWholeDic.ToDictionary(p => p.Key, p => p.Value.transform.position);
        }

        private static bool Same(Dictionary<string, Vector3> a, Dictionary<string, Vector3> b)
        {
            // Only a's keys are compared, and each must also be in b. Parts count as in the same
            // place within 0.5 units, which absorbs small drift after animated turns.
            return a.Keys.All(k => Vector3.Distance(a[k], b[k]) < 0.5f);
        }

        /// <summary>
        /// Enters level 0 of the double triangle. Once passing tips are gone, the play and finish views left open by an earlier level
        /// are closed first, as leaving a level closes them (an open view is not drawn again for the new level).
        /// </summary>
        private static void Enter(PuzzleEngine game)
        {
            // This entry shows the raw index 0 in the label, while the wheel's first level reads
            // as 1.
            game.Enter("mc_double_triangle", 0);
            Assert.Equal("关卡：0", Label(game, "view_play_classic/label_level_index"));
            Assert.Equal("mc_double_triangle", game.Call(() => ViewPlayClassic.Instance.mcLevelDataInfo.McAssetName));
        }

        /// <summary>Taps the level on show on the level wheel and closes the level's target once it has opened.</summary>
        private static void EnterOnTheWheel(PuzzleEngine game)
        {
            // level_index_plane_0 is the plane of the level on show. The target view opens on
            // entry and must be closed before play.
            game.Execute("tap level_index_plane_0", "run 5", "click view_play_target/button_return", "run 2");
        }

        /// <summary>Undoes the scramble with swipes and waits for the server's answer to the finish.</summary>
        private static void Solve(PuzzleEngine game)
        {
            game.Swipe("a_son_base", 40, 0, "A");
            // Each recorded move is turned back by swiping the part named from its letter, for
            // example "A" → "a_son_base".
            game.Reverse(c => c.ToLower() + "_son_base", null);
            game.Execute("run 3");
        }

        /// <summary>The engine's user with today's award count and stamina set back.</summary>
        private static UserRecord Reset(PuzzleEngine game)
        {
            lock (game.Session.Server.Sync)
            {
                UserRecord user = game.Session.Server.State.FindByName("triangles");
                // A PassCount of 0 and full stamina give every test the same starting point for
                // the award count and stamina checks.
                user.PassCount = 0;
                user.Stamina = ServerState.MaxStamina;
                return user;
            }
        }

        private static string Label(PuzzleEngine game, string path)
        {
            return game.Call(() => Player.Find(path).GetComponent<UILabel>().text);
        }
    }
}
