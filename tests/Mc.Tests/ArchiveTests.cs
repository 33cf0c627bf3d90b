extern alias server;

using System.Linq;
using Implement;
using Implement.Mc.AbsBaseClass;
using server::GameServer;
using UnityEngine;
using Xunit;

namespace Mc.Tests
{
    /// <summary>
    /// Archives (J12): the free-play level of a puzzle is saved into a slot from the play view (ViewSaveSlot) and loaded back
    /// from the level view's slot list (ViewLoadSlot); slots beyond the free ones are bought with gold.
    /// </summary>
    [Collection("Frame")]
    public class ArchiveTests
    {
        /// <summary>
        /// The slot number is appended after '#'. Cell 1 is SlotIndex 0, and Split('#')[0] gives
        /// the name without a number.
        /// </summary>
        private const string Cell = "rygrid_load_slot/button_load_slot_cell#";

        /// <summary>An account made on the server beforehand logs in and opens the double triangle's level view.</summary>
        private static string[] ToLevels(string name, params string[] then)
        {
            // The account must already exist on the server; this logs in and opens the double
            // triangle's level view.
            return GameSession.Login(name, new[] { "tap cube_classic", "run 3", "tap mc_double_triangle_ice_level_select", "run 3" }.Concat(then).ToArray());
        }

        private static UserRecord MakeUser(GameSession game, string name, int gold)
        {
            UserRecord user = game.CreateUser(name);
            lock (game.Server.Sync)
            {
                // Stamina is set alongside the gold under the lock, so each test starts from known
                // values.
                user.Stamina = 60;
                user.Gold = gold;
                return user;
            }
        }

        [Fact]
        public void AGameSavedInASlotAsksBeforeOverwritingAndIsLoadedBackWithItsStepsAndTime()
        {
            using (var game = new GameSession())
            {
                UserRecord user = MakeUser(game, "arc1", 50);
                string output = game.Play("phone", ToLevels("arc1", "click button_max_level", "run 5", "click view_play_target/button_return", "run 2",
                    "swipe a_son_base 40 0", "run 1", "swipe a_son_base 40 0", "run 1", "click button_save_slot", "run 2", "click " + Cell + "1", "run 1", "screen",
                    "click button_ok", "run 1", "click " + Cell + "1", "run 1", "screen", "click button_ok", "run 1", "click button_ok", "run 1",
                    "click view_load_slot/widget_root", "run 1", "screen"));
                Assert.Contains("view_dialog/label_message = 存档已保存", output);
                Assert.Contains("view_dialog/label_message = 是否覆盖存档", output);
                Assert.DoesNotContain("view_load_slot", output.Substring(output.LastIndexOf("[ui_root]")));   // a tap beside the slots closes them
                int costTime;
                lock (game.Server.Sync)
                {
                    var archive = user.Archives["mc_double_triangle"].Single();
                    // The first cell in the list is stored as SlotIndex 0.
                    Assert.Equal(0, archive.SlotIndex);
                    Assert.Equal(2, archive.Step);
                    Assert.True(archive.PathList.Count > 2);   // the scramble, then the two turns
                    costTime = archive.CostTime;
                }

                output = game.Play("pad", ToLevels("arc1", "click button_load_slot", "run 3", "screen", "click " + Cell + "1", "run 6", "screen"));
                Assert.Contains("button_load_slot_cell/widget_slot/label_steps = 2", output);
                Assert.Contains("view_play_classic/label_steps_num = 2", output);
                // Formatted through McUsing.ChangeToStringTime, so the label text matches the
                // stored CostTime.
                Assert.Contains("view_play_classic/label_time_num = " + McUsing.ChangeToStringTime(costTime), output);
                Assert.Contains("读档", output);

                // entering the level offers the saved game; taking it closes the offer and plays on from it
                output = game.Play("tablet", ToLevels("arc1", "click button_max_level", "run 5", "screen", "click button_ok", "run 6", "screen"));
                Assert.Contains("view_dialog/label_message = 发现1个存档，是否读取?", output);
                string played = output.Substring(output.LastIndexOf("[ui_root]"));
                Assert.DoesNotContain("view_dialog", played);
                Assert.Contains("view_play_classic/label_steps_num = 2", played);
            }
        }

        [Fact]
        public void ASlotIsBoughtForAHundredGoldAndRefusedWhenShort()
        {
            using (var game = new GameSession())
            {
                UserRecord user = MakeUser(game, "arc2", 50);
                // Cell 4 lies beyond the free slots and costs 100 gold. With 50 the purchase is
                // refused; with 150 it succeeds and leaves 50.
                string[] buy = { "click button_max_level", "run 5", "click view_play_target/button_return", "run 2", "click button_save_slot", "run 2",
                    "click " + Cell + "4", "run 1", "screen", "click button_ok", "run 1", "screen" };
                string output = game.Play("phone", ToLevels("arc2", buy));
                Assert.Contains("view_dialog/label_message = 是否花费100金币购买存档槽", output);
                Assert.Contains("view_dialog/label_message = 金币不足", output);
                lock (game.Server.Sync)
                {
                    // A refused purchase records no slot at all.
                    Assert.Empty(user.ArchiveSlots);
                    user.Gold = 150;
                }

                output = game.Play("pad", ToLevels("arc2", buy));
                Assert.Contains(Cell.Split('#')[0] + "/widget_slot/label_slot_index = 4", output);
                lock (game.Server.Sync)
                {
                    Assert.Equal(4, user.ArchiveSlots["mc_double_triangle"]);
                    Assert.Equal(50, user.Gold);
                }
            }
        }

