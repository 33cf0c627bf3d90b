// Stand-in for the game's server: CustomFormula_*, Quest_*, TaskDay_*, Activity_*.
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Dorvilio.Model;
using Rycommon.BaseType.InheritEnum;
using Share_mc.Protocol;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace GameServer
{
    public partial class McServer
    {
        private void RegisterQuest()
        {
            // ---- 自定义公式：状态 -1 表示删除 ----
            On(McLogicCode.CustomFormula_Submit, c =>
            {
                DtoCustomFormulaSubmit dto = c.Body<DtoCustomFormulaSubmit>();
                UserRecord u = c.User;
                if (dto == null)
                {
                    c.Fail(RyErrorCode.Common_DtoNull);
                    return;
                }
                bool free = u.FreeTranscribeCount > 0;
                if (!free && u.ChargeTranscribeCount <= 0)
                {
                    c.Fail(McErrorCode.CustomFormula_FreeCountNotEnough);
                    return;
                }
                if (free)
                {
                    u.FreeTranscribeCount--;
                }
                else
                {
                    u.ChargeTranscribeCount--;
                }
                c.State.Formulas.Add(new DtoCustomFormula
                {
                    FormulaRecord = new DtoCustomFormulaRecord { Status = 0, IsSystem = 0, CreatTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), Id = c.State.NextId++, FormulaRecord = dto },
                    UserID = u.Id, NickName = u.NickName, HeadImg = u.HeadImage, AvatarBox = u.AvatarBox, IsGoodMark = false, ViewTimes = 0, GoodMarkTimes = 0
                });
                DailyDone(u, "CustomFormulaTrianscribe");
                c.Ok(FormulaQuery(c.State, u, dto.McName));
                c.Pair("isFree", free).Pair("ChargeCountRest", u.ChargeTranscribeCount);
            });
            On(McLogicCode.CustomFormula_SubmitByAdmin, c => c.Fail(McErrorCode.SystemMail_NotAdmin));
            On(McLogicCode.CustomFormula_ExtraClassicSubmitByAdmin, c => c.Fail(McErrorCode.SystemMail_NotAdmin));
            On(McLogicCode.CustomFormula_QueryByAdmin, c => c.Fail(McErrorCode.SystemMail_NotAdmin));
            On(McLogicCode.CustomFormula_ChangeStatusByAdmin, c => c.Fail(McErrorCode.SystemMail_NotAdmin));
            On(McLogicCode.CustomFormula_ExtraClassicQuery, c =>
            {
                List<Dto_ExtraClassicFormula> extra;
                c.State.ExtraClassicFormulas.TryGetValue(c.Str("McName") + "_" + c.Int("LevelIndex"), out extra);
                c.Ok(new Dto_ExtraClassicFormulaList { FormulaList = { extra ?? new List<Dto_ExtraClassicFormula>() } });
            });
            On(McLogicCode.CustomFormula_Query, c => c.Ok(FormulaQuery(c.State, c.User, c.Str("McName") ?? "")));
            On(McLogicCode.CustomFormula_ChangeOpen, c => MyFormula(c, f => f.FormulaRecord.FormulaRecord.isOpen = c.Bool("IsOpen")));
            On(McLogicCode.CustomFormula_ChangeStatus, c => MyFormula(c, f => f.FormulaRecord.Status = c.Int("Status")));
            On(McLogicCode.CustomFormula_RequestEnterTranscribe, c =>
            {
                if (c.User.FreeTranscribeCount > 0)
                {
                    return;
                }
                c.Fail(c.User.ChargeTranscribeCount > 0 ? McErrorCode.CustomFormula_EnterTranscribeByChargeCount : McErrorCode.CustomFormula_FreeCountNotEnough);
            });
            On(McLogicCode.CustomFormula_RequestBuyTranscribeCount, c =>
            {
                int[] price;
                if (!c.State.TranscribePrices.TryGetValue(c.Int("id"), out price))
                {
                    c.Fail(McErrorCode.CustomFormula_CountBuyContFind);
                    return;
                }
                if (c.User.Intellect < price[2])
                {
                    c.Fail(McErrorCode.CustomFormula_CountBuyIntellectNotEnough);
                    return;
                }
                if (c.User.Gold < price[1])
                {
                    c.Fail(McErrorCode.CustomFormula_CountBuyGoldNotEnough);
                    return;
                }
                c.User.Intellect -= price[2];
                c.User.Gold -= price[1];
                c.User.ChargeTranscribeCount += price[0];
                c.Ok(c.State.Extend(c.User));
            });
            On(McLogicCode.CustomFormula_SetGoodMark, c =>
            {
                int id = c.Int("Id");
                DtoCustomFormula formula = c.State.Formulas.FirstOrDefault(f => f.FormulaRecord.Id == id);
                DtoSystemFormula system = c.State.SystemFormulas.FirstOrDefault(f => f.Id == id);
                if (formula == null && system == null)
                {
                    c.Fail(McErrorCode.CustomFormula_CanNotFound);
                    return;
                }
                HashSet<int> marks;
                if (!c.State.FormulaGoodMarks.TryGetValue(id, out marks))
                {
                    marks = new HashSet<int>();
                    c.State.FormulaGoodMarks[id] = marks;
                }
                if (c.Bool("isGoodMark"))
                {
                    marks.Add(c.User.Id);
                    FlashDone(c.User, 5);
                }
                else
                {
                    marks.Remove(c.User.Id);
                }
                if (formula != null)
                {
                    formula.GoodMarkTimes = marks.Count;
                }
                else
                {
                    system.GoodMarkTimes = marks.Count;
                }
                c.Pair("GoodMarkTimes", marks.Count);
            });
            On(McLogicCode.CustomFormula_RequestEnterCustomFormula, c =>
            {
                int id = c.Int("Id");
                DtoCustomFormula formula = c.State.Formulas.FirstOrDefault(f => f.FormulaRecord.Id == id);
                DtoSystemFormula system = c.State.SystemFormulas.FirstOrDefault(f => f.Id == id);
                if (formula != null)
                {
                    formula.ViewTimes++;
                }
                else if (system != null)
                {
                    system.ViewTimes++;
                }
                else
                {
                    c.Fail(McErrorCode.CustomFormula_CanNotFound);
                }
            });

            // ---- 任务 ----
            On(McLogicCode.Quest_RequestGetDaily, c =>
            {
                DtoDailyQuest q = c.User.DailyQuests.FirstOrDefault(x => x.Id == c.Int("id"));
                if (ClaimQuest(c, q == null ? (QuestStatus?)null : q.Status, McErrorCode.Quest_DailyDontExit))
                {
                    q.Status = QuestStatus.GotAward;
                    Award(c.User, q.ExpAward, q.GoldAward, q.IntellectAward, q.StaminaAward);
                    c.Ok(c.State.Extend(c.User));
                }
            });
            On(McLogicCode.Quest_RequestGetFlash, c =>
            {
                DtoQuestInfo dto = c.Body<DtoQuestInfo>();
                DtoQuestInfo q = dto == null ? null : c.User.FlashQuests.FirstOrDefault(x => x.Id == dto.Id);
                if (ClaimQuest(c, q == null ? (QuestStatus?)null : q.Status, McErrorCode.Quest_DailyDontExit))
                {
                    q.Status = QuestStatus.GotAward;
                    Award(c.User, TableAward(c.State.FlashAwards, q.QuestId));
                    c.Ok(c.State.Extend(c.User));
                }
            });
            On(McLogicCode.Quest_RequestGetGrowUpAboutMc, c =>
            {
                DtoMcGrowUpInfo dto = c.Body<DtoMcGrowUpInfo>();
                c.State.RefreshQuests(c.User);
                DtoMcGrowUpInfo q = dto == null ? null : c.User.GrowUpQuests.FirstOrDefault(x => x.Id == dto.Id);
                if (ClaimQuest(c, q == null ? (QuestStatus?)null : q.Status, McErrorCode.Quest_DailyDontExit))
                {
                    q.Status = QuestStatus.GotAward;
                    Award(c.User, TableAward(c.State.McGrowUpAwards, q.McName));
                    c.Ok(c.State.Extend(c.User));
                }
            });
            On(McLogicCode.Quest_RequestGetGrowUpReachLevel, c =>
            {
                int index = c.Int("index");
                DtoGrowUpReachLevelInfo q = ReachLevel(c.User).FirstOrDefault(x => x.TitleTabelIndex == index);
                if (ClaimQuest(c, q == null ? (QuestStatus?)null : q.Status, McErrorCode.Quest_GrowUpReachLevelDontExit))
                {
                    q.Status = QuestStatus.GotAward;
                    c.User.ReachLevelQuests.Add(q);
                    Award(c.User, TableAward(c.State.TitleAwards, index));
                    c.Ok(c.State.Extend(c.User));
                }
            });
            On(McLogicCode.TaskDay_AllRecord, c => c.Ok(c.User.TaskDays.ToList()));
            On(McLogicCode.TaskDay_GetTaskReword, c =>
            {
                DtoTaskDay dto = c.Body<DtoTaskDay>();
                DtoTaskDay task = dto == null ? null : c.User.TaskDays.FirstOrDefault(t => t.TaskId == dto.TaskId);
                if (task == null || task.IsCompleted == 0)
                {
                    c.Fail(McErrorCode.Task_Record_Dont_Exist);
                    return;
                }
                if (task.GetStatus != 0)
                {
                    c.Fail(McErrorCode.Task_Already_Get);
                    return;
                }
                task.GetStatus = 1;
                c.User.Gold += task.GoldRewardCount;
                c.Ok(c.State.Extend(c.User));
            });

            // ---- 活动 ----
            On(McLogicCode.Activity_RequestGetAward, c =>
            {
                DtoActivityQuestInfo dto = c.Body<DtoActivityQuestInfo>();
                c.State.RefreshQuests(c.User);
                DtoActivityQuestInfo q = dto == null ? null : c.User.ActivityQuests.FirstOrDefault(x => x.RecordID == dto.RecordID);
                if (q == null || q.Status != QuestStatus.Finish)
                {
                    c.Fail(McErrorCode.Activity_RecordNotExit);
                    return;
                }
                q.Status = QuestStatus.GotAward;
                Award(c.User, 0, Math.Max(0, q.GoldAward), q.IntellectAward, q.StaminaAward);
                c.State.GiveItems(c.User, q.ItemAwardList);
                c.Ok(c.State.Extend(c.User));
            });
            On(McLogicCode.Activity_GetDareRankMatcingRanking, c =>
            {
                DtoActivityInfo activity = c.State.Activities.FirstOrDefault(a => a.ActivityID == c.Int("activityID"));
                string mc = activity == null ? "" : activity.McName;
                c.Ok(c.State.Users.Values.Where(u => u.McStats.ContainsKey(mc) && u.McStats[mc].AverageBest > 0).OrderBy(u => u.McStats[mc].AverageBest)
                    .Select((u, i) => new Dto_DareRankMatchBillboard
                    {
                        UserName = u.UserName, Rank = i + 1, AverageTime = u.McStats[mc].AverageBest, NickName = u.NickName, HeadImg = u.HeadImage,
                        UserID = u.Id, HeadRing = u.AvatarBox
                    }).ToList());
            });
        }

        /// <summary>已达到的等级奖励（已领取的记录在 ReachLevelQuests）</summary>
        internal static List<DtoGrowUpReachLevelInfo> ReachLevel(UserRecord u)
        {
            return Enumerable.Range(2, u.ExpLevel - 1).Select(i => u.ReachLevelQuests.FirstOrDefault(q => q.TitleTabelIndex == i)
                ?? new DtoGrowUpReachLevelInfo { Id = i, Status = QuestStatus.Finish, TitleTabelIndex = i }).ToList();
        }

        private static bool ClaimQuest(Call c, QuestStatus? status, RyErrorCode missing)
        {
            if (status == null || status == QuestStatus.NotFinish || status == QuestStatus.Invalid)
            {
                c.Fail(missing);
                return false;
            }
            if (status == QuestStatus.GotAward)
            {
                c.Fail(McErrorCode.Task_Already_Get);
                return false;
            }
            return true;
        }

        private static void Award(UserRecord u, int exp, int gold, int intellect, int stamina)
        {
            u.Exp += exp;
            u.Gold += gold;
            u.Intellect += intellect;
            u.Stamina += stamina;
        }

        private static int[] TableAward<T>(Dictionary<T, int[]> table, T key)
        {
            int[] award;
            return table.TryGetValue(key, out award) ? award : new int[4];
        }

        private static void Award(UserRecord u, int[] award)
        {
            Award(u, award[0], award[1], award[2], award[3]);
        }

        private static void MyFormula(Call c, Action<DtoCustomFormula> change)
        {
            DtoCustomFormula formula = c.State.Formulas.FirstOrDefault(f => f.FormulaRecord.Id == c.Int("ID") && f.UserID == c.User.Id);
            if (formula == null)
            {
                c.Fail(McErrorCode.CustomFormula_CanNotFound);
                return;
            }
            change(formula);
        }

        /// <summary>某个魔方的公式：系统公式、我的（未删除）与他人公开且未删除、未被拒（Status 0 等待审核或 1 已通过：本服务没有审核人）的；IsGoodMark 按查看者计算</summary>
        internal static DtoCustomFormulaQuery FormulaQuery(ServerState s, UserRecord u, string mc)
        {
            Func<int, bool> marked = id => s.FormulaGoodMarks.ContainsKey(id) && s.FormulaGoodMarks[id].Contains(u.Id);
            Func<DtoCustomFormula, DtoCustomFormula> view = f => new DtoCustomFormula
            {
                FormulaRecord = f.FormulaRecord, NickName = f.NickName, HeadImg = f.HeadImg, UserID = f.UserID, UserExpLevel = s.Find(f.UserID).ExpLevel,
                UserRankScore = s.Find(f.UserID).LevelScore, AvatarBox = f.AvatarBox, IsGoodMark = marked(f.FormulaRecord.Id), ViewTimes = f.ViewTimes,
                GoodMarkTimes = f.GoodMarkTimes
            };
            List<DtoCustomFormula> live = s.Formulas.Where(f => f.FormulaRecord.Status != -1 && f.FormulaRecord.FormulaRecord.McName == mc).ToList();
            return new DtoCustomFormulaQuery
            {
                SystemFormula = { s.SystemFormulas.Where(f => f.McName == mc && f.Status != -1) },
                MyFormula = { live.Where(f => f.UserID == u.Id).Select(view) },
                OtherFormula = { live.Where(f => f.UserID != u.Id && f.FormulaRecord.FormulaRecord.isOpen && (f.FormulaRecord.Status == 0 || f.FormulaRecord.Status == 1)).Select(view) },
                McName = mc,
                CustomFormulaFreeContent = FreeContent(u)
            };
        }
    }
}
