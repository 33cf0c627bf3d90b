/*
 * Encodes and decodes four message classes with protobuf-net inside this TypeModel: DtoEnterGame,
 * DtoExchangeRecord, DtoFeedback and DtoFightAccept. Each Write checks the exact runtime type,
 * emits the populated fields in ascending field-number order, and ends by re-emitting any unknown
 * fields stored on the object. Each Read loops over field headers until the reader returns zero.
 * It creates the target object on the first field it sees and sends each field number either to a
 * property or to extension data. DtoEnterGame is the composite case: its nested and repeated
 * fields call the Write/Read overloads for other Dto types, including the DtoExchangeRecord pair
 * below.
 */
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Com.Dorvilio
{
	public sealed partial class ProtobufSerializer : TypeModel
	{
		/// <summary>
		/// Serializes a DtoEnterGame as fields 1–5 and 7–16. No field 6 is written here, and none
		/// is read into a property. Null references and null lists are skipped, so they cost no
		/// bytes on the wire. Each nested message is length-prefixed: StartSubItem opens it, the
		/// matching Write overload fills it, and EndSubItem closes it.
		/// </summary>
		private static void Write(Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame value, ProtoWriter writer)
		{
			// Only the exact class is accepted. A derived instance throws here before anything
			// reaches the writer, because this serializer has no layout for extra subtype members.
			if (value.GetType() != typeof(Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame), value.GetType());
			}
			Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend userExtend = value.DtoUserExtend;
			if (userExtend != null)
			{
				// Field 1 is length-delimited (wire type 2), so its tag byte is (1 << 3) | 2 = 10.
				// The payload's length is finished when EndSubItem runs.
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				// The token returned here must be handed back to EndSubItem after the nested Write
				// returns. Start/End pairs have to nest strictly, like brackets, for the length
				// prefixes to come out right.
				SubItemToken token = ProtoWriter.StartSubItem(userExtend, writer);
				Write(userExtend, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			Com.Dorvilio.Model.McProtobufMessage.DtoCheckInReward checkInReward = value.DtoCheckInReward;
			if (checkInReward != null)
			{
				ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(checkInReward, writer);
				Write(checkInReward, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			Com.Dorvilio.Model.McProtobufMessage.DtoCheckInStatus checkInStatus = value.DtoCheckInStatus;
			if (checkInStatus != null)
			{
				ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(checkInStatus, writer);
				Write(checkInStatus, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			// Repeated message fields are written as one header plus one sub-item per element, not
			// as a single packed block. An empty list therefore writes nothing, exactly like a
			// null one.
			List<Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord> exchangeRecords = value.DtoExchangeRecordList;
			if (exchangeRecords != null)
			{
				foreach (Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord dtoExchangeRecord in exchangeRecords)
				{
					// The header is written inside the loop, so three records produce three
					// separate field-4 entries. Read collects such a run in its do/while.
					ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(dtoExchangeRecord, writer);
					Write(dtoExchangeRecord, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			List<Com.Dorvilio.Model.McProtobufMessage.DtoMail> mails = value.DtoMailList;
			if (mails != null)
			{
				foreach (Com.Dorvilio.Model.McProtobufMessage.DtoMail dtoMail in mails)
				{
					ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(dtoMail, writer);
					Write(dtoMail, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			// Field 7 is a single plain string, not a list, despite the property name. It is
			// written only when it is non-null; an empty string is still written, as a tag plus a
			// zero length.
			string currentSkinList = value.CurrentSkinList;
			if (currentSkinList != null)
			{
				ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
				ProtoWriter.WriteString(currentSkinList, writer);
			}
			Com.Dorvilio.Model.McProtobufMessage.DtoResp_OtherUserQuery otherUserQuery = value.OtherUserQuery;
			if (otherUserQuery != null)
			{
				ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(otherUserQuery, writer);
				Write(otherUserQuery, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod currentPeriod = value.CurrentPeriod;
			if (currentPeriod != null)
			{
				ProtoWriter.WriteFieldHeader(9, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(currentPeriod, writer);
				Write(currentPeriod, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			// Repeated string field 10 follows the same one-header-per-element pattern as the
			// message lists, but uses WriteString in place of a sub-item.
			List<string> nationalities = value.NationalityList;
			if (nationalities != null)
			{
				foreach (string text in nationalities)
				{
					ProtoWriter.WriteFieldHeader(10, WireType.String, writer);
					ProtoWriter.WriteString(text, writer);
				}
			}
			Com.Dorvilio.Model.McProtobufMessage.DtoResp_UserInfoStatistics userInfoStatistics = value.UserInfoStatistics;
			if (userInfoStatistics != null)
			{
				ProtoWriter.WriteFieldHeader(11, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(userInfoStatistics, writer);
				Write(userInfoStatistics, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			List<Com.Dorvilio.Model.McProtobufMessage.DtoMcInfo> mcInfos = value.McInfos;
			if (mcInfos != null)
			{
				foreach (Com.Dorvilio.Model.McProtobufMessage.DtoMcInfo dtoMcInfo in mcInfos)
				{
					ProtoWriter.WriteFieldHeader(12, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(dtoMcInfo, writer);
					Write(dtoMcInfo, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			List<string> ownedMcs = value.OwnedMcList;
			if (ownedMcs != null)
			{
				foreach (string text2 in ownedMcs)
				{
					ProtoWriter.WriteFieldHeader(13, WireType.String, writer);
					ProtoWriter.WriteString(text2, writer);
				}
			}
			List<Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc> limitFreeMcs = value.LimitFreeMcList;
			if (limitFreeMcs != null)
			{
				foreach (Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc dtoLimitFreeMc in limitFreeMcs)
				{
					ProtoWriter.WriteFieldHeader(14, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(dtoLimitFreeMc, writer);
					Write(dtoLimitFreeMc, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			List<Com.Dorvilio.Model.McProtobufMessage.DtoUserItem> userItems = value.UserItems;
			if (userItems != null)
			{
				foreach (Com.Dorvilio.Model.McProtobufMessage.DtoUserItem dtoUserItem in userItems)
				{
					ProtoWriter.WriteFieldHeader(15, WireType.String, writer);
					SubItemToken token = ProtoWriter.StartSubItem(dtoUserItem, writer);
					Write(dtoUserItem, writer);
					ProtoWriter.EndSubItem(token, writer);
				}
			}
			Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaFreeContent customFormulaFreeContent = value.CustomFormulaFreeCountContent;
			if (customFormulaFreeContent != null)
			{
				// Field numbers of 16 and above no longer fit in one tag byte. (16 << 3) | 2 =
				// 130, which encodes as the two-byte varint 0x82 0x01.
				ProtoWriter.WriteFieldHeader(16, WireType.String, writer);
				SubItemToken token = ProtoWriter.StartSubItem(customFormulaFreeContent, writer);
				Write(customFormulaFreeContent, writer);
				ProtoWriter.EndSubItem(token, writer);
			}
			// Writes back any fields that Read could not map, such as a field 6, so that a decode
			// followed by an encode does not drop them.
			ProtoWriter.AppendExtensionData((IExtensible)value, writer);
		}

		/// <summary>
		/// Deserializes into value, or into a new DtoEnterGame if value is null, and returns that
		/// object. Fields may arrive in any order. A later occurrence of a single nested message
		/// merges into the earlier one instead of replacing it.
		/// </summary>
		private static Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame Read(Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame value, ProtoReader reader)
		{
			int header;
			// ReadFieldHeader returns zero at the end of the input or at the end of the enclosing
			// sub-item's length, so this loop stops exactly at this message's boundary.
			while ((header = reader.ReadFieldHeader()) > 0)
			{
				if (header == 1)
				{
					// Every branch repeats this lazy creation, so an object exists before any
					// property is touched, whichever field number comes first.
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						// Registers the freshly created instance with the reader before any of its
						// fields are filled in.
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					// The current property value is passed in as the merge target. If field 1
					// appears twice, the second payload updates the same DtoUserExtend instead of
					// building a new one.
					Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend dtoUserExtend = value.DtoUserExtend;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend result = Read(dtoUserExtend, reader);
					ProtoReader.EndSubItem(token, reader);
					// A null result leaves the existing property untouched; a non-null one is
					// stored.
					if (result != null)
					{
						value.DtoUserExtend = result;
					}
				}
				else if (header == 2)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					Com.Dorvilio.Model.McProtobufMessage.DtoCheckInReward dtoCheckInReward = value.DtoCheckInReward;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					Com.Dorvilio.Model.McProtobufMessage.DtoCheckInReward result = Read(dtoCheckInReward, reader);
					ProtoReader.EndSubItem(token, reader);
					if (result != null)
					{
						value.DtoCheckInReward = result;
					}
				}
				else if (header == 3)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					Com.Dorvilio.Model.McProtobufMessage.DtoCheckInStatus dtoCheckInStatus = value.DtoCheckInStatus;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					Com.Dorvilio.Model.McProtobufMessage.DtoCheckInStatus result = Read(dtoCheckInStatus, reader);
					ProtoReader.EndSubItem(token, reader);
					if (result != null)
					{
						value.DtoCheckInStatus = result;
					}
				}
				else if (header == 4)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					// Elements are added to the list obtained from the property or to a fresh
					// list. Here the existing elements are kept and new ones come after them,
					// unlike the single nested fields above, which merge.
					List<Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord> dtoExchangeRecordList = value.DtoExchangeRecordList;
					if (dtoExchangeRecordList == null)
					{
						dtoExchangeRecordList = new List<Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord>();
					}
					// Captures the current field number so that TryReadFieldHeader consumes only
					// the immediately following headers with the same number. For example, three
					// back-to-back field-4 entries are read in one pass of this do/while, and
					// control returns to the outer loop at the first different field.
					int fieldNumber = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						// Passing null makes each element a new DtoExchangeRecord; nothing is
						// merged between list entries.
						Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord item = Read((Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord)null, reader);
						ProtoReader.EndSubItem(token, reader);
						dtoExchangeRecordList.Add(item);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else if (header == 5)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					List<Com.Dorvilio.Model.McProtobufMessage.DtoMail> dtoMailList = value.DtoMailList;
					if (dtoMailList == null)
					{
						dtoMailList = new List<Com.Dorvilio.Model.McProtobufMessage.DtoMail>();
					}
					int fieldNumber = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Com.Dorvilio.Model.McProtobufMessage.DtoMail item = Read((Com.Dorvilio.Model.McProtobufMessage.DtoMail)null, reader);
						ProtoReader.EndSubItem(token, reader);
						dtoMailList.Add(item);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else if (header == 7)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					// A string read from the wire replaces any earlier value. Two field-7 entries
					// leave the second one stored.
					string text = reader.ReadString();
					if (text != null)
					{
						value.CurrentSkinList = text;
					}
				}
				else if (header == 8)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					Com.Dorvilio.Model.McProtobufMessage.DtoResp_OtherUserQuery otherUserQuery = value.OtherUserQuery;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					Com.Dorvilio.Model.McProtobufMessage.DtoResp_OtherUserQuery result = Read(otherUserQuery, reader);
					ProtoReader.EndSubItem(token, reader);
					if (result != null)
					{
						value.OtherUserQuery = result;
					}
				}
				else if (header == 9)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod currentPeriod = value.CurrentPeriod;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod result = Read(currentPeriod, reader);
					ProtoReader.EndSubItem(token, reader);
					if (result != null)
					{
						value.CurrentPeriod = result;
					}
				}
				else if (header == 10)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					List<string> nationalityList = value.NationalityList;
					if (nationalityList == null)
					{
						nationalityList = new List<string>();
					}
					int fieldNumber = reader.FieldNumber;
					do
					{
						// Each string element is added exactly as returned by ReadString, with no
						// null check, unlike the single-string field 7.
						nationalityList.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else if (header == 11)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					Com.Dorvilio.Model.McProtobufMessage.DtoResp_UserInfoStatistics userInfoStatistics = value.UserInfoStatistics;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					Com.Dorvilio.Model.McProtobufMessage.DtoResp_UserInfoStatistics result = Read(userInfoStatistics, reader);
					ProtoReader.EndSubItem(token, reader);
					if (result != null)
					{
						value.UserInfoStatistics = result;
					}
				}
				else if (header == 12)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					List<Com.Dorvilio.Model.McProtobufMessage.DtoMcInfo> mcInfos = value.McInfos;
					if (mcInfos == null)
					{
						mcInfos = new List<Com.Dorvilio.Model.McProtobufMessage.DtoMcInfo>();
					}
					int fieldNumber = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Com.Dorvilio.Model.McProtobufMessage.DtoMcInfo item = Read((Com.Dorvilio.Model.McProtobufMessage.DtoMcInfo)null, reader);
						ProtoReader.EndSubItem(token, reader);
						mcInfos.Add(item);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else if (header == 13)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					List<string> ownedMcList = value.OwnedMcList;
					if (ownedMcList == null)
					{
						ownedMcList = new List<string>();
					}
					int fieldNumber = reader.FieldNumber;
					do
					{
						ownedMcList.Add(reader.ReadString());
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else if (header == 14)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					List<Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc> limitFreeMcList = value.LimitFreeMcList;
					if (limitFreeMcList == null)
					{
						limitFreeMcList = new List<Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc>();
					}
					int fieldNumber = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc item = Read((Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc)null, reader);
						ProtoReader.EndSubItem(token, reader);
						limitFreeMcList.Add(item);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else if (header == 15)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					List<Com.Dorvilio.Model.McProtobufMessage.DtoUserItem> userItems = value.UserItems;
					if (userItems == null)
					{
						userItems = new List<Com.Dorvilio.Model.McProtobufMessage.DtoUserItem>();
					}
					int fieldNumber = reader.FieldNumber;
					do
					{
						SubItemToken token = ProtoReader.StartSubItem(reader);
						Com.Dorvilio.Model.McProtobufMessage.DtoUserItem item = Read((Com.Dorvilio.Model.McProtobufMessage.DtoUserItem)null, reader);
						ProtoReader.EndSubItem(token, reader);
						userItems.Add(item);
					}
					while (reader.TryReadFieldHeader(fieldNumber));
				}
				else if (header == 16)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaFreeContent customFormulaFreeCountContent = value.CustomFormulaFreeCountContent;
					SubItemToken token = ProtoReader.StartSubItem(reader);
					Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaFreeContent result = Read(customFormulaFreeCountContent, reader);
					ProtoReader.EndSubItem(token, reader);
					if (result != null)
					{
						value.CustomFormulaFreeCountContent = result;
					}
				}
				else
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					// Any unmatched field number is preserved on the object, including the unused
					// 6 and any number above 16, and Write will re-emit it later.
					reader.AppendExtensionData((IExtensible)value);
				}
			}
			// Empty input, where the loop never runs, still yields a new default object, so this
			// method never returns null.
			if (value == null)
			{
				Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame created = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterGame();
				ProtoReader.NoteObject(created, reader);
				value = created;
			}
			return value;
		}

		/// <summary>
		/// Fields 1–3 are plain int32 values written on every call, even when zero. An Id of 0
		/// still costs the two bytes 0x08 0x00. A negative value takes ten payload bytes under the
		/// int32 varint encoding. Only the string in field 4 is optional.
		/// </summary>
		private static void Write(Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord value, ProtoWriter writer)
		{
			if (value.GetType() != typeof(Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord), value.GetType());
			}
			int id = value.Id;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(id, writer);
			int sourceCount = value.SourceCount;
			ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
			ProtoWriter.WriteInt32(sourceCount, writer);
			int targetCount = value.TargetCount;
			ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
			ProtoWriter.WriteInt32(targetCount, writer);
			string exchangeType = value.ExchangeType;
			if (exchangeType != null)
			{
				// Field 4, length-delimited: the tag is (4 << 3) | 2 = 34, followed by the
				// string's length and its UTF-8 bytes.
				ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
				ProtoWriter.WriteString(exchangeType, writer);
			}
			ProtoWriter.AppendExtensionData((IExtensible)value, writer);
		}

		/// <summary>
		/// Same decoding loop as for DtoEnterGame, but with only scalar fields. A field absent from
		/// the input keeps whatever value the passed-in object or a fresh instance already had. A
		/// repeated scalar field overwrites, so the last occurrence wins.
		/// </summary>
		private static Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord Read(Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord value, ProtoReader reader)
		{
			int header;
			while ((header = reader.ReadFieldHeader()) > 0)
			{
				if (header == 1)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord created = new Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					// Reads a varint as int32. For example, the bytes 0x08 0x07 set Id to 7.
					int id = reader.ReadInt32();
					value.Id = id;
				}
				else if (header == 2)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord created = new Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					int sourceCount = reader.ReadInt32();
					value.SourceCount = sourceCount;
				}
				else if (header == 3)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord created = new Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					int targetCount = reader.ReadInt32();
					value.TargetCount = targetCount;
				}
				else if (header == 4)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord created = new Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					// A non-null string overwrites ExchangeType; the null check keeps the previous
					// value in the other case.
					string text = reader.ReadString();
					if (text != null)
					{
						value.ExchangeType = text;
					}
				}
				else
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord created = new Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					// Unrecognised fields are stored on the record so that its Write can append
					// them after field 4.
					reader.AppendExtensionData((IExtensible)value);
				}
			}
			// A record sent with no fields at all still comes back as a default instance rather
			// than null, so callers that add it to a list get a real element.
			if (value == null)
			{
				Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord created = new Com.Dorvilio.Model.McProtobufMessage.DtoExchangeRecord();
				ProtoReader.NoteObject(created, reader);
				value = created;
			}
			return value;
		}

		/// <summary>
		/// Writes the single optional string as field 1, with tag byte (1 &lt;&lt; 3) | 2 = 10.
		/// When FeedbackContent is null, the message body is empty apart from any preserved unknown
		/// fields.
		/// </summary>
		private static void Write(Com.Dorvilio.Model.McProtobufMessage.DtoFeedback value, ProtoWriter writer)
		{
			if (value.GetType() != typeof(Com.Dorvilio.Model.McProtobufMessage.DtoFeedback))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.Dorvilio.Model.McProtobufMessage.DtoFeedback), value.GetType());
			}
			string feedbackContent = value.FeedbackContent;
			if (feedbackContent != null)
			{
				ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
				ProtoWriter.WriteString(feedbackContent, writer);
			}
			ProtoWriter.AppendExtensionData((IExtensible)value, writer);
		}

		/// <summary>
		/// Reads field 1 into FeedbackContent and keeps every other field as extension data. An
		/// empty payload produces a DtoFeedback whose content is left at its default.
		/// </summary>
		private static Com.Dorvilio.Model.McProtobufMessage.DtoFeedback Read(Com.Dorvilio.Model.McProtobufMessage.DtoFeedback value, ProtoReader reader)
		{
			int header;
			while ((header = reader.ReadFieldHeader()) > 0)
			{
				if (header == 1)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoFeedback created = new Com.Dorvilio.Model.McProtobufMessage.DtoFeedback();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					string text = reader.ReadString();
					if (text != null)
					{
						value.FeedbackContent = text;
					}
				}
				else
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoFeedback created = new Com.Dorvilio.Model.McProtobufMessage.DtoFeedback();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					reader.AppendExtensionData((IExtensible)value);
				}
			}
			if (value == null)
			{
				Com.Dorvilio.Model.McProtobufMessage.DtoFeedback created = new Com.Dorvilio.Model.McProtobufMessage.DtoFeedback();
				ProtoReader.NoteObject(created, reader);
				value = created;
			}
			return value;
		}

		/// <summary>
		/// Writes Id as field 1 with wire type variant. Id 5 encodes as the two bytes 0x08 0x05,
		/// where 0x08 is (1 &lt;&lt; 3) | 0. Id 0 is still written, because there is no
		/// default-value skip.
		/// </summary>
		private static void Write(Com.Dorvilio.Model.McProtobufMessage.DtoFightAccept value, ProtoWriter writer)
		{
			if (value.GetType() != typeof(Com.Dorvilio.Model.McProtobufMessage.DtoFightAccept))
			{
				ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.Dorvilio.Model.McProtobufMessage.DtoFightAccept), value.GetType());
			}
			int id = value.Id;
			ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
			ProtoWriter.WriteInt32(id, writer);
			ProtoWriter.AppendExtensionData((IExtensible)value, writer);
		}

		/// <summary>
		/// Reads field 1 into Id, with the last occurrence winning, and routes everything else to
		/// extension data. The result is never null: input with no fields yields a new instance.
		/// </summary>
		private static Com.Dorvilio.Model.McProtobufMessage.DtoFightAccept Read(Com.Dorvilio.Model.McProtobufMessage.DtoFightAccept value, ProtoReader reader)
		{
			int header;
			while ((header = reader.ReadFieldHeader()) > 0)
			{
				if (header == 1)
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoFightAccept created = new Com.Dorvilio.Model.McProtobufMessage.DtoFightAccept();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					// For example, the bytes 0x08 0x05 reach this branch with header 1 and set Id
					// to 5.
					int id = reader.ReadInt32();
					value.Id = id;
				}
				else
				{
					if (value == null)
					{
						Com.Dorvilio.Model.McProtobufMessage.DtoFightAccept created = new Com.Dorvilio.Model.McProtobufMessage.DtoFightAccept();
						ProtoReader.NoteObject(created, reader);
						value = created;
					}
					// Unknown fields sent by a peer survive a round trip through this object,
					// because Write appends them after Id.
					reader.AppendExtensionData((IExtensible)value);
				}
			}
			if (value == null)
			{
				Com.Dorvilio.Model.McProtobufMessage.DtoFightAccept created = new Com.Dorvilio.Model.McProtobufMessage.DtoFightAccept();
				ProtoReader.NoteObject(created, reader);
				value = created;
			}
			return value;
		}
	}
}
