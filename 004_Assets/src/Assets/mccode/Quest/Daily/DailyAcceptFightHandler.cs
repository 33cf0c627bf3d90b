/*
 * Daily quest counting accepted fights: its jump opens the fight view on the Sponsor tab, and its
 * protocol hook advances progress.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Velmelor.Net;
using Share_mc.Protocol;

namespace Assets.mccode.Quest.Daily
{
    /// <summary>
    /// 完成一场接受交易
    /// </summary>
    internal class DailyAcceptFightHandler : AbsDailyQuestBase, IAopQuestAfter
    {
        public override QuestTargetType questTargetType
        {
            get { return QuestTargetType.AcceptFight; }
        }

        public override void OnClickJump()
        {
            this.ExIssueEvent(EventCode.View_OpenFight);

            this.ExIssueEvent(EventCode.View_FightChangeTab, FightTab.Sponsor);
        }

        public override void AopHandle(RyAbsProtocol protocol)
        {
            // Progress counts only for a Fight_Accept request answered with Common_Success; failed
            // or unrelated protocols are ignored.
            if (protocol.ReqLogicCode == McLogicCode.Fight_Accept.Value && protocol.ErrorCode == RyErrorCode.Common_Success.Value)
            {
                DoneOne();
            }
        }

        public override void OnFinish()
        {
        }
    }
}
