/*
 * Counts a daily quest step when a mail send succeeds and the mail in the request carries goods.
 * OnClickJump opens the friend view.
 */
using Assets.mccode.Quest;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Share_mc;
using Share_mc.Protocol;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.Extend;

namespace Assets.mccode.Quest.Daily
{
	internal class DailySendGiftHandler : AbsDailyQuestBase,IAopQuestAfter
	{
		public override QuestTargetType questTargetType
		{
			get { return QuestTargetType.SendGift; }
		}

		public override void OnClickJump()
		{
            this.ExIssueEvent(EventCode.View_OpenFriend);
        }

		public override bool CheckProgess()
		{
			return true;
		}

	    public override void AopHandle(RyAbsProtocol protocol)
	    {
	        if (protocol.ReqLogicCode == McLogicCode.Mail_SendMail.Value&&protocol.ErrorCode== RyErrorCode.Common_Success.Value)
	        {
	            // Reads the DtoMail from the request, not the response. If it is null, the event
	            // is ignored.
	            var mail = protocol.ReqComplex.GetMessage<DtoMail>();
	            if (mail==null)
	            {
	                return;
	            }

	            // One nonzero count is enough. For example, gold 0, stamina 5 and intellect 0
	            // counts, while a mail with all three at 0 does not.
	            if (mail.IntellectCount!=0||mail.GoldCount!=0||mail.StaminaCount!=0)
	            {
	                DoneOne();
	            }
	        }
	    }

        public override void OnFinish()
		{
		    
		}
	}
}
