/*
 * Grow-up quest whose completion test is a progress threshold. Its jump, protocol and finish hooks
 * are empty.
 */
using Assets.mccode.Quest;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Share_mc;
using Share_mc.Protocol;
using Velmelor;
using Velmelor.Frame;
using Velmelor.Net;
using UnityEngine;

namespace Assets.mccode.Quest.GrowUp
{
	internal class GrowUpDarePvPWinHandler : AbsGrowUpBase,IAopQuestAfter
	{
		public override QuestTargetType questTargetType
		{
			get { return QuestTargetType.DarePvPWin; }
		}

		public override QuestType questType
		{
			get { return QuestType.GrowUp; }
		}

		public override void OnClickJump()
		{
		    
		}

		public override bool CheckProgess()
		{
			// The threshold is ten: a Progess of 9 returns false, and 10 or more returns true.
			return Progess>=10;
		}

        public override void AopHandle(RyAbsProtocol protocol)
        {
           

        }


        public override void OnFinish()
		{
		    
		}
	}
}
