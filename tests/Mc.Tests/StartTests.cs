/*
 * Plays the sign-up and sign-in screens on a device named "phone" and checks the screen text
 * against the server's stored account. ToLogin is the shared prefix leading to the login form.
 */
using System.Linq;
using Xunit;

namespace Mc.Tests
{
    public class StartTests
    {
        private static readonly string[] ToLogin = { "run 6", "screen", "click button_own", "run 1", "click button_exit_guide", "run 0.5" };

        [Fact]
        public void NewUserRegistersLogsInAndReachesTheMainScreen()
        {
            using (var game = new GameSession())
            {
                string output = game.Play("phone", ToLogin.Concat(new[]
                {
                    "input input_user_name tester1", "input input_user_password pass123", "click button_register", "run 2",
                    "click button_ok", "run 0.5", "click button_login", "run 6", "screen"
                }).ToArray());

                // The gold, intellect and stamina labels are compared with the values the server
                // stored for the new account, not with fixed numbers.
                var user = game.Server.State.FindByName("tester1");
                Assert.Contains("view_login_mode_choose", output);
                Assert.Contains("label_nickname = tester1", output);
                Assert.Contains("label_gold_value = " + user.Gold, output);
                Assert.Contains("label_intellect_value = " + user.Intellect, output);
                Assert.Contains("label_stamina_value = " + user.Stamina, output);
            }
        }

        [Fact]
        public void WrongPasswordAndEmptyNameAreRefused()
        {
            using (var game = new GameSession())
            {
                // A first session registers tester2, so the second session on the same device can
                // try a wrong password for an existing account.
                game.Play("phone", ToLogin.Concat(new[]
                {
                    "input input_user_name tester2", "input input_user_password pass123", "click button_register", "run 2"
                }).ToArray());
                // After the wrong password, an input step with nothing after the field name leaves
                // the name blank. view_main must never appear.
                string output = game.Play("phone", ToLogin.Concat(new[]
                {
                    "input input_user_name tester2", "input input_user_password wrong12", "click button_login", "run 2", "screen",
                    "click button_ok", "run 0.5", "input input_user_name  ", "click button_login", "run 1", "screen"
                }).ToArray());

                Assert.Contains("label_message = 密码错误，请重新输入!", output);
                Assert.Contains("label_message = 您输入的账号为空，请重新输入。", output);
                Assert.DoesNotContain("view_main", output);
            }
        }
    }
}
