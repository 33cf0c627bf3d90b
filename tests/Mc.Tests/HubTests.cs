extern alias server;

using System.Collections.Generic;
using System.IO;
using System.Linq;
using server::GameServer;
using Xunit;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Mc.Tests
{
    /// <summary>
    /// Main hub (J07), VR room (J08), settings (J32), guide (J33), notices (J34) and feedback (J35), played through the player.
    /// </summary>
    [Collection("Frame")]
    public class HubTests
    {
        private static readonly string[] ToLogin = { "run 6", "click button_own", "run 1", "click button_exit_guide", "run 0.5" };

        /// <summary>A new user registers and logs in; the sign-in popup and the new-player gift are closed.</summary>
        private static string[] NewUser(string name, params string[] then)
        {
            return ToLogin.Concat(new[]
            {
                "input input_user_name " + name, "input input_user_password pass123", "click button_register", "run 2",
                "click button_ok", "run 0.5", "click button_login", "run 6", "screen",
                "click button_ensure", "run 0.5", "click view_signup/button_return", "run 1"
            }).Concat(then).ToArray();
        }

        /// <summary>An account made on the server beforehand logs in (no sign-in popup handling).</summary>
        private static string[] Login(string name, params string[] then)
        {
            return GameSession.Login(name, new[] { "screen" }.Concat(then).ToArray());
        }

        /// <summary>The same phone starts again and logs in with the last account.</summary>
        private static string[] Again(params string[] then)
        {
            return new[] { "run 6", "click button_last_login", "run 6", "screen" }.Concat(then).ToArray();
        }

        /// <summary>Opens a view with a click, prints the screen and closes it again.</summary>
        private static IEnumerable<string> OpenAndClose(string button, string close)
        {
            return new[] { button.StartsWith("run") ? button : "click " + button, "run 2", "screen", "click " + close, "run 1" };
        }

        [Fact]
        public void HubButtonsAndSceneTapsOpenTheirViews()
        {
            using (var game = new GameSession())
            {
                lock (game.Server.Sync)
                {
                    game.Server.State.LoopUpdateGap = 600;
                }
                var steps = new List<string>();
                var pairs = new[]
                {
                    ("button_friend", "view_friend/button_back"), ("button_task", "view_task/button_return"),
                    ("view_main/sprite_puzzlers_sec_page_background/button_mail", "view_mail/button_back"),
                    ("button_billboard", "view_billboard/button_return"), ("button_shop", "view_shop/button_return"),
                    ("button_option", "view_option/button_close"),
                    ("button_stamina_add", "view_shop/button_return"), ("view_pay/button_mail", "view_mail/button_back"),
                    ("button_first_pay", "view_pay_activity_notice/button_ok"), ("run 1", "view_activity/button_return"), ("button_gold_add", "view_shop/button_return"),
                    ("view_pay/button_head", "view_visiting_card/button_return"),
                    ("view_main/button_head", "view_user_detail_info/button_back"), ("run 1", "view_visiting_card/button_return"),
                    ("button_much_more", "button_custom_formula_depot"), ("run 1", "view_custom_formula_depot/button_return")
                };
                foreach (var (button, close) in pairs)
                {
                    steps.AddRange(OpenAndClose(button, close));
                }
                // 放在最后：这几个视图打开后留在上面
                steps.AddRange(new[]
                {
                    "screen", "tap spring_building", "run 0.1", "screen", "run 2", "tap cube_vr_room", "run 3", "screen", "click view_vr_room/button_return", "run 3",
                    "click button_feedback", "run 1", "click button_sign_up", "run 1", "click button_backpack", "run 2", "click button_activity", "run 2", "screen"
                });
                string output = game.Play("phone", NewUser("hub1", steps.ToArray()));

                foreach (string view in new[]
                {
                    "view_signup", "view_friend", "view_task", "view_mail", "view_billboard", "view_custom_formula_depot", "view_shop",
                    "view_option", "view_feedback", "view_pay_activity_notice", "view_visiting_card", "view_user_detail_info", "view_vr_room"
                })
                {
                    Assert.Contains("view   ui_root/view_normal_root_publish/" + view + "", output.Replace("view_top_root_publish", "view_normal_root_publish"));
                }
                Assert.Contains("view_bag", output);
                Assert.Contains("view_activity", output);
                Assert.Contains("view_main/widget_much_more/button_custom_formula_depot", output);
                Assert.Contains("label_float_tip = 我想静静……", output);
                // 编辑器专用的管理按钮在手机上不显示
                Assert.DoesNotContain("widget_admin", output);
            }
        }

        [Fact]
        public void VrRoomOrbitsAndShowsTheCardOfTheTappedPuzzle()
        {
            using (var game = new GameSession())
            {
                string output = game.Play("phone", NewUser("hub2",
                    "tap cube_vr_room", "run 3", "swipe mc_triple_cube -40 0", "run 1", "tap mc_triple_cube", "run 1", "screen",
                    "click view_vr_room/widget_root", "run 1", "tap mc_double_triangle", "run 1", "screen",
                    "click view_vr_room/button_return", "run 3", "screen"));

                Assert.Contains("widget_slide/label_mc_name = 三立方", output);
                Assert.Contains("widget_slide/label_diffculty = 难度:[FFF001FF]★ ★ ★[-]", output);
                Assert.Contains("widget_slide/label_desc = 层先法：底层、中层、顶层", output);
                Assert.Contains("widget_slide/label_mc_name = 双三角", output);
                Assert.Contains("widget_slide/label_desc = 先观察每个角块的颜色", output);
                Assert.EndsWith("view_main", output.Split("[ui_root]").Last().Split('\n')[1].Trim());
            }
        }

        [Fact]
        public void OptionsChangeVolumeAndLanguageOpenUrlsAndResetTheGuide()
        {
            using (var game = new GameSession())
            {
                string output = game.Play("phone", NewUser("hub3",
                    "click button_option", "run 1", "slide uislider_music 0.3", "slide uislider_sound_effect 0.6", "select popuplist_language English", "run 1", "screen",
                    "click button_user_privacy", "click button_game_help", "click button_reset_guide", "run 3", "screen"));

                Assert.Contains("label_option_title = Settings", output);
                Assert.Contains("OpenURL: http://", output);
                Assert.Equal(2, output.Split("OpenURL: ").Length - 1);
                Assert.Contains("view_guide/widget_main_first", output);
                lock (game.Server.Sync)
                {
                    Assert.Equal("false", game.Server.State.FindByName("hub3").GuideMain);
                }
                string config = File.ReadAllText(Path.Combine(Path.GetDirectoryName(game.ResourcesPath), "phone", "U3dRuntimeConfig.txt"));
                Assert.Contains("float_MusicVolume=0.3", config);
                Assert.Contains("float_SoundEffectVolume=0.6", config);

                // 语言设置保存在手机上：再次启动后登录视图是英文
                string again = game.Play("phone", "run 6", "screen");
                Assert.Contains("label_last_login = Start", again);
            }
        }

        [Fact]
        public void GuideStepsShowInOrderAndCompletedKeysReachTheServer()
        {
            using (var game = new GameSession())
            {
                UserRecord user = game.CreateUser("hub4");
                lock (game.Server.Sync)
                {
                    user.GuideMain = user.GuideBillboard = user.GuideFriend = "false";
                }
                string output = game.Play("phone", Login("hub4",
                    "click button_next_guide", "run 0.5", "screen", "click button_main_second_guide", "run 0.5", "click button_main_third_guide", "run 0.5",
                    "click button_main_forth_guide", "run 0.5", "screen"));
                Assert.Contains("view_guide/widget_main_first", output);
                Assert.Contains("view_guide/widget_main_second", output);
                Assert.Contains("view_guide/widget_enter_dare", output);

                output = game.Play("phone", Again(
                    "click button_exit_guide", "run 0.5", "click button_billboard", "run 2", "screen",
                    "click button_billboard_first_guide", "click button_billboard_second_guide", "click button_billboard_third_guide",
                    "click button_billboard_forth_guide", "click button_billboard_fifth_guide", "run 2"));
                Assert.Contains("view_guide/widget_billboard_first", output);
                lock (game.Server.Sync)
                {
                    Assert.Equal("true", user.GuideBillboard);
                    Assert.Equal("false", user.GuideMain);
                }
            }
        }

        /// <summary>
        /// The main guide's own play: its first level of the double triangle is entered, the corner it points at is turned with a swipe,
        /// the puzzle is turned round by a swipe beside it, help solves it, restart scrambles it, and and leaving it for the main screen tells the server the guide is done.
        /// </summary>
        [Fact]
        public void MainGuidePlaysTheDoubleTriangleThroughTurnHelpAndRestart()
        {
            using (var game = new GameSession())
            {
                UserRecord user = game.CreateUser("hub6");
                lock (game.Server.Sync)
                {
                    user.GuideMain = "false";
                    user.IsGetGuideAward = false;
                }
                string output = game.Play("phone", Login("hub6",
                    "click button_next_guide", "run 0.5", "click button_main_second_guide", "run 0.5", "click button_main_third_guide", "run 0.5",
                    "click button_main_forth_guide", "run 0.5", "click button_click_enter_dare_guide", "run 3", "click button_click_select_mc_guide", "run 3",
                    "click button_click_select_level_guide", "run 8", "click button_click_start_play_guide", "run 3", "swipe c_son_base 40 0", "run 3", "screen",
                    "swipe - 200 100", "run 3", "click button_click_help_guide", "run 8", "screen", "click button_click_restart_guide", "run 8", "screen",
                    "click button_backto_main_guide", "run 4"));
                Assert.Contains("view_play_classic/label_steps_num = 1", output);
                Assert.Contains("view_guide/widget_enter_blank_rotate/label_blank_rotate_tip", output);
                Assert.Contains("view_guide/widget_click_restart/button_click_restart_guide", output);
                Assert.Contains("view_guide/widget_main_over/label_over_title = 恭喜完成新手指引", output);
                lock (game.Server.Sync)
                {
                    Assert.Equal("true", user.GuideMain);
                    Assert.True(user.IsGetGuideAward);
                }
            }
        }

        [Fact]
        public void NoticesPopUpAfterLoginAndTheRuntimeNoticeScrollsOnTheBar()
        {
            using (var game = new GameSession())
            {
                game.CreateUser("hub5");
                string output = game.Play("phone", Login("hub5", "click view_notice_in_main/widget_root", "run 1", "screen"));
                Assert.Contains("view_notice_in_main/label_title = 春季活动", output);
                Assert.Contains("view_notice_in_main/label_title = 新魔方上线", output);

                lock (game.Server.Sync)
                {
                    game.Server.State.Notices.Clear();
                    game.Server.State.RuntimeNotice = new DtoRuntimeNotice
                    {
                        Title = "Chinese~{0}拼出了新图案$%hub5##English~{0} made a new pattern$%hub5",
                        Content = "Chinese~快去公式库看看{0}的作品$%hub5##English~See the work of {0} in the depot$%hub5",
                        NickName = "hub5", HeadImage = "head_000", PngHeadMd5 = "", UserId = 1
                    };
                }
                output = game.Play("pad", Login("hub5", "click sprite_loop_notice_rect", "run 1", "screen"));
                Assert.DoesNotContain("view_notice_in_main", output);
                Assert.Contains("label_notice = hub5拼出了新图案", output);
                Assert.Contains("view_loop_notice", output);
                Assert.Contains("快去公式库看看hub5的作品", output);
            }
        }

        [Fact]
        public void FeedbackReachesTheServerAndShortTextIsRefused()
        {
            using (var game = new GameSession())
            {
                string output = game.Play("phone", NewUser("hub6",
                    "click button_feedback", "run 1", "input input_feedback too short", "click button_submit", "run 1", "screen", "click button_ok", "run 0.5",
                    "input input_feedback The cube turns too slowly on my phone", "click button_submit", "run 2", "screen", "click button_ok", "run 1", "screen"));

                Assert.Contains("label_message = 您要多写点宝贵意见我们才能更好的改进啊，请您留下10个字以上的宝贵留言。", output);
                Assert.Contains("label_message = 您的宝贵意见我们已经收到，感谢您的支持！", output);
                lock (game.Server.Sync)
                {
                    Assert.Equal(new[] { "The cube turns too slowly on my phone" }, game.Server.State.FindByName("hub6").Feedbacks);
                }
                Assert.DoesNotContain("view_feedback", output.Split("[ui_root]").Last());
            }
        }
    }
}
