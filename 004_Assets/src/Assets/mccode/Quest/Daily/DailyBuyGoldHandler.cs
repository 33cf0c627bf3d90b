/*
 * Daily quest for buying gold: its jump opens the shop on the gold currency, and its protocol hook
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
    /// 购买金币
    /// </summary>
    internal class DailyBuyGoldHandler : AbsDailyQuestBase, IAopQuestAfter
    {
        public override QuestTargetType questTargetType
        {
            get { return QuestTargetType.BuyGold; }
        }

        public override void OnClickJump()
        {
            this.ExIssueEvent(EventCode.View_OpenShop, CurrencyType.Gold);
        }

        public override void AopHandle(RyAbsProtocol protocol)
        {
            // Any successful Shop_Exchange request counts one step; the exchanged currency is not
            // checked here.
            if (protocol.ReqLogicCode == McLogicCode.Shop_Exchange.Value && protocol.ErrorCode == RyErrorCode.Common_Success.Value)
            {
                DoneOne();
            }
        }

        public override void OnFinish()
        {
        }
    }
}
