extern alias server;

using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using server::GameServer;
using Xunit;

namespace Mc.Tests
{
    /// <summary>
    /// Account jobs J01-J06 (notice and version gate, login modes, register/login/reset password, staying in session,
    /// log out, profile), played through the player against the server stand-in.
    /// </summary>
    public class AccountTests
    {
        /// <summary>
        /// Launch to login form in five commands; Register and ResetSteps start with it, and
        /// Skip(ToLogin.Length) drops exactly these five when a script has already played them.
        /// </summary>
        private static readonly string[] ToLogin = { "run 6", "click button_own", "run 1", "click button_exit_guide", "run 0.5" };

        /// <summary>A new user registers; the dialog's button logs in and the main screen loads.</summary>
        private static IEnumerable<string> Register(string name)
        {
            // Registers with the fixed password pass123, which the reset tests later expect to
            // find replaced or still in place.
            return ToLogin.Concat(new[]
            {
                "input input_user_name " + name, "input input_user_password pass123", "click button_register", "run 2", "click button_ok", "run 8"
            });
        }

        /// <summary>
        /// The lock covers only the lookup; the returned record is the live server object, so a
        /// test that sets Email on it changes what the server checks.
        /// </summary>
        private static UserRecord User(GameSession game, string name)
        {
            lock (game.Server.Sync)
            {
                return game.Server.State.FindByName(name);
            }
        }

        /// <summary>Waits (on the test's thread, while the player runs the commands already handed over) for server state.</summary>
        private static void Until(GameSession game, Func<ServerState, bool> condition)
        {
            // Polls every 20 ms and holds the lock only while the condition runs, so the server
            // can progress between checks; once 60 s pass without success, Assert.True fails the
            // test instead of waiting forever.
            Stopwatch waited = Stopwatch.StartNew();
            while (true)
            {
                lock (game.Server.Sync)
                {
                    if (condition(game.Server.State))
                    {
                        return;
                    }
                }
                Assert.True(waited.Elapsed.TotalSeconds < 60, "server state never reached");
                Thread.Sleep(20);
            }
        }

        [Fact]
        public void StartTakesTheServerConfigAndNoticesThenShowsTheLoginChoice()
        {
            using (var game = new GameSession())
            {
                lock (game.Server.Sync)
                {
                    // Set before the player starts, so the interval it fetches at start-up is 15,
                    // which the log line asserted below reports.
                    game.Server.State.LoopUpdateGap = 15;
                }
                string output = game.Play("phone", "run 6", "screen");

                Assert.Contains("成功获取循环更新时间间隔：15秒", output);
                Assert.Contains("view_login_mode_choose/widget_mode_choose/button_own", output);
                // No new-version title means the version gate let the start-up through.
                Assert.DoesNotContain("label_new_version_title", output);
            }
        }

        [Fact]
        public void AnOutdatedVersionStopsAtTheUpdateNoteAndNoServerAtTheNetworkDialog()
        {
            using (var game = new GameSession())
            {
                lock (game.Server.Sync)
                {
                    // A required version the player is expected to be behind, so the update note
                    // is shown.
                    game.Server.State.RequiredVersionId = "1.1.0";
                }
                string config = Path.Combine(game.ResourcesPath, "LocalData", "Txt", "U3dRuntimeConfig.txt");
                File.WriteAllText(config, File.ReadAllText(config).Replace("int_ServerType=2", "int_ServerType=0")
                    .Replace("string_VersionServer=NULL", "string_VersionServer=http://127.0.0.1:" + game.Server.Port + "/version"));
                string output = game.Play("phone", "run 8", "screen", "click view_notice/widget_background/button_ensure_version");

                Assert.Contains("view_notice/label_health_game_title = 健康游戏忠告", output);
                Assert.Contains("label_new_version_title = 新版本: 1.1.0", output);
                Assert.Contains("label_version_tip = 修复了已知问题，新增魔方与活动，请下载新版本。", output);
                Assert.Contains("view_notice/widget_background/button_ensure_version", output);
                Assert.Contains("OpenURL: https://downloads.example/games/download/PuzzleCosmo.apk", output);
                Assert.DoesNotContain("view_login_mode_choose", output);

                // With the server stopped, a second Play under the name pad is expected to end at
                // the network dialog instead of the notice.
                game.Server.Stop();
                output = game.Play("pad", "run 8", "screen", "click button_ok", "run 1", "screen");

                Assert.Contains("label_message = 网络无法连接，请检查网络设置。", output);
                // Splitting on the marker gives one more piece than there are markers, so this
                // asserts exactly one [ui_root] dump in the second run's output.
                Assert.Equal(1, output.Split("[ui_root]").Length - 1);
            }
        }

