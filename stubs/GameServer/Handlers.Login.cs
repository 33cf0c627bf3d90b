// Stand-in for the game's server: start chain (Login_*, Guide_*, Loop_Update, Heartbeat_Alive).
using System;
using System.Collections.Generic;
using System.Linq;
using Com.Dorvilio.Model;
using Share_mc.Protocol;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace GameServer
{
    public partial class McServer
    {
        private void RegisterLogin()
        {
            OnAnonymous(McLogicCode.Login_ConfigByServer, c =>
            {
                c.Pair("isOpenThridAccount", c.State.IsOpenThridAccount).Pair("loopUpdateGap", c.State.LoopUpdateGap);
            });
            OnAnonymous(McLogicCode.Login_Notice, c => c.Ok(c.State.Notices.OrderByDescending(n => n.Weight).ToList()));
            OnAnonymous(McLogicCode.Login_NewVersionContent, c =>
            {
                c.Ok(c.State.NewVersionContent);
                c.Pair("new_version", c.State.RequiredVersionId);
            });
            OnAnonymous(McLogicCode.Login_Register, c =>
            {
                DtoAccount account = c.Body<DtoAccount>();
                if (account == null || string.IsNullOrEmpty(account.UserName) || string.IsNullOrEmpty(account.Password))
                {
                    c.Fail(McErrorCode.LOGIN_ACCOUNT_PASSWORD_NULL);
                }
                else if (c.State.FindByName(account.UserName) != null)
                {
                    c.Fail(McErrorCode.LOGIN_ACCOUNT_REGISTERED);
                }
                else
                {
                    c.State.CreateUser(account.UserName.ToLowerInvariant(), account.Password, null);
                }
            });
            OnAnonymous(McLogicCode.Login_Login, c =>
            {
                DtoAccount account = c.Body<DtoAccount>();
                if (account == null)
                {
                    c.Fail(McErrorCode.LOGIN_ACCOUNT_PASSWORD_NULL);
                    return;
                }
                UserRecord user;
                if (account.IsThird)
                {
                    // 第三方账号：只凭平台 userID 识别，首次登录即建号
                    user = c.State.Users.Values.FirstOrDefault(u => u.IsThird && u.ThirdToken == account.ThirdToken);
                    if (user == null)
                    {
                        user = c.State.CreateUser(account.ThirdChanelType + "_" + account.ThirdToken, "", null);
                        user.IsThird = true;
                        user.ThirdToken = account.ThirdToken;
                    }
                    c.Ok(new DtoS_UserInfo { UserId = user.Id });
                }
                else
                {
                    user = c.State.FindByName(account.UserName ?? "");
                    if (user == null)
                    {
                        c.Fail(McErrorCode.LOGIN_ACCOUNT_DONT_EXIST);
                        return;
                    }
                    if (user.Password != account.Password)
                    {
                        c.Fail(McErrorCode.LOGIN_ACCOUNT_DONT_MATCH);
                        return;
                    }
                }
                c.NewToken = c.State.NewSession(user);
            });
            OnAnonymous(McLogicCode.Login_OffLine, c =>
            {
                if (c.User != null)
                {
                    c.State.Sessions.Where(kv => kv.Value == c.User.Id).Select(kv => kv.Key).ToList().ForEach(t => c.State.Sessions.Remove(t));
                }
            });
            On(McLogicCode.Login_EnterGame, c => c.Ok(EnterGame(c.State, c.User)));
            On(McLogicCode.Heartbeat_Alive, c => { });
            On(McLogicCode.Loop_Update, c => c.Ok(LoopUpdate(c.State, c.User, c.Bool("isUserNotice"))));
            On(McLogicCode.Guide_CompleteData, c => c.Ok(new DtoGuideComplete
            {
                MainStatus = c.User.GuideMain, BillboardStatus = c.User.GuideBillboard, FriendStatus = c.User.GuideFriend
            }));
            On(McLogicCode.Guide_Update, c =>
            {
                string key = c.Str("key") ?? "";
                if (key == "Main")
                {
                    c.User.GuideMain = "true";
                    if (!c.User.IsGetGuideAward)
                    {
                        c.User.IsGetGuideAward = true;
                        c.User.Gold += 100;
                    }
                }
                else if (key == "Billboard")
                {
                    c.User.GuideBillboard = "true";
                }
                else if (key == "Friend")
                {
                    c.User.GuideFriend = "true";
                }
                c.Ok(c.State.Extend(c.User));
            });
            On(McLogicCode.Guide_Reset, c =>
            {
                c.User.GuideMain = c.User.GuideBillboard = c.User.GuideFriend = "false";
            });
        }

        internal static DtoEnterGame EnterGame(ServerState s, UserRecord u)
        {
            var reward = new DtoCheckInReward
            {
                First = "10,gold", Second = "2,intellect", Third = "20,gold", Fourth = "5,intellect", Fifth = "50,gold", Sixth = "5,intellect", Seventh = "200,gold"
            };
            return new DtoEnterGame
            {
                DtoUserExtend = s.Extend(u),
                DtoCheckInReward = reward,
                DtoCheckInStatus = new DtoCheckInStatus { LastChinkIn = u.LastCheckInYear == DateTime.Now.Year ? u.LastCheckInDay : -1, CheckInCount = u.CheckInCount },
                DtoExchangeRecordList = { s.ExchangeRecords },
                DtoMailList = { u.Mails },
                CurrentSkinList = "{\"CurrentSkinList\":[" + string.Join(",", u.CurrentSkins.Select(k => "{\"McId\":" + k.Key + ",\"CurrentSkinId\":" + k.Value + "}")) + "]}",
                OtherUserQuery = new DtoResp_OtherUserQuery { IsGetGuideAward = u.IsGetGuideAward },
                CurrentPeriod = new DtoReq_CurrentPeriod
                {
                    StartIndex = 1, EndIndex = 1, StartDesc = DateTime.Now.ToString("yyyy-MM-01"), EndDesc = DateTime.Now.ToString("yyyy-MM-") + DateTime.DaysInMonth(DateTime.Now.Year, DateTime.Now.Month),
                    PeriodIl8nList = new DtoIl8nDatNodeList
                    {
                        Il8NNodeList = { new DtoIl8nNode { Il8nType = "Chinese", Il8nContent = "第1赛季" }, new DtoIl8nNode { Il8nType = "English", Il8nContent = "Season 1" } }
                    }
                },
                NationalityList = { Enum.GetNames(typeof(NationalityType)) },
                UserInfoStatistics = s.Statistics(u),
                McInfos = { s.McInfos },
                OwnedMcList = { u.OwnedMc },
                UserItems = { u.UserItems, TranscribeCountItem(u) },
                CustomFormulaFreeCountContent = FreeContent(u)
            };
        }

        /// <summary>买来的录制次数：客户端从 UserItems 的 TranscribeCount 读取（AdditionalRemark 为剩余次数）</summary>
        private static IEnumerable<DtoUserItem> TranscribeCountItem(UserRecord u)
        {
            if (u.ChargeTranscribeCount > 0)
            {
                yield return new DtoUserItem { ItemName = "TranscribeCount", GetDate = "", OverDate = "", AdditionalRemark = u.ChargeTranscribeCount.ToString() };
            }
        }

        internal static DtoCustomFormulaFreeContent FreeContent(UserRecord u)
        {
            return new DtoCustomFormulaFreeContent { FreeCountRest = u.FreeTranscribeCount, Intellect = 5, Gold = 100 };
        }

        internal static DtoLoopUpdate LoopUpdate(ServerState s, UserRecord u, bool isUserNotice)
        {
            s.RefreshQuests(u);
            return new DtoLoopUpdate
            {
                FriendData = { u.Friends.Select(s.Find).Where(f => f != null).Select(s.Friend) },
                FriendApplyData = { u.FriendApplies.Select(s.Find).Where(f => f != null).Select(s.Friend) },
                FightQueryResult = FightQuery(s, u),
                TaskDayData = { u.TaskDays },
                MailData = { u.Mails },
                UserExtend = s.Extend(u),
                RuntimeNotice = isUserNotice ? s.RuntimeNotice : ServerState.NoNotice,
                FriendRecommend = { Recommend(s, u).Select(s.Friend) },
                BillboardWorldSelf = WorldSelf(s, u),
                FightHistroy = { FightHistory(s, u) },
                UserItems = { u.UserItems },
                GetGoodsList = { u.GoodsToSee },
                isIOSReviewing = false,
                Tips = s.Tips,
                DailyQuestFinishList = { u.DailyQuests },
                FlashQuestFinishList = { u.FlashQuests },
                GrowUpQuestAboutMcList = { u.GrowUpQuests },
                GrowUpQuestReachLevel = { ReachLevel(u) },
                ActivityInfoList = { s.Activities.Select(a => new DtoActivityInfo
                {
                    ActivityName = a.ActivityName, ActivityDeac = a.ActivityDeac, McName = a.McName, BeginTime = a.BeginTime, EndTime = a.EndTime, ActivityID = a.ActivityID, ActivityTexture = a.ActivityTexture,
                    ActivityQuestList = { u.ActivityQuests.Where(q => q.ActivityID == a.ActivityID) }
                }) },
                SystemMailList = new DtoSystemMailList { SystemMails = { u.SystemMails } },
                BeenLifeFirstPay = u.BeenLifeFirstPay,
                ItemPriceList = { s.ItemPrices },
                OwnMcList = { OwnMcItems(s, u) },
                OwnMcSkinList = { u.OwnSkins },
                OwnHeadList = { u.OwnHeads }
            };
        }

        internal static List<UserRecord> Recommend(ServerState s, UserRecord u)
        {
            return s.Users.Values.Where(x => x.Id != u.Id && !u.Friends.Contains(x.Id) && !x.FriendApplies.Contains(u.Id)).Take(10).ToList();
        }
    }
}
