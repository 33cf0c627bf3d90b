/*
 * Advances a daily quest when the player successfully enters a level while the level manager flags
 * a dare PvP match. OnClickJump sets the dare level type and runs a coroutine that shows loading,
 * waits half a second and enters the selection scene. CheckProgess always returns true.
 */
using System;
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
using Velmelor;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.Extend;
using UnityEngine;

namespace Assets.mccode.Quest.Daily
{
	internal class DailySendDarePvPHandler : AbsDailyQuestBase,IAopQuestAfter
    {
		public override QuestTargetType questTargetType
		{
			get { return QuestTargetType.SendDarePvP; }
		}

		public override void OnClickJump()
		{
		    RyAbsFrame.GetRyManager<McSceneClickManager>().SelectLevelType = PassLevelType.Dare;
		    RyAbsFrame.StaticStartCoroutine(CreatSceneMcSelect());
        }

		public override bool CheckProgess()
		{
			return true;
		}

        public override void AopHandle(RyAbsProtocol protocol)
        {
            try
            {
                if (protocol.ReqLogicCode == McLogicCode.Pass_EnterLevel.Value && protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                {
                    var level = RyAbsFrame.GetRyManager<McLevelManager>();

                    // isDarePvP is read from McLevelManager after the enter-level request, so an
                    // ordinary level entry with the same request code is ignored.
                    if (level.isDarePvP)
                    {
                        DoneOne();
                    }
                }
            }
            catch (Exception e)
            {
               // Logs the message with the request code appended, then rethrows with a bare throw,
               // so the exception still reaches the caller with its original stack trace.
               Debug.Log(e.Message+protocol.ReqLogicCode);
                throw;
            }
          
          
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