        [Fact]
        public void TheLastLoginEntersDirectlyAndCancelForgetsIt()
        {
            using (var game = new GameSession())
            {
                // The first run registers and so leaves a last login behind for the next two runs
                // under the same name.
                game.Play("phone", Register("quick1"));
                string output = game.Play("phone", "run 6", "screen", "click button_last_login", "run 8", "screen");

                Assert.Contains("widget_last_login/button_last_login", output);
                Assert.DoesNotContain("button_qq", output);
                Assert.Contains("view_pay/label_nickname = quick1", output);

                // The third run cancels the last-login choice; the asserts check that the login
                // choice comes back without it.
                output = game.Play("phone", "run 6", "click button_cancel", "run 0.5", "screen");
                Assert.Contains("widget_mode_choose/button_own", output);
                Assert.DoesNotContain("button_last_login", output);
            }
        }

        [Fact]
        public void ThirdPartyLoginShowsOnlyWhenTheServerOpensItAndAFailedShareSdkMakesNoAccount()
        {
            using (var game = new GameSession())
            {
                lock (game.Server.Sync)
                {
                    // Set before play so the start-up sees third-party login opened and shows the
                    // QQ and WeChat buttons.
                    game.Server.State.IsOpenThridAccount = true;
                }
                string output = game.Play("phone", "run 6", "screen", "click button_qq", "run 1", "click button_wechat", "run 1", "screen");

                Assert.Contains("widget_mode_choose/button_qq/label_qq = QQ登录", output);
                Assert.Contains("widget_mode_choose/button_wechat/label_wechat = 微信登录", output);
                // One failure text per third-party button clicked: two clicks, two messages.
                Assert.Equal(2, output.Split("获取用户信息失败").Length - 1);
                // Only the last screen dump is searched, so the player must end back on the login
                // choice.
                Assert.Contains("view_login_mode_choose", output.Substring(output.LastIndexOf("[ui_root]")));
                lock (game.Server.Sync)
                {
                    // A failed third-party login must not create an account.
                    Assert.Empty(game.Server.State.Users);
                }
            }
        }

        /// <summary>
        /// Opens the reset form from the login form and submits account and mail; the trailing
        /// screen and OK dismiss the reply dialog so the form takes the next entries.
        /// </summary>
        private static IEnumerable<string> ResetSteps(string name, string email)
        {
            foreach (string step in ToLogin)
            {
                yield return step;
            }
            foreach (string step in new[]
            {
                "click button_reset_password", "input input_account " + name, "input input_email " + email, "click button_submit", "run 1",
                "screen", "click button_ok", "run 0.5"
            })
            {
                yield return step;
            }
        }

        /// <summary>The reset code as the user reads it: the server has no mail service and writes the mail it would send to its console.</summary>
        private static string Code(GameSession game, StringWriter console, string name)
        {
            string mail = null;
            // The lambda stores the matching line in mail as a side effect, and LastOrDefault
            // picks the newest such line, so after a second request the latest code is read; Until
            // keeps polling while no line matches.
            Until(game, s => (mail = console.ToString().Split('\n').LastOrDefault(l => l.Contains("mail to " + name + "@example.com for " + name + ": reset code "))) != null);
            // The code is the last space-separated word; Trim removes a trailing carriage return
            // the '\n' split may leave.
            return mail.Trim().Split(' ').Last();
        }

        private static StringWriter ServerConsole(GameSession game)
        {
            var console = new StringWriter();
            // Replacing the server's output writer captures the mails it writes from now on, so it
            // must happen before any reset is requested.
            game.Server.Out = console;
            return console;
        }

