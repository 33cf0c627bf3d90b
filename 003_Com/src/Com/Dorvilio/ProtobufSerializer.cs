/*
 * Maps protobuf-net type keys to typed read routines so that a TypeModel can deserialize each
 * message, enum or value type in the Com.Dorvilio.Model namespace, including the types nested in
 * McProtobufMessage. Deserialize receives a numeric key, an optional existing value and a
 * ProtoReader, and a switch sends them to the Read overload for the type that key stands for. Most
 * keys cast the value straight to their type. Twenty keys go instead through a static ReadX
 * helper, which builds a new instance when the value is null before calling Read. Every result
 * comes back boxed as object, and keys outside 0 to 178 yield null.
 */
using ProtoBuf;
using ProtoBuf.Meta;
using System.Collections.Concurrent;
using ProtoBuf.Serializers;
using Com.Dorvilio.Model;

namespace Com.Dorvilio
{
    public sealed partial class ProtobufSerializer : TypeModel
    {
        /// <summary>
        /// Override of TypeModel.Deserialize that picks a typed reader by key. The value argument
        /// is the existing object to read into, and it may be null when there is none yet. The
        /// return value is whatever the chosen Read call returns, so the caller must use it and not
        /// the value it passed in. The method has no state of its own, and each call depends only
        /// on its three arguments.
        /// </summary>
        protected override object Deserialize(int key, object value, ProtoReader source)
        {

            // Each key from 0 to 178 has exactly one case, so 179 types can be read here. The
            // numbering must stay in step with how keys are assigned to types elsewhere in the
            // model. Inserting, removing or reordering a case would shift every later key onto the
            // wrong type, and the casts would then throw InvalidCastException or decode into the
            // wrong shape.
            switch (key)
            {
                // Direct-cast cases pass value straight to Read after a cast. For key 0 an
                // existing Dto_Complex is handed on as is. If value is null, the cast of a null
                // reference to a class type simply yields null, and the Read overload gets null.
                case 0: return Read((Com.Dorvilio.Model.Dto_Complex)value, source);
                case 1: return Read((Com.Dorvilio.Model.Dto_Pair)value, source);
                case 2: return Read((Com.Dorvilio.Model.DtoAccount)value, source);
                case 3: return Read((Com.Dorvilio.Model.McProtobufMessage)value, source);
                // This case goes through a helper rather than a direct cast. The helper swaps a
                // null value for a newly constructed ActivityType, so the cast never meets null.
                // If the type is a value type, casting null would throw at this point.
                case 4: return ProtobufSerializer.ReadActivityType((object)value, source);
                // Nested types of McProtobufMessage, such as Chat here, get keys of their own.
                // They are read on their own like top-level types, not as part of the outer
                // message.
                case 5: return Read((Com.Dorvilio.Model.McProtobufMessage.Chat)value, source);
                // The helper's name ClassiscResult matches the type it reads, and that type keeps
                // the same spelling.
                case 6: return ProtobufSerializer.ReadClassiscResult((object)value, source);
                case 7: return ProtobufSerializer.ReadCurrencyType((object)value, source);
                case 8: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_ActivityAwardItem)value, source);
                case 9: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_ActivityAwardItemList)value, source);
                case 10: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_Admin_CreatActivity)value, source);
                case 11: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_Admin_CreatSystemMailPlan)value, source);
                case 12: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_Admin_SystemMailPlanList)value, source);
                case 13: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_AdminAddNotice)value, source);
                case 14: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckMailPlan)value, source);
                case 15: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveData)value, source);
                case 16: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle)value, source);
                case 17: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_AdminNoticeList)value, source);
                case 18: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture)value, source);
                case 19: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList)value, source);
                case 20: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem)value, source);
                case 21: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin)value, source);
                case 22: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState)value, source);
                case 23: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard)value, source);
                case 24: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_ExtraClassicFormula)value, source);
                case 25: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_ExtraClassicFormulaList)value, source);
                case 26: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_HeadRespInfo)value, source);
                case 27: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_McSkinInfo)value, source);
                case 28: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_OwnHeadList)value, source);
                // Keys 29 and 30 use helpers named without the Dto_ prefix, but those helpers read
                // Dto_PayChannel and Dto_PayPlatform. Key 31 reads Dto_PayPlatformSwitch directly,
                // with no null substitution.
                case 29: return ProtobufSerializer.ReadPayChannel((object)value, source);
                case 30: return ProtobufSerializer.ReadPayPlatform((object)value, source);
                case 31: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_PayPlatformSwitch)value, source);
                case 32: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_Tips)value, source);
                case 33: return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_TipsInfo)value, source);
                case 34: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoActivityInfo)value, source);
                case 35: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoActivityQuestInfo)value, source);
                case 36: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoAngleUpdate)value, source);
                case 37: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoBillboard)value, source);
                case 38: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoBillboardWorldSelf)value, source);
                case 39: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoBoth_McArchive)value, source);
                case 40: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoC_HeadInfoList)value, source);
                case 41: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoC_HeadLengInfo)value, source);
                case 42: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoC_SetCurrentSkin)value, source);
                case 43: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoC_UpdateHead)value, source);
                case 44: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoCheckInReward)value, source);
                case 45: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoCheckInStatus)value, source);
                case 46: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoClassiscAward)value, source);
                case 47: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoCompleteMc)value, source);
                case 48: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormula)value, source);
                case 49: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaFreeContent)value, source);
                case 50: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaQuery)value, source);
                case 51: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaRecord)value, source);
                case 52: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit)value, source);
                case 53: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest)value, source);
                case 54: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoDareAward)value, source);
                case 55: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend)value, source);
                case 56: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoEmailSubmit)value, source);
                case 57: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare)value, source);
                case 58: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame)value, source);
                case 59: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord)value, source);
                case 60: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFeedback)value, source);
                case 61: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightAccept)value, source);
                case 62: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightCompleted)value, source);
                case 63: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightMarkProcessed)value, source);
                case 64: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightMatch)value, source);
                case 65: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightQueryResult)value, source);
                case 66: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightQuit)value, source);
                case 67: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightReadyde)value, source);
                case 68: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord)value, source);
                case 69: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightResult)value, source);
                case 70: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom)value, source);
                case 71: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightRoomEnter)value, source);
                case 72: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightRoomLeave)value, source);
                case 73: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightRoomQueryResp)value, source);
                case 74: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightRoomRecycle_Push)value, source);
                case 75: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightRoomUserEnter)value, source);
                case 76: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightSponsor)value, source);
                case 77: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFriend)value, source);
                case 78: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFriendApply)value, source);
                case 79: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoFriendApplyList)value, source);
                case 80: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoGameStatus)value, source);
                case 81: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoGrowUpReachLevelInfo)value, source);
                case 82: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoGuideComplete)value, source);
                case 83: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoHasUserCompletedMc)value, source);
                case 84: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoHostSelectStart)value, source);
                case 85: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoIl8nDatNodeList)value, source);
                case 86: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoIl8nNode)value, source);
                case 87: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoItem)value, source);
                case 88: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoItemAward)value, source);
                case 89: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoItemAwardList)value, source);
                case 90: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoItemListAndPriceList)value, source);
                case 91: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoItemPrice)value, source);
                case 92: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoJsonString)value, source);
                case 93: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoLeaveRoomInFight)value, source);
                case 94: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc)value, source);
                case 95: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate)value, source);
                case 96: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdateRquest)value, source);
                case 97: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoMail)value, source);
                case 98: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoMcBillboard)value, source);
                case 99: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoMcGrowUpInfo)value, source);
                case 100: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoMcInfo)value, source);
                case 101: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoMcLevel)value, source);
                case 102: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoMcLevelClassic)value, source);
                case 103: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoMcSkinDesc)value, source);
                case 104: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoNickNameSubmit)value, source);
                case 105: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoNomalTaskDay)value, source);
                case 106: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoNotHostExit)value, source);
                case 107: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoNotice)value, source);
                case 108: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoOnlineUserQuery)value, source);
                case 109: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoOnlineUserResp)value, source);
                case 110: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoOtherUserStat)value, source);
                case 111: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem)value, source);
                case 112: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem)value, source);
                case 113: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoPass)value, source);
                case 114: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc)value, source);
                case 115: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoPrepareUser)value, source);
                case 116: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo)value, source);
                case 117: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoReq_AddOrUpdateArchive)value, source);
                case 118: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass)value, source);
                case 119: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod)value, source);
                case 120: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoReq_NationalitySubmit)value, source);
                case 121: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoReq_Requestmeta)value, source);
                case 122: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoRequestExchange)value, source);
                case 123: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoRequestMcBillboard)value, source);
                case 124: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoRequestReset)value, source);
                case 125: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword)value, source);
                case 126: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate)value, source);
                case 127: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoResp_MatePackage)value, source);
                case 128: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoResp_OtherUserQuery)value, source);
                case 129: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoResp_PassLevelResult)value, source);
                case 130: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoResp_UserInfoStatistics)value, source);
                case 131: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoResp_UserMcStat)value, source);
                // Key 132 reaches DtoRoomState through ReadRoomState. The case does not follow the
                // direct-cast pattern its neighbours use.
                case 132: return ProtobufSerializer.ReadRoomState((object)value, source);
                case 133: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoRuntimeNotice)value, source);
                case 134: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoS_HeadLengthInfoList)value, source);
                case 135: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoS_McCurrentSkin)value, source);
                case 136: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoS_McSkinDataList)value, source);
                case 137: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoS_UserCurrentMcSkin)value, source);
                case 138: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoS_UserInfo)value, source);
                case 139: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoSeachFriend)value, source);
                case 140: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoSeenGoods)value, source);
                case 141: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoSelectMc)value, source);
                case 142: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoSponsorRuntimeFight)value, source);
                case 143: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoStateUpdate)value, source);
                case 144: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoSubmitMcInitRandom)value, source);
                case 145: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoSystemFormula)value, source);
                case 146: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoSystemMail)value, source);
                case 147: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoSystemMailList)value, source);
                case 148: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoTaskDay)value, source);
                case 149: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoToFightRoom)value, source);
                case 150: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend)value, source);
                case 151: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoUserItem)value, source);
                case 152: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard)value, source);
                case 153: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelInfo)value, source);
                case 154: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoUserNotice)value, source);
                case 155: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoUserReadyToFight_Resp)value, source);
                case 156: return Read((Com.Dorvilio.Model.McProtobufMessage.DtoUserSubmit)value, source);
                // From key 157 on, the helper cases cluster. Keys 157, 158, 161 to 168, 174, 175,
                // 177 and 178 all swap a null value for a new instance before reading, while the
                // keys between them cast directly.
                case 157: return ProtobufSerializer.ReadExchangeType((object)value, source);
                case 158: return ProtobufSerializer.ReadFightAcceptStatus((object)value, source);
                // Il8nFormat and Il8nFormatList, keys 159 and 160, are cast directly. Key 161 goes
                // through a helper.
                case 159: return Read((Com.Dorvilio.Model.McProtobufMessage.Il8nFormat)value, source);
                case 160: return Read((Com.Dorvilio.Model.McProtobufMessage.Il8nFormatList)value, source);
                case 161: return ProtobufSerializer.ReadIl8nLocalTranslateType((object)value, source);
                case 162: return ProtobufSerializer.ReadItemStatus((object)value, source);
                case 163: return ProtobufSerializer.ReadItemType((object)value, source);
                case 164: return ProtobufSerializer.ReadLevelDifficulty((object)value, source);
                case 165: return ProtobufSerializer.ReadMcMode((object)value, source);
                case 166: return ProtobufSerializer.ReadPassLevelType((object)value, source);
                case 167: return ProtobufSerializer.ReadQuestStatus((object)value, source);
                case 168: return ProtobufSerializer.ReadQuestTargetType((object)value, source);
                case 169: return Read((Com.Dorvilio.Model.McProtobufMessage.RankingMatchAward)value, source);
                case 170: return Read((Com.Dorvilio.Model.McProtobufMessage.RankingMatchAwardRuleList)value, source);
                case 171: return Read((Com.Dorvilio.Model.McProtobufMessage.SystemFormulaStepDescIl8n)value, source);
                case 172: return Read((Com.Dorvilio.Model.McProtobufMessage.SystemMailJudgeMentInfo)value, source);
                case 173: return Read((Com.Dorvilio.Model.McProtobufMessage.SystemMailJudgeMentInfoList)value, source);
                case 174: return ProtobufSerializer.ReadSystemMailJudgeType((object)value, source);
                case 175: return ProtobufSerializer.ReadThirdChanelType((object)value, source);
                // Key 176 reads the nested User type, which sits among the last direct-cast cases.
                case 176: return Read((Com.Dorvilio.Model.McProtobufMessage.User)value, source);
                case 177: return ProtobufSerializer.ReadUserLevelType((object)value, source);
                // Key 178 is the only case whose type, NationalityType, lies directly in
                // Com.Dorvilio.Model and not inside McProtobufMessage.
                case 178: return ProtobufSerializer.ReadNationalityType((object)value, source);
            }
            // Any key without a case, including negative keys and keys above 178, ends up here.
            // The method then returns null without reading from source, so the reader's position
            // is left unchanged.
            return null;
        }
        /// <summary>
        /// Reads an ActivityType for key 4. A non-null value is cast and passed on, and a null
        /// value is replaced by new ActivityType(). Either way the Read result is returned boxed as
        /// object.
        /// </summary>
        internal static object ReadActivityType(object value, ProtoReader source)
        {
            // Testing for null before the cast is what lets key 4 accept a caller that has no
            // existing instance.
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.ActivityType)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.ActivityType(), source);
            }
        }
        /// <summary>
        /// Reads a ClassiscResult for key 6, with the same null handling as the other helpers. If
        /// value is null, a freshly constructed ClassiscResult is handed to Read and the value
        /// stays null.
        /// </summary>
        internal static object ReadClassiscResult(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.ClassiscResult)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.ClassiscResult(), source);
            }
        }
        /// <summary>
        /// Reads a CurrencyType for key 7. A supplied value is cast and read into. Without one, a
        /// default-constructed CurrencyType is the starting point.
        /// </summary>
        internal static object ReadCurrencyType(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.CurrencyType)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.CurrencyType(), source);
            }
        }
        /// <summary>
        /// Reads Dto_PayChannel for key 29. The helper is named ReadPayChannel, but the cast and
        /// constructor both use Dto_PayChannel, so a rename would need to touch both lines.
        /// </summary>
        internal static object ReadPayChannel(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_PayChannel)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.Dto_PayChannel(), source);
            }
        }
        /// <summary>
        /// Reads Dto_PayPlatform for key 30, following the same pattern as ReadPayChannel. The null
        /// check picks between the caller's instance and a new Dto_PayPlatform().
        /// </summary>
        internal static object ReadPayPlatform(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.Dto_PayPlatform)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.Dto_PayPlatform(), source);
            }
        }
        /// <summary>
        /// Reads DtoRoomState for key 132. Here too the helper's name drops part of the type name,
        /// so it should be searched for by its cast rather than by its name.
        /// </summary>
        internal static object ReadRoomState(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.DtoRoomState)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.DtoRoomState(), source);
            }
        }
        /// <summary>
        /// Reads an ExchangeType for key 157. When value is null, the new ExchangeType() sent to
        /// Read has only what its parameterless constructor gives it.
        /// </summary>
        internal static object ReadExchangeType(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.ExchangeType)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.ExchangeType(), source);
            }
        }
        /// <summary>
        /// Reads a FightAcceptStatus for key 158. This helper is used only by that one case, so it
        /// is tied to that key's position in the switch.
        /// </summary>
        internal static object ReadFightAcceptStatus(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.FightAcceptStatus)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.FightAcceptStatus(), source);
            }
        }
        /// <summary>
        /// Reads an Il8nLocalTranslateType for key 161. A non-null value must really be that type,
        /// or the cast throws InvalidCastException before any bytes are read.
        /// </summary>
        internal static object ReadIl8nLocalTranslateType(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.Il8nLocalTranslateType)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.Il8nLocalTranslateType(), source);
            }
        }
        /// <summary>
        /// Reads an ItemStatus for key 162, choosing between the cast value and a new ItemStatus()
        /// by the same null test.
        /// </summary>
        internal static object ReadItemStatus(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.ItemStatus)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.ItemStatus(), source);
            }
        }
        /// <summary>
        /// Reads an ItemType for key 163. Like every helper here it is static and internal, so it
        /// needs no instance of the model.
        /// </summary>
        internal static object ReadItemType(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.ItemType)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.ItemType(), source);
            }
        }
        /// <summary>
        /// Reads a LevelDifficulty for key 164. If the caller passes null, the new
        /// LevelDifficulty() that this helper makes is the object handed on.
        /// </summary>
        internal static object ReadLevelDifficulty(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.LevelDifficulty)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.LevelDifficulty(), source);
            }
        }
        /// <summary>
        /// Reads an McMode for key 165. Either branch ends in a Read call, and its result is the
        /// helper's result.
        /// </summary>
        internal static object ReadMcMode(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.McMode)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.McMode(), source);
            }
        }
        /// <summary>
        /// Reads a PassLevelType for key 166. Only the starting instance differs between the two
        /// branches, and Read receives the same source in both.
        /// </summary>
        internal static object ReadPassLevelType(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.PassLevelType)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.PassLevelType(), source);
            }
        }
        /// <summary>
        /// Reads a QuestStatus for key 167, replacing a null value with new QuestStatus() before
        /// the typed Read.
        /// </summary>
        internal static object ReadQuestStatus(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.QuestStatus)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.QuestStatus(), source);
            }
        }
        /// <summary>
        /// Reads a QuestTargetType for key 168. This is the last of the consecutive helper keys
        /// that begin at 161.
        /// </summary>
        internal static object ReadQuestTargetType(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.QuestTargetType)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.QuestTargetType(), source);
            }
        }
        /// <summary>
        /// Reads a SystemMailJudgeType for key 174. Keys 172 and 173, whose type names start with
        /// SystemMailJudgeMentInfo, are cast directly instead.
        /// </summary>
        internal static object ReadSystemMailJudgeType(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.SystemMailJudgeType)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.SystemMailJudgeType(), source);
            }
        }
        /// <summary>
        /// Reads a ThirdChanelType for key 175. If value is null, a new ThirdChanelType() is
        /// created first.
        /// </summary>
        internal static object ReadThirdChanelType(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.ThirdChanelType)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.ThirdChanelType(), source);
            }
        }
        /// <summary>
        /// Reads a UserLevelType for key 177. Key 176 reads User directly, with no null
        /// substitution.
        /// </summary>
        internal static object ReadUserLevelType(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.McProtobufMessage.UserLevelType)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.McProtobufMessage.UserLevelType(), source);
            }
        }
        /// <summary>
        /// Reads NationalityType for key 178. Unlike the other helpers, it names the type in
        /// Com.Dorvilio.Model directly rather than inside McProtobufMessage, so a same-named nested
        /// type would not be picked up here.
        /// </summary>
        internal static object ReadNationalityType(object value, ProtoReader source)
        {
            if (value != null)
            {
                return Read((Com.Dorvilio.Model.NationalityType)value, source);
            }
            else
            {
                return Read(new Com.Dorvilio.Model.NationalityType(), source);
            }
        }
    }
}
