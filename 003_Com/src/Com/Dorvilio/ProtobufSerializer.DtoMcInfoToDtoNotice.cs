/*
 * Hand-written protobuf-net read and write routines for several message DTOs, kept as part of a
 * partial TypeModel subclass. Each Write first rejects any subclass instance, then writes each
 * field as a header followed by its value, in field-number order. Null strings are left out, and
 * any extension data stored on the object is appended last. Each Read loops over field headers,
 * dispatches on the field number, and creates its target object lazily. Unknown fields are kept as
 * extension data so a later Write can emit them again. A Read and a Write for the same type must
 * agree on field numbers and wire types for data to round-trip.
 */
using System;
using static Com.Dorvilio.Model.McProtobufMessage;
using ProtoBuf;
using ProtoBuf.Meta;
namespace Com.Dorvilio 
{
    public sealed partial class ProtobufSerializer : TypeModel 
	{
		/// <summary>
		/// Fills the caller's DtoMcInfo in place when one is passed, otherwise builds a new one.
		/// Fields 1, 3, 4 and 5 are Int32 and field 2 is a string. If a field number appears more
		/// than once, the last occurrence wins, because each case simply assigns.
		/// </summary>
		private static DtoMcInfo Read(DtoMcInfo value, ProtoReader source)
		{
			int field;
			// ReadFieldHeader returns 0 or less when the current message ends, which ends the
			// loop; every positive field number goes through the switch, including ones this type
			// does not know.
			while ((field = source.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
	                    // The object is created only here, on the first field, so that a
	                    // caller-supplied instance is filled rather than replaced. NoteObject
	                    // registers the new instance with the reader before any of its fields are
	                    // set.
	                    if(value == null) { var __tmp = new DtoMcInfo(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.Id = source.ReadInt32();
	                    break;
					case 2:
	                    if(value == null) { var __tmp = new DtoMcInfo(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						var __t1 = source.ReadString();
	                    // A null result from ReadString leaves the existing McName untouched
	                    // instead of clearing it.
	                    if (__t1 != null)
	                    {
		                    value.McName = __t1;
	                    }
	                    break;
					case 3:
	                    if(value == null) { var __tmp = new DtoMcInfo(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.Price = source.ReadInt32();
	                    break;
					case 4:
	                    if(value == null) { var __tmp = new DtoMcInfo(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.FightIntellectExpend = source.ReadInt32();
	                    break;
					case 5:
	                    if(value == null) { var __tmp = new DtoMcInfo(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.FightStaminaExpend = source.ReadInt32();
	                    break;
					default:
						// Unknown field numbers are not dropped: AppendExtensionData stores the
						// raw field on the object, whose type must be usable as IExtensible by
						// that call.
						if(value == null) { var __tmp = new DtoMcInfo(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						source.AppendExtensionData(value);
	                    break;
				}
			// Runs when no field arrived at all, for example on a zero-length payload, so the
			// caller gets an object with default values and never null.
			if(value == null) { var __tmp = new DtoMcInfo(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
			return value;
		}
		/// <summary>
		/// Writes DtoMcLevel as two varint Int32 fields, Current as field 1 and Max as field 2.
		/// </summary>
		private static void Write(DtoMcLevel value, ProtoWriter dest)
		{
			// Exact type match is required: an instance of a derived type throws here rather than
			// being written with only the base fields.
			if(value.GetType() != typeof(DtoMcLevel)) TypeModel.ThrowUnexpectedSubtype(typeof(DtoMcLevel), value.GetType());
		    
			var t0 = value.Current;
		    // Int32 fields are always written, even when zero. For example, Current = 0 still
		    // emits tag (1 << 3) | 0 = 8 followed by a zero varint.
		    ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		    ProtoWriter.WriteInt32(t0, dest);
            var t1 = value.Max;
		    ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		    ProtoWriter.WriteInt32(t1, dest);
		    // Extension data goes after the known fields, so unknown fields captured by Read come
		    // out at the end of the message.
		    ProtoWriter.AppendExtensionData(value, dest);
		}
		/// <summary>
		/// Mirrors the DtoMcLevel Write: field 1 goes to Current and field 2 to Max, and everything
		/// else becomes extension data.
		/// </summary>
		private static DtoMcLevel Read(DtoMcLevel value, ProtoReader source)
		{
			int field;
			while ((field = source.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
	                    if(value == null) { var __tmp = new DtoMcLevel(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.Current = source.ReadInt32();
	                    break;
					case 2:
	                    if(value == null) { var __tmp = new DtoMcLevel(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.Max = source.ReadInt32();
	                    break;
					default:
						if(value == null) { var __tmp = new DtoMcLevel(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						source.AppendExtensionData(value);
	                    break;
				}
			if(value == null) { var __tmp = new DtoMcLevel(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
			return value;
		}
		/// <summary>
		/// Writes DtoMcLevelClassic as two Int32 fields (1, 2) and two Boolean fields (3, 4), all
		/// as varints.
		/// </summary>
		private static void Write(DtoMcLevelClassic value, ProtoWriter dest)
		{
			if(value.GetType() != typeof(DtoMcLevelClassic)) TypeModel.ThrowUnexpectedSubtype(typeof(DtoMcLevelClassic), value.GetType());
		    var t0 = value.Current;
		    ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		    ProtoWriter.WriteInt32(t0, dest);
            var t1 = value.Max;
		    ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
		    ProtoWriter.WriteInt32(t1, dest);
		    var t2 = value.Introduce;
		    ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
		    // ProtoWriter writes a Boolean as varint 1 or 0, and false is still written because
		    // there is no default check.
		    ProtoWriter.WriteBoolean(t2, dest);
		    var t3 = value.SolveIdea;
		    ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
		    ProtoWriter.WriteBoolean(t3, dest);
		    ProtoWriter.AppendExtensionData(value, dest);
		}
		/// <summary>
		/// Reads DtoMcLevelClassic using the same field numbers as its Write. Fields 3 and 4 are
		/// decoded from varints into Introduce and SolveIdea.
		/// </summary>
		private static DtoMcLevelClassic Read(DtoMcLevelClassic value, ProtoReader source)
		{
			int field;
			while ((field = source.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
	                    if(value == null) { var __tmp = new DtoMcLevelClassic(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.Current = source.ReadInt32();
	                    break;
					case 2:
	                    if(value == null) { var __tmp = new DtoMcLevelClassic(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.Max = source.ReadInt32();
	                    break;
					case 3:
	                    if(value == null) { var __tmp = new DtoMcLevelClassic(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						// ReadBoolean turns the varint into a bool, so a stored 1 sets Introduce
						// to true.
						value.Introduce = source.ReadBoolean();
	                    break;
					case 4:
	                    if(value == null) { var __tmp = new DtoMcLevelClassic(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.SolveIdea = source.ReadBoolean();
	                    break;
					default:
						if(value == null) { var __tmp = new DtoMcLevelClassic(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						source.AppendExtensionData(value);
	                    break;
				}
			if(value == null) { var __tmp = new DtoMcLevelClassic(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
			return value;
		}
		/// <summary>
		/// Writes DtoMcSkinDesc as eight optional string fields, Chinese as field 1 through Italy
		/// as field 8, each length-delimited with tag (n &lt;&lt; 3) | 2. Field 1, for example,
		/// gets tag 10.
		/// </summary>
		private static void Write(DtoMcSkinDesc value, ProtoWriter dest)
		{
			if(value.GetType() != typeof(DtoMcSkinDesc)) TypeModel.ThrowUnexpectedSubtype(typeof(DtoMcSkinDesc), value.GetType());
		    var t0 = value.Chinese;
		    // Null values are skipped completely, header included, so a reader sees the field as
		    // absent and keeps whatever value its target already holds.
		    if (t0 != null)
		    {
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				ProtoWriter.WriteString(t0, dest);
		    }
            var t1 = value.English;
		    if (t1 != null)
		    {
				ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
				ProtoWriter.WriteString(t1, dest);
		    }
            var t2 = value.Japanese;
		    if (t2 != null)
		    {
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				ProtoWriter.WriteString(t2, dest);
		    }
            var t3 = value.France;
		    if (t3 != null)
		    {
				ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
				ProtoWriter.WriteString(t3, dest);
		    }
            var t4 = value.Germany;
		    if (t4 != null)
		    {
				ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
				ProtoWriter.WriteString(t4, dest);
		    }
            var t5 = value.Korea;
		    if (t5 != null)
		    {
				ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
				ProtoWriter.WriteString(t5, dest);
		    }
            var t6 = value.Spain;
		    if (t6 != null)
		    {
				ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
				ProtoWriter.WriteString(t6, dest);
		    }
            var t7 = value.Italy;
		    if (t7 != null)
		    {
				ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
				ProtoWriter.WriteString(t7, dest);
		    }
		    // Any unknown fields captured on read are appended after field 8.
		    ProtoWriter.AppendExtensionData(value, dest);
		}
		/// <summary>
		/// Reads DtoMcSkinDesc with one case per language field 1 to 8. Cases differ only in which
		/// property is set.
		/// </summary>
		private static DtoMcSkinDesc Read(DtoMcSkinDesc value, ProtoReader source)
		{
			int field;
			while ((field = source.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
	                    if(value == null) { var __tmp = new DtoMcSkinDesc(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						var __t1 = source.ReadString();
	                    // Null strings are ignored, so reading into an existing instance keeps its
	                    // previous text for that field.
	                    if (__t1 != null)
	                    {
		                    value.Chinese = __t1;
	                    }
	                    break;
					case 2:
	                    if(value == null) { var __tmp = new DtoMcSkinDesc(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						var __t2 = source.ReadString();
	                    if (__t2 != null)
	                    {
		                    value.English = __t2;
	                    }
	                    break;
					case 3:
	                    if(value == null) { var __tmp = new DtoMcSkinDesc(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						var __t3 = source.ReadString();
	                    if (__t3 != null)
	                    {
		                    value.Japanese = __t3;
	                    }
	                    break;
					case 4:
	                    if(value == null) { var __tmp = new DtoMcSkinDesc(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						var __t4 = source.ReadString();
	                    if (__t4 != null)
	                    {
		                    value.France = __t4;
	                    }
	                    break;
					case 5:
	                    if(value == null) { var __tmp = new DtoMcSkinDesc(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						var __t5 = source.ReadString();
	                    if (__t5 != null)
	                    {
		                    value.Germany = __t5;
	                    }
	                    break;
					case 6:
	                    if(value == null) { var __tmp = new DtoMcSkinDesc(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						var __t6 = source.ReadString();
	                    if (__t6 != null)
	                    {
		                    value.Korea = __t6;
	                    }
	                    break;
					case 7:
	                    if(value == null) { var __tmp = new DtoMcSkinDesc(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						var __t7 = source.ReadString();
	                    if (__t7 != null)
	                    {
		                    value.Spain = __t7;
	                    }
	                    break;
					case 8:
	                    if(value == null) { var __tmp = new DtoMcSkinDesc(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						var __t8 = source.ReadString();
	                    if (__t8 != null)
	                    {
		                    value.Italy = __t8;
	                    }
	                    break;
					default:
						if(value == null) { var __tmp = new DtoMcSkinDesc(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						source.AppendExtensionData(value);
	                    break;
				}
			// An empty message still produces a DtoMcSkinDesc, with all string properties at their
			// defaults.
			if(value == null) { var __tmp = new DtoMcSkinDesc(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
			return value;
		}
		/// <summary>
		/// Writes DtoNickNameSubmit as a single optional string field 1, which is omitted when
		/// NewNickName is null.
		/// </summary>
		private static void Write(DtoNickNameSubmit value, ProtoWriter dest)
		{
			if(value.GetType() != typeof(DtoNickNameSubmit)) TypeModel.ThrowUnexpectedSubtype(typeof(DtoNickNameSubmit), value.GetType());
		    var t0 = value.NewNickName;
		    if (t0 != null)
		    {
				ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
				ProtoWriter.WriteString(t0, dest);
		    }
		    ProtoWriter.AppendExtensionData(value, dest);
		}
		/// <summary>
		/// Reads field 1 into NewNickName. Any other field number is kept as extension data.
		/// </summary>
		private static DtoNickNameSubmit Read(DtoNickNameSubmit value, ProtoReader source)
		{
			int field;
			while ((field = source.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
	                    if(value == null) { var __tmp = new DtoNickNameSubmit(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						var __t1 = source.ReadString();
	                    if (__t1 != null)
	                    {
		                    value.NewNickName = __t1;
	                    }
	                    break;
					default:
						if(value == null) { var __tmp = new DtoNickNameSubmit(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						source.AppendExtensionData(value);
	                    break;
				}
			if(value == null) { var __tmp = new DtoNickNameSubmit(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
			return value;
		}
		/// <summary>
		/// Writes DtoNomalTaskDay as Int32 fields 1, 3, 4, 5 and 6, which are always written, and
		/// an optional string field 2 (TaskDescribe). The order follows field numbers, so the
		/// optional string sits between Id and RequireCount.
		/// </summary>
		private static void Write(DtoNomalTaskDay value, ProtoWriter dest)
		{
			if(value.GetType() != typeof(DtoNomalTaskDay)) TypeModel.ThrowUnexpectedSubtype(typeof(DtoNomalTaskDay), value.GetType());
		    
			var t0 = value.Id;
		    ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		    ProtoWriter.WriteInt32(t0, dest);
            var t1 = value.TaskDescribe;
		    // Only TaskDescribe can be absent from the output, because the Int32 fields have no
		    // skip condition.
		    if (t1 != null)
		    {
				ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
				ProtoWriter.WriteString(t1, dest);
		    }
            var t2 = value.RequireCount;
		    ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
		    ProtoWriter.WriteInt32(t2, dest);
            var t3 = value.AwardCount;
		    ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
		    ProtoWriter.WriteInt32(t3, dest);
            var t4 = value.McNum;
		    ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
		    ProtoWriter.WriteInt32(t4, dest);
		    var t5 = value.McType;
		    ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
		    ProtoWriter.WriteInt32(t5, dest);
		    ProtoWriter.AppendExtensionData(value, dest);
		}
		/// <summary>
		/// Reads DtoNomalTaskDay, mapping field 1 to Id, field 2 to TaskDescribe, and fields 3 to 6
		/// to RequireCount, AwardCount, McNum and McType in that order.
		/// </summary>
		private static DtoNomalTaskDay Read(DtoNomalTaskDay value, ProtoReader source)
		{
			int field;
			while ((field = source.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
	                    if(value == null) { var __tmp = new DtoNomalTaskDay(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.Id = source.ReadInt32();
	                    break;
					case 2:
	                    if(value == null) { var __tmp = new DtoNomalTaskDay(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						var __t2 = source.ReadString();
	                    if (__t2 != null)
	                    {
		                    value.TaskDescribe = __t2;
	                    }
	                    break;
					case 3:
	                    if(value == null) { var __tmp = new DtoNomalTaskDay(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.RequireCount = source.ReadInt32();
	                    break;
					case 4:
	                    if(value == null) { var __tmp = new DtoNomalTaskDay(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.AwardCount = source.ReadInt32();
	                    break;
					case 5:
	                    if(value == null) { var __tmp = new DtoNomalTaskDay(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.McNum = source.ReadInt32();
	                    break;
					case 6:
	                    if(value == null) { var __tmp = new DtoNomalTaskDay(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.McType = source.ReadInt32();
	                    break;
					default:
						if(value == null) { var __tmp = new DtoNomalTaskDay(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						source.AppendExtensionData(value);
	                    break;
				}
			if(value == null) { var __tmp = new DtoNomalTaskDay(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
			return value;
		}
		/// <summary>
		/// Writes DtoNotHostExit as one Int32 field, UserId as field 1. That field is emitted even
		/// when UserId is zero.
		/// </summary>
		private static void Write(DtoNotHostExit value, ProtoWriter dest)
		{
			if(value.GetType() != typeof(DtoNotHostExit)) TypeModel.ThrowUnexpectedSubtype(typeof(DtoNotHostExit), value.GetType());
		    
			var t0 = value.UserId;
		    ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		    ProtoWriter.WriteInt32(t0, dest);
		    ProtoWriter.AppendExtensionData(value, dest);
		}
		/// <summary>
		/// Reads field 1 into UserId. Any other field is stored as extension data, and an empty
		/// message yields a new default instance.
		/// </summary>
		private static DtoNotHostExit Read(DtoNotHostExit value, ProtoReader source)
		{
			int field;
			while ((field = source.ReadFieldHeader()) > 0)
				switch (field)
				{
					case 1:
	                    if(value == null) { var __tmp = new DtoNotHostExit(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						value.UserId = source.ReadInt32();
	                    break;
					default:
						if(value == null) { var __tmp = new DtoNotHostExit(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
						source.AppendExtensionData(value);
	                    break;
				}
			if(value == null) { var __tmp = new DtoNotHostExit(); ProtoReader.NoteObject(__tmp, source); value = __tmp; }
			return value;
		}
		/// <summary>
		/// Writes DtoNotice: NoticeID as Int32 field 1, four optional strings as fields 2 to 5
		/// (Title, Desc, TextureName, DetailUrl), and Weight as Int32 field 6.
		/// </summary>
		private static void Write(DtoNotice value, ProtoWriter dest)
		{
			if(value.GetType() != typeof(DtoNotice)) TypeModel.ThrowUnexpectedSubtype(typeof(DtoNotice), value.GetType());
		    
			var t0 = value.NoticeID;
		    ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
		    ProtoWriter.WriteInt32(t0, dest);
            var t1 = value.Title;
		    // Each of the four strings is checked separately, so a notice with only Title set
		    // writes fields 1, 2 and 6.
		    if (t1 != null)
		    {
				ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
				ProtoWriter.WriteString(t1, dest);
		    }
            var t2 = value.Desc;
		    if (t2 != null)
		    {
				ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
				ProtoWriter.WriteString(t2, dest);
		    }
            var t3 = value.TextureName;
		    if (t3 != null)
		    {
				ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
				ProtoWriter.WriteString(t3, dest);
		    }
            var t4 = value.DetailUrl;
		    if (t4 != null)
		    {
				ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
				ProtoWriter.WriteString(t4, dest);
		    }
           
			// Weight is always written, and its zero value appears on the wire as tag (6 << 3) | 0
			// = 48 followed by a zero varint.
			var t6 = value.Weight;
		    ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
		    ProtoWriter.WriteInt32(t6, dest);
		    // Extension data carried over from an earlier read is appended after Weight.
		    ProtoWriter.AppendExtensionData(value, dest);
		}
        }
}
