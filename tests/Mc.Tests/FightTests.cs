extern alias server;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Com.Dorvilio.Model;
using Dorvilio.Socket;
using Rycommon.Net;
using Share_mc;
using Share_mc.Protocol;
using server::GameServer;
using Xunit;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Mc.Tests
{
    /// <summary>
    /// Asynchronous challenges (J19) and the real-time socket fight rooms (J20): two users on one server stand-in.
    /// </summary>
    [Collection("Frame")]
    public class FightTests
    {
        /// <summary>An account made on the server (a friend of the other, signed in today, gift taken) logs in from a fresh phone.</summary>
        private static IEnumerable<string> Login(string name, params string[] then)
        {
            return GameSession.Login(name, then);
        }

        private static UserRecord[] MakeFriends(GameSession game, params string[] names)
        {
            UserRecord[] users = names.Select(game.CreateUser).ToArray();
            lock (game.Server.Sync)
            {
                foreach (UserRecord user in users)
                {
                    user.Friends.UnionWith(users.Where(u => u != user).Select(u => u.Id));
                }
                return users;
            }
        }

        [Fact]
        public void FriendAndPuzzleArePickedInTheFightViewTheChallengePlayStartsWithItsCostAndHelpSolvesIt()
        {
            using (var game = new GameSession())
            {
                MakeFriends(game, "alice", "bob");
                string sponsor = game.Play("alice", Login("alice", "tap fight_collider", "run 2", "screen",
                    "click rygrid_friend/button_friend_cell", "run 0.5", "click rygrid_mc/button_mc_cell", "run 6", "screen",
                    "click view_play_target_fight/button_return", "run 3", "click view_play_classic/button_help", "run 20").ToArray());
                Assert.Contains("view_fight/widget_no_fight_accepter/label_no_fight_accepter = 没有人向您发起对战", sponsor);
                Assert.Contains("rygrid_friend/button_friend_cell/label_friend_name = bob", sponsor);
                Assert.Contains("view_play_classic/label_level_type = 对战模式", sponsor);
                Assert.Contains("view_play_target_fight/label_desc = 发起该局对战，你将花费1智力", sponsor);
                // help solves the challenge puzzle by itself
                Assert.Contains("HELP完成", sponsor);
                Assert.DoesNotContain("Exception", sponsor);
            }
        }

        /// <summary>
        /// The sponsor's own part, played in this process where the scramble can be read: a friend and a puzzle are picked in the fight
        /// view, the scramble is undone with swipes, and the solved challenge reaches the server with its scramble and steps for one intellect.
        /// </summary>
        [Fact]
        public void TheSponsorSolvesTheChallengePuzzleAndTheChallengeReachesTheServer()
        {
            var game = PuzzleEngine.Instance;
            UserRecord sponsor;
            lock (game.Session.Server.Sync)
            {
                sponsor = game.Session.Server.State.FindByName("triangles");
                UserRecord friend = game.Session.Server.State.CreateUser("carol", "pass123", null);
                sponsor.Friends.Add(friend.Id);
                friend.Friends.Add(sponsor.Id);
                sponsor.Intellect = 10;
            }
            game.LeavePlay();
            game.Call(() =>
            {
                Velmelor.Frame.RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterMain, null);
                return 0;
            });
            // the loop update brings the new friend
            game.Execute("run 22", "tap fight_collider", "run 2", "click rygrid_friend/button_friend_cell", "run 0.5", "click rygrid_mc/button_mc_cell", "run 6",
                "click view_play_target_fight/button_return", "run 3", "click button_start", "run 1");
            game.Reverse(c => c.ToLower() + "_son_base", null);
            game.Execute("run 3");

            Assert.Equal("等待应战", game.Call(() => UnityPlayer.Player.Find("view_fight_sponsor/label_fight_sponsor_title").GetComponent<UILabel>().text));
            int steps = game.Call(() => Implement.Mc.AbsBaseClass.McRotateManager.Instance.PathOfPlay_list.Count);
            lock (game.Session.Server.Sync)
            {
                DtoFightSponsor challenge = game.Session.Server.State.Fights.Single().Sponsor;
                Assert.Equal("mc_double_triangle", challenge.McName);
                Assert.NotEmpty(challenge.InitPathList);
                Assert.Equal(steps, challenge.SponsorSpendStep);
                Assert.Equal(9, sponsor.Intellect);
            }
            game.Execute("click view_fight_sponsor/button_ensure", "run 2");
        }

        /// <summary>A new user registers on a fresh phone and signs in from the registration dialog.</summary>
        private static IEnumerable<string> Register(string name)
        {
            return new[]
            {
                "run 6", "click button_own", "run 1", "click button_exit_guide", "run 0.5", "input input_user_name " + name,
                "input input_user_password pass123", "click button_register", "run 2", "click button_ok", "run 8"
            };
        }

        /// <summary>The start-up pop-ups of a new user's first sign-in closed as a user does, the newest first: new player's gift, check-in.</summary>
        private static readonly string[] ClosePopups = { "click view_new_player_gift/button_ensure", "run 2", "click view_signup/button_return", "run 1" };

        /// <summary>
        /// The player's turns that undo the room's scramble, last step first: a tip is swiped, a layer dragged onto the edge next to it;
        /// each swipe or drag turns its part by the given angle, repeated until the step's turn is cancelled.
        /// </summary>
        private static IEnumerable<string> Undo(IEnumerable<DtoPathOfMc> scramble)
        {
            var turns = new Dictionary<string, KeyValuePair<string, int>>
            {
                { "A", new KeyValuePair<string, int>("swipe a_son_base 40 0", 120) }, { "B", new KeyValuePair<string, int>("swipe b_son_base 40 0", 120) },
                { "C", new KeyValuePair<string, int>("swipe c_son_base 40 0", 120) }, { "D", new KeyValuePair<string, int>("swipe d_son_base 40 0", -120) },
                { "A2", new KeyValuePair<string, int>("drag a2_son_base lab_p", 120) }, { "B2", new KeyValuePair<string, int>("drag b2_son_base lbd_p", 120) },
                { "C2", new KeyValuePair<string, int>("drag c2_son_base lcd_p", -120) }, { "D2", new KeyValuePair<string, int>("drag d2_son_base lad_p", -120) }
            };
            foreach (DtoPathOfMc step in scramble.Reverse())
            {
                KeyValuePair<string, int> turn = turns[step.CornerName];
                for (int done = step.Rotation; done % 360 != 0; done += turn.Value)
                {
                    yield return turn.Key;
                    yield return "run 1";
                }
            }
        }

        /// <summary>
        /// Two new users on two phones with the fight socket on: both sign in and close the start-up pop-ups, over the room list that
        /// opened by itself; the host creates a room at once, the guest opens the room list, sees it and enters; the host sees the guest;
        /// the guest readies and the host starts; both play the one scramble, the guest undoes it and the host sees who finished.
        /// </summary>
        [Fact]
        public void RealTimeRoomIsCreatedEnteredReadiedAndStartedWithOneScrambleForBothAndTheFinishIsSeen()
        {
            using (var game = new GameSession())
            {
                string config = Path.Combine(game.ResourcesPath, "LocalData", "Txt", "U3dRuntimeConfig.txt");
                File.WriteAllText(config, File.ReadAllText(config).Replace("bool_IsLauncherSocket=False", "bool_IsLauncherSocket=True"));
                Func<string, bool> connected = name => Socket(game, s => s.Connected.Contains(game.Server.State.FindByName(name)?.Id ?? 0));
                DtoFightRoom created = null;
                Func<DtoFightRoom> room = () => created ?? (created = Socket(game, s => s.Rooms.FirstOrDefault()));
                Func<int> guestId = () => Socket(game, s => game.Server.State.FindByName("guest").Id);
                Func<bool> readied = () => room() != null && Socket(game, s => s.FightReadied(room().RoomId).Count() == 2);
                Func<bool> over = () => room() != null && Socket(game, s => s.Completed(room().RoomId).Any());
                Task<string> host = Task.Run(() => game.Play("host", Register("host").Concat(Until(() => connected("host"))).Concat(Until(() => false, 1))
                    .Concat(new[] { "screen" }).Concat(ClosePopups).Concat(new[] { "screen" })
                    .Concat(Until(() => connected("guest"))).Concat(Until(() => false, 2)).Concat(new[] { "click button_creat_room" })
                    .Concat(Until(() => room() != null && room().Right.Count == 1)).Concat(Until(() => false, 1)).Concat(new[] { "screen" })
                    .Concat(Until(() => room()?.ReadyedUserIdList.Contains(guestId()) == true)).Concat(Until(() => false, 1)).Concat(new[] { "click button_start" })
                    .Concat(Until(readied)).Concat(Until(over)).Concat(Until(() => false, 1)).Concat(new[] { "screen" })));
                string guest = game.Play("guest", Until(() => connected("host")).Concat(Register("guest")).Concat(Until(() => connected("guest")))
                    .Concat(Until(() => false, 1)).Concat(ClosePopups).Concat(Until(() => room() != null)).Concat(Until(() => false, 1))
                    .Concat(new[] { "click button_room_list" }).Concat(Until(() => false, 1)).Concat(new[] { "screen", "click rygrid_room_list/button_room_cell" })
                    .Concat(Until(() => room()?.Right.Count == 1)).Concat(Until(() => false, 1)).Concat(new[] { "screen", "click button_ready" })
                    .Concat(Until(readied)).Concat(Until(() => false, 5)).Concat(new[] { "screen" })
                    .Concat(UndoScramble(game, room)).Concat(new[] { "run 1", "screen" }).Concat(Until(over)));
                string hostOut = host.Result;
                // the room list opened at sign-in under the start-up pop-ups, and is still there when they are closed
                string[] screens = hostOut.Split("[ui_root]");
                Assert.Contains("view_fight_room_list/button_creat_room", screens[1]);
                Assert.Contains("view_signup/button_return", screens[1]);
                Assert.Contains("view_fight_room_list/button_creat_room", screens[2]);
                Assert.DoesNotContain("view_signup", screens[2]);
                Assert.Contains("rygrid_room_list/button_room_cell/label_room_name = host", guest);
                Assert.Contains("view_fight_room/rygrid_fighter/button_fighter_cell/label_fighter_name = guest", guest);
                // the host's room, drawn empty when created, is redrawn with the guest who entered
                Assert.Contains("view_fight_room/rygrid_fighter/button_fighter_cell/label_fighter_name = guest", hostOut);
                Assert.Contains("view_socket_fight_mc_playing/label_time", hostOut);
                Assert.Contains("view_socket_fight_mc_playing/label_time", guest);
                Assert.Contains("view_dialog/label_message = 恭喜完成魔方，用时", guest);
                Assert.Contains(string.Format("挑战者 guest (ID:{0}) 完成了魔方，用时", guestId()), hostOut);
                Assert.DoesNotContain("Exception", hostOut + guest);
            }
        }

        /// <summary>
        /// Quick match with no room waiting opens a new room for the player. Two guests then enter it while the player's game is
        /// between frames; the room changes are taken in the order the server sent them, so the room is drawn with both guests.
        /// </summary>
        [Fact]
        public void QuickMatchOpensANewRoomAndRoomChangesAreTakenInTheOrderSent()
        {
            using (var game = new GameSession())
            {
                string config = Path.Combine(game.ResourcesPath, "LocalData", "Txt", "U3dRuntimeConfig.txt");
                File.WriteAllText(config, File.ReadAllText(config).Replace("bool_IsLauncherSocket=False", "bool_IsLauncherSocket=True"));
                Func<DtoFightRoom> room = () => Socket(game, s => s.Rooms.FirstOrDefault());
                UserRecord[] guests = { game.CreateUser("guest1"), game.CreateUser("guest2") };
                var clients = new List<SocketClient>();
                Action enter = () =>
                {
                    foreach (UserRecord guest in guests)
                    {
                        lock (game.Server.Sync)
                        {
                            game.Server.State.NewSession(guest);
                        }
                        var client = new SocketClient(game.Server.SocketPort);
                        clients.Add(client);
                        Wait(() => Socket(game, s => s.Connected.Contains(guest.Id)));
                        client.Send(McLogicCode.RuntimeFight_EnterRoom, room().RoomId);
                        Wait(() => room().Right.Any(u => u.Id == guest.Id));
                    }
                };
                string output = game.Play("solo", Register("solo").Concat(Until(() => Socket(game, s => s.Connected.Any()))).Concat(Until(() => false, 1))
                    .Concat(ClosePopups).Concat(new[] { "click button_quick_mate" }).Concat(Until(() => room() != null)).Concat(Until(() => false, 1))
                    .Concat(new[] { "screen" }).Concat(Lazy(enter)).Concat(new[] { "run 1", "screen" }));
                clients.ForEach(c => c.Dispose());

                string[] screens = output.Split("[ui_root]");
                Assert.Contains("view_fight_room/button_host/label_host_name = solo", screens[1]);
                Assert.Contains("view_fight_room/rygrid_fighter/button_fighter_cell/label_fighter_name = guest1", screens[2]);
                Assert.Contains("view_fight_room/rygrid_fighter/button_fighter_cell/label_fighter_name = guest2", screens[2]);
                Assert.DoesNotContain("Exception", output);
            }
        }

        /// <summary>The guest's turns, read when the player reaches them: by then the host's scramble is on the server.</summary>
        private static IEnumerable<string> UndoScramble(GameSession game, Func<DtoFightRoom> room)
        {
            foreach (string command in room() == null ? new string[0] : Undo(Socket(game, s => s.InitPath(room().RoomId).ToList())))
            {
                yield return command;
            }
        }

        /// <summary>
        /// In a started room one player solves the shared scramble with swipes; the room's other player, still playing, is told who
        /// finished and in what time, after seeing each of that player's turns. The host is a second client here speaking the
        /// socket as the host's client does, so that the scramble it submits is a known single turn of tip A.
        /// </summary>
        [Fact]
        public void OnePlayerSolvesTheSharedScrambleAndTheOtherPlayerSeesTheTurnsAndTheFinish()
        {
            using (var game = new GameSession())
            {
                string config = Path.Combine(game.ResourcesPath, "LocalData", "Txt", "U3dRuntimeConfig.txt");
                File.WriteAllText(config, File.ReadAllText(config).Replace("bool_IsLauncherSocket=False", "bool_IsLauncherSocket=True"));
                UserRecord[] users = MakeFriends(game, "host", "solver", "watcher");
                lock (game.Server.Sync)
                {
                    game.Server.State.NewSession(users[0]);
                }
                using (var host = new SocketClient(game.Server.SocketPort))
                {
                    host.Send(McLogicCode.RuntimeFight_CreateRoom, null);
                    Func<DtoFightRoom> room = () => Socket(game, s => s.Rooms.FirstOrDefault());
                    // 开始 before anyone is ready is refused, and the scramble the host's client sends with it is not taken
                    Wait(() => room() != null);
                    host.Send(McLogicCode.RuntimeFight_StartFightByHost, new DtoHostSelectStart { RoomId = room().RoomId });
                    host.Send(McLogicCode.RuntimeFight_SubmitInitPath, new DtoSubmitMcInitRandom
                        { RoomId = room().RoomId, PathList = { new DtoPathOfMc { CornerName = "B", Rotation = 120 } } });
                    host.Send(McLogicCode.RuntimeFight_FightRoomQuery, null);
                    Wait(() => host.Received(McLogicCode.RuntimeFight_FightRoomQuery).Count() == 2);
                    Assert.Equal((int)McErrorCode.RuntimeFight_SomeoneNoReady.Value, (int)host.Received(McLogicCode.RuntimeFight_StartFightByHost).Single().StateCode);
                    Assert.Empty(host.Received(McLogicCode.RuntimeFight_SubmitInitPath));
                    Task hostSide = Task.Run(() =>
                    {
                        Wait(() => room() != null && room().Right.Count == 2 && room().Right.All(u => room().ReadyedUserIdList.Contains(u.Id)));
                        host.Send(McLogicCode.RuntimeFight_StartFightByHost, new DtoHostSelectStart { RoomId = room().RoomId });
                        host.Send(McLogicCode.RuntimeFight_SubmitInitPath, new DtoSubmitMcInitRandom
                            { RoomId = room().RoomId, PathList = { new DtoPathOfMc { CornerName = "A", Rotation = 120 } } });
                        Wait(() => Socket(game, s => s.FightReadied(room().RoomId).Count() == 2));
                        host.Send(McLogicCode.RuntimeFight_FightReadyed, new DtoFightReadyde { RoomId = room().RoomId });
                    });
                    Func<bool> fighting = () => host.Received(McLogicCode.RuntimeFight_FightStart).Any();
                    Func<bool> over = () => host.Received(McLogicCode.RuntimeFight_FightOver).Any();
                    Func<string, int, IEnumerable<string>> enter = (name, before) => Until(() => room() != null && room().Right.Count == before)
                        .Concat(Login(name)).Concat(Until(() => Socket(game, s => s.Connected.Count()) == before + 2)).Concat(Until(() => false, 1))
                        .Concat(new[] { "click button_room_list" }).Concat(Until(() => false, 1))
                        .Concat(new[] { "click rygrid_room_list/button_room_cell" }).Concat(Until(() => room().Right.Count == before + 1)).Concat(Until(() => false, 1))
                        .Concat(new[] { "click button_ready" }).Concat(Until(fighting)).Concat(Until(() => false, 1));
                    Task<string> watcher = Task.Run(() => game.Play("watcher", enter("watcher", 1).Concat(Until(over)).Concat(Until(() => false, 1)).Concat(new[] { "screen" })));
                    string solver = game.Play("solver", enter("solver", 0).Concat(new[] { "swipe a_son_base 40 0", "run 1", "swipe a_son_base 40 0", "run 1", "screen" })
                        .Concat(Until(over)));
                    hostSide.Wait();
                    // the tip turned twice more by 120 is back home: the puzzle is finished at the second swipe
                    const string finished = "view_dialog/label_message = 恭喜完成魔方，用时";
                    Assert.Contains(finished, solver);
                    string time = solver.Substring(solver.IndexOf(finished) + finished.Length, 8);
                    string turn = string.Format("玩家{0}对魔方进行了A转动120度的操作", users[1].Id);
                    Assert.Equal(2, watcher.Result.Split('\n').Count(line => line.Trim() == turn));
                    Assert.Contains(string.Format("挑战者 solver (ID:{0}) 完成了魔方，用时:{1}", users[1].Id, time), watcher.Result);
                    Assert.Equal(users[1].Id, McProtobufSerializer.DeSerialize<DtoHasUserCompletedMc>(host.Received(McLogicCode.RuntimeFight_FightOver).Single().MessageBytes).UserId);
                }
            }
        }

        /// <summary>
        /// A challenge on the double triangle with a known one-turn scramble, sent as the sponsor's client sends it once solved (the
        /// scramble a player process draws cannot be seen from here): the friend sitting in the fight view sees it after the loop update,
        /// accepts, undoes the turn with one swipe and wins; the sponsor then sees the lost challenge in the history.
        /// </summary>
        [Fact]
        public void ChallengeIsSeenAfterTheLoopUpdateAcceptedSolvedAndBothSeeTheResult()
        {
            using (var game = new GameSession())
            {
                UserRecord[] users = MakeFriends(game, "alice", "bob");
                Func<bool> bobIn = () => { lock (game.Server.Sync) { return game.Server.State.LoginOrder.Contains(users[1].Id); } };
                string accepter = game.Play("bob", Login("bob", "tap fight_collider", "run 2", "screen").Concat(Until(bobIn)).Concat(Until(() => false, 3))
                    .Concat(Lazy(() => Assert.Equal(0, Sponsor(game, users[0], "mc_double_triangle", "A", 120))))
                    .Concat(new[] { "run 21", "screen", "click rygrid_fight_accepter/button_fight_accept_cell", "run 2", "screen",
                        "click button_accept_fight", "run 8", "click button_start", "run 1", "swipe a_son_base 40 0", "run 3", "screen" }));
                string sponsor = game.Play("alice", Login("alice", "tap fight_collider", "run 2", "click button_fight_histroy", "run 1", "screen").ToArray());

                Assert.Contains("view_fight/widget_no_fight_accepter/label_no_fight_accepter = 没有人向您发起对战", accepter);
                Assert.Contains("widget_accept_red_point/label_fight_accept_num = 1", accepter);
                Assert.Contains("button_fight_accept_cell/label_name_left = alice", accepter);
                Assert.Contains("view_fight_dialog/label_desc = 接受该局对战，你将花费1智力", accepter);
                Assert.Contains("view_fight_finish/label_fight_finish_title = 胜利", accepter);
                Assert.Contains("获得奖励：1智力", accepter);
                Assert.Contains("view_fight_finish/label_fighter_time = 01:00.00", accepter);
                Assert.Contains("button_fight_histroy_cell/label_name_left = bob", sponsor);
                Assert.Contains("button_fight_histroy_cell/label_fight_result = 你输了", sponsor);
                lock (game.Server.Sync)
                {
                    DtoFightRecord record = game.Server.State.Fights.Single().Record;
                    Assert.Equal(FightAcceptStatus.Completed, record.AcceptStatus);
                    Assert.False(record.IsSucceed);
                    Assert.InRange(record.AcceptSpendTime, 1, 6000);
                    // each paid 2 stamina and 1 intellect; the winner took 1 back
                    Assert.Equal(new[] { 58, 99, 58, 100 }, new[] { users[0].Stamina, users[0].Intellect, users[1].Stamina, users[1].Intellect });
                }
            }
        }

        /// <summary>
        /// The costs are the puzzle's own (its DtoMcInfo), a sponsor short of stamina or intellect is refused without a record,
        /// and a friend short of stamina cannot accept ("没有足够体力应战") but may refuse, which ends the challenge for both.
        /// </summary>
        [Fact]
        public void ChallengesAreRefusedWhenShortAndARefusedChallengeLeavesTheAcceptTab()
        {
            using (var game = new GameSession())
            {
                UserRecord[] users = MakeFriends(game, "carol", "dave");
                lock (game.Server.Sync)
                {
                    DtoMcInfo info = game.Server.State.McInfos.Single(i => i.McName == "mc_triple_triangle");
                    info.FightStaminaExpend = 5;
                    info.FightIntellectExpend = 3;
                    users[0].Stamina = 4;
                }
                Assert.Equal(McErrorCode.Fight_StaminaNotEnough.Value, Sponsor(game, users[0], "mc_triple_triangle", "A", 120));
                lock (game.Server.Sync)
                {
                    users[0].Stamina = 5;
                    users[0].Intellect = 2;
                }
                Assert.Equal(McErrorCode.Fight_IntellectNotEnough.Value, Sponsor(game, users[0], "mc_triple_triangle", "A", 120));
                lock (game.Server.Sync)
                {
                    Assert.Empty(game.Server.State.Fights);
                    users[0].Intellect = 3;
                }
                Assert.Equal(0, Sponsor(game, users[0], "mc_triple_triangle", "A", 120));
                lock (game.Server.Sync)
                {
                    Assert.Equal(new[] { 0, 0 }, new[] { users[0].Stamina, users[0].Intellect });
                    users[1].Stamina = 4;
                    users[1].StaminaTime = DateTime.Now;
                    users[1].LevelScore = 100;
                }
                // the rank billboard's challenge button asks Fight_Enter first
                string sponsor = game.Play("carol", Login("carol", "click button_puzzlers", "run 0.5", "click button_billboard", "run 2",
                    "click button_rank_billboard", "run 2", "click rygrid_rank_billboard/button_rank_cell/button_fight", "run 0.2", "screen").ToArray());
                Assert.Contains("label_float_tip = 体力不足无法发起对战", sponsor);

                string output = game.Play("dave", Login("dave", "tap fight_collider", "run 2", "click rygrid_fight_accepter/button_fight_accept_cell", "run 2",
                    "screen", "click button_accept_fight", "run 0.2", "screen", "run 1", "click button_refuse_fight", "run 1", "click view_dialog/button_ok", "run 2", "screen").ToArray());
                Assert.Contains("view_fight_dialog/label_desc = 接受该局对战，你将花费3智力", output);
                Assert.Contains("label_float_tip = 没有足够体力应战", output);
                Assert.Contains("view_fight/widget_no_fight_accepter/label_no_fight_accepter = 没有人向您发起对战", output.Substring(output.LastIndexOf("[ui_root]")));
                lock (game.Server.Sync)
                {
                    Assert.Equal(FightAcceptStatus.Refuse, game.Server.State.Fights.Single().Record.AcceptStatus);
                    Assert.Equal(new[] { 4, 100 }, new[] { users[1].Stamina, users[1].Intellect });
                }
            }
        }

        /// <summary>The sponsor's client after solving: Fight_Sponsor with the scramble it played (one turn) and 60 s.</summary>
        private static ushort Sponsor(GameSession game, UserRecord user, string mcName, string corner, int rotation)
        {
            var dto = new DtoFightSponsor
            {
                AccepterUN = "", McName = mcName, SponsorSpendTime = 6000, SponsorSpendStep = 1, SponsorPathList = "",
                InitPathList = "{\"dtoPathOfMcs\":[{\"CornerName\":\"" + corner + "\",\"Rotation\":" + rotation + "}]}"
            };
            string token;
            lock (game.Server.Sync)
            {
                dto.AccepterUN = game.Server.State.Find(user.Friends.Single()).NickName;
                token = game.Server.State.NewSession(user);
            }
            var complex = new Dto_Complex { bodyMessage = McProtobufSerializer.Serialize(dto) };
            byte[] req = RyNetModelEncoder.Instance.Encode(new HttpReq(0, McLogicCode.Fight_Sponsor.Value, McProtobufSerializer.Serialize(complex)));
            return RyNetModelEncoder.Instance.GetResp(game.Server.Handle(req, token, out token)).ErrorCode;
        }

        /// <summary>Waits in real time until the condition holds (at most 60 s).</summary>
        private static void Wait(Func<bool> condition)
        {
            for (int i = 0; i < 600 && !condition(); i++)
            {
                Thread.Sleep(100);
            }
        }

        /// <summary>A fight-socket client: sends as the game's socket module sends and keeps every frame it is sent.</summary>
        private sealed class SocketClient : IDisposable
        {
            private readonly TcpClient client;
            private readonly List<SocketModel> received = new List<SocketModel>();

            public SocketClient(int port)
            {
                client = new TcpClient("127.0.0.1", port);
                Task.Run(() =>
                {
                    var cache = new List<byte>();
                    var buffer = new byte[1024];
                    int count;
                    while ((count = Read(buffer)) > 0)
                    {
                        cache.AddRange(buffer.Take(count));
                        for (SocketModel model; (model = SocketModelEncoder.Decode(ref cache)) != null;)
                        {
                            lock (received)
                            {
                                received.Add(model);
                            }
                        }
                    }
                });
            }

            public List<SocketModel> All
            {
                get { lock (received) { return received.ToList(); } }
            }

            public IEnumerable<SocketModel> Received(McLogicCode code)
            {
                return All.Where(m => m.LogicCode == code.Value);
            }

            public void Send(McLogicCode code, object body)
            {
                byte[] frame = SocketModelEncoder.Encode(new SocketModel(McModuleCode.RuntimeFightPrepare.Value, 0, code.Value, 0,
                    body == null ? null : McProtobufSerializer.Serialize(body)));
                client.GetStream().Write(frame, 0, frame.Length);
            }

            private int Read(byte[] buffer)
            {
                try
                {
                    return client.GetStream().Read(buffer, 0, buffer.Length);
                }
                catch (Exception)
                {
                    return 0;
                }
            }

            public void Dispose()
            {
                client.Close();
            }
        }

        /// <summary>Runs an action when the command sequence reaches it (the player has been handed the commands before it).</summary>
        private static IEnumerable<string> Lazy(Action action)
        {
            action();
            yield break;
        }

        private static T Socket<T>(GameSession game, Func<SocketServer, T> read)
        {
            lock (game.Server.Sync)
            {
                return read(game.Server.Socket);
            }
        }

        /// <summary>Game time in short steps, each after a little real time (socket replies come between frames), until the condition holds.</summary>
        private static IEnumerable<string> Until(Func<bool> condition, int seconds = 30)
        {
            for (int i = 0; i < seconds * 10 && !condition(); i++)
            {
                Thread.Sleep(100);
                yield return "run 0.1";
            }
        }
    }
}
