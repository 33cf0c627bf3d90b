/*
 * Runs the challenge (fight) flow for a cube. It first checks whether the player owns the cube,
 * may offer a purchase or share to unlock it, and then enters the fight scene. It holds the
 * opponent's details and the local result for the current fight. Fight record lists come from
 * server queries and from loop-update events, and refused or completed records are filtered out.
 * The counts of records still in the default state feed the red-point display. An App_ReturnInit
 * event clears the lists, and the singleton must be registered with SetToFrame.
 */
using System;
using System.Collections.Generic;
using UnityEngine;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Manager;
using Implement.Mc;
using static Com.Dorvilio.Model.McProtobufMessage;
using Share_mc.Protocol;
using Rycommon;
using Rycommon.Debug;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Implement.Mc.AbsBaseClass;
using Velmelor.Net;
using Manager;
namespace Implement.Manager
{
	public class FightManager:RyAbsManager 
    {
        #region 静态的、单例部分
        /// <summary>
        /// ThreadStatic gives each thread its own _instance, so a different thread gets a separate
        /// manager.
        /// </summary>
        [ThreadStatic]
        private static FightManager _instance;

        private FightManager()
        {
        }

        public static FightManager Instance
        {
            get {
                return _instance ?? (_instance = new FightManager());
            }
        }
        public static void SetToFrame()
        {
            // Init and registration happen only once per frame; later calls just log.
            if (!RyAbsFrame.IsSetManager<FightManager>())
            {
                FightManager _manager = Instance;
                _manager.Init();
                RyAbsFrame.SetRyManager<FightManager>(_manager);
            }
            else
            {
                RyDebuger.Log(string.Format("{0} is inited,",Instance));
            }
        }
        #endregion
        #region 外部调用部分
        /// <summary>
        /// 从赛单进入魔方够买界面
        /// </summary>
        /// <param name="mcName">魔方名称</param>
        public void ForViewMcList(string mcName)
        {
            // EnterFightScene is passed as the success callback, so the scene is entered only
            // after ownership is confirmed, the cube is bought, or a share succeeds.
            AskBuyMc(mcName, EnterFightScene);
        }

        private void EnterFightScene(string  mcName)
        {
            // The player is marked as sponsor, and the level type is set to Fight on
            // McSceneClickManager before Scene_EnterPlay is issued with the level data.
            FightMcName = mcName;
            IsSponsor = true;
            this.ExIssueEvent(EventCode.View_CreateLoading, null);
            McLevelDataInfo levelData = new McLevelDataInfo(mcName, PassLevelType.Fight);
            this.ExIssueEvent(EventCode.Music_Play, "music_battle");
            RyAbsFrame.GetRyManager<McSceneClickManager>().SelectLevelType = PassLevelType.Fight;
            RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterPlay, levelData);
        }