        [Fact]
        public void APasswordIsResetWithTheMailedCodeAndTheNewOneLogsIn()
        {
            using (var game = new GameSession())
            {
                game.Play("phone", Register("reset1"));
                // Binds the mail address the reset form is checked against.
                User(game, "reset1").Email = "reset1@example.com";
                StringWriter console = ServerConsole(game);

                IEnumerable<string> Steps()
                {
                    // Switches the language to English for one dump, asserted as "Log in", then
                    // back to Chinese so the Chinese messages below still match.
                    foreach (string step in ToLogin.Concat(new[] { "select view_login/popuplist_language English", "run 0.5", "screen", "select view_login/popuplist_language Chinese" }))
                    {
                        yield return step;
                    }
                    // ToLogin was already played with the language steps, so only the reset part
                    // of ResetSteps is taken.
                    foreach (string step in ResetSteps("reset1", "reset1@example.com").Skip(ToLogin.Length))
                    {
                        yield return step;
                    }
                    // Evaluated only when the player asks for this command, by which time the
                    // submit has been handed over and the server may have written the mail.
                    yield return "input input_verify " + Code(game, console, "reset1");
                    foreach (string step in new[]
                    {
                        "input input_new_password newpw99", "click button_submit", "run 1", "screen", "click button_ok",
                        "input input_user_name reset1", "input input_user_password newpw99", "click button_login", "run 8", "screen"
                    })
                    {
                        yield return step;
                    }
                }
                // After the reset the script signs in with the new password and dumps the main
                // screen showing the nickname.
                string output = game.Play("pad", Steps());

                Assert.Contains("button_login/label_login = Log in", output);
                Assert.Contains("label_message = 验证码已发送到您的邮箱中，请查看！", output);
                Assert.Contains("label_message = 密码重设成功!", output);
                Assert.Contains("view_pay/label_nickname = reset1", output);
                Assert.Equal("newpw99", User(game, "reset1").Password);
            }
        }

        [Fact]
        public void ResetRefusesABadOrUnboundMailAWrongCodeAndAnExpiredOne()
        {
            using (var game = new GameSession())
            {
                game.Play("phone", Register("reset2"));
                User(game, "reset2").Email = "reset2@example.com";
                StringWriter console = ServerConsole(game);

                IEnumerable<string> Steps()
                {
                    // The invalid address from ResetSteps has already been refused; a well-formed
                    // address not bound to reset2 is tried next on the same form.
                    yield return "input input_email other@example.com";
                    yield return "click button_submit";
                    yield return "run 1";
                    yield return "screen";
                    yield return "click button_ok";
                    // Skipping two past ToLogin drops the reset button and account input, so only
                    // the correct mail is entered and submitted on the open form.
                    foreach (string step in ResetSteps("reset2", "reset2@example.com").Skip(ToLogin.Length + 2))
                    {
                        yield return step;
                    }
                    // The real code is read now but entered only after a wrong one.
                    string code = Code(game, console, "reset2");
                    foreach (string step in new[] { "input input_verify 000000", "input input_new_password newpw99", "click button_submit", "run 1", "screen", "click button_ok" })
                    {
                        yield return step;
                    }
                    // Monitor locks are re-entrant, so User can take game.Server.Sync again on
                    // this thread; the same code is stored back with a time 31 minutes ago, which
                    // the test expects to be reported as expired.
                    lock (game.Server.Sync)
                    {
                        int id = User(game, "reset2").Id;
                        game.Server.ResetCodes[id] = new KeyValuePair<string, DateTime>(code, DateTime.Now.AddMinutes(-31));
                    }
                    foreach (string step in new[] { "input input_verify " + code, "click button_submit", "run 1", "screen" })
                    {
                        yield return step;
                    }
                }
                // The four refusals appear in this order: bad address, unbound address, wrong
                // code, expired code.
                string output = game.Play("pad", ResetSteps("reset2", "not-a-mail").Concat(Steps()));

                Assert.Contains("label_message = 邮箱地址不合法", output);
                Assert.Contains("label_message = 邮箱地址错误或未进行绑定，请联系管理员。", output);
                Assert.Contains("label_message = 校验码错误", output);
                Assert.Contains("label_message = 校验码已经过期了", output);
                // Every attempt failed, so the registration password is still in place.
                Assert.Equal("pass123", User(game, "reset2").Password);
            }
        }

