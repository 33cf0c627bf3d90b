/*
 * Custom formula tests drive the player with scripted command lists and read its screen dump from
 * the output, and they also send requests straight to the server through Send. ToDepot and
 * ToDepotAs patch the copied puzzle table, log in and open the formula depot on the 2x2 cube.
 * MakeUser creates an account with a chosen free recording count. Formula submits a ready-made
 * two-turn formula through Send, so a test can set up other players' formulas without recording
 * them. Send opens a fresh session for each request, wraps the body and key/value pairs the way
 * the client does, and returns the decoded answer for Body or an error-code check. Tests read and
 * change server state while holding game.Server.Sync.
 */
extern alias server;

using System;
using System.IO;
using System.Linq;
using Com.Dorvilio.Model;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Net;
using Share_mc;
using server::GameServer;
using Share_mc.Protocol;
using Xunit;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Mc.Tests
{
    /// <summary>
    /// Custom formulas: record (J16), the depot with replay, likes and delete (J17), the admin gate (J18), played through the player
    /// on the 2x2 cube; and the server's formula rules.
    /// </summary>
    [Collection("Frame")]
    public class FormulaTests
    {
        /// <summary>
        /// Path of the cell in the "my formula" list; tests add "/label_…" for a field of the first
        /// cell, or "#1/…" to address a cell by its index.
        /// </summary>
        private const string Cell = "rygrid_my_formula/button_my_formula_cell";

        /// <summary>
        /// Logs in, opens the depot from the main screen and switches it to the 2x2 cube (the test's copy of the data lists it
        /// first in the puzzle list, so the list's first cell is it).
        /// </summary>
        private static string[] ToDepot(GameSession game, params string[] then)
        {
            // Every depot visit that does not name a user plays as "ann", so a test must have
            // created "ann" with MakeUser first.
            return ToDepotAs(game, "ann", then);
        }

        private static string[] ToDepotAs(GameSession game, string user, params string[] then)
        {
            // The table lives in this session's resources copy, so the rewrite affects only this
            // game session's player.
            string table = Path.Combine(game.ResourcesPath, "localdataList", "LD_McDetailTable.txt");
            // The line of mc_double_cube keeps everything up to its last '=' and gets "0" as its
            // last field; a line already ending in "=0" comes out unchanged, so repeated calls in
            // one test are harmless.
            File.WriteAllLines(table, File.ReadAllLines(table).Select(l => l.StartsWith("4=mc_double_cube=") ? l.Substring(0, l.LastIndexOf('=')) + "=0" : l));
            // After login the script opens the "much more" menu, then the depot, then the puzzle
            // chooser, and taps its first cell; this works only because the rewrite above puts the
            // 2x2 cube there. The test's own commands run afterwards.
            return GameSession.Login(user, new[]
            {
                "click button_much_more", "run 0.5", "click button_custom_formula_depot", "run 3", "click button_change_mc", "run 1",
                "click rygrid_mc_list/button_mc_cell", "run 3"
            }.Concat(then).ToArray());
        }

        /// <summary>
        /// Three free recordings by default; tests pass 0 to force the paid path.
        /// </summary>
        private static UserRecord MakeUser(GameSession game, string name, int freeCount = 3)
        {
            UserRecord user = game.CreateUser(name);
            lock (game.Server.Sync)
            {
                // LoopUpdateGap is a setting of the whole server state, so it is set again on
                // every call with the same value.
                game.Server.State.LoopUpdateGap = 600;
                user.FreeTranscribeCount = freeCount;
                return user;
            }
        }

        /// <summary>A formula of two turns (top layer, then bottom layer) on the 2x2 cube with one step text, submitted by its owner
        /// as the recorder submits it (CustomFormula_Submit); returns it as the server keeps it.</summary>
        private static DtoCustomFormula Formula(GameSession game, UserRecord owner, string name, bool isOpen)
        {
            // The JSON strings follow the recorder's layout: FormulaPlan lists one visual entry
            // and then path entries 0 and 1, matching the two FormulaPath turns added below, and
            // StepDesc puts one text over turns 0 to 2.
            var record = new DtoCustomFormulaSubmit
            {
                McName = "mc_double_cube", FormulaName = name, FormulaDesc = "两层", isOpen = isOpen,
                FormulaVisual = "{\"backUpList\":[{\"X\":0.0,\"Y\":0.0,\"Z\":0.0}]}",
                FormulaPlan = "{\"visualOrDtoPathofMcList\":[{\"isVisual\":true,\"Index\":0},{\"isVisual\":false,\"Index\":0},{\"isVisual\":false,\"Index\":1}]}",
                FormulaMaterials = "{\"formaMaterialList\":[]}",
                StepDesc = "{\"descDetailList\":[{\"FromIndex\":0,\"EndIndex\":2,\"Desc\":\"先转顶层\"}]}"
            };
            // Each turn names a corner and a rotation in degrees; both turns here are -90.
            record.FormulaPath.Add(new DtoPathOfMc { CornerName = "top33~(0.0, 43.6, 0.0)", Rotation = -90 });
            record.FormulaPath.Add(new DtoPathOfMc { CornerName = "bot33~(0.0, 43.6, 0.0)", Rotation = -90 });
            // The submit must succeed, or the test fails here before any stored formula is read.
            Assert.Equal(RyErrorCode.Common_Success.Value, Send(game, owner, McLogicCode.CustomFormula_Submit, record).ErrorCode);
            lock (game.Server.Sync)
            {
                // The submitted formula is taken as the last entry of Formulas, which holds only
                // while submits are not interleaved.
                return game.Server.State.Formulas.Last();
            }
        }

        /// <summary>A request as the client sends it, straight to the server stand-in; returns the answer.</summary>
        private static IHttpResp Send(GameSession game, UserRecord user, McLogicCode code, object body = null, params string[] pairs)
        {
            // A new session token for each request means a test can act as any user without
            // logging in through the player.
            string token;
            lock (game.Server.Sync)
            {
                token = game.Server.State.NewSession(user);
            }
            // A null body leaves bodyMessage empty, as for requests that carry only key/value
            // pairs.
            var complex = new Dto_Complex { bodyMessage = body == null ? null : McProtobufSerializer.Serialize(body) };
            // pairs alternate key and value: ("ID", id, "Status", "-1") appends ID=id and then
            // Status=-1.
            for (int i = 0; i < pairs.Length; i += 2)
            {
                complex.AppendData(pairs[i], pairs[i + 1]);
            }
            // The Dto_Complex is serialized and wrapped in an HttpReq under the logic code, then
            // encoded as the client encodes it.
            byte[] req = RyNetModelEncoder.Instance.Encode(new HttpReq(0, code.Value, McProtobufSerializer.Serialize(complex)));
            // Handle also hands back a token through its out parameter; it is stored in the local
            // and not used again.
            return RyNetModelEncoder.Instance.GetResp(game.Server.Handle(req, token, out token));
        }

        private static T Body<T>(IHttpResp resp) where T : class, new()
        {
            // Answers carry a Dto_Complex whose message is unpacked as T, e.g. DtoEnterGame or
            // DtoCustomFormulaQuery.
            return McProtobufSerializer.DeSerialize<Dto_Complex>(resp.MessageBytes).GetMessage<T>();
        }

        [Fact]
        public void RecordingTwoTurnsWithAStepTextIsSubmittedStoredAndListedAsMine()
        {
            using (var game = new GameSession())
            {
                // ann starts with three free recordings, which the last assertion checks drop to
                // two.
                UserRecord ann = MakeUser(game, "ann");
                // The script picks a color and paints face5 of top31, starts recording, opens a
                // step text, turns the top then the bottom layer, closes the text, stops, and
                // names and submits the formula.
                string output = game.Play("phone", ToDepot(game,
                    "click button_formula_transcribe", "run 6", "screen",
                    "click button_choose_color", "run 0.5", "click rygrid_change_color/button_color_cell", "tap mc_double_cube/top31/face5",
                    "click button_close_color_choose", "click button_start", "run 0.5",
                    "click button_insert_desc", "input input_desc 先转顶层",
                    "swipe top31/face5 115 0", "run 2", "swipe bot31/face5 115 0", "run 2", "click button_end_desc", "click button_stop", "run 1",
                    "input input_formula_title_name 两步公式", "input input_formula_desc 顶层再底层", "click button_ensure_input_formula_desc", "run 3", "screen"));

                Assert.Contains("view_formula_transcribe/label_status = 准备中", output);
                Assert.Contains(Cell + "/label_formula_name = 两步公式", output);
                Assert.Contains("button_my_formula = on", output);
                lock (game.Server.Sync)
                {
                    // The stored entry wraps the submitted record, hence the doubled
                    // FormulaRecord.
                    var record = game.Server.State.Formulas.Single().FormulaRecord.FormulaRecord;
                    Assert.Equal(new[] { "mc_double_cube", "两步公式", "顶层再底层" }, new[] { record.McName, record.FormulaName, record.FormulaDesc });
                    Assert.Equal(2, record.FormulaPath.Count);
                    Assert.Contains("\"Desc\":\"先转顶层\"", record.StepDesc);
                    // The painted face is stored in FormulaMaterials by its object path with the
                    // material name the player reports.
                    Assert.Contains("{\"GameObjectPath\":\"top31/face5\",\"MaterialNameList\":[\"default_CM\"]}", record.FormulaMaterials);
                    Assert.Equal(2, ann.FreeTranscribeCount);
                }
            }
        }

        [Fact]
        public void WithoutAFreeCountThePriceListSellsRecordingsForIntellectAndRecordingOpens()
        {
            using (var game = new GameSession())
            {
                // With no free recordings, opening the recorder shows the price list instead.
                UserRecord ann = MakeUser(game, "ann", 0);
                int intellect = ann.Intellect;
                string output = game.Play("phone", ToDepot(game,
                    "click button_formula_transcribe", "run 2", "screen", "click button_price_cell", "run 1", "screen",
                    "click view_dialog/button_ok", "run 6", "screen"));

                Assert.Contains("view_custom_formula_trianscribe_price_list/label_title = 公式录制次数购买", output);
                Assert.Contains("label_message = 是否花费20智力购买10次", output);
                Assert.Contains("view_formula_transcribe/label_status = 准备中", output);
                Assert.DoesNotContain("button_submit_by_admin", output);
                lock (game.Server.Sync)
                {
                    // The purchase costs 20 intellect and adds 10 bought recordings, as the dialog
                    // text asked.
                    Assert.Equal(intellect - 20, ann.Intellect);
                    Assert.Equal(10, ann.ChargeTranscribeCount);
                }
            }
        }

        [Fact]
        public void AnotherPlayersPublicFormulaIsListedWhilePendingWatchedStepByStepAndLikedUntilItsOwnerMakesItPrivate()
        {
            using (var game = new GameSession())
            {
                UserRecord ann = MakeUser(game, "ann");
                UserRecord bob = MakeUser(game, "bob");
                // bob owns one public and one private formula and ann one private one; only bob's
                // public formula may show in ann's list of others.
                DtoCustomFormula bobs = Formula(game, bob, "鲍勃的公式", true);
                Formula(game, bob, "鲍勃的私藏公式", false);
                DtoCustomFormula mine = Formula(game, ann, "我的公式一", false);
                const string other = "rygrid_other_formula/button_other_formula_cell";
                const string play = "click view_custom_formula/button_go_";
                // The script opens bob's formula, steps back from the start (the float tip says
                // there is no earlier step), steps forward three times to the end, returns, likes
                // it, then deletes ann's own formula from her list.
                string output = game.Play("phone", ToDepot(game,
                    "click button_other_formula", "run 1", "screen", "click " + other, "run 6",
                    play + "back", "run 0.2", "screen", "run 2", play + "front", "run 3", "screen", play + "front", "run 3", play + "front", "run 0.2", "screen", "run 3",
                    "click view_custom_formula/button_return", "run 4", "click " + other + "/toggle_good_mark", "run 1",
                    "click button_my_formula", "run 1", "click " + Cell + "/button_delete", "run 1", "screen"));

                Assert.Contains(other + "/label_player_name = bob", output);
                Assert.Contains(other + "/label_formula_name = 鲍勃的公式", output);
                Assert.DoesNotContain("鲍勃的私藏公式", output);
                Assert.Contains("view_custom_formula/label_formula_title = 鲍勃的公式", output);
                Assert.Contains("label_float_tip = 没有上一步了", output);
                Assert.Contains("label_formula_step_desc = 先转顶层", output);
                Assert.Contains("RTVoice: speak \"先转顶层\"", output);
                Assert.Contains("当前：2", output);
                Assert.Contains("label_float_tip = 没有下一步了", output);
                Assert.Contains(other + "/toggle_good_mark/label_good_mark = 1", output);
                Assert.Contains("label_no_my_formula = 没有数据", output);
                lock (game.Server.Sync)
                {
                    // Opening the formula counts one view, the like counts once and remembers ann,
                    // and the deletion sets her formula's Status to -1.
                    Assert.Equal(1, bobs.ViewTimes);
                    Assert.Equal(1, bobs.GoodMarkTimes);
                    Assert.Contains(ann.Id, game.Server.State.FormulaGoodMarks[bobs.FormulaRecord.Id]);
                    Assert.Equal(-1, mine.FormulaRecord.Status);
                }

                // bob sees the like and the view on his list, and his formula still shows the
                // pending status; toggling is-open on cell #1 then takes the formula out of ann's
                // view, as the next visit checks.
                output = game.Play("bob", ToDepotAs(game, "bob", "click button_my_formula", "run 1", "screen", "click " + Cell + "#1/toggle_is_open", "run 1"));
                Assert.Contains(Cell + "/toggle_good_mark/label_good_mark = 1", output);
                Assert.Contains(Cell + "/sprite_view_times/label_view_times = 1", output);
                Assert.Contains(Cell + "/label_status = 等待审核", output);

                output = game.Play("tablet", ToDepot(game, "click button_other_formula", "run 1", "screen"));
                Assert.Contains("label_no_other_formula = 没有数据", output);
                Assert.DoesNotContain("鲍勃的公式", output);
            }
        }

        [Fact]
        public void TheOperatorsSystemFormulaIsWatchedStepByStep()
        {
            using (var game = new GameSession())
            {
                MakeUser(game, "ann");
                string output = game.Play("phone", ToDepot(game,
                    "screen", "click rygrid_system_formula/button_system_formula_cell", "run 6", "screen", "click view_custom_formula/button_start", "run 1", "screen", "run 6"));

                Assert.Contains("rygrid_system_formula/button_system_formula_cell/label_formula_name = 顶底双层", output);
                Assert.Contains("view_custom_formula/label_formula_title = 顶底双层", output);
                Assert.Contains("label_formula_step_desc = 顶层与底层各转一次", output);
                lock (game.Server.Sync)
                {
                    // Watching a system formula counts a view on the server's copy for
                    // mc_double_cube.
                    Assert.Equal(1, game.Server.State.SystemFormulas.Single(f => f.McName == "mc_double_cube").ViewTimes);
                }
            }
        }

        [Fact]
        public void AdminToolsStayShutOnThePlayerAndTheServerRefusesAdminRequests()
        {
            using (var game = new GameSession())
            {
                UserRecord ann = MakeUser(game, "ann");
                // The player logs in from the main screen without the depot, to check which admin
                // controls are shown.
                string output = game.Play("phone", "run 6", "click button_own", "run 1", "click button_exit_guide", "run 0.5",
                    "input input_user_name ann", "input input_user_password pass123", "click button_login", "run 6", "screen",
                    "click button_reset_guide", "run 1");

                Assert.Contains("view   ui_root/view_normal_root_publish/view_main", output);
                Assert.DoesNotContain("widget_admin", output);
                // The player reports that no active object matches, so the reset guide button is
                // not shown to this account.
                Assert.Contains("no active object button_reset_guide", output);
                // Each admin request, even with admin/admin as key and value, answers
                // SystemMail_NotAdmin for an ordinary account.
                foreach (McLogicCode code in new[] { McLogicCode.CustomFormula_QueryByAdmin, McLogicCode.CustomFormula_ChangeStatusByAdmin, McLogicCode.CustomFormula_SubmitByAdmin })
                {
                    Assert.Equal(McErrorCode.SystemMail_NotAdmin.Value, Send(game, ann, code, null, "admin", "admin").ErrorCode);
                }
            }
        }

        [Fact]
        public void ServerCountsFreeAndBoughtRecordingsOnlyTheOwnerChangesAFormulaAndOthersSeeItWhileOpenAndNotDeleted()
        {
            using (var game = new GameSession())
            {
                UserRecord ann = MakeUser(game, "ann", 0);
                UserRecord bob = MakeUser(game, "bob");
                var submit = new DtoCustomFormulaSubmit { McName = "mc_double_cube", FormulaName = "f", FormulaDesc = "", FormulaVisual = "", FormulaPlan = "", FormulaMaterials = "", StepDesc = "" };

                // ann has no free and no bought recordings, so both entering the recorder and
                // submitting are refused.
                Assert.Equal(McErrorCode.CustomFormula_FreeCountNotEnough.Value, Send(game, ann, McLogicCode.CustomFormula_RequestEnterTranscribe).ErrorCode);
                Assert.Equal(McErrorCode.CustomFormula_FreeCountNotEnough.Value, Send(game, ann, McLogicCode.CustomFormula_Submit, submit).ErrorCode);
                lock (game.Server.Sync)
                {
                    ann.Gold = 50;
                }
                // With 50 gold, price id 1 is refused for lack of gold while id 3 is bought.
                Assert.Equal(McErrorCode.CustomFormula_CountBuyGoldNotEnough.Value, Send(game, ann, McLogicCode.CustomFormula_RequestBuyTranscribeCount, null, "id", "1").ErrorCode);
                Assert.Equal(RyErrorCode.Common_Success.Value, Send(game, ann, McLogicCode.CustomFormula_RequestBuyTranscribeCount, null, "id", "3").ErrorCode);
                // Entering now answers with the bought-count code rather than success; the client
                // reads that code as leave to record on bought counts.
                Assert.Equal(McErrorCode.CustomFormula_EnterTranscribeByChargeCount.Value, Send(game, ann, McLogicCode.CustomFormula_RequestEnterTranscribe).ErrorCode);

                IHttpResp charged = Send(game, ann, McLogicCode.CustomFormula_Submit, submit);
                var pairs = McProtobufSerializer.DeSerialize<Dto_Complex>(charged.MessageBytes);
                Assert.Equal(RyErrorCode.Common_Success.Value, charged.ErrorCode);
                // The submit uses a bought count, not a free one, and reports 9 bought counts
                // left; EnterGame reports the same 9 in TranscribeCount's remark.
                Assert.Equal(new[] { "false", "9" }, new[] { pairs.GetString("isFree"), pairs.GetString("ChargeCountRest") });
                DtoEnterGame enter = Body<DtoEnterGame>(Send(game, ann, McLogicCode.Login_EnterGame));
                Assert.Equal("9", enter.UserItems.Single(i => i.ItemName == "TranscribeCount").AdditionalRemark);

                DtoCustomFormula formula = game.Server.State.Formulas.Single();
                string id = formula.FormulaRecord.Id.ToString();
                // Only the owner may change a formula: bob's requests answer CanNotFound and the
                // status stays 0.
                Assert.Equal(McErrorCode.CustomFormula_CanNotFound.Value, Send(game, bob, McLogicCode.CustomFormula_ChangeStatus, null, "ID", id, "Status", "-1").ErrorCode);
                Assert.Equal(McErrorCode.CustomFormula_CanNotFound.Value, Send(game, bob, McLogicCode.CustomFormula_ChangeOpen, null, "ID", id, "IsOpen", "true").ErrorCode);
                Assert.Equal(0, formula.FormulaRecord.Status);
                // Counts the other players' formulas for mc_double_cube that bob's query returns.
                Func<int> listedForBob = () => Body<DtoCustomFormulaQuery>(Send(game, bob, McLogicCode.CustomFormula_Query, null, "McName", "mc_double_cube")).OtherFormula.Count;
                Assert.Equal(0, listedForBob());
                // ann opening her formula makes it listed for bob; setting its status to -1 takes
                // it off his list again.
                Send(game, ann, McLogicCode.CustomFormula_ChangeOpen, null, "ID", id, "IsOpen", "true");
                Assert.Equal(1, listedForBob());
                Send(game, ann, McLogicCode.CustomFormula_ChangeStatus, null, "ID", id, "Status", "-1");
                Assert.Equal(0, listedForBob());
            }
        }
    }
}
