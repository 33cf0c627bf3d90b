/*
 * Counts a daily quest step each time an add-friend request succeeds. OnClickJump opens the friend
 * view and then, through a coroutine, switches it to the Recommend tab. CheckProgess always
 * returns true.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.mccode.Quest;
using static Com.Dorvilio.Model.McProtobufMessage;
using Manager;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Share_mc;
using Share_mc.Protocol;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using UnityEngine;

namespace Assets.mccode.Quest.Daily
{
	internal class DailySendFriendApplyHandler : AbsDailyQuestBase,IAopQuestAfter
    {
		public override QuestTargetType questTargetType
		{
			get { return QuestTargetType.SendFriendApply; }
		}

		public override void OnClickJump()
		{
		    this.ExIssueEvent(EventCode.View_OpenFriend);
		    // The tab change is not issued here. It comes from tttt, which waits for the end of
		    // the current frame, so it follows the open event.
		    RyAbsFrame.StaticStartCoroutine(tttt());
		}

        private IEnumerator tttt()
        {
            yield return new WaitForEndOfFrame();
            this.ExIssueEvent(EventCode.View_FriendChangeTab,ViewFriendTab.Recommend);
        }

        public override bool CheckProgess()
        {
            return true;
        }

        public override void AopHandle(RyAbsProtocol protocol)
        {
           if (protocol.ReqLogicCode == McLogicCode.Friend_AddFriend.Value&&protocol.ErrorCode== RyErrorCode.Common_Success.Value)
           {
               DoneOne();
           }
        }


        public override void OnFinish()
		{
		    
		}


    }
}
