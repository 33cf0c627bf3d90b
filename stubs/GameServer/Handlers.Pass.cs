// Stand-in for the game's server: Pass_* (levels, archives, ownership), Item_*, Shop_Exchange, WxPay_* (unpaid unless a test says otherwise).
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
        private const int DailyAwardCap = 20;
        private const int ArchiveSlotsFree = 3;
        private const int AverageOf = 5;

        private void RegisterPass()
        {
            On(McLogicCode.Pass_OwnMcQuery, c => c.Pair("IsOwn", c.User.OwnedMc.Contains(c.Str("mcname") ?? "")));
            On(McLogicCode.Pass_GetFreeMc, c =>
            {
                string mc = c.Str("mcname") ?? "";
                if (mc == "mc_skewb_cube")
                {
                    c.User.OwnedMc.Add(mc);
                }
                DailyDone(c.User, "ShareGame");
            });
            On(McLogicCode.Pass_LastMcData, c =>
            {
                DtoSelectMc dto = c.Body<DtoSelectMc>() ?? new DtoSelectMc { Mc = "" };
                McProgress p = c.User.Progress(dto.Mc, dto.Mode == 0 ? 0 : 1);
                if (dto.Mode == 0)
                {
                    Dto_ClassicMcIntroduceState st;
                    c.User.IntroduceStates.TryGetValue(dto.Mc, out st);
                    c.Ok(new DtoMcLevelClassic { Current = p.Current, Max = p.Max, Introduce = st != null && st.McIntroduce, SolveIdea = st != null && st.McSolveIdea });
                }
                else
                {
                    c.Ok(new DtoMcLevel { Current = p.Current, Max = p.Max });
                }
            });
            On(McLogicCode.Pass_UpdateLastMc, c =>
            {
                DtoSelectMc dto = c.Body<DtoSelectMc>();
                if (dto != null && dto.Mc != null)
                {
                    McProgress p = c.User.Progress(dto.Mc, dto.Mode == 0 ? 0 : 1);
                    p.Current = Math.Max(1, Math.Min(dto.Index, p.Max));
                }
            });
            On(McLogicCode.Pass_ReqMateData, c => c.Ok(Mates(c.State, c.User, c.Str("mcname") ?? "")));
            On(McLogicCode.Pass_EnterLevel, c =>
            {
                DtoPass pass = c.Body<DtoPass>() ?? new DtoPass { McName = "" };
                bool dare = (int)pass.PassLevelType == 1;
                int cost = dare ? 3 : 2;
                c.State.RegenStamina(c.User);
                if (c.User.Stamina < cost)
                {
                    c.Fail(McErrorCode.Pass_StaminaNotEnough);
                    return;
                }
                c.User.Stamina -= cost;
                int level = Math.Max(1, pass.LevelIndex);
                int left = DailyAwardCap - PassesToday(c.User);
                c.Pair("intellectAward", level % 5 == 0 ? 1 : 0).Pair("goldAward", 10 + 2 * level).Pair("expAward", 5 + level)
                    .Pair("levelAward", dare ? 10 * level : 0).Pair("residueGoldCount", left).Pair("residueIntellectCount", left)
                    .Pair("residueExpCount", left).Pair("residueScoreCount", left);
                // 匹配挑战（ViewMcSelect）以 leftAward / residueleftCount 读取金币奖励及其剩余次数
                c.Pair("leftAward", 10 + 2 * level).Pair("residueleftCount", left);
                // 新手引导（主界面引导未完成）进入第一关时，引导按 DtoEnterDare 读取
                if (dare || c.Str("playerMode") != null || c.User.GuideMain == "false")
                {
                    c.Ok(new DtoEnterDare { UserExtend = c.State.Extend(c.User), DareAward = new DtoDareAward { SpendTime = 60 * level, SpendStep = 20 + 5 * level } });
                }
                else
                {
                    c.Ok(c.State.Extend(c.User));
                }
            });
            On(McLogicCode.Pass_Over, c =>
            {
                DtoPass pass = c.Body<DtoPass>();
                if (pass == null || !c.State.McInfos.Any(m => m.McName == pass.McName))
                {
                    c.Fail(McErrorCode.Pass_Fail);
                    return;
                }
                PassLevel(c, pass.McName, pass.LevelIndex, (int)pass.PassLevelType == 1, pass.SpendTime, pass.SpendStep, c.Bool("isFreePlay"));
            });
            On(McLogicCode.Pass_DarePassAfterBuy, c =>
            {
                DtoReq_AfterBuyPass pass = c.Body<DtoReq_AfterBuyPass>();
                if (pass == null || !c.State.McInfos.Any(m => m.McName == pass.McName))
                {
                    c.Fail(McErrorCode.Pass_Fail);
                    return;
                }
                PassLevel(c, pass.McName, pass.LevelIndex, true, pass.SpendTime, pass.SpendStep, false);
            });
            On(McLogicCode.Pass_BuySpendTime, c => Spend(c, 100, McErrorCode.Pass_BuySpendTimeNotEnough));
            On(McLogicCode.Pass_BuySpendStep, c => Spend(c, 50, McErrorCode.Pass_BuySpendStepNotEnough));
            On(McLogicCode.Pass_BuyArchiveSlot, c =>
            {
                string mc = c.Str("mcname") ?? "";
                int slots = ArchiveSlots(c.User, mc);
                if (c.User.Gold < 100 || slots >= 9)
                {
                    c.Fail(McErrorCode.Pass_GoldNotEnough);
                    return;
                }
                c.User.Gold -= 100;
                c.User.ArchiveSlots[mc] = slots + 1;
            });
            On(McLogicCode.Pass_AddOrUpdateArchive, c =>
            {
                DtoBoth_McArchive archive = c.Body<DtoBoth_McArchive>();
                if (archive == null || archive.McName == null)
                {
                    c.Fail(RyErrorCode.Common_DtoNull);
                    return;
                }
                List<DtoBoth_McArchive> list;
                if (!c.User.Archives.TryGetValue(archive.McName, out list))
                {
                    list = new List<DtoBoth_McArchive>();
                    c.User.Archives[archive.McName] = list;
                }
                list.RemoveAll(a => a.SlotIndex == archive.SlotIndex);
                list.Add(archive);
            });
            On(McLogicCode.Pass_ArchiveQuery, c =>
            {
                string mc = c.Str("mcname") ?? "";
                List<DtoBoth_McArchive> list;
                c.User.Archives.TryGetValue(mc, out list);
                c.Ok((list ?? new List<DtoBoth_McArchive>()).OrderBy(a => a.SlotIndex).ToList());
                c.Pair("slotCount", ArchiveSlots(c.User, mc));
            });

            On(McLogicCode.Item_GetAllItem, c => c.Ok(AllItems(c.State, c.User)));
            On(McLogicCode.Item_AdminGetAllItem, c => c.Fail(McErrorCode.Item_NotAdmin));
            On(McLogicCode.Item_Use, c =>
            {
                DtoItem dto = c.Body<DtoItem>();
                DtoItem item = dto == null ? null : c.User.Items.FirstOrDefault(i => i.Id == dto.Id || i.ItemID == dto.ItemID);
                if (item == null || item.Count <= 0)
                {
                    c.Fail(McErrorCode.Item_DontExit);
                    return;
                }
                string[] row;
                c.State.ItemTable.TryGetValue(item.ItemID, out row);
                string type = row == null ? "" : row[0];
                if (type == "McExperienceCard" || type == "McItem")
                {
                    if (c.User.OwnedMc.Contains(row[1]))
                    {
                        c.Fail(McErrorCode.Item_OwnedMcAlready);
                        return;
                    }
                    c.User.OwnedMc.Add(row[1]);
                }
                else if (type == "McSkin" || type == "McSkinExperienceCard")
                {
                    // 皮肤体验卡的 ItemExtra 为 "时长,皮肤ID"
                    int skinId = int.Parse(row[2].Split(',').Last());
                    if (c.User.OwnSkins.Any(s => s.SkinID == skinId))
                    {
                        c.Fail(McErrorCode.Item_OwnedMcSkinAlready);
                        return;
                    }
                    c.User.OwnSkins.Add(new DtoOwnMcSkinItem { SkinID = skinId, McName = row[1], isRealOwn = true, Id = c.State.NextId++, TimeLimitLine = "" });
                }
                item.Count--;
                if (item.Count == 0)
                {
                    c.User.Items.Remove(item);
                }
                c.Ok(AllItems(c.State, c.User));
            });
            On(McLogicCode.Item_BuyInvisibleItem, c =>
            {
                int itemId = c.Int("itemID");
                string itemType = c.Str("itemType") ?? "";
                string extra = c.Str("itemExtra") ?? "";
                DtoItemPrice price = c.State.ItemPrices.FirstOrDefault(p => p.ItemID == itemId);
                DtoMcInfo mcInfo = c.State.McInfos.FirstOrDefault(m => m.McName == extra);
                int gold = price == null ? 0 : price.Price_Gold;
                int intellect = price == null ? 0 : price.Price_Intellect;
                if (itemType == "McItem" && mcInfo != null)
                {
                    gold = 0;
                    intellect = mcInfo.Price;
                }
                List<DtoOwnInvisibleItem> owned = itemType == "HeadRing" ? c.User.OwnRings : c.User.OwnHeads;
                if (itemType == "McItem" ? c.User.OwnedMc.Contains(extra)
                    : itemType == "McSkin" ? c.User.OwnSkins.Any(s => s.SkinID.ToString() == extra) : owned.Any(i => i.Content == extra))
                {
                    c.Fail(itemType == "McItem" ? McErrorCode.Item_OwnedMcAlready
                        : itemType == "McSkin" ? McErrorCode.Item_OwnedMcSkinAlready : McErrorCode.Item_OwnedHeadAlready);
                    return;
                }
                if (c.User.Gold < gold)
                {
                    c.Fail(RyErrorCode.Common_GoldNotEnought);
                    return;
                }
                if (c.User.Intellect < intellect)
                {
                    c.Fail(RyErrorCode.Common_IntellectNotEnought);
                    return;
                }
                c.User.Gold -= gold;
                c.User.Intellect -= intellect;
                if (itemType == "McSkin")
                {
                    c.User.OwnSkins.Add(new DtoOwnMcSkinItem { SkinID = int.TryParse(extra, out int skin) ? skin : itemId, McName = c.Str("mcName") ?? "", isRealOwn = true, Id = c.State.NextId++, TimeLimitLine = "" });
                    c.Ok(new Dto_AfterUseInvisibleItem_Skin { OwnSkinList = { c.User.OwnSkins }, UserExtend = c.State.Extend(c.User) });
                    return;
                }
                List<DtoOwnInvisibleItem> list = owned;
                if (itemType == "McItem")
                {
                    c.User.OwnedMc.Add(extra);
                    list = OwnMcItems(c.State, c.User);
                }
                else
                {
                    list.Add(new DtoOwnInvisibleItem { Content = extra, isRealOwn = true, Id = c.State.NextId++, TimeLimitLine = "" });
                }
                c.Ok(new Dto_AfterUseInvisibleItem { OwnInvisibleList = { list }, UserExtend = c.State.Extend(c.User) });
            });
            On(McLogicCode.Item_UseInvisibleItem, c =>
            {
                int id = c.Int("itemID");
                string itemType = c.Str("itemType") ?? "";
                if (itemType == "McSkin")
                {
                    DtoOwnMcSkinItem skin = c.User.OwnSkins.FirstOrDefault(s => s.Id == id);
                    if (id != -1 && skin == null)
                    {
                        c.Fail(McErrorCode.Item_DontExit);
                        return;
                    }
                    // itemID -1 为原装皮肤，其 ID 为 (McId-1)*100
                    int mcId = c.Int("mcId");
                    c.User.CurrentSkins[mcId] = skin == null ? (mcId - 1) * 100 : skin.SkinID;
                    c.Ok(c.State.Extend(c.User));
                    return;
                }
                List<DtoOwnInvisibleItem> list = itemType == "HeadRing" ? c.User.OwnRings : c.User.OwnHeads;
                DtoOwnInvisibleItem own = list.FirstOrDefault(i => i.Id == id);
                if (own == null)
                {
                    c.Fail(McErrorCode.Item_DontExit);
                    return;
                }
                if (list == c.User.OwnRings)
                {
                    c.User.AvatarBox = own.Content;
                }
                else
                {
                    c.User.HeadImage = own.Content;
                }
                c.Ok(c.State.Extend(c.User));
            });
            On(McLogicCode.Item_SellToSystem, c =>
            {
                int itemId = c.Int("ItemID");
                DtoItem item = c.User.Items.FirstOrDefault(i => i.ItemID == itemId && i.Count > 0);
                if (item == null)
                {
                    c.Fail(McErrorCode.Item_SellNoItem);
                    return;
                }
                DtoItemPrice price = c.State.ItemPrices.FirstOrDefault(p => p.ItemID == itemId);
                c.User.Gold += price == null ? 0 : price.Sell_Gold;
                c.User.Intellect += price == null ? 0 : price.Sell_Intellect;
                if (--item.Count == 0)
                {
                    c.User.Items.Remove(item);
                }
                c.Ok(new Dto_AfterSellItemUpdateList { UserExtend = c.State.Extend(c.User), OwnItemList = { c.User.Items } });
            });

            On(McLogicCode.Shop_Exchange, c =>
            {
                DtoExchangeRecord record = c.State.ExchangeRecords.FirstOrDefault(r => r.Id == c.Int("id"));
                if (record == null)
                {
                    c.Fail(RyErrorCode.Common_DtoNull);
                    return;
                }
                UserRecord u = c.User;
                string type = record.ExchangeType;
                if (type.StartsWith("Rmb") || type.StartsWith("Usd"))
                {
                    // 人民币/美元兑换只有支付确认后才发货
                    if (PayAnswer != PayAnswer.Paid)
                    {
                        c.Fail(McErrorCode.WxPay_WaitingWXNotify);
                        return;
                    }
                }
                else if (u.Intellect < record.SourceCount)
                {
                    c.Fail(McErrorCode.Shop_IntellectNotEnough);
                    return;
                }
                else
                {
                    u.Intellect -= record.SourceCount;
                }
                if (type.EndsWith("Gold"))
                {
                    u.Gold += record.TargetCount;
                    DailyDone(u, "BuyGold");
                }
                else if (type.EndsWith("Stamina"))
                {
                    u.Stamina += record.TargetCount;
                    DailyDone(u, "BuyStamina");
                }
                else
                {
                    u.Intellect += record.TargetCount;
                }
                c.Ok(c.State.Extend(u));
            });

            On(McLogicCode.WxPay_RequestVerifyOrder, c =>
            {
                if (!c.Bool("PayStageCode"))
                {
                    return; // 客户端上报的支付错误：记下即可
                }
                if (PayAnswer != PayAnswer.Paid)
                {
                    c.Fail(McErrorCode.WxPay_WaitingWXNotify);
                    return;
                }
                DtoExchangeRecord record = c.State.ExchangeRecords.First(r => r.ExchangeType == ExchangeType.RmbToIntellect.ToString());
                c.User.Intellect += record.TargetCount;
                c.User.BeenLifeFirstPay = true;
                var goods = new DtoSeenGoods { ID = c.State.NextId++, GoodsID = record.Id, PayType = "WEI_XIN" };
                c.User.GoodsToSee.Add(goods);
                c.Ok(goods);
            });
            On(McLogicCode.WxPay_HaveSeenOrders, c =>
            {
                List<DtoSeenGoods> seen = c.Body<List<DtoSeenGoods>>() ?? new List<DtoSeenGoods>();
                c.User.GoodsToSee.RemoveAll(g => seen.Any(s => s.ID == g.ID));
                c.Ok(c.State.Extend(c.User));
            });
        }

        private static int ArchiveSlots(UserRecord u, string mc)
        {
            int slots;
            return u.ArchiveSlots.TryGetValue(mc, out slots) ? slots : ArchiveSlotsFree;
        }

        private static int PassesToday(UserRecord u)
        {
            return u.PassDay == DateTime.Now.Date ? u.PassCount : 0;
        }

        private void Spend(Call c, int gold, RyErrorCode notEnough)
        {
            if (c.User.Gold < gold)
            {
                c.Fail(notEnough);
                return;
            }
            c.User.Gold -= gold;
            c.Ok(c.State.Extend(c.User));
        }

        private static DtoItemListAndPriceList AllItems(ServerState s, UserRecord u)
        {
            return new DtoItemListAndPriceList
            {
                PriceList = { s.ItemPrices }, OwnItemList = { u.Items }, HeadList = { u.OwnHeads },
                McList = { OwnMcItems(s, u) }, HeadRingList = { u.OwnRings }, McSkinList = { u.OwnSkins }
            };
        }

        internal static List<DtoOwnInvisibleItem> OwnMcItems(ServerState s, UserRecord u)
        {
            // 三个免费魔方由客户端自己补进拥有列表（StaticItemData.ThreeFreeMc），这里只发其余的
            return u.OwnedMc.Where(m => !ServerState.FreeMcNames.Contains(m)).Select(m => new DtoOwnInvisibleItem { Content = m, isRealOwn = true, Id = s.McInfos.Where(i => i.McName == m).Select(i => i.Id).FirstOrDefault(), TimeLimitLine = "" }).ToList();
        }

        private static List<DtoResp_Mate> Mates(ServerState s, UserRecord me, string mc)
        {
            return s.Users.Values.Where(u => u.Id != me.Id && u.McStats.ContainsKey(mc) && u.McStats[mc].SelfBest > 0)
                .OrderBy(u => u.McStats[mc].SelfBest).Take(10)
                .Select((u, i) => new DtoResp_Mate
                {
                    UserName = u.UserName, McName = mc, NickName = u.NickName, Sex = u.Sex, Nationality = u.Nationality, WolrdRank = i + 1,
                    HeadImage = u.HeadImage, UserId = u.Id, SpendStep = u.McStats[mc].EndIndex, SpendTime = u.McStats[mc].SelfBest
                }).ToList();
        }

        /// <summary>过关：推进进度、记录成绩、发放奖励，答复 Pass_SendAward</summary>
        private void PassLevel(Call c, string mc, int levelIndex, bool dare, int spendTime, int spendStep, bool freePlay)
        {
            UserRecord u = c.User;
            ServerState s = c.State;
            int level = Math.Max(1, levelIndex);
            McProgress p = u.Progress(mc, dare ? 1 : 0);
            bool newLevel = level >= p.Max;
            p.Max = Math.Max(p.Max, level + 1);
            p.Current = level + 1;

            DtoResp_UserMcStat stat = u.Stat(mc);
            var others = s.Users.Values.Where(x => x.Id != u.Id && x.McStats.ContainsKey(mc) && x.McStats[mc].SelfBest > 0).ToList();
            int worldBest = others.Count == 0 ? int.MaxValue : others.Min(x => x.McStats[mc].SelfBest);
            var countryOthers = others.Where(x => x.Nationality == u.Nationality).ToList();
            int countryBest = countryOthers.Count == 0 ? int.MaxValue : countryOthers.Min(x => x.McStats[mc].SelfBest);
            bool breakWorld = spendTime > 0 && spendTime < worldBest;
            bool breakCountry = spendTime > 0 && spendTime < countryBest;
            if (spendTime > 0 && (stat.SelfBest == 0 || spendTime < stat.SelfBest))
            {
                stat.SelfBest = spendTime;
                stat.EndIndex = spendStep;
            }
            bool breakWorldAverage = false, breakCountryAverage = false;
            if (spendTime > 0)
            {
                // 平均成绩：最近 5 次用时的平均，保留最好的一次
                List<int> times;
                if (!u.SolveTimes.TryGetValue(mc, out times))
                {
                    times = new List<int>();
                    u.SolveTimes[mc] = times;
                }
                times.Add(spendTime);
                if (times.Count > AverageOf)
                {
                    times.RemoveAt(0);
                }
                int average = (int)times.Average();
                if (stat.AverageBest == 0 || average < stat.AverageBest)
                {
                    stat.AverageBest = average;
                    var averages = others.Where(x => x.McStats[mc].AverageBest > 0).ToList();
                    breakWorldAverage = averages.Count == 0 || average < averages.Min(x => x.McStats[mc].AverageBest);
                    var countryAverages = averages.Where(x => x.Nationality == u.Nationality).ToList();
                    breakCountryAverage = countryAverages.Count == 0 || average < countryAverages.Min(x => x.McStats[mc].AverageBest);
                }
            }
            if (dare)
            {
                stat.DarePlayCount++;
                stat.DareVictoryCount++;
            }
            if (breakWorld)
            {
                stat.BreakWorldRecord++;
                // 玩家动态：打破世界纪录即成为该魔方排行榜第一名，其他玩家在下一次循环更新时看到
                string name = "$%" + u.NickName;
                s.RuntimeNotice = new DtoRuntimeNotice
                {
                    Title = "Chinese~{0}打破了世界纪录" + name + "##English~{0} broke a world record" + name,
                    Content = "Chinese~{0}成为了魔方排行榜的第一名" + name + "##English~{0} took first place on the puzzle ranking" + name,
                    UserId = u.Id, UserName = u.UserName, NickName = u.NickName, HeadImage = u.HeadImage, PngHeadMd5 = ""
                };
            }
            if (breakCountry)
            {
                stat.BreakCountryRecord++;
            }

            int oldLevel = u.ExpLevel;
            string oldTitle = ServerState.LevelTitle(u.LevelScore);
            int left = DailyAwardCap - PassesToday(u);
            var result = new DtoResp_PassLevelResult { MateList = { dare ? Mates(s, u, mc) : new List<DtoResp_Mate>() } };
            int levelAward = 0;
            if (!freePlay && left > 0)
            {
                result.GoldAward = 10 + 2 * level;
                result.IntellectAward = level % 5 == 0 ? 1 : 0;
                result.ExpAward = 5 + level;
                levelAward = dare ? 10 * level : 0;
                u.Gold += result.GoldAward;
                u.Intellect += result.IntellectAward;
                u.Exp += result.ExpAward;
                u.LevelScore += levelAward;
                if (u.PassDay != DateTime.Now.Date)
                {
                    u.PassDay = DateTime.Now.Date;
                    u.PassCount = 0;
                }
                u.PassCount++;
                left--;
            }
            if (!dare && newLevel)
            {
                DailyDone(u, "PassNewClassicLevel");
            }
            foreach (DtoTaskDay task in u.TaskDays.Where(t => t.IsCompleted == 0))
            {
                task.CompleteCount++;
                task.IsCompleted = task.CompleteCount >= task.NeedCompleteCount ? 1 : 0;
            }
            string title = ServerState.LevelTitle(u.LevelScore);
            c.Ok(result);
            c.Fail(McErrorCode.Pass_SendAward);
            c.Pair("newLevel", u.ExpLevel != oldLevel ? u.ExpLevel.ToString() : "noup").Pair("newTitle", title != oldTitle ? title : "noup")
                .Pair("breakCountryBest", breakCountry).Pair("breakCountryAverageBest", breakCountryAverage).Pair("breakWorldBest", breakWorld)
                .Pair("breakWorldAverageBest", breakWorldAverage).Pair("residueGoldCount", left).Pair("residueExpCount", left)
                .Pair("residueIntellectCount", left).Pair("residueScoreCount", left).Pair("levelAward", levelAward)
                .Pair("levelScore", u.LevelScore - levelAward).Pair("levelTitle", title);
        }
    }
}
