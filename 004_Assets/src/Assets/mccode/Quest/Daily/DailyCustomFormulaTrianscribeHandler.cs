/*
 * Daily quest counting successful formula submissions: its jump first queries the server for the
 * custom formula depot and opens the depot view from the reply, and its protocol hook advances
 * progress on a successful submit.
 */
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Velmelor.Net;
using Share_mc.Protocol;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Assets.mccode.Quest.Daily
{
    /// <summary>
    /// 誊写成功一次
    /// </summary>
    internal class DailyCustomFormulaTrianscribeHandler : AbsDailyQuestBase, IAopQuestAfter
    {
        public override QuestTargetType questTargetType
        {
            get { return QuestTargetType.CustomFormulaTrianscribe; }
        }

        public override void OnClickJump()
        {
            // The query carries McName set to the given constant, and the view opens only inside
            // the reply callback, so nothing shows until the server answers.
            RyAbsProtocol.Init(McLogicCode.CustomFormula_Query).AppendData("McName", "mc_triple_cube").SendProtocol((protocol) =>
             {
                 protocol.ErrorCode.Swith(protocol)
                                .Case(RyErrorCode.Common_Success.Value, s =>
                                {
                                //打开仓库
                                DtoCustomFormulaQuery dtoCustomFormulaQuery = s.GetMessage<DtoCustomFormulaQuery>();
                                     // The source is set to Main before the open event is issued;
                                     // only the success code is handled, and Default receives
                                     // null.
                                     McCustomFormulaManager.Instance.DepotComeFrom = ViewCustomFormulaDepot.ComeFrom.Main;
                                     this.ExIssueEvent(EventCode.View_OpenCustomFormulaDepot, dtoCustomFormulaQuery);
                                })
                                .Default(null);
             });
        }

        public override void AopHandle(RyAbsProtocol protocol)
        {
            if (protocol.ReqLogicCode == McLogicCode.CustomFormula_Submit.Value && protocol.ErrorCode == RyErrorCode.Common_Success.Value)
            {
                DoneOne();
            }
        }

        public override void OnFinish()
        {
        }
    }
}
