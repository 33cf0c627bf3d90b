// Stand-in for the game's server: what its operator sets (activities, system formulas, system mails, extra classic formulas),
// loaded at start from OperatorData.json next to the server, and the quests each user gets, whose progress follows from the state.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.Json;
using System.Text.Json.Serialization;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace GameServer
{
    public partial class ServerState
    {
        /// <summary>运营数据文件（与服务器程序放在一起）</summary>
        public const string OperatorFile = "OperatorData.json";

        /// <summary>运营发出的系统邮件：每个账号各得一份</summary>
        public readonly List<DtoSystemMail> OperatorMails = new List<DtoSystemMail>();

        /// <summary>每个魔方经典关卡的最后一关（LD_ClassicLevelTable 的 LevelId）</summary>
        public readonly Dictionary<string, int> LastClassicLevel = new Dictionary<string, int>();

        private static readonly JsonSerializerOptions JsonOptions = new JsonSerializerOptions
        {
            PropertyNameCaseInsensitive = true, PreferredObjectCreationHandling = JsonObjectCreationHandling.Populate,
            AllowTrailingCommas = true, ReadCommentHandling = JsonCommentHandling.Skip
        };

        /// <summary>运营数据：活动（含各自的任务模板）、系统公式、系统邮件、经典关卡附加公式（键为 McName_LevelIndex）</summary>
        private sealed class OperatorData
        {
            public List<DtoActivityInfo> Activities { get; } = new List<DtoActivityInfo>();
            public List<DtoSystemFormula> SystemFormulas { get; } = new List<DtoSystemFormula>();
            public List<DtoSystemMail> SystemMails { get; } = new List<DtoSystemMail>();
            public Dictionary<string, List<Dto_ExtraClassicFormula>> ExtraClassicFormulas { get; } = new Dictionary<string, List<Dto_ExtraClassicFormula>>();
        }

        private void LoadOperatorData()
        {
            foreach (string[] row in ReadTable("localdataList/LD_ClassicLevelTable"))
            {
                int last;
                LastClassicLevel[row[2]] = LastClassicLevel.TryGetValue(row[2], out last) ? Math.Max(last, int.Parse(row[3])) : int.Parse(row[3]);
            }
            string file = Path.Combine(AppContext.BaseDirectory, OperatorFile);
            if (!File.Exists(file))
            {
                return;
            }
            OperatorData data = JsonSerializer.Deserialize<OperatorData>(File.ReadAllText(file), JsonOptions);
            Activities.AddRange(data.Activities);
            SystemFormulas.AddRange(data.SystemFormulas);
            OperatorMails.AddRange(data.SystemMails);
            foreach (KeyValuePair<string, List<Dto_ExtraClassicFormula>> level in data.ExtraClassicFormulas)
            {
                ExtraClassicFormulas[level.Key] = level.Value;
            }
        }

        /// <summary>新账号：运营的系统邮件、各活动的任务、成长任务（LD_StaticGrowUpAboutMcRuleTable 每行一个）</summary>
        private void GiveOperatorContent(UserRecord u)
        {
            foreach (DtoSystemMail m in OperatorMails)
            {
                u.SystemMails.Add(new DtoSystemMail
                {
                    Id = m.Id, Title = m.Title, Desc = m.Desc, ExpAward = m.ExpAward, GoldAward = m.GoldAward, IntellectAward = m.IntellectAward,
                    StaminaAward = m.StaminaAward, ExtraAward = string.IsNullOrEmpty(m.ExtraAward) ? "None" : m.ExtraAward, Status = 1, CreatTime = m.CreatTime,
                    isDynamic = m.isDynamic
                });
            }
            foreach (DtoActivityQuestInfo q in Activities.SelectMany(a => a.ActivityQuestList))
            {
                var quest = new DtoActivityQuestInfo
                {
                    RecordID = q.RecordID, ActivityQuestEnumNum = q.ActivityQuestEnumNum, GoldAward = q.GoldAward, IntellectAward = q.IntellectAward,
                    StaminaAward = q.StaminaAward, TargetNum = q.TargetNum, Progess = 0, Status = QuestStatus.NotFinish, ActivityID = q.ActivityID,
                    ExtraData = q.ExtraData ?? ""
                };
                quest.ItemAwardList.AddRange(q.ItemAwardList.Select(i => new DtoItemAward { ItemID = i.ItemID, Count = i.Count }));
                u.ActivityQuests.Add(quest);
            }
            foreach (string[] row in GrowUpRules)
            {
                u.GrowUpQuests.Add(new DtoMcGrowUpInfo { Id = int.Parse(row[0]), McName = row[1], EnumNum = int.Parse(row[2]), Status = QuestStatus.NotFinish, Progess = 0, ExtraDesc = "" });
            }
        }

        /// <summary>成长任务与活动任务的进度，按玩家当前的状态计算</summary>
        public void RefreshQuests(UserRecord u)
        {
            foreach (DtoMcGrowUpInfo q in u.GrowUpQuests.Where(q => q.Status == QuestStatus.NotFinish))
            {
                // 14 通关该魔方全部经典关卡，22 解锁该魔方
                if (q.EnumNum == 14 && ClassicAllPassed(u, q.McName) || q.EnumNum == 22 && u.OwnedMc.Contains(q.McName))
                {
                    q.Progess = 1;
                    q.Status = QuestStatus.Finish;
                }
            }
            foreach (DtoActivityQuestInfo q in u.ActivityQuests.Where(q => q.Status == QuestStatus.NotFinish).OrderBy(q => q.ActivityQuestEnumNum == (int)ActivityType.FinishAllActivityQuest))
            {
                DtoActivityInfo activity = Activities.FirstOrDefault(a => a.ActivityID == q.ActivityID);
                int done = activity == null ? 0 : ActivityProgress(u, activity.McName, q);
                q.Progess = Math.Min(done, q.TargetNum);
                if (done >= q.TargetNum)
                {
                    q.Status = QuestStatus.Finish;
                }
            }
        }

        private int ActivityProgress(UserRecord u, string mc, DtoActivityQuestInfo q)
        {
            DtoResp_UserMcStat stat;
            u.McStats.TryGetValue(mc, out stat);
            switch ((ActivityType)q.ActivityQuestEnumNum)
            {
                case ActivityType.UnLockMc:
                    return u.OwnedMc.Contains(mc) ? 1 : 0;
                case ActivityType.FinishMcAllClassicLevel:
                    return ClassicAllPassed(u, mc) ? 1 : 0;
                case ActivityType.BreakWorldRecord:
                    return stat == null ? 0 : stat.BreakWorldRecord;
                case ActivityType.BreakNationalityRecord:
                    return stat == null ? 0 : stat.BreakCountryRecord;
                case ActivityType.CustomFormulaTranscribePass:
                    return Formulas.Count(f => f.UserID == u.Id && f.FormulaRecord.Status == 1 && f.FormulaRecord.FormulaRecord.McName == mc);
                case ActivityType.FightWin:
                    return Fights.Select(f => f.Record).Count(r => r.AcceptStatus == FightAcceptStatus.Completed
                        && (r.IsSucceed ? r.SponsorId : r.AccpeterId) == u.Id);
                case ActivityType.FirstPay:
                    return u.BeenLifeFirstPay ? q.TargetNum : 0;
                case ActivityType.FinishAllActivityQuest:
                    return u.ActivityQuests.Count(x => x.ActivityID == q.ActivityID && x != q && x.Status != QuestStatus.NotFinish);
                default:
                    return q.Progess;
            }
        }

        private bool ClassicAllPassed(UserRecord u, string mc)
        {
            McProgress progress;
            int last;
            return LastClassicLevel.TryGetValue(mc, out last) && u.Levels.TryGetValue(mc + "#0", out progress) && progress.Max > last;
        }

        /// <summary>物品奖励（系统邮件的 ExtraAward、活动任务的 ItemAwardList）放进背包</summary>
        public void GiveItems(UserRecord u, IEnumerable<DtoItemAward> awards)
        {
            foreach (DtoItemAward award in awards)
            {
                DtoItem item = u.Items.FirstOrDefault(i => i.ItemID == award.ItemID);
                if (item == null)
                {
                    u.Items.Add(new DtoItem { Id = NextId++, ItemID = award.ItemID, Count = award.Count, TimeLimit = "" });
                }
                else
                {
                    item.Count += award.Count;
                }
            }
        }

        /// <summary>系统邮件的 ExtraAward："None" 或 DtoItemAwardList 的 JSON</summary>
        public static List<DtoItemAward> ItemAwards(string extraAward)
        {
            if (string.IsNullOrEmpty(extraAward) || extraAward == "None")
            {
                return new List<DtoItemAward>();
            }
            return JsonSerializer.Deserialize<DtoItemAwardList>(extraAward, JsonOptions).ItemAwardList;
        }
    }
}
