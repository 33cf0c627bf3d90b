/*
 * Holds the player's account data: the extended profile, check-in reward and status, statistics
 * and owned items, plus requests for visiting-card statistics that answer through view events.
 * UserDataOnline fills these fields from the enter-game event, each loop-update broadcast and an
 * explicit Data_UserExtend request. Each class hides the base Instance with its own ThreadStatic
 * field. AbsUserData.Instance and UserDataOnline.Instance are therefore separate objects, and data
 * written through one is not seen through the other.
 */
using System;
using Velmelor.Data;
using Velmelor.Frame;
using Rycommon.Event;
using Velmelor.Net;
using Share_mc.Protocol;
using Rycommon.BaseType.InheritEnum;
using Rycommon;
using Velmelor.Extend;
using static Com.Dorvilio.Model.McProtobufMessage;
using System.Collections.Generic;
using UnityEngine;
using System.Linq;
using Velmelor.LocalData;

namespace Implement
{
    public class AbsUserData : RyDataBase
    {
        [ThreadStatic]
        private static AbsUserData _instance;

        static AbsUserData()
        {
        }

        protected AbsUserData()
        {
        }

        public static AbsUserData Instance
        {
            get
            {
                return _instance ?? (_instance = new AbsUserData());
            }
        }

        private DtoUserExtend _dtoUserExtend;

        public DtoUserExtend DtoUserExtend
        {
            get
            {
                return _dtoUserExtend;
            }
            set
            {
                // A null profile is ignored, so the previous profile and level stay in place and
                // no change is signalled.
                if (value == null) return;
                if (staticMcTitleData == null)
                {
                    staticMcTitleData = RyAbsFrame.GetRyData<StaticMcTitleData>();
                }
                // Recomputes the experience level from the title table: the last entry in list
                // order whose RequireExp is at or below Exp wins. For example, requirements 0, 100
                // and 250 with Exp 120 pick the 100 entry, and its Index becomes ExpLevel.
                var levelModel = staticMcTitleData.McTitleList.FindLast(item => { return item.RequireExp <= value.Exp; });
                if (!object.Equals(levelModel.Index, value.ExpLevel))
                {
                    value.ExpLevel = levelModel.Index;
                }
                _dtoUserExtend = value;
                // Listeners are notified only after the level has been corrected and the field
                // stored.
                DataChange();
            }
        }

        public DtoCheckInReward DtoCheckInReward { get; set; }

        public DtoCheckInStatus DtoCheckInStatus { get; set; }

        public DtoResp_UserInfoStatistics DtoUserInfoStatistics { get; set; }

        public bool TodaySignUpYet
        {
            get
            {
                if (DtoCheckInStatus == null) return false;
                var day = DateTime.Now.DayOfYear;
                // Compares only the local day-of-year number with the stored last check-in day;
                // for example, 1 February gives 32.
                return day == DtoCheckInStatus.LastChinkIn;
            }
        }



        public List<DtoUserItem> ItemList;
        private StaticMcTitleData staticMcTitleData;
        public int OriExpLevel;
        public string OriExpLevelTitle;

        protected override void InitData()
        {
        }

        protected override void RegisterCareEvent()
        {
        }

        public void RequestOtherVistingCard(string name)
        {
            // The nickname is sent as the request's parameter. Only a success opens the other
            // player's card, and a failure raises no event.
            RyAbsProtocol.Init(McLogicCode.UserInfoStatistics_GetTargetStatistics)
                .AppendData("nickname", name)
                .SendProtocol((p) =>
                {
                    if (p.ErrorCode == RyErrorCode.Common_Success.Value)
                    {
                        DtoOtherUserStat DtoOtherUserStat = p.GetMessage<DtoOtherUserStat>();
                        (this).ExIssueEvent(EventCode.View_OpenOtherVisitingCard, DtoOtherUserStat);
                    }
                });
        }

