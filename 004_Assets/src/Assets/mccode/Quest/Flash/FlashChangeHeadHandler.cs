/*
 * Finishes a flash quest on a successful head update request: AopHandle moves the quest info from
 * NotFinish to Finish and calls SendChange. OnClickJump sets the "FromQuest" flag in ExtraData and
 * then opens the user detail view.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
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
	internal class FlashChangeHeadHandler : AbsFlashQuestBase,IAopQuestAfter
	{
		public override QuestTargetType questTargetType
		{
			get { return QuestTargetType.ChangeHead; }
		}

		public override QuestType questType
		{
			get { return QuestType.Flash; }
		}

		public override void OnClickJump()
		{
		    RyAbsFrame.GetRyData<ExtraData>().SaveData("FromQuest", true);

		    this.ExIssueEvent(EventCode.View_OpenUserDetail);
		}

		public override bool CheckProgess()
		{
			return true;
		}

	    public override void AopHandle(RyAbsProtocol protocol)
	    {
            if (protocol.ReqLogicCode == McLogicCode.User_UpdateHead.Value && protocol.ErrorCode == RyErrorCode.Common_Success.Value)
            {
                // Any status other than NotFinish returns early, so a head update after finishing
                // neither rewrites the status nor calls SendChange again.
                if (questInfo.Status!=QuestStatus.NotFinish)
                {
                    return;
                }
                questInfo.Status = QuestStatus.Finish;
                SendChange();
            }
	    }


        public override void OnFinish()
		{
		    
		}
	}
}
