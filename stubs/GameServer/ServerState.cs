// Stand-in for the game's server: the in-memory state it keeps (accounts, sessions, per-user records, shared tables).
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using Com.Dorvilio.Model;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace GameServer
{
    /// <summary>进度：当前关卡与已解锁的最高关卡</summary>
    public class McProgress
    {
        public int Current = 1;
        public int Max = 1;
    }

    /// <summary>一个玩家在服务器上的全部数据</summary>
    public class UserRecord
    {
        public int Id;
        public string UserName;
        public string Password;
        public string NickName;
        public string HeadImage = "head_000";
        public string AvatarBox = "";
        public string Email = "";
        public string Age = "0";
        public string Sex = "";
        public string Nationality = "Other";
        public int Gold = 1000;
        public int Intellect = 100;
        public int Stamina = ServerState.MaxStamina;
        public int Exp;
        public int LevelScore;
        public DateTime StaminaTime = DateTime.Now;
        public bool IsThird;
        public string ThirdToken;

        public readonly HashSet<string> OwnedMc = new HashSet<string>();
        /// <summary>key = mcName + "#" + mode(0 经典 / 1 挑战)</summary>
        public readonly Dictionary<string, McProgress> Levels = new Dictionary<string, McProgress>();
        public readonly Dictionary<string, Dto_ClassicMcIntroduceState> IntroduceStates = new Dictionary<string, Dto_ClassicMcIntroduceState>();
        public readonly Dictionary<string, List<DtoBoth_McArchive>> Archives = new Dictionary<string, List<DtoBoth_McArchive>>();
        public readonly Dictionary<string, int> ArchiveSlots = new Dictionary<string, int>();
        public readonly Dictionary<string, DtoResp_UserMcStat> McStats = new Dictionary<string, DtoResp_UserMcStat>();
        public readonly List<DtoItem> Items = new List<DtoItem>();
        public readonly List<DtoOwnInvisibleItem> OwnHeads = new List<DtoOwnInvisibleItem>();
        public readonly List<DtoOwnInvisibleItem> OwnRings = new List<DtoOwnInvisibleItem>();
        public readonly List<DtoOwnMcSkinItem> OwnSkins = new List<DtoOwnMcSkinItem>();
        /// <summary>每个魔方当前使用的皮肤：McId -> 皮肤ID</summary>
        public readonly Dictionary<int, int> CurrentSkins = new Dictionary<int, int>();
        public readonly List<DtoUserItem> UserItems = new List<DtoUserItem>();
        public readonly List<DtoMail> Mails = new List<DtoMail>();
        public readonly List<DtoSystemMail> SystemMails = new List<DtoSystemMail>();
        public readonly HashSet<int> Friends = new HashSet<int>();
        /// <summary>向我申请好友的人</summary>
        public readonly List<int> FriendApplies = new List<int>();
        public readonly List<DtoDailyQuest> DailyQuests = new List<DtoDailyQuest>();
        public readonly List<DtoQuestInfo> FlashQuests = new List<DtoQuestInfo>();
        public readonly List<DtoMcGrowUpInfo> GrowUpQuests = new List<DtoMcGrowUpInfo>();
        public readonly List<DtoGrowUpReachLevelInfo> ReachLevelQuests = new List<DtoGrowUpReachLevelInfo>();
        public readonly List<DtoTaskDay> TaskDays = new List<DtoTaskDay>();
        public readonly List<DtoActivityQuestInfo> ActivityQuests = new List<DtoActivityQuestInfo>();
        public readonly List<DtoSeenGoods> GoodsToSee = new List<DtoSeenGoods>();
        public readonly List<string> Feedbacks = new List<string>();
        /// <summary>每个魔方最近的过关用时（平均成绩取最近 5 次）</summary>
        public readonly Dictionary<string, List<int>> SolveTimes = new Dictionary<string, List<int>>();
        public DateTime PassDay;
        public int PassCount;
        public int LastCheckInDay = -1;
        public int LastCheckInYear;
        public int CheckInCount;
        public string GuideMain = "false";
        public string GuideBillboard = "false";
        public string GuideFriend = "false";
        public bool IsGetGuideAward;
        public int FreeTranscribeCount = 3;
        public int ChargeTranscribeCount;
        public bool BeenLifeFirstPay;
        public byte[] CustomHead;

        public int ExpLevel { get { return 1 + Exp / 100; } }

        public McProgress Progress(string mcName, int mode)
        {
            string key = mcName + "#" + mode;
            McProgress progress;
            if (!Levels.TryGetValue(key, out progress))
            {
                progress = new McProgress();
                Levels[key] = progress;
            }
            return progress;
        }

        public DtoResp_UserMcStat Stat(string mcName)
        {
            DtoResp_UserMcStat stat;
            if (!McStats.TryGetValue(mcName, out stat))
            {
                stat = new DtoResp_UserMcStat { UserName = UserName, McName = mcName };
                McStats[mcName] = stat;
            }
            return stat;
        }
    }

    /// <summary>一局异步挑战（Fight_*）</summary>
    public class FightRecord
    {
        public DtoFightRecord Record;
        public DtoFightSponsor Sponsor;
    }

    /// <summary>服务器的全部内存状态；测试可直接读取</summary>
    public partial class ServerState
    {
        public const int MaxStamina = 60;
        public const int StaminaSeconds = 300;

        public readonly Dictionary<int, UserRecord> Users = new Dictionary<int, UserRecord>();
        /// <summary>TEMPTOKEN -> userId</summary>
        public readonly Dictionary<string, int> Sessions = new Dictionary<string, int>();
        /// <summary>登录顺序（最近的在后），PvP 连接据此认领用户</summary>
        public readonly List<int> LoginOrder = new List<int>();
        public readonly List<FightRecord> Fights = new List<FightRecord>();
        public readonly List<DtoCustomFormula> Formulas = new List<DtoCustomFormula>();
        public readonly List<DtoSystemFormula> SystemFormulas = new List<DtoSystemFormula>();
        /// <summary>"McName_LevelIndex" -> 经典关卡附加公式（关卡目标页与"点我参考公式"提示）</summary>
        public readonly Dictionary<string, List<Dto_ExtraClassicFormula>> ExtraClassicFormulas = new Dictionary<string, List<Dto_ExtraClassicFormula>>();
        public readonly Dictionary<int, HashSet<int>> FormulaGoodMarks = new Dictionary<int, HashSet<int>>();
        public readonly List<DtoActivityInfo> Activities = new List<DtoActivityInfo>();
        public readonly List<DtoExchangeRecord> ExchangeRecords = new List<DtoExchangeRecord>();
        public readonly List<DtoMcInfo> McInfos = new List<DtoMcInfo>();
        public readonly List<DtoItemPrice> ItemPrices = new List<DtoItemPrice>();
        /// <summary>ItemID -> (ItemType, Mc, ItemExtra) from LD_StaticItemTable</summary>
        public readonly Dictionary<int, string[]> ItemTable = new Dictionary<int, string[]>();
        /// <summary>录制次数价格：id -> (Count, Gold, Intellect)，来自 LD_CustomFormulaTranscribeCountPriceTable</summary>
        public readonly Dictionary<int, int[]> TranscribePrices = new Dictionary<int, int[]>();
        /// <summary>任务奖励 (Exp, Gold, Intellect, Stamina)：限时任务按 QuestId，成长任务按魔方名，等级奖励按等级（LD_StaticFlashQuestTable / LD_StaticGrowUpAboutMcRuleTable / LD_McTitleTable）</summary>
        public readonly Dictionary<int, int[]> FlashAwards = new Dictionary<int, int[]>();
        public readonly Dictionary<string, int[]> McGrowUpAwards = new Dictionary<string, int[]>();
        /// <summary>LD_StaticGrowUpAboutMcRuleTable 的行：每个新账号各得一个成长任务</summary>
        private readonly List<string[]> GrowUpRules = new List<string[]>();
        public readonly Dictionary<int, int[]> TitleAwards = new Dictionary<int, int[]>();
        public readonly List<DtoNotice> Notices = new List<DtoNotice>();
        /// <summary>实时公告（玩家动态）：最近一位打破世界纪录的玩家，循环更新在 isUserNotice 时带上（空标题即无公告，游戏界面据此隐藏滚动条）</summary>
        public DtoRuntimeNotice RuntimeNotice = NoNotice;
        public static readonly DtoRuntimeNotice NoNotice = new DtoRuntimeNotice { Title = "", Content = "", PngHeadMd5 = "", HeadImage = "", NickName = "", UserName = "" };
        /// <summary>客户端循环更新的间隔（秒），由 Login_ConfigByServer 下发</summary>
        public int LoopUpdateGap = 20;
        /// <summary>是否开放 QQ/微信 登录（Login_ConfigByServer 下发）</summary>
        public bool IsOpenThridAccount;
        /// <summary>服务器仍接受的最低客户端版本；更旧的版本在版本检查中被标为无效（isInvalid=False），客户端只能去更新</summary>
        public string RequiredVersionId = "1.0.0";
        /// <summary>新版本说明（Login_NewVersionContent），按语言</summary>
        public readonly DtoIl8nDatNodeList NewVersionContent = new DtoIl8nDatNodeList
        {
            PurposeDesc = "NewVersion",
            Il8NNodeList =
            {
                new DtoIl8nNode { Il8nType = "Chinese", Il8nContent = "修复了已知问题，新增魔方与活动，请下载新版本。" },
                new DtoIl8nNode { Il8nType = "English", Il8nContent = "Fixes and new puzzles: please download the new version." }
            }
        };
        /// <summary>各视图轮播的小提示（AbleView 为视图名或 ALL）</summary>
        public readonly Dto_Tips Tips = new Dto_Tips();
        public string ResourcesDir;
        public int NextId = 1;

        public static readonly string[] DefaultMcNames =
        {
            "mc_double_triangle", "mc_triple_cube", "mc_triple_triangle", "mc_pocket_cube", "mc_skewb_cube", "mc_4x4_cube",
            "mc_5x5_cube", "mc_4x4_triangle", "mc_5x5_triangle", "mc_double_cube", "mc_skewb_diamond", "mc_pyraminx_diamond",
            "mc_megaminx", "mc_3x3_ghost_cube"
        };

        /// <summary>新账号免费拥有的魔方</summary>
        public static readonly string[] FreeMcNames = { "mc_double_triangle", "mc_triple_cube", "mc_triple_triangle" };

        public ServerState(string resourcesDir)
        {
            ResourcesDir = resourcesDir;
            List<string[]> mcRows = ReadTable("localdataList/LD_McDetailTable");
            List<string> names = mcRows.Count > 0 ? mcRows.Select(r => r[1]).ToList() : DefaultMcNames.ToList();
            for (int i = 0; i < names.Count; i++)
            {
                bool free = FreeMcNames.Contains(names[i]);
                McInfos.Add(new DtoMcInfo
                {
                    Id = mcRows.Count > 0 ? int.Parse(mcRows[i][0]) : i + 1,
                    McName = names[i],
                    Price = free ? 0 : 30,
                    FightIntellectExpend = 1,
                    FightStaminaExpend = 2
                });
            }
            foreach (string[] row in ReadTable("localdataList/LD_StaticItemTable"))
            {
                int id = int.Parse(row[0]);
                ItemTable[id] = new[] { row[1], row.Length > 6 ? row[6] : "", row.Length > 7 ? row[7] : "" };
                ItemPrices.Add(new DtoItemPrice
                {
                    ItemID = id, Sell_Gold = 10, Sell_Intellect = 0, Sell_Extra = "", Price_Gold = row[1] == "McItem" ? 0 : 100,
                    Price_Intellect = row[1] == "McItem" ? 30 : 0, Sell_Off = 1, Price_Off = 1
                });
            }
            foreach (string[] row in ReadTable("localdataList/LD_CustomFormulaTranscribeCountPriceTable"))
            {
                TranscribePrices[int.Parse(row[0])] = new[] { int.Parse(row[1]), int.Parse(row[2]), int.Parse(row[3]) };
            }
            foreach (string[] row in ReadTable("localdataList/LD_StaticFlashQuestTable"))
            {
                FlashAwards[int.Parse(row[0])] = row.Skip(3).Take(4).Select(int.Parse).ToArray();
            }
            GrowUpRules.AddRange(ReadTable("localdataList/LD_StaticGrowUpAboutMcRuleTable"));
            foreach (string[] row in GrowUpRules)
            {
                McGrowUpAwards[row[1]] = row.Skip(3).Take(4).Select(int.Parse).ToArray();
            }
            foreach (string[] row in ReadTable("localdataList/LD_McTitleTable"))
            {
                TitleAwards[int.Parse(row[0])] = new[] { 0, int.Parse(row[5]), int.Parse(row[6]), int.Parse(row[7]) };
            }
            if (TranscribePrices.Count == 0)
            {
                TranscribePrices[1] = new[] { 5, 100, 5 };
            }
            Tips.TipsList.Add(Tip(1, "ALL", "点击三维场景中的建筑进入玩法", "Tap a building in the scene to play"));
            Tips.TipsList.Add(Tip(2, "ViewMain", "每天签到可以领取奖励", "Check in every day for a reward"));
            Tips.TipsList.Add(Tip(3, "ALL", "左右切换可以看到更多魔方", "Go left or right for more puzzles"));
            Notices.Add(Notice(1, "春季活动", "Spring event", "notice_spring_chn.png=notice_spring_eng.png", 2));
            Notices.Add(Notice(2, "新魔方上线", "New puzzles", "notice_new_mc_chn.png=notice_new_mc_eng.png", 1));
            ExchangeRecords.Add(new DtoExchangeRecord { Id = 1, SourceCount = 10, TargetCount = 100, ExchangeType = ExchangeType.IntellectToGold.ToString() });
            ExchangeRecords.Add(new DtoExchangeRecord { Id = 2, SourceCount = 10, TargetCount = 20, ExchangeType = ExchangeType.IntellectToStamina.ToString() });
            ExchangeRecords.Add(new DtoExchangeRecord { Id = 3, SourceCount = 6, TargetCount = 60, ExchangeType = ExchangeType.RmbToIntellect.ToString() });
            ExchangeRecords.Add(new DtoExchangeRecord { Id = 4, SourceCount = 6, TargetCount = 60, ExchangeType = ExchangeType.RmbToStamina.ToString() });
            LoadOperatorData();
        }

        /// <summary>一条登录前公告：标题为多语言 JSON，图片在 ServerUrl/Notice/ 下（中文=英文）</summary>
        private static DtoNotice Notice(int id, string chinese, string english, string textures, int weight)
        {
            return new DtoNotice
            {
                NoticeID = id, Weight = weight, TextureName = textures, DetailUrl = "NULL", Desc = "",
                Title = "{\"PurposeDesc\":\"Notice\",\"Il8NNodeList\":[{\"Il8nType\":\"Chinese\",\"Il8nContent\":\"" + chinese
                    + "\"},{\"Il8nType\":\"English\",\"Il8nContent\":\"" + english + "\"}]}"
            };
        }

        private static Dto_TipsInfo Tip(int id, string ableView, string chinese, string english)
        {
            return new Dto_TipsInfo
            {
                Id = id, AbleView = ableView, TipDesc = new DtoIl8nDatNodeList
                {
                    Il8NNodeList = { new DtoIl8nNode { Il8nType = "Chinese", Il8nContent = chinese }, new DtoIl8nNode { Il8nType = "English", Il8nContent = english } }
                }
            };
        }

        /// <summary>读取 Resources 下的本地数据表（每行以 '=' 分列，首列为整数 id 的行才算数据行）</summary>
        private List<string[]> ReadTable(string path)
        {
            var rows = new List<string[]>();
            string file = ResourcesDir == null ? null : Path.Combine(ResourcesDir, path + ".txt");
            if (file == null || !File.Exists(file))
            {
                return rows;
            }
            foreach (string line in File.ReadAllLines(file))
            {
                string[] cells = line.Split('=');
                int id;
                if (cells.Length > 1 && int.TryParse(cells[0].Trim(), out id))
                {
                    rows.Add(cells.Select(c => c.Trim()).ToArray());
                }
            }
            return rows;
        }

        public UserRecord FindByName(string userName)
        {
            return Users.Values.FirstOrDefault(u => string.Equals(u.UserName, userName, StringComparison.OrdinalIgnoreCase));
        }

        public UserRecord FindByNick(string nickName)
        {
            return Users.Values.FirstOrDefault(u => u.NickName == nickName);
        }

        public UserRecord Find(int id)
        {
            UserRecord user;
            Users.TryGetValue(id, out user);
            return user;
        }

        public UserRecord CreateUser(string userName, string password, string headImage)
        {
            var user = new UserRecord { Id = NextId++, UserName = userName, Password = password, NickName = userName };
            if (!string.IsNullOrEmpty(headImage))
            {
                user.HeadImage = headImage;
            }
            while (Users.Values.Any(u => u.NickName == user.NickName))
            {
                user.NickName = userName + user.Id;
            }
            foreach (string mc in FreeMcNames)
            {
                user.OwnedMc.Add(mc);
            }
            string[] dailyTypes = { "SendFriendApply", "SendGift", "SendFight", "AcceptFight", "PassNewClassicLevel", "ShareGame", "BuyGold", "BuyStamina", "SeeOtherVisitingCard" };
            for (int i = 0; i < dailyTypes.Length; i++)
            {
                user.DailyQuests.Add(new DtoDailyQuest
                {
                    Id = NextId++, QuestId = i + 1, DailyQuestType = dailyTypes[i], TargetNum = 1, ProgessNum = 0,
                    Status = QuestStatus.NotFinish, ExpAward = 10, GoldAward = 50, IntellectAward = 1, StaminaAward = 0
                });
            }
            for (int i = 0; i < Math.Max(4, FlashAwards.Count); i++)
            {
                user.FlashQuests.Add(new DtoQuestInfo { Id = NextId++, QuestId = i + 1, FinishCount = 0, Status = QuestStatus.NotFinish });
            }
            user.TaskDays.Add(new DtoTaskDay { TaskId = 1, CompleteCount = 0, GetStatus = 0, IsCompleted = 0, Desc = "通过3个关卡", NeedCompleteCount = 3, GoldRewardCount = 100 });
            user.UserItems.Add(new DtoUserItem { ItemName = "NewPlayerGift", GetDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"), OverDate = "", IsOverAble = 0, AdditionalRemark = "" });
            GiveOperatorContent(user);
            Users[user.Id] = user;
            return user;
        }

        public string NewSession(UserRecord user)
        {
            foreach (string old in Sessions.Where(kv => kv.Value == user.Id).Select(kv => kv.Key).ToList())
            {
                Sessions.Remove(old);
            }
            LoginOrder.Remove(user.Id);
            LoginOrder.Add(user.Id);
            string token = Guid.NewGuid().ToString("N");
            Sessions[token] = user.Id;
            return token;
        }

        /// <summary>按时间恢复体力（每 StaminaSeconds 秒 1 点，直到上限）</summary>
        public void RegenStamina(UserRecord user)
        {
            int ticks = (int)((DateTime.Now - user.StaminaTime).TotalSeconds / StaminaSeconds);
            if (ticks <= 0)
            {
                return;
            }
            user.StaminaTime = user.StaminaTime.AddSeconds(ticks * StaminaSeconds);
            if (user.Stamina < MaxStamina)
            {
                user.Stamina = Math.Min(MaxStamina, user.Stamina + ticks);
            }
        }

        public static string LevelTitle(int score)
        {
            UserLevelType type = score >= 3000 ? UserLevelType.DiamondLevel : score >= 1500 ? UserLevelType.GoldLevel : score >= 500 ? UserLevelType.SilverLevel : UserLevelType.BronzeLevel;
            return type.ToString();
        }

        public DtoUserExtend Extend(UserRecord u)
        {
            RegenStamina(u);
            return new DtoUserExtend
            {
                HeadImage = u.HeadImage, NickName = u.NickName, IntellectCount = u.Intellect, StaminaCount = u.Stamina, GoldCount = u.Gold,
                Email = u.Email, Age = u.Age, Nationality = u.Nationality, Sex = u.Sex, Exp = u.Exp, Id = u.Id, ExpLevel = u.ExpLevel,
                McTitle = LevelTitle(u.LevelScore), StarTotalCount = u.Levels.Where(kv => kv.Key.EndsWith("#1")).Sum(kv => kv.Value.Max - 1),
                AvatarBox = u.AvatarBox
            };
        }

        public DtoFriend Friend(UserRecord u)
        {
            return new DtoFriend
            {
                NickName = u.NickName, HeadImage = u.HeadImage, UserId = u.Id, LevelScore = u.LevelScore, LevelType = LevelTitle(u.LevelScore),
                Exp = u.Exp, ExpLevel = u.ExpLevel, Sex = u.Sex, Nationality = u.Nationality, AvatarBox = u.AvatarBox
            };
        }

        public DtoBillboard Billboard(UserRecord u, int rank)
        {
            return new DtoBillboard
            {
                Exp = u.Exp, NickName = u.NickName, Rank = rank, HeadImage = u.HeadImage, UserId = u.Id, LevelScore = u.LevelScore,
                LevelType = LevelTitle(u.LevelScore), ExpLevel = u.ExpLevel, Sex = u.Sex, Nationality = u.Nationality, AvatarBox = u.AvatarBox
            };
        }

        public DtoResp_UserInfoStatistics Statistics(UserRecord u)
        {
            foreach (DtoResp_UserMcStat stat in u.McStats.Values)
            {
                stat.WorldRanking = Ranking(u, stat.McName, false, false);
                stat.CountryRanking = Ranking(u, stat.McName, false, true);
                stat.AverageWorldRanking = Ranking(u, stat.McName, true, false);
                stat.AverageCountryRanking = Ranking(u, stat.McName, true, true);
            }
            return new DtoResp_UserInfoStatistics
            {
                UserName = u.UserName, LevelSocre = u.LevelScore, Level = LevelTitle(u.LevelScore), UserMcStatList = { u.McStats.Values }
            };
        }

        /// <summary>世界/国家排名（从 1 起，没有成绩为 0），与魔方排行榜同样的排序</summary>
        private int Ranking(UserRecord u, string mc, bool average, bool country)
        {
            return McRanked(Users.Values.Where(x => !country || x.Nationality == u.Nationality), mc, average).IndexOf(u) + 1;
        }

        /// <summary>某魔方的成绩：最好时间或最近五次平均（没有成绩为 0）</summary>
        public static int McTime(UserRecord u, string mc, bool average)
        {
            return !u.McStats.ContainsKey(mc) ? 0 : average ? u.McStats[mc].AverageBest : u.McStats[mc].SelfBest;
        }

        /// <summary>魔方排行榜的排序：有成绩的玩家按时间，再按 Id</summary>
        public static List<UserRecord> McRanked(IEnumerable<UserRecord> users, string mc, bool average)
        {
            return users.Where(x => McTime(x, mc, average) > 0).OrderBy(x => McTime(x, mc, average)).ThenBy(x => x.Id).ToList();
        }
    }
}
