/*
 * Daily quest counting sponsored fights: the jump opens the fight view, and the protocol hook
 * advances progress.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Velmelor.Net;
using Share_mc.Protocol;

namespace Assets.mccode.Quest.Daily
{
    /// <summary>
    /// 完成一场发起交易
    /// </summary>
    internal class DailyFightSponsorHandler : AbsDailyQuestBase, IAopQuestAfter
    {
        public override QuestTargetType questTargetType
        {
            get { return QuestTargetType.SendFight; }
        }

        public override void OnClickJump()
        {
            this.ExIssueEvent(EventCode.View_OpenFight);
        }

        public override void AopHandle(RyAbsProtocol protocol)
        {
            // Only a Fight_Sponsor request with Common_Success counts; errors and other logic
            // codes leave progress unchanged.
            if (protocol.ReqLogicCode == McLogicCode.Fight_Sponsor.Value && protocol.ErrorCode == RyErrorCode.Common_Success.Value)
            {
                DoneOne();
            }
        }

        public override void OnFinish()
        {
        }
    }
}
