/*
 * Converts four fight-related message types to and from protobuf wire data through protobuf-net's
 * ProtoReader and ProtoWriter. Each Read loops over field headers until the reader reports the end
 * of the current message. It dispatches on the field number and creates the target object only
 * when one is first needed. Unrecognised field numbers are kept as extension data. Each Write
 * first rejects any runtime subtype, then emits fields in ascending field-number order and appends
 * the stored extension data last. Nested DtoUserExtend values go through the Read and Write
 * overloads for that type, bracketed by StartSubItem and EndSubItem calls whose token ties each
 * pair together.
 */
namespace Com.Dorvilio {

    using global::System;
    using global::ProtoBuf;
    using global::ProtoBuf.Meta;
    using global::System.Collections.Generic;

    public sealed partial class ProtobufSerializer : global::ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Fills obj from the reader's current message, or builds a new DtoFightRecord when obj is
        /// null, and returns the result. A caller can pass an existing instance to merge into:
        /// fields present on the wire overwrite its properties, and fields absent from the wire
        /// leave them as they are. Fields may arrive in any order, and a repeated field number
        /// simply overwrites the earlier value.
        /// </summary>
        private static global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord obj, global::ProtoBuf.ProtoReader source) {
            // Holds the decoded enum between the wire switch and the property assignment. It is
            // declared outside the loop, so it keeps the last decoded value if field 6 appears
            // more than once.
            global::Com.Dorvilio.Model.McProtobufMessage.FightAcceptStatus AcceptStatus__ = default(global::Com.Dorvilio.Model.McProtobufMessage.FightAcceptStatus);
            int num;
            // ReadFieldHeader returns the next field number, or 0 at the end of the message or
            // sub-item, which is what ends the loop. The reader also records the wire type, and
            // the Read* calls below rely on it.
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        // Creation is deferred until a field actually arrives, so an object passed
                        // in by the caller is reused. This same null check is repeated in every
                        // case because any field may be the first one on the wire.
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            // Registers the fresh instance with the reader before any field is
                            // assigned. protobuf-net uses this to track objects while reading, so
                            // the registration must come before the object is populated.
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        // Decodes a varint as a 32-bit integer. Protobuf encodes negative int32
                        // values sign-extended to ten bytes, so -1 here was ten bytes on the wire.
                        var __tmp7 = source.ReadInt32();
                        obj.Id = __tmp7;
                        break;
                    }
                    case 2: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp8 = source.ReadString();
                        // A null result leaves any string already on obj in place rather than
                        // clearing it. This pattern repeats for every string field in these Read
                        // methods.
                        if(__tmp8 != null) {
                           obj.SponsorNickName = __tmp8;
                        }
                        break;
                    }
                    case 3: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp9 = source.ReadString();
                        if(__tmp9 != null) {
                           obj.AccepterNickName = __tmp9;
                        }
                        break;
                    }
                    case 4: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp10 = source.ReadString();
                        if(__tmp10 != null) {
                           obj.CreateDate = __tmp10;
                        }
                        break;
                    }
                    case 5: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp11 = source.ReadInt32();
                        obj.SponsorSpendTime = __tmp11;
                        break;
                    }
                    case 6: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        // The enum arrives as a plain integer and is mapped explicitly rather than
                        // cast. For example, wire value 2 becomes FightAcceptStatus.Refuse, and
                        // wire value 3 becomes Completed.
                        int ___fightacceptstatus12 = source.ReadInt32();
                        switch (___fightacceptstatus12) {
                            case 0: {
                                AcceptStatus__ = global::Com.Dorvilio.Model.McProtobufMessage.FightAcceptStatus.Defualt;
                                break;
                            }
                            case 1: {
                                AcceptStatus__ = global::Com.Dorvilio.Model.McProtobufMessage.FightAcceptStatus.Accept;
                                break;
                            }
                            case 2: {
                                AcceptStatus__ = global::Com.Dorvilio.Model.McProtobufMessage.FightAcceptStatus.Refuse;
                                break;
                            }
                            case 3: {
                                AcceptStatus__ = global::Com.Dorvilio.Model.McProtobufMessage.FightAcceptStatus.Completed;
                                break;
                            }
                            // Any number outside 0 to 3, such as 7, is handed to
                            // ThrowEnumException together with the enum type and the offending
                            // value.
                            default: {
                                source.ThrowEnumException(typeof(global::Com.Dorvilio.Model.McProtobufMessage.FightAcceptStatus), ___fightacceptstatus12);
                                break;
                            }
                        }
                        obj.AcceptStatus = AcceptStatus__;
                        break;
                    }
                    case 7: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp13 = source.ReadString();
                        if(__tmp13 != null) {
                           obj.McName = __tmp13;
                        }
                        break;
                    }
                    case 8: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        // A boolean travels as a varint, and the reader turns it into IsSucceed.
                        var __tmp14 = source.ReadBoolean();
                        obj.IsSucceed = __tmp14;
                        break;
                    }
                    case 9: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp15 = source.ReadString();
                        if(__tmp15 != null) {
                           obj.SponsorHead = __tmp15;
                        }
                        break;
                    }
                    case 10: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp16 = source.ReadString();
                        if(__tmp16 != null) {
                           obj.AcceptHead = __tmp16;
                        }
                        break;
                    }
                    case 11: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp17 = source.ReadInt32();
                        obj.AcceptSpendTime = __tmp17;
                        break;
                    }
                    case 12: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp18 = source.ReadInt32();
                        obj.SponsorId = __tmp18;
                        break;
                    }
                    case 13: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp19 = source.ReadString();
                        if(__tmp19 != null) {
                           obj.SponsorHeadMd5 = __tmp19;
                        }
                        break;
                    }
                    case 14: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp20 = source.ReadInt32();
                        obj.AccpeterId = __tmp20;
                        break;
                    }
                    case 15: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp21 = source.ReadString();
                        if(__tmp21 != null) {
                           obj.AccpeterHeadMd5 = __tmp21;
                        }
                        break;
                    }
                    // Field numbers from 16 upward need a two-byte tag on the wire. For field 16
                    // with the length-delimited wire type, (16 << 3) | 2 = 130, which exceeds 127
                    // and so spills into a second varint byte. ReadFieldHeader handles this
                    // transparently.
                    case 16: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp22 = source.ReadString();
                        if(__tmp22 != null) {
                           obj.AccepterAvatarBox = __tmp22;
                        }
                        break;
                    }
                    case 17: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp23 = source.ReadString();
                        if(__tmp23 != null) {
                           obj.SponsorAvatarBox = __tmp23;
                        }
                        break;
                    }
                    case 18: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp24 = source.ReadInt32();
                        obj.SponsorExpLevel = __tmp24;
                        break;
                    }
                    case 19: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp25 = source.ReadInt32();
                        obj.AccepterExpLevel = __tmp25;
                        break;
                    }
                    case 20: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp26 = source.ReadInt32();
                        obj.SponsorRankScore = __tmp26;
                        break;
                    }
                    case 21: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp27 = source.ReadInt32();
                        obj.AccepteerRankScore = __tmp27;
                        break;
                    }
                    // Field numbers that none of the cases handle, for example 22, are stored on
                    // obj as extension data. A later Write on the same object can emit them again,
                    // so unknown data survives a round trip.
                    default: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        source.AppendExtensionData(obj);
                        break;
                    }
                }
            }
            // Covers a message with no fields at all, for example a zero-length sub-item. Without
            // this block a null obj would be returned, so the method never returns null.
            if (((object) (obj)) == null) {
                global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord();
                global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                obj = __newObj;
            }
            return obj;
        }
        /// <summary>
        /// Serialises a DtoFightResult as fields 1 to 9 in numeric order. Reference-typed members
        /// are skipped when null, while int members are always written, even when zero.
        /// </summary>
        private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult obj, global::ProtoBuf.ProtoWriter dest) {
            // Only the exact DtoFightResult type is accepted. A derived instance is rejected
            // through ThrowUnexpectedSubtype, because the layout below knows nothing about members
            // a subtype might add.
            if (((object)(((object) (obj)))).GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult), ((object)(((object) (obj)))).GetType());
            }
            var __tmp96 = obj.SponsorNC;
            // A null string produces no field at all, so a reader sees it as absent. An empty
            // string still writes a header followed by a zero length.
            if (__tmp96 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp96, dest);
            }
            var __tmp97 = obj.AccepterNC;
            if (__tmp97 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp97, dest);
            }
            // Int fields are written unconditionally. A SponsorSpendTime of 0 still costs two
            // bytes: tag (3 << 3) | 0 = 24, followed by the value byte 0.
            var __tmp98 = obj.SponsorSpendTime;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__tmp98, dest);
            var __tmp99 = obj.AccepterSpendTime;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__tmp99, dest);
            var __tmp100 = obj.UserExtend;
            // A nested message is written as a length-delimited sub-item. StartSubItem opens it
            // and returns a token, the DtoUserExtend overload writes the body, and EndSubItem
            // closes that same token so the length prefix covers exactly the nested bytes.
            if (__tmp100 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken __value131 = global::ProtoBuf.ProtoWriter.StartSubItem(__tmp100, dest);
                Write(__tmp100, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(__value131, dest);
            }
            // Field 6 carries SponsorSId, and field 7 below carries AccepterId. A reader must use
            // these numbers, not the property names, when pairing the two participants' ids.
            var __tmp101 = obj.SponsorSId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__tmp101, dest);
            var __tmp102 = obj.AccepterId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__tmp102, dest);
            var __tmp103 = obj.SponsorMd5;
            if (__tmp103 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp103, dest);
            }
            var __tmp104 = obj.AccepterMd5;
            if (__tmp104 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp104, dest);
            }
            // Emits any unknown fields captured by an earlier Read on this object, after the known
            // ones, so data from a newer sender is passed on unchanged.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
        }
        /// <summary>
        /// Builds or merges into a DtoFightResult using the same loop shape as the DtoFightRecord
        /// Read: lazy creation, field-number dispatch, and extension data for unknown numbers.
        /// </summary>
        private static global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult obj, global::ProtoBuf.ProtoReader source) {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp110 = source.ReadString();
                        if(__tmp110 != null) {
                           obj.SponsorNC = __tmp110;
                        }
                        break;
                    }
                    case 2: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp111 = source.ReadString();
                        if(__tmp111 != null) {
                           obj.AccepterNC = __tmp111;
                        }
                        break;
                    }
                    case 3: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp112 = source.ReadInt32();
                        obj.SponsorSpendTime = __tmp112;
                        break;
                    }
                    case 4: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp113 = source.ReadInt32();
                        obj.AccepterSpendTime = __tmp113;
                        break;
                    }
                    case 5: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        // The current UserExtend is passed to the nested Read, so a second
                        // occurrence of field 5 merges into the same instance instead of replacing
                        // it, following protobuf merge rules for embedded messages.
                        global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend __fieldValue114 = obj.UserExtend;
                        // StartSubItem limits the reader to the length-prefixed bytes of the
                        // nested message. EndSubItem must get the same token back once the nested
                        // Read has consumed them.
                        global::ProtoBuf.SubItemToken __value114 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var __tmp114 = Read(__fieldValue114, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(__value114, source);
                        global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend ___that114 = __tmp114;
                        // The result is assigned only when non-null, so a property that already
                        // holds the merged instance is not overwritten with a missing value.
                        if(___that114 != null) {
                           obj.UserExtend = ___that114;
                        }
                        break;
                    }
                    case 6: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp115 = source.ReadInt32();
                        obj.SponsorSId = __tmp115;
                        break;
                    }
                    case 7: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp116 = source.ReadInt32();
                        obj.AccepterId = __tmp116;
                        break;
                    }
                    case 8: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp117 = source.ReadString();
                        if(__tmp117 != null) {
                           obj.SponsorMd5 = __tmp117;
                        }
                        break;
                    }
                    case 9: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp118 = source.ReadString();
                        if(__tmp118 != null) {
                           obj.AccepterMd5 = __tmp118;
                        }
                        break;
                    }
                    // Unknown field numbers in a fight result are preserved as extension data,
                    // just as in the record reader.
                    default: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        source.AppendExtensionData(obj);
                        break;
                    }
                }
            }
            // Guarantees a non-null return even when the incoming message has no fields.
            if (((object) (obj)) == null) {
                global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightResult();
                global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                obj = __newObj;
            }
            return obj;
        }
        /// <summary>
        /// Serialises a DtoFightRoom. It writes a single nested user, two repeated user lists,
        /// three strings, an enum state, the room id and a repeated list of ids, in field order 1
        /// to 9.
        /// </summary>
        private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom obj, global::ProtoBuf.ProtoWriter dest) {
            if (((object)(((object) (obj)))).GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom), ((object)(((object) (obj)))).GetType());
            }
            // Left is one nested DtoUserExtend written as sub-item field 1. When it is null the
            // field is omitted entirely.
            var __tmp146 = obj.Left;
            if (__tmp146 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.SubItemToken __value167 = global::ProtoBuf.ProtoWriter.StartSubItem(__tmp146, dest);
                Write(__tmp146, dest);
                global::ProtoBuf.ProtoWriter.EndSubItem(__value167, dest);
            }
            var __tmp148 = obj.Right;
            // Each list entry becomes its own field 2 sub-item, with no surrounding container. A
            // list of three users therefore produces three separate field 2 records, and an empty
            // or null list writes nothing.
            if (__tmp148 != null) {
                global::System.Collections.Generic.List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend> ___ls147 = __tmp148;
                foreach (global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend __tmp147 in ___ls147) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken __value168 = global::ProtoBuf.ProtoWriter.StartSubItem(__tmp147, dest);
                    Write(__tmp147, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(__value168, dest);
                }
            }
            var __tmp150 = obj.Visitors;
            // Visitors follows the same layout as Right, but under field number 3.
            if (__tmp150 != null) {
                global::System.Collections.Generic.List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend> ___ls149 = __tmp150;
                foreach (global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend __tmp149 in ___ls149) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, dest);
                    global::ProtoBuf.SubItemToken __value169 = global::ProtoBuf.ProtoWriter.StartSubItem(__tmp149, dest);
                    Write(__tmp149, dest);
                    global::ProtoBuf.ProtoWriter.EndSubItem(__value169, dest);
                }
            }
            var __tmp151 = obj.RoomName;
            if (__tmp151 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp151, dest);
            }
            var __tmp152 = obj.McName;
            if (__tmp152 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp152, dest);
            }
            var __tmp153 = obj.RoomContent;
            if (__tmp153 != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.String, dest);
                global::ProtoBuf.ProtoWriter.WriteString(__tmp153, dest);
            }
            // The header is written first, and the value is then chosen by the switch. Only
            // Prepare and Fighting are known states.
            var __tmp154 = obj.RoomState;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.Variant, dest);
            switch (__tmp154) {
                case global::Com.Dorvilio.Model.McProtobufMessage.DtoRoomState.Prepare: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)global::Com.Dorvilio.Model.McProtobufMessage.DtoRoomState.Prepare), dest);
                    break;
                }
                case global::Com.Dorvilio.Model.McProtobufMessage.DtoRoomState.Fighting: {
                    global::ProtoBuf.ProtoWriter.WriteInt32(((int)global::Com.Dorvilio.Model.McProtobufMessage.DtoRoomState.Fighting), dest);
                    break;
                }
                // Any other DtoRoomState value is reported through ThrowEnumException with the
                // writer and the value.
                default: {
                    global::ProtoBuf.ProtoWriter.ThrowEnumException(dest, __tmp154);
                    break;
                }
            }
            // RoomId is always written, so a reader can tell a room id of 0 only by its value and
            // not by whether the field is present.
            var __tmp155 = obj.RoomId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__tmp155, dest);
            var __tmp156 = obj.ReadyedUserIdList;
            // Ids are written unpacked, with one tag per value. For ids 5, 7 and 9 the bytes are
            // 72 5 72 7 72 9, because the tag for field 9 as a varint is 9 << 3 = 72.
            if (__tmp156 != null) {
                global::System.Collections.Generic.List<int> ___ls157 = __tmp156;
                foreach (int __tmp157 in ___ls157) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, dest);
                    global::ProtoBuf.ProtoWriter.WriteInt32(__tmp157, dest);
                }
            }
            // Re-emits any unknown fields captured when this room was read.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
        }
        /// <summary>
        /// Reads a DtoFightRoom. Field 9 is accepted in both the unpacked and the packed protobuf
        /// encodings.
        /// </summary>
        private static global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom obj, global::ProtoBuf.ProtoReader source) {
            // Keeps the decoded room state between the wire switch and the assignment to
            // obj.RoomState.
            global::Com.Dorvilio.Model.McProtobufMessage.DtoRoomState RoomState__ = default(global::Com.Dorvilio.Model.McProtobufMessage.DtoRoomState);
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        // Passing the existing Left instance lets the nested Read merge into it,
                        // and a fresh DtoUserExtend is created only when Left is null.
                        global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend __fieldValue180 = obj.Left;
                        global::ProtoBuf.SubItemToken __value180 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var __tmp180 = Read(__fieldValue180, source);
                        global::ProtoBuf.ProtoReader.EndSubItem(__value180, source);
                        global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend ___that180 = __tmp180;
                        if(___that180 != null) {
                           obj.Left = ___that180;
                        }
                        break;
                    }
                    case 2: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        // Takes the current Right list, or a new empty list if there is none, to
                        // receive the entries decoded below.
                        var ___tmp182 = obj.Right;
                        if (___tmp182 == null) {
                            ___tmp182 = new global::System.Collections.Generic.List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend>();
                        }
                        // Exhaustively consume matching values from the source into this repeated field
                        int ___field182 = source.FieldNumber;
                        // The first element's header was already consumed by the outer loop, so a
                        // do-while reads at least one element. TryReadFieldHeader then consumes
                        // the next header only when it is also field 2, which keeps consecutive
                        // entries in this inner loop. Any other header is left for the outer
                        // switch.
                        do {
                            global::System.Collections.Generic.List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend> __tmp183 = ___tmp182;
                            global::ProtoBuf.SubItemToken __value183 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // A null target is passed so that every list entry is a new
                            // DtoUserExtend instead of merging into a previous element.
                            var __tmp182 = Read((global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(__value183, source);
                            __tmp183.Add(__tmp182);
                        } while (source.TryReadFieldHeader(___field182));
                        break;
                    }
                    case 3: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        // Visitors uses the same list handling as Right, under field number 3.
                        var ___tmp189 = obj.Visitors;
                        if (___tmp189 == null) {
                            ___tmp189 = new global::System.Collections.Generic.List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend>();
                        }
                        // Exhaustively consume matching values from the source into this repeated field
                        int ___field189 = source.FieldNumber;
                        // Reads consecutive field 3 sub-items as separate new DtoUserExtend
                        // entries, stopping at the first header with a different number.
                        do {
                            global::System.Collections.Generic.List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend> __tmp190 = ___tmp189;
                            global::ProtoBuf.SubItemToken __value190 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            var __tmp189 = Read((global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend)null, source);
                            global::ProtoBuf.ProtoReader.EndSubItem(__value190, source);
                            __tmp190.Add(__tmp189);
                        } while (source.TryReadFieldHeader(___field189));
                        break;
                    }
                    case 4: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp196 = source.ReadString();
                        if(__tmp196 != null) {
                           obj.RoomName = __tmp196;
                        }
                        break;
                    }
                    case 5: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp197 = source.ReadString();
                        if(__tmp197 != null) {
                           obj.McName = __tmp197;
                        }
                        break;
                    }
                    case 6: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp198 = source.ReadString();
                        if(__tmp198 != null) {
                           obj.RoomContent = __tmp198;
                        }
                        break;
                    }
                    case 7: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        // Wire value 0 maps to Prepare and wire value 1 maps to Fighting.
                        int ___dtoroomstate199 = source.ReadInt32();
                        switch (___dtoroomstate199) {
                            case 0: {
                                RoomState__ = global::Com.Dorvilio.Model.McProtobufMessage.DtoRoomState.Prepare;
                                break;
                            }
                            case 1: {
                                RoomState__ = global::Com.Dorvilio.Model.McProtobufMessage.DtoRoomState.Fighting;
                                break;
                            }
                            // Any other state number, such as 2, goes to ThrowEnumException along
                            // with the enum type.
                            default: {
                                source.ThrowEnumException(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoRoomState), ___dtoroomstate199);
                                break;
                            }
                        }
                        obj.RoomState = RoomState__;
                        break;
                    }
                    case 8: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        var __tmp200 = source.ReadInt32();
                        obj.RoomId = __tmp200;
                        break;
                    }
                    case 9: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        // Takes the existing id list, or a new empty one, to append the incoming
                        // ids to.
                        var ___tmp201 = obj.ReadyedUserIdList;
                        if (___tmp201 == null) {
                            ___tmp201 = new global::System.Collections.Generic.List<int>();
                        }
                        // The wire type decides the layout. A varint wire type means one id per
                        // tag, which is what Write produces. The String wire type means a packed
                        // run of varints inside one length prefix.
                        if (source.WireType != ProtoBuf.WireType.String) {
                            // Exhaustively consume matching values from the source into this repeated field
                            int ___field201 = source.FieldNumber;
                            // For unpacked input, each matching field 9 header adds one id. For
                            // example, 72 5 72 7 yields the ids 5 and 7.
                            do {
                                ___tmp201.Add(source.ReadInt32());
                            } while (source.TryReadFieldHeader(___field201));
                        } else {
                            // For packed input, the sub-item brackets the whole run. Tag (9 << 3)
                            // | 2 = 74, then length 3, then bytes 5 7 9, yields three ids.
                            global::ProtoBuf.SubItemToken ___token201 = global::ProtoBuf.ProtoReader.StartSubItem(source);
                            // HasSubValue keeps reading varints until the packed run's length is
                            // used up, and EndSubItem then checks that the reader sits exactly at
                            // the end of the run.
                            while (global::ProtoBuf.ProtoReader.HasSubValue(ProtoBuf.WireType.Variant, source)) {
                                ___tmp201.Add(source.ReadInt32());
                            }
                            global::ProtoBuf.ProtoReader.EndSubItem(___token201, source);
                        }
                        break;
                    }
                    // Unknown room fields are kept as extension data so that a later Write can
                    // emit them again.
                    default: {
                        if (((object) (obj)) == null) {
                            global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom();
                            global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                            obj = __newObj;
                        }
                        source.AppendExtensionData(obj);
                        break;
                    }
                }
            }
            // A room message with no fields still produces an empty DtoFightRoom instead of null.
            if (((object) (obj)) == null) {
                global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom __newObj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom();
                global::ProtoBuf.ProtoReader.NoteObject(__newObj, source);
                obj = __newObj;
            }
            return obj;
        }
        /// <summary>
        /// Writes a DtoFightRoomEnter, which carries only the room id as field 1. For example,
        /// RoomId 300 becomes tag 8 followed by the varint bytes 172 2, since 300 = 44 + 2 * 128
        /// and the low group gets the 128 continuation bit.
        /// </summary>
        private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoomEnter obj, global::ProtoBuf.ProtoWriter dest) {
            if (((object)(((object) (obj)))).GetType() != typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoomEnter)) {
                global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoomEnter), ((object)(((object) (obj)))).GetType());
            }
            // RoomId is written even when it is 0, so every serialised enter message contains at
            // least the two bytes 8 0.
            var __tmp239 = obj.RoomId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, dest);
            global::ProtoBuf.ProtoWriter.WriteInt32(__tmp239, dest);
            // Appends any unknown fields stored on the object after the room id.
            global::ProtoBuf.ProtoWriter.AppendExtensionData(obj, dest);
        }
    }
}