        [Fact]
        public void StaminaRefillsOnTheLoopUpdateTimer()
        {
            using (var game = new GameSession())
            {
                IEnumerable<string> Steps()
                {
                    foreach (string step in Register("loop1"))
                    {
                        yield return step;
                    }
                    // Waits until the account has a session, so the stamina edit lands on a
                    // signed-in user.
                    Until(game, s => s.FindByName("loop1") != null && s.Sessions.ContainsValue(s.FindByName("loop1").Id));
                    lock (game.Server.Sync)
                    {
                        UserRecord user = game.Server.State.FindByName("loop1");
                        user.Stamina = 50;
                        // Backdates the refill clock by two refill periods plus one second; from
                        // stamina 50, two refills give the 52 asserted below.
                        user.StaminaTime = DateTime.Now.AddSeconds(-2 * ServerState.StaminaSeconds - 1);
                    }
                    // 21 seconds of game time, within which the test expects a loop update to
                    // bring the refilled value to the screen.
                    yield return "run 21";
                    yield return "screen";
                }
                string output = game.Play("phone", Steps());

                Assert.Contains("view_pay/label_stamina_value = 52", output);
            }
        }

        [Fact]
        public void ALoginElsewhereEndsTheSessionWithADialogAndReturnsToTheLoginChoice()
        {
            using (var game = new GameSession())
            {
                IEnumerable<string> Steps()
                {
                    foreach (string step in Register("twice1"))
                    {
                        yield return step;
                    }
                    // The account must be signed in before a second session is made for it.
                    Until(game, s => s.FindByName("twice1") != null && s.Sessions.ContainsValue(s.FindByName("twice1").Id));
                    lock (game.Server.Sync)
                    {
                        // the same account signs in on another phone: the server keeps only the newest session
                        game.Server.State.NewSession(game.Server.State.FindByName("twice1"));
                    }
                    // Time for the player to learn its session ended, then OK on the dialog and a
                    // dump of the screen that follows.
                    foreach (string step in new[] { "run 21", "screen", "click button_ok", "run 3", "screen" })
                    {
                        yield return step;
                    }
                }
                string output = game.Play("phone", Steps());
                // IndexOf gives -1 when the dialog text never appeared, and Substring then throws,
                // failing the test here.
                string dialog = output.Substring(output.IndexOf("label_message = 账号在其他地方登录了"));

                // The first dump after the dialog text is the one taken after OK: it must show the
                // login choice and no main view.
                Assert.Contains("view_login_mode_choose", dialog.Substring(dialog.IndexOf("[ui_root]")));
                Assert.DoesNotContain("view_main", dialog.Substring(dialog.IndexOf("[ui_root]")));
            }
        }

        [Fact]
        public void TheVisitingCardShowsTheServerStatisticsAndLogsOutToTheLoginChoice()
        {
            using (var game = new GameSession())
            {
                IEnumerable<string> Steps()
                {
                    foreach (string step in Register("card1"))
                    {
                        yield return step;
                    }
                    Until(game, s => s.FindByName("card1") != null);
                    lock (game.Server.Sync)
                    {
                        // The per-puzzle record the card reads; 4 plays with 3 wins must show as
                        // 4(75%).
                        var stat = game.Server.State.FindByName("card1").Stat("mc_triple_cube");
                        stat.DarePlayCount = 4;
                        stat.DareVictoryCount = 3;
                    }
                    foreach (string step in new[] { "click view_pay/button_head", "run 2", "screen", "click button_log_out", "run 3", "screen" })
                    {
                        yield return step;
                    }
                }
                string output = game.Play("phone", Steps());
                // The dump taken after logging out.
                string after = output.Substring(output.LastIndexOf("[ui_root]"));

                Assert.Contains("view_visiting_card/label_name = card1", output);
                Assert.Contains("button_mc_statistics_cell/sprite_present/label_challange_play_times = 4(75%)", output);
                Assert.Contains("view_login_mode_choose/widget_mode_choose/button_own", after);
                Assert.DoesNotContain("view_main", after);
                Assert.DoesNotContain("view_pay", after);
            }
        }

