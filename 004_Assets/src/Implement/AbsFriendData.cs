/*
 * Keeps the friend, recommended-friend and friend-application lists for the current user and
 * notifies listeners when they change. Callers edit FriendsData or ApplyFriendData directly or
 * through AddFriend, DelFriend and DelRequest. None of these raise the change events, so
 * FriendDateChange or FriendApplyDateChange must be called afterwards; those raise the matching
 * event and copy the list into a snapshot. AddFriend and DelRequest also call GetRedPoint, which
 * publishes the pending-application count through the event system. Friend lookups match on
 * NickName, not on UserId.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Debug;
using Rycommon.Event;
using Velmelor.Data;
using Velmelor.Extend;

using UnityEngine;


namespace Implement
{
    public abstract class AbsFriendData : RyDataBase
    {
        /// <summary>
        /// Snapshot of FriendsData from the last time the change event fired; it is refilled in
        /// place and never replaced.
        /// </summary>
        private List<DtoFriend> OriFriendsData=new List<DtoFriend>();//临时存储Friend数据，供对比数据用

        /// <summary>
        /// Snapshot of ApplyFriendData used the same way by FriendApplyDateChange.
        /// </summary>
        public List<DtoFriend> OriFriendApplyData = new List<DtoFriend>();

        /// <summary>
        /// 好友列表
        /// </summary>
        public List<DtoFriend> FriendsData { get; set; }

        /// <summary>
        /// 推荐好友列表
        /// </summary>
        public List<DtoFriend> RecommendFriendData { get; set; }

        /// <summary>
        /// 好友申请列表
        /// </summary>
        public List<DtoFriend> ApplyFriendData { get; set; }

        /// <summary>
        /// 好友列表 值 变更 事件
        /// </summary>
        public event Action<List<DtoFriend>> OnFriendLlistChange;

        /// <summary>
        /// 好友申请列表 值 变更事件
        /// </summary>
        public event Action<List<DtoFriend>> OnFriendApplyChange;

        /// <summary>
        /// 好友列表 数据变更的实际处理 逻辑
        /// </summary>
        public void FriendDateChange()
        {
            
            if (!FriendsData.Equals(OriFriendsData))
            {
                // With no subscriber nothing fires and the snapshot is not refreshed, so a call
                // made after subscribing still reports the change.
                if (OnFriendLlistChange != null)
                {
                    RyDebuger.LogError("数据变更，好友list");
                    OnFriendLlistChange(FriendsData);
                    // Copies the elements rather than the list reference, so later edits to
                    // FriendsData leave the snapshot unchanged.
                    OriFriendsData.Clear();
                    OriFriendsData.AddRange(FriendsData);
                }
                
            }
        }


        /// <summary>
        /// 好友申请列表 数据变更的实际处理 逻辑
        /// </summary>
        public void FriendApplyDateChange()
        {

            if (!ApplyFriendData.Equals(OriFriendApplyData))
            {
                if(OnFriendApplyChange!= null)
                {
                    RyDebuger.LogError("数据变更，好友申请list");
                    OnFriendApplyChange(ApplyFriendData);
                    OriFriendApplyData.Clear();
                    OriFriendApplyData.AddRange(ApplyFriendData);
                }
                
            }
        }


        /// <summary>
        /// 处理好友申请
        /// </summary>
        /// <param name="dtoFriendApply"></param>
        public void DelRequest(DtoFriend dtoFriendApply)
        {
            // An entry that is not present is ignored. OnFriendApplyChange is not raised here, so
            // call FriendApplyDateChange afterwards to notify listeners.
            if (ApplyFriendData.Contains(dtoFriendApply))
            {
                ApplyFriendData.Remove(dtoFriendApply);
            }
            GetRedPoint();
        }


        /// <summary>
        /// 添加 friend
        /// </summary>
        /// <param name="dtoFriend"></param>
        public void AddFriend(DtoFriend dtoFriend)
        {
            // Creates the list on the first add. There is no duplicate check, so adding the same
            // friend twice leaves two entries.
            if (FriendsData==null)
            {
                FriendsData = new List<DtoFriend>();
            }
            FriendsData.Add(dtoFriend);
            // Republishes the pending-application count, not the friend count.
            GetRedPoint();
        }

        public void DelFriend(string nickname)
        {
            // Removes only the first friend whose NickName matches exactly.
            FriendsData.Remove(FriendsData.Find(c => c.NickName== nickname));
        }

        public void GetRedPoint()
        {
            // For example, three pending applications publish 3, and a null or empty list
            // publishes 0.
            int num = 0;
            if (ApplyFriendData != null && ApplyFriendData.Count != 0)
            {
                num = ApplyFriendData.Count;
            }
            this.ExIssueEvent(EventCode.RedPoint_FriendUpdate, num);
        }
        #region 成员方法

        /// <summary>
        /// 判断 nickname 是否是自己的好友
        /// </summary>
        /// <param name="friendName"></param>
        /// <returns></returns>
        public bool IsFriend(string friendName)
        {
            // An empty or unset list means nobody is a friend.
            if (FriendsData==null||FriendsData.Count==0)
            {
                return false;
            }

            // NickName is compared with case-sensitive string equality.
            return FriendsData.Any(f => f.NickName.Equals(friendName));
        }

        /// <summary>
        /// 判断 dtoFriend 是否是自己的好友
        /// </summary>
        /// <param name="dtoFriend"></param>
        /// <returns></returns>
        public bool IsFriend(DtoFriend dtoFriend)
        {
            
            // Uses the same NickName check as the string overload, so a record with a matching
            // nickname counts as a friend even if its UserId differs.
            return FriendsData != null? FriendsData.Any(f => f.NickName.Equals(dtoFriend.NickName)):false;
        }

        public List<int> GetAllFriendID()
        {
            // Projects user ids in list order, and duplicate entries give duplicate ids.
            return FriendsData.Select(f => f.UserId).ToList();
        }

        #endregion
    }
}
