/*
 * Converts a set of message objects to and from the protobuf wire format through static Write and
 * Read overloads on a partial TypeModel subclass; C# picks the overload from the static type of
 * the object passed. Each Read loops over field headers from a ProtoReader until it gets zero. It
 * creates its target object on the first field, or after the loop if no field arrived, assigns
 * known fields by number and keeps unknown ones as extension data. Each Write rejects subtypes and
 * emits fields in ascending number, skipping null strings but always writing integers. It then
 * appends any stored extension data, so unknown fields survive a read-then-write round trip.
 * Nested messages are bracketed by StartSubItem and EndSubItem, which must be paired in order
 * using the token that each start returns.
 */
namespace Com.Dorvilio {
    public sealed partial class ProtobufSerializer
        : global::ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Fills obj, or a new instance when obj is null, from the current message. Passing an
        /// existing instance merges into it, because only fields that actually appear on the wire
        /// are assigned. Fields 1 and 2 are varint int32 values, 3 and 4 are strings, and 5 is a
        /// nested message.
        /// </summary>
        private static global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod obj, global::ProtoBuf.ProtoReader source) {
            int num;
            // ReadFieldHeader yields the next field number and returns 0 at the end of the message
            // or of the enclosing sub-item, which ends the loop. A field number that repeats is
            // handled again, so for scalar fields the last occurrence wins.
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        // The instance is created inside whichever case runs first, so an object
                        // exists before any field is assigned. The same guard is repeated in every
                        // case because the fields can arrive in any order.
                        if (obj == null) {
                            // NoteObject registers the freshly created instance with the reader at
                            // the moment it is created, before any of its fields are populated.
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod()), source);
                        }
                        // ReadInt32 decodes the varint as a signed 32-bit value. The result is
                        // assigned even when it is 0, so a present field always overwrites
                        // whatever value was there before.
                        var Read_211_signed = source.ReadInt32();
                        obj.StartIndex = Read_211_signed;
                        continue;
                    case 2:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod()), source);
                        }
                        var Read_212_signed = source.ReadInt32();
                        obj.EndIndex = Read_212_signed;
                        continue;
                    case 3:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod()), source);
                        }
                        var Read_213_ref = source.ReadString();
                        // Only a non-null string replaces StartDesc, so when reading into an
                        // existing instance its current value is kept otherwise; the same rule
                        // holds for EndDesc below.
                        if (Read_213_ref != null) {
                            obj.StartDesc = Read_213_ref;
                        }
                        continue;
                    case 4:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod()), source);
                        }
                        var Read_214_ref = source.ReadString();
                        if (Read_214_ref != null) {
                            obj.EndDesc = Read_214_ref;
                        }
                        continue;
                    case 5:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod()), source);
                        }
                        // The current PeriodIl8nList value is handed to the nested Read so an
                        // existing instance is filled rather than replaced. The overload chosen is
                        // the one matching the declared type of that property.
                        var Read_215_ref = obj.PeriodIl8nList;
                        // StartSubItem reads the nested message's length prefix and limits the
                        // reader to it. Without it, the inner Read's header loop would run on into
                        // the outer message's remaining fields. The returned token must be passed
                        // to EndSubItem.
                        var Read_215_tmp = global::ProtoBuf.ProtoReader.StartSubItem(source);
                        var Read_215_sub = Read(Read_215_ref, source);
                        // EndSubItem restores the outer limit. Omitting it, or passing a different
                        // token, would leave the reader bounded or positioned wrongly for the
                        // fields that follow.
                        global::ProtoBuf.ProtoReader.EndSubItem(Read_215_tmp, source);
                        // A null result leaves the property as it was.
                        if (Read_215_sub != null) {
                            obj.PeriodIl8nList = Read_215_sub;
                        }
                        continue;
                    default:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod()), source);
                        }
                        // Any field number without a case here, such as 6 or above, is stored on
                        // obj as extension data rather than dropped; this relies on obj being
                        // IExtensible.
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            // Reached when the message carried no fields at all. Read then still returns a new
            // registered instance, so a read that completes without throwing never yields null.
            if (obj == null) {
                global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_CurrentPeriod()), source);
            }
            return obj;
        }
        /// <summary>
        /// Writes obj's fields to sink with no length prefix of its own. When the message is
        /// nested, the caller wraps it in StartSubItem and EndSubItem, as the list writer at the
        /// end of this class does.
        /// </summary>
        private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_NationalitySubmit obj, global::ProtoBuf.ProtoWriter sink) {
            // The runtime type must match exactly. A derived instance makes ThrowUnexpectedSubtype
            // throw, because this overload writes only the fields it knows about. obj must be
            // non-null, since GetType is called on it.
            if ((global::System.Object)(((object)obj).GetType()) != (global::System.Object)typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_NationalitySubmit)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_NationalitySubmit), ((object)obj).GetType());
            var pval_96_txt = obj.Nationality;
            // A null Nationality writes nothing, and the reader then leaves its property
            // untouched. A value such as "ab" writes tag byte 0x0A (field 1, wire type 2), then
            // length 0x02, then the UTF-8 bytes 0x61 0x62.
            if (pval_96_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_96_txt, sink);
            }
            // Unknown fields captured by the matching Read are replayed after the known ones. A
            // message that was read and then written again therefore keeps fields that this class
            // has no case for.
            global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, sink);
        }
        /// <summary>
        /// Uses the same lazy-create, field-switch and extension-data pattern as the other Read
        /// overloads, with a single string at field 1; every other number goes to extension data.
        /// </summary>
        private static global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_NationalitySubmit Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_NationalitySubmit obj, global::ProtoBuf.ProtoReader source) {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_NationalitySubmit()), source);
                        }
                        var Read_198_ref = source.ReadString();
                        if (Read_198_ref != null) {
                            obj.Nationality = Read_198_ref;
                        }
                        continue;
                    default:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_NationalitySubmit()), source);
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            // An empty message still yields a fresh registered instance, so the caller always gets
            // an object back.
            if (obj == null) {
                global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_NationalitySubmit()), source);
            }
            return obj;
        }
        /// <summary>
        /// Same layout as the Nationality writer: McName only, as string field 1. For McName "ab"
        /// the output is 0x0A 0x02 0x61 0x62, followed by any extension data.
        /// </summary>
        private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_Requestmeta obj, global::ProtoBuf.ProtoWriter sink) {
            if ((global::System.Object)(((object)obj).GetType()) != (global::System.Object)typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_Requestmeta)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_Requestmeta), ((object)obj).GetType());
            var pval_96_txt = obj.McName;
            if (pval_96_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_96_txt, sink);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, sink);
        }
        /// <summary>
        /// Reads McName from field 1. If field 1 occurs twice the second string is kept, because
        /// each occurrence overwrites the property.
        /// </summary>
        private static global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_Requestmeta Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_Requestmeta obj, global::ProtoBuf.ProtoReader source) {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_Requestmeta()), source);
                        }
                        var Read_198_ref = source.ReadString();
                        if (Read_198_ref != null) {
                            obj.McName = Read_198_ref;
                        }
                        continue;
                    default:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_Requestmeta()), source);
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if (obj == null) {
                global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoReq_Requestmeta()), source);
            }
            return obj;
        }
        /// <summary>
        /// Id is a value type and is written even when it is 0. Id 0 gives 0x08 0x00 and Id 150
        /// gives 0x08 0x96 0x01. A negative Id is sign-extended into a ten-byte varint.
        /// </summary>
        private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestExchange obj, global::ProtoBuf.ProtoWriter sink) {
            if ((global::System.Object)(((object)obj).GetType()) != (global::System.Object)typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestExchange)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestExchange), ((object)obj).GetType());
            var pval_97_signed = obj.Id;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.Variant, sink);
            global::ProtoBuf.ProtoWriter.WriteInt32(pval_97_signed, sink);
            global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, sink);
        }
        /// <summary>
        /// Field 1 fills Id. When Id is absent from the stream, a new instance keeps its
        /// constructor default and a merged-into instance keeps its current value.
        /// </summary>
        private static global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestExchange Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestExchange obj, global::ProtoBuf.ProtoReader source) {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestExchange()), source);
                        }
                        // Decoded as a signed int32, which matches the WriteInt32 call in the
                        // writer above, so negative Ids come back unchanged.
                        var Read_212_signed = source.ReadInt32();
                        obj.Id = Read_212_signed;
                        continue;
                    default:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestExchange()), source);
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if (obj == null) {
                global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestExchange()), source);
            }
            return obj;
        }
        /// <summary>
        /// Uses the same wire layout as DtoReq_Requestmeta, with McName as string field 1, so
        /// either Read can decode the other's bytes. The exact-type check is still per class.
        /// </summary>
        private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestMcBillboard obj, global::ProtoBuf.ProtoWriter sink) {
            if ((global::System.Object)(((object)obj).GetType()) != (global::System.Object)typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestMcBillboard)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestMcBillboard), ((object)obj).GetType());
            var pval_96_txt = obj.McName;
            if (pval_96_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_96_txt, sink);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, sink);
        }
        /// <summary>
        /// Mirrors the writer: a non-null string at field 1 sets McName, and any other field number
        /// is kept as extension data.
        /// </summary>
        private static global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestMcBillboard Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestMcBillboard obj, global::ProtoBuf.ProtoReader source) {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestMcBillboard()), source);
                        }
                        var Read_198_ref = source.ReadString();
                        if (Read_198_ref != null) {
                            obj.McName = Read_198_ref;
                        }
                        continue;
                    default:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestMcBillboard()), source);
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if (obj == null) {
                global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestMcBillboard()), source);
            }
            return obj;
        }
        /// <summary>
        /// Writes Email, Username and Nationality as string fields 1, 2 and 3, using tag bytes
        /// 0x0A, 0x12 and 0x1A, and skips each one that is null. Readers accept fields in any
        /// order, but writing them in ascending order gives the same bytes for equal inputs.
        /// </summary>
        private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestReset obj, global::ProtoBuf.ProtoWriter sink) {
            if ((global::System.Object)(((object)obj).GetType()) != (global::System.Object)typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestReset)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestReset), ((object)obj).GetType());
            var pval_97_txt = obj.Email;
            if (pval_97_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_97_txt, sink);
            }
            var pval_98_txt = obj.Username;
            if (pval_98_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_98_txt, sink);
            }
            var pval_99_txt = obj.Nationality;
            if (pval_99_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_99_txt, sink);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, sink);
        }
        /// <summary>
        /// Each string case assigns only when ReadString returns non-null, so a field missing from
        /// the stream leaves whatever obj already held.
        /// </summary>
        private static global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestReset Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestReset obj, global::ProtoBuf.ProtoReader source) {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestReset()), source);
                        }
                        var Read_198_ref = source.ReadString();
                        if (Read_198_ref != null) {
                            obj.Email = Read_198_ref;
                        }
                        continue;
                    case 2:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestReset()), source);
                        }
                        var Read_199_ref = source.ReadString();
                        if (Read_199_ref != null) {
                            obj.Username = Read_199_ref;
                        }
                        continue;
                    case 3:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestReset()), source);
                        }
                        var Read_200_ref = source.ReadString();
                        if (Read_200_ref != null) {
                            obj.Nationality = Read_200_ref;
                        }
                        continue;
                    default:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestReset()), source);
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if (obj == null) {
                global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoRequestReset()), source);
            }
            return obj;
        }
        /// <summary>
        /// Writes four string fields, Email, ResetVerify, NewPassword and UserName, as fields 1 to
        /// 4 with tag bytes 0x0A, 0x12, 0x1A and 0x22. Each value goes out unchanged as UTF-8 text,
        /// and a null one is omitted.
        /// </summary>
        private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword obj, global::ProtoBuf.ProtoWriter sink) {
            if ((global::System.Object)(((object)obj).GetType()) != (global::System.Object)typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword), ((object)obj).GetType());
            var pval_102_txt = obj.Email;
            if (pval_102_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_102_txt, sink);
            }
            var pval_103_txt = obj.ResetVerify;
            if (pval_103_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_103_txt, sink);
            }
            var pval_104_txt = obj.NewPassword;
            if (pval_104_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_104_txt, sink);
            }
            var pval_105_txt = obj.UserName;
            if (pval_105_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_105_txt, sink);
            }
            global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, sink);
        }
        /// <summary>
        /// Reverses the writer's mapping, with fields 1 to 4 assigning the same four properties by
        /// number. A property whose field is absent keeps its prior value.
        /// </summary>
        private static global::Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword obj, global::ProtoBuf.ProtoReader source) {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword()), source);
                        }
                        var Read_355_ref = source.ReadString();
                        if (Read_355_ref != null) {
                            obj.Email = Read_355_ref;
                        }
                        continue;
                    case 2:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword()), source);
                        }
                        var Read_356_ref = source.ReadString();
                        if (Read_356_ref != null) {
                            obj.ResetVerify = Read_356_ref;
                        }
                        continue;
                    case 3:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword()), source);
                        }
                        var Read_357_ref = source.ReadString();
                        if (Read_357_ref != null) {
                            obj.NewPassword = Read_357_ref;
                        }
                        continue;
                    case 4:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword()), source);
                        }
                        var Read_358_ref = source.ReadString();
                        if (Read_358_ref != null) {
                            obj.UserName = Read_358_ref;
                        }
                        continue;
                    default:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword()), source);
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if (obj == null) {
                global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResetPassword()), source);
            }
            return obj;
        }
        /// <summary>
        /// Mixes seven optional strings with four int32 fields (6, 9, 10, 11) that are always
        /// written. An instance with all strings null and all integers 0 still produces eight
        /// bytes: 0x30 0x00, 0x48 0x00, 0x50 0x00, 0x58 0x00.
        /// </summary>
        private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate obj, global::ProtoBuf.ProtoWriter sink) {
            if ((global::System.Object)(((object)obj).GetType()) != (global::System.Object)typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate), ((object)obj).GetType());
            var pval_135_txt = obj.UserName;
            if (pval_135_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_135_txt, sink);
            }
            var pval_136_txt = obj.McName;
            if (pval_136_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(2, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_136_txt, sink);
            }
            var pval_137_txt = obj.NickName;
            if (pval_137_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(3, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_137_txt, sink);
            }
            var pval_138_txt = obj.Sex;
            if (pval_138_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(4, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_138_txt, sink);
            }
            var pval_139_txt = obj.Nationality;
            if (pval_139_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(5, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_139_txt, sink);
            }
            // WolrdRank is written even when it is 0. It sits between Nationality (5) and
            // ThirdHeadMd5 (7) so that the output stays in ascending field order.
            var pval_140_signed = obj.WolrdRank;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(6, global::ProtoBuf.WireType.Variant, sink);
            global::ProtoBuf.ProtoWriter.WriteInt32(pval_140_signed, sink);
            var pval_141_txt = obj.ThirdHeadMd5;
            if (pval_141_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(7, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_141_txt, sink);
            }
            var pval_142_txt = obj.HeadImage;
            if (pval_142_txt != null) {
                global::ProtoBuf.ProtoWriter.WriteFieldHeader(8, global::ProtoBuf.WireType.String, sink);
                global::ProtoBuf.ProtoWriter.WriteString(pval_142_txt, sink);
            }
            // UserId, SpendStep and SpendTime follow as fields 9, 10 and 11. Each costs one byte
            // for values 0 to 127 and ten bytes when negative.
            var pval_143_signed = obj.UserId;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(9, global::ProtoBuf.WireType.Variant, sink);
            global::ProtoBuf.ProtoWriter.WriteInt32(pval_143_signed, sink);
            var pval_144_signed = obj.SpendStep;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(10, global::ProtoBuf.WireType.Variant, sink);
            global::ProtoBuf.ProtoWriter.WriteInt32(pval_144_signed, sink);
            var pval_145_signed = obj.SpendTime;
            global::ProtoBuf.ProtoWriter.WriteFieldHeader(11, global::ProtoBuf.WireType.Variant, sink);
            global::ProtoBuf.ProtoWriter.WriteInt32(pval_145_signed, sink);
            global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, sink);
        }
        /// <summary>
        /// Maps fields 1 to 11 back onto the same properties the writer reads. Integer cases assign
        /// unconditionally, while string cases skip null. Any number above 11, or any other
        /// unmatched number, goes to extension data.
        /// </summary>
        private static global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate Read(global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate obj, global::ProtoBuf.ProtoReader source) {
            int num;
            while ((num = source.ReadFieldHeader()) > 0) {
                switch (num) {
                    case 1:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
                        }
                        var Read_472_ref = source.ReadString();
                        if (Read_472_ref != null) {
                            obj.UserName = Read_472_ref;
                        }
                        continue;
                    case 2:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
                        }
                        var Read_473_ref = source.ReadString();
                        if (Read_473_ref != null) {
                            obj.McName = Read_473_ref;
                        }
                        continue;
                    case 3:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
                        }
                        var Read_474_ref = source.ReadString();
                        if (Read_474_ref != null) {
                            obj.NickName = Read_474_ref;
                        }
                        continue;
                    case 4:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
                        }
                        var Read_475_ref = source.ReadString();
                        if (Read_475_ref != null) {
                            obj.Sex = Read_475_ref;
                        }
                        continue;
                    case 5:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
                        }
                        var Read_476_ref = source.ReadString();
                        if (Read_476_ref != null) {
                            obj.Nationality = Read_476_ref;
                        }
                        continue;
                    case 6:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
                        }
                        // WolrdRank, like the other integer fields, is overwritten whenever its
                        // field is present, including with 0.
                        var Read_477_signed = source.ReadInt32();
                        obj.WolrdRank = Read_477_signed;
                        continue;
                    case 7:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
                        }
                        var Read_478_ref = source.ReadString();
                        if (Read_478_ref != null) {
                            obj.ThirdHeadMd5 = Read_478_ref;
                        }
                        continue;
                    case 8:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
                        }
                        var Read_479_ref = source.ReadString();
                        if (Read_479_ref != null) {
                            obj.HeadImage = Read_479_ref;
                        }
                        continue;
                    case 9:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
                        }
                        var Read_480_signed = source.ReadInt32();
                        obj.UserId = Read_480_signed;
                        continue;
                    case 10:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
                        }
                        var Read_481_signed = source.ReadInt32();
                        obj.SpendStep = Read_481_signed;
                        continue;
                    case 11:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
                        }
                        var Read_482_signed = source.ReadInt32();
                        obj.SpendTime = Read_482_signed;
                        continue;
                    default:
                        if (obj == null) {
                            global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
                        }
                        source.AppendExtensionData(obj);
                        continue;
                }
            }
            if (obj == null) {
                global::ProtoBuf.ProtoReader.NoteObject((object)(obj = new global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate()), source);
            }
            return obj;
        }
        /// <summary>
        /// Writes UserMateList as repeated field 1, one length-delimited entry per element and no
        /// packing. A null list and an empty list both write no field-1 entries, so a reader cannot
        /// tell them apart.
        /// </summary>
        private static void Write(global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_MatePackage obj, global::ProtoBuf.ProtoWriter sink) {
            if ((global::System.Object)(((object)obj).GetType()) != (global::System.Object)typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_MatePackage)) global::ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_MatePackage), ((object)obj).GetType());
            var pval_135_ref = obj.UserMateList;
            if (pval_135_ref != null) {
                // Each element gets its own field-1 header, so a list of three elements produces
                // three consecutive entries in list order.
                foreach (global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate pval_136 in pval_135_ref) {
                    global::ProtoBuf.ProtoWriter.WriteFieldHeader(1, global::ProtoBuf.WireType.String, sink);
                    // StartSubItem opens a length-prefixed region for the element. The token it
                    // returns must be the one passed to EndSubItem, which closes the region after
                    // the element's fields have been written.
                    var pval_137_tmp = global::ProtoBuf.ProtoWriter.StartSubItem(pval_136, sink);
                    // Resolves to the DtoResp_Mate overload above, so every element also passes
                    // that overload's exact-type check and any subtype throws.
                    Write(pval_136, sink);
                    global::ProtoBuf.ProtoWriter.EndSubItem(pval_137_tmp, sink);
                }
            }
            // The package's own extension data is written after all list entries, so it follows
            // the last element on the wire.
            global::ProtoBuf.ProtoWriter.AppendExtensionData((global::ProtoBuf.IExtensible)obj, sink);
        }
    }
}
