/*
 * Turns DtoLoopUpdate messages from the protobuf wire format into objects, and writes
 * DtoLoopUpdateRquest messages back out, as part of a serializer that extends protobuf-net's
 * TypeModel. Read pulls field headers from a ProtoReader one at a time and dispatches on the field
 * number. Repeated fields are filled by reading consecutive length-delimited sub-messages through
 * the other Read overloads of this class, single sub-messages are merged into the object the
 * property already holds, and booleans are read directly. Each nested read is bracketed by
 * StartSubItem and EndSubItem with the same token so the reader knows where the nested message
 * ends. Field numbers with no case are kept on the target object as extension data, and Write
 * emits the request's one boolean field followed by any extension data it carries.
 */
namespace Com.Dorvilio {
    public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel {
        /// <summary>
        /// Builds or fills a DtoLoopUpdate from the message the reader is positioned on. If obj is
        /// null, an instance is created the first time one is needed. Otherwise fields are merged
        /// into the passed object, so a caller can layer one message onto an existing instance. The
        /// result is returned rather than only changed in place, because a null input is replaced
        /// by a new object the caller would otherwise never receive.
        /// </summary>
        private static Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate Read(Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate obj, ProtoBuf.ProtoReader source) {
            // Holds the header just read. ReadFieldHeader gives a value of zero or less once the
            // current message or the stream is exhausted, and that ends the outer loop.
            int fieldNumber;
            // For an empty message the body never runs, and the block after the loop supplies the
            // instance. For a message with several fields, each pass handles one field, or one run
            // of equal field numbers for the repeated cases.
            while ((fieldNumber = source.ReadFieldHeader()) > 0) {
                // These three locals are scratch slots shared by several cases. tmp serves the
                // three DtoFriend lists, and every case assigns the slot it uses before reading
                // it, so nothing carries over between passes.
                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoFriend> tmp;
                int oldIdx;
                ProtoBuf.SubItemToken token;
                // There is no default branch. A field number without a case leaves the switch and
                // reaches the extension-data handling below it, while every handled case ends with
                // continue so that handling is skipped.
                switch(fieldNumber) {
                    // Field 1 is a repeated DtoFriend field read into FriendData. The same element
                    // type also appears under fields 2 and 8, each with its own property.
                    case 1:
                        {
                            // Every case opens with the same lazy-creation block. NoteObject
                            // registers the new instance with the reader before any of its fields
                            // are read, which protobuf-net's object-reference tracking relies on.
                            // So the order create, note, then fill should be kept when editing a
                            // case.
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            // Elements are appended to the list the property currently holds, so
                            // entries already present stay in place. A second run of field 1 later
                            // in the same message adds to that same list. When the property is
                            // null, a fresh list is used instead.
                            tmp = obj.FriendData;
                            if(tmp == null) {
                                tmp = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoFriend>();
                            }
                            // The field number is saved before the loop because each nested Read
                            // moves the reader past other headers, and that changes
                            // source.FieldNumber by the time the loop condition is checked.
                            oldIdx = source.FieldNumber;
                            // On the wire, each element of a repeated message field arrives as its
                            // own header followed by a length-delimited body, so each pass of this
                            // loop reads exactly one element.
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoFriend> tmp1 = tmp;
                                // StartSubItem reads the length prefix and limits the reader to
                                // that many bytes, so the nested Read stops at the element's end
                                // instead of running into the outer message. The returned token
                                // must go to the matching EndSubItem, which restores the outer
                                // limit.
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                // Passing a typed null selects the DtoFriend overload of Read and
                                // asks it to create a new element rather than merge into an
                                // existing one.
                                Com.Dorvilio.Model.McProtobufMessage.DtoFriend tmp2 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoFriend)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                // After the element is added, TryReadFieldHeader(oldIdx) peeks at
                                // the next header. If it carries the same field number, it is
                                // consumed and another element is read; otherwise it is left for
                                // the outer ReadFieldHeader. Example: three back-to-back field-1
                                // entries followed by field 3 give three passes here, after which
                                // the outer loop reads header 3 and enters case 3.
                                tmp1.Add(tmp2);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        // Goes back to the outer while, skipping the extension-data append that is
                        // meant only for unknown fields.
                        continue;
                    // Field 2 is a repeated DtoFriend field read into FriendApplyData. It uses the
                    // same loop shape as field 1, with only the property and field number
                    // differing.
                    case 2:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            // FriendApplyData is a separate list from FriendData even though both
                            // hold DtoFriend, so elements from field 1 and field 2 never mix.
                            tmp = obj.FriendApplyData;
                            if(tmp == null) {
                                tmp = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoFriend>();
                            }
                            // oldIdx is 2 here, so the do-while keeps reading only while
                            // consecutive headers are field 2.
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoFriend> tmp1 = tmp;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoFriend tmp2 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoFriend)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp2);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 3 is a single nested DtoFightQueryResult message, not a list.
                    case 3:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            // The current value, possibly null, is passed to the nested Read. If
                            // field 3 occurs twice, the second occurrence is then merged into the
                            // first result instead of replacing it, following protobuf's rule that
                            // singular message fields merge.
                            Com.Dorvilio.Model.McProtobufMessage.DtoFightQueryResult tmp0 = obj.FightQueryResult;
                            token = ProtoBuf.ProtoReader.StartSubItem(source);
                            // The typed argument selects the DtoFightQueryResult overload. It
                            // reads only within the limit set by StartSubItem just above.
                            Com.Dorvilio.Model.McProtobufMessage.DtoFightQueryResult tmp1 = Read(tmp0, source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            Com.Dorvilio.Model.McProtobufMessage.DtoFightQueryResult tmp2 = tmp1;
                            // The property is written only when the nested Read hands back an
                            // object, so a null result leaves the earlier value in place.
                            if(tmp2 != null) {
                                obj.FightQueryResult = tmp2;
                            }
                            // In the single-message cases continue sits inside the block rather
                            // than after it, but control goes to the same place.
                            continue;
                        }
                    // Field 4 is a repeated DtoTaskDay field read into TaskDayData, element by
                    // element, as in field 1.
                    case 4:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoTaskDay> tmp0 = obj.TaskDayData;
                            if(tmp0 == null) {
                                tmp0 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoTaskDay>();
                            }
                            // Saved before the loop for the same reason as in field 1: the nested
                            // DtoTaskDay read changes source.FieldNumber.
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoTaskDay> tmp1 = tmp0;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoTaskDay tmp2 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoTaskDay)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp2);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 5 is a repeated DtoMail field read into MailData.
                    case 5:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoMail> tmp0 = obj.MailData;
                            if(tmp0 == null) {
                                tmp0 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoMail>();
                            }
                            // oldIdx is 5 here, so a run of mail entries is consumed in one pass
                            // of the outer loop.
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoMail> tmp1 = tmp0;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoMail tmp2 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoMail)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp2);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 6 is a single DtoUserExtend message, merged into the UserExtend value
                    // already present if there is one.
                    case 6:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend tmp0 = obj.UserExtend;
                            token = ProtoBuf.ProtoReader.StartSubItem(source);
                            // Merging means fields absent from this occurrence keep the values
                            // they had in tmp0, when tmp0 was not null.
                            Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend tmp1 = Read(tmp0, source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend tmp2 = tmp1;
                            if(tmp2 != null) {
                                obj.UserExtend = tmp2;
                            }
                            continue;
                        }
                    // Field 7 is a single DtoRuntimeNotice message handled like field 6: read into
                    // the existing value, then assigned back only if non-null.
                    case 7:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            Com.Dorvilio.Model.McProtobufMessage.DtoRuntimeNotice tmp0 = obj.RuntimeNotice;
                            token = ProtoBuf.ProtoReader.StartSubItem(source);
                            Com.Dorvilio.Model.McProtobufMessage.DtoRuntimeNotice tmp1 = Read(tmp0, source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            Com.Dorvilio.Model.McProtobufMessage.DtoRuntimeNotice tmp2 = tmp1;
                            if(tmp2 != null) {
                                obj.RuntimeNotice = tmp2;
                            }
                            continue;
                        }
                    // Field 8 is the third repeated DtoFriend field, read into FriendRecommend
                    // with the shared tmp slot.
                    case 8:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            tmp = obj.FriendRecommend;
                            if(tmp == null) {
                                tmp = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoFriend>();
                            }
                            // oldIdx is 8 here. A field-1 or field-2 header that follows ends this
                            // run and goes back to the outer switch.
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoFriend> tmp1 = tmp;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoFriend tmp2 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoFriend)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp2);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 9 is a single DtoBillboardWorldSelf message, merged into
                    // BillboardWorldSelf.
                    case 9:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            Com.Dorvilio.Model.McProtobufMessage.DtoBillboardWorldSelf tmp0 = obj.BillboardWorldSelf;
                            token = ProtoBuf.ProtoReader.StartSubItem(source);
                            Com.Dorvilio.Model.McProtobufMessage.DtoBillboardWorldSelf tmp1 = Read(tmp0, source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            Com.Dorvilio.Model.McProtobufMessage.DtoBillboardWorldSelf tmp2 = tmp1;
                            if(tmp2 != null) {
                                obj.BillboardWorldSelf = tmp2;
                            }
                            continue;
                        }
                    // Field 10 is a repeated DtoFightRecord field read into FightHistroy. The
                    // property name is used as it stands.
                    case 10:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord> tmp0 = obj.FightHistroy;
                            if(tmp0 == null) {
                                tmp0 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord>();
                            }
                            // A run of fight records is consumed here until a header with another
                            // field number, or the end of the message, is reached.
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord> tmp1 = tmp0;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord tmp2 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoFightRecord)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp2);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 11 is a repeated DtoUserItem field read into UserItems.
                    case 11:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoUserItem> tmp2 = obj.UserItems;
                            if(tmp2 == null) {
                                tmp2 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoUserItem>();
                            }
                            // oldIdx is 11 here, so consecutive item entries are read in a single
                            // pass.
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoUserItem> tmp1 = tmp2;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoUserItem tmp3 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoUserItem)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp3);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 12 is a repeated DtoLimitFreeMc field read into LimitFreeMcList.
                    case 12:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc> tmp3 = obj.LimitFreeMcList;
                            if(tmp3 == null) {
                                tmp3 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc>();
                            }
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc> tmp1 = tmp3;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc tmp4 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoLimitFreeMc)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp4);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 13 is a repeated DtoSeenGoods field read into the GetGoodsList
                    // property.
                    case 13:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoSeenGoods> tmp4 = obj.GetGoodsList;
                            if(tmp4 == null) {
                                tmp4 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoSeenGoods>();
                            }
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoSeenGoods> tmp1 = tmp4;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoSeenGoods tmp5 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoSeenGoods)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp5);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 14 is a repeated Dto_PayPlatformSwitch field read into
                    // PayPlatformSwitchList.
                    case 14:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.Dto_PayPlatformSwitch> tmp5 = obj.PayPlatformSwitchList;
                            if(tmp5 == null) {
                                tmp5 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.Dto_PayPlatformSwitch>();
                            }
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.Dto_PayPlatformSwitch> tmp1 = tmp5;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.Dto_PayPlatformSwitch tmp6 = Read((Com.Dorvilio.Model.McProtobufMessage.Dto_PayPlatformSwitch)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp6);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 15 is a plain boolean stored in isIOSReviewing. It is not a
                    // sub-message, so no StartSubItem or EndSubItem is needed.
                    case 15:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            // ReadBoolean decodes the varint payload of this field. If field 15
                            // appears more than once, each read overwrites the property, so the
                            // last value wins.
                            bool tmp6 = source.ReadBoolean();
                            obj.isIOSReviewing = tmp6;
                        }
                        continue;
                    // Field 16 is a single Dto_Tips message merged into Tips.
                    case 16:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            Com.Dorvilio.Model.McProtobufMessage.Dto_Tips tmp6 = obj.Tips;
                            token = ProtoBuf.ProtoReader.StartSubItem(source);
                            // The existing Tips value, possibly null, is passed in so that a
                            // repeated field 16 merges rather than replaces.
                            Com.Dorvilio.Model.McProtobufMessage.Dto_Tips tmp7 = Read(tmp6, source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            Com.Dorvilio.Model.McProtobufMessage.Dto_Tips tmp8 = tmp7;
                            if(tmp8 != null) {
                                obj.Tips = tmp8;
                            }
                            continue;
                        }
                    // Field 17 is a repeated DtoDailyQuest field read into DailyQuestFinishList.
                    case 17:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest> tmp6 = obj.DailyQuestFinishList;
                            if(tmp6 == null) {
                                tmp6 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest>();
                            }
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest> tmp1 = tmp6;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest tmp9 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoDailyQuest)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp9);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 18 is a repeated DtoQuestInfo field read into FlashQuestFinishList.
                    case 18:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo> tmp9 = obj.FlashQuestFinishList;
                            if(tmp9 == null) {
                                tmp9 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo>();
                            }
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo> tmp1 = tmp9;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo tmp10 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoQuestInfo)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp10);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 19 is a repeated DtoMcGrowUpInfo field read into
                    // GrowUpQuestAboutMcList.
                    case 19:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoMcGrowUpInfo> tmp10 = obj.GrowUpQuestAboutMcList;
                            if(tmp10 == null) {
                                tmp10 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoMcGrowUpInfo>();
                            }
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoMcGrowUpInfo> tmp1 = tmp10;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoMcGrowUpInfo tmp11 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoMcGrowUpInfo)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp11);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 20 is a repeated DtoGrowUpReachLevelInfo field read into
                    // GrowUpQuestReachLevel.
                    case 20:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoGrowUpReachLevelInfo> tmp11 = obj.GrowUpQuestReachLevel;
                            if(tmp11 == null) {
                                tmp11 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoGrowUpReachLevelInfo>();
                            }
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoGrowUpReachLevelInfo> tmp1 = tmp11;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoGrowUpReachLevelInfo tmp12 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoGrowUpReachLevelInfo)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp12);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 21 is a repeated DtoActivityInfo field read into ActivityInfoList.
                    case 21:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoActivityInfo> tmp12 = obj.ActivityInfoList;
                            if(tmp12 == null) {
                                tmp12 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoActivityInfo>();
                            }
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoActivityInfo> tmp1 = tmp12;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoActivityInfo tmp13 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoActivityInfo)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp13);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 22 is read as one DtoSystemMailList message, not as a repeated field.
                    // The list, if any, lives inside that message, and its contents are merged
                    // into SystemMailList.
                    case 22:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            Com.Dorvilio.Model.McProtobufMessage.DtoSystemMailList tmp13 = obj.SystemMailList;
                            token = ProtoBuf.ProtoReader.StartSubItem(source);
                            Com.Dorvilio.Model.McProtobufMessage.DtoSystemMailList tmp14 = Read(tmp13, source);
                            ProtoBuf.ProtoReader.EndSubItem(token, source);
                            Com.Dorvilio.Model.McProtobufMessage.DtoSystemMailList tmp15 = tmp14;
                            if(tmp15 != null) {
                                obj.SystemMailList = tmp15;
                            }
                            continue;
                        }
                    // Field 23 is a plain boolean stored in BeenLifeFirstPay. As with field 15,
                    // the last occurrence wins.
                    case 23:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            bool tmp15 = source.ReadBoolean();
                            obj.BeenLifeFirstPay = tmp15;
                        }
                        continue;
                    // Field 24 is a repeated DtoItemPrice field read into ItemPriceList.
                    case 24:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoItemPrice> tmp14 = obj.ItemPriceList;
                            if(tmp14 == null) {
                                tmp14 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoItemPrice>();
                            }
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoItemPrice> tmp1 = tmp14;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoItemPrice tmp16 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoItemPrice)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp16);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 25 is a repeated DtoOwnInvisibleItem field read into OwnMcList.
                    case 25:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem> tmp16 = obj.OwnMcList;
                            if(tmp16 == null) {
                                tmp16 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem>();
                            }
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem> tmp1 = tmp16;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem tmp17 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp17);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 26 is a repeated DtoOwnMcSkinItem field read into OwnMcSkinList.
                    case 26:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem> tmp17 = obj.OwnMcSkinList;
                            if(tmp17 == null) {
                                tmp17 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem>();
                            }
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem> tmp1 = tmp17;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem tmp18 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp18);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                    // Field 27 uses the same element type as field 25 but fills OwnHeadList. The
                    // local name tmp16 is reused legally because each case body is its own block
                    // scope.
                    case 27:
                        {
                            if(obj == null) {
                                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                                obj = typedObj;
                            }
                            System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem> tmp16 = obj.OwnHeadList;
                            if(tmp16 == null) {
                                tmp16 = new System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem>();
                            }
                            oldIdx = source.FieldNumber;
                            do {
                                System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem> tmp1 = tmp16;
                                token = ProtoBuf.ProtoReader.StartSubItem(source);
                                Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem tmp19 = Read((Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem)null, source);
                                ProtoBuf.ProtoReader.EndSubItem(token, source);
                                tmp1.Add(tmp19);
                            }while(source.TryReadFieldHeader(oldIdx));
                        }
                        continue;
                }
                // Reached only for field numbers with no case. The object is created first because
                // even a message made solely of unknown fields needs somewhere to keep them.
                if(obj == null) {
                    Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                    ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                    obj = typedObj;
                }
                // AppendExtensionData consumes the current field, header and payload, and stores
                // it in the object's extension storage. Unknown fields are therefore kept on the
                // object rather than dropped, and the reader moves past them.
                source.AppendExtensionData(obj);
            }
            // Covers an empty message or a zero-length sub-message. No header was read, so obj is
            // still null if the caller passed null. Creating it here means the method returns a
            // non-null object on every path.
            if(obj == null) {
                Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate typedObj = new Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdate();
                ProtoBuf.ProtoReader.NoteObject(typedObj, source);
                obj = typedObj;
            }
            return obj;
        }
        /// <summary>
        /// Serializes a DtoLoopUpdateRquest, which has one known field here. Example: IsUserNotice
        /// = true with no extension data gives the two bytes 0x08 0x01, that is the tag (1 &lt;&lt;
        /// 3 | 0) followed by the varint 1. False gives 0x08 0x00.
        /// </summary>
        private static void Write(Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdateRquest request, ProtoBuf.ProtoWriter dest) {
            // Only the exact type is accepted. For any derived instance, the check hands off to
            // the library helper for an unexpected subtype instead of writing the fields listed
            // below.
            if(request.GetType() != typeof(Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdateRquest)) {
                ProtoBuf.Meta.TypeModel.ThrowUnexpectedSubtype(typeof(Com.Dorvilio.Model.McProtobufMessage.DtoLoopUpdateRquest), request.GetType());
            }
            // The field is written even when false, so the output carries an explicit value for
            // field 1 rather than leaving it absent.
            bool tmp0 = request.IsUserNotice;
            // WireType.Variant is protobuf-net's name for the varint wire type, the encoding used
            // for booleans. The header must be written before the value it describes.
            ProtoBuf.ProtoWriter.WriteFieldHeader(1, ProtoBuf.WireType.Variant, dest);
            ProtoBuf.ProtoWriter.WriteBoolean(tmp0, dest);
            // Extension data the request holds, if any, is appended after the known field, so
            // unknown fields picked up when the request was read go back out with it.
            ProtoBuf.ProtoWriter.AppendExtensionData(request, dest);
        }
    }
}
