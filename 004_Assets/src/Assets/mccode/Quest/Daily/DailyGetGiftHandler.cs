/*
 * Counts a daily quest step when a mail goods claim succeeds and the shared extra data marks it as
 * a gift. The jump and finish hooks do nothing, and CheckProgess always returns true.
 */
using Assets.mccode.Quest;
using static Com.Dorvilio.Model.McProtobufMessage;
using UnityEngine;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Share_mc;
using Share_mc.Protocol;
using Velmelor;
using Velmelor.Frame;
using Velmelor.Net;
using Velmelor.Extend;

namespace Assets.mccode.Quest.Daily
{
	internal class DailyGetGiftHandler : AbsDailyQuestBase,IAopQuestAfter
	{
		public override QuestTargetType questTargetType
		{
			get { return QuestTargetType.GetGifts; }
		}

		public override void OnClickJump()
		{

		}

		public override bool CheckProgess()
		{
			return true;
		}

	    public override void AopHandle(RyAbsProtocol protocol)
	    {
            // Both the single-claim and the claim-all request codes are accepted, so either path
            // can advance the quest.
            if (protocol.ReqLogicCode == McLogicCode.Mail_GetGoods.Value || protocol.ReqLogicCode == McLogicCode.Mail_AutoGetAllGoods.Value)
            {
                if (protocol.ErrorCode == RyErrorCode.Common_Success.Value)
                {
                    // Only an "isMailGift" value of 1 calls DoneOne, so 0 or any other value
                    // leaves progress unchanged.
                    int isGift = RyAbsFrame.GetRyData<ExtraData>().GetData<int>("isMailGift");

                    if (isGift == 1)
                    {
                        DoneOne();
                    }
                }
            
            }
        }
        
		public override void OnFinish()
		{
		    
		}
    }
}
