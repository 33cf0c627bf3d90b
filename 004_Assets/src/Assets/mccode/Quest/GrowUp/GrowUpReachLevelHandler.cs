/*
 * Grow-up quest whose progress is the player's experience level, read from user data on each
 * access rather than stored. AopHandle narrows protocol events to a fixed set of request codes,
 * among them fight, pass, feedback and quest requests, and calls CheckProgess for those.
 * CheckProgess here returns false.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Rycommon;
using Share_mc;
using Share_mc.Protocol;
using Velmelor;
using Velmelor.Frame;
using Velmelor.Net;
using UnityEngine;

namespace Assets.mccode.Quest.GrowUp
{
	public class GrowUpReachLevelHandler : AbsGrowUpBase,IAopQuestAfter
	{
		public override QuestTargetType questTargetType
		{
			get { return QuestTargetType.ReachExpLevel; }
		}

		public override QuestType questType
		{
			get { return QuestType.GrowUp; }
		}

	    public override int Progess
	    {
	        get
	        {
	            // Computed on every read from the DtoUserExtend of AbsUserData. For example, a
	            // user at ExpLevel 7 reports a Progess of 7.
	            return RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend.ExpLevel;
	        }
	    }

        public override void OnClickJump()
		{
		    
		}

		public override bool CheckProgess()
		{
			return false;
		}

        public override void AopHandle(RyAbsProtocol protocol)
        {
            var code = protocol.ReqLogicCode;

            if (code== McLogicCode.Feedback_Submit.Value
                ||code == McLogicCode.Fight_Completed.Value
                ||code == McLogicCode.Fight_Sponsor.Value
                ||code == McLogicCode.Quest_RequestGetDaily.Value
                ||code == McLogicCode.Quest_RequestGetFlash.Value
                ||code == McLogicCode.Quest_RequestGetGrowUpAboutMc.Value
                ||code==McLogicCode.Pass_Over.Value
                ||code==McLogicCode.Pass_DarePassAfterBuy.Value)
            {
                if (CheckProgess())
                {
                    
                }
            }
            
        }


        public override void OnFinish()
		{
		    
		}
    }
}
