// Stand-in for the game's server: Mail_*, SystemMail_*, Friend_*, Billboard_*, Fight_* (asynchronous challenges).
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
        private const int SystemMailUnRead = 1;
        private const int SystemMailBeenRead = 2;

        private void RegisterSocial()
        {
            // ---- 玩家邮件：GetStatus 0 未读，1 物品已领取，2 已读 ----
            On(McLogicCode.Mail_AllMailData, c => c.Ok(c.User.Mails.ToList()));
            On(McLogicCode.Mail_SendMail, c =>
            {
                DtoMail mail = c.Body<DtoMail>();
                UserRecord target = c.State.Find(c.Int("TargetID", -1)) ?? c.State.FindByNick(c.Str("TargetUserName") ?? (mail == null ? "" : mail.ReceiverNickName ?? ""));
                if (mail == null)
                {
                    c.Fail(McErrorCode.MAIL_SENDDATA_NULL);
                    return;
                }
                if (target == null)
                {
                    c.Fail(McErrorCode.USER_DONT_EXIST);
                    return;
                }
                UserRecord u = c.User;
                if (u.Gold < mail.GoldCount)
                {
                    c.Fail(RyErrorCode.Common_GoldNotEnought);
                    return;
                }
                if (u.Intellect < mail.IntellectCount)
                {
                    c.Fail(RyErrorCode.Common_IntellectNotEnought);
                    return;
                }
                c.State.RegenStamina(u);
                if (u.Stamina < mail.StaminaCount)
                {
                    c.Fail(McErrorCode.User_StaminaLess);
                    return;
                }
                u.Gold -= mail.GoldCount;
                u.Intellect -= mail.IntellectCount;
                u.Stamina -= mail.StaminaCount;
                target.Mails.Add(new DtoMail
                {
                    Id = c.State.NextId++, SenderNickName = u.NickName, ReceiverNickName = target.NickName, SendTime = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                    GetStatus = 0, GoldCount = mail.GoldCount, StaminaCount = mail.StaminaCount, IntellectCount = mail.IntellectCount,
                    ContentDesc = mail.ContentDesc ?? "", SenderHeadImage = u.HeadImage, Sex = u.Sex, SenderUserID = u.Id, Title = mail.Title ?? ""
                });
                if (mail.GoldCount + mail.StaminaCount + mail.IntellectCount > 0)
                {
                    DailyDone(u, "SendGift");
                }
                c.Ok(c.State.Extend(u));
            });
            On(McLogicCode.Mail_SendMailByAdmin, c => c.Fail(McErrorCode.SystemMail_NotAdmin));
            On(McLogicCode.Mail_SetMailBeenRead, c =>
            {
                DtoMail mail = c.User.Mails.FirstOrDefault(m => m.Id == c.Int("id"));
                if (mail == null)
                {
                    c.Fail(McErrorCode.MAIL_GET_NULL);
                    return;
                }
                if (mail.GetStatus == 0)
                {
                    mail.GetStatus = 2;
                }
            });
            On(McLogicCode.Mail_GetGoods, c =>
            {
                DtoMail mail = c.User.Mails.FirstOrDefault(m => m.Id == c.Int("id"));
                if (mail == null)
                {
                    c.Fail(McErrorCode.MAIL_GET_NULL);
                    return;
                }
                if (mail.GetStatus != 1)
                {
                    TakeMail(c.User, mail);
                }
                c.User.Mails.Remove(mail);
                c.Ok(c.State.Extend(c.User));
            });
            On(McLogicCode.Mail_AutoGetAllGoods, c =>
            {
                foreach (DtoMail mail in c.User.Mails.Where(m => m.GetStatus != 1 && m.GoldCount + m.IntellectCount + m.StaminaCount > 0))
                {
                    TakeMail(c.User, mail);
                }
                c.Ok(c.State.Extend(c.User));
            });
            On(McLogicCode.Mail_DeleteAllBeenRead, c => c.User.Mails.RemoveAll(m => m.GetStatus != 0));

            // ---- 系统邮件：Status 1 未读，2 已读 ----
            On(McLogicCode.SystemMail_BeenRead, c => SystemMail(c, m => m.Status = SystemMailBeenRead));
            On(McLogicCode.SystemMail_GetAward, c =>
            {
                SystemMail(c, m =>
                {
                    TakeSystemMail(c.State, c.User, m);
                    c.Ok(c.State.Extend(c.User));
                });
            });
            On(McLogicCode.SystemMail_AutoGet, c =>
            {
                foreach (DtoSystemMail m in c.User.SystemMails.Where(m => m.Status == SystemMailUnRead))
                {
                    TakeSystemMail(c.State, c.User, m);
                }
                c.Ok(c.State.Extend(c.User));
            });
            On(McLogicCode.SystemMail_DeleteSingleMail, c => SystemMail(c, m => c.User.SystemMails.Remove(m)));
            On(McLogicCode.SystemMail_DeleteBeenReadSystemMail, c => c.User.SystemMails.RemoveAll(m => m.Status == SystemMailBeenRead));

            // ---- 好友 ----
            On(McLogicCode.Friend_AllFriend, c => c.Ok(c.User.Friends.Select(c.State.Find).Where(f => f != null).Select(c.State.Friend).ToList()));
            On(McLogicCode.Friend_RecommendFriend, c => c.Ok(Recommend(c.State, c.User).Select(c.State.Friend).ToList()));
            On(McLogicCode.Friend_AllFriendApply, c => c.Ok(new DtoFriendApplyList
            {
                FriendApplyList = { c.User.FriendApplies.Select(c.State.Find).Where(f => f != null).Select(c.State.Friend) }
            }));
            On(McLogicCode.Friend_SeachFriend, c =>
            {
                string name = c.Str("targetNickName") ?? "";
                List<DtoFriend> found = c.State.Users.Values.Where(u => u.Id != c.User.Id && name.Length > 0 && u.NickName.Contains(name)).Select(c.State.Friend).ToList();
                if (found.Count == 0)
                {
                    c.Fail(McErrorCode.USER_DONT_EXIST);
                    return;
                }
                c.Ok(found);
            });
            On(McLogicCode.Friend_AddFriend, c =>
            {
                UserRecord target = c.State.FindByNick(c.Str("targetNickName") ?? "");
                if (target == null || target.Id == c.User.Id)
                {
                    c.Fail(McErrorCode.USER_DONT_EXIST);
                }
                else if (c.User.Friends.Contains(target.Id))
                {
                    c.Fail(McErrorCode.FRIEND_FRIENDS_EXIST);
                }
                else if (target.FriendApplies.Contains(c.User.Id))
                {
                    c.Fail(McErrorCode.FRIEND_APPLY_EXIST);
                }
                else
                {
                    target.FriendApplies.Add(c.User.Id);
                    DailyDone(c.User, "SendFriendApply");
                }
            });
            On(McLogicCode.Friend_DeleteFriend, c =>
            {
                UserRecord target = c.State.FindByNick(c.Str("targetNickName") ?? "");
                if (target == null || !c.User.Friends.Contains(target.Id))
                {
                    c.Fail(McErrorCode.FRIEND_FRIENDS_DONT_EXIST);
                    return;
                }
                c.User.Friends.Remove(target.Id);
                target.Friends.Remove(c.User.Id);
            });
            On(McLogicCode.Friend_AcceptApply, c =>
            {
                UserRecord sender = c.State.FindByNick(c.Str("sendNickName") ?? "");
                if (sender == null || !c.User.FriendApplies.Contains(sender.Id))
                {
                    c.Fail(McErrorCode.FriendaApplyDontExist);
                    return;
                }
                c.User.FriendApplies.Remove(sender.Id);
                if (c.User.Friends.Contains(sender.Id))
                {
                    c.Fail(McErrorCode.FRIEND_FRIENDS_EXIST);
                    return;
                }
                c.User.Friends.Add(sender.Id);
                sender.Friends.Add(c.User.Id);
                sender.FriendApplies.Remove(c.User.Id);
            });
            On(McLogicCode.Friend_RefuseApply, c =>
            {
                UserRecord sender = c.State.FindByNick(c.Str("sendNickName") ?? "");
                if (sender == null || !c.User.FriendApplies.Remove(sender.Id))
                {
                    c.Fail(McErrorCode.FriendaApplyDontExist);
                }
            });

            // ---- 异步挑战 ----
            On(McLogicCode.Fight_Enter, c => FightCost(c, null, false));
            On(McLogicCode.Fight_Sponsor, c =>
            {
                DtoFightSponsor dto = c.Body<DtoFightSponsor>();
                UserRecord accepter = dto == null ? null : c.State.FindByName(dto.AccepterUN ?? "") ?? c.State.FindByNick(dto.AccepterUN ?? "");
                if (accepter == null)
                {
                    c.Fail(McErrorCode.USER_DONT_EXIST);
                    return;
                }
                if (!FightCost(c, dto.McName, true))
                {
                    return;
                }
                UserRecord u = c.User;
                c.State.Fights.Add(new FightRecord
                {
                    Sponsor = dto,
                    Record = new DtoFightRecord
                    {
                        Id = c.State.NextId++, SponsorNickName = u.NickName, AccepterNickName = accepter.NickName, CreateDate = DateTime.Now.ToString("yyyy-MM-dd HH:mm:ss"),
                        SponsorSpendTime = dto.SponsorSpendTime, AcceptStatus = FightAcceptStatus.Defualt, McName = dto.McName ?? c.Str("McName") ?? "",
                        IsSucceed = false, SponsorHead = u.HeadImage, AcceptHead = accepter.HeadImage, AcceptSpendTime = 0, SponsorId = u.Id,
                        AccpeterId = accepter.Id, AccepterAvatarBox = accepter.AvatarBox, SponsorAvatarBox = u.AvatarBox, SponsorExpLevel = u.ExpLevel,
                        AccepterExpLevel = accepter.ExpLevel, SponsorRankScore = u.LevelScore, AccepteerRankScore = accepter.LevelScore
                    }
                });
                DailyDone(u, "SendFight");
                c.Ok(c.State.Extend(u));
            });
            On(McLogicCode.Fight_Accept, c =>
            {
                FightRecord fight = FindFight(c, c.Int("accepterId"));
                if (fight == null || !FightCost(c, fight.Record.McName, true))
                {
                    return;
                }
                fight.Record.AcceptStatus = FightAcceptStatus.Accept;
                DailyDone(c.User, "AcceptFight");
                c.Ok(c.State.Extend(c.User));
                c.Pair("InitPathList", fight.Sponsor.InitPathList ?? "");
            });
            On(McLogicCode.Fight_Refuse, c =>
            {
                FightRecord fight = FindFight(c, c.Int("accepterId"));
                if (fight != null)
                {
                    fight.Record.AcceptStatus = FightAcceptStatus.Refuse;
                }
            });
            On(McLogicCode.Fight_Quit, c =>
            {
                FightRecord fight = FindFight(c, c.Int("id"));
                if (fight != null)
                {
                    // 中途退出（或倒计时用完）按认输结算：发起者胜
                    Settle(c.State, fight.Record, true);
                }
                c.Ok(c.State.Extend(c.User));
            });
            On(McLogicCode.Fight_Completed, c =>
            {
                DtoFightCompleted dto = c.Body<DtoFightCompleted>();
                FightRecord fight = dto == null ? null : FindFight(c, dto.Id);
                if (fight == null)
                {
                    return;
                }
                DtoFightRecord r = fight.Record;
                r.AcceptSpendTime = dto.AccepterSpendTime;
                Settle(c.State, r, !dto.AccepterResult || dto.AccepterSpendTime >= r.SponsorSpendTime);
                c.Ok(new DtoFightResult
                {
                    SponsorNC = r.SponsorNickName, AccepterNC = r.AccepterNickName, SponsorSpendTime = r.SponsorSpendTime, AccepterSpendTime = r.AcceptSpendTime,
                    UserExtend = c.State.Extend(c.User), SponsorSId = r.SponsorId, AccepterId = r.AccpeterId
                });
            });
            On(McLogicCode.Fight_QueryRecord, c => c.Ok(FightQuery(c.State, c.User)));
            On(McLogicCode.Fight_Histroy, c => c.Ok(FightHistory(c.State, c.User)));
        }

        /// <summary>已结束（完成或被拒绝）的挑战，双方的历史记录</summary>
        internal static List<DtoFightRecord> FightHistory(ServerState s, UserRecord u)
        {
            return s.Fights.Select(f => f.Record).Where(r => (r.AcceptStatus == FightAcceptStatus.Completed || r.AcceptStatus == FightAcceptStatus.Refuse)
                && (r.SponsorId == u.Id || r.AccpeterId == u.Id)).ToList();
        }

        /// <summary>结算：IsSucceed 表示发起者胜（客户端据此给双方显示输赢）；胜者得双方所付智力减一（ViewFightFinish 的“获得奖励”）</summary>
        private static void Settle(ServerState s, DtoFightRecord r, bool sponsorWon)
        {
            r.AcceptStatus = FightAcceptStatus.Completed;
            r.IsSucceed = sponsorWon;
            UserRecord winner = s.Find(sponsorWon ? r.SponsorId : r.AccpeterId);
            if (winner != null)
            {
                winner.Intellect += FightInfo(s, r.McName).Min(i => i.FightIntellectExpend) * 2 - 1;
            }
        }

        /// <summary>该魔方的 DtoMcInfo；不带魔方名（Fight_Enter）时为全部魔方，按其中最低的消耗检查</summary>
        private static List<DtoMcInfo> FightInfo(ServerState s, string mcName)
        {
            List<DtoMcInfo> infos = s.McInfos.Where(i => i.McName == mcName).ToList();
            return infos.Count > 0 ? infos : s.McInfos;
        }

        internal static DtoFightQueryResult FightQuery(ServerState s, UserRecord u)
        {
            List<DtoFightRecord> open = s.Fights.Select(f => f.Record).Where(r => r.AcceptStatus != FightAcceptStatus.Completed && r.AcceptStatus != FightAcceptStatus.Refuse).ToList();
            return new DtoFightQueryResult
            {
                SponsorList = { open.Where(r => r.SponsorId == u.Id) },
                AccepterList = { open.Where(r => r.AccpeterId == u.Id) }
            };
        }

        private static FightRecord FindFight(Call c, int id)
        {
            FightRecord fight = c.State.Fights.FirstOrDefault(f => f.Record.Id == id && (f.Record.AccpeterId == c.User.Id || f.Record.SponsorId == c.User.Id));
            if (fight == null)
            {
                c.Fail(McErrorCode.Fight_RecordDontExist);
            }
            return fight;
        }

        /// <summary>挑战消耗：该魔方 DtoMcInfo 的 FightStaminaExpend 体力、FightIntellectExpend 智力；pay=false 时只检查</summary>
        private static bool FightCost(Call c, string mcName, bool pay)
        {
            List<DtoMcInfo> infos = FightInfo(c.State, mcName);
            int stamina = infos.Min(i => i.FightStaminaExpend), intellect = infos.Min(i => i.FightIntellectExpend);
            c.State.RegenStamina(c.User);
            if (c.User.Stamina < stamina)
            {
                c.Fail(McErrorCode.Fight_StaminaNotEnough);
                return false;
            }
            if (c.User.Intellect < intellect)
            {
                c.Fail(McErrorCode.Fight_IntellectNotEnough);
                return false;
            }
            if (pay)
            {
                c.User.Stamina -= stamina;
                c.User.Intellect -= intellect;
            }
            return true;
        }

        private static void TakeMail(UserRecord u, DtoMail mail)
        {
            u.Gold += mail.GoldCount;
            u.Intellect += mail.IntellectCount;
            u.Stamina += mail.StaminaCount;
            mail.GetStatus = 1;
        }

        private static void TakeSystemMail(ServerState s, UserRecord u, DtoSystemMail m)
        {
            if (m.Status != SystemMailUnRead)
            {
                return;
            }
            u.Exp += m.ExpAward;
            u.Gold += m.GoldAward;
            u.Intellect += m.IntellectAward;
            u.Stamina += m.StaminaAward;
            s.GiveItems(u, ServerState.ItemAwards(m.ExtraAward));
            m.Status = SystemMailBeenRead;
        }

        private static void SystemMail(Call c, Action<DtoSystemMail> action)
        {
            DtoSystemMail mail = c.User.SystemMails.FirstOrDefault(m => m.Id == c.Int("id"));
            if (mail == null)
            {
                c.Fail(McErrorCode.MAIL_GET_NULL);
                return;
            }
            action(mail);
        }
    }
}
