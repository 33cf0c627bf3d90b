/*
 * Finishes a flash quest when a custom formula good mark is successfully set to true. OnClickJump
 * queries the custom formulas for "mc_triple_cube" and, on success, records the depot origin and
 * opens the depot view with the returned data.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Velmelor;
using Share_mc;
using Share_mc.Protocol;
using Velmelor.Enum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using UnityEngine;

namespace Assets.mccode.Quest.Flash
{
	internal class FlashCustomFormulaGoodMarkHandler : AbsFlashQuestBase,IAopQuestAfter
	{
		public override QuestTargetType questTargetType
		{
			get { return QuestTargetType.GoodMakrForCustomFormula; }
		}

		public override QuestType questType
		{
			get { return QuestType.Flash; }
		}

		public override void OnClickJump()
        {
            RyAbsProtocol.Init(McLogicCode.CustomFormula_Query)
				.AppendData("McName", "mc_triple_cube")
				.SendProtocol(protocol =>
				{
					// Only the success code has its own branch. Every other error code falls
					// through to Default, and the depot view is not opened.
					protocol.ErrorCode.Swith(protocol)
						.Case(RyErrorCode.Common_Success.Value, s =>
						{
							DtoCustomFormulaQuery data = s.GetMessage<DtoCustomFormulaQuery>();
                            // This is set before the open event is issued, so the origin is
                            // already Main when View_OpenCustomFormulaDepot is raised with the
                            // query data.
                            McCustomFormulaManager.Instance.DepotComeFrom = ViewCustomFormulaDepot.ComeFrom.Main;
							this.ExIssueEvent(EventCode.View_OpenCustomFormulaDepot, data);
						}).Default();
                });
        }

		public override bool CheckProgess()
		{
			return true;
		}
        public override void AopHandle(RyAbsProtocol protocol)
        {
           if (protocol.ReqLogicCode == McLogicCode.CustomFormula_SetGoodMark.Value && protocol.ErrorCode == RyErrorCode.Common_Success.Value)
            {

                // isGoodMark is read from the request as a nullable bool. A missing value or false
                // returns before the status check.
                var data=protocol.ReqComplex.GetBool("isGoodMark");
                if (data==null||!data.Value)
                {
                    return;
                }
                if (questInfo.Status != QuestStatus.NotFinish)
                {
                    return;
                }
                questInfo.Status = QuestStatus.Finish;
                SendChange();
            }
        }

        public override void OnFinish()
		{
		    
		}
	}
}
