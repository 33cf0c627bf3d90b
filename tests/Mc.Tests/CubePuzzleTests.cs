using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Runtime.ExceptionServices;
using System.Text.RegularExpressions;
using System.Threading;
using Implement;
using Implement.Mc.AbsBaseClass;
using Rycommon.Event;
using UnityEngine;
using UnityPlayer;
using Velmelor.Frame;
using Xunit;
using Xunit.Abstractions;
using Xunit.Sdk;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Mc.Tests
{
    /// <summary>
    /// The cube-shaped puzzles played in this process (the test reads the live puzzle to swipe the face a player sees in front):
    /// one game booted once on a thread of its own, since the game keeps its singletons per thread.
    /// </summary>
    [Collection("Frame")]
    [TestCaseOrderer("Mc.Tests.CubePuzzleTests+MapFirst", "Mc.Tests")]
    public class CubePuzzleTests : IClassFixture<CubePuzzleTests.Game>
    {
        private readonly Game game;

        public CubePuzzleTests(Game game)
        {
            this.game = game;
        }

        [Fact]
        public void NewUserUnlocksTheDoubleCubeOnTheMapTurnsALayerAndFinishesIt()
        {
            game.Do(() =>
            {
                int intellect = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.IntellectCount;
                Game.Run("tap cube_classic", "run 4", "click button_go_left", "run 2", "tap mc_double_cube", "run 4",
                    "click view_buy_mc_dialog/button_ok", "run 6");
                Game.Close("view_play_target/button_return");
                Game.Run("run 10");
                Assert.Equal("二阶立方", Game.Label("view_play_classic/label_mc_name"));
                var manager = McRotateManager.Instance;

                string before = Snap();
                Game.Run(FrontSwipe(21.8f, c => c.name.Contains("face"), 115, 0), "run 2");
                Assert.Single(manager.PathOfPlay_list);
                Assert.NotEqual(before, Snap());
                Assert.Equal("1", Game.Label("view_play_classic/label_steps_num"));
                manager.RequestCheckMcFinish();
                Assert.False(manager.isFinish);

                McUsing.MakeReverseMcPath(manager.ActuallyInitPathList.Concat(manager.PathOfPlay_list).ToList(), manager.irRotateCorner.RotateNoRember);
                manager.RequestCheckMcFinish();
                Game.Run("run 2");
                Assert.True(manager.isFinish);
                Assert.Equal("胜利", Game.Label("view_level_finish/widget_level_win/label_pass"));
                Assert.Equal(intellect - 30, RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.IntellectCount);
            });
        }

        /// <summary>
        /// Each puzzle's own turn rules: a swipe on the face in front turns what its Corner class computes, the inverse turn
        /// restores every part, and the scrambled puzzle is reported finished only once its scramble is reversed.
        /// </summary>
        [Theory]
        [InlineData("mc_4x4_cube", 0, 44.2f, "face", 60, 0)]
        [InlineData("mc_5x5_cube", 0, 55.5f, "face", 50, 0)]
        [InlineData("mc_triple_cube", 1, 33f, "face", 100, 0)]
        [InlineData("mc_pocket_cube", 0, 37.5f, "corner_", 160, 0)]
        [InlineData("mc_skewb_cube", 0, 42.5f, "center_face", 150, 150)]
        [InlineData("mc_3x3_ghost_cube", 0, 26.4f, "center", 100, 0)]
        public void ATurnChangesThePuzzleItsInverseRestoresItAndTheReversedScrambleIsFinished(string mc, int level, float surface, string part, int dx, int dy)
        {
            game.Do(() =>
            {
                var manager = McRotateManager.Instance;
                if (ScenePyraminx.Instance.Root != null && ScenePyraminx.Instance.Root.activeInHierarchy)
                {
                    RyAbsFrame.StaticIssueEvent(RyEventCode.Scene_Close, ScenePyraminx.Instance);
                }
                RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterPlay, new McLevelDataInfo(mc, PassLevelType.Classisc, level));
                Game.Run("run 6");
                Game.Close("view_play_target/button_return");
                Game.Run("run 20");
                manager.RequestCheckMcFinish();
                Assert.False(manager.isFinish);

                string scrambled = Snap();
                Game.Run(FrontSwipe(surface, c => (c.parent.name + "/" + c.name).Contains(part) && !SharesCornerWithSmallCubes(c), dx, dy), "run 3");
                Assert.Single(manager.PathOfPlay_list);
                Assert.NotEqual(scrambled, Snap());

                var turn = manager.PathOfPlay_list[0];
                manager.irRotateCorner.RotateNoRember(new DtoPathOfMc { CornerName = turn.CornerName, Rotation = -turn.Rotation });
                Assert.Equal(scrambled, Snap());

                McUsing.MakeReverseMcPath(manager.ActuallyInitPathList.ToList(), manager.irRotateCorner.RotateNoRember);
                if (mc == "mc_triple_cube")
                {
                    ((AbsMcFreeViewBase)manager.iMcFreeView).CheckAllFInish();   // level 1 asks for the top flower only; the whole solve is CheckAllFInish
                }
                else
                {
                    manager.RequestCheckMcFinish();
                }
                Game.Run("run 3");
                Assert.True(manager.isFinish);
            });
        }

        /// <summary>Every part's place and turn, rounded.</summary>
        private static string Snap()
        {
            return string.Join(";", McRotateManager.Instance.McRotateDictionary.Values.OrderBy(c => c.Corner.name).Select(c =>
            {
                Transform t = c.Corner.transform;
                return c.Corner.name + Round(t.position) + Round(t.up) + Round(t.forward);
            }));
        }

        private static string Round(Vector3 v)
        {
            return string.Format("({0},{1},{2})", Math.Round(v.x, 1) + 0.0, Math.Round(v.y, 1) + 0.0, Math.Round(v.z, 1) + 0.0);
        }

        /// <summary>A swipe from the top-left matching collider on the camera's side of the puzzle.</summary>
        private static string FrontSwipe(float surface, Func<Transform, bool> match, int dx, int dy)
        {
            Transform face = McRotateManager.Instance.McRoot.GetComponentsInChildren<BoxCollider>()
                .Select(c => c.transform)
                .Where(t => t.position.z < 1f - surface && match(t))
                .OrderBy(t => Camera.main.WorldToScreenPoint(t.position).x - Camera.main.WorldToScreenPoint(t.position).y)
                .First();
            return string.Format("swipe {0}/{1} {2} {3}", face.parent.name, face.name, dx, dy);
        }

        /// <summary>The pocket cube's small cubes sit inside one big corner: a swipe from that corner may land on them.</summary>
        private static bool SharesCornerWithSmallCubes(Transform face)
        {
            Vector3 corner = face.parent.position;
            return face.parent.name.StartsWith("corner_") && McRotateManager.Instance.McRotateDictionary.Keys.Any(name => name.StartsWith("small_")
                && Vector3.Dot(McRotateManager.Instance.McRotateDictionary[name].Corner.transform.position, new Vector3(Math.Sign(corner.x), Math.Sign(corner.y), Math.Sign(corner.z))) > 40f);
        }

        /// <summary>The map test first: it starts from the main screen.</summary>
        public sealed class MapFirst : ITestCaseOrderer
        {
            public System.Collections.Generic.IEnumerable<T> OrderTestCases<T>(System.Collections.Generic.IEnumerable<T> testCases) where T : ITestCase
            {
                return testCases.OrderBy(t => t.TestMethod.Method.Name.StartsWith("NewUser") ? 0 : 1);
            }
        }

        public sealed class Game : IDisposable
        {
            private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
            private readonly Process server;
            private static Player player;

            public Game()
            {
                // the game runs in this process: the server stand-in gets a process of its own (they share the maker's static caches)
                Session.Server.Stop();
                string config = File.ReadAllText(Path.Combine(Session.ResourcesPath, "LocalData", "Txt", "U3dRuntimeConfig.txt"));
                string port = Regex.Match(config, @"127\.0\.0\.1:(\d+)").Groups[1].Value;
                string dir = AppContext.BaseDirectory;
                var start = new ProcessStartInfo("dotnet") { UseShellExecute = false, RedirectStandardOutput = true };
                foreach (string arg in new[] { "exec", "--runtimeconfig", Path.Combine(dir, "Mc.Tests.runtimeconfig.json"), "--depsfile",
                    Path.Combine(dir, "Mc.Tests.deps.json"), Path.Combine(dir, "GameServer.dll"), "--port", port, "--resources", Session.ResourcesPath })
                {
                    start.ArgumentList.Add(arg);
                }
                server = Process.Start(start);
                server.StandardOutput.ReadLine();
                new Thread(() =>
                {
                    foreach (Action action in work.GetConsumingEnumerable())
                    {
                        action();
                    }
                }) { IsBackground = true }.Start();
                Do(() =>
                {
                    var log = new StreamWriter("/tmp/cubes_test.log") { AutoFlush = true }; Console.SetOut(log); player = new Player(log);
                    player.Boot(Session.ResourcesPath, Path.Combine(Path.GetDirectoryName(Session.ResourcesPath), "phone"));
                    Run("run 6", "click button_own", "run 1", "click button_exit_guide", "run 0.5", "input input_user_name cubes",
                        "input input_user_password pass123", "click button_register", "run 2", "click button_ok", "run 0.5");
                    Close("button_login");   // the registration may already have logged in
                    Run("run 6");
                    Close("view_new_player_gift/button_ensure");
                    Close("view_signup/button_return");
                });
            }

            public GameSession Session { get; } = new GameSession();

            public static void Run(params string[] commands)
            {
                foreach (string command in commands)
                {
                    Console.WriteLine(">> " + command);
                    player.Execute(command);
                }
            }

            /// <summary>Closes a popup if it is open (some open only once their data has come).</summary>
            public static void Close(string button)
            {
                if (Player.Find(button) != null)
                {
                    Run("click " + button, "run 1");
                }
            }

            public static string Label(string path)
            {
                GameObject go = Player.Find(path);
                return go == null ? null : go.GetComponent<UILabel>().text;
            }

            /// <summary>Runs on the game's thread and rethrows what failed there.</summary>
            public void Do(Action action)
            {
                Exception error = null;
                using (var done = new ManualResetEventSlim())
                {
                    work.Add(() =>
                    {
                        try
                        {
                            action();
                        }
                        catch (Exception e)
                        {
                            error = e;
                        }
                        done.Set();
                    });
                    done.Wait();
                }
                if (error != null)
                {
                    ExceptionDispatchInfo.Capture(error).Throw();
                }
            }

            public void Dispose()
            {
                Do(() => FrameHost.ApplicationQuit());
                work.CompleteAdding();
                server.Kill();
                server.Dispose();
                Session.Dispose();
            }
        }
    }
}
