extern alias server;

using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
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
            return new[]
            {
                "run 6", "click button_own", "run 1", "click button_exit_guide", "run 0.5",
                "input input_user_name " + name, "input input_user_password pass123", "click button_login", "run 6"
            }.Concat(then);
        }

        private static UserRecord[] MakeFriends(GameSession game, params string[] names)
        {
            lock (game.Server.Sync)
            {
                UserRecord[] users = names.Select(name => game.Server.State.CreateUser(name, "pass123", null)).ToArray();
                foreach (UserRecord user in users)
                {
                    user.UserItems.Clear();
                    user.LastCheckInYear = DateTime.Now.Year;
                    user.LastCheckInDay = DateTime.Now.DayOfYear;
                    user.Friends.UnionWith(users.Where(u => u != user).Select(u => u.Id));
                }
                return users;
            }
        }

        [Fact]
        public void FriendAndPuzzleArePickedInTheFightViewAndTheChallengePlayStartsWithItsCost()
        {
            using (var game = new GameSession())
            {
                MakeFriends(game, "alice", "bob");
                string sponsor = game.Play("alice", Login("alice", "tap fight_collider", "run 2", "screen",
                    "click rygrid_friend/button_friend_cell", "run 0.5", "click rygrid_mc/button_mc_cell", "run 6", "screen").ToArray());
                Assert.Contains("view_fight/widget_no_fight_accepter/label_no_fight_accepter = 没有人向您发起对战", sponsor);
                Assert.Contains("rygrid_friend/button_friend_cell/label_friend_name = bob", sponsor);
                Assert.Contains("view_play_classic/label_level_type = 对战模式", sponsor);
                Assert.Contains("view_play_target_fight/label_desc = 发起该局对战，你将花费1智力", sponsor);
            }
        }

        [Fact]
        public void RealTimeRoomIsCreatedEnteredReadiedAndStartedWithOneScrambleForBoth()
        {
            using (var game = new GameSession())
            {
                string config = Path.Combine(game.ResourcesPath, "LocalData", "Txt", "U3dRuntimeConfig.txt");
                File.WriteAllText(config, File.ReadAllText(config).Replace("bool_IsLauncherSocket=False", "bool_IsLauncherSocket=True"));
                UserRecord[] users = MakeFriends(game, "host", "guest");
                Func<DtoFightRoom> room = () => Socket(game, s => s.Rooms.FirstOrDefault());
                Func<int> readied = () => Socket(game, s => s.Rooms.Sum(r => s.FightReadied(r.RoomId).Count()));
                Task<string> host = Task.Run(() => game.Play("host", Login("host").Concat(Until(() => false, 2)).Concat(new[] { "screen", "click button_room_list" }).Concat(Until(() => false, 1)).Concat(new[] { "click button_creat_room" })
                    .Concat(Until(() => room() != null)).Concat(new[] { "run 1", "screen" })
                    .Concat(Until(() => room().ReadyedUserIdList.Contains(users[1].Id))).Concat(new[] { "run 1", "screen", "click button_start" })
                    .Concat(Until(() => readied() == 2)).Concat(Until(() => false, 5)).Concat(new[] { "screen" })));
                string guest = game.Play("guest", Until(() => room() != null).Concat(Login("guest")).Concat(Until(() => false, 2)).Concat(new[] { "click button_room_list" })
                    .Concat(Until(() => false, 1)).Concat(new[] { "click rygrid_room_list/button_room_cell" })
                    .Concat(Until(() => room().Right.Count == 1)).Concat(Until(() => false, 1)).Concat(new[] { "screen", "click button_ready" })
                    .Concat(Until(() => readied() == 2)).Concat(Until(() => false, 5)).Concat(new[] { "screen" }));
                Assert.Contains("rygrid_room_list/button_room_cell/label_room_name = host", guest);
                Assert.Contains("view_fight_room/rygrid_fighter/button_fighter_cell/label_fighter_name = guest", guest);
                Assert.Contains("view_socket_fight_mc_playing/label_time", host.Result);
                Assert.Contains("view_socket_fight_mc_playing/label_time", guest);
                Assert.DoesNotContain("Exception", host.Result + guest);
            }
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
