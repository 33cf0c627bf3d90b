/*
 * Converts several message types to and from the protocol buffers wire format using protobuf-net's
 * ProtoWriter and ProtoReader, as methods of a TypeModel subclass. Each Write overload checks that
 * the object is exactly its declared type, then emits fields in ascending field-number order.
 * Reference fields are skipped when null, while int and bool fields are always emitted, and any
 * retained extension data is appended at the end. Each Read overload loops over field headers
 * until the reader reports the end of the message, creates the target object on the first field it
 * needs, and dispatches on the field number; unknown numbers are kept as extension data so a later
 * Write can emit them again. Nested messages and list elements recurse into the matching Read or
 * Write overload between StartSubItem and EndSubItem, which mark off the length-prefixed region of
 * each nested message.
 */
using System;
using System.Collections.Generic;
using static Com.Dorvilio.Model.McProtobufMessage;
namespace Com.Dorvilio
{
	public sealed partial class ProtobufSerializer : global::ProtoBuf.Meta.TypeModel
	{
		/// <summary>
		/// Builds a Dto_AdminUploadTexture from the reader, merging into instance when one is
		/// passed and creating one otherwise: field 1 feeds bytesA, field 2 FormulaId, field 3
		/// McName, and any other number is kept as extension data. Fields may arrive in any order,
		/// and a scalar seen twice keeps the last value, so field 2 carrying 4 and then 9 leaves
		/// FormulaId at 9.
		/// </summary>
		private static global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture Read(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			// ReadFieldHeader returns the next field number, or zero once the current message or
			// sub-item is used up, which ends the loop. The header's wire type stays on the reader
			// and governs the value read that follows.
			while ((num = source.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (num != 3)
						{
							// Unknown field numbers arrive here. The object must exist before
							// AppendExtensionData can store the raw field on it, so it is created
							// first, the same way the known-field branches do it.
							if (instance == null)
							{
								global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture dto_AdminUploadTexture4 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture();
								// The new object goes to NoteObject as soon as it exists, before
								// any field value is stored on it. Every creation site in this
								// file follows this same order.
								global::ProtoBuf.ProtoReader.NoteObject(dto_AdminUploadTexture4, source);
								instance = dto_AdminUploadTexture4;
							}
							source.AppendExtensionData(instance);
						}
						else
						{
							if (instance == null)
							{
								global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture dto_AdminUploadTexture3 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture();
								global::ProtoBuf.ProtoReader.NoteObject(dto_AdminUploadTexture3, source);
								instance = dto_AdminUploadTexture3;
							}
							string text = source.ReadString();
							// A null result leaves any McName already on a merged instance in
							// place rather than clearing it.
							if (text != null)
							{
								instance.McName = text;
							}
						}
					}
					else
					{
						if (instance == null)
						{
							global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture dto_AdminUploadTexture2 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture();
							global::ProtoBuf.ProtoReader.NoteObject(dto_AdminUploadTexture2, source);
							instance = dto_AdminUploadTexture2;
						}
						// FormulaId is assigned with no null check because it is a value type. A
						// negative value such as -1 travels as a ten-byte varint and still decodes
						// back to -1.
						int formulaId = source.ReadInt32();
						instance.FormulaId = formulaId;
					}
				}
				else
				{
					if (instance == null)
					{
						global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture dto_AdminUploadTexture = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture();
						global::ProtoBuf.ProtoReader.NoteObject(dto_AdminUploadTexture, source);
						instance = dto_AdminUploadTexture;
					}
					// AppendBytes joins the new payload onto the existing bytesA instead of
					// replacing it. A merged instance that holds 3 bytes and then reads a 2-byte
					// field 1 ends up with 5 bytes, and repeated occurrences of field 1 add up the
					// same way.
					byte[] array = global::ProtoBuf.ProtoReader.AppendBytes(instance.bytesA, source);
					if (array != null)
					{
						instance.bytesA = array;
					}
				}
			}
			// This runs when the stream held no fields at all, for example a zero-length
			// sub-message. Creating the object here means the method never returns null, even for
			// empty input.
			if (instance == null)
			{
				global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture dto_AdminUploadTexture5 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminUploadTexture();
				global::ProtoBuf.ProtoReader.NoteObject(dto_AdminUploadTexture5, source);
				instance = dto_AdminUploadTexture5;
			}
			return instance;
		}

