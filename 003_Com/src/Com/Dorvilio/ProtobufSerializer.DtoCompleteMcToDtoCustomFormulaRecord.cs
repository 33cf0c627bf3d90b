/*
 * Encodes and decodes five message types (DtoCompleteMc, DtoCustomFormula,
 * DtoCustomFormulaFreeContent, DtoCustomFormulaQuery and DtoCustomFormulaRecord) in protobuf wire
 * format, using paired static Write and Read overloads on the partial serializer. Each Write
 * checks the exact runtime type, emits its fields in ascending field-number order, then appends
 * any unknown fields stored on the object. Each Read loops over field headers in whatever order
 * they arrive, creates its target on the first field, and returns a fresh object when no field
 * comes, so none of these five returns null. Nested messages are framed by sub-item tokens:
 * DtoCustomFormulaQuery calls into DtoCustomFormula, which calls into DtoCustomFormulaRecord,
 * which calls into DtoCustomFormulaSubmit. For every property, Write and Read must agree on field
 * number and wire type, or one side will misread the other.
 */
using System;
using ProtoBuf;
using ProtoBuf.Meta;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Com.Dorvilio
{
    public sealed partial class ProtobufSerializer : TypeModel
    {

        /// <summary>
        /// Writes UserId, CostTime and RoomId as varint fields 1, 2 and 3. Value-typed fields are
        /// written unconditionally, so a zero still appears on the wire. For example, UserId 7
        /// becomes the tag byte 0x08 followed by the value byte 0x07. Fields this model does not
        /// know, kept from an earlier Read, are re-emitted last by AppendExtensionData, so a
        /// decode-then-encode round trip keeps them.
        /// </summary>
        private static void Write(DtoCompleteMc instance, ProtoBuf.ProtoWriter dest)
        {
            // Only the exact type is accepted. A subclass may carry members this fixed layout
            // cannot encode, so ThrowUnexpectedSubtype raises instead of silently dropping them.
            // GetType on a null instance throws before anything is written, so every caller here
            // passes a non-null object; the parents check for null before calling.
            if (instance.GetType() != typeof(DtoCompleteMc))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(DtoCompleteMc), instance.GetType());
            }
            {
                int userId = instance.UserId;
                // A field header is the varint (field number << 3) | wire type. Variant is wire
                // type 0, so fields 1, 2 and 3 get the tags 8, 16 and 24. Changing a number here
                // without changing the matching Read branch breaks decoding.
                ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
                // The value is a plain varint, not zigzag. In standard protobuf encoding, 0 to 127
                // take one byte, but a negative value such as -1 is sign-extended and takes ten
                // bytes.
                ProtoWriter.WriteInt32(userId, dest);
            }
            {
                int costTime = instance.CostTime;
                ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
                ProtoWriter.WriteInt32(costTime, dest);
            }
            {
                int roomId = instance.RoomId;
                ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
                ProtoWriter.WriteInt32(roomId, dest);
            }
            // Must run after every known field is written. It copies raw unknown fields, captured
            // by Read's fallback branch, into the output unchanged.
            ProtoWriter.AppendExtensionData(instance, dest);
        }

        /// <summary>
        /// Merges the fields of the current message into instance, or into a new object when
        /// instance is null. The loop stops when ReadFieldHeader returns 0. That happens at the end
        /// of the input or at the length limit a parent set with StartSubItem. Fields may arrive in
        /// any order, and a repeated scalar overwrites the earlier value: UserId 3 followed by
        /// UserId 9 leaves 9.
        /// </summary>
        private static DtoCompleteMc Read(DtoCompleteMc instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                bool flag2 = num == 1;
                if (flag2)
                {
                    // The object is created lazily by whichever field arrives first. NoteObject
                    // registers it with the reader before any property is set. Every branch
                    // repeats this guard, because no branch can assume an earlier field already
                    // created the object.
                    if (instance == null)
                    {
                        DtoCompleteMc dtoCompleteMc = new DtoCompleteMc();
                        ProtoReader.NoteObject(dtoCompleteMc, source);
                        instance = dtoCompleteMc;
                    }
                    // The wire value replaces whatever a passed-in instance already held. When
                    // merging into an existing object, only fields absent from the stream keep
                    // their old values.
                    int userId = source.ReadInt32();
                    instance.UserId = userId;
                }
                else
                {
                    bool flag3 = num == 2;
                    if (flag3)
                    {
                        if (instance == null)
                        {
                            DtoCompleteMc dtoCompleteMc2 = new DtoCompleteMc();
                            ProtoReader.NoteObject(dtoCompleteMc2, source);
                            instance = dtoCompleteMc2;
                        }
                        int costTime = source.ReadInt32();
                        instance.CostTime = costTime;
                    }
                    else
                    {
                        bool flag4 = num == 3;
                        if (flag4)
                        {
                            if (instance == null)
                            {
                                DtoCompleteMc dtoCompleteMc3 = new DtoCompleteMc();
                                ProtoReader.NoteObject(dtoCompleteMc3, source);
                                instance = dtoCompleteMc3;
                            }
                            int roomId = source.ReadInt32();
                            instance.RoomId = roomId;
                        }
                        else
                        {
                            // Any other field number (for example a field 4 from a newer peer) is
                            // neither rejected nor dropped. AppendExtensionData stores it on the
                            // instance, and the matching Write puts it back after fields 1 to 3.
                            bool flag5 = instance == null;
                            if (flag5)
                            {
                                DtoCompleteMc dtoCompleteMc4 = new DtoCompleteMc();
                                ProtoReader.NoteObject(dtoCompleteMc4, source);
                                instance = dtoCompleteMc4;
                            }
                            source.AppendExtensionData(instance);
                        }
                    }
                }
            }
            // An empty body, such as a zero-length sub-item, still yields a freshly noted object.
            // Callers therefore always receive an instance with default values rather than null.
            bool flag6 = instance == null;
            if (flag6)
            {
                DtoCompleteMc dtoCompleteMc5 = new DtoCompleteMc();
                ProtoReader.NoteObject(dtoCompleteMc5, source);
                instance = dtoCompleteMc5;
            }
            return instance;
        }
        /// <summary>
        /// Emits fields 1 to 11 in order: the nested FormulaRecord (1), four strings (2, 3, 4 and
        /// 8) and six value fields (5, 6, 7, 9, 10 and 11). Reference members are written only when
        /// non-null, so a reader cannot tell null from absent. The ints and the bool are always
        /// written, even when they are 0 or false.
        /// </summary>
        private static void Write(DtoCustomFormula instance, ProtoBuf.ProtoWriter dest)
        {
            if (instance.GetType() != typeof(DtoCustomFormula))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(DtoCustomFormula), instance.GetType());
            }
            // FormulaRecord is a nested message under field 1 with the length-delimited String
            // wire type, whose tag is 0x0A. StartSubItem opens a length-prefixed frame, the nested
            // Write fills the body, and EndSubItem completes the prefix. The three calls must stay
            // paired and in this order, or the length will not match the body.
            DtoCustomFormulaRecord formulaRecord = instance.FormulaRecord;
            if (formulaRecord != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(formulaRecord, dest);
                // Resolves to the DtoCustomFormulaRecord overload below, which in turn frames its
                // own nested DtoCustomFormulaSubmit. The nesting depth on the wire therefore
                // follows the object graph.
                Write(formulaRecord, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            string nickName = instance.NickName;
            if (nickName != null)
            {
                // Strings use the same String wire type as sub-messages. The header is followed by
                // a length and the UTF-8 bytes. An empty string is written with length 0, while a
                // null one is skipped entirely.
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(nickName, dest);
            }
            string headImg = instance.HeadImg;
            if (headImg != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(headImg, dest);
            }
            string headMD = instance.HeadMD5;
            if (headMD != null)
            {
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(headMD, dest);
            }
            // UserID, UserExpLevel and UserRankScore go out as varints under fields 5, 6 and 7
            // (tags 40, 48 and 56), even when they are zero.
            int userID = instance.UserID;
            ProtoWriter.WriteFieldHeader(5, WireType.Variant, dest);
            ProtoWriter.WriteInt32(userID, dest);
            int expLvl = instance.UserExpLevel;
            ProtoWriter.WriteFieldHeader(6, WireType.Variant, dest);
            ProtoWriter.WriteInt32(expLvl, dest);
            int rs = instance.UserRankScore;
            ProtoWriter.WriteFieldHeader(7, WireType.Variant, dest);
            ProtoWriter.WriteInt32(rs, dest);
            string avaBox = instance.AvatarBox;
            if (avaBox != null)
            {
                // AvatarBox sits at field 8, between the ints and the bool. Write order follows
                // field numbers, not property grouping, and Read does not depend on order.
                ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                ProtoWriter.WriteString(avaBox, dest);
            }
            bool isgood = instance.IsGoodMark;
            // The bool is a single varint, 0 or 1, under field 9, whose tag is 72.
            ProtoWriter.WriteFieldHeader(9, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isgood, dest);
            int viewT = instance.ViewTimes;
            // ViewTimes and GoodMarkTimes close the known fields as 10 and 11. Their tags are 80
            // and 88, still one byte each because they are below 128.
            ProtoWriter.WriteFieldHeader(10, WireType.Variant, dest);
            ProtoWriter.WriteInt32(viewT, dest);
            int goodT = instance.GoodMarkTimes;
            ProtoWriter.WriteFieldHeader(11, WireType.Variant, dest);
            ProtoWriter.WriteInt32(goodT, dest);
            ProtoWriter.AppendExtensionData(instance, dest);
        }

        /// <summary>
        /// Decodes fields 1 to 11 in any order into instance, creating it on the first field.
        /// Scalars overwrite earlier values. Strings are assigned only when the read value is
        /// non-null. Field 1 is merged into the existing FormulaRecord rather than replacing it.
        /// Unknown numbers are kept as extension data.
        /// </summary>
        private static DtoCustomFormula Read(DtoCustomFormula instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                bool flag2 = num == 1;
                if (flag2)
                {
                    if (instance == null)
                    {
                        DtoCustomFormula dtoCustomFormula = new DtoCustomFormula();
                        ProtoReader.NoteObject(dtoCustomFormula, source);
                        instance = dtoCustomFormula;
                    }
                    // Passing the current FormulaRecord in lets a second occurrence of field 1
                    // merge into the record built by the first. StartSubItem limits the reader to
                    // the sub-message's length, so the nested loop stops at the record's end
                    // instead of consuming this message's later fields. EndSubItem then restores
                    // the outer limit.
                    DtoCustomFormulaRecord dr = instance.FormulaRecord;
                    SubItemToken token = ProtoReader.StartSubItem(source);
                    dr = Read(dr, source);
                    ProtoReader.EndSubItem(token, source);
                    DtoCustomFormulaRecord dtoCustomFormulaRecord = dr;
                    // The record Read below only replaces its argument when that argument is null.
                    // When a record was already present, the same object comes back and this
                    // assignment changes nothing.
                    if (dtoCustomFormulaRecord != null)
                    {
                        instance.FormulaRecord = dtoCustomFormulaRecord;
                    }
                }
                else
                {
                    bool flag3 = num == 2;
                    if (flag3)
                    {
                        if (instance == null)
                        {
                            DtoCustomFormula dtoCustomFormula2 = new DtoCustomFormula();
                            ProtoReader.NoteObject(dtoCustomFormula2, source);
                            instance = dtoCustomFormula2;
                        }
                        // Only a non-null result is stored. When merging into an existing
                        // instance, a NickName already set is never cleared to null by this
                        // branch.
                        string val = source.ReadString();
                        bool flag4 = val != null;
                        if (flag4)
                        {
                            instance.NickName = val;
                        }
                    }
                    else
                    {
                        bool flag5 = num == 3;
                        if (flag5)
                        {
                            if (instance == null)
                            {
                                DtoCustomFormula dtoCustomFormula3 = new DtoCustomFormula();
                                ProtoReader.NoteObject(dtoCustomFormula3, source);
                                instance = dtoCustomFormula3;
                            }
                            // HeadImg, HeadMD5 (field 4) and AvatarBox (field 8) follow the same
                            // read-then-guard pattern as NickName.
                            string val2 = source.ReadString();
                            bool flag6 = val2 != null;
                            if (flag6)
                            {
                                instance.HeadImg = val2;
                            }
                        }
                        else
                        {
                            bool flag7 = num == 4;
                            if (flag7)
                            {
                                if (instance == null)
                                {
                                    DtoCustomFormula dtoCustomFormula4 = new DtoCustomFormula();
                                    ProtoReader.NoteObject(dtoCustomFormula4, source);
                                    instance = dtoCustomFormula4;
                                }
                                string val3 = source.ReadString();
                                bool flag8 = val3 != null;
                                if (flag8)
                                {
                                    instance.HeadMD5 = val3;
                                }
                            }
                            else
                            {
                                bool flag9 = num == 5;
                                if (flag9)
                                {
                                    if (instance == null)
                                    {
                                        DtoCustomFormula dtoCustomFormula5 = new DtoCustomFormula();
                                        ProtoReader.NoteObject(dtoCustomFormula5, source);
                                        instance = dtoCustomFormula5;
                                    }
                                    // Fields 5, 6 and 7 are plain Int32 reads that overwrite
                                    // unconditionally. A zero on the wire does reset a previously
                                    // merged non-zero value.
                                    int userID = source.ReadInt32();
                                    instance.UserID = userID;
                                }
                                else
                                {
                                    bool flag10 = num == 6;
                                    if (flag10)
                                    {
                                        if (instance == null)
                                        {
                                            DtoCustomFormula dtoCustomFormula6 = new DtoCustomFormula();
                                            ProtoReader.NoteObject(dtoCustomFormula6, source);
                                            instance = dtoCustomFormula6;
                                        }
                                        int expLvl = source.ReadInt32();
                                        instance.UserExpLevel = expLvl;
                                    }
                                    else
                                    {
                                        bool flag11 = num == 7;
                                        if (flag11)
                                        {
                                            if (instance == null)
                                            {
                                                DtoCustomFormula dtoCustomFormula7 = new DtoCustomFormula();
                                                ProtoReader.NoteObject(dtoCustomFormula7, source);
                                                instance = dtoCustomFormula7;
                                            }
                                            int rs = source.ReadInt32();
                                            instance.UserRankScore = rs;
                                        }
                                        else
                                        {
                                            bool flag12 = num == 8;
                                            if (flag12)
                                            {
                                                if (instance == null)
                                                {
                                                    DtoCustomFormula dtoCustomFormula8 = new DtoCustomFormula();
                                                    ProtoReader.NoteObject(dtoCustomFormula8, source);
                                                    instance = dtoCustomFormula8;
                                                }
                                                string val4 = source.ReadString();
                                                bool flag13 = val4 != null;
                                                if (flag13)
                                                {
                                                    instance.AvatarBox = val4;
                                                }
                                            }
                                            else
                                            {
                                                bool flag14 = num == 9;
                                                if (flag14)
                                                {
                                                    if (instance == null)
                                                    {
                                                        DtoCustomFormula dtoCustomFormula9 = new DtoCustomFormula();
                                                        ProtoReader.NoteObject(dtoCustomFormula9, source);
                                                        instance = dtoCustomFormula9;
                                                    }
                                                    // Field 9 is read back as the bool that Write
                                                    // produced from IsGoodMark.
                                                    bool isgood = source.ReadBoolean();
                                                    instance.IsGoodMark = isgood;
                                                }
                                                else
                                                {
                                                    bool flag15 = num == 10;
                                                    if (flag15)
                                                    {
                                                        if (instance == null)
                                                        {
                                                            DtoCustomFormula dtoCustomFormula10 = new DtoCustomFormula();
                                                            ProtoReader.NoteObject(dtoCustomFormula10, source);
                                                            instance = dtoCustomFormula10;
                                                        }
                                                        int viewT = source.ReadInt32();
                                                        instance.ViewTimes = viewT;
                                                    }
                                                    else
                                                    {
                                                        bool flag16 = num == 11;
                                                        if (flag16)
                                                        {
                                                            if (instance == null)
                                                            {
                                                                DtoCustomFormula dtoCustomFormula11 = new DtoCustomFormula();
                                                                ProtoReader.NoteObject(dtoCustomFormula11, source);
                                                                instance = dtoCustomFormula11;
                                                            }
                                                            int goodT = source.ReadInt32();
                                                            instance.GoodMarkTimes = goodT;
                                                        }
                                                        else
                                                        {
                                                            // Any field number outside 1 to 11 lands here and is
                                                            // stored raw on the instance. The DtoCustomFormula
                                                            // Write re-emits it after field 11.
                                                            bool flag17 = instance == null;
                                                            if (flag17)
                                                            {
                                                                DtoCustomFormula dtoCustomFormula12 = new DtoCustomFormula();
                                                                ProtoReader.NoteObject(dtoCustomFormula12, source);
                                                                instance = dtoCustomFormula12;
                                                            }
                                                            source.AppendExtensionData(instance);
                                                        }
                                                    }
                                                }
                                            }
                                        }
                                    }
                                }
                            }
                        }
                    }
                }
            }
            // A message with no fields, such as an empty FormulaRecord list entry, still produces
            // a default DtoCustomFormula instead of null.
            bool flag18 = instance == null;
            if (flag18)
            {
                DtoCustomFormula dtoCustomFormula13 = new DtoCustomFormula();
                ProtoReader.NoteObject(dtoCustomFormula13, source);
                instance = dtoCustomFormula13;
            }
            return instance;
        }
        /// <summary>
        /// Three ints are always written, as fields 1, 2 and 3. For FreeCountRest 0, Intellect 5
        /// and Gold 300, the body is 08 00 10 05 18 AC 02, seven bytes. 300 needs two varint bytes:
        /// 0xAC carries the low seven bits with the continuation bit set, and 0x02 carries the
        /// rest.
        /// </summary>
        private static void Write(DtoCustomFormulaFreeContent instance, ProtoBuf.ProtoWriter dest)
        {
            if (instance.GetType() != typeof(DtoCustomFormulaFreeContent))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(DtoCustomFormulaFreeContent), instance.GetType());
            }
            int freeCountRest = instance.FreeCountRest;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(freeCountRest, dest);
            int intellect = instance.Intellect;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(intellect, dest);
            int gold = instance.Gold;
            ProtoWriter.WriteFieldHeader(3, WireType.Variant, dest);
            ProtoWriter.WriteInt32(gold, dest);
            ProtoWriter.AppendExtensionData(instance, dest);
        }

        /// <summary>
        /// Same lazy-create pattern as the other readers. The DtoCustomFormulaQuery Read calls it
        /// with the query's current CustomFormulaFreeContent, so the values it decodes are merged
        /// into that existing object when one is present.
        /// </summary>
        private static DtoCustomFormulaFreeContent Read(DtoCustomFormulaFreeContent instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                bool flag2 = num == 1;
                if (flag2)
                {
                    if (instance == null)
                    {
                        DtoCustomFormulaFreeContent dtoCustomFormulaFreeContent = new DtoCustomFormulaFreeContent();
                        ProtoReader.NoteObject(dtoCustomFormulaFreeContent, source);
                        instance = dtoCustomFormulaFreeContent;
                    }
                    int freeCountRest = source.ReadInt32();
                    instance.FreeCountRest = freeCountRest;
                }
                else
                {
                    bool flag3 = num == 2;
                    if (flag3)
                    {
                        if (instance == null)
                        {
                            DtoCustomFormulaFreeContent dtoCustomFormulaFreeContent2 = new DtoCustomFormulaFreeContent();
                            ProtoReader.NoteObject(dtoCustomFormulaFreeContent2, source);
                            instance = dtoCustomFormulaFreeContent2;
                        }
                        int intellect = source.ReadInt32();
                        instance.Intellect = intellect;
                    }
                    else
                    {
                        bool flag4 = num == 3;
                        if (flag4)
                        {
                            if (instance == null)
                            {
                                DtoCustomFormulaFreeContent dtoCustomFormulaFreeContent3 = new DtoCustomFormulaFreeContent();
                                ProtoReader.NoteObject(dtoCustomFormulaFreeContent3, source);
                                instance = dtoCustomFormulaFreeContent3;
                            }
                            int gold = source.ReadInt32();
                            instance.Gold = gold;
                        }
                        else
                        {
                            // Unknown field numbers are stored raw on the instance for the
                            // matching Write to re-emit.
                            bool flag5 = instance == null;
                            if (flag5)
                            {
                                DtoCustomFormulaFreeContent dtoCustomFormulaFreeContent4 = new DtoCustomFormulaFreeContent();
                                ProtoReader.NoteObject(dtoCustomFormulaFreeContent4, source);
                                instance = dtoCustomFormulaFreeContent4;
                            }
                            source.AppendExtensionData(instance);
                        }
                    }
                }
            }
            // An empty body still yields a default object. The query reader's non-null guard
            // therefore always sees a value from this method.
            bool flag6 = instance == null;
            if (flag6)
            {
                DtoCustomFormulaFreeContent dtoCustomFormulaFreeContent5 = new DtoCustomFormulaFreeContent();
                ProtoReader.NoteObject(dtoCustomFormulaFreeContent5, source);
                instance = dtoCustomFormulaFreeContent5;
            }
            return instance;
        }
        /// <summary>
        /// Writes three repeated message fields (1, 2 and 3) and two singular ones (4 and 5). Each
        /// list element becomes its own entry (header, length prefix, body) under the same field
        /// number, so a list of three system formulas produces three field-1 entries. A null list
        /// and an empty list both write nothing, so a reader cannot tell them apart.
        /// </summary>
        private static void Write(DtoCustomFormulaQuery instance, ProtoBuf.ProtoWriter dest)
        {
            if (instance.GetType() != typeof(DtoCustomFormulaQuery))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(DtoCustomFormulaQuery), instance.GetType());
            }
            System.Collections.Generic.List<DtoSystemFormula> system = instance.SystemFormula;
            if (system != null)
            {
                // Elements are written in list order. Each one gets its own StartSubItem and
                // EndSubItem pair, so the token must be taken per element rather than once for the
                // whole list.
                System.Collections.Generic.List<DtoSystemFormula>.Enumerator enumerator = system.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    DtoSystemFormula item = enumerator.Current;
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(item, dest);
                    Write(item, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            System.Collections.Generic.List<DtoCustomFormula> myFormula = instance.MyFormula;
            if (myFormula != null)
            {
                System.Collections.Generic.List<DtoCustomFormula>.Enumerator enumerator2 = myFormula.GetEnumerator();
                while (enumerator2.MoveNext())
                {
                    DtoCustomFormula item2 = enumerator2.Current;
                    // MyFormula and OtherFormula share the DtoCustomFormula layout. Only their
                    // field numbers, 2 and 3, keep them apart on the wire.
                    ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    SubItemToken token2 = ProtoWriter.StartSubItem(item2, dest);
                    Write(item2, dest);
                    ProtoWriter.EndSubItem(token2, dest);
                }
            }
            System.Collections.Generic.List<DtoCustomFormula> other = instance.OtherFormula;
            if (other != null)
            {
                System.Collections.Generic.List<DtoCustomFormula>.Enumerator enumerator3 = other.GetEnumerator();
                while (enumerator3.MoveNext())
                {
                    DtoCustomFormula item3 = enumerator3.Current;
                    ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                    SubItemToken token3 = ProtoWriter.StartSubItem(item3, dest);
                    Write(item3, dest);
                    ProtoWriter.EndSubItem(token3, dest);
                }
            }
            string mcName = instance.McName;
            if (mcName != null)
            {
                // McName is an optional string under field 4, skipped when null.
                ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                ProtoWriter.WriteString(mcName, dest);
            }
            DtoCustomFormulaFreeContent customFormulaFreeContent = instance.CustomFormulaFreeContent;
            if (customFormulaFreeContent != null)
            {
                // The free-content block is a singular nested message under field 5, framed like
                // the other sub-items and written only when present.
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                SubItemToken token4 = ProtoWriter.StartSubItem(customFormulaFreeContent, dest);
                Write(customFormulaFreeContent, dest);
                ProtoWriter.EndSubItem(token4, dest);
            }
            ProtoWriter.AppendExtensionData(instance, dest);
        }

        /// <summary>
        /// Rebuilds a query: field 1 decodes DtoSystemFormula entries, fields 2 and 3 decode
        /// DtoCustomFormula entries, field 4 sets McName, and field 5 merges the free-content
        /// sub-message. Every branch first makes sure the instance exists. Unknown numbers go to
        /// extension data.
        /// </summary>
        private static DtoCustomFormulaQuery Read(DtoCustomFormulaQuery instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                bool flag2 = num == 1;
                if (flag2)
                {
                    if (instance == null)
                    {
                        DtoCustomFormulaQuery dtoCustomFormulaQuery = new DtoCustomFormulaQuery();
                        ProtoReader.NoteObject(dtoCustomFormulaQuery, source);
                        instance = dtoCustomFormulaQuery;
                    }
                    System.Collections.Generic.List<DtoSystemFormula> list = instance.SystemFormula;
                    if (list == null)
                    {
                        list = new System.Collections.Generic.List<DtoSystemFormula>();
                    }
                    // The current field number is captured so the do/while keeps reading while the
                    // next header has that same number. TryReadFieldHeader consumes the header
                    // only when it matches. A run of consecutive field-1 entries is therefore read
                    // in one pass, and any other field is left for the outer loop.
                    int field = source.FieldNumber;
                    do
                    {
                        System.Collections.Generic.List<DtoSystemFormula> list2 = list;
                        SubItemToken token = ProtoReader.StartSubItem(source);
                        // Each element is decoded starting from null, so entries never merge into
                        // one another. The sub-item limit stops each nested read at its own
                        // element's end.
                        DtoSystemFormula item = Read((DtoSystemFormula)null, source);
                        ProtoReader.EndSubItem(token, source);
                        list2.Add(item);
                    }
                    while (source.TryReadFieldHeader(field));
                }
                else
                {
                    bool flag3 = num == 2;
                    if (flag3)
                    {
                        if (instance == null)
                        {
                            DtoCustomFormulaQuery dtoCustomFormulaQuery2 = new DtoCustomFormulaQuery();
                            ProtoReader.NoteObject(dtoCustomFormulaQuery2, source);
                            instance = dtoCustomFormulaQuery2;
                        }
                        System.Collections.Generic.List<DtoCustomFormula> list3 = instance.MyFormula;
                        if (list3 == null)
                        {
                            list3 = new System.Collections.Generic.List<DtoCustomFormula>();
                        }
                        // Same run-reading pattern for field 2. Each consecutive MyFormula entry
                        // is read through the DtoCustomFormula overload above.
                        int field2 = source.FieldNumber;
                        do
                        {
                            System.Collections.Generic.List<DtoCustomFormula> list4 = list3;
                            SubItemToken token2 = ProtoReader.StartSubItem(source);
                            DtoCustomFormula item2 = Read((DtoCustomFormula)null, source);
                            ProtoReader.EndSubItem(token2, source);
                            list4.Add(item2);
                        }
                        while (source.TryReadFieldHeader(field2));
                    }
                    else
                    {
                        bool flag4 = num == 3;
                        if (flag4)
                        {
                            if (instance == null)
                            {
                                DtoCustomFormulaQuery dtoCustomFormulaQuery3 = new DtoCustomFormulaQuery();
                                ProtoReader.NoteObject(dtoCustomFormulaQuery3, source);
                                instance = dtoCustomFormulaQuery3;
                            }
                            System.Collections.Generic.List<DtoCustomFormula> list5 = instance.OtherFormula;
                            if (list5 == null)
                            {
                                list5 = new System.Collections.Generic.List<DtoCustomFormula>();
                            }
                            // Same pattern for field 3. OtherFormula entries differ from MyFormula
                            // only in this field number.
                            int field3 = source.FieldNumber;
                            do
                            {
                                System.Collections.Generic.List<DtoCustomFormula> list6 = list5;
                                SubItemToken token3 = ProtoReader.StartSubItem(source);
                                DtoCustomFormula item3 = Read((DtoCustomFormula)null, source);
                                ProtoReader.EndSubItem(token3, source);
                                list6.Add(item3);
                            }
                            while (source.TryReadFieldHeader(field3));
                        }
                        else
                        {
                            bool flag5 = num == 4;
                            if (flag5)
                            {
                                if (instance == null)
                                {
                                    DtoCustomFormulaQuery dtoCustomFormulaQuery4 = new DtoCustomFormulaQuery();
                                    ProtoReader.NoteObject(dtoCustomFormulaQuery4, source);
                                    instance = dtoCustomFormulaQuery4;
                                }
                                // McName follows the string rule: assigned only when the read
                                // value is non-null.
                                string val = source.ReadString();
                                bool flag6 = val != null;
                                if (flag6)
                                {
                                    instance.McName = val;
                                }
                            }
                            else
                            {
                                bool flag7 = num == 5;
                                if (flag7)
                                {
                                    if (instance == null)
                                    {
                                        DtoCustomFormulaQuery dtoCustomFormulaQuery5 = new DtoCustomFormulaQuery();
                                        ProtoReader.NoteObject(dtoCustomFormulaQuery5, source);
                                        instance = dtoCustomFormulaQuery5;
                                    }
                                    // Field 5 is merged into any existing
                                    // CustomFormulaFreeContent, so several field-5 occurrences
                                    // combine into one object. That Read never returns null, so
                                    // the guard below always assigns.
                                    DtoCustomFormulaFreeContent dtoCustomFormulaFreeContent = instance.CustomFormulaFreeContent;
                                    SubItemToken token4 = ProtoReader.StartSubItem(source);
                                    dtoCustomFormulaFreeContent = Read(dtoCustomFormulaFreeContent, source);
                                    ProtoReader.EndSubItem(token4, source);
                                    DtoCustomFormulaFreeContent dtoCustomFormulaFreeContent2 = dtoCustomFormulaFreeContent;
                                    if (dtoCustomFormulaFreeContent2 != null)
                                    {
                                        instance.CustomFormulaFreeContent = dtoCustomFormulaFreeContent2;
                                    }
                                }
                                else
                                {
                                    bool flag8 = instance == null;
                                    if (flag8)
                                    {
                                        DtoCustomFormulaQuery dtoCustomFormulaQuery6 = new DtoCustomFormulaQuery();
                                        ProtoReader.NoteObject(dtoCustomFormulaQuery6, source);
                                        instance = dtoCustomFormulaQuery6;
                                    }
                                    // Any other number is preserved on the query as extension
                                    // data.
                                    source.AppendExtensionData(instance);
                                }
                            }
                        }
                    }
                }
            }
            // An empty query message still returns a default DtoCustomFormulaQuery.
            bool flag9 = instance == null;
            if (flag9)
            {
                DtoCustomFormulaQuery dtoCustomFormulaQuery7 = new DtoCustomFormulaQuery();
                ProtoReader.NoteObject(dtoCustomFormulaQuery7, source);
                instance = dtoCustomFormulaQuery7;
            }
            return instance;
        }
        /// <summary>
        /// Writes Status and IsSystem as varints (fields 1 and 2), CreatTime as a string (field 3,
        /// only when non-null), Id as a varint (field 4) and the nested DtoCustomFormulaSubmit
        /// (field 5, only when non-null). IsSystem travels as an Int32, not a bool, so any integer
        /// it holds is kept as is.
        /// </summary>
        private static void Write(DtoCustomFormulaRecord instance, ProtoBuf.ProtoWriter dest)
        {
            if (instance.GetType() != typeof(DtoCustomFormulaRecord))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(DtoCustomFormulaRecord), instance.GetType());
            }
            int status = instance.Status;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(status, dest);
            int issys = instance.IsSystem;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(issys, dest);
            string time = instance.CreatTime;
            if (time != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                // CreatTime is sent as text with no date parsing or formatting, so its format is
                // whatever the property holds.
                ProtoWriter.WriteString(time, dest);
            }
            int id = instance.Id;
            ProtoWriter.WriteFieldHeader(4, WireType.Variant, dest);
            ProtoWriter.WriteInt32(id, dest);
            DtoCustomFormulaSubmit formulaRecord = instance.FormulaRecord;
            if (formulaRecord != null)
            {
                // The submit payload is framed as field 5 with the String wire type, and the
                // DtoCustomFormulaSubmit overload writes its body between the tokens.
                ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(formulaRecord, dest);
                Write(formulaRecord, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            ProtoWriter.AppendExtensionData(instance, dest);
        }

        /// <summary>
        /// Decodes fields 1 to 5 into instance, creating it lazily. The DtoCustomFormula reader
        /// passes its existing FormulaRecord in, so repeated occurrences of that parent field merge
        /// here.
        /// </summary>
        private static DtoCustomFormulaRecord Read(DtoCustomFormulaRecord instance, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                bool flag2 = num == 1;
                if (flag2)
                {
                    if (instance == null)
                    {
                        DtoCustomFormulaRecord dtoCustomFormulaRecord = new DtoCustomFormulaRecord();
                        ProtoReader.NoteObject(dtoCustomFormulaRecord, source);
                        instance = dtoCustomFormulaRecord;
                    }
                    int status = source.ReadInt32();
                    instance.Status = status;
                }
                else
                {
                    bool flag3 = num == 2;
                    if (flag3)
                    {
                        if (instance == null)
                        {
                            DtoCustomFormulaRecord dtoCustomFormulaRecord2 = new DtoCustomFormulaRecord();
                            ProtoReader.NoteObject(dtoCustomFormulaRecord2, source);
                            instance = dtoCustomFormulaRecord2;
                        }
                        // IsSystem is read as Int32, matching the varint that Write produced.
                        int issys = source.ReadInt32();
                        instance.IsSystem = issys;
                    }
                    else
                    {
                        bool flag4 = num == 3;
                        if (flag4)
                        {
                            if (instance == null)
                            {
                                DtoCustomFormulaRecord dtoCustomFormulaRecord3 = new DtoCustomFormulaRecord();
                                ProtoReader.NoteObject(dtoCustomFormulaRecord3, source);
                                instance = dtoCustomFormulaRecord3;
                            }
                            // The string is stored as received. A null result leaves any existing
                            // CreatTime in place.
                            string val = source.ReadString();
                            bool flag5 = val != null;
                            if (flag5)
                            {
                                instance.CreatTime = val;
                            }
                        }
                        else
                        {
                            bool flag6 = num == 4;
                            if (flag6)
                            {
                                if (instance == null)
                                {
                                    DtoCustomFormulaRecord dtoCustomFormulaRecord4 = new DtoCustomFormulaRecord();
                                    ProtoReader.NoteObject(dtoCustomFormulaRecord4, source);
                                    instance = dtoCustomFormulaRecord4;
                                }
                                int id = source.ReadInt32();
                                instance.Id = id;
                            }
                            else
                            {
                                bool flag7 = num == 5;
                                if (flag7)
                                {
                                    if (instance == null)
                                    {
                                        DtoCustomFormulaRecord dtoCustomFormulaRecord5 = new DtoCustomFormulaRecord();
                                        ProtoReader.NoteObject(dtoCustomFormulaRecord5, source);
                                        instance = dtoCustomFormulaRecord5;
                                    }
                                    // The existing FormulaRecord is passed into the
                                    // DtoCustomFormulaSubmit reader so repeated field-5 entries
                                    // merge. The sub-item limit bounds that read to the payload's
                                    // length, and the result is assigned only when non-null.
                                    DtoCustomFormulaSubmit fr = instance.FormulaRecord;
                                    SubItemToken token = ProtoReader.StartSubItem(source);
                                    fr = Read(fr, source);
                                    ProtoReader.EndSubItem(token, source);
                                    DtoCustomFormulaSubmit dtoCustomFormulaSubmit = fr;
                                    if (dtoCustomFormulaSubmit != null)
                                    {
                                        instance.FormulaRecord = dtoCustomFormulaSubmit;
                                    }
                                }
                                else
                                {
                                    bool flag8 = instance == null;
                                    if (flag8)
                                    {
                                        DtoCustomFormulaRecord dtoCustomFormulaRecord6 = new DtoCustomFormulaRecord();
                                        ProtoReader.NoteObject(dtoCustomFormulaRecord6, source);
                                        instance = dtoCustomFormulaRecord6;
                                    }
                                    // Field numbers above 5, or any other unmatched number, are
                                    // kept as raw extension data on the record.
                                    source.AppendExtensionData(instance);
                                }
                            }
                        }
                    }
                }
            }
            // With no fields at all, a default record is created and noted. The DtoCustomFormula
            // reader therefore always gets a record back for field 1.
            bool flag9 = instance == null;
            if (flag9)
            {
                DtoCustomFormulaRecord dtoCustomFormulaRecord7 = new DtoCustomFormulaRecord();
                ProtoReader.NoteObject(dtoCustomFormulaRecord7, source);
                instance = dtoCustomFormulaRecord7;
            }
            return instance;
        }
    }
}
