/*
 * Daily quest handler for target type BuyIntellect. Its only active step is the jump, which issues
 * View_OpenShop carrying CurrencyType.Intellect so the shop opens on that currency.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Velmelor.Net;
using Share_mc.Protocol;

namespace Assets.mccode.Quest.Daily
{
    /// <summary>
    /// 购买智慧
    /// </summary>
    internal class DailyBuyIntellectHandler : AbsDailyQuestBase, IAopQuestAfter
    {
        public override QuestTargetType questTargetType
        {
            get { return QuestTargetType.BuyIntellect; }
        }

        public override void OnClickJump()
        {
            this.ExIssueEvent(EventCode.View_OpenShop, CurrencyType.Intellect);
        }

        public override void AopHandle(RyAbsProtocol protocol)
        {
        }

        public override void OnFinish()
        {
        }
    }
}