        /// <summary>
        /// A puzzle bought on the map opens straight to play; a game saved there goes into that puzzle's slots, and loaded from its
        /// level wheel the puzzle stands as it stood when it was saved (live puzzle in-process).
        /// </summary>
        [Fact]
        public void AGameSavedInABoughtPuzzleIsLoadedBackOntoThatPuzzle()
        {
            // The shared in-process engine, not a disposed session. The 4x4 puzzle's ownership and
            // archives are removed first, so the purchase and the save start from nothing.
            var game = PuzzleEngine.Instance;
            UserRecord user;
            lock (game.Session.Server.Sync)
            {
                user = game.Session.Server.State.FindByName("triangles");
                user.Intellect = 100;
                user.Stamina = ServerState.MaxStamina;
                user.OwnedMc.Remove("mc_4x4_triangle");
                user.Archives.Remove("mc_4x4_triangle");
            }
            // the double triangle's level wheel is looked at first, then left for the map
            game.ToMap("cube_classic");
            game.Execute("tap mc_double_triangle_ice_level_select", "run 3", "click view_mc_select/button_return", "run 3");
            game.Execute("tap mc_4x4_triangle", "run 2", "click view_buy_mc_dialog/button_ok", "run 1", "click button_action_cell", "run 5",
                "click view_play_target/button_return", "run 2");
            // The scramble must have finished before the puzzle name and turn count are read.
            Scrambled(game);
            Assert.Equal("mc_4x4_triangle", game.Call(() => ViewPlayClassic.Instance.mcLevelDataInfo.McAssetName));
            game.Swipe("cornerb_son_base", 40, 0, "CornerB", 2);
            Vector3[] saved = game.Call(Snap);
            // Counts the scramble plus the played turn, which is what the saved Step must equal.
            int played = game.Call(() => McRotateManager.Instance.PathOfPlay_list.Count);
            Assert.True(played > 0);
            game.Execute("click view_play_classic/button_save_slot", "run 2", "click " + Cell + "1", "run 2", "click view_dialog/button_ok", "run 1",
                "click view_load_slot/widget_root", "run 1");
            lock (game.Session.Server.Sync)
            {
                Assert.Equal(played, user.Archives["mc_4x4_triangle"].Single().Step);
            }

            // back on the puzzle's level wheel, its slot list loads the game
            game.Execute("click view_play_classic/button_return", "run 1", "click view_dialog/button_ok", "run 5",
                "click view_mc_select/button_load_slot", "run 3", "click " + Cell + "1", "run 2");
            Scrambled(game);
            Assert.True(game.Call(() => McLevelManager.Instance.isLevelLoad));
            Assert.Equal("mc_4x4_triangle", game.Call(() => ViewPlayClassic.Instance.mcLevelDataInfo.McAssetName));
            Assert.Equal(played, game.Call(() => McRotateManager.Instance.PathOfPlay_list.Count));
            Vector3[] loaded = game.Call(Snap);
            // Each saved point must lie within 0.5 units of the loaded one, taken pairwise in
            // Snap's order.
            Assert.True(saved.Zip(loaded, Vector3.Distance).All(d => d < 0.5f));
        }

        /// <summary>Waits until every turn of the scramble has been shown and play may start.</summary>
        private static void Scrambled(PuzzleEngine game)
        {
            // At most 120 half-second runs (60 seconds of game time). The wait ends when play is
            // allowed and every initial turn has been shown.
            for (int i = 0; i < 120 && !game.Call(() => McRotateManager.Instance.IsAllowStart
                && McRotateManager.Instance.ActuallyInitPathList.Count == McRotateManager.Instance.InitPath_list.Count); i++)
            {
                game.Execute("run 0.5");
            }
        }

        /// <summary>Every part's place and the ends of its up and forward axes.</summary>
        private static Vector3[] Snap()
        {
            // Ordered by corner name so that two snapshots line up. The points 10 units along up
            // and forward make a turned part show as distance, not only a moved one.
            return McRotateManager.Instance.McRotateDictionary.Values.OrderBy(c => c.Corner.name).Select(c => c.Corner.transform)
                .SelectMany(t => new[] { t.position, t.position + t.up * 10, t.position + t.forward * 10 }).ToArray();
        }
    }
}
