/*
 * Converts several message types to and from the protobuf wire format by driving protobuf-net's
 * ProtoReader and ProtoWriter directly, as static Read and Write overloads on a custom TypeModel.
 * Each Read loops over field headers until ReadFieldHeader returns zero, creating the target
 * object on the first field it sees (or at the end if none came) and registering every new object
 * with NoteObject. Unknown field numbers are kept as extension data. Each Write rejects subtypes,
 * emits the known fields in ascending field-number order, and ends by appending that extension
 * data so unknown fields survive a read-then-write round trip. DtoLoopUpdate's writer nests other
 * messages as length-prefixed sub-items through the other Write overloads.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;
using ProtoBuf.Meta;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace Com.Dorvilio
{
    public sealed partial class ProtobufSerializer : ProtoBuf.Meta.TypeModel
    {
        /// <summary>
        /// Fills obj from the reader, or builds a new DtoItemPrice when obj is null, and returns
        /// the instance it filled. When obj is passed in, fields absent from the stream keep
        /// whatever value obj already held, because a property is only assigned when its field
        /// number is read. A field that appears twice is assigned twice, so the later value wins.
        /// </summary>
        private static DtoItemPrice Read(DtoItemPrice obj, ProtoReader source)
        {
            int num;
            // ReadFieldHeader returns zero at the end of the current message or sub-item, which
            // ends the loop. Field numbers must be positive, so any header read here is at least
            // 1.
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        // The object is created only once a field is actually present, so a
                        // caller-supplied instance is reused as is. NoteObject registers the new
                        // instance with the reader before it is filled, so that reference tracking
                        // in the reader can resolve it.
                        if (((object)obj) == null)
                        {
                            DtoItemPrice newObj2 = new DtoItemPrice();
                            ProtoReader.NoteObject(newObj2, source);
                            obj = newObj2;
                        }
                        // Field 1 is read as a 32-bit integer; the cast on the next line changes
                        // nothing, since the value is already an int.
                        int ItemId = source.ReadInt32();
                        obj.ItemID = (int)ItemId;
                        break;
                    case 2:
                        if (((object)obj) == null)
                        {
                            DtoItemPrice newObj3 = new DtoItemPrice();
                            ProtoReader.NoteObject(newObj3, source);
                            obj = newObj3;
                        }
                        int Sell_Gold = source.ReadInt32();
                        obj.Sell_Gold = (int)Sell_Gold;
                        break;
                    case 3:
                        if (((object)obj) == null)
                        {
                            DtoItemPrice newObj4 = new DtoItemPrice();
                            ProtoReader.NoteObject(newObj4, source);
                            obj = newObj4;
                        }
                        int Sell_Intellect = source.ReadInt32();
                        obj.Sell_Intellect = (int)Sell_Intellect;
                        break;
                    case 4:
                        if (((object)obj) == null)
                        {
                            DtoItemPrice newObj5 = new DtoItemPrice();
                            ProtoReader.NoteObject(newObj5, source);
                            obj = newObj5;
                        }
                        // A null result from ReadString leaves the existing Sell_Extra untouched
                        // rather than clearing it.
                        string Sell_Extra = source.ReadString();
                        if (Sell_Extra != null)
                        {
                            obj.Sell_Extra = (string)Sell_Extra;
                        }
                        break;
                    case 5:
                        if (((object)obj) == null)
                        {
                            DtoItemPrice newObj6 = new DtoItemPrice();
                            ProtoReader.NoteObject(newObj6, source);
                            obj = newObj6;
                        }
                        int Price_Gold = source.ReadInt32();
                        obj.Price_Gold = (int)Price_Gold;
                        break;
                    case 6:
                        if (((object)obj) == null)
                        {
                            DtoItemPrice newObj7 = new DtoItemPrice();
                            ProtoReader.NoteObject(newObj7, source);
                            obj = newObj7;
                        }
                        int Price_Intellect = source.ReadInt32();
                        obj.Price_Intellect = (int)Price_Intellect;
                        break;
                    case 7:
                        if (((object)obj) == null)
                        {
                            DtoItemPrice newObj8 = new DtoItemPrice();
                            ProtoReader.NoteObject(newObj8, source);
                            obj = newObj8;
                        }
                        // Fields 7 and 8 are doubles, read as the fixed 64-bit encoding rather
                        // than as a varint like the integer fields.
                        double Sell_Off = source.ReadDouble();
                        obj.Sell_Off = (double)Sell_Off;
                        break;
                    case 8:
                        if (((object)obj) == null)
                        {
                            DtoItemPrice newObj9 = new DtoItemPrice();
                            ProtoReader.NoteObject(newObj9, source);
                            obj = newObj9;
                        }
                        double Price_Off = source.ReadDouble();
                        obj.Price_Off = (double)Price_Off;
                        break;
                    // Any field number other than 1 to 8 is copied into obj's extension data
                    // instead of being dropped, and it is written back later by
                    // AppendExtensionData in the matching writer.
                    default:
                        if (((object)obj) == null)
                        {
                            DtoItemPrice newObj10 = new DtoItemPrice();
                            ProtoReader.NoteObject(newObj10, source);
                            obj = newObj10;
                        }
                        source.AppendExtensionData(obj);
                        break;
                }
            }
            // An empty message produces no field headers at all, so this fallback still returns a
            // fresh, registered DtoItemPrice and the method never returns null.
            if (((object)obj) == null)
            {
                DtoItemPrice newObj11 = new DtoItemPrice();
                ProtoReader.NoteObject(newObj11, source);
                obj = newObj11;
            }
            return obj;
        }

        /// <summary>
        /// Writes a DtoJsonString as at most one length-delimited field followed by its stored
        /// extension data. obj must not be null, because GetType is called on it before anything
        /// else.
        /// </summary>
        private static void Write(DtoJsonString obj, ProtoWriter dest)
        {
            // Only the exact DtoJsonString type is accepted; an instance of a derived class makes
            // ThrowUnexpectedSubtype throw, because this writer only knows the base type's fields.
            if (((object)obj).GetType() != typeof(DtoJsonString))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(DtoJsonString), ((object)obj).GetType());
            }
            string StringValue = obj.StringValue;
            // A null StringValue writes no bytes at all, so on reading it comes back as absent and
            // the Read below leaves the property at its prior value.
            if (StringValue != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(StringValue, dest);
            }
            // Appends unknown fields that were captured on reading, after all the known fields.
            ProtoWriter.AppendExtensionData(obj, dest);
        }

        /// <summary>
        /// Mirrors the DtoJsonString writer. Field 1 sets StringValue, and any other field number
        /// goes to extension data. An empty message still yields a new instance, so the result is
        /// never null.
        /// </summary>
        private static DtoJsonString Read(DtoJsonString obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (((object)obj) == null)
                        {
                            DtoJsonString newObj2 = new DtoJsonString();
                            ProtoReader.NoteObject(newObj2, source);
                            obj = newObj2;
                        }
                        string StringValue = source.ReadString();
                        if (StringValue != null)
                        {
                            obj.StringValue = (string)StringValue;
                        }
                        break;
                    default:
                        if (((object)obj) == null)
                        {
                            DtoJsonString newObj3 = new DtoJsonString();
                            ProtoReader.NoteObject(newObj3, source);
                            obj = newObj3;
                        }
                        source.AppendExtensionData(obj);
                        break;
                }
            }
            if (((object)obj) == null)
            {
                DtoJsonString newObj4 = new DtoJsonString();
                ProtoReader.NoteObject(newObj4, source);
                obj = newObj4;
            }
            return obj;
        }

        /// <summary>
        /// Both integers are written even when they are zero, because there is no null or default
        /// check. For example, RoomId 5 and UserId 7 give the bytes 0x08 0x05 0x10 0x07, where 0x08
        /// is (1 &lt;&lt; 3) | 0 for field 1 as a varint and 0x10 is (2 &lt;&lt; 3) | 0 for field
        /// 2. A negative int takes ten bytes as a varint.
        /// </summary>
        private static void Write(DtoLeaveRoomInFight obj, ProtoWriter dest)
        {
            if (((object)obj).GetType() != typeof(DtoLeaveRoomInFight))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(DtoLeaveRoomInFight), ((object)obj).GetType());
            }
            int RoomId = obj.RoomId;
            ProtoWriter.WriteFieldHeader(1, WireType.Variant, dest);
            ProtoWriter.WriteInt32(RoomId, dest);
            int UserId = obj.UserId;
            ProtoWriter.WriteFieldHeader(2, WireType.Variant, dest);
            ProtoWriter.WriteInt32(UserId, dest);
            ProtoWriter.AppendExtensionData(obj, dest);
        }

        /// <summary>
        /// Reads RoomId from field 1 and UserId from field 2, keeping unknown fields as extension
        /// data. If either field is missing, that property keeps its prior value, or its default
        /// when the object is created here.
        /// </summary>
        private static DtoLeaveRoomInFight Read(DtoLeaveRoomInFight obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (((object)obj) == null)
                        {
                            DtoLeaveRoomInFight newObj2 = new DtoLeaveRoomInFight();
                            ProtoReader.NoteObject(newObj2, source);
                            obj = newObj2;
                        }
                        int RoomId = source.ReadInt32();
                        obj.RoomId = (int)RoomId;
                        break;
                    case 2:
                        if (((object)obj) == null)
                        {
                            DtoLeaveRoomInFight newObj3 = new DtoLeaveRoomInFight();
                            ProtoReader.NoteObject(newObj3, source);
                            obj = newObj3;
                        }
                        int UserId = source.ReadInt32();
                        obj.UserId = (int)UserId;
                        break;
                    default:
                        if (((object)obj) == null)
                        {
                            DtoLeaveRoomInFight newObj4 = new DtoLeaveRoomInFight();
                            ProtoReader.NoteObject(newObj4, source);
                            obj = newObj4;
                        }
                        source.AppendExtensionData(obj);
                        break;
                }
            }
            if (((object)obj) == null)
            {
                DtoLeaveRoomInFight newObj5 = new DtoLeaveRoomInFight();
                ProtoReader.NoteObject(newObj5, source);
                obj = newObj5;
            }
            return obj;
        }

        /// <summary>
        /// Writes the three strings as fields 1, 2 and 3, skipping each one that is null, then
        /// appends the extension data. An empty string is still written, as a header followed by a
        /// zero length.
        /// </summary>
        private static void Write(DtoLimitFreeMc obj, ProtoWriter dest)
        {
            if (((object)obj).GetType() != typeof(DtoLimitFreeMc))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(DtoLimitFreeMc), ((object)obj).GetType());
            }
            string McName = obj.McName;
            if (McName != null)
            {
                ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                ProtoWriter.WriteString(McName, dest);
            }
            string OverDate = obj.OverDate;
            if (OverDate != null)
            {
                ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                ProtoWriter.WriteString(OverDate, dest);
            }
            string Country = obj.Country;
            if (Country != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                ProtoWriter.WriteString(Country, dest);
            }
            ProtoWriter.AppendExtensionData(obj, dest);
        }

        /// <summary>
        /// Reads the three string fields by number in any order the stream gives. A null string
        /// from the reader never overwrites a value already on obj.
        /// </summary>
        private static DtoLimitFreeMc Read(DtoLimitFreeMc obj, ProtoReader source)
        {
            int num;
            while ((num = source.ReadFieldHeader()) > 0)
            {
                switch (num)
                {
                    case 1:
                        if (((object)obj) == null)
                        {
                            DtoLimitFreeMc newObj2 = new DtoLimitFreeMc();
                            ProtoReader.NoteObject(newObj2, source);
                            obj = newObj2;
                        }
                        string McName = source.ReadString();
                        if (McName != null)
                        {
                            obj.McName = (string)McName;
                        }
                        break;
                    case 2:
                        if (((object)obj) == null)
                        {
                            DtoLimitFreeMc newObj3 = new DtoLimitFreeMc();
                            ProtoReader.NoteObject(newObj3, source);
                            obj = newObj3;
                        }
                        string OverDate = source.ReadString();
                        if (OverDate != null)
                        {
                            obj.OverDate = (string)OverDate;
                        }
                        break;
                    case 3:
                        if (((object)obj) == null)
                        {
                            DtoLimitFreeMc newObj4 = new DtoLimitFreeMc();
                            ProtoReader.NoteObject(newObj4, source);
                            obj = newObj4;
                        }
                        string Country = source.ReadString();
                        if (Country != null)
                        {
                            obj.Country = (string)Country;
                        }
                        break;
                    default:
                        if (((object)obj) == null)
                        {
                            DtoLimitFreeMc newObj5 = new DtoLimitFreeMc();
                            ProtoReader.NoteObject(newObj5, source);
                            obj = newObj5;
                        }
                        source.AppendExtensionData(obj);
                        break;
                }
            }
            if (((object)obj) == null)
            {
                DtoLimitFreeMc newObj6 = new DtoLimitFreeMc();
                ProtoReader.NoteObject(newObj6, source);
                obj = newObj6;
            }
            return obj;
        }

        /// <summary>
        /// Serializes the DtoLoopUpdate aggregate with field numbers 1 through 27 in order. List
        /// properties become repeated fields, with one header per element, and single nested
        /// messages become one length-delimited field each. Null properties are skipped. The two
        /// booleans are written unconditionally. obj must not be null, since GetType is called on
        /// it first.
        /// </summary>
        private static void Write(DtoLoopUpdate obj, ProtoWriter dest)
        {
            if (((object)obj).GetType() != typeof(DtoLoopUpdate))
            {
                TypeModel.ThrowUnexpectedSubtype(typeof(DtoLoopUpdate), ((object)obj).GetType());
            }
            List<DtoFriend> FriendData = obj.FriendData;
            // A null list and an empty list both write nothing, so a reader cannot tell them apart
            // on the wire.
            if (FriendData != null)
            {
                // List<T>.Enumerator throws InvalidOperationException if the list is changed while
                // this loop runs, so the lists must not be modified during a write.
                List<DtoFriend>.Enumerator enumerator = FriendData.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    // Each element gets its own field-1 header, so several friends become several
                    // separate field-1 entries rather than one packed block.
                    ProtoWriter.WriteFieldHeader(1, WireType.String, dest);
                    // StartSubItem opens a length-prefixed region for the nested message. The
                    // token has to be handed back to EndSubItem after the element's fields are
                    // written, so that the writer can fill in the length; the three calls must
                    // stay in this order.
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    // The Write overload is chosen at compile time from the static type DtoFriend.
                    // Each element type used in this method therefore needs its own Write overload
                    // on this class.
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<DtoFriend> FriendApplyData = obj.FriendApplyData;
            if (FriendApplyData != null)
            {
                List<DtoFriend>.Enumerator enumerator = FriendApplyData.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(2, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            // A single nested message follows the same start, write, end pattern without a loop,
            // and writes nothing when it is null.
            DtoFightQueryResult FightQueryResult = obj.FightQueryResult;
            if (FightQueryResult != null)
            {
                ProtoWriter.WriteFieldHeader(3, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(FightQueryResult, dest);
                Write(FightQueryResult, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            List<DtoTaskDay> TaskDayData = obj.TaskDayData;
            if (TaskDayData != null)
            {
                List<DtoTaskDay>.Enumerator enumerator = TaskDayData.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(4, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<DtoMail> MailData = obj.MailData;
            if (MailData != null)
            {
                List<DtoMail>.Enumerator enumerator = MailData.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(5, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            DtoUserExtend UserExtend = obj.UserExtend;
            if (UserExtend != null)
            {
                ProtoWriter.WriteFieldHeader(6, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(UserExtend, dest);
                Write(UserExtend, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            DtoRuntimeNotice RuntimeNotice = obj.RuntimeNotice;
            if (RuntimeNotice != null)
            {
                ProtoWriter.WriteFieldHeader(7, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(RuntimeNotice, dest);
                Write(RuntimeNotice, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            // FriendRecommend has the same element type as fields 1 and 2. Only the field number,
            // 8 here, keeps the three friend lists apart on the wire.
            List<DtoFriend> FriendRecommend = obj.FriendRecommend;
            if (FriendRecommend != null)
            {
                List<DtoFriend>.Enumerator enumerator = FriendRecommend.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(8, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            DtoBillboardWorldSelf BillboardWorldSelf = obj.BillboardWorldSelf;
            if (BillboardWorldSelf != null)
            {
                ProtoWriter.WriteFieldHeader(9, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(BillboardWorldSelf, dest);
                Write(BillboardWorldSelf, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            // Each fight record is written under field 10, one sub-item per element, in list
            // order.
            List<DtoFightRecord> FightHistroy = obj.FightHistroy;
            if (FightHistroy != null)
            {
                List<DtoFightRecord>.Enumerator enumerator = FightHistroy.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(10, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<DtoUserItem> UserItems = obj.UserItems;
            if (UserItems != null)
            {
                List<DtoUserItem>.Enumerator enumerator = UserItems.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(11, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<DtoLimitFreeMc> LimitFreeMcList = obj.LimitFreeMcList;
            if (LimitFreeMcList != null)
            {
                List<DtoLimitFreeMc>.Enumerator enumerator = LimitFreeMcList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(12, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    // Each entry is encoded by the DtoLimitFreeMc writer shown above, inside its
                    // own length-prefixed sub-item.
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<DtoSeenGoods> GetGoodsList = obj.GetGoodsList;
            if (GetGoodsList != null)
            {
                List<DtoSeenGoods>.Enumerator enumerator = GetGoodsList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(13, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<Dto_PayPlatformSwitch> PayPlatformSwitchList = obj.PayPlatformSwitchList;
            if (PayPlatformSwitchList != null)
            {
                List<Dto_PayPlatformSwitch>.Enumerator enumerator = PayPlatformSwitchList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(14, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            // isIOSReviewing is written even when it is false. Field 15 as a varint has the header
            // (15 << 3) | 0 = 120, which fits in one byte, so this costs two bytes on every write.
            bool isIOSReviewing = obj.isIOSReviewing;
            ProtoWriter.WriteFieldHeader(15, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(isIOSReviewing, dest);
            Dto_Tips Tips = obj.Tips;
            if (Tips != null)
            {
                // From field 16 on, a length-delimited header is (16 << 3) | 2 = 130 or more,
                // which is above 127, so these headers take two varint bytes instead of one.
                ProtoWriter.WriteFieldHeader(16, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(Tips, dest);
                Write(Tips, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            List<DtoDailyQuest> DailyQuestFinishList = obj.DailyQuestFinishList;
            if (DailyQuestFinishList != null)
            {
                List<DtoDailyQuest>.Enumerator enumerator = DailyQuestFinishList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(17, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<DtoQuestInfo> FlashQuestFinishList = obj.FlashQuestFinishList;
            if (FlashQuestFinishList != null)
            {
                List<DtoQuestInfo>.Enumerator enumerator = FlashQuestFinishList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(18, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<DtoMcGrowUpInfo> GrowUpQuestAboutMcList = obj.GrowUpQuestAboutMcList;
            if (GrowUpQuestAboutMcList != null)
            {
                List<DtoMcGrowUpInfo>.Enumerator enumerator = GrowUpQuestAboutMcList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(19, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<DtoGrowUpReachLevelInfo> GrowUpQuestReachLevel = obj.GrowUpQuestReachLevel;
            if (GrowUpQuestReachLevel != null)
            {
                List<DtoGrowUpReachLevelInfo>.Enumerator enumerator = GrowUpQuestReachLevel.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(20, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<DtoActivityInfo> ActivityInfoList = obj.ActivityInfoList;
            if (ActivityInfoList != null)
            {
                List<DtoActivityInfo>.Enumerator enumerator = ActivityInfoList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(21, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            DtoSystemMailList SystemMailList = obj.SystemMailList;
            if (SystemMailList != null)
            {
                ProtoWriter.WriteFieldHeader(22, WireType.String, dest);
                SubItemToken token = ProtoWriter.StartSubItem(SystemMailList, dest);
                Write(SystemMailList, dest);
                ProtoWriter.EndSubItem(token, dest);
            }
            // BeenLifeFirstPay is always written as field 23, in the same way as isIOSReviewing,
            // with true encoded as 1 and false as 0.
            bool BeenLifeFirstPay = obj.BeenLifeFirstPay;
            ProtoWriter.WriteFieldHeader(23, WireType.Variant, dest);
            ProtoWriter.WriteBoolean(BeenLifeFirstPay, dest);
            // Each item price becomes a field-24 sub-item. Its header is (24 << 3) | 2 = 194,
            // encoded as the varint bytes 0xC2 0x01. The nested fields are laid out by the
            // DtoItemPrice writer, and the DtoItemPrice Read above decodes them.
            List<DtoItemPrice> ItemPriceList = obj.ItemPriceList;
            if (ItemPriceList != null)
            {
                List<DtoItemPrice>.Enumerator enumerator = ItemPriceList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(24, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            // OwnMcList and OwnHeadList share the element type DtoOwnInvisibleItem. Only their
            // field numbers, 25 and 27, keep the two lists apart, so swapping those numbers would
            // mix the lists up on reading.
            List<DtoOwnInvisibleItem> OwnMcList = obj.OwnMcList;
            if (OwnMcList != null)
            {
                List<DtoOwnInvisibleItem>.Enumerator enumerator = OwnMcList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(25, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            // Skin entries go out as field 26, between the two DtoOwnInvisibleItem lists.
            List<DtoOwnMcSkinItem> OwnMcSkinList = obj.OwnMcSkinList;
            if (OwnMcSkinList != null)
            {
                List<DtoOwnMcSkinItem>.Enumerator enumerator = OwnMcSkinList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(26, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            List<DtoOwnInvisibleItem> OwnHeadList = obj.OwnHeadList;
            if (OwnHeadList != null)
            {
                List<DtoOwnInvisibleItem>.Enumerator enumerator = OwnHeadList.GetEnumerator();
                while (enumerator.MoveNext())
                {
                    ProtoWriter.WriteFieldHeader(27, WireType.String, dest);
                    SubItemToken token = ProtoWriter.StartSubItem(enumerator.Current, dest);
                    Write(enumerator.Current, dest);
                    ProtoWriter.EndSubItem(token, dest);
                }
            }
            // Extension data comes last, after field 27, so unknown fields captured on reading are
            // re-emitted after all the known ones.
            ProtoWriter.AppendExtensionData(obj, dest);
        }
    }
}
