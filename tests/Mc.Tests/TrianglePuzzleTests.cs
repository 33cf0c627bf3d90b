using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using Implement;
using Implement.Mc.AbsBaseClass;
using Rycommon.Event;
using UnityEngine;
using UnityPlayer;
using Velmelor.Frame;
using Xunit;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Mc.Tests
{
    /// <summary>
    /// The triangle-family puzzles through McRotateManager: a new user logs in, the play scene is entered the way the level
    /// views and the guide enter it (Scene_EnterPlay), parts are swiped in the player, and the finished check is read.
    /// </summary>
    [Collection("Frame")]
    public class TrianglePuzzleTests
    {
        [Fact]
        public void DoubleTriangleIsScrambledTurnedBySwipeAndReportsFinishedWhenReversed()
        {
            var game = PuzzleEngine.Instance;
            game.Enter("mc_double_triangle");
            // The whole scramble was applied: every step of the initial path is in the list
            // actually played.
            Assert.Equal(game.Call(() => mc.InitPath_list.Count), game.Call(() => mc.ActuallyInitPathList.Count));
            Assert.True(game.Call(() => mc.IsAllowStart));

            var markers = new[] { "fa", "fb", "fc", "fd", "lab", "lac", "lad", "lbc", "lbd", "lcd" };
            // Positions are rounded to whole units, so small float drift from turning does not
            // break equality.
            var before = game.Call(() => Positions(markers));
            Vector3 axis = game.Call(() => Round(mc.McWholeDic["av"].transform.position));
            int turn = game.Swipe("a_son_base", 40, 0, "A");
            var after = game.Call(() => Positions(markers));
            // a turn of corner A carries the faces and edges lying near its axis point round it and leaves the rest
            foreach (string m in markers)
            {
                if (Vector3.Distance(before[m], axis) < 30f)
                {
                    Assert.NotEqual(before[m], after[m]);
                    // A moved marker lands on a spot another marker held before: the turn permutes
                    // places.
                    Assert.Contains(after[m], before.Values);
                }
                else
                {
                    Assert.Equal(before[m], after[m]);
                }
            }
            // Exactly 6 of the 10 markers move on one turn of A.
            Assert.Equal(6, markers.Count(m => before[m] != after[m]));
            Assert.Equal(120, Math.Abs(turn));
            // Two more turns make three turns of 120° each, 360° in all, so every marker is back
            // and A's rotation differs from its scramble total by a multiple of 360.
            game.Swipe("a_son_base", 40, 0, "A", 2);
            Assert.Equal(0, game.Call(() => mc.GetTheRotationByName("A") - Scrambled("A")) % 360);
            Assert.Equal(before, game.Call(() => Positions(markers)));
            // Back where the scramble left it, so still not solved.
            Assert.False(game.Call(() => mc.isFinish));
            game.Reverse(c => c.ToLower() + "_son_base", null);
            Assert.True(game.Call(() => mc.isFinish));
        }

        [Fact]
        public void TripleTriangleTipLayerAndEdgeDragTurnTheirPartsAndTheSolvedPuzzleIsFinished()
        {
            var game = PuzzleEngine.Instance;
            game.Enter("mc_triple_triangle");
            // which edge piece sits at each edge place (markers lab_p.. stay put)
            Func<Dictionary<string, string>> edgeAt = () => game.Call(() => new[] { "lab_p", "lac_p", "lad_p", "lbc_p" }.ToDictionary(m => m,
                m => mc.McRotateDictionary.Keys.Where(k => k.StartsWith("Line_")).OrderBy(k =>
                    Vector3.Distance(mc.McWholeDic[k].transform.FindChild("p").position, mc.McRoot.transform.FindChild(m).position)).First()));
            var before = edgeAt();

            game.Swipe("a_son_base", 40, 0, "A");
            // A tip turn of A moves no edge piece.
            Assert.Equal(before, edgeAt());

            // the layer: picked on A2, dragged onto the edge next to A
            game.Drag("a2_son_base", "lab_p", "A2");
            var after = edgeAt();
            // The dragged layer carries the edge piece from lac or lad onto lab and leaves lbc
            // alone.
            Assert.Contains(after["lab_p"], new[] { before["lac_p"], before["lad_p"] });
            Assert.Equal(before["lbc_p"], after["lbc_p"]);
            Assert.Equal("A2", game.Call(() => mc.PathOfPlay_list.Last().CornerName));

            // Tells Reverse which edge each layer corner is dragged onto.
            var layerEdge = new Dictionary<string, string> { { "A2", "lab_p" }, { "B2", "lbd_p" }, { "C2", "lcd_p" }, { "D2", "lad_p" } };
            game.Reverse(c => c.ToLower() + "_son_base", layerEdge);
            Assert.True(game.Call(() => mc.isFinish));
        }

        [Fact]
        public void TriangleLayerTurnsMoveExactlyTheirLayerAndAFullTurnRestoresIt()
        {
            var game = PuzzleEngine.Instance;
            // 4x4: the second layer of A is its tip, its axial piece and the three edge wings next to A
            EnterSolved(game, "mc_4x4_triangle");
            var before = game.Call(() => Spots());
            Assert.Equal(120, Math.Abs(game.Swipe("corner2a_son_base", 40, 0, "Corner2A")));
            Assert.Equal(new[] { "LineAB", "LineAC", "LineAD" }, Moved(before, game.Call(() => Spots())));
            TurnUntil(game, before, () => game.Swipe("corner2a_son_base", 40, 0, "Corner2A"));

            // 5x5: a wing dragged onto the piece beside it turns the fourth layer of its far corner B: all but B's axis and far face
            EnterSolved(game, "mc_5x5_triangle");
            before = game.Call(() => Spots());
            Assert.Equal(120, Math.Abs(game.Drag("lineab_son_base", "center3ab_son_base", "CornerB")));
            var moved = Moved(before, game.Call(() => Spots()));
            // Of the 5x5 pieces, 27 move on this turn.
            Assert.Equal(27, moved.Length);
            Assert.DoesNotContain("CenterB", moved);
            Assert.Contains("LineAB", moved);
            TurnUntil(game, before, () => game.Call(() => Again(mc.PathOfPlay_list.Last())));   // the dragged pieces have moved: the same turn again
        }

        [Fact]
        public void DiamondAndMegaminxTurnsMoveTheirPieces()
        {
            var game = PuzzleEngine.Instance;
            // pyraminx diamond: a corner turns a quarter with the four faces and four edges round it
            EnterSolved(game, "mc_pyraminx_diamond");
            var before = game.Call(() => Spots());
            Assert.Equal(90, Math.Abs(game.Swipe("top_son_base", 40, 0, "CornerTop")));
            Assert.Equal(new[] { "EdgeTopBack", "EdgeTopFront", "EdgeTopLeft", "EdgeTopRight", "FaceTop11", "FaceTop12", "FaceTop21", "FaceTop22" },
                Moved(before, game.Call(() => Spots())));
            TurnUntil(game, before, () => game.Swipe("top_son_base", 40, 0, "CornerTop"));

            // skewb diamond: corner +x over the front centre onto corner +y turns the half round the +++ face (its centre spins in place)
            EnterSolved(game, "mc_skewb_diamond");
            before = game.Call(() => Spots());
            game.Drag("corner1_son_base", "corner3_son_base", "Corner1");
            // The drag is recorded under the pick "+++", not under the corner first touched.
            Assert.Equal("+++", game.Call(() => mc.PathOfPlay_list.Last().CornerName));
            Assert.Equal(new[] { "CenterFace2", "CenterFace3", "CenterFace5", "Corner1", "Corner3", "Corner5" }, Moved(before, game.Call(() => Spots())));

            // megaminx: an edge sticker dragged along its face onto a corner turns the edge's other face, five corners and five edges
            EnterSolved(game, "mc_megaminx");
            before = game.Call(() => Spots());
            game.Drag("Edge15/face3", "Corner12/face3", "Center1");
            Assert.Equal("face9", game.Call(() => mc.PathOfPlay_list.Last().CornerName));
            Assert.Equal(10, Moved(before, game.Call(() => Spots())).Length);
            // Kept to check below that a drag after an empty pick turns the same way.
            var turn = game.Call(() => mc.PathOfPlay_list.Last().Rotation);
            TurnUntil(game, before, () => game.Drag("Edge15/face3", "Corner12/face3", "Center1"));

            // a sticker let go where it was picked holds no pick: the next drag turns as it does alone
            EnterSolved(game, "mc_megaminx");
            game.Swipe("Corner12/face3", 1, 0, "Center1");
            Assert.Empty(game.Call(() => mc.PathOfPlay_list));
            game.Drag("Edge15/face3", "Corner12/face3", "Center1");
            Assert.Equal("face9 " + turn, game.Call(() => mc.PathOfPlay_list.Last().CornerName + " " + mc.PathOfPlay_list.Last().Rotation));
        }

        [Fact]
        public void SolvedPuzzlesAreFinishedAndOneTurnAwayAreNot()
        {
            var game = PuzzleEngine.Instance;
            var turns = new Dictionary<string, Action>
            {
                { "mc_4x4_triangle", () => game.Swipe("cornerb_son_base", 40, 0, "CornerB") },
                { "mc_5x5_triangle", () => game.Swipe("corner2c_son_base", 40, 0, "Corner2C") },
                { "mc_pyraminx_diamond", () => game.Swipe("front_son_base", 40, 0, "CornerFront") },
                { "mc_skewb_diamond", () => game.Drag("corner1_son_base", "corner3_son_base", "Corner1") },
                { "mc_megaminx", () => game.Drag("Edge15/face3", "Corner12/face3", "Center1") },
            };
            foreach (var puzzle in turns)
            {
                EnterSolved(game, puzzle.Key);
                puzzle.Value();
                // Exactly one recorded step, so undoing one step must solve it.
                Assert.Single(game.Call(() => mc.PathOfPlay_list));
                Assert.False(game.Call(() => mc.isFinish), puzzle.Key);
                Assert.True(game.Call(() => Undo(mc.PathOfPlay_list) == 1 && Finished()), puzzle.Key);
            }
        }

        /// <summary>Turns back the given steps, last first, the way the game's solver does (the corner class, no judging).</summary>
        private static int Undo(List<DtoPathOfMc> steps)
        {
            // Reversed into a copy before turning, so the loop does not enumerate the list it is
            // turning from; the count is read after the turns.
            foreach (var step in steps.AsEnumerable().Reverse().ToList())
            {
                mc.irRotateCorner.RotateAndRember(new DtoPathOfMc { CornerName = step.CornerName, Rotation = -step.Rotation });
            }
            return steps.Count;
        }

        private static int Again(DtoPathOfMc step)
        {
            mc.irRotateCorner.RotateAndRember(new DtoPathOfMc { CornerName = step.CornerName, Rotation = step.Rotation });
            return step.Rotation;
        }

        /// <summary>Enters a puzzle and undoes its scramble, so that each piece's name is the place it stands on.</summary>
        private static void EnterSolved(PuzzleEngine game, string mcName)
        {
            game.Enter(mcName, mcName == "mc_megaminx" ? 6 : 0);
            // A scramble was played, so the puzzle is solved only through this undo.
            Assert.True(game.Call(() => Undo(mc.ActuallyInitPathList)) > 0);
        }

        private static bool Finished()
        {
            // A check is requested first, so isFinish reflects the current pieces.
            mc.RequestCheckMcFinish();
            return mc.isFinish;
        }

        /// <summary>Repeats a turn until every piece is back where it was (a full turn), at most six times.</summary>
        private static void TurnUntil(PuzzleEngine game, Dictionary<string, Vector3> before, Action turn)
        {
            // Six turns are enough for the 120°, 90° and 72° turns used here to come full circle.
            for (int i = 0; i < 6 && Moved(before, game.Call(() => Spots())).Length > 0; i++)
            {
                turn();
            }
            Assert.Empty(Moved(before, game.Call(() => Spots())));
        }

        private static string[] Moved(Dictionary<string, Vector3> before, Dictionary<string, Vector3> after)
        {
            // Pieces moved by more than half a unit count as moved; sorted ordinally so results
            // compare with fixed arrays.
            return before.Keys.Where(k => Vector3.Distance(before[k], after[k]) > 0.5f).OrderBy(k => k, StringComparer.Ordinal).ToArray();
        }

        /// <summary>Where each piece of the model is: its p marker, or its first sticker's.</summary>
        private static Dictionary<string, Vector3> Spots()
        {
            var spots = new Dictionary<string, Vector3>();
            foreach (Transform part in mc.McRoot.transform)
            {
                // Parts with no p marker, neither on themselves nor on their first child, are left
                // out.
                Transform p = part.FindChild("p") ?? (part.childCount > 0 ? part.GetChild(0).FindChild("p") : null);
                if (p != null)
                {
                    spots.Add(part.name, p.position);
                }
            }
            return spots;
        }

        /// <summary>The engine thread's manager (the game keeps it per thread): read it inside Engine.Call only.</summary>
        private static McRotateManager mc
        {
            get { return McRotateManager.Instance; }
        }

        private static int Scrambled(string corner)
        {
            // Net scramble rotation of one corner, summed over all its steps.
            return McRotateManager.Instance.ActuallyInitPathList.Where(p => p.CornerName == corner).Sum(p => p.Rotation);
        }

        private static Dictionary<string, Vector3> Positions(params string[] names)
        {
            return names.ToDictionary(n => n, n => Round(McRotateManager.Instance.McWholeDic[n].transform.position));
        }

        private static Vector3 Round(Vector3 v)
        {
            return new Vector3(Mathf.Round(v.x), Mathf.Round(v.y), Mathf.Round(v.z));
        }
    }
}
