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
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Mc.Tests
{
    /// <summary>
    /// One game for this test process on a thread of its own (the game keeps its singletons per thread and
    /// EasyTouch's events are static): the server stand-in in-process, a new user registered and logged in.
    /// </summary>
    public sealed class PuzzleEngine
    {
        /// <summary>
        /// Lazy builds and boots the engine once per process, on first use of Instance.
        /// </summary>
        private static readonly Lazy<PuzzleEngine> instance = new Lazy<PuzzleEngine>(() => new PuzzleEngine());
        private readonly BlockingCollection<Action> work = new BlockingCollection<Action>();
        private readonly StringWriter output = new StringWriter();
        private readonly GameSession session = new GameSession();
        private Player player;

        private PuzzleEngine()
        {
            // The engine lives as long as the process and has no Dispose of its own, so the
            // session is closed at exit.
            AppDomain.CurrentDomain.ProcessExit += (sender, e) => session.Dispose();
            // This one background thread runs all game work in the order it is queued, and it does
            // not keep the process alive.
            new Thread(() =>
            {
                foreach (Action action in work.GetConsumingEnumerable())
                {
                    action();
                }
            }) { IsBackground = true }.Start();
            // Boot goes through Call, so the constructor blocks until the user is registered and
            // logged in, and any boot failure surfaces from Instance.
            Call(() =>
            {
                // Debug is hooked before the Player is made, so boot messages reach Output too.
                Debug.Hook = (type, message) => output.WriteLine(message);
                player = new Player(output);
                player.Boot(session.ResourcesPath, Path.Combine(session.ResourcesPath, "..", "engine_phone"));
                foreach (string command in new[]
                {
                    "run 6", "click button_own", "run 1", "click button_exit_guide", "run 0.5", "input input_user_name triangles",
                    "input input_user_password pass123", "click button_register", "run 2", "guide done", "click button_ok", "run 6"
                })
                {
                    // "guide done" is handled here and never passed to the player. It marks the
                    // guides done on the server between registering and the login confirm.
                    if (command == "guide done")
                    {
                        // the puzzles are played by a user past the new-player guide, as a returning user is
                        lock (session.Server.Sync)
                        {
                            GameSession.PastGuides(session.Server.State.FindByName("triangles"));
                        }
                        continue;
                    }
                    player.Execute(command);
                }
                RyApp.Status = RyAppStatus.Running;
                return 0;
            });
        }

        public static PuzzleEngine Instance
        {
            get { return instance.Value; }
        }

        public string Output
        {
            get { return output.ToString(); }
        }

        /// <summary>
        /// Runs func on the game thread and blocks until it ends. It must not be called from inside
        /// a func, because the game thread would then wait on itself forever; that is why funcs
        /// call player.Execute and not Execute.
        /// </summary>
        public T Call<T>(Func<T> func)
        {
            T result = default(T);
            Exception error = null;
            using (var done = new ManualResetEventSlim())
            {
                work.Add(() =>
                {
                    try
                    {
                        result = func();
                    }
                    catch (Exception e)
                    {
                        error = e;
                    }
                    // This is set after the catch, so the waiting caller is released even when
                    // func throws.
                    done.Set();
                });
                done.Wait();
            }
            if (error != null)
            {
                // The game log is appended so a failing test shows what the game printed; the
                // original exception stays as the inner one.
                throw new Exception(error.Message + "\n" + Output, error);
            }
            return result;
        }

        public GameSession Session
        {
            get { return session; }
        }

        /// <summary>Feeds the player commands on the game's thread.</summary>
        public void Execute(params string[] commands)
        {
            Call(() =>
            {
                foreach (string command in commands)
                {
                    player.Execute(command);
                }
                return 0;
            });
        }

        /// <summary>
        /// Leaves a level as its return buttons do: the finish view and the play view close (a play view left open is not drawn anew
        /// for the next level), and the play scene closes.
        /// </summary>
        public void LeavePlay()
        {
            // Runs first so pending transitions settle before the views are looked up.
            Execute("run 3");
            Call(() =>
            {
                // Closes in order: the finish view, then the play view, then the scene.
                if (Player.Find("view_level_finish") != null)
                {
                    RyAbsFrame.StaticIssueEvent(EventCode.View_LevelFinishReturn, ViewLevelFinish.Instance);
                }
                if (Player.Find("view_play_classic") != null)
                {
                    RyAbsFrame.StaticIssueEvent(EventCode.View_PlayClassicReturn, ViewPlayClassic.Instance);
                }
                if (ScenePyraminx.Instance.Root != null)
                {
                    RyAbsFrame.StaticIssueEvent(RyEventCode.Scene_Close, ScenePyraminx.Instance);
                }
                return 0;
            });
        }

        /// <summary>
        /// Leaves the level on show by its return buttons (a finished level goes back to its level wheel, a level in play asks first),
        /// goes back to the main scene by the level map's return buttons and taps one of its buildings.
        /// </summary>
        public void ToMap(string building)
        {
            Execute("run 3");
            Call(() =>
            {
                // A finished level returns with no dialog. A level in play asks first, and its
                // dialog is confirmed only if it appears.
                if (Player.Find("view_level_finish/button_return") != null)
                {
                    player.Execute("click view_level_finish/button_return");
                }
                else if (Player.Find("view_play_classic/button_return") != null)
                {
                    player.Execute("click view_play_classic/button_return");
                    player.Execute("run 1");
                    if (Player.Find("view_dialog/button_ok") != null)
                    {
                        player.Execute("click view_dialog/button_ok");
                    }
                }
                player.Execute("run 5");
                // Each return goes back one level map until none is left, so this works from any
                // depth.
                while (Player.Find("view_mc_select/button_return") != null)
                {
                    player.Execute("click view_mc_select/button_return");
                    player.Execute("run 3");
                }
                player.Execute("tap " + building);
                player.Execute("run 3");
                return 0;
            });
        }

        /// <summary>Enters a classic level of the puzzle and waits until its scramble has been shown (no part moves any more).</summary>
        public void Enter(string mcName, int level = 0)
        {
            LeavePlay();
            Call(() =>
            {
                // The level is entered by event, not through the level wheel's UI.
                RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterPlay, new McLevelDataInfo(mcName, PassLevelType.Classisc, level));
                player.Execute("run 8");
                // Joins every corner's position. Two equal samples half a second apart mean
                // nothing is moving.
                Func<string> places = () => string.Join(";", McRotateManager.Instance.McRotateDictionary.Values.Select(c => c.Corner.transform.position));
                // was starts null, so at least one round always runs. There is no cap on rounds:
                // if parts keep moving, the loop never ends.
                for (string was = null; was != places() || Player.Find("view_play_target/button_return") != null;)
                {
                    // the level's target opens once its data has come, and no turn is taken while it is open
                    if (Player.Find("view_play_target/button_return") != null)
                    {
                        player.Execute("click view_play_target/button_return");
                    }
                    was = places();
                    player.Execute("run 0.5");
                }
                return 0;
            });
        }

        /// <summary>Swipes a part `times` times and returns the rotation the last swipe recorded for `corner`.</summary>
        public int Swipe(string part, float dx, float dy, string corner, int times = 1)
        {
            return Call(() =>
            {
                int turn = 0;
                for (int i = 0; i < times; i++)
                {
                    // Only the last swipe's change is returned, and times = 0 returns 0.
                    int was = McRotateManager.Instance.GetTheRotationByName(corner);
                    player.Execute(string.Format("swipe {0} {1} {2}", part, dx, dy));
                    player.Execute("run 1");
                    turn = McRotateManager.Instance.GetTheRotationByName(corner) - was;
                }
                return turn;
            });
        }

        /// <summary>Drags from a part onto whatever part lies at a marker's screen point, as a finger does.</summary>
        public int Drag(string from, string onto, string corner)
        {
            return Call(() =>
            {
                Camera cam = Camera.main;
                Vector3 a = cam.WorldToScreenPoint(Player.Find(from).transform.position);
                Vector3 b = cam.WorldToScreenPoint(Player.Find(onto).transform.position);
                int was = McRotateManager.Instance.GetTheRotationByName(corner);
                // The cast to Vector2 drops the screen depth, so only the x/y offset between the
                // two points is swiped.
                EasyTouchHost.Swipe(Player.Find(from), a, (Vector2)(b - a));
                player.Execute("run 1");
                return McRotateManager.Instance.GetTheRotationByName(corner) - was;
            });
        }

        /// <summary>
        /// Undoes the scramble and every turn played, last first, with swipes (a layer by a drag from it onto an edge
        /// next to it): each step is swiped until its turn is cancelled mod 360, or until the puzzle reports finished.
        /// </summary>
        public void Reverse(Func<string, string> partOf, Dictionary<string, string> layerEdge)
        {
            // This is a snapshot of the scramble followed by the played turns, taken once, so
            // turns made while reversing are not in it.
            var path = Call(() => McRotateManager.Instance.InitPath_list.Concat(McRotateManager.Instance.PathOfPlay_list)
                .Select(p => new KeyValuePair<string, int>(p.CornerName, p.Rotation)).ToList());
            path.Reverse();
            foreach (var step in path)
            {
                int done = 0;
                // If a step recorded 120 and each swipe gives 120, then 120 + 120 + 120 = 360 ends
                // the step. A swipe that turns nothing adds 0, and the loop repeats.
                while ((step.Value + done) % 360 != 0 && !Call(() => McRotateManager.Instance.isFinish))
                {
                    // Layers listed in layerEdge are turned by a drag onto their edge. Every other
                    // part is swiped 40 px to the right.
                    done += layerEdge != null && layerEdge.ContainsKey(step.Key)
                        ? Drag(partOf(step.Key), layerEdge[step.Key], step.Key)
                        : Swipe(partOf(step.Key), 40, 0, step.Key);
                }
            }
        }
    }
}