        private void AskBuyMc(string mcName,Action<string> OnSuccess)
        {
            // Only the success error code has a case here, so any other response never reaches
            // OnSuccess.
            RyAbsProtocol.Init(McLogicCode.Pass_OwnMcQuery)
                .AppendData("mcname", mcName)
                .SendProtocol(p =>
                {
                    p.ErrorCode.Swith(p)
                        .Case(RyErrorCode.Common_Success.Value, s =>
                        {
                            // The buy dialog opens only when the cube is not owned and
                            // CheckIsNewMc is true; an unowned cube for which CheckIsNewMc is
                            // false goes straight to OnSuccess.
                            if (!s.GetBool("IsOwn").Value && RyAbsFrame.GetRyManager<McRotateManager>().CheckIsNewMc(mcName))
                            {
                                DtoMcInfo mcInfo = RyAbsFrame.GetRyData<McDetailData>().GetMccInfo(mcName);
                                BuyMcDialogInfo BuyInfo = new BuyMcDialogInfo(mcInfo, () => {
                                    // A purchase needs IntellectCount of at least the price: 80
                                    // against a price of 100 shows a tip and buys nothing, while
                                    // 100 against 100 sends the request. OnSuccess then runs from
                                    // RequestBuyMc's callback.
                                    if (RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.IntellectCount < mcInfo.Price)
                                    {
                                        this.CreateFloatTipView("智力不足");
                                    }
                                    else
                                    {
                                        RyDebuger.LogError("执行购买");
                                        RyAbsFrame.GetRyManager<ItemManager>()
                                                .RequestBuyMc(mcName, () =>
                                                {
                                                    OnSuccess(mcName);
                                                });
                                    }
                                }, null, null);
                                // For this one cube, a successful share also unlocks entry without
                                // a purchase.
                                if (mcInfo.McName.Equals("mc_skewb_cube"))
                                {
                                    BuyInfo.OnShareSuccess = () => {
                                        OnSuccess(mcName);
                                    };
                                }
                                this.ExIssueEvent(EventCode.View_OpenBuyMcDialog, BuyInfo);
                            }
                            else
                            {
                                RyDebuger.LogError("拥有魔方、允许进入");
                                OnSuccess(mcName);
                            }
                            
                        })
                        .Default(null);
                });
        }
        /// <summary>
        /// 应战者的UID
        /// </summary>
        public int FighterUID;
        /// <summary>
        /// 应战者的排位分
        /// </summary>
        public int FighterRankScore;
        /// <summary>
        /// 应战者的等级
        /// </summary>
        public int FighterExpLevel;
        /// <summary>
        /// 应战者的姓名
        /// </summary>
        public string FighterName = string.Empty;
        /// <summary>
        /// 应战者的头像
        /// </summary>
        public string FighterHeadImage=string.Empty;
        /// <summary>
        /// 应战者的头像MD5
        /// </summary>
        public string FighterHeadMd5 = string.Empty;
        /// <summary>
        /// 应战者的头像框
        /// </summary>
        public string FighterAvatarBox = string.Empty;
        /// <summary>
        /// 约战的魔方名称
        /// </summary>
        public string FightMcName = string.Empty;
        /// <summary>
        /// 被点击的约战记录
        /// </summary>
        public DtoFightRecord SelectedRecord;
        /// <summary>
        /// 玩家是不是发起者
        /// </summary>
        public bool IsSponsor;
        /// <summary>
        /// 约战的本地结果
        /// </summary>
        public DtoFightResult LocalFightResult = new DtoFightResult();
        public int FighterTime;
        public bool isCountDownLose;//为真倒计时结束，结束不上传，发起者会根据时间自动判输判赢上传
        /// <summary>
        /// 应战的界面来源
        /// </summary>
        public string FightFrom
        {
            get;
            set;
        }
        /// <summary>
        /// 约战的规则，奖励，倒计时等
        /// </summary>
        public DtoDareAward DareRule
        {
            get;
            private set;
        }
        /// <summary>
        /// Empties all six record lists and resets the cube name, fighter name and head image. The
        /// other fighter fields, SelectedRecord, IsSponsor and LocalFightResult keep their values.
        /// </summary>
        private void OnReturnInit(RyEventData eventData)
        {
            FightRecord_Accept_list.Clear();
            FightRecord_Sponsor_list.Clear();
            FightMcName = string.Empty;
            FighterName = string.Empty;
            FighterHeadImage = string.Empty;
            AcceptList_NoneSeen.Clear();
            SponsorList_NoneSeen.Clear();
            FightRecord_Histroy_list.Clear();
            HistroyList_NoneSeen.Clear();
        }
        /// <summary>
        /// 保存应战者信息（不只是朋友）
        /// </summary>
        /// <param name="friend"></param>
        public void SaveFighter(DtoFriend friend)
        {
            FighterName = friend.NickName;
            FighterAvatarBox = friend.AvatarBox;
            FighterHeadImage = friend.HeadImage;
            FighterHeadMd5 = friend.PngMd5;
            FighterUID = friend.UserId;
            FighterExpLevel = friend.ExpLevel;
            FighterRankScore = friend.LevelScore;
        }
        /// <summary>
        /// Sets the same seven fighter fields as the DtoFriend overload, taking them from loose
        /// values.
        /// </summary>
        public void SaveFighter(string nickName,string acatarBox,string headImage,string pngMd5,int userID,int expLevel,int rankScore)
        {
            FighterName = nickName;
            FighterAvatarBox = acatarBox;
            FighterHeadImage = headImage;
            FighterHeadMd5 = pngMd5;
            FighterUID = userID;
            FighterExpLevel = expLevel;
            FighterRankScore = rankScore;
        }
        /// <summary>
        /// 返回挑战者的约战列表
        /// </summary>
        /// <returns></returns>
        public List<DtoFightRecord> GetAcceptList()
        {
            // A new list is built on each call, so adding to or removing from it leaves the stored
            // lists unchanged, though the records inside are the same objects. Unseen entries come
            // first and null lists count as empty.
            List<DtoFightRecord> AcceptList = new List<DtoFightRecord>();
            AcceptList.AddRange(AcceptList_NoneSeen ?? new List<DtoFightRecord>());
            AcceptList.AddRange(FightRecord_Accept_list??new List<DtoFightRecord>());
            return AcceptList;
        }
        /// <summary>
        /// 返回发起者的约战列表
        /// </summary>
        /// <returns></returns>
        public List<DtoFightRecord> GetSponsorList()
        {
            // Builds a new list the same way as GetAcceptList, with unseen sponsor records placed
            // first.
            List<DtoFightRecord> SponsorList = new List<DtoFightRecord>();
            SponsorList.AddRange(SponsorList_NoneSeen ?? new List<DtoFightRecord>());

            SponsorList.AddRange(FightRecord_Sponsor_list??new List<DtoFightRecord>());
            return SponsorList;
        }
        /// <summary>
        /// 获得历史记录列表
        /// </summary>
        /// <returns></returns>
        public List<DtoFightRecord> GetHistroyList()
        {
            // Builds a new list with unseen history first, then the stored history; a null list
            // adds nothing.
            List<DtoFightRecord> HistroyList = new List<DtoFightRecord>();
            HistroyList.AddRange(HistroyList_NoneSeen ?? new List<DtoFightRecord>());
            HistroyList.AddRange(FightRecord_Histroy_list ?? new List<DtoFightRecord>());
            return HistroyList;
        }
        /// <summary>
        /// 约战落幕，清空相关数据
        /// </summary>
        public void CleanAllData()
        {
            // Only these four fields are reset; the other fighter fields and LocalFightResult keep
            // their values.
            FighterName = string.Empty;
            SelectedRecord = null;
            IsSponsor = false;
            FightMcName = string.Empty;
        }
        /// <summary>
        /// 返回未确认的DAREDIALOG数目
        /// </summary>
        /// <returns></returns>
        public int GetSponsorNum()
        {
            int _num = 0;
            // A null or empty list gives 0. Otherwise only records in the Defualt status are
            // counted, so Defualt, Defualt and one other status give 2.
            if (SponsorList_NoneSeen == null || SponsorList_NoneSeen.Count==0)
            {
                return 0;
            }
            this.SponsorList_NoneSeen.ForEach(a =>
            {
                if (a.AcceptStatus == FightAcceptStatus.Defualt)
                {
                    _num++;
                }
            
            });
            return _num;
        }
        /// <summary>
        /// 返回未确认的内容
        /// </summary>
        /// <returns></returns>
        public int GetAccepterNum()
        {
            int _num = 0;
            // Uses the same counting rule as GetSponsorNum, applied to the unseen accept list.
            if (AcceptList_NoneSeen == null || AcceptList_NoneSeen.Count == 0)
            {
                return 0;
            }
            this.AcceptList_NoneSeen.ForEach(a =>
            {
                if (a.AcceptStatus == FightAcceptStatus.Defualt)
                {
                    _num++;
                }
            });
            return _num;
        }
        public void RequestLoadAndUpdate()
        {
            RyAbsProtocol.Init(McLogicCode.Fight_QueryRecord)
                .Reset(true)
                .SendProtocol((p) =>
                {
                    p.ErrorCode.Swith(p)
                        .Case(RyErrorCode.Common_Success.Value, s =>
                        {
                            // An empty response empties both lists. Otherwise the server lists are
                            // filtered, and a null server list leaves the field null, which the
                            // getters and counters treat as empty. The update and red-point events
                            // fire in both cases.
                            if (s.RespComplex == null)
                            {
                                AcceptList_NoneSeen = new List<DtoFightRecord>();
                                SponsorList_NoneSeen = new List<DtoFightRecord>();
                            }
                            else
                            {
                                DtoFightQueryResult result = s.GetMessage<DtoFightQueryResult>();
                                AcceptList_NoneSeen = BanCompletedRecord(result.AccepterList);
                                SponsorList_NoneSeen = BanCompletedRecord(result.SponsorList);
                            }
                            RyAbsFrame.StaticIssueEvent(EventCode.View_FightUpdate, null);
                            RyAbsFrame.StaticIssueEvent (EventCode.RedPoint_FightUpdate, null);
                        })
                        .Default(null);
                });
        }
        public void RequestLoadAndOpen(Action openView)
        {
            RyAbsProtocol.Init(McLogicCode.Fight_QueryRecord)
                .SendProtocol((p) =>
                {
                    p.ErrorCode.Swith(p)
                        .Case(RyErrorCode.Common_Success.Value, s =>
                        {
                            DtoFightQueryResult result = s.GetMessage<DtoFightQueryResult>();
                            // A list is replaced only when the server sends a non-empty one, so an
                            // empty response keeps the previous records. openView runs on every
                            // success and is invoked without a null check, so it must not be null.
                            if (result != null)
                            {
                                if (result.AccepterList != null && result.AccepterList.Count != 0)
                                {
                                    AcceptList_NoneSeen = BanCompletedRecord(result.AccepterList);
                                }
                                if (result.SponsorList != null && result.SponsorList.Count != 0)
                                {
                                    SponsorList_NoneSeen = BanCompletedRecord(result.SponsorList);
                                }
                            }

                            openView();
                        })
                        .Default(null);
                });
        }
        /// <summary>
        /// 保存约战的赛道详情
        /// </summary>
        /// <param name="dtoDareRule"></param>
        public void SaveDareRule(DtoDareAward dtoDareRule)
        {
            // The rule is handed to McCountDownManager; the DareRule property is not assigned
            // here.
            RyAbsFrame.GetRyManager<McCountDownManager>().SetDareRoof(dtoDareRule);
        }
        /// <summary>
        /// 请求查询历史记录
        /// </summary>
        /// <param name="action"></param>
        public void RequestFightHistroy(Action action)
        {
            RyAbsProtocol.Init(McLogicCode.Fight_Histroy)
                .SendProtocol((p) =>
                {
                    p.ErrorCode.Swith(p)
                        .Case(RyErrorCode.Common_Success.Value, s =>
                        {
                            List<DtoFightRecord> histroyList = s.GetMessage<List<DtoFightRecord>>();
                            // History is replaced by the response as is, and the optional callback
                            // runs only when it is not null.
                            FightRecord_Histroy_list = histroyList;
                            if (action != null)
                            {
                                action();
                            }
                        })
                        .Default(null);
                });
        }
        public void DelOneAcceot(int acceptIndex)
        {
            // The argument is matched against record Id, not position. Only the first match is
            // removed from the unseen accept list, and an unknown Id just logs an error.
            DtoFightRecord record = AcceptList_NoneSeen.Find(n => n.Id == acceptIndex);
            if (record == null)
            {
                RyDebuger.LogError(string.Format("要删除的ID为{0}的记录不存在",acceptIndex));
                return;
            }
            AcceptList_NoneSeen.Remove(record);
        }
        private List<DtoFightRecord> FightRecord_Accept_list = new List<DtoFightRecord>();
        /// <summary>
        /// Each kind of record has a stored list and an unseen list. The getters place the unseen
        /// entries first, and the counters read only the unseen lists.
        /// </summary>
        private List<DtoFightRecord> AcceptList_NoneSeen = new List<DtoFightRecord>();

