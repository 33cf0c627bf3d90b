/*
 * Completes one step of a daily quest when a request for another user's statistics succeeds.
 * OnClickJump opens the billboard view, and CheckProgess always returns true.
 */
using Assets.mccode.Quest;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Share_mc;
using Share_mc.Protocol;
using Velmelor;
using Velmelor.Net;
using Velmelor.Extend;

namespace Assets.mccode.Quest.Daily
{
	internal class DailySeeOtherVisitingCardHandler : AbsDailyQuestBase,IAopQuestAfter
	{
        public override QuestTargetType questTargetType
        {
            get { return QuestTargetType.SeeOtherVisitingCard; }
        }

        public override void OnClickJump()
        {
            this.ExIssueEvent(EventCode.View_OpenBillboard);
        }

        public override bool CheckProgess()
		{
			return true;
		}

        public override void AopHandle(RyAbsProtocol protocol)
        {
            // Both conditions must hold, so a failed statistics request, or a success for any
            // other request code, leaves progress unchanged.
            if (protocol.ReqLogicCode == McLogicCode.UserInfoStatistics_GetTargetStatistics.Value&&protocol.ErrorCode== RyErrorCode.Common_Success.Value)
            {
                DoneOne();
            }
        }


        public override void OnFinish()
		{
		    
		}
	}
}
