/*
 * Converts several message types from the McProtobufMessage model to and from the protocol buffer
 * wire format, using static routines on a partial TypeModel. Each Write0 method first checks the
 * exact runtime type. It then emits the known fields in ascending field-number order and ends with
 * any unknown fields kept from an earlier read. Each Read0 method pulls field headers from a
 * ProtoReader until it returns zero, creating the target object when it is first needed, assigning
 * known fields and storing unrecognized ones as extension data. Where a type has both methods, the
 * field numbers and wire types in its Write0 must match the case labels in its Read0, or a round
 * trip loses or misplaces values.
 */
using System;
using ProtoBuf;
using g = global::Com.Dorvilio.Model.McProtobufMessage;

namespace Com.Dorvilio
{
  public sealed partial class ProtobufSerializer : global::ProtoBuf.Meta.TypeModel
  {
    /// <summary>
    /// Reads one DtoLoopUpdateRquest. If value is null, a new object is created; if it is an
    /// existing object, only the fields present in the stream are overwritten, so this also merges
    /// into an existing instance. The result comes back typed as object.
    /// </summary>
    private static object Read0_DtoLoopUpdateRquest(object value, object reader)
    {
      // The reader arrives as object; passing anything other than a ProtoReader fails here with an
      // InvalidCastException.
      global::ProtoBuf.ProtoReader source = ((global::ProtoBuf.ProtoReader)reader);
      int field;
      // ReadFieldHeader returns the next field number, or zero at the end of the message, which
      // ends the loop.
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            // The object is created lazily and registered with the reader through NoteObject
            // before any field is stored in it.
            if(((object)value) == null) { var tmp = new g.DtoLoopUpdateRquest(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            // Field 1 is a varint boolean. If field 1 occurs twice, the later value overwrites the
            // earlier one.
            var tmp109 = (bool)source.ReadBoolean();
            ((g.DtoLoopUpdateRquest)value).IsUserNotice = tmp109;
            break;
          default:
            if(((object)value) == null) { var tmp = new g.DtoLoopUpdateRquest(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            // Any field number other than 1 is kept as extension data rather than dropped. The
            // cast requires the type to implement IExtensible.
            source.AppendExtensionData((global::ProtoBuf.IExtensible)value);
            break;
        }
      }
      // An empty payload makes ReadFieldHeader return zero at once, so the loop never creates the
      // object; this creates a default instance so the method never returns null.
      if(((object)value) == null) { var tmp = new g.DtoLoopUpdateRquest(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
      return value;
    }
    /// <summary>
    /// Writes a DtoMail as fields 1 to 14. Integer fields are always written, even when zero.
    /// String fields are written only when they are non-null.
    /// </summary>
    private static void Write0_DtoMail(object untyped, ProtoWriter dest)
    {
      // The check compares exact types, so an instance of a class derived from DtoMail is rejected
      // here even though the cast below would succeed.
      if (untyped.GetType() != typeof(g.DtoMail)) ThrowUnexpectedSubtype(typeof(g.DtoMail), untyped.GetType());
      var value = (g.DtoMail)untyped;
      int tmp6 = value.Id;
      // The header packs the field number and wire type as (1 << 3) | 0, which is the single byte
      // 8. An Id of 0 still costs that byte plus a one-byte zero value. A negative int32 takes ten
      // bytes as a varint.
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp6, dest);
      String tmp8 = value.SenderNickName;
      // A null string is left out entirely. An empty string is not null, so it is still written,
      // as a header and a zero length.
      if(tmp8 != null)
      {
        // The String wire type is length-delimited. For field 2 the header is (2 << 3) | 2 = 18.
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp8, dest);
      }
      String tmp10 = value.ReceiverNickName;
      if(tmp10 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp10, dest);
      }
      String tmp12 = value.SendTime;
      if(tmp12 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp12, dest);
      }
      // GetStatus is a plain int here, so any value, including a negative one, is written without
      // a range check.
      int tmp13 = value.GetStatus;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp13, dest);
      int tmp15 = value.GoldCount;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp15, dest);
      int tmp17 = value.StaminaCount;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp17, dest);
      String tmp19 = value.ContentDesc;
      if(tmp19 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp19, dest);
      }
      String tmp21 = value.SenderHeadImage;
      if(tmp21 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp21, dest);
      }
      String tmp23 = value.Sex;
      if(tmp23 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp23, dest);
      }
      String tmp25 = value.SenderPngMd5;
      if(tmp25 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp25, dest);
      }
      int tmp27 = value.SenderUserID;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp27, dest);
      String tmp29 = value.Title;
      if(tmp29 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp29, dest);
      }
      // Field 14 is the highest number in this message. Its header (14 << 3) | 0 = 112 still fits
      // in one byte, as every field number up to 15 does.
      int tmp31 = value.IntellectCount;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(14, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp31, dest);
      // Unknown fields captured by an earlier Read0 are written after all known fields, so they
      // survive a read and write round trip.
      global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)value, dest);
    }
    /// <summary>
    /// Reads a DtoMail, creating it on first need or merging into the given instance. The case
    /// labels mirror the field numbers in Write0_DtoMail.
    /// </summary>
    private static object Read0_DtoMail(object value, object reader)
    {
      global::ProtoBuf.ProtoReader source = ((global::ProtoBuf.ProtoReader)reader);
      int field;
      // Fields may arrive in any order. A field seen more than once ends with its last value.
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            // Every case repeats the lazy creation so that whichever field comes first creates and
            // registers the object.
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp1 = (int)source.ReadInt32();
            ((g.DtoMail)value).Id = tmp1;
            break;
          case 2:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp3 = (string)source.ReadString();
            // The property is assigned only when the read gives a non-null string, so a null
            // result leaves the previous value in place during a merge.
            if (tmp3 != null) ((g.DtoMail)value).SenderNickName = tmp3;
            break;
          case 3:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp5 = (string)source.ReadString();
            if (tmp5 != null) ((g.DtoMail)value).ReceiverNickName = tmp5;
            break;
          case 4:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp7 = (string)source.ReadString();
            if (tmp7 != null) ((g.DtoMail)value).SendTime = tmp7;
            break;
          case 5:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            // The wire value goes straight into the int property, with no range check on
            // GetStatus.
            var tmp9 = (int)source.ReadInt32();
            ((g.DtoMail)value).GetStatus = tmp9;
            break;
          case 6:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp11 = (int)source.ReadInt32();
            ((g.DtoMail)value).GoldCount = tmp11;
            break;
          case 7:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp13 = (int)source.ReadInt32();
            ((g.DtoMail)value).StaminaCount = tmp13;
            break;
          case 8:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp15 = (string)source.ReadString();
            if (tmp15 != null) ((g.DtoMail)value).ContentDesc = tmp15;
            break;
          case 9:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp17 = (string)source.ReadString();
            if (tmp17 != null) ((g.DtoMail)value).SenderHeadImage = tmp17;
            break;
          case 10:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp19 = (string)source.ReadString();
            if (tmp19 != null) ((g.DtoMail)value).Sex = tmp19;
            break;
          case 11:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp21 = (string)source.ReadString();
            if (tmp21 != null) ((g.DtoMail)value).SenderPngMd5 = tmp21;
            break;
          case 12:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp23 = (int)source.ReadInt32();
            ((g.DtoMail)value).SenderUserID = tmp23;
            break;
          case 13:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp25 = (string)source.ReadString();
            if (tmp25 != null) ((g.DtoMail)value).Title = tmp25;
            break;
          case 14:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            // Field 14 is the last known field. Anything numbered above it, or otherwise unknown,
            // falls to the default case.
            var tmp27 = (int)source.ReadInt32();
            ((g.DtoMail)value).IntellectCount = tmp27;
            break;
          default:
            if(((object)value) == null) { var tmp = new g.DtoMail(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            // For example, a field 15 sent by a peer with a newer message layout is stored as
            // extension data here and written back out by Write0_DtoMail.
            source.AppendExtensionData((global::ProtoBuf.IExtensible)value);
            break;
        }
      }
      // A DtoMail message with no fields yields a new default instance rather than null.
      if(((object)value) == null)
      {
        var tmp = new g.DtoMail();
        global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
        value = tmp;
      }
      return value;
    }
    /// <summary>
    /// Writes a DtoMcBillboard as fields 1 to 13 in ascending order. Its seven int fields are
    /// always emitted. Its six string fields are emitted only when non-null.
    /// </summary>
    private static void Write0_DtoMcBillboard(object untyped, ProtoWriter dest)
    {
      // The exact type check rejects subclasses, as in the other Write0 methods.
      if (untyped.GetType() != typeof(g.DtoMcBillboard)) ThrowUnexpectedSubtype(typeof(g.DtoMcBillboard), untyped.GetType());
      var value = (g.DtoMcBillboard)untyped;
      // Exp takes field 1. A zero value is still written, because the int fields have no
      // default-value check.
      int tmp7 = value.Exp;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp7, dest);
      String tmp9 = value.NickName;
      if(tmp9 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp9, dest);
      }
      // SpendTime is written as a plain int32 varint, so a negative value costs ten bytes.
      int tmp11 = value.SpendTime;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp11, dest);
      String tmp13 = value.HeadImage;
      if(tmp13 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp13, dest);
      }
      int tmp15 = value.UserId;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp15, dest);
      // PngHeadMd5 is carried as an ordinary string; no hashing or format check is done here.
      String tmp17 = value.PngHeadMd5;
      if(tmp17 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp17, dest);
      }
      int tmp19 = value.ExpLevel;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp19, dest);
      String tmp21 = value.Sex;
      if(tmp21 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp21, dest);
      }
      String tmp23 = value.Nationality;
      if(tmp23 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp23, dest);
      }
      int tmp25 = value.LevelScore;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp25, dest);
      String tmp27 = value.LevelTitle;
      if(tmp27 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp27, dest);
      }
      String tmp29 = value.AvatarBox;
      if(tmp29 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(12, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp29, dest);
      }
      // Rank is field 13, the last known field for this type.
      int tmp31 = value.Rank;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(13, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp31, dest);
      // Unknown fields from a previous read are written last, after Rank.
      global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)value, dest);
    }
    /// <summary>
    /// Reads a DtoMcBillboard. It uses the same lazy creation, merge and extension-data handling as
    /// Read0_DtoMail.
    /// </summary>
    private static object Read0_DtoMcBillboard(object value, object reader)
    {
      global::ProtoBuf.ProtoReader source = ((global::ProtoBuf.ProtoReader)reader);
      int field;
      // The loop ends when the reader reports field zero, at the end of this message.
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            // Whichever field arrives first triggers creation of the object and its registration
            // with the reader.
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp1 = (int)source.ReadInt32();
            ((g.DtoMcBillboard)value).Exp = tmp1;
            break;
          case 2:
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            // A null string from the reader leaves NickName unchanged.
            var tmp3 = (string)source.ReadString();
            if (tmp3 != null) ((g.DtoMcBillboard)value).NickName = tmp3;
            break;
          case 3:
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp5 = (int)source.ReadInt32();
            ((g.DtoMcBillboard)value).SpendTime = tmp5;
            break;
          case 4:
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp7 = (string)source.ReadString();
            if (tmp7 != null) ((g.DtoMcBillboard)value).HeadImage = tmp7;
            break;
          case 5:
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp9 = (int)source.ReadInt32();
            ((g.DtoMcBillboard)value).UserId = tmp9;
            break;
          case 6:
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp11 = (string)source.ReadString();
            if (tmp11 != null) ((g.DtoMcBillboard)value).PngHeadMd5 = tmp11;
            break;
          case 7:
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp13 = (int)source.ReadInt32();
            ((g.DtoMcBillboard)value).ExpLevel = tmp13;
            break;
          case 8:
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp15 = (string)source.ReadString();
            if (tmp15 != null) ((g.DtoMcBillboard)value).Sex = tmp15;
            break;
          case 9:
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp17 = (string)source.ReadString();
            if (tmp17 != null) ((g.DtoMcBillboard)value).Nationality = tmp17;
            break;
          case 10:
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp19 = (int)source.ReadInt32();
            ((g.DtoMcBillboard)value).LevelScore = tmp19;
            break;
          case 11:
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp21 = (string)source.ReadString();
            if (tmp21 != null) ((g.DtoMcBillboard)value).LevelTitle = tmp21;
            break;
          case 12:
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp23 = (string)source.ReadString();
            if (tmp23 != null) ((g.DtoMcBillboard)value).AvatarBox = tmp23;
            break;
          case 13:
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp25 = (int)source.ReadInt32();
            ((g.DtoMcBillboard)value).Rank = tmp25;
            break;
          default:
            // Field numbers outside 1 to 13 are preserved as extension data.
            if(((object)value) == null) { var tmp = new g.DtoMcBillboard(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            source.AppendExtensionData((global::ProtoBuf.IExtensible)value);
            break;
        }
      }
      // An empty message produces a default DtoMcBillboard, so callers never receive null.
      if(((object)value) == null)
      {
        var tmp = new g.DtoMcBillboard();
        global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
        value = tmp;
      }
      return value;
    }
    /// <summary>
    /// Writes a DtoMcGrowUpInfo. Field 2 holds the QuestStatus enum, which is translated to fixed
    /// wire numbers; the other fields are ints, always written, and strings, written when non-null.
    /// </summary>
    private static void Write0_DtoMcGrowUpInfo(object untyped, ProtoWriter dest)
    {
      if (untyped.GetType() != typeof(g.DtoMcGrowUpInfo)) ThrowUnexpectedSubtype(typeof(g.DtoMcGrowUpInfo), untyped.GetType());
      var value = (g.DtoMcGrowUpInfo)untyped;
      int tmp5 = value.Id;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp5, dest);
      // The field 2 header is written before the value is checked. If the status is out of range,
      // the exception comes after that header is already in the stream.
      g.QuestStatus tmp7 = value.Status;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.Variant, dest);
      // The wire numbers come from this switch, not from the enum's own numeric values. GotAward
      // always goes out as 3, whatever number the enum gives it.
      switch (tmp7)
      {
        case g.QuestStatus.NotFinish:
          global::ProtoBuf.ProtoWriter.WriteInt32((int)1, dest);
          break;
        case g.QuestStatus.Finish:
          global::ProtoBuf.ProtoWriter.WriteInt32((int)2, dest);
          break;
        case g.QuestStatus.GotAward:
          global::ProtoBuf.ProtoWriter.WriteInt32((int)3, dest);
          break;
        case g.QuestStatus.Invalid:
          global::ProtoBuf.ProtoWriter.WriteInt32((int)4, dest);
          break;
        // A status value that is none of the four named members, such as (QuestStatus)99, raises
        // an error instead of being written.
        default: ProtoWriter.ThrowEnumException(dest, tmp7);
          break;
      }
      // Progess is written as a plain int. Zero and negative values pass through without a check.
      int tmp18 = value.Progess;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp18, dest);
      String tmp20 = value.ExtraDesc;
      if(tmp20 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp20, dest);
      }
      // EnumNum is an ordinary int field with no mapping, unlike Status.
      int tmp22 = value.EnumNum;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp22, dest);
      String tmp24 = value.McName;
      if(tmp24 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp24, dest);
      }
      // Unknown fields from an earlier read are appended after field 6.
      global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)value, dest);
    }
    /// <summary>
    /// Reads a DtoMcGrowUpInfo. Field 2 is checked strictly against the four known status numbers,
    /// while the int fields accept any value.
    /// </summary>
    private static object Read0_DtoMcGrowUpInfo(object value, object reader)
    {
      global::ProtoBuf.ProtoReader source = ((global::ProtoBuf.ProtoReader)reader);
      int field;
      while ((field = source.ReadFieldHeader()) > 0)
      {
        switch (field)
        {
          case 1:
            if(((object)value) == null) { var tmp = new g.DtoMcGrowUpInfo(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp1 = (int)source.ReadInt32();
            ((g.DtoMcGrowUpInfo)value).Id = tmp1;
            break;
          case 2:
            if(((object)value) == null) { var tmp = new g.DtoMcGrowUpInfo(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            // The raw int is cast to QuestStatus before it is checked. The switch then compares it
            // with wire numbers 1 to 4, so wire value 2 becomes Finish.
            var tmp3 = (g.QuestStatus)source.ReadInt32();
            switch (tmp3)
            {
              case (g.QuestStatus)1:
                tmp3 = g.QuestStatus.NotFinish;
                break;
              case (g.QuestStatus)2:
                tmp3 = g.QuestStatus.Finish;
                break;
              case (g.QuestStatus)3:
                tmp3 = g.QuestStatus.GotAward;
                break;
              case (g.QuestStatus)4:
                tmp3 = g.QuestStatus.Invalid;
                break;
              // Any other wire value, such as 0 or 5, raises an error, so a message with an
              // unexpected status cannot be read at all.
              default: source.ThrowEnumException(typeof(g.QuestStatus), (int)tmp3);
                break;
            }
            ((g.DtoMcGrowUpInfo)value).Status = tmp3;
            break;
          case 3:
            if(((object)value) == null) { var tmp = new g.DtoMcGrowUpInfo(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp5 = (int)source.ReadInt32();
            ((g.DtoMcGrowUpInfo)value).Progess = tmp5;
            break;
          case 4:
            if(((object)value) == null) { var tmp = new g.DtoMcGrowUpInfo(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp7 = (string)source.ReadString();
            if (tmp7 != null) ((g.DtoMcGrowUpInfo)value).ExtraDesc = tmp7;
            break;
          case 5:
            if(((object)value) == null) { var tmp = new g.DtoMcGrowUpInfo(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp9 = (int)source.ReadInt32();
            ((g.DtoMcGrowUpInfo)value).EnumNum = tmp9;
            break;
          case 6:
            if(((object)value) == null) { var tmp = new g.DtoMcGrowUpInfo(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            var tmp11 = (string)source.ReadString();
            // McName is stored only when the read gives a non-null string.
            if (tmp11 != null) ((g.DtoMcGrowUpInfo)value).McName = tmp11;
            break;
          default:
            if(((object)value) == null) { var tmp = new g.DtoMcGrowUpInfo(); global::ProtoBuf.ProtoReader.NoteObject(tmp, source); value = tmp; }
            // Unknown field numbers go to extension data, which keeps them for
            // Write0_DtoMcGrowUpInfo.
            source.AppendExtensionData((global::ProtoBuf.IExtensible)value);
            break;
        }
      }
      // A message with no fields gives a default instance, leaving Status at whatever the
      // constructor sets.
      if(((object)value) == null)
      {
        var tmp = new g.DtoMcGrowUpInfo();
        global::ProtoBuf.ProtoReader.NoteObject(tmp, source);
        value = tmp;
      }
      return value;
    }
    /// <summary>
    /// Writes a DtoMcInfo as fields 1 to 5. McName is the only string field and is skipped when
    /// null; the four int fields are always written.
    /// </summary>
    private static void Write0_DtoMcInfo(object untyped, ProtoWriter dest)
    {
      // An instance of any class derived from DtoMcInfo is rejected by this exact type check.
      if (untyped.GetType() != typeof(g.DtoMcInfo)) ThrowUnexpectedSubtype(typeof(g.DtoMcInfo), untyped.GetType());
      var value = (g.DtoMcInfo)untyped;
      // Id is field 1 and is written even when it is zero.
      int tmp5 = value.Id;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp5, dest);
      String tmp7 = value.McName;
      if(tmp7 != null)
      {
        global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
        global::ProtoBuf.ProtoWriter.WriteString(tmp7, dest);
      }
      int tmp9 = value.Price;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp9, dest);
      // FightIntellectExpend and FightStaminaExpend are written as int32 varints, so negative
      // values take ten bytes each.
      int tmp11 = value.FightIntellectExpend;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp11, dest);
      int tmp13 = value.FightStaminaExpend;
      global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.Variant, dest);
      global::ProtoBuf.ProtoWriter.WriteInt32(tmp13, dest);
      // Extension data kept from an earlier read is written after field 5, so it survives a round
      // trip.
      global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)value, dest);
    }
  }
}
