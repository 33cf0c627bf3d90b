/*
 * Plays hub scenarios through the player process. Each test starts its own GameSession, so the
 * same account name can appear in more than one test. It builds a command script from the login
 * prefixes below and runs it on a device folder. It then checks the printed output and the
 * server's user records, which are read while holding Server.Sync. Each "screen" command prints a
 * dump headed "[ui_root]". Splitting the output on that marker gives index 0 for text before the
 * first dump and index n for the nth dump.
 */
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
        /// <summary>
        /// The commands that reach the login screen. They match the first five commands of
        /// GameSession.Login.
        /// </summary>
        private static readonly string[] ToLogin = { "run 6", "click button_own", "run 1", "click button_exit_guide", "run 0.5" };

        /// <summary>A new user registers and logs in; the sign-in popup and the new-player gift are closed.</summary>
        private static string[] NewUser(string name, params string[] then)
        {
            // Registers, confirms, and logs in, then prints the screen. It then closes the
            // new-player gift (button_ensure) and the sign-in popup before the caller's commands
            // run.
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
            // Adds a screen dump right after login. Accounts from CreateUser have checked in today
            // and finished the guides, so no popups need closing.
            return GameSession.Login(name, new[] { "screen" }.Concat(then).ToArray());
        }

        /// <summary>Opens a view with a click, prints the screen and closes it again.</summary>
        private static IEnumerable<string> OpenAndClose(string button, string close)
        {
            // A "run" entry is passed through unchanged instead of being clicked. This suits a
            // view that the previous pair's close left open: the pair only waits and then closes
            // it.
            return new[] { button.StartsWith("run") ? button : "click " + button, "run 2", "screen", "click " + close, "run 1" };
        }

        [Fact]
        public void HubButtonsAndSceneTapsOpenTheirViews()
        {
            using (var game = new GameSession())
            {
                lock (game.Server.Sync)
                {
                    // Server state is shared with the server's threads, so it is changed under
                    // Sync before the player starts.
                    game.Server.State.LoopUpdateGap = 600;
                }
                // 登录后的公告依次点过，之后打开的活动视图关闭
                var steps = new List<string>
                {
                    "click view_notice_in_main/widget_root", "run 1", "click view_notice_in_main/widget_root", "run 3", "click view_activity/button_return", "run 2"
                };
                // The order matters. Some entries click buttons inside views that the previous
                // step opened, such as view_pay/button_mail. Others start with "run" to close a
                // view that the previous close revealed: the activity view after the first-pay
                // notice, the visiting card after the user detail, and the formula depot opened by
                // its "close" button.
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
                    // Each pair becomes five commands: open, wait, dump, close, wait.
                    steps.AddRange(OpenAndClose(button, close));
                }
                // 放在最后：这几个视图打开后留在上面
                steps.AddRange(new[]
                {
                    "screen", "tap spring_building", "run 0.1", "screen", "run 2", "tap cube_vr_room", "run 3", "screen", "click view_vr_room/button_return", "run 3",
                    "click button_feedback", "run 1", "click button_sign_up", "run 1", "click button_backpack", "run 2", "click button_activity", "run 2", "screen"
                });
                // The account must exist on the server before Play, because the script only logs
                // in.
                game.CreateUser("hub1");
                string output = game.Play("phone", Login("hub1", steps.ToArray()));

                foreach (string view in new[]
                {
                    "view_signup", "view_friend", "view_task", "view_mail", "view_billboard", "view_custom_formula_depot", "view_shop",
                    "view_option", "view_feedback", "view_pay_activity_notice", "view_visiting_card", "view_user_detail_info", "view_vr_room"
                })
                {
                    // Views may sit under the top root or the normal root. Rewriting one root to
                    // the other lets one expected path match either.
                    Assert.Contains("view   ui_root/view_normal_root_publish/" + view + "", output.Replace("view_top_root_publish", "view_normal_root_publish"));
                }
                Assert.Contains("view_bag", output);
                Assert.Contains("view_activity", output);
                // This line confirms that the depot button is printed inside the much-more widget
                // after button_much_more was clicked.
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
                // Swiping orbits the room before the tap. Clicking the card's widget_root closes
                // the first card, so the second tap shows a new one.
                string output = game.Play("phone", NewUser("hub2",
                    "tap cube_vr_room", "run 3", "swipe mc_triple_cube -40 0", "run 1", "tap mc_triple_cube", "run 1", "screen",
                    "click view_vr_room/widget_root", "run 1", "tap mc_double_triangle", "run 1", "screen",
                    "click view_vr_room/button_return", "run 3", "screen"));

                Assert.Contains("widget_slide/label_mc_name = 三立方", output);
                Assert.Contains("widget_slide/label_diffculty = 难度:[FFF001FF]★ ★ ★[-]", output);
                Assert.Contains("widget_slide/label_desc = 层先法：底层、中层、顶层", output);
                Assert.Contains("widget_slide/label_mc_name = 双三角", output);
                Assert.Contains("widget_slide/label_desc = 先观察每个角块的颜色", output);
                // The last chunk after "[ui_root]" starts with the rest of the marker's line.
                // Element 1 is therefore the first view line of the final dump, which must be the
                // main view once the room is left.
                Assert.EndsWith("view_main", output.Split("[ui_root]").Last().Split('\n')[1].Trim());
            }
        }

        [Fact]
        public void OptionsChangeVolumeAndLanguageOpenUrlsAndResetTheGuide()
        {
            using (var game = new GameSession())
            {
                // The sliders and the language are set before the dump. The two link buttons are
                // clicked without waits, and the guide reset comes last.
                string output = game.Play("phone", NewUser("hub3",
                    "click button_option", "run 1", "slide uislider_music 0.3", "slide uislider_sound_effect 0.6", "select popuplist_language English", "run 1", "screen",
                    "click button_user_privacy", "click button_game_help", "click button_reset_guide", "run 3", "screen"));

                Assert.Contains("label_option_title = Settings", output);
                Assert.Contains("OpenURL: http://", output);
                // Splitting on the marker yields one more piece than it has occurrences. Two
                // OpenURL lines give three pieces, so the privacy and help clicks must each open
                // exactly one URL.
                Assert.Equal(2, output.Split("OpenURL: ").Length - 1);
                Assert.Contains("view_guide/widget_main_first", output);
                lock (game.Server.Sync)
                {
                    // Resetting the guide writes "false" back to the account on the server.
                    Assert.Equal("false", game.Server.State.FindByName("hub3").GuideMain);
                }
                // The parent of ResourcesPath is the session root, and "phone" is the --data
                // folder for that device. The player saves its own copy of the runtime config
                // there.
                string config = File.ReadAllText(Path.Combine(Path.GetDirectoryName(game.ResourcesPath), "phone", "U3dRuntimeConfig.txt"));
                Assert.Contains("float_MusicVolume=0.3", config);
                Assert.Contains("float_SoundEffectVolume=0.6", config);

                Assert.Contains("label_tab_about = About", output);
                Assert.Contains("label_reset_guide = Guide", output);

                // 语言设置保存在手机上：再次启动后登录视图是英文，英文用户登录后商城、背包、任务都是英文
                string again = game.Play("phone", "run 6", "screen", "click button_last_login", "run 8", "click view_signup/button_return", "run 1", "screen",
                    "click button_shop", "run 2", "screen", "click view_shop/button_return", "run 1", "click button_backpack", "run 2", "screen",
                    "click view_bag/button_return", "run 1", "click button_task", "run 2", "screen");
                Assert.Contains("label_last_login = Start", again);
                // Standard error is part of Play's result, so a missing translation key would show
                // up here.
                Assert.DoesNotContain("KeyNotFoundException", again);
                Assert.Contains("view_shop/label_buy_gold = Buy gold", again);
                Assert.Contains("view_bag/rygrid_mc/button_mc_cell/label_bot = Double Triangle", again);
                Assert.Contains("button_daily_quest_cell/label_quest_desc = Share the game 1 time(s)", again);
                // No printed label value may contain a CJK ideograph, so every label in the second
                // run has to be translated.
                Assert.DoesNotMatch(@"label .* = .*\p{IsCJKUnifiedIdeographs}", again);
            }
        }

        /// <summary>
        /// A new user registers as README's example does (the login guide left open): after the new-player gift and the check-in popup
        /// (closed by a tap beside it) the main guide starts and leads into the double triangle's first level: the corner it points at is
        /// turned with a swipe, the puzzle is turned round by a swipe beside it, help solves it, restart scrambles it, and leaving it for
        /// the main screen tells the server the guide is done; 设置 → 指引 plays it again.
        /// </summary>
        [Fact]
        public void ANewUserGetsTheMainGuideAfterCheckInPlaysItThroughTheFirstLevelAndReplaysIt()
        {
            using (var game = new GameSession())
            {
                // The user registers with a different password from the other tests and closes the
                // check-in popup with a tap on its widget_root. The "swipe -" step swipes beside
                // the puzzle rather than on a named object.
                string output = game.Play("phone", "run 5", "click button_own", "run 1", "input input_user_name hub6", "input input_user_password secret1",
                    "click button_register", "run 3", "click button_ok", "run 5", "click button_ensure", "run 0.5", "click view_signup/widget_root", "run 1", "screen",
                    "click button_next_guide", "run 0.5", "click button_main_second_guide", "run 0.5", "click button_main_third_guide", "run 0.5",
                    "click button_main_forth_guide", "run 0.5", "screen", "click button_click_enter_dare_guide", "run 3", "click button_click_select_mc_guide", "run 3",
                    "click button_click_select_level_guide", "run 8", "click button_click_start_play_guide", "run 3", "swipe c_son_base 40 0", "run 3", "screen",
                    "swipe - 200 100", "run 3", "click button_click_help_guide", "run 8", "screen", "click button_click_restart_guide", "run 8", "screen",
                    "click button_backto_main_guide", "run 4", "click view_notice_in_main/widget_root", "run 1", "click view_notice_in_main/widget_root", "run 2",
                    "screen", "click button_system", "run 0.5", "click button_option", "run 1", "click button_reset_guide", "run 3", "screen");
                string[] screens = output.Split("[ui_root]");
                // The screens are numbered from 1 in the order of the script's seven "screen"
                // commands.
                Assert.Contains("view_guide/widget_main_first", screens[1]);
                Assert.Contains("view_guide/widget_enter_dare", screens[2]);
                // The single swipe on the pointed-at corner must count as exactly one step.
                Assert.Contains("view_play_classic/label_steps_num = 1", screens[3]);
                Assert.Contains("view_guide/widget_enter_blank_rotate/label_blank_rotate_tip", screens[3]);
                Assert.Contains("view_guide/widget_click_restart/button_click_restart_guide", screens[4]);
                Assert.Contains("view_guide/widget_main_over/label_over_title = 恭喜完成新手指引", screens[5]);
                Assert.Contains("view_normal_root_publish/view_main", screens[6]);
                // Back on the main screen, neither the guide nor the puzzle selection may be left
                // open.
                Assert.DoesNotContain("view_guide", screens[6]);
                Assert.DoesNotContain("view_mc_select", screens[6]);
                // The seventh dump comes after settings → reset guide, so the main guide starts
                // again.
                Assert.Contains("view_guide/widget_main_first", screens[7]);
                lock (game.Server.Sync)
                {
                    UserRecord user = game.Server.State.FindByName("hub6");
                    Assert.True(user.IsGetGuideAward);
                    // The award stays taken after the replay, while GuideMain is reset to "false".
                    Assert.Equal("false", user.GuideMain);
                }
            }
        }

        /// <summary>A new user who leaves the main guide gets the billboard's own guide on opening the billboard, and its end reaches the server.</summary>
        [Fact]
        public void BillboardGuideStepsShowInOrderAndItsKeyReachesTheServer()
        {
            using (var game = new GameSession())
            {
                // This uses ToLogin directly, because after the sign-in popup the main guide is
                // left with button_exit_guide instead of being played.
                string output = game.Play("phone", ToLogin.Concat(new[]
                {
                    "input input_user_name hub4", "input input_user_password pass123", "click button_register", "run 2", "click button_ok", "run 6",
                    "click button_ensure", "run 0.5", "click view_signup/widget_root", "run 1", "click button_exit_guide", "run 0.5",
                    "click button_billboard", "run 2", "screen", "click button_billboard_first_guide", "click button_billboard_second_guide",
                    "click button_billboard_third_guide", "click button_billboard_forth_guide", "click button_billboard_fifth_guide", "run 2"
                }));
                Assert.Contains("view_guide/widget_billboard_first", output);
                lock (game.Server.Sync)
                {
                    UserRecord user = game.Server.State.FindByName("hub4");
                    Assert.Equal("true", user.GuideBillboard);
                    // Only the billboard flag turns "true"; the exited main guide stays "false".
                    Assert.Equal("false", user.GuideMain);
                }
            }
        }

        [Fact]
        public void NoticesPopUpAfterLoginAndTheBarStaysHiddenWithoutAPlayersNotice()
        {
            using (var game = new GameSession())
            {
                game.CreateUser("hub5");
                // The two clicks step through the login notices. The extra 21-second wait before
                // the last dump gives the notice bar time to appear if it would.
                string output = game.Play("phone", Login("hub5", "click view_notice_in_main/widget_root", "run 1", "screen",
                    "click view_notice_in_main/widget_root", "run 2", "run 21", "screen"));
                Assert.Contains("view_notice_in_main/label_title = 春季活动", output);
                Assert.Contains("view_notice_in_main/label_title = 新魔方上线", output);
                Assert.Contains("view_fixed_root_publish/view_pay", output);
                // With no player's notice, the loop bar must be absent from every dump.
                Assert.DoesNotContain("sprite_loop_notice_rect", output);
            }
        }

        [Fact]
        public void FeedbackReachesTheServerAndShortTextIsRefused()
        {
            using (var game = new GameSession())
            {
                // The first submission is too short and must be refused. Its OK closes the message
                // before the longer text is entered.
                string output = game.Play("phone", NewUser("hub6",
                    "click button_feedback", "run 1", "input input_feedback too short", "click button_submit", "run 1", "screen", "click button_ok", "run 0.5",
                    "input input_feedback The cube turns too slowly on my phone", "click button_submit", "run 2", "screen", "click button_ok", "run 1", "screen"));

                Assert.Contains("label_message = 您要多写点宝贵意见我们才能更好的改进啊，请您留下10个字以上的宝贵留言。", output);
                Assert.Contains("label_message = 您的宝贵意见我们已经收到，感谢您的支持！", output);
                lock (game.Server.Sync)
                {
                    // Only the accepted text is stored; the refused short text never reaches the
                    // account.
                    Assert.Equal(new[] { "The cube turns too slowly on my phone" }, game.Server.State.FindByName("hub6").Feedbacks);
                }
                // After the final OK, the last dump must no longer contain the feedback view.
                Assert.DoesNotContain("view_feedback", output.Split("[ui_root]").Last());
            }
        }
    }
}
