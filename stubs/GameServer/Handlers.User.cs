// Stand-in for the game's server: User_*, UserInfoStatistics_*, CustomHead_*, CheckIn_CheckIn, Feedback_Submit.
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
        /// <summary>重置密码的验证码：userId -> (code, 发出时间)</summary>
        public readonly Dictionary<int, KeyValuePair<string, DateTime>> ResetCodes = new Dictionary<int, KeyValuePair<string, DateTime>>();

        private void RegisterUser()
        {
            On(McLogicCode.User_GetUserExtend, c => c.Ok(c.State.Extend(c.User)));
            On(McLogicCode.User_UpdateStamina, c => c.Ok(c.State.Extend(c.User)));
            OnAnonymous(McLogicCode.User_RequestReset, c =>
            {
                DtoRequestReset dto = c.Body<DtoRequestReset>();
                UserRecord user = dto == null ? null : c.State.FindByName(dto.Username ?? "");
                if (user == null)
                {
                    c.Fail(McErrorCode.USER_DONT_EXIST);
                    return;
                }
                if (string.IsNullOrEmpty(user.Email) || !string.Equals(user.Email, dto.Email, StringComparison.OrdinalIgnoreCase))
                {
                    c.Fail(RyErrorCode.Common_EmailError);
                    return;
                }
                KeyValuePair<string, DateTime> last;
                if (ResetCodes.TryGetValue(user.Id, out last) && (DateTime.Now - last.Value).TotalSeconds < 60)
                {
                    c.Fail(RyErrorCode.Common_ResetTooMuch);
                    return;
                }
                ResetCodes[user.Id] = new KeyValuePair<string, DateTime>(new Random().Next(100000, 999999).ToString(), DateTime.Now);
                // 没有邮件服务：把要发出的邮件写到服务器的控制台
                Out.WriteLine("[GameServer] mail to " + user.Email + " for " + user.UserName + ": reset code " + ResetCodes[user.Id].Key);
                c.Pair("username", user.UserName);
            });
            OnAnonymous(McLogicCode.User_ResetPassword, c =>
            {
                DtoResetPassword dto = c.Body<DtoResetPassword>();
                UserRecord user = dto == null ? null : c.State.FindByName(dto.UserName ?? "");
                KeyValuePair<string, DateTime> code;
                if (user == null)
                {
                    c.Fail(McErrorCode.USER_DONT_EXIST);
                }
                else if (!ResetCodes.TryGetValue(user.Id, out code) || code.Key != dto.ResetVerify)
                {
                    c.Fail(RyErrorCode.Common_VerifyCodeError);
                }
                else if ((DateTime.Now - code.Value).TotalMinutes > 30)
                {
                    c.Fail(RyErrorCode.Common_VerifyCodeExpired);
                }
                else
                {
                    user.Password = dto.NewPassword;
                    ResetCodes.Remove(user.Id);
                }
            });
            On(McLogicCode.User_InfoSubmit, c =>
            {
                DtoUserSubmit dto = c.Body<DtoUserSubmit>();
                if (dto != null)
                {
                    c.User.Sex = dto.SexText ?? "";
                    c.User.Age = dto.Age.ToString();
                    c.User.Nationality = string.IsNullOrEmpty(dto.Nationality) ? c.User.Nationality : dto.Nationality;
                    FlashDone(c.User, 4);
                }
                c.Ok(c.State.Extend(c.User));
            });
            On(McLogicCode.User_EmailSubmit, c =>
            {
                string email = c.Str("email") ?? "";
                if (c.State.Users.Values.Any(u => u.Id != c.User.Id && string.Equals(u.Email, email, StringComparison.OrdinalIgnoreCase)))
                {
                    c.Fail(McErrorCode.USER_EMAIL_Binded);
                    return;
                }
                c.User.Email = email;
                FlashDone(c.User, 1);
                c.Ok(c.State.Extend(c.User));
            });
            On(McLogicCode.User_NationalitySubmit, c => c.User.Nationality = c.Str("nationality") ?? c.User.Nationality);
            On(McLogicCode.User_NickNameSubmit, c =>
            {
                string nick = c.Str("nickname") ?? "";
                if (nick.Length == 0 || c.State.Users.Values.Any(u => u.Id != c.User.Id && u.NickName == nick))
                {
                    c.Fail(McErrorCode.User_NickNameExist);
                    return;
                }
                c.User.NickName = nick;
                FlashDone(c.User, 3);
                c.Ok(c.State.Extend(c.User));
            });
            On(McLogicCode.User_UpdateHead, c =>
            {
                c.User.HeadImage = c.Str("head") ?? c.User.HeadImage;
                FlashDone(c.User, 2);
            });
            On(McLogicCode.User_GetNewPlayerGift, c =>
            {
                DtoUserItem gift = c.User.UserItems.FirstOrDefault(i => i.ItemName == "NewPlayerGift");
                if (gift == null)
                {
                    c.Fail(McErrorCode.USER_UnGetNewPlayerGift_DontExists);
                    return;
                }
                c.User.UserItems.Remove(gift);
                c.User.Gold += 500;
                c.User.Intellect += 20;
                c.User.Stamina += 20;
                c.Ok(c.State.Extend(c.User));
            });
            On(McLogicCode.User_BackToThridHead, c =>
            {
                if (!c.User.IsThird)
                {
                    c.Fail(McErrorCode.User_NotThirdAccount);
                    return;
                }
                c.User.HeadImage = "";
            });
            On(McLogicCode.User_SetClassicPopMcDescShowState, c =>
            {
                string mc = c.Str("mcName") ?? "";
                Dto_ClassicMcIntroduceState state;
                if (!c.User.IntroduceStates.TryGetValue(mc, out state))
                {
                    state = new Dto_ClassicMcIntroduceState { McName = mc };
                    c.User.IntroduceStates[mc] = state;
                }
                if (c.Str("introduce") != null)
                {
                    state.McIntroduce = c.Bool("introduce");
                }
                if (c.Str("solveidea") != null)
                {
                    state.McSolveIdea = c.Bool("solveidea");
                }
            });
            On(McLogicCode.UserInfoStatistics_GetUserStatistics, c => c.Ok(c.State.Statistics(c.User)));
            On(McLogicCode.UserInfoStatistics_GetTargetStatistics, c =>
            {
                UserRecord target = c.State.FindByNick(c.Str("nickname") ?? "");
                if (target == null)
                {
                    c.Fail(McErrorCode.Stat_RecordDontExist);
                    return;
                }
                DailyDone(c.User, "SeeOtherVisitingCard");
                c.Ok(new DtoOtherUserStat { UserExtend = c.State.Extend(target), UserInfoStat = c.State.Statistics(target) });
            });
            On(McLogicCode.CustomHead_GetAllHeadBinarys, c =>
            {
                DtoC_HeadInfoList dto = c.Body<DtoC_HeadInfoList>();
                var infos = new List<DtoC_HeadLengInfo>();
                var bytes = new List<byte>();
                foreach (int id in dto == null || dto.UserIdList == null ? new List<int>() : dto.UserIdList)
                {
                    UserRecord u = c.State.Find(id);
                    if (u != null && u.CustomHead != null)
                    {
                        infos.Add(new DtoC_HeadLengInfo { UserId = id, Length = u.CustomHead.Length });
                        bytes.AddRange(u.CustomHead);
                    }
                }
                c.Ok(new Dto_HeadRespInfo { HeadLengInfos = { infos }, HeadInfosBytes = bytes.ToArray() });
            });
            On(McLogicCode.CustomHead_Update, c =>
            {
                // 服务器不去下载第三方头像地址：只有已保存过的头像才能返回
                if (c.User.CustomHead == null)
                {
                    c.Fail(RyErrorCode.Common_DtoNull);
                    return;
                }
                c.Resp.binaryMessage = c.User.CustomHead;
            });
            On(McLogicCode.CheckIn_CheckIn, c =>
            {
                DateTime today = DateTime.Now;
                UserRecord u = c.User;
                if (u.LastCheckInYear == today.Year && u.LastCheckInDay == today.DayOfYear)
                {
                    c.Fail(McErrorCode.CheckIn_TodayYet);
                    return;
                }
                u.CheckInCount = u.CheckInCount >= 7 ? 1 : u.CheckInCount + 1;
                u.LastCheckInDay = today.DayOfYear;
                u.LastCheckInYear = today.Year;
                DtoCheckInReward reward = EnterGame(c.State, u).DtoCheckInReward;
                string[] awards = { reward.First, reward.Second, reward.Third, reward.Fourth, reward.Fifth, reward.Sixth, reward.Seventh };
                string[] parts = awards[u.CheckInCount - 1].Split(',');
                if (parts[1] == "gold")
                {
                    u.Gold += int.Parse(parts[0]);
                }
                else
                {
                    u.Intellect += int.Parse(parts[0]);
                }
                c.Ok(c.State.Extend(u));
            });
            On(McLogicCode.Feedback_Submit, c =>
            {
                c.User.Feedbacks.Add(c.Str("feedbackContent") ?? "");
                c.Ok(c.State.Extend(c.User));
            });
        }

        /// <summary>每日任务进度 +1，达到目标即为完成</summary>
        internal static void DailyDone(UserRecord u, string type)
        {
            foreach (DtoDailyQuest q in u.DailyQuests.Where(q => q.DailyQuestType == type && q.Status == QuestStatus.NotFinish))
            {
                q.ProgessNum++;
                if (q.ProgessNum >= q.TargetNum)
                {
                    q.Status = QuestStatus.Finish;
                }
            }
        }

        /// <summary>一次性任务完成（1 绑定邮箱 2 换头像 3 改昵称 4 提交资料）</summary>
        internal static void FlashDone(UserRecord u, int questId)
        {
            foreach (DtoQuestInfo q in u.FlashQuests.Where(q => q.QuestId == questId && q.Status == QuestStatus.NotFinish))
            {
                q.FinishCount++;
                q.Status = QuestStatus.Finish;
            }
        }
    }
}
