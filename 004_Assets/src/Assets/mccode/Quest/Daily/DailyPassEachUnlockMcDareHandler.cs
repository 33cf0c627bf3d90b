/*
 * Sends the player from a daily quest to the level selection scene in dare mode. OnClickJump sets
 * the manager's level type, then starts a coroutine that raises a loading view and, half a second
 * later, the scene entry event. AopHandle and OnFinish are empty.
 */
using System.Collections;
using System.Collections.Generic;
using Assets.mccode.Quest;
using static Com.Dorvilio.Model.McProtobufMessage;
using Manager;
using Rycommon;
using Rycommon.Event;
using Share_mc;
using Share_mc.Protocol;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor;
using UnityEngine;

namespace Assets.mccode.Quest.Daily
{
	internal class DailyPassEachUnlockMcDareHandler : AbsDailyQuestBase,IAopQuestAfter
    {
		public override QuestTargetType questTargetType
		{
			get { return QuestTargetType.PassEachUnlockMc; }
		}

		public override void OnClickJump()
		{
            // This is set before the coroutine starts, so the selection type is already Dare when
            // the scene event fires.
            RyAbsFrame.GetRyManager<McSceneClickManager>().SelectLevelType=PassLevelType.Dare;
		    RyAbsFrame.StaticStartCoroutine(CreatSceneMcSelect());

        }

        public override void AopHandle(RyAbsProtocol protocol)
        {
           
        }


        public override void OnFinish()
		{
		    
		}

        private IEnumerator CreatSceneMcSelect()
        {
            this.ExIssueEvent(RyEventCode.View_CreateLoading);
            yield return new WaitForSeconds(0.5f);
            this.ExIssueEvent(EventCode.Scene_Enter_Mc_Select);
        }
	}
}
