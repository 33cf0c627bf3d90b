using System;
using System.Linq;
using Implement;
using Implement.Mc.AbsBaseClass;
using UnityEngine;
using Xunit;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Mc.Tests
{
    /// <summary>
    /// The cube-shaped puzzles through McRotateManager: a classic level is entered as the level views enter it, a face in
    /// front is swiped in the player, and the turn, its inverse and the finished check are read off the live puzzle.
    /// </summary>
    [Collection("Frame")]
    public class CubePuzzleTests
    {
        [Theory]
        [InlineData("mc_pocket_cube")]
        [InlineData("mc_double_cube")]
        [InlineData("mc_4x4_cube")]
        [InlineData("mc_5x5_cube")]
        [InlineData("mc_triple_cube")]
        [InlineData("mc_3x3_ghost_cube")]
        [InlineData("mc_skewb_cube")]
        public void ASwipeTurnsALayerItsInverseRestoresItAndTheReversedScrambleIsFinished(string mcName)
        {
            var game = PuzzleEngine.Instance;
            game.Enter(mcName);
            // the scramble's turns are shown one by one: wait until each is recorded and play may start
            for (int i = 0; i < 120 && !game.Call(() => mc.IsAllowStart && mc.ActuallyInitPathList.Count == mc.InitPath_list.Count); i++)
            {
                // The limit is 120 half-second runs, so 60 s of game time. It ends as soon as play
                // may start and the recorded scramble is as long as the planned one.
                game.Execute("run 0.5");
            }
            Vector3[] scrambled = game.Call(Snap);

            // the faces nearest the camera, the way a finger meets them, until one swipe turns a layer
            var front = game.Call(() => mc.McRoot.GetComponentsInChildren<BoxCollider>().OrderBy(c => c.transform.position.z)
                .Select(c => c.transform.parent.name + "/" + c.name).Take(12).ToList());
            // Each of the twelve faces is tried with a sideways swipe and then an upward one, so
            // there are at most 24 swipes. The loop stops at the first swipe that records a turn.
            foreach (string swipe in front.SelectMany(face => new[] { face + " 60 0", face + " 0 60" }))
            {
                game.Execute("swipe " + swipe, "run 2");
                if (game.Call(() => mc.PathOfPlay_list.Count) > 0)
                {
                    break;
                }
            }
            // Exactly one turn must be recorded, so the later inverse undoes the whole change.
            Assert.Single(game.Call(() => mc.PathOfPlay_list));
            Assert.False(Same(scrambled, game.Call(Snap)));
            Assert.False(game.Call(() =>
            {
                mc.RequestCheckMcFinish();
                return mc.isFinish;
            }));

            game.Call(() =>
            {
                var turn = mc.PathOfPlay_list[0];
                // The inverse is the same layer turned by the negated angle.
                mc.irRotateCorner.RotateNoRember(new DtoPathOfMc { CornerName = turn.CornerName, Rotation = -turn.Rotation });
                return 0;
            });
            Assert.True(Same(scrambled, game.Call(Snap)));

            game.Call(() =>
            {
                // The recorded scramble is played back last step first, which should bring every
                // part home.
                McUsing.MakeReverseMcPath(mc.ActuallyInitPathList.ToList(), mc.irRotateCorner.RotateNoRember);
                if (mcName == "mc_triple_cube")
                {
                    ((AbsMcFreeViewBase)mc.iMcFreeView).CheckAllFInish();   // its levels ask for a pattern; the whole solve is CheckAllFInish
                }
                else
                {
                    mc.RequestCheckMcFinish();
                }
                return 0;
            });
            // The limit is 20 half-second runs, so 10 s for the finished state to settle.
            for (int i = 0; i < 20 && !game.Call(() => mc.isFinish); i++)
            {
                game.Execute("run 0.5");   // the ghost cube first turns its odd layers square
            }
            Assert.True(game.Call(() => mc.isFinish));
        }

        private static McRotateManager mc
        {
            get { return McRotateManager.Instance; }
        }

        /// <summary>Every part's place and the ends of its up and forward axes.</summary>
        private static Vector3[] Snap()
        {
            // Parts are ordered by name so two snapshots line up index by index for Same. The axis
            // ends 10 units out catch a part turned in place, which keeps its position.
            return mc.McRotateDictionary.Values.OrderBy(c => c.Corner.name).Select(c => c.Corner.transform)
                .SelectMany(t => new[] { t.position, t.position + t.up * 10, t.position + t.forward * 10 }).ToArray();
        }

        private static bool Same(Vector3[] a, Vector3[] b)
        {
            // Positions within 0.5 count as equal. Zip pairs by index, so both arrays must come
            // from the same set of parts.
            return a.Zip(b, Vector3.Distance).All(d => d < 0.5f);
        }
    }
}
