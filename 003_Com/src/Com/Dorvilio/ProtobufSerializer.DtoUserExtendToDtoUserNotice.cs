/*
 * Converts several user-related message types from the McProtobufMessage model to and from the
 * protobuf wire format, using protobuf-net's ProtoReader and ProtoWriter, as one slice of a
 * partial TypeModel subclass. Each Write method first checks the runtime type. It then emits every
 * member under a fixed field number with the matching wire type, and finally appends any stored
 * extension data. Each Read method loops over field headers, assigns the value for each known
 * field number, and keeps unknown fields as extension data. The field numbers and wire types in a
 * Write must match the cases in the Read for the same type, or values land in the wrong members.
 * No state is kept between calls; the reader or writer passed in carries all position and
 * object-tracking state.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;

// ReSharper disable RedundantCast
// ReSharper disable RedundantNameQualifier
// ReSharper disable SuggestVarOrType_Elsewhere
// ReSharper disable SuggestVarOrType_SimpleTypes

namespace Com.Dorvilio
{
  public sealed partial class ProtobufSerializer : TypeModel
  {

#region Nested Serializers

    #region ProtoBuf_Serializer_for_Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend
    /// <summary>
    /// Fills a DtoUserExtend from the reader's current message. It merges into the instance passed
    /// in, or creates one on the first field seen when that instance is null. Fields present in the
    /// stream overwrite the matching property, and absent fields leave it as it was. For example, a
    /// message holding only field 3 = 5 and field 12 = 7 sets IntellectCount to 5 and Id to 7 and
    /// changes nothing else.
    /// </summary>
    private static global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend instance, ProtoReader source)
    {
      int num;
      // ReadFieldHeader yields the next field number and returns zero at the end of the message,
      // which ends the loop; the wire type it reads stays inside the reader for the following Read
      // call.
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch (num)
        {
          case 1:
            // The instance is built lazily so a caller-supplied object is reused. NoteObject
            // registers a newly built object with the reader right after construction, before any
            // of its members are read.
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              // Only a non-null result is assigned, so a null leaves whatever value the property
              // already had; a non-null empty string is assigned like any other text.
              if ((prop = source.ReadString()) != null)
                instance.HeadImage = prop;
            }
            // continue goes back to the header loop. A field number that appears twice is read
            // twice, and for these single-valued properties the later value wins.
            continue;
          case 2:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.NickName = prop;
            }
            continue;
          case 3:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              int prop;
              // Int32 fields arrive as varints and are assigned unconditionally, so an explicit 0
              // on the wire does overwrite an earlier value.
              prop = source.ReadInt32();
              instance.IntellectCount = prop;
            }
            continue;
          case 4:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              int prop;
              prop = source.ReadInt32();
              instance.StaminaCount = prop;
            }
            continue;
          case 5:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              int prop;
              prop = source.ReadInt32();
              instance.GoldCount = prop;
            }
            continue;
          case 6:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.Email = prop;
            }
            continue;
          case 7:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.Age = prop;
            }
            continue;
          case 8:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.Nationality = prop;
            }
            continue;
          case 9:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.Sex = prop;
            }
            continue;
          case 10:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              int prop;
              prop = source.ReadInt32();
              instance.Exp = prop;
            }
            continue;
          case 11:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.PngHeadMd5 = prop;
            }
            continue;
          case 12:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              int prop;
              prop = source.ReadInt32();
              // Id is field 12, not field 1. The numbering follows the message contract rather
              // than member order, so renumbering any case changes how existing encoded data is
              // read.
              instance.Id = prop;
            }
            continue;
          case 13:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              int prop;
              prop = source.ReadInt32();
              instance.ExpLevel = prop;
            }
            continue;
          case 14:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.McTitle = prop;
            }
            continue;
          case 15:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              int prop;
              prop = source.ReadInt32();
              instance.StarTotalCount = prop;
            }
            continue;
          case 16:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.AvatarBox = prop;
            }
            continue;
          // Any field number without a case, including numbers above 16, goes to the extension
          // store instead of being discarded, so unmapped fields stay attached to the object.
          default:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
            // The cast requires DtoUserExtend to implement IExtensible; if it did not, this would
            // throw InvalidCastException at the first unmapped field.
            source.AppendExtensionData((IExtensible)instance);
            continue;
        }
      }
      // Reached when the message had no fields and no instance was passed in; creating an empty
      // object here keeps the return value non-null, so callers need no null check.
      if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend(); ProtoReader.NoteObject(instance, source); }
      return instance;;
    }
    
    #endregion
    
    #region ProtoBuf_Serializer_for_Com.Dorvilio.Model.McProtobufMessage.DtoUserItem
    /// <summary>
    /// Writes a DtoUserItem's five fields in field-number order. Strings are written only when
    /// non-null, IsOverAble is always written, and any extension data captured by an earlier Read
    /// follows. Field numbers 1 to 5 and their wire types must stay in step with the Read below.
    /// </summary>
    private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserItem instance, ProtoWriter dest)
    {
      // Only an exact type match passes. A subclass instance throws through ThrowUnexpectedSubtype
      // rather than being written as its base, because this writer emits no subtype fields.
      if (instance.GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserItem))
        TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserItem), instance.GetType());

      string t_ItemName = instance.ItemName;
      // A null string is left out of the output entirely, which the Read then treats as not
      // present; an empty string is still written as a zero-length field.
      if (t_ItemName != null)
      {
        // WireType.String is the length-delimited wire type; WriteString puts the length prefix
        // and the UTF-8 bytes after this header.
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        ProtoWriter.WriteString(t_ItemName, dest);
      }
      string t_GetDate = instance.GetDate;
      if (t_GetDate != null)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoWriter.WriteString(t_GetDate, dest);
      }
      string t_OverDate = instance.OverDate;
      if (t_OverDate != null)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        ProtoWriter.WriteString(t_OverDate, dest);
      }
      // IsOverAble has no presence check, so it appears in the output even when it is zero.
      int t_IsOverAble = (int)instance.IsOverAble;
      // Variant is the varint wire type used for every int and bool field in this file; the Read
      // side expects the same wire type for the same field number.
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
      ProtoWriter.WriteInt32(t_IsOverAble, dest);
      string t_AdditionalRemark = instance.AdditionalRemark;
      if (t_AdditionalRemark != null)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        ProtoWriter.WriteString(t_AdditionalRemark, dest);
      }
      // Writes back unknown fields stored on the object by a previous Read, after all known
      // fields, so data this serializer does not map is carried through a read-then-write cycle.
      ProtoWriter.AppendExtensionData((IExtensible)instance, dest);;
    }
    
    /// <summary>
    /// Mirror of the DtoUserItem Write: field numbers 1 to 5 map back to the same properties, and
    /// any other number is kept as extension data.
    /// </summary>
    private static global::Com.Dorvilio.Model.McProtobufMessage.DtoUserItem Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserItem instance, ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch (num)
        {
          case 1:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserItem(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.ItemName = prop;
            }
            continue;
          case 2:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserItem(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.GetDate = prop;
            }
            continue;
          case 3:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserItem(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.OverDate = prop;
            }
            continue;
          case 4:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserItem(); ProtoReader.NoteObject(instance, source); }
            {
              int prop;
              prop = source.ReadInt32();
              // IsOverAble is read as a plain Int32, so any integer is accepted and no range check
              // is done here.
              instance.IsOverAble = prop;
            }
            continue;
          case 5:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserItem(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.AdditionalRemark = prop;
            }
            continue;
          default:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserItem(); ProtoReader.NoteObject(instance, source); }
            source.AppendExtensionData((IExtensible)instance);
            continue;
        }
      }
      if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserItem(); ProtoReader.NoteObject(instance, source); }
      // As with every Read here, an empty message still yields a new DtoUserItem with default
      // values.
      return instance;;
    }
    
    #endregion
    
    #region ProtoBuf_Serializer_for_Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard
    /// <summary>
    /// Writes the eleven fields of DtoUserLevelBillboard. The strings are optional as above, while
    /// the four int members (UserLevelScore, UserId, Rank and UserExpLevel) are written
    /// unconditionally. A default instance therefore still produces four varint fields.
    /// </summary>
    private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard instance, ProtoWriter dest)
    {
      if (instance.GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard))
        TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard), instance.GetType());

      // UserLevelType is a string in this message, unlike the enum of the same name in
      // DtoUserLevelInfo, so no value check applies.
      string t_UserLevelType = instance.UserLevelType;
      if (t_UserLevelType != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
        ProtoWriter.WriteString(t_UserLevelType, dest);
      }
      int t_UserLevelScore = (int)instance.UserLevelScore;
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
      ProtoWriter.WriteInt32(t_UserLevelScore, dest);
      string t_NickName = instance.NickName;
      if (t_NickName != null)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        ProtoWriter.WriteString(t_NickName, dest);
      }
      string t_Head = instance.Head;
      if (t_Head != null)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
        ProtoWriter.WriteString(t_Head, dest);
      }
      string t_PngMd5 = instance.PngMd5;
      if (t_PngMd5 != null)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
        ProtoWriter.WriteString(t_PngMd5, dest);
      }
      // UserId is field 6 here, while the user id in DtoUserExtend is Id at field 12; each message
      // numbers its fields independently.
      int t_UserId = (int)instance.UserId;
      ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
      ProtoWriter.WriteInt32(t_UserId, dest);
      string t_AvatarBox = instance.AvatarBox;
      if (t_AvatarBox != null)
      {
        ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
        ProtoWriter.WriteString(t_AvatarBox, dest);
      }
      // Rank and UserExpLevel follow as fields 8 and 9, and their presence on the wire does not
      // depend on their value.
      int t_Rank = (int)instance.Rank;
      ProtoWriter.WriteFieldHeader(8, WireType.Variant, dest);
      ProtoWriter.WriteInt32(t_Rank, dest);
      int t_UserExpLevel = (int)instance.UserExpLevel;
      ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
      ProtoWriter.WriteInt32(t_UserExpLevel, dest);
      string t_Nationality = instance.Nationality;
      if (t_Nationality != null)
      {
        ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
        ProtoWriter.WriteString(t_Nationality, dest);
      }
      string t_Sex = instance.Sex;
      if (t_Sex != null)
      {
        ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
        ProtoWriter.WriteString(t_Sex, dest);
      }
      ProtoWriter.AppendExtensionData((IExtensible)instance, dest);;
    }
    
    /// <summary>
    /// Reads DtoUserLevelBillboard with the same merge-or-create rule. Field 1 is read with
    /// ReadString, so it expects the length-delimited form, not the enum number used by
    /// DtoUserLevelInfo.
    /// </summary>
    private static global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard instance, ProtoReader source)
    {
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch (num)
        {
          case 1:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.UserLevelType = prop;
            }
            continue;
          case 2:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
            {
              int prop;
              prop = source.ReadInt32();
              instance.UserLevelScore = prop;
            }
            continue;
          case 3:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.NickName = prop;
            }
            continue;
          case 4:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.Head = prop;
            }
            continue;
          case 5:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.PngMd5 = prop;
            }
            continue;
          case 6:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
            {
              int prop;
              prop = source.ReadInt32();
              instance.UserId = prop;
            }
            continue;
          case 7:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.AvatarBox = prop;
            }
            continue;
          case 8:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
            {
              int prop;
              prop = source.ReadInt32();
              instance.Rank = prop;
            }
            continue;
          case 9:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
            {
              int prop;
              prop = source.ReadInt32();
              instance.UserExpLevel = prop;
            }
            continue;
          case 10:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.Nationality = prop;
            }
            continue;
          case 11:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
            {
              string prop;
              if ((prop = source.ReadString()) != null)
                instance.Sex = prop;
            }
            continue;
          default:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
            source.AppendExtensionData((IExtensible)instance);
            continue;
        }
      }
      if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelBillboard(); ProtoReader.NoteObject(instance, source); }
      return instance;;
    }
    
    #endregion
    
    #region ProtoBuf_Serializer_for_Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelInfo
    /// <summary>
    /// Writes DtoUserLevelInfo, with the UserLevelType enum sent as its numeric value in field 1
    /// and the score in field 2. The switch accepts only the ten members it lists and writes each
    /// one's own number.
    /// </summary>
    private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelInfo instance, ProtoWriter dest)
    {
      if (instance.GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelInfo))
        TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelInfo), instance.GetType());

      int t_UserLevelType = (int)instance.UserLevelType;
      // The header is written before the value is checked, so when the default branch throws, dest
      // already holds a field-1 header with no value after it.
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
      // Each case writes the named constant, which equals t_UserLevelType. The switch exists for
      // its default branch, which rejects any value outside the listed members.
      switch (t_UserLevelType)
      {
        case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.BronzeLevel:
          ProtoWriter.WriteInt32((int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.BronzeLevel, dest);
          break;
        case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.SilverLevel:
          ProtoWriter.WriteInt32((int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.SilverLevel, dest);
          break;
        case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.GoldLevel:
          ProtoWriter.WriteInt32((int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.GoldLevel, dest);
          break;
        case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.DiamondLevel:
          ProtoWriter.WriteInt32((int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.DiamondLevel, dest);
          break;
        case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.MasterLevel:
          ProtoWriter.WriteInt32((int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.MasterLevel, dest);
          break;
        case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.KingLevel:
          ProtoWriter.WriteInt32((int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.KingLevel, dest);
          break;
        case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.EpicLevel:
          ProtoWriter.WriteInt32((int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.EpicLevel, dest);
          break;
        case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.LegendLevel:
          ProtoWriter.WriteInt32((int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.LegendLevel, dest);
          break;
        case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.MythLevel:
          ProtoWriter.WriteInt32((int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.MythLevel, dest);
          break;
        case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.SuperGodLevel:
          ProtoWriter.WriteInt32((int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.SuperGodLevel, dest);
          break;
        default:
          // An enum value outside the listed members, such as one produced by casting an arbitrary
          // int, raises protobuf-net's enum exception instead of being written.
          ProtoWriter.ThrowEnumException(dest, (global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType)t_UserLevelType);
          break;
      }
      // The score is written unconditionally as a varint in field 2.
      int t_UserLevelScore = (int)instance.UserLevelScore;
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
      ProtoWriter.WriteInt32(t_UserLevelScore, dest);
      ProtoWriter.AppendExtensionData((IExtensible)instance, dest);;
    }
    
    /// <summary>
    /// Reads DtoUserLevelInfo. Field 1 is mapped back through the same ten UserLevelType members
    /// that the Write accepts, and any other number throws.
    /// </summary>
    private static global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelInfo Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelInfo instance, ProtoReader source)
    {
      // prop lives outside the loop. If field 1 appears more than once, each occurrence is checked
      // and the last is assigned. If field 1 never appears, UserLevelType keeps its existing or
      // constructor value, not this default.
      global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType prop=default(global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType);
      int num;
      while ((num = source.ReadFieldHeader()) > 0)
      {
        switch (num)
        {
          case 1:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelInfo(); ProtoReader.NoteObject(instance, source); }
            {
              int parsed;
              parsed = source.ReadInt32();
              // The wire number is matched against the listed members rather than cast directly,
              // so an unknown number fails here instead of becoming an unnamed enum value.
              switch (parsed)
              {
                case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.BronzeLevel: prop = global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.BronzeLevel; break;
                case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.SilverLevel: prop = global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.SilverLevel; break;
                case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.GoldLevel: prop = global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.GoldLevel; break;
                case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.DiamondLevel: prop = global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.DiamondLevel; break;
                case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.MasterLevel: prop = global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.MasterLevel; break;
                case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.KingLevel: prop = global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.KingLevel; break;
                case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.EpicLevel: prop = global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.EpicLevel; break;
                case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.LegendLevel: prop = global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.LegendLevel; break;
                case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.MythLevel: prop = global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.MythLevel; break;
                case (int)global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.SuperGodLevel: prop = global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType.SuperGodLevel; break;
                default:
                  // The exception stops the whole read, so an instance passed in may be left
                  // holding fields read before this one.
                  source.ThrowEnumException(typeof(global::Com.Dorvilio.Model.McProtobufMessage.UserLevelType), parsed);
                break;
              }
              // The assignment comes after the match, so the property receives one of the listed
              // members.
              instance.UserLevelType = prop;
            }
            continue;
          case 2:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelInfo(); ProtoReader.NoteObject(instance, source); }
            {
              // Named prop2 because prop is already declared at method scope for the enum.
              int prop2;
              prop2 = source.ReadInt32();
              instance.UserLevelScore = prop2;
            }
            continue;
          default:
            if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelInfo(); ProtoReader.NoteObject(instance, source); }
            source.AppendExtensionData((IExtensible)instance);
            continue;
        }
      }
      // An empty message gives a fresh DtoUserLevelInfo whose UserLevelType and score are the
      // constructor's values.
      if(instance == null) { instance = new global::Com.Dorvilio.Model.McProtobufMessage.DtoUserLevelInfo(); ProtoReader.NoteObject(instance, source); }
      return instance;;
    }
    
    #endregion
    
    #region ProtoBuf_Serializer_for_Com.Dorvilio.Model.McProtobufMessage.DtoUserNotice
    /// <summary>
    /// Writes DtoUserNotice's Id, CreateTime, ValidTime, Content and IsValid as fields 1 to 5, with
    /// the same exact-type check and trailing extension data as the other Write methods.
    /// </summary>
    private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserNotice instance, ProtoWriter dest)
    {
      if (instance.GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserNotice))
        TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoUserNotice), instance.GetType());

      // Id is written unconditionally, so a notice with Id 0 still emits field 1 with value 0.
      int t_Id = (int)instance.Id;
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
      ProtoWriter.WriteInt32(t_Id, dest);
      // CreateTime and ValidTime travel as strings, so this code applies no date format or
      // parsing; whatever text the properties hold is sent as is.
      string t_CreateTime = instance.CreateTime;
      if (t_CreateTime != null)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
        ProtoWriter.WriteString(t_CreateTime, dest);
      }
      string t_ValidTime = instance.ValidTime;
      if (t_ValidTime != null)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
        ProtoWriter.WriteString(t_ValidTime, dest);
      }
      string t_Content = instance.Content;
      if (t_Content != null)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
        ProtoWriter.WriteString(t_Content, dest);
      }
      // IsValid is always written, even when false, as a one-byte varint: 1 for true and 0 for
      // false.
      bool t_IsValid = instance.IsValid;
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
      ProtoWriter.WriteBoolean(t_IsValid, dest);
      // Extension data comes last, after field 5, in the same order used by the other Write
      // methods.
      ProtoWriter.AppendExtensionData((IExtensible)instance, dest);;
    }
    
    #endregion
    
#endregion

  }
}