        [Fact]
        public void ProfileChangesReachTheServerAndShowOnTheCard()
        {
            using (var game = new GameSession())
            {
                // Edits nickname and mail, picks a nationality and a head from their lists, then
                // goes back to the card.
                string output = game.Play("phone", Register("prof1").Concat(new[]
                {
                    "click view_pay/button_head", "run 2", "click view_visiting_card/button_user_info", "run 1",
                    "input input_nickname Ann", "click button_binding_nickname", "run 1", "screen", "click button_ok",
                    "input input_email ann@example.com", "click button_binding_email", "run 1", "screen", "click button_ok",
                    "click view_user_detail_info/button_user_nationality", "run 1", "click ItemCell", "run 1",
                    "click view_user_detail_info/button_head", "run 1", "click button_head_cell", "run 1",
                    "click view_user_detail_info/button_back", "run 2", "screen"
                }));
                UserRecord user = User(game, "prof1");

                Assert.Contains("label_message = 昵称修改成功", output);
                Assert.Contains("label_message = 成功提交邮箱资料，请打开邮箱绑定。", output);
                Assert.Contains("view_visiting_card/label_name = Ann", output.Substring(output.LastIndexOf("[ui_root]")));
                Assert.Equal("Ann", user.NickName);
                Assert.Equal("ann@example.com", user.Email);
                // Enum.GetNames lists names by their underlying values; the test expects the last
                // of them to be stored.
                Assert.Equal(Enum.GetNames(typeof(Com.Dorvilio.Model.NationalityType)).Last(), user.Nationality);
                Assert.Equal("head_007", user.HeadImage);
            }
        }

        [Fact]
        public void SexAndAgeAreSubmittedAndShownAfterANewSignIn()
        {
            using (var game = new GameSession())
            {
                string[] profile = { "click view_pay/button_head", "run 2", "click view_visiting_card/button_user_info", "run 1" };
                string output = game.Play("phone", Register("prof3").Concat(profile).Concat(new[]
                {
                    "select popuplist_sex 女", "input input_age 27", "click button_submit", "run 1", "screen", "click button_ok", "run 1"
                }));
                // A second run under the name pad signs in anew and opens the detail view, showing
                // what the server kept.
                string other = game.Play("pad", GameSession.Login("prof3", profile.Concat(new[] { "screen" }).ToArray()));
                UserRecord user = User(game, "prof3");

                Assert.Contains("label_message = 资料提交成功", output);
                // The sex is picked as 女 on screen and stored as "Woman"; the age is stored as
                // text.
                Assert.Equal(new[] { "Woman", "27" }, new[] { user.Sex, user.Age });
                Assert.Contains("view_user_detail_info/popuplist_sex/label_popuplist_sex = 女", other);
                Assert.Contains("view_user_detail_info/input_age = 27", other);
            }
        }

        [Fact]
        public void ProfileRefusesATakenNicknameABadMailAndTheCurrentHead()
        {
            using (var game = new GameSession())
            {
                lock (game.Server.Sync)
                {
                    // Another account already holds the nickname Taken, so prof2's attempt to use
                    // it must be refused.
                    game.Server.State.CreateUser("other", "pass123", null).NickName = "Taken";
                }
                // Each refused submit is followed by a dump after only 0.2 s, where its float tip
                // is asserted, then 3 s before the next step.
                string output = game.Play("phone", Register("prof2").Concat(new[]
                {
                    "click view_pay/button_head", "run 2", "click view_visiting_card/button_user_info", "run 1",
                    "input input_nickname Taken", "click button_binding_nickname", "run 0.2", "screen", "run 3",
                    "input input_email ann.example.com", "click button_binding_email", "run 0.2", "screen", "run 3",
                    "click view_user_detail_info/button_head", "run 1", "click rygrid_head/button_head_cell", "run 0.2", "screen"
                }));
                UserRecord user = User(game, "prof2");

                Assert.Contains("label_float_tip = 昵称已存在", output);
                Assert.Contains("label_float_tip = 请填写正确的邮箱地址", output);
                Assert.Contains("label_float_tip = 当前头像", output);
                // The refusals left the record as registration made it.
                Assert.Equal("prof2", user.NickName);
                Assert.Equal("", user.Email);
            }
        }
    }
}