        public void RequestMineVisitingCard()
        {
            RyAbsProtocol.Init(McLogicCode.UserInfoStatistics_GetUserStatistics).SendProtocol(protocol =>
            {
                // A missing statistics record still opens the card, with null data, while other
                // non-success codes do nothing.
                protocol.ErrorCode.Swith(protocol)
                    .Case(McErrorCode.Stat_RecordDontExist.Value, de =>
                    {
                        ((this)).ExIssueEvent(EventCode.View_OpenVisitingCard, null);
                    })
                    .Case(RyErrorCode.Common_Success.Value, success =>
                        {
                            DtoResp_UserInfoStatistics DtoUserInfoStatistics = success.GetMessage<DtoResp_UserInfoStatistics>();
                            this.ExIssueEvent(EventCode.View_OpenVisitingCard, DtoUserInfoStatistics);
                        })
                    .Default(null);
            });
        }

        public List<DtoUserItem> GetItemList(string itemName)
        {
            // Null means the item list has not been received yet, while an empty result means it
            // has but nothing matched.
            if (ItemList == null) return null;

            List<DtoUserItem> tempUserItems = new List<DtoUserItem>();
            // Names match by exact, case-sensitive string equality, and the result is a new list,
            // so the caller can change it without touching ItemList.
            var list = ItemList.FindAll(item => item.ItemName.Equals(itemName));
            tempUserItems.AddRange(list);
            return tempUserItems;
        }
    }

    public sealed class UserDataOffLine : AbsUserData
    {
        [ThreadStatic]
        private static UserDataOffLine m_Instance;

        static UserDataOffLine()
        {
        }

        private UserDataOffLine() { }

        public static new UserDataOffLine Instance
        {
            get
            {
                return m_Instance ?? (m_Instance = new UserDataOffLine());
            }
        }

        protected override void InitData()
        {
        }

        protected override void RegisterCareEvent()
        {
            EventModule.AddEvent(EventCode.Data_UserExtend, ReturnUserInfo, ToString());
        }

        public event Action<UserInfo> EventUserInfoChange;
        private void ReturnUserInfo(RyEventData eventData)
        {
        }
    }

    public sealed class UserDataOnline : AbsUserData
    {
        [ThreadStatic]
        private static UserDataOnline m_Instance;

        static UserDataOnline()
        {
        }

        private UserDataOnline() { }

        public static new UserDataOnline Instance
        {
            get
            {
                return m_Instance ?? (m_Instance = new UserDataOnline());
            }
        }

        protected override void InitData()
        {
        }

        protected override void RegisterCareEvent()
        {
            EventModule.AddEvent(EventCode.Data_EnterGameCompleted, ReceiveUserExtend, ToString());
            EventModule.AddEvent(EventCode.Data_UserExtend, GetUserExtend, ToString());
            EventModule.AddEvent(EventCode.Data_LoopUpdate, OnLoopUpdate, ToString());
        }


        private void ReceiveUserExtend(RyEventData eventData)
        {
            DtoEnterGame dtoEnterGame = eventData.GetEventData<DtoEnterGame>();
            // The profile goes through its setter first, so its change notification fires before
            // the check-in, statistics and item fields below are updated.
            DtoUserExtend = dtoEnterGame.DtoUserExtend;
            DtoCheckInReward = dtoEnterGame.DtoCheckInReward;
            DtoCheckInStatus = dtoEnterGame.DtoCheckInStatus;
            DtoUserInfoStatistics = dtoEnterGame.UserInfoStatistics;
            ItemList = dtoEnterGame.UserItems;
        }

        private void OnLoopUpdate(RyEventData eventData)
        {
            DtoLoopUpdate dtoLoopUpdate = eventData.Data as DtoLoopUpdate;
            // Items are assigned before the profile, so listeners of the profile's change
            // notification already see the new item list. A null profile in the update leaves the
            // old one in place.
            ItemList = dtoLoopUpdate.UserItems;
            DtoUserExtend = dtoLoopUpdate.UserExtend;
        }

        private void GetUserExtend(RyEventData eventData)
        {
            RyAbsProtocol.Init(McLogicCode.User_GetUserExtend).SendProtocol(endP =>
            {
                // Only a success replaces the profile; other codes leave it as it is.
                endP.ErrorCode.Swith(endP).Case(RyErrorCode.Common_Success.Value, p =>
                {
                    DtoUserExtend = endP.GetMessage<DtoUserExtend>();
                }).Default(null);
            });
        }
    }
}
