// Stand-in for the game's server: Billboard_* (world, friends, per puzzle, player level), computed from all users' records.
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
        /// <summary>排行榜最多列出的名次</summary>
        public const int BillboardSize = 50;

        private void RegisterBillboard()
        {
            On(McLogicCode.Billboard_WorldBillboardData, c => c.Ok(Board(ByNation(c.State, c.Str("Nationailty")).OrderByDescending(u => u.Exp).ThenBy(u => u.Id),
                c.User, c.State.Billboard)));
            On(McLogicCode.Billboard_UserLevelBillboardData, c => c.Ok(Board(ByNation(c.State, c.Str("Nationality")).OrderByDescending(u => u.LevelScore).ThenBy(u => u.Id),
                c.User, (u, rank) => new DtoUserLevelBillboard
                {
                    UserLevelType = ServerState.LevelTitle(u.LevelScore), UserLevelScore = u.LevelScore, NickName = u.NickName, Head = u.HeadImage,
                    UserId = u.Id, AvatarBox = u.AvatarBox, Rank = rank, UserExpLevel = u.ExpLevel, Nationality = u.Nationality, Sex = u.Sex
                })));
            On(McLogicCode.Billboard_McBillboardData, c =>
            {
                string mc = c.Str("mcname") ?? "";
                bool average = c.Bool("isAverageTime");
                Func<UserRecord, int> time = u => ServerState.McTime(u, mc, average);
                Func<UserRecord, int, DtoMcBillboard> row = (u, rank) => new DtoMcBillboard
                {
                    Exp = u.Exp, NickName = u.NickName, SpendTime = time(u), HeadImage = u.HeadImage, UserId = u.Id, ExpLevel = u.ExpLevel,
                    Sex = u.Sex, Nationality = u.Nationality, LevelScore = u.LevelScore, LevelTitle = ServerState.LevelTitle(u.LevelScore),
                    AvatarBox = u.AvatarBox, Rank = rank
                };
                List<UserRecord> ranked = ServerState.McRanked(ByNation(c.State, c.Str("Nationality")), mc, average);
                List<DtoMcBillboard> rows = ranked.Take(BillboardSize).Select(row).ToList();
                int mine = ranked.IndexOf(c.User);
                if (mine >= 0)
                {
                    // 客户端读法：自己的一行总是接在最后（榜内的自己仍在原位）；没有成绩则不列出
                    rows.Add(row(c.User, mine));
                }
                c.Ok(rows);
            });
        }

        /// <summary>循环更新里的世界排行（经验）与好友排行（自己和好友）</summary>
        internal static DtoBillboardWorldSelf WorldSelf(ServerState s, UserRecord u)
        {
            return new DtoBillboardWorldSelf
            {
                WorldBillboards = { Board(s.Users.Values.OrderByDescending(x => x.Exp).ThenBy(x => x.Id), u, s.Billboard) },
                SelfBillboards = { u.Friends.Select(s.Find).Where(f => f != null).Concat(new[] { u }).OrderByDescending(x => x.Exp).ThenBy(x => x.Id)
                    .Select(s.Billboard) }
            };
        }

        /// <summary>前 BillboardSize 名（Rank 从 0 起）；自己不在其中时排在最前，Rank = -1</summary>
        private static List<T> Board<T>(IEnumerable<UserRecord> ranked, UserRecord me, Func<UserRecord, int, T> row)
        {
            List<UserRecord> list = ranked.ToList();
            List<T> rows = list.Take(BillboardSize).Select(row).ToList();
            int mine = list.IndexOf(me);
            if (mine < 0 || mine >= BillboardSize)
            {
                rows.Insert(0, row(me, -1));
            }
            return rows;
        }

        private static IEnumerable<UserRecord> ByNation(ServerState s, string nationality)
        {
            return s.Users.Values.Where(u => string.IsNullOrEmpty(nationality) || nationality == "ALL" || u.Nationality == nationality);
        }
    }
}
