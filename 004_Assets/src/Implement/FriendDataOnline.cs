/*
 * Keeps the client's friend, friend-application and recommended-friend lists up to date from a
 * periodic loop-update event and from two server requests that other code triggers through events.
 * RegisterCareEvent subscribes the three handlers, keyed by this object's ToString. Each handler
 * overwrites the lists with fresh data. Recommendations are always filtered against the current
 * FriendsData, so the friend list must be set first. The application count is then raised as a
 * red-point event.
 */
using System;
using System.Collections.Generic;
using Velmelor.Net;
using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Frame;
using Velmelor.Extend;
using Rycommon.Debug;

namespace Implement {
    
    /// <summary>
    /// 好友数据操作类
    /// </summary>
    public sealed class FriendDataOnline : AbsFriendData {

        #region 单例
        /// <summary>
        /// ThreadStatic gives each thread its own field, so the lazy getter below creates a
        /// separate instance on each thread that first reads Instance.
        /// </summary>
        [ThreadStatic]
        private static FriendDataOnline m_Instance;
        private FriendDataOnline() { }
        public static FriendDataOnline Instance {
            get {
                if (m_Instance == null) {
                    m_Instance = new FriendDataOnline();
                }
                return m_Instance;
            }
        }
        #endregion

        #region private

        protected override void InitData() {

        }

        protected override void RegisterCareEvent() {
            EventModule.AddEvent(EventCode.Data_FriendRecommendList, RequestRecommendFriend, ToString());
            EventModule.AddEvent(EventCode.Data_FriendRequestList, RequestRequestFriend, ToString());
            EventModule.AddEvent(EventCode.Data_LoopUpdate, OnLoopUpdate, ToString());
        }
        void OnLoopUpdate(Rycommon.Event.RyEventData eventData) {
            DtoLoopUpdate lu = eventData.Data as DtoLoopUpdate;
            if (lu != null) {
                // Null lists from the update become empty lists, so the red-point event below
                // always gets a count.
                FriendsData = lu.FriendData??new List<DtoFriend>();
                ApplyFriendData = lu.FriendApplyData??new List<DtoFriend>();
                // Runs after FriendsData is replaced, so recommendations are filtered against the
                // friends from this same update.
                RecommendFriendData = RemoveFriendFromRecommend(lu.FriendRecommend);

                if (ApplyFriendData != null)
                    this.ExIssueEvent(EventCode.RedPoint_FriendUpdate, ApplyFriendData.Count);
            }
        }

        void RequestRecommendFriend(Rycommon.Event.RyEventData eventData) {
            // The reply handler stores the filtered list and passes it back to whoever raised the
            // event.
            RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Friend_RecommendFriend).SendProtocol(protocol => {
                List<DtoFriend> dtoList = protocol.GetMessage<List<DtoFriend>>();
                RecommendFriendData = RemoveFriendFromRecommend(dtoList);              
                eventData.RyEventCallback(RecommendFriendData);
            });
        }

        void RequestRequestFriend(Rycommon.Event.RyEventData eventData) {

            RyAbsProtocol.Init(Share_mc.Protocol.McLogicCode.Friend_AllFriendApply).SendProtocol(protocol => {

                // On any non-success code the stored applications stay unchanged and the
                // requester's callback is never invoked.
                if (protocol.ErrorCode == Rycommon.BaseType.InheritEnum.RyErrorCode.Common_Success.Value) {
                    Com.Dorvilio.Model.McProtobufMessage.DtoFriendApplyList dto = protocol.GetMessage<DtoFriendApplyList>();
                    ApplyFriendData = dto.FriendApplyList;
                    eventData.RyEventCallback(ApplyFriendData);
                }
            });
        }

        /// <summary>
        /// Returns null for null input, the same list object when there are no friends, and
        /// otherwise a new list without entries whose UserId matches a friend. For example,
        /// recommendations A, B, C with friend B give A, C and log one removal.
        /// </summary>
        List<DtoFriend> RemoveFriendFromRecommend(List<DtoFriend> recommendList) {
            int sum = 0;
            List<DtoFriend> tempList = new List<DtoFriend>();

            if (recommendList == null) {
                RyDebuger.LogError("传入的数据为空！");
                return null;
            } else if (FriendsData == null || FriendsData.Count == 0) {
                return recommendList;
            }

            recommendList.ForEach(r =>
            {
                bool isfriend = false;
                FriendsData.ForEach(f =>
                {
                    if (f.UserId == r.UserId) {
                        isfriend = true;
                        sum++;
                    }
                });

                if (!isfriend) {
                    tempList.Add(r);
                }
            });
            if (sum != 0) RyDebuger.Log(string.Format("总共移除掉{0}个已经是好友的推荐", sum));
            return tempList;
        }
        #endregion
    }
}