        private List<DtoFightRecord> FightRecord_Sponsor_list = new List<DtoFightRecord>();
        private List<DtoFightRecord> SponsorList_NoneSeen = new List<DtoFightRecord>();

        private List<DtoFightRecord> FightRecord_Histroy_list = new List<DtoFightRecord>();
        private List<DtoFightRecord> HistroyList_NoneSeen = new List<DtoFightRecord>();
        #endregion
        #region 事件监听部分
        protected override void RegisterCareEvent()
        {
            RyAbsFrame.StaticWatchEvent(EventCode.Data_LoopUpdate, OnLoopUpdate);
            RyAbsFrame.GetRyModule<RyAbsEventModule>().AddEvent(RyEventCode.App_ReturnInit, OnReturnInit, this.ToString());
            // The `as` cast leaves SelectedRecord null when the dialog event carries anything
            // other than a DtoFightRecord.
            RyAbsFrame.GetRyModule<RyAbsEventModule>().AddEvent(EventCode.View_OpenFightDialog, data=> {
                SelectedRecord =data.Data as DtoFightRecord;
            }, this.ToString());
        }
        /// <summary>
        /// 循环刷新的数据处理
        /// </summary>
        /// <param name="eventData"></param>
        private void OnLoopUpdate(RyEventData eventData)
        {
            DtoLoopUpdate _data = eventData.Data as DtoLoopUpdate;
            // Null event data logs and returns early, so no update events are issued for it.
            if (_data == null)
            {
                RyDebuger.LogError("循环更新抛出的数据为空");
                return;
            }
            DtoFightQueryResult _result = _data.FightQueryResult;
            // A missing query result empties both unseen lists but leaves history untouched. A
            // present one also replaces history with the loop's FightHistroy, and both paths then
            // issue the update and red-point events.
            if (_result == null)
            {
                RyDebuger.LogError("循环更新中的对战记录数据为空");
                AcceptList_NoneSeen = new List<DtoFightRecord>();
                SponsorList_NoneSeen = new List<DtoFightRecord>();
                
            }
            else
            {
                FightRecord_Histroy_list = _data.FightHistroy;
                AcceptList_NoneSeen = BanCompletedRecord(_result.AccepterList);
                SponsorList_NoneSeen = BanCompletedRecord(_result.SponsorList);
            }
            RyAbsFrame.StaticIssueEvent(EventCode.View_FightUpdate, null);
            RyAbsFrame.StaticIssueEvent(EventCode.RedPoint_FightUpdate, null);
        }
        private List<DtoFightRecord> BanCompletedRecord(List<DtoFightRecord> tempList)
        {
            // A null input returns null rather than an empty list.
            if (tempList == null)
            {
                return null;
            }
            List<DtoFightRecord> newList = new List<DtoFightRecord>();
            tempList.ForEach(t =>
            {
                // Order is kept and only Refuse and Completed records are dropped, so Defualt,
                // Refuse, Completed, Defualt yields the two Defualt records.
                if (t.AcceptStatus != FightAcceptStatus.Refuse&&t.AcceptStatus!=FightAcceptStatus.Completed)
                {
                    newList.Add(t);
                }
            });
            return newList;
        }

        #endregion
        public void SaveLocelFighter(DtoFightRecord dtoFightRecord)
        {
            DtoUserExtend _user = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
            // The whole result is replaced: sponsor fields come from the record and accepter
            // fields from the current user. AccepterSpendTime is not set here, so FinishLocalFight
            // must be called after this to record the player's time.
            LocalFightResult = new DtoFightResult()
            {
                SponsorSId = dtoFightRecord.SponsorId,
                SponsorMd5 = dtoFightRecord.SponsorHeadMd5,
                SponsorNC = dtoFightRecord.SponsorNickName,
                SponsorSpendTime = dtoFightRecord.SponsorSpendTime,
                UserExtend = _user,
                AccepterId = _user.Id,
                AccepterMd5 = _user.PngHeadMd5,
                AccepterNC = _user.NickName
            };
        }
        public void FinishLocalFight(int myFinishTime)
        {
            // Writes into whichever result object is current, so calling this before
            // SaveLocelFighter puts the time on the earlier result.
            LocalFightResult.AccepterSpendTime = myFinishTime;
        }
    }
}
