/*
 * Converts several message objects to and from the protobuf wire format through protobuf-net's
 * ProtoWriter and ProtoReader, with one Write and one Read overload per type inside a partial
 * serializer class. Each Write rejects subclasses, emits fields in ascending field-number order,
 * and ends by re-emitting extension data. Each Read loops over field headers until the current
 * message or sub-item ends, creating its target object lazily on the first field. Nested messages
 * and list elements go to the matching overload between StartSubItem and EndSubItem, so every
 * nested call must stay bracketed in that order on both sides.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

namespace Com.Dorvilio{
    public sealed partial class ProtobufSerializer : TypeModel{
		/// <summary>
		/// Serializes a formula submission. The string fields 1, 4–8 and 10 are skipped when null,
		/// and the two path lists go out as repeated sub-messages at fields 2 and 3. The boolean at
		/// field 9 is always written, so false still costs a header and one varint byte.
		/// </summary>
		private static void Write(Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit getSrc, global::ProtoBuf.ProtoWriter dest){
			Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit typedObj = (Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit)getSrc;
			// Only the exact type is accepted; a subclass could carry members this method cannot
			// write, so ThrowUnexpectedSubtype aborts instead of dropping them.
			if (!object.ReferenceEquals(getSrc.GetType(), typeof(Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit))) { TypeModel.ThrowUnexpectedSubtype(typeof(Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit), getSrc.GetType()); }
	
			string tmp = typedObj.McName;
			// A null string produces no header at all, which a reader treats the same as an absent
			// field. An empty string still writes a header with length zero.
			if(tmp != null)
			{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(tmp, dest);
			}
			
			{
			// Each element becomes its own field-2 entry rather than one packed block, because
			// length-delimited sub-messages cannot be packed. A null or empty list writes nothing.
			System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> tmp2 = typedObj.InitPath;
			if(tmp2 !=null )
			{
			foreach(Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc tmp4 in tmp2)
			{
				 // StartSubItem returns a token that EndSubItem needs to fill in this element's
				 // length prefix, so the element's Write must sit between the two calls and each
				 // iteration pairs its own token.
				 global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);var tmp3 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp4, dest); 
				Write(tmp4,dest);
				 global::ProtoBuf.ProtoWriter.EndSubItem(tmp3, dest);
			}
			}
			}
			
			{
			// Uses the same repeated layout as field 2, under field number 3; the distinct numbers
			// are what let Read tell the two lists apart.
			System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> tmp5 = typedObj.FormulaPath;
			if(tmp5 !=null )
			{
			foreach(Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc tmp7 in tmp5)
			{
				 global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, dest);var tmp6 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp7, dest); 
				Write(tmp7,dest);
				 global::ProtoBuf.ProtoWriter.EndSubItem(tmp6, dest);
			}
			}
			}
			
			string tmp8 = typedObj.FormulaPlan;
			if(tmp8 != null)
			{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(tmp8, dest);
			}
			
			string tmp9 = typedObj.FormulaVisual;
			if(tmp9 != null)
			{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(tmp9, dest);
			}
			
			string tmp10 = typedObj.FormulaDesc;
			if(tmp10 != null)
			{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(tmp10, dest);
			}
			
			string tmp11 = typedObj.FormulaMaterials;
			if(tmp11 != null)
			{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(tmp11, dest);
			}
			
			string tmp12 = typedObj.StepDesc;
			if(tmp12 != null)
			{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(tmp12, dest);
			}
			
			// Value types have no null to test, so the flag is written unconditionally as a varint
			// 0 or 1.
			bool tmp13 = typedObj.isOpen;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteBoolean(tmp13, dest);
			
			string tmp14 = typedObj.FormulaName;
			if(tmp14 != null)
			{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(tmp14, dest);
			}
			// Unknown fields captured by a Read's default branch are appended after the known
			// ones, so fields this code does not model survive a read-then-write round trip.
			global::ProtoBuf.ProtoWriter.AppendExtensionData(typedObj, dest); 
		}
		/// <summary>
		/// Deserializes a formula submission, filling the passed instance when it is non-null and
		/// otherwise creating one. Fields may arrive in any order, and a repeated scalar field
		/// keeps its last value.
		/// </summary>
		static Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit Read(Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit read, global::ProtoBuf.ProtoReader source)
		{
			// ReadFieldHeader returns 0 at the end of the stream or of the enclosing sub-item,
			// which ends the loop. Each case creates the object and registers it with NoteObject
			// before touching any field, so reference tracking sees it before any nested read.
			int fieldNumber;
			while((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber) { case 1: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}string tmp15 = source.ReadString();
			// Only a non-null string replaces the current McName.
			if(tmp15 != null)
			{read.McName = tmp15;
			} break; case 2: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc>
			 tmp17 = read.InitPath; 
			// Reads one element, then TryReadFieldHeader consumes the next header only if it
			// carries the same field number, so consecutive field-2 entries are gathered in one
			// pass and any other number is left for the outer loop. Each element is read with a
			// null target, so a fresh DtoPathOfMc is built per entry and added to tmp17. tmp17
			// starts from the current InitPath or from a new empty list.
			if(tmp17 == null) { tmp17 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc>(); }int Read17 = source.FieldNumber; do {var token17 = global::ProtoBuf.ProtoReader.StartSubItem(source); Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc item17 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc)null,source); global::ProtoBuf.ProtoReader.EndSubItem(token17, source); tmp17.Add(item17);} while(source.TryReadFieldHeader(Read17));
			 break; case 3: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc>
			 tmp18 = read.FormulaPath; 
			// Runs the same consecutive-entry loop for field 3, collecting into tmp18, which
			// starts from FormulaPath or from a new empty list.
			if(tmp18 == null) { tmp18 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc>(); }int Read18 = source.FieldNumber; do {var token18 = global::ProtoBuf.ProtoReader.StartSubItem(source); Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc item18 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc)null,source); global::ProtoBuf.ProtoReader.EndSubItem(token18, source); tmp18.Add(item18);} while(source.TryReadFieldHeader(Read18));
			 break; case 4: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}string tmp19 = source.ReadString();
			if(tmp19 != null)
			{read.FormulaPlan = tmp19;
			} break; case 5: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}string tmp20 = source.ReadString();
			if(tmp20 != null)
			{read.FormulaVisual = tmp20;
			} break; case 6: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}string tmp21 = source.ReadString();
			if(tmp21 != null)
			{read.FormulaDesc = tmp21;
			} break; case 7: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}string tmp22 = source.ReadString();
			if(tmp22 != null)
			{read.FormulaMaterials = tmp22;
			} break; case 8: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}string tmp23 = source.ReadString();
			if(tmp23 != null)
			{read.StepDesc = tmp23;
			} break; case 9: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}bool tmp24 = source.ReadBoolean();
			// Booleans are assigned without a null check, so a repeated field 9 leaves the last
			// value read.
			read.isOpen = tmp24;
			 break; case 10: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}string tmp25 = source.ReadString();
			if(tmp25 != null)
			{read.FormulaName = tmp25;
			} break; default: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}source.AppendExtensionData(read); break; }}
			// Reached when the input held no fields at all, for example an empty sub-message; the
			// caller still gets an empty, registered instance rather than null.
			if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoCustomFormulaSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}
			return read;
		}
		/// <summary>
		/// Serializes a daily quest. The eight int fields are written even when zero, so a default
		/// quest still emits all of them plus the status. As with standard protobuf int32 encoding,
		/// a negative value is sign-extended and takes ten bytes.
		/// </summary>
		private static void Write(Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest getSrc, global::ProtoBuf.ProtoWriter dest){
			Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest typedObj = (Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest)getSrc;
			if (!object.ReferenceEquals(getSrc.GetType(), typeof(Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest))) { TypeModel.ThrowUnexpectedSubtype(typeof(Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest), getSrc.GetType()); }
	
			int tmp26 = typedObj.Id;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(tmp26, dest);
			
			int tmp27 = typedObj.QuestId;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(tmp27, dest);
			
			string tmp28 = typedObj.DailyQuestType;
			if(tmp28 != null)
			{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(tmp28, dest);
			}
			
			int tmp29 = typedObj.TargetNum;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(tmp29, dest);
			
			int tmp30 = typedObj.ProgessNum;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(tmp30, dest);
			
			Com.Dorvilio.Model.McProtobufMessage.QuestStatus tmp31 = typedObj.Status;
			// The enum is mapped by name to fixed wire numbers rather than by its underlying
			// value: NotFinish→1, Finish→2, GotAward→3, Invalid→4. Any other value, such as an
			// integer cast to QuestStatus without a matching name, goes to ThrowEnumException.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest); switch (tmp31) { case Com.Dorvilio.Model.McProtobufMessage.QuestStatus.NotFinish: global::ProtoBuf.ProtoWriter.WriteInt32(1, dest); break; case Com.Dorvilio.Model.McProtobufMessage.QuestStatus.Finish: global::ProtoBuf.ProtoWriter.WriteInt32(2, dest); break; case Com.Dorvilio.Model.McProtobufMessage.QuestStatus.GotAward: global::ProtoBuf.ProtoWriter.WriteInt32(3, dest); break; case Com.Dorvilio.Model.McProtobufMessage.QuestStatus.Invalid: global::ProtoBuf.ProtoWriter.WriteInt32(4, dest); break; default: global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, tmp31); break; }
			
			int tmp32 = typedObj.ExpAward;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(tmp32, dest);
			
			int tmp33 = typedObj.GoldAward;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(tmp33, dest);
			
			int tmp34 = typedObj.IntellectAward;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(tmp34, dest);
			
			int tmp35 = typedObj.StaminaAward;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(tmp35, dest);
			global::ProtoBuf.ProtoWriter.AppendExtensionData(typedObj, dest); 
		}
		/// <summary>
		/// Deserializes a daily quest. Every field is optional on the wire, so an absent int keeps
		/// whatever the new or passed instance already holds.
		/// </summary>
		static Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest Read(Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest read, global::ProtoBuf.ProtoReader source)
		{
			int fieldNumber;
			while((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber) { case 1: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest();global::ProtoBuf.ProtoReader.NoteObject(read, source);}int tmp36 = source.ReadInt32();
			read.Id = tmp36;
			 break; case 2: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest();global::ProtoBuf.ProtoReader.NoteObject(read, source);}int tmp37 = source.ReadInt32();
			read.QuestId = tmp37;
			 break; case 3: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest();global::ProtoBuf.ProtoReader.NoteObject(read, source);}string tmp38 = source.ReadString();
			if(tmp38 != null)
			{read.DailyQuestType = tmp38;
			} break; case 4: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest();global::ProtoBuf.ProtoReader.NoteObject(read, source);}int tmp39 = source.ReadInt32();
			read.TargetNum = tmp39;
			 break; case 5: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest();global::ProtoBuf.ProtoReader.NoteObject(read, source);}int tmp40 = source.ReadInt32();
			read.ProgessNum = tmp40;
			 break; case 6: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest();global::ProtoBuf.ProtoReader.NoteObject(read, source);}int Read41 = source.ReadInt32();
			Com.Dorvilio.Model.McProtobufMessage.QuestStatus tmp41 = default(Com.Dorvilio.Model.McProtobufMessage.QuestStatus);
			// Reverses the Write table; for example, wire value 3 becomes GotAward. A number
			// outside 1–4, including 0, is rejected through ThrowEnumException instead of being
			// stored as a raw value.
			switch (Read41) { case 1: tmp41 = Com.Dorvilio.Model.McProtobufMessage.QuestStatus.NotFinish; break; case 2: tmp41 = Com.Dorvilio.Model.McProtobufMessage.QuestStatus.Finish; break; case 3: tmp41 = Com.Dorvilio.Model.McProtobufMessage.QuestStatus.GotAward; break; case 4: tmp41 = Com.Dorvilio.Model.McProtobufMessage.QuestStatus.Invalid; break; default: source.ThrowEnumException(typeof(Com.Dorvilio.Model.McProtobufMessage.QuestStatus), Read41); break; }
			read.Status = tmp41;
			 break; case 7: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest();global::ProtoBuf.ProtoReader.NoteObject(read, source);}int tmp42 = source.ReadInt32();
			read.ExpAward = tmp42;
			 break; case 8: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest();global::ProtoBuf.ProtoReader.NoteObject(read, source);}int tmp43 = source.ReadInt32();
			read.GoldAward = tmp43;
			 break; case 9: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest();global::ProtoBuf.ProtoReader.NoteObject(read, source);}int tmp44 = source.ReadInt32();
			read.IntellectAward = tmp44;
			 break; case 10: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest();global::ProtoBuf.ProtoReader.NoteObject(read, source);}int tmp45 = source.ReadInt32();
			read.StaminaAward = tmp45;
			 break; default: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest();global::ProtoBuf.ProtoReader.NoteObject(read, source);}source.AppendExtensionData(read); break; }}
			if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest();global::ProtoBuf.ProtoReader.NoteObject(read, source);}
			return read;
		}
		/// <summary>
		/// Serializes the two counters as varints at fields 1 and 2, both always present even when
		/// zero.
		/// </summary>
		private static void Write(Com.Dorvilio.Model.McProtobufMessage.DtoDareAward getSrc, global::ProtoBuf.ProtoWriter dest){
			Com.Dorvilio.Model.McProtobufMessage.DtoDareAward typedObj = (Com.Dorvilio.Model.McProtobufMessage.DtoDareAward)getSrc;
			if (!object.ReferenceEquals(getSrc.GetType(), typeof(Com.Dorvilio.Model.McProtobufMessage.DtoDareAward))) { TypeModel.ThrowUnexpectedSubtype(typeof(Com.Dorvilio.Model.McProtobufMessage.DtoDareAward), getSrc.GetType()); }
	
			int tmp46 = typedObj.SpendTime;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(tmp46, dest);
			
			int tmp47 = typedObj.SpendStep;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest); global::ProtoBuf.ProtoWriter.WriteInt32(tmp47, dest);
			global::ProtoBuf.ProtoWriter.AppendExtensionData(typedObj, dest); 
		}
		/// <summary>
		/// Reads the two counters into the passed instance when given one. An empty sub-item yields
		/// a fresh instance through the final check.
		/// </summary>
		static Com.Dorvilio.Model.McProtobufMessage.DtoDareAward Read(Com.Dorvilio.Model.McProtobufMessage.DtoDareAward read, global::ProtoBuf.ProtoReader source)
		{
			int fieldNumber;
			while((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber) { case 1: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDareAward();global::ProtoBuf.ProtoReader.NoteObject(read, source);}int tmp48 = source.ReadInt32();
			read.SpendTime = tmp48;
			 break; case 2: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDareAward();global::ProtoBuf.ProtoReader.NoteObject(read, source);}int tmp49 = source.ReadInt32();
			read.SpendStep = tmp49;
			 break; default: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDareAward();global::ProtoBuf.ProtoReader.NoteObject(read, source);}source.AppendExtensionData(read); break; }}
			if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDareAward();global::ProtoBuf.ProtoReader.NoteObject(read, source);}
			return read;
		}
		/// <summary>
		/// Serializes one optional string at field 1; with a null nickname and no extension data,
		/// the message body is empty.
		/// </summary>
		private static void Write(Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend getSrc, global::ProtoBuf.ProtoWriter dest){
			Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend typedObj = (Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend)getSrc;
			if (!object.ReferenceEquals(getSrc.GetType(), typeof(Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend))) { TypeModel.ThrowUnexpectedSubtype(typeof(Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend), getSrc.GetType()); }
	
			string tmp50 = typedObj.TargetNickName;
			if(tmp50 != null)
			{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(tmp50, dest);
			}
			global::ProtoBuf.ProtoWriter.AppendExtensionData(typedObj, dest); 
		}
		/// <summary>
		/// Reads field 1 into TargetNickName and keeps any other field as extension data for the
		/// next Write.
		/// </summary>
		static Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend Read(Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend read, global::ProtoBuf.ProtoReader source)
		{
			int fieldNumber;
			while((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber) { case 1: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend();global::ProtoBuf.ProtoReader.NoteObject(read, source);}string tmp51 = source.ReadString();
			if(tmp51 != null)
			{read.TargetNickName = tmp51;
			} break; default: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend();global::ProtoBuf.ProtoReader.NoteObject(read, source);}source.AppendExtensionData(read); break; }}
			if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoDeleteFriend();global::ProtoBuf.ProtoReader.NoteObject(read, source);}
			return read;
		}
		/// <summary>
		/// Serializes the single optional Email string at field 1 with the same null-skip rule as
		/// the other string fields.
		/// </summary>
		private static void Write(Com.Dorvilio.Model.McProtobufMessage.DtoEmailSubmit getSrc, global::ProtoBuf.ProtoWriter dest){
			Com.Dorvilio.Model.McProtobufMessage.DtoEmailSubmit typedObj = (Com.Dorvilio.Model.McProtobufMessage.DtoEmailSubmit)getSrc;
			if (!object.ReferenceEquals(getSrc.GetType(), typeof(Com.Dorvilio.Model.McProtobufMessage.DtoEmailSubmit))) { TypeModel.ThrowUnexpectedSubtype(typeof(Com.Dorvilio.Model.McProtobufMessage.DtoEmailSubmit), getSrc.GetType()); }
	
			string tmp52 = typedObj.Email;
			if(tmp52 != null)
			{
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest); global::ProtoBuf.ProtoWriter.WriteString(tmp52, dest);
			}
			global::ProtoBuf.ProtoWriter.AppendExtensionData(typedObj, dest); 
		}
		/// <summary>
		/// Mirrors the Write above: field 1 fills Email, and any other field number is kept for
		/// re-emission.
		/// </summary>
		static Com.Dorvilio.Model.McProtobufMessage.DtoEmailSubmit Read(Com.Dorvilio.Model.McProtobufMessage.DtoEmailSubmit read, global::ProtoBuf.ProtoReader source)
		{
			int fieldNumber;
			while((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber) { case 1: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoEmailSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}string tmp53 = source.ReadString();
			if(tmp53 != null)
			{read.Email = tmp53;
			} break; default: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoEmailSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}source.AppendExtensionData(read); break; }}
			if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoEmailSubmit();global::ProtoBuf.ProtoReader.NoteObject(read, source);}
			return read;
		}
		/// <summary>
		/// Serializes two optional nested messages. Each non-null one is wrapped in its own
		/// length-delimited sub-item and passed to the overload for its type; DtoDareAward uses the
		/// Write earlier in this class.
		/// </summary>
		private static void Write(Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare getSrc, global::ProtoBuf.ProtoWriter dest){
			Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare typedObj = (Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare)getSrc;
			if (!object.ReferenceEquals(getSrc.GetType(), typeof(Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare))) { TypeModel.ThrowUnexpectedSubtype(typeof(Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare), getSrc.GetType()); }
	
			{
			Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend tmp54 = typedObj.UserExtend;
			if(tmp54 != null)
			{
			 // Header, StartSubItem, nested Write and EndSubItem must stay in this order, because
			 // EndSubItem uses the token to fix up the length of what the nested Write produced.
			 global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, WireType.String, dest);var tmp55 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp54, dest); 
			Write(tmp54,dest);
			 global::ProtoBuf.ProtoWriter.EndSubItem(tmp55, dest);
			}
			}
			
			{
			Com.Dorvilio.Model.McProtobufMessage.DtoDareAward tmp56 = typedObj.DareAward;
			if(tmp56 != null)
			{
			 global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, WireType.String, dest);var tmp57 = global::ProtoBuf.ProtoWriter.StartSubItem(tmp56, dest); 
			Write(tmp56,dest);
			 global::ProtoBuf.ProtoWriter.EndSubItem(tmp57, dest);
			}
			}
			global::ProtoBuf.ProtoWriter.AppendExtensionData(typedObj, dest); 
		}
		/// <summary>
		/// Deserializes the enter-dare message, passing each existing nested object to the nested
		/// Read as its target instead of always starting from null.
		/// </summary>
		static Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare Read(Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare read, global::ProtoBuf.ProtoReader source)
		{
			int fieldNumber;
			while((fieldNumber = source.ReadFieldHeader()) > 0) { switch (fieldNumber) { case 1: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare();global::ProtoBuf.ProtoReader.NoteObject(read, source);}Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend tmp58 = read.UserExtend; var tmp59 = global::ProtoBuf.ProtoReader.StartSubItem(source); Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend Read58 = Read(tmp58,source); global::ProtoBuf.ProtoReader.EndSubItem(tmp59, source); Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend tmp60 = Read58;
			// The current UserExtend becomes the target of the nested Read, and the result is
			// stored back only when non-null.
			if(tmp60 != null)
			{read.UserExtend = tmp60;
			} break; case 2: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare();global::ProtoBuf.ProtoReader.NoteObject(read, source);}Com.Dorvilio.Model.McProtobufMessage.DtoDareAward tmp61 = read.DareAward; var tmp62 = global::ProtoBuf.ProtoReader.StartSubItem(source); Com.Dorvilio.Model.McProtobufMessage.DtoDareAward Read61 = Read(tmp61,source); global::ProtoBuf.ProtoReader.EndSubItem(tmp62, source); Com.Dorvilio.Model.McProtobufMessage.DtoDareAward tmp63 = Read61;
			// Passing the existing DareAward means a repeated field 2 updates that same instance.
			// For example, a first entry with SpendTime 5 and a second with only SpendStep 3 leave
			// one award holding both values, since the DtoDareAward Read above sets only the
			// fields present.
			if(tmp63 != null)
			{read.DareAward = tmp63;
			} break; default: if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare();global::ProtoBuf.ProtoReader.NoteObject(read, source);}source.AppendExtensionData(read); break; }}
			// Uses the same empty-message fallback as the other readers, so an EnterDare with no
			// fields still returns an instance whose nested messages are left unset.
			if(read == null) { read = new Com.Dorvilio.Model.McProtobufMessage.DtoEnterDare();global::ProtoBuf.ProtoReader.NoteObject(read, source);}
			return read;
		}
	}
}
