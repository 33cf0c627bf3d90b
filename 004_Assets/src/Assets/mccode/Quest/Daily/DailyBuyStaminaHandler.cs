/*
 * Daily quest handler for target type BuyStamina. Its only active step is the jump, which issues
 * View_OpenShop carrying CurrencyType.Stamina so the shop opens on that currency.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Velmelor.Net;
using Share_mc.Protocol;

namespace Assets.mccode.Quest.Daily
{
    /// <summary>
    /// 购买体力
    /// </summary>
    internal class DailyBuyStaminaHandler : AbsDailyQuestBase, IAopQuestAfter
    {
        public override QuestTargetType questTargetType
        {
            get { return QuestTargetType.BuyStamina; }
        }

        public override void OnClickJump()
        {
            this.ExIssueEvent(EventCode.View_OpenShop, CurrencyType.Stamina);
        }

        public override void AopHandle(RyAbsProtocol protocol)
        {
        }

        public override void OnFinish()
        {
        }
    }
}