		/// <summary>
		/// Writes UserExtend as field 1 and each OwnItemList entry as its own field 2. Each one is
		/// a length-prefixed nested message produced by the matching Write overload.
		/// </summary>
		private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList instance, global::ProtoBuf.ProtoWriter dest)
		{
			// Only the exact type is accepted. For a subclass instance, ThrowUnexpectedSubtype
			// throws rather than serializing the object in the base type's shape.
			if (instance.GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList), instance.GetType());
			}
			global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend userExtend = instance.UserExtend;
			global::ProtoBuf.SubItemToken token;
			if (userExtend != null)
			{
				// The header has to come before StartSubItem, which reserves the length prefix
				// that EndSubItem fills in once the nested bytes are known. The token links the
				// two calls, so they must pair up in this order.
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				token = global::ProtoBuf.ProtoWriter.StartSubItem(userExtend, dest);
				global::Com.Dorvilio.ProtobufSerializer.Write(userExtend, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			List<global::Com.Dorvilio.Model.McProtobufMessage.DtoItem> ownItemList = instance.OwnItemList;
			if (ownItemList != null)
			{
				// The list is written as repeated, non-packed entries, each element with its own
				// field-2 header. Three items therefore produce three consecutive field-2 records,
				// which the Read overload collects in its do-while loop. An empty list writes
				// nothing, so on the wire it looks the same as a null list.
				List<global::Com.Dorvilio.Model.McProtobufMessage.DtoItem>.Enumerator enumerator = ownItemList.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						global::Com.Dorvilio.Model.McProtobufMessage.DtoItem instance2 = enumerator.Current;
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
						token = global::ProtoBuf.ProtoWriter.StartSubItem(instance2, dest);
						global::Com.Dorvilio.ProtobufSerializer.Write(instance2, dest);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
					}
				}
				finally
				{
					// Disposing in finally matches what foreach does, so the enumerator is
					// released even when a nested Write throws.
					enumerator.Dispose();
				}
			}
			// Extension data captured by an earlier Read is written back after the known fields,
			// so fields this type does not define survive a read-then-write round trip.
			global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
		}

		/// <summary>
		/// Reads field 1 by merging into UserExtend and reads field 2 as elements of OwnItemList.
		/// Any other number is kept as extension data, and the result is never null.
		/// </summary>
		private static global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList Read(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (instance == null)
						{
							global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList dto_AfterSellItemUpdateList = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList();
							global::ProtoBuf.ProtoReader.NoteObject(dto_AfterSellItemUpdateList, source);
							instance = dto_AfterSellItemUpdateList;
						}
						source.AppendExtensionData(instance);
					}
					else
					{
						if (instance == null)
						{
							global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList dto_AfterSellItemUpdateList2 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList();
							global::ProtoBuf.ProtoReader.NoteObject(dto_AfterSellItemUpdateList2, source);
							instance = dto_AfterSellItemUpdateList2;
						}
						// When a list already exists it is reused, so a merged instance keeps its
						// earlier items and the new ones are added after them.
						List<global::Com.Dorvilio.Model.McProtobufMessage.DtoItem> list = instance.OwnItemList ?? new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoItem>();
						// The field number is saved so the do-while can keep taking back-to-back
						// elements of the same repeated field without going back to the outer
						// dispatch.
						int fieldNumber = source.FieldNumber;
						do
						{
							List<global::Com.Dorvilio.Model.McProtobufMessage.DtoItem> targetList = list;
							global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
							// Each element is read with a null instance, so every entry is a new
							// DtoItem rather than a merge into an existing object.
							global::Com.Dorvilio.Model.McProtobufMessage.DtoItem item = global::Com.Dorvilio.ProtobufSerializer.Read((global::Com.Dorvilio.Model.McProtobufMessage.DtoItem)null, source);
							global::ProtoBuf.ProtoReader.EndSubItem(token, source);
							targetList.Add(item);
						}
						while (source.TryReadFieldHeader(fieldNumber));
					}
				}
				else
				{
					if (instance == null)
					{
						global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList dto_AfterSellItemUpdateList3 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList();
						global::ProtoBuf.ProtoReader.NoteObject(dto_AfterSellItemUpdateList3, source);
						instance = dto_AfterSellItemUpdateList3;
					}
					// Passing the current UserExtend lets the nested Read merge into it. Two
					// occurrences of field 1 then combine into one object instead of the second
					// replacing the first.
					global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend userExtend = instance.UserExtend;
					global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
					global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend dtoUserExtend = global::Com.Dorvilio.ProtobufSerializer.Read(userExtend, source);
					global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
					global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend dtoUserExtend2 = dtoUserExtend;
					// The result is assigned only when it is non-null; otherwise the existing
					// UserExtend stays in place.
					if (dtoUserExtend2 != null)
					{
						instance.UserExtend = dtoUserExtend2;
					}
				}
			}
			// Empty input gives a default object here rather than null.
			if (instance == null)
			{
				global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList dto_AfterSellItemUpdateList4 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterSellItemUpdateList();
				global::ProtoBuf.ProtoReader.NoteObject(dto_AfterSellItemUpdateList4, source);
				instance = dto_AfterSellItemUpdateList4;
			}
			return instance;
		}

		/// <summary>
		/// Has the same shape as the item-list writer with the numbers swapped: OwnInvisibleList
		/// entries are field 1 and UserExtend is field 2. The matching Read relies on that
		/// numbering.
		/// </summary>
		private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem instance, global::ProtoBuf.ProtoWriter dest)
		{
			if (instance.GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem), instance.GetType());
			}
			List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem> ownInvisibleList = instance.OwnInvisibleList;
			// One token variable serves both the list loop and the UserExtend block. Each use is
			// closed by EndSubItem before the next StartSubItem, so nested regions never overlap.
			global::ProtoBuf.SubItemToken token;
			if (ownInvisibleList != null)
			{
				List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem>.Enumerator enumerator = ownInvisibleList.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem instance2 = enumerator.Current;
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
						token = global::ProtoBuf.ProtoWriter.StartSubItem(instance2, dest);
						global::Com.Dorvilio.ProtobufSerializer.Write(instance2, dest);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend userExtend = instance.UserExtend;
			if (userExtend != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				token = global::ProtoBuf.ProtoWriter.StartSubItem(userExtend, dest);
				global::Com.Dorvilio.ProtobufSerializer.Write(userExtend, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			// Any unknown fields kept from an earlier Read go out last, after fields 1 and 2.
			global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
		}

		/// <summary>
		/// Mirrors the writer above: field 1 entries are added to OwnInvisibleList, field 2 merges
		/// into UserExtend, and anything else is kept as extension data.
		/// </summary>
		private static global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem Read(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			// The reader may deliver field 2 before field 1; each branch handles only its own
			// number, so order on the wire does not matter.
			while ((num = source.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (instance == null)
						{
							global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem dto_AfterUseInvisibleItem = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem();
							global::ProtoBuf.ProtoReader.NoteObject(dto_AfterUseInvisibleItem, source);
							instance = dto_AfterUseInvisibleItem;
						}
						source.AppendExtensionData(instance);
					}
					else
					{
						if (instance == null)
						{
							global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem dto_AfterUseInvisibleItem2 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem();
							global::ProtoBuf.ProtoReader.NoteObject(dto_AfterUseInvisibleItem2, source);
							instance = dto_AfterUseInvisibleItem2;
						}
						// Merging into the existing UserExtend means a partial field-2 payload
						// updates only the members it carries and leaves the others as they were.
						global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend userExtend = instance.UserExtend;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend dtoUserExtend = global::Com.Dorvilio.ProtobufSerializer.Read(userExtend, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend dtoUserExtend2 = dtoUserExtend;
						if (dtoUserExtend2 != null)
						{
							instance.UserExtend = dtoUserExtend2;
						}
					}
				}
				else
				{
					if (instance == null)
					{
						global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem dto_AfterUseInvisibleItem3 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem();
						global::ProtoBuf.ProtoReader.NoteObject(dto_AfterUseInvisibleItem3, source);
						instance = dto_AfterUseInvisibleItem3;
					}
					// An existing OwnInvisibleList is reused, so elements read now follow any
					// already present on a merged instance.
					List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem> list = instance.OwnInvisibleList ?? new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem>();
					int fieldNumber = source.FieldNumber;
					do
					{
						List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem> targetList = list;
						global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
						// A null instance makes each element a new DtoOwnInvisibleItem. The
						// do-while keeps going while the next header is still field 1.
						global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem item = global::Com.Dorvilio.ProtobufSerializer.Read((global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem)null, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
						targetList.Add(item);
					}
					while (source.TryReadFieldHeader(fieldNumber));
				}
			}
			// Guarantees a non-null result when the stream contained no fields.
			if (instance == null)
			{
				global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem dto_AfterUseInvisibleItem4 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem();
				global::ProtoBuf.ProtoReader.NoteObject(dto_AfterUseInvisibleItem4, source);
				instance = dto_AfterUseInvisibleItem4;
			}
			return instance;
		}

		/// <summary>
		/// Has the same layout as the invisible-item writer, with DtoOwnMcSkinItem entries in field
		/// 1 and UserExtend in field 2. Changing either number here also requires changing the Read
		/// overload below.
		/// </summary>
		private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin instance, global::ProtoBuf.ProtoWriter dest)
		{
			if (instance.GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin), instance.GetType());
			}
			List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem> ownSkinList = instance.OwnSkinList;
			global::ProtoBuf.SubItemToken token;
			if (ownSkinList != null)
			{
				List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem>.Enumerator enumerator = ownSkinList.GetEnumerator();
				try
				{
					while (enumerator.MoveNext())
					{
						global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem instance2 = enumerator.Current;
						// Each skin entry repeats the field-1 header, so a list of two entries
						// writes two separate field-1 records.
						global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
						token = global::ProtoBuf.ProtoWriter.StartSubItem(instance2, dest);
						global::Com.Dorvilio.ProtobufSerializer.Write(instance2, dest);
						global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
					}
				}
				finally
				{
					enumerator.Dispose();
				}
			}
			// UserExtend comes after the list. A reader does not depend on this order, but the
			// writer keeps fields in ascending number order.
			global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend userExtend = instance.UserExtend;
			if (userExtend != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
				token = global::ProtoBuf.ProtoWriter.StartSubItem(userExtend, dest);
				global::Com.Dorvilio.ProtobufSerializer.Write(userExtend, dest);
				global::ProtoBuf.ProtoWriter.EndSubItem(token, dest);
			}
			global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
		}

		/// <summary>
		/// Reads the skin variant. Field 1 elements are added to OwnSkinList, field 2 merges into
		/// UserExtend, and unrecognised numbers become extension data.
		/// </summary>
		private static global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin Read(global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						if (instance == null)
						{
							global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin dto_AfterUseInvisibleItem_Skin = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin();
							global::ProtoBuf.ProtoReader.NoteObject(dto_AfterUseInvisibleItem_Skin, source);
							instance = dto_AfterUseInvisibleItem_Skin;
						}
						source.AppendExtensionData(instance);
					}
					else
					{
						if (instance == null)
						{
							global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin dto_AfterUseInvisibleItem_Skin2 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin();
							global::ProtoBuf.ProtoReader.NoteObject(dto_AfterUseInvisibleItem_Skin2, source);
							instance = dto_AfterUseInvisibleItem_Skin2;
						}
						// The existing UserExtend is passed in so repeated field-2 occurrences
						// merge into one object.
						global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend userExtend = instance.UserExtend;
						global::ProtoBuf.SubItemToken token = global::ProtoBuf.ProtoReader.StartSubItem(source);
						global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend dtoUserExtend = global::Com.Dorvilio.ProtobufSerializer.Read(userExtend, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token, source);
						global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend dtoUserExtend2 = dtoUserExtend;
						if (dtoUserExtend2 != null)
						{
							instance.UserExtend = dtoUserExtend2;
						}
					}
				}
				else
				{
					if (instance == null)
					{
						global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin dto_AfterUseInvisibleItem_Skin3 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin();
						global::ProtoBuf.ProtoReader.NoteObject(dto_AfterUseInvisibleItem_Skin3, source);
						instance = dto_AfterUseInvisibleItem_Skin3;
					}
					// Reusing the current OwnSkinList means items from this stream follow any
					// already held by a merged instance.
					List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem> list = instance.OwnSkinList ?? new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem>();
					int fieldNumber = source.FieldNumber;
					do
					{
						List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem> targetList = list;
						global::ProtoBuf.SubItemToken token2 = global::ProtoBuf.ProtoReader.StartSubItem(source);
						// Each skin element is read into a new object because the instance
						// argument is null.
						global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem item = global::Com.Dorvilio.ProtobufSerializer.Read((global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem)null, source);
						global::ProtoBuf.ProtoReader.EndSubItem(token2, source);
						targetList.Add(item);
					}
					while (source.TryReadFieldHeader(fieldNumber));
				}
			}
			// Guarantees a non-null result when no field was present.
			if (instance == null)
			{
				global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin dto_AfterUseInvisibleItem_Skin4 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_AfterUseInvisibleItem_Skin();
				global::ProtoBuf.ProtoReader.NoteObject(dto_AfterUseInvisibleItem_Skin4, source);
				instance = dto_AfterUseInvisibleItem_Skin4;
			}
			return instance;
		}

		/// <summary>
		/// Writes McName as field 1 only when it is non-null. The two booleans go out as fields 2
		/// and 3 every time, so a false value still costs two bytes on the wire: one header byte
		/// and a zero.
		/// </summary>
		private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState instance, global::ProtoBuf.ProtoWriter dest)
		{
			if (instance.GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState), instance.GetType());
			}
			string mcName = instance.McName;
			if (mcName != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(mcName, dest);
			}
			bool mcIntroduce = instance.McIntroduce;
			// Field 2 with the Variant wire type gives header byte (2 << 3) | 0 = 16, followed by
			// 1 for true or 0 for false.
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(mcIntroduce, dest);
			bool mcSolveIdea = instance.McSolveIdea;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteBoolean(mcSolveIdea, dest);
			global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
		}

		/// <summary>
		/// Reads McName from field 1 and the two booleans from fields 2 and 3. A flag missing from
		/// the stream keeps its current value on a merged instance, or its default on a new one.
		/// </summary>
		private static global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState Read(global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				if (num != 1)
				{
					if (num != 2)
					{
						// Any number other than 1, 2 or 3 reaches this branch and is kept as
						// extension data rather than dropped.
						if (num != 3)
						{
							if (instance == null)
							{
								global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState dto_ClassicMcIntroduceState = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState();
								global::ProtoBuf.ProtoReader.NoteObject(dto_ClassicMcIntroduceState, source);
								instance = dto_ClassicMcIntroduceState;
							}
							source.AppendExtensionData(instance);
						}
						else
						{
							if (instance == null)
							{
								global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState dto_ClassicMcIntroduceState2 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState();
								global::ProtoBuf.ProtoReader.NoteObject(dto_ClassicMcIntroduceState2, source);
								instance = dto_ClassicMcIntroduceState2;
							}
							// A repeated field 3 overwrites the earlier value, so the last
							// occurrence wins.
							bool mcSolveIdea = source.ReadBoolean();
							instance.McSolveIdea = mcSolveIdea;
						}
					}
					else
					{
						if (instance == null)
						{
							global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState dto_ClassicMcIntroduceState3 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState();
							global::ProtoBuf.ProtoReader.NoteObject(dto_ClassicMcIntroduceState3, source);
							instance = dto_ClassicMcIntroduceState3;
						}
						bool mcIntroduce = source.ReadBoolean();
						instance.McIntroduce = mcIntroduce;
					}
				}
				else
				{
					if (instance == null)
					{
						global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState dto_ClassicMcIntroduceState4 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState();
						global::ProtoBuf.ProtoReader.NoteObject(dto_ClassicMcIntroduceState4, source);
						instance = dto_ClassicMcIntroduceState4;
					}
					// A null string leaves any McName already set on a merged instance unchanged.
					string mcName = source.ReadString();
					if (mcName != null)
					{
						instance.McName = mcName;
					}
				}
			}
			// An empty stream gives a default object instead of null.
			if (instance == null)
			{
				global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState dto_ClassicMcIntroduceState5 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_ClassicMcIntroduceState();
				global::ProtoBuf.ProtoReader.NoteObject(dto_ClassicMcIntroduceState5, source);
				instance = dto_ClassicMcIntroduceState5;
			}
			return instance;
		}

		/// <summary>
		/// Writes eight fields in numeric order. The strings UserName, NickName, HeadImg,
		/// ThirdHeadMd5 and HeadRing (fields 1, 4, 5, 6 and 8) are skipped when null. Rank,
		/// AverageTime and UserID (fields 2, 3 and 7) are always written, so a Rank of 0 still
		/// emits header byte 16 and a zero value byte.
		/// </summary>
		private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard instance, global::ProtoBuf.ProtoWriter dest)
		{
			if (instance.GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard))
			{
				global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard), instance.GetType());
			}
			string userName = instance.UserName;
			if (userName != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(userName, dest);
			}
			// Rank and AverageTime use WriteInt32 as plain varints, so a negative value takes ten
			// bytes on the wire.
			int rank = instance.Rank;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(rank, dest);
			int averageTime = instance.AverageTime;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(averageTime, dest);
			string nickName = instance.NickName;
			if (nickName != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(nickName, dest);
			}
			string headImg = instance.HeadImg;
			if (headImg != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(headImg, dest);
			}
			// The local name differs from the property, but the value written is ThirdHeadMd5
			// under field 6, and the Read overload stores field 6 back into that same property.
			string thirdHeadMd = instance.ThirdHeadMd5;
			if (thirdHeadMd != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(thirdHeadMd, dest);
			}
			// UserID is field 7, between ThirdHeadMd5 and HeadRing, which keeps the output in
			// ascending field order.
			int userID = instance.UserID;
			global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
			global::ProtoBuf.ProtoWriter.WriteInt32(userID, dest);
			string headRing = instance.HeadRing;
			if (headRing != null)
			{
				global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
				global::ProtoBuf.ProtoWriter.WriteString(headRing, dest);
			}
			// Unknown fields captured by Read are written after field 8.
			global::ProtoBuf.ProtoWriter.AppendExtensionData(instance, dest);
		}

		/// <summary>
		/// Dispatches fields 1 through 8 through nested comparisons, each branch storing one
		/// member. Any other number becomes extension data, and missing fields keep the values
		/// already on a merged instance.
		/// </summary>
		private static global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard Read(global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard instance, global::ProtoBuf.ProtoReader source)
		{
			int num;
			while ((num = source.ReadFieldHeader()) > 0)
			{
				// This local is shared by the field 2 and field 3 branches. It only carries the
				// ReadInt32 result to one property assignment within a single pass of the loop, so
				// Rank and AverageTime never mix.
				int averageTime;
				if (num != 1)
				{
					if (num != 2)
					{
						if (num != 3)
						{
							if (num != 4)
							{
								if (num != 5)
								{
									if (num != 6)
									{
										if (num != 7)
										{
											if (num != 8)
											{
												// Reached for any field number outside 1 to 8. The
												// raw field is kept so a later Write of this object
												// includes it again.
												if (instance == null)
												{
													global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard dto_DareRankMatchBillboard = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard();
													global::ProtoBuf.ProtoReader.NoteObject(dto_DareRankMatchBillboard, source);
													instance = dto_DareRankMatchBillboard;
												}
												source.AppendExtensionData(instance);
											}
											else
											{
												if (instance == null)
												{
													global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard dto_DareRankMatchBillboard2 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard();
													global::ProtoBuf.ProtoReader.NoteObject(dto_DareRankMatchBillboard2, source);
													instance = dto_DareRankMatchBillboard2;
												}
												// Field 8 is HeadRing; a null result leaves the
												// current value untouched.
												string headRing = source.ReadString();
												if (headRing != null)
												{
													instance.HeadRing = headRing;
												}
											}
										}
										else
										{
											if (instance == null)
											{
												global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard dto_DareRankMatchBillboard3 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard();
												global::ProtoBuf.ProtoReader.NoteObject(dto_DareRankMatchBillboard3, source);
												instance = dto_DareRankMatchBillboard3;
											}
											// UserID is a value type and is assigned on every
											// occurrence of field 7, so the last one wins.
											int userID = source.ReadInt32();
											instance.UserID = userID;
										}
									}
									else
									{
										if (instance == null)
										{
											global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard dto_DareRankMatchBillboard4 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard();
											global::ProtoBuf.ProtoReader.NoteObject(dto_DareRankMatchBillboard4, source);
											instance = dto_DareRankMatchBillboard4;
										}
										// Field 6 is stored into ThirdHeadMd5, matching the number
										// the Write overload uses for it.
										string thirdHeadMD = source.ReadString();
										if (thirdHeadMD != null)
										{
											instance.ThirdHeadMd5 = thirdHeadMD;
										}
									}
								}
								else
								{
									if (instance == null)
									{
										global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard dto_DareRankMatchBillboard5 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard();
										global::ProtoBuf.ProtoReader.NoteObject(dto_DareRankMatchBillboard5, source);
										instance = dto_DareRankMatchBillboard5;
									}
									string headImg = source.ReadString();
									if (headImg != null)
									{
										instance.HeadImg = headImg;
									}
								}
							}
							else
							{
								if (instance == null)
								{
									global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard dto_DareRankMatchBillboard6 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard();
									global::ProtoBuf.ProtoReader.NoteObject(dto_DareRankMatchBillboard6, source);
									instance = dto_DareRankMatchBillboard6;
								}
								string nickName = source.ReadString();
								if (nickName != null)
								{
									instance.NickName = nickName;
								}
							}
						}
						else
						{
							if (instance == null)
							{
								global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard dto_DareRankMatchBillboard7 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard();
								global::ProtoBuf.ProtoReader.NoteObject(dto_DareRankMatchBillboard7, source);
								instance = dto_DareRankMatchBillboard7;
							}
							// Field 3 goes to AverageTime; if it occurs twice, for example with 30
							// and then 45, the property ends at 45.
							averageTime = source.ReadInt32();
							instance.AverageTime = averageTime;
						}
					}
					else
					{
						if (instance == null)
						{
							global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard dto_DareRankMatchBillboard8 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard();
							global::ProtoBuf.ProtoReader.NoteObject(dto_DareRankMatchBillboard8, source);
							instance = dto_DareRankMatchBillboard8;
						}
						// Field 2 reuses the shared local but assigns Rank, not AverageTime.
						averageTime = source.ReadInt32();
						instance.Rank = averageTime;
					}
				}
				else
				{
					if (instance == null)
					{
						global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard dto_DareRankMatchBillboard9 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard();
						global::ProtoBuf.ProtoReader.NoteObject(dto_DareRankMatchBillboard9, source);
						instance = dto_DareRankMatchBillboard9;
					}
					// Field 1 is UserName; as with the other strings, a null read does not
					// overwrite an existing value.
					string userName = source.ReadString();
					if (userName != null)
					{
						instance.UserName = userName;
					}
				}
			}
			// Creates a default billboard when the stream had no fields, so callers always receive
			// an object.
			if (instance == null)
			{
				global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard dto_DareRankMatchBillboard10 = new global::Com.Dorvilio.Model.McProtobufMessage.Dto_DareRankMatchBillboard();
				global::ProtoBuf.ProtoReader.NoteObject(dto_DareRankMatchBillboard10, source);
				instance = dto_DareRankMatchBillboard10;
			}
			return instance;
		}
	}
}
