/*
 * Flash quest with target type BindingEmail whose jump marks the navigation as coming from a quest
 * and opens the user detail view. Its protocol hook does nothing, and CheckProgess always returns
 * true.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Velmelor;
using Share_mc;
using Share_mc.Protocol;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using UnityEngine;

namespace Assets.mccode.Quest.Flash
{
	public class FlashBindingEmailHandler : AbsFlashQuestBase,IAopQuestAfter
	{
		public override QuestTargetType questTargetType
		{
			get { return QuestTargetType.BindingEmail; }
		}

		public override QuestType questType
		{
			get { return QuestType.Flash; }
		}

		public override void OnClickJump()
		{
            // The flag is saved first, so it is already in ExtraData when View_OpenUserDetail is
            // issued.
            RyAbsFrame.GetRyData<ExtraData>().SaveData("FromQuest",true);

            this.ExIssueEvent(EventCode.View_OpenUserDetail);
        }

		public override bool CheckProgess()
		{
			return true;
		}

        public override void AopHandle(RyAbsProtocol protocol)
        {
        }


        public override void OnFinish()
		{
		    
		}
	}
}
