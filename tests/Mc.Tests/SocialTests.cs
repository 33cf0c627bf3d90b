/*
 * Drives two or three accounts through the friends, mail and gift screens. Each test feeds
 * scripted click, input, run and screen steps to GameSession.Play, then checks both the returned
 * screen text and the server's UserRecord state. Every read or write of server state here takes a
 * lock on game.Server.Sync, and WaitFor polls under that lock. Where one player must act while
 * another is still signed in, the steps come from a C# iterator. Code between its yields, such as
 * WaitFor, BeFriends or a nested Play for the other account, runs only when Play asks for the next
 * step, so it runs in the middle of that session.
 */
extern alias server;

using System;
using System.Collections.Generic;
using System.Linq;
using server::GameServer;
using Xunit;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Mc.Tests
{
    /// <summary>
    /// Friends (J21), inbox and system mail (J22), sending mail and gifts (J23): two users on one server stand-in.
    /// </summary>
    [Collection("Frame")]
    public class SocialTests
    {
        /// <summary>
        /// Steps appended after GameSession.Login to open the friends view or the mail view, each
        /// click followed by a run step before the next command.
        /// </summary>
        private static readonly string[] OpenFriends = { "click button_friend", "run 2" };
        private static readonly string[] OpenMail = { "click view_pay/button_mail", "run 1" };

        /// <summary>An account made on the server (signed in today, gift taken, no notices) logs in from a fresh phone.</summary>
        private static UserRecord MakeUser(GameSession game, string name)
        {
            UserRecord user = game.CreateUser(name);
            // Notices is cleared under the same Sync lock that every other helper here takes
            // before touching server state, and the user is returned from inside the lock.
            lock (game.Server.Sync)
            {
                game.Server.State.Notices.Clear();
                return user;
            }
        }

        /// <summary>
        /// Makes a and b friends on the server side only, with no phone involved; both ids are
        /// added under one lock, so no other locked reader sees one direction without the other.
        /// </summary>
        private static void BeFriends(GameSession game, UserRecord a, UserRecord b)
        {
            lock (game.Server.Sync)
            {
                a.Friends.Add(b.Id);
                b.Friends.Add(a.Id);
            }
        }

        /// <summary>
        /// Builds a player mail to alice from the given sender. ContentDesc is the title plus "
        /// body", so title "hello" gives the "hello body" text the inbox test looks for; a gold or
        /// intellect count above zero shows up as a gift count on the mail.
        /// </summary>
        private static DtoMail Mail(int id, UserRecord from, int gold, int intellect, string title)
        {
            return new DtoMail
            {
                Id = id, SenderNickName = from.NickName, ReceiverNickName = "alice", SendTime = "2024-05-01 10:00:00", GoldCount = gold,
                IntellectCount = intellect, ContentDesc = title + " body", SenderHeadImage = "head_000", Sex = "", SenderUserID = from.Id, Title = title
            };
        }

        /// <summary>
        /// Tries the condition up to 600 times, 100 ms apart, so it waits about a minute before
        /// throwing TimeoutException. The condition runs under the Sync lock, and the sleep sits
        /// outside it so the server can change the state being waited on.
        /// </summary>
        private static void WaitFor(GameSession game, Func<bool> condition)
        {
            for (int i = 0; i < 600; i++)
            {
                lock (game.Server.Sync)
                {
                    if (condition())
                    {
                        return;
                    }
                }
                System.Threading.Thread.Sleep(100);
            }
            throw new TimeoutException();
        }

        private static string[] Tip(string command)
        {
            // the tip closes itself after a moment: wait for it before the next view opens
            return new[] { command, "run 0.3", "screen", "run 1.5" };
        }

        /// <summary>
        /// Alice searches for a missing name, then for bob, and taps add twice; the second tap must
        /// be refused.
        /// </summary>
        [Fact]
        public void SearchRequestAcceptListAndDeleteAFriend()
        {
            using (var game = new GameSession())
            {
                UserRecord alice = MakeUser(game, "alice"), bob = MakeUser(game, "bob");
                string asked = game.Play("alice", GameSession.Login("alice").Concat(OpenFriends)
                    .Concat(new[] { "input input_friend_search nobody" }).Concat(Tip("click button_friend_search_search"))
                    .Concat(new[] { "input input_friend_search bob", "click button_friend_search_search", "run 1", "screen" })
                    .Concat(new[] { "click button_friend_search_cell/button_add", "run 0.5" }).Concat(Tip("click button_ok"))
                    .Concat(new[] { "click button_friend_search_cell/button_add", "run 0.5" }).Concat(Tip("click button_ok")));

                Assert.Contains("label_float_tip = 找不到该玩家", asked);
                Assert.Contains("button_friend_search_cell/label_friend_name = bob", asked);
                Assert.Contains("label_float_tip = 成功发送添加好友申请", asked);
                Assert.Contains("label_float_tip = 您已经发送过好友申请了。", asked);
                // A one-element list proves the repeated add did not store a second request.
                Assert.Equal(new[] { alice.Id }, bob.FriendApplies);

                // Bob signs in on his own phone, sees a red count of 1, opens alice's request and
                // confirms it; the server must then list them as friends in both directions.
                string accepted = game.Play("bob", GameSession.Login("bob").Concat(OpenFriends).Concat(new[] { "screen", "click button_friend_request_cell", "run 1", "screen" })
                    .Concat(Tip("click button_ensure")));

                Assert.Contains("label_apply_red_num = 1", accepted);
                Assert.Contains("view_friend_request_option/label_friend_name = alice", accepted);
                Assert.Contains("label_float_tip = 成功添加好友", accepted);
                Assert.Contains("rygrid_friendInfos/button_friend_cell/label_friend_name = alice", accepted);
                Assert.DoesNotContain("Exception", accepted); // closing the request popup re-fetches the requests (Friend_AllFriendApply)
                Assert.Contains(bob.Id, alice.Friends);
                Assert.Empty(bob.FriendApplies);

                // Alice's second session starts with button_last_login instead of
                // GameSession.Login. Deleting bob must empty both Friends lists, not only hers.
                string deleted = game.Play("alice", new[] { "run 6", "click button_last_login", "run 6" }.Concat(OpenFriends)
                    .Concat(new[] { "screen", "click button_friend_cell/button_delete", "run 0.5" }).Concat(Tip("click button_ok")));

                Assert.Contains("rygrid_friendInfos/button_friend_cell/label_friend_name = bob", deleted);
                Assert.Contains("label_float_tip = 成功删除好友", deleted);
                Assert.Empty(alice.Friends);
                Assert.Empty(bob.Friends);
            }
        }

        [Fact]
        public void RecommendationsTheServerRefusingAFriendAndAnotherPlayersCard()
        {
            using (var game = new GameSession())
            {
                UserRecord alice = MakeUser(game, "alice"), bob = MakeUser(game, "bob"), carol = MakeUser(game, "carol");
                lock (game.Server.Sync)
                {
                    game.Server.State.LoopUpdateGap = 600;
                    // Carol's Exp of 150 is what her visiting card must show; the level label is
                    // compared with carol.ExpLevel rather than a fixed number.
                    carol.Exp = 150;
                }
                // An iterator, so the WaitFor and BeFriends below run only when Play pulls the
                // next step, while alice's recommend list is still the one fetched before bob
                // became her friend.
                IEnumerable<string> Steps()
                {
                    foreach (string step in GameSession.Login("alice").Concat(OpenFriends).Concat(new[] { "click button_friend_recommend", "run 1", "screen" })
                        .Concat(new[] { "click button_friend_recommend_cell/button_add", "run 0.5" }).Concat(Tip("click button_ok")))
                    {
                        yield return step;
                    }
                    // once her request to carol is in, bob befriends alice elsewhere while her phone still recommends him
                    WaitFor(game, () => carol.FriendApplies.Contains(alice.Id));
                    // Bob is made her friend on the server only, so her screen still offers him
                    // and the server has to refuse the add; bob.FriendApplies staying empty checks
                    // that.
                    BeFriends(game, alice, bob);
                    foreach (string step in new[] { "click rygrid_friendInfos_recommend/button_friend_recommend_cell/button_add", "run 0.5" }
                        .Concat(Tip("click button_ok"))
                        .Concat(new[] { "click button_friend_recommend_cell/button_head", "run 1", "screen", "click button_friend_apply", "run 0.5" })
                        .Concat(Tip("click view_dialog/button_ok")))
                    {
                        yield return step;
                    }
                }
                string output = game.Play("alice", Steps());

                Assert.Contains("button_friend_recommend_cell/label_friend_name = bob", output);
                Assert.Contains("button_friend_recommend_cell/label_friend_name = carol", output);
                Assert.Contains("label_float_tip = 已经是好友不能重复添加", output);
                Assert.Empty(bob.FriendApplies);
                // The visiting card shows carol's name, exp and level, and its apply button meets
                // the already-sent refusal; carol still holds alice's request only once.
                Assert.Contains("view_visiting_card/label_name = carol", output);
                Assert.Contains("view_visiting_card/label_exp = Exp: 150", output);
                Assert.Contains("view_visiting_card/label_player_level = Lv" + carol.ExpLevel, output);
                Assert.Contains("label_float_tip = 成功发送添加好友申请", output);
                Assert.Contains("label_float_tip = 您已经发送过好友申请了。", output);
                Assert.Equal(new[] { alice.Id }, carol.FriendApplies);
            }
        }

        [Fact]
        public void InboxReadsClaimsAllOnceDeletesReadAndTheOperatorsSystemMailAwardsAreClaimedOnce()
        {
            using (var game = new GameSession())
            {
                UserRecord alice = MakeUser(game, "alice"), bob = MakeUser(game, "bob");
                lock (game.Server.Sync)
                {
                    // Three player mails: a plain one, one with 5 gold and one with 2 intellect.
                    // The system mails beside them come from the server's own setup.
                    alice.Mails.Add(Mail(901, bob, 0, 0, "hello"));
                    alice.Mails.Add(Mail(902, bob, 5, 0, "coins"));
                    alice.Mails.Add(Mail(903, bob, 0, 2, "brains"));
                }
                // Reads the first mail, claims all, then claims all again to get the refusal tip,
                // and deletes read mail. The same is done on the system tab, where each system
                // mail is opened and closed before the delete-read step.
                string output = game.Play("alice", GameSession.Login("alice").Concat(OpenMail).Concat(new[]
                {
                    "screen", "click rygrid_mail_list/button_mail_cell", "run 1", "screen", "click view_mail_content/widget_root", "run 0.5",
                    "click button_auto_get", "run 1", "screen", "click button_close_widget_gift_total", "run 0.3"
                }).Concat(Tip("click button_auto_get")).Concat(new[]
                {
                    "click button_auto_delete_been_read", "run 0.5", "click button_ok", "run 1", "screen",
                    "click button_system_mail", "run 0.3", "screen", "click button_auto_get", "run 1", "screen", "click button_close_widget_gift_total", "run 0.3"
                }).Concat(Tip("click button_auto_get")).Concat(new[]
                {
                    "click rygrid_system_mail_list/button_system_mail_cell", "run 1", "screen", "click view_mail_content/button_close", "run 0.5",
                    "click button_system_mail_cell", "run 1", "click view_mail_content/button_close", "run 0.5",
                    "click button_auto_delete_been_read", "run 0.5", "click button_ok", "run 1", "screen"
                }));

                Assert.Contains("label_player_red_point_num = 3", output);
                Assert.Contains("label_system_red_point_num = 2", output);
                Assert.Contains("view_mail_content/label_mail_title = hello", output);
                Assert.Contains("scroll_view_content/label_mail_content = hello body", output);
                Assert.Contains("button_gift_cell/label_gift_count = x 5", output);
                Assert.Contains("button_gift_cell/label_gift_count = x 2", output);
                Assert.Contains("view_mail/label_no_mail = 目前没有邮件", output);
                Assert.Contains("button_gift_cell/label_gift_count = x 100", output);
                // Splitting on the tip and subtracting one counts its occurrences. Exactly two
                // means one refusal per tab, so each claim-all paid out only once.
                Assert.Equal(2, output.Split("label_float_tip = 您没有邮件可以领取").Length - 1);
                Assert.Contains("view_mail_content/label_mail_title = 欢迎来到魔方世界", output);
                Assert.Contains("view_mail/label_no_system_mail = 目前没有邮件", output);
                // 1105 is 1000 + 5 from mail 902 + 100 from the system gift. The 1000 start
                // matches the gift test below, where giving one coin leaves 999.
                Assert.Contains("view_pay/label_gold_value = 1105", output);
                Assert.Empty(alice.Mails);
                Assert.Empty(alice.SystemMails);
                Assert.Equal(1105, alice.Gold);
                Assert.Equal(102, alice.Intellect);
                Assert.Equal(30, alice.Exp);
                Assert.Equal(new[] { (40000001, 2), (60000001, 1) }, alice.Items.Select(i => (i.ItemID, i.Count)).OrderBy(i => i.Item1));
            }
        }

        [Fact]
        public void GiftAndMailToAFriendArriveOnTheLoopUpdateAndAreClaimedAndAnswered()
        {
            using (var game = new GameSession())
            {
                UserRecord alice = MakeUser(game, "alice"), bob = MakeUser(game, "bob");
                BeFriends(game, alice, bob);
                // Assigned inside BobSteps by alice's nested Play, and read only after bob's Play
                // has returned.
                string sent = null;
                // Bob's inbox is opened first and stays on screen while the code after the first
                // loop runs alice's whole session in the middle of his.
                IEnumerable<string> BobSteps()
                {
                    foreach (string step in GameSession.Login("bob").Concat(OpenMail).Concat(new[] { "screen" }))
                    {
                        yield return step;
                    }
                    // bob's inbox stays open while alice, on her phone, gives a coin and writes
                    WaitFor(game, () => game.Server.State.Sessions.ContainsValue(bob.Id));
                    System.Threading.Thread.Sleep(3000);
                    sent = game.Play("alice", GameSession.Login("alice").Concat(OpenFriends).Concat(Tip("click button_friend_cell/button_gift_gold")).Concat(new[]
                    {
                        "run 1", "click button_friend_cell/button_send_message", "run 1", "input input_mail_title hi bob",
                        "input input_mail_content meet at the cube", "click button_ok", "run 0.3", "screen"
                    }));
                    // The long run comes before bob's next look at an inbox that was empty when
                    // first shown. He then claims the gift, reads the message and replies from it.
                    foreach (string step in new[]
                    {
                        "run 21", "screen", "click rygrid_mail_list/button_mail_cell", "run 1", "screen", "click view_mail_content/widget_root", "run 0.5",
                        "click button_mail_cell", "run 1", "screen", "click button_reply", "run 1", "input input_mail_title re",
                        "input input_mail_content see you", "click button_ok", "run 1"
                    })
                    {
                        yield return step;
                    }
                }
                string received = game.Play("bob", BobSteps());

                Assert.Contains("label_float_tip = 成功赠送金币", sent);
                Assert.Contains("label_float_tip = 发送成功", sent);
                // One coin moves: alice goes from 1000 to 999 and bob from 1000 to 1001, with the
                // gift shown as x 1.
                Assert.Contains("view_pay/label_gold_value = 999", sent);
                Assert.Contains("view_mail/label_no_mail = 目前没有邮件", received);
                Assert.Contains("button_mail_cell/label_describing = 给您赠送了礼物", received);
                Assert.Contains("button_mail_cell/label_describing = 给您发送了私信", received);
                Assert.Contains("sprite_left/label_left_count = x 1", received);
                Assert.Contains("view_pay/label_gold_value = 1001", received);
                Assert.Contains("view_mail_content/label_mail_title = hi bob", received);
                Assert.Contains("label_mail_content = meet at the cube", received);
                Assert.Equal(999, alice.Gold);
                Assert.Equal(1001, bob.Gold);
                // The reply lands as alice's only mail, with bob as sender and the typed title and
                // text.
                DtoMail reply = Assert.Single(alice.Mails);
                Assert.Equal(("bob", "re", "see you"), (reply.SenderNickName, reply.Title, reply.ContentDesc));
            }
        }
    }
}
