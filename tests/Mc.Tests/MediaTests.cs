/*
 * Each test starts its own GameSession, plays a scripted command list on a "phone" client and
 * asserts on the text log that Play returns. NewUser puts the registration and popup-closing steps
 * in front of each test's own commands, so those commands run from the main screen of a newly
 * logged-in user. Regex match counts check how often a message was logged, which ties each message
 * to a particular click. Server-side user state is read only inside the Server.Sync lock.
 */
using System.Linq;
using System.Text.RegularExpressions;
using Xunit;

namespace Mc.Tests
{
    /// <summary>
    /// Share (J36), screen recording (J37) and text-to-speech narration (J38), played through the player.
    /// </summary>
    [Collection("Frame")]
    public class MediaTests
    {
        /// <summary>A new user registers (the dialog's confirm logs in) and closes the new-player gift and the sign-in popup.</summary>
        private static string[] NewUser(string name, params string[] then)
        {
            // The caller's commands are appended after the sign-in popup's return click, so they
            // never run while a registration dialog is still open.
            return new[]
            {
                "run 6", "click button_own", "run 1", "click button_exit_guide", "run 0.5",
                "input input_user_name " + name, "input input_user_password pass123", "click button_register", "run 2",
                "click button_ok", "run 6", "click button_ensure", "run 0.5", "click view_signup/button_return", "run 1"
            }.Concat(then).ToArray();
        }

        [Fact]
        public void OptionShareHandsTheBuiltContentToShareSdkAndUnlocksNothingOnFailure()
        {
            // A fresh session per test means the user name registered here is not already taken on
            // the server.
            using (var game = new GameSession())
            {
                string output = game.Play("phone", NewUser("sharer",
                    "click button_option", "run 1", "click button_share", "run 1", "click button_share", "run 1"));

                // Two matches because the script clicks button_share twice; each click hands over
                // the same image, text and link.
                Assert.Equal(2, Regex.Matches(output, "ShareSDK: share image=.*/ThirdShare/Img/1_Chinese.jpg; SinaWeibo " +
                    "text=Puzzle Cosmo：我的魔方时空！ url=http://www.puzzlestudio.example/games/PuzzleCosmo.html").Count);
                // 每次分享只进一次结果回调，失败不发 Pass_GetFreeMc
                Assert.Equal(2, Regex.Matches(output, "进入分享完成handler").Count);
                // The failure reaches the result callback as this exception text, which is what
                // keeps the reward from being sent.
                Assert.Contains("error msg = cn.sharesdk.framework.ClientNotExistException", output);
                lock (game.Server.Sync)
                {
                    Assert.DoesNotContain("mc_skewb_cube", game.Server.State.FindByName("sharer").OwnedMc);
                }
            }
        }

        [Fact]
        public void RecordButtonTellsTheDeviceCannotRecordAndStaysReadyToStart()
        {
            using (var game = new GameSession())
            {
                string output = game.Play("phone", NewUser("recorder",
                    "click button_rec", "run 0.1", "screen", "run 3", "click button_rec", "run 0.1", "screen"));

                // One tip per button_rec click, each read from the screen dump taken right after
                // that click.
                Assert.Equal(2, Regex.Matches(output, "label_float_tip = 设备不支持视频录制").Count);
                Assert.Equal(2, Regex.Matches(output, "开始录像").Count);
                // With no stop message and the button label back at its start text, the button is
                // still ready to start recording.
                Assert.DoesNotContain("结束录像", output);
                Assert.Contains("button_rec/label_rec = 录像", output);
            }
        }

        [Fact]
        public void LoginGreetingIsSpokenAndTheOptionLanguagePicksTheVoiceUntilAVoiceIsChosen()
        {
            using (var game = new GameSession())
            {
                string output = game.Play("phone", NewUser("listener",
                    "click button_option", "run 1", "click button_voice_test", "run 0.5",
                    "select popuplist_language English", "run 1", "click button_voice_test", "run 0.5",
                    "select popuplist_voice_option Hazel_963_16000", "run 0.5", "click button_voice_test", "run 0.5"));

                // The greeting is spoken at login, before the option view is opened, with the
                // default voice.
                Assert.Contains("RTVoice: speak \"欢迎来到魔方时空\" voice=Microsoft Huihui Desktop", output);
                // The three voice tests give three voices: the default one, then the one for the
                // English language choice, then the voice picked from the voice list.
                Assert.Contains("RTVoice: speak \"hello world 123 \" voice=Microsoft Huihui Desktop", output);
                Assert.Contains("RTVoice: speak \"hello world 123 \" voice=Microsoft Zira Desktop", output);
                Assert.Contains("RTVoice: speak \"hello world 123 \" voice=Microsoft Hazel Desktop", output);
            }
        }
    }
}
