/*
 * Converts several message DTOs to and from the protobuf wire format using protobuf-net's
 * ProtoReader and ProtoWriter. Each Read loops over field headers, dispatches on the field number,
 * and stores any unrecognised field as extension data. Each Write emits the known fields in
 * ascending field-number order and then appends that extension data, so unknown fields survive a
 * read-then-write round trip. Nested messages are framed with StartSubItem/EndSubItem, and the
 * body is handed to the Write or Read overload that matches the nested object's type. Enum
 * properties are translated to and from wire integers through explicit switches, and a value with
 * no mapping throws.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using System.Diagnostics.CodeAnalysis;
using static Com.Dorvilio.Model.McProtobufMessage;
namespace Com.Dorvilio {
  public sealed partial class ProtobufSerializer : TypeModel {
    /// <summary>
    /// Merges the fields from reader into obj and returns it; when obj is null, a new DtoPass is
    /// created instead. Field numbers 1 to 9 map to properties, and any other number is kept as
    /// extension data.
    /// </summary>
    static private global::Com.Dorvilio.Model.McProtobufMessage.DtoPass Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoPass obj, ProtoReader reader) {
      // These locals carry the mapped enum from the inner switch to the property assignment. They
      // start at the enum default and are overwritten each time a matching field arrives.
      global::Com.Dorvilio.Model.McProtobufMessage.PassLevelType OldPassLevelType = default(global::Com.Dorvilio.Model.McProtobufMessage.PassLevelType);
      global::Com.Dorvilio.Model.McProtobufMessage.ClassiscResult OldClassiscResult = default(global::Com.Dorvilio.Model.McProtobufMessage.ClassiscResult);
      int num;
      // ReadFieldHeader yields the next field number, and a result of zero or less ends the loop
      // at the end of the message or sub-item. If the same field number appears twice, the later
      // value overwrites the earlier one.
      while ((num = reader.ReadFieldHeader()) > 0)
      switch (num) {
        case 1:
          // The object is created only when the first field arrives, and NoteObject registers the
          // new instance with the reader. The same guard is repeated in every case, so whichever
          // field comes first creates the object.
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPass(), reader);
          obj.SpendTime = reader.ReadInt32();
          break;
        case 2:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPass(), reader);
          obj.SpendStep = reader.ReadInt32();
          break;
        case 3:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPass(), reader);
          var O_McName = reader.ReadString();
          // A null string leaves McName unchanged, so merging into an existing obj keeps its
          // previous value.
          if (O_McName != null)
            obj.McName = O_McName;
          break;
        case 4:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPass(), reader);
          obj.LevelIndex = reader.ReadInt32();
          break;
        case 5:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPass(), reader);
          var passLevelTypeValue = reader.ReadInt32();
          // Maps wire values to PassLevelType: 0 becomes Classisc, 1 becomes Dare and 2 becomes
          // Fight. For example, wire value 2 stores Fight, while wire value 3 falls through to
          // default.
          switch (passLevelTypeValue)
          {
            case 0:
              OldPassLevelType = global::Com.Dorvilio.Model.McProtobufMessage.PassLevelType.Classisc;
              break;
            case 1:
              OldPassLevelType = global::Com.Dorvilio.Model.McProtobufMessage.PassLevelType.Dare;
              break;
            case 2:
              OldPassLevelType = global::Com.Dorvilio.Model.McProtobufMessage.PassLevelType.Fight;
              break;
            default:
              // Any number outside 0 to 2 raises an enum exception here, so the read aborts and no
              // raw value is stored in PassLevelType.
              reader.ThrowEnumException(typeof(global::Com.Dorvilio.Model.McProtobufMessage.PassLevelType), passLevelTypeValue);
              break;
          }
          obj.PassLevelType = OldPassLevelType;
          break;
        case 6:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPass(), reader);
          var classiscResultValue = reader.ReadInt32();
          // Maps wire values to ClassiscResult: 0 becomes Succeed and 1 becomes Fail. Any other
          // value throws, as with PassLevelType.
          switch (classiscResultValue)
          {
            case 0:
              OldClassiscResult = global::Com.Dorvilio.Model.McProtobufMessage.ClassiscResult.Succeed;
              break;
            case 1:
              OldClassiscResult = global::Com.Dorvilio.Model.McProtobufMessage.ClassiscResult.Fail;
              break;
            default:
              reader.ThrowEnumException(typeof(global::Com.Dorvilio.Model.McProtobufMessage.ClassiscResult), classiscResultValue);
              break;
          }
          obj.ClassiscResult = OldClassiscResult;
          break;
        case 7:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPass(), reader);
          var O_InitPathList = reader.ReadString();
          if (O_InitPathList != null)
            obj.InitPathList = O_InitPathList;
          break;
        case 8:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPass(), reader);
          var O_PlayPathList = reader.ReadString();
          if (O_PlayPathList != null)
            obj.PlayPathList = O_PlayPathList;
          break;
        case 9:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPass(), reader);
          var O_Nationality = reader.ReadString();
          if (O_Nationality != null)
            obj.Nationality = O_Nationality;
          break;
        default:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPass(), reader);
          // The field is preserved rather than skipped. The cast requires the DTO to implement
          // IExtensible; otherwise it throws InvalidCastException.
          reader.AppendExtensionData((global::ProtoBuf.IExtensible)obj);
          break;
      }
      // For an empty message no field was read, so obj is still null here and an empty DtoPass is
      // created. As a result, this method never returns null.
      if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPass(), reader);
      return obj;
    }
    /// <summary>
    /// Writes CornerName as field 1 and Rotation as field 2, then appends the extension data.
    /// </summary>
    static private void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc obj, ProtoWriter writer)
    {
      // Only the exact DTO type is accepted, and a subclass instance is rejected through
      // ThrowUnexpectedSubtype. A null obj fails even earlier, because GetType on null throws
      // NullReferenceException.
      if(((object)obj).GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc), ((object)obj).GetType());
      var currentCornerName = obj.CornerName;
      // A null CornerName omits field 1 entirely. A later Read then leaves CornerName at whatever
      // the new instance holds by default.
      if (currentCornerName != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        ProtoWriter.WriteString(currentCornerName, writer);
      }
      var currentRotation = obj.Rotation;
      // Rotation is always written, even when it is zero. For example, Rotation 90 produces the
      // tag byte 0x10 ((2<<3)|0, varint wire type) followed by the varint byte 0x5A.
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentRotation, writer);
      // Writes back the fields that the Read overload stored via AppendExtensionData, so unknown
      // fields round-trip.
      ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Mirrors the DtoPathOfMc Write: field 1 is CornerName, field 2 is Rotation, and anything else
    /// goes to extension data. The object is created lazily, and an empty instance is returned when
    /// no fields are present.
    /// </summary>
    static private global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc obj, ProtoReader reader) {
      int num;
      while ((num = reader.ReadFieldHeader()) > 0)
      switch (num) {
        case 1:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc(), reader);
          var O_CornerName = reader.ReadString();
          // The null check keeps any CornerName already set on a passed-in obj.
          if (O_CornerName != null)
            obj.CornerName = O_CornerName;
          break;
        case 2:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc(), reader);
          obj.Rotation = reader.ReadInt32();
          break;
        default:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc(), reader);
          reader.AppendExtensionData((global::ProtoBuf.IExtensible)obj);
          break;
      }
      if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc(), reader);
      return obj;
    }
    /// <summary>
    /// Writes UserId (1), NickName (2, only when non-null) and Level (3), then appends the
    /// extension data.
    /// </summary>
    static private void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoPrepareUser obj, ProtoWriter writer)
    {
      // Accepts the exact type only; obj must not be null.
      if(((object)obj).GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoPrepareUser)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoPrepareUser), ((object)obj).GetType());
      var currentUserId = obj.UserId;
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      // For example, UserId 300 encodes as header 0x08 followed by the varint bytes 0xAC 0x02,
      // holding the low 7 bits with a continuation flag and then the remaining bits.
      ProtoWriter.WriteInt32((int)currentUserId, writer);
      var currentNickName = obj.NickName;
      if (currentNickName != null)
      {
        ProtoWriter.WriteFieldHeader(2, WireType.String, writer);
        ProtoWriter.WriteString(currentNickName, writer);
      }
      var currentLevel = obj.Level;
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentLevel, writer);
      ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Reads the same three fields back, using the same lazy-creation and extension-data pattern as
    /// the other Read overloads.
    /// </summary>
    static private global::Com.Dorvilio.Model.McProtobufMessage.DtoPrepareUser Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoPrepareUser obj, ProtoReader reader) {
      int num;
      while ((num = reader.ReadFieldHeader()) > 0)
      switch (num) {
        case 1:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPrepareUser(), reader);
          obj.UserId = reader.ReadInt32();
          break;
        case 2:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPrepareUser(), reader);
          var O_NickName = reader.ReadString();
          if (O_NickName != null)
            obj.NickName = O_NickName;
          break;
        case 3:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPrepareUser(), reader);
          obj.Level = reader.ReadInt32();
          break;
        default:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPrepareUser(), reader);
          reader.AppendExtensionData((global::ProtoBuf.IExtensible)obj);
          break;
      }
      if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoPrepareUser(), reader);
      return obj;
    }
    /// <summary>
    /// Writes Id, QuestId and FinishCount as plain varints, then Status as a translated enum code,
    /// then the extension data.
    /// </summary>
    static private void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo obj, ProtoWriter writer)
    {
      if(((object)obj).GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo), ((object)obj).GetType());
      var currentId = obj.Id;
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentId, writer);
      var currentQuestId = obj.QuestId;
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentQuestId, writer);
      var currentFinishCount = obj.FinishCount;
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentFinishCount, writer);
      // The field 4 header is emitted before the switch. An unmapped Status therefore throws after
      // the header has already been written.
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      switch (obj.Status)
      {
        // Maps Status to wire values: NotFinish is 1, Finish is 2, GotAward is 3 and Invalid is 4.
        // No member maps to 0, unlike the PassLevelType and ClassiscResult mappings.
        case global::Com.Dorvilio.Model.McProtobufMessage.QuestStatus.NotFinish:
          ProtoWriter.WriteInt32((int)1, writer);
          break;
        case global::Com.Dorvilio.Model.McProtobufMessage.QuestStatus.Finish:
          ProtoWriter.WriteInt32((int)2, writer);
          break;
        case global::Com.Dorvilio.Model.McProtobufMessage.QuestStatus.GotAward:
          ProtoWriter.WriteInt32((int)3, writer);
          break;
        case global::Com.Dorvilio.Model.McProtobufMessage.QuestStatus.Invalid:
          ProtoWriter.WriteInt32((int)4, writer);
          break;
        default:
          ProtoWriter.ThrowEnumException(writer, obj.Status);
          break;
      }
      ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Reads a DtoQuestInfo, translating field 4 back through the inverse of the Write mapping.
    /// </summary>
    static private global::Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo obj, ProtoReader reader) {
      global::Com.Dorvilio.Model.McProtobufMessage.QuestStatus OldStatus = default(global::Com.Dorvilio.Model.McProtobufMessage.QuestStatus);
      int num;
      while ((num = reader.ReadFieldHeader()) > 0)
      switch (num) {
        case 1:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo(), reader);
          obj.Id = reader.ReadInt32();
          break;
        case 2:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo(), reader);
          obj.QuestId = reader.ReadInt32();
          break;
        case 3:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo(), reader);
          obj.FinishCount = reader.ReadInt32();
          break;
        case 4:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo(), reader);
          var statusValue = reader.ReadInt32();
          // Only wire values 1 to 4 are accepted. For example, 3 becomes GotAward, while 0 or 5
          // reach the default case and throw.
          switch (statusValue)
          {
            case 1:
              OldStatus = global::Com.Dorvilio.Model.McProtobufMessage.QuestStatus.NotFinish;
              break;
            case 2:
              OldStatus = global::Com.Dorvilio.Model.McProtobufMessage.QuestStatus.Finish;
              break;
            case 3:
              OldStatus = global::Com.Dorvilio.Model.McProtobufMessage.QuestStatus.GotAward;
              break;
            case 4:
              OldStatus = global::Com.Dorvilio.Model.McProtobufMessage.QuestStatus.Invalid;
              break;
            default:
              reader.ThrowEnumException(typeof(global::Com.Dorvilio.Model.McProtobufMessage.QuestStatus), statusValue);
              break;
          }
          obj.Status = OldStatus;
          break;
        default:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo(), reader);
          reader.AppendExtensionData((global::ProtoBuf.IExtensible)obj);
          break;
      }
      if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo(), reader);
      return obj;
    }
    /// <summary>
    /// Writes the Archive as a nested message in field 1 when it is non-null, then always writes
    /// TargetSlotIndex in field 2.
    /// </summary>
    static private void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AddOrUpdateArchive obj, ProtoWriter writer)
    {
      if(((object)obj).GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AddOrUpdateArchive)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AddOrUpdateArchive), ((object)obj).GetType());
      var currentArchive = obj.Archive;
      if (currentArchive != null)
      {
        // WireType.String is protobuf's length-delimited type, used here for a nested message.
        // StartSubItem opens the length-prefixed block, the Write overload for Archive's type
        // fills in the body, and EndSubItem closes the block using tok.
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        var tok = ProtoWriter.StartSubItem(currentArchive, writer);
        Write(currentArchive, writer);
        ProtoWriter.EndSubItem(tok, writer);
      }
      var currentTargetSlotIndex = obj.TargetSlotIndex;
      // TargetSlotIndex is written even when it is zero, so the receiver always sees field 2.
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentTargetSlotIndex, writer);
      ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    static private global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AddOrUpdateArchive Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AddOrUpdateArchive obj, ProtoReader reader) {
      int num;
      while ((num = reader.ReadFieldHeader()) > 0)
      switch (num) {
        case 1:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AddOrUpdateArchive(), reader);
          // The current Archive is passed to the nested Read, so that overload receives the
          // existing instance to merge into rather than always starting fresh.
          var _item1 = obj.Archive;
          // StartSubItem confines reading to the length-prefixed sub-message, so the nested Read
          // loop stops at its end. EndSubItem, given the returned token, then restores the outer
          // message's bounds.
          var seenItem1 = ProtoReader.StartSubItem(reader);
          var newItem1 = Read(_item1, reader);
          ProtoReader.EndSubItem(seenItem1, reader);
          var O_Archive = newItem1;
          // Archive is replaced only when the nested Read returns a non-null instance.
          if (O_Archive != null)
            obj.Archive = O_Archive;
          break;
        case 2:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AddOrUpdateArchive(), reader);
          obj.TargetSlotIndex = reader.ReadInt32();
          break;
        default:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AddOrUpdateArchive(), reader);
          reader.AppendExtensionData((global::ProtoBuf.IExtensible)obj);
          break;
      }
      if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AddOrUpdateArchive(), reader);
      return obj;
    }
    /// <summary>
    /// Writes eight fields: McName, InitPathList and PlayPathList are written only when non-null,
    /// while BoughtStep, BoughtSecond, LevelIndex, SpendTime and SpendStep are always written.
    /// </summary>
    static private void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass obj, ProtoWriter writer)
    {
      if(((object)obj).GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass), ((object)obj).GetType());
      var currentMcName = obj.McName;
      if (currentMcName != null)
      {
        ProtoWriter.WriteFieldHeader(1, WireType.String, writer);
        ProtoWriter.WriteString(currentMcName, writer);
      }
      var currentBoughtStep = obj.BoughtStep;
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentBoughtStep, writer);
      var currentBoughtSecond = obj.BoughtSecond;
      ProtoWriter.WriteFieldHeader(3, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentBoughtSecond, writer);
      var currentLevelIndex = obj.LevelIndex;
      ProtoWriter.WriteFieldHeader(4, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentLevelIndex, writer);
      var currentSpendTime = obj.SpendTime;
      ProtoWriter.WriteFieldHeader(5, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentSpendTime, writer);
      var currentSpendStep = obj.SpendStep;
      ProtoWriter.WriteFieldHeader(6, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentSpendStep, writer);
      var currentInitPathList = obj.InitPathList;
      if (currentInitPathList != null)
      {
        ProtoWriter.WriteFieldHeader(7, WireType.String, writer);
        ProtoWriter.WriteString(currentInitPathList, writer);
      }
      var currentPlayPathList = obj.PlayPathList;
      if (currentPlayPathList != null)
      {
        ProtoWriter.WriteFieldHeader(8, WireType.String, writer);
        ProtoWriter.WriteString(currentPlayPathList, writer);
      }
      ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
    /// <summary>
    /// Reads fields 1 to 8 back into the matching properties. String fields keep their existing
    /// value on a null read, and other numbers become extension data.
    /// </summary>
    static private global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass obj, ProtoReader reader) {
      int num;
      while ((num = reader.ReadFieldHeader()) > 0)
      switch (num) {
        case 1:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass(), reader);
          var O_McName = reader.ReadString();
          if (O_McName != null)
            obj.McName = O_McName;
          break;
        case 2:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass(), reader);
          obj.BoughtStep = reader.ReadInt32();
          break;
        case 3:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass(), reader);
          obj.BoughtSecond = reader.ReadInt32();
          break;
        case 4:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass(), reader);
          obj.LevelIndex = reader.ReadInt32();
          break;
        case 5:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass(), reader);
          obj.SpendTime = reader.ReadInt32();
          break;
        case 6:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass(), reader);
          obj.SpendStep = reader.ReadInt32();
          break;
        case 7:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass(), reader);
          var O_InitPathList = reader.ReadString();
          // Like McName and PlayPathList, InitPathList is assigned only for a non-null string.
          if (O_InitPathList != null)
            obj.InitPathList = O_InitPathList;
          break;
        case 8:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass(), reader);
          var O_PlayPathList = reader.ReadString();
          if (O_PlayPathList != null)
            obj.PlayPathList = O_PlayPathList;
          break;
        default:
          if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass(), reader);
          reader.AppendExtensionData((global::ProtoBuf.IExtensible)obj);
          break;
      }
      if (obj == null) ProtoReader.NoteObject(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_AfterBuyPass(), reader);
      return obj;
    }
    /// <summary>
    /// Writes StartIndex (1) and EndIndex (2) unconditionally, StartDesc (3) and EndDesc (4) when
    /// non-null, and PeriodIl8nList (5) as a nested message.
    /// </summary>
    static private void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod obj, ProtoWriter writer)
    {
      // Accepts the exact type only, like every Write overload in this class.
      if(((object)obj).GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod)) TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod), ((object)obj).GetType());
      var currentStartIndex = obj.StartIndex;
      ProtoWriter.WriteFieldHeader(1, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentStartIndex, writer);
      var currentEndIndex = obj.EndIndex;
      ProtoWriter.WriteFieldHeader(2, WireType.Variant, writer);
      ProtoWriter.WriteInt32((int)currentEndIndex, writer);
      var currentStartDesc = obj.StartDesc;
      // Null descriptions omit their fields, so a reader sees fields 3 and 4 only when values were
      // present.
      if (currentStartDesc != null)
      {
        ProtoWriter.WriteFieldHeader(3, WireType.String, writer);
        ProtoWriter.WriteString(currentStartDesc, writer);
      }
      var currentEndDesc = obj.EndDesc;
      if (currentEndDesc != null)
      {
        ProtoWriter.WriteFieldHeader(4, WireType.String, writer);
        ProtoWriter.WriteString(currentEndDesc, writer);
      }
      // PeriodIl8nList is framed as a length-delimited sub-message. The Write overload matching
      // its type produces the body between StartSubItem and EndSubItem, and a null list skips
      // field 5.
      var currentPeriodStr = obj.PeriodIl8nList;
      if (currentPeriodStr != null)
      {
        ProtoWriter.WriteFieldHeader(5, WireType.String, writer);
        var tok = ProtoWriter.StartSubItem(currentPeriodStr, writer);
        Write(currentPeriodStr, writer);
        ProtoWriter.EndSubItem(tok, writer);
      }
      // Extension data is appended last, so any preserved unknown fields follow the known fields 1
      // to 5 on the wire.
      ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, writer);
    }
  }
}
