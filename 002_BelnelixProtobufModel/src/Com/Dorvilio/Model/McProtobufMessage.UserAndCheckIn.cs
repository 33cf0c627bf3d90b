/*
 * Defines protobuf-net message contracts, nested in McProtobufMessage, for user, check-in, friend,
 * mail and update traffic; each class maps properties to wire tag numbers through ProtoMember, and
 * the serializer reads and writes them by those numbers, not by name or declaration order. Single
 * values go through a private field with a get/set pair, while repeated members expose a
 * getter-only list that the serializer fills by adding elements. Some classes embed others by
 * type: DtoEnterGame carries a DtoResp_UserInfoStatistics, which in turn carries a list of
 * DtoResp_UserMcStat. Most classes route IExtensible.GetExtensionObject to a private slot where
 * protobuf-net keeps fields whose tags the class does not declare.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Com.Dorvilio.Model
{
    public partial class McProtobufMessage : IExtensible
    {
        public partial class DtoEnterGame : IExtensible
        {
            /// <summary>
            /// Repeated string on tag 10: each element goes on the wire as its own length-prefixed
            /// entry, since strings cannot be packed. With no setter, protobuf-net fetches this
            /// list and adds each received string to it, so deserializing into an instance whose
            /// list already holds items appends rather than replaces.
            /// </summary>
            [ProtoMember(10, Name = @"NationalityList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<string> NationalityList
            {
                get { return _NationalityList; }
            }

        
            /// <summary>
            /// Required nested message on tag 11. IsRequired makes protobuf-net write the member
            /// even when it holds its default, and the tag number, not the Name text, identifies it
            /// on the wire: renaming the property keeps compatibility, changing 11 does not.
            /// </summary>
            [ProtoMember(11, IsRequired = true, Name = @"UserInfoStatistics", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoResp_UserInfoStatistics UserInfoStatistics
            {
                get { return _UserInfoStatistics; }
                // The setter swaps the whole nested object, so code still holding the old
                // reference keeps seeing the old statistics.
                set { _UserInfoStatistics = value; }
            }

            /// <summary>
            /// Tag 12 list of DtoMcInfo: each element is written as a separate length-delimited
            /// sub-message, and on read each one is deserialized and appended to the list the
            /// getter returns.
            /// </summary>
            [ProtoMember(12, Name = @"McInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoMcInfo> McInfos
            {
                get { return _McInfos; }
            }
        
            /// <summary>
            /// OwnedMcList and NationalityList have the same string-list shape but different tags
            /// (13 and 10), so a string sent on one never lands in the other.
            /// </summary>
            [ProtoMember(13, Name = @"OwnedMcList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<string> OwnedMcList
            {
                get { return _OwnedMcList; }
            }
        
            /// <summary>
            /// Tag 14 here, while DtoLoopUpdate carries a list of the same element type on tag 12;
            /// tag numbers are scoped to each message, so the same type may sit on different tags
            /// in different contracts.
            /// </summary>
            [ProtoMember(14, Name = @"LimitFreeMcList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoLimitFreeMc> LimitFreeMcList
            {
                get { return _LimitFreeMcList; }
            }
        
            /// <summary>
            /// An empty list writes nothing at all, so a receiver cannot tell an empty UserItems
            /// from one that was never sent.
            /// </summary>
            [ProtoMember(15, Name = @"UserItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoUserItem> UserItems
            {
                get { return _UserItems; }
            }
        
            /// <summary>
            /// Tag 16 is the first tag in this class whose field key needs two bytes: the key is
            /// (16 &lt;&lt; 3) | 2 = 130, written as the varint 0x82 0x01, whereas tags up to 15
            /// fit in one byte.
            /// </summary>
            [ProtoMember(16, IsRequired = true, Name = @"CustomFormulaFreeCountContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoCustomFormulaFreeContent CustomFormulaFreeCountContent
            {
                get { return _CustomFormulaFreeCountContent; }
                set { _CustomFormulaFreeCountContent = value; }
            }
            /// <summary>
            /// Hands protobuf-net the slot for unknown fields; with createIfMissing false it
            /// returns null when none has been read, and with true it allocates the slot on demand
            /// so those fields can be stored and written back out.
            /// </summary>
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoCheckInReward")]
        public partial class DtoCheckInReward : IExtensible
        {
            /// <summary>
            /// Seven required strings on tags 1 to 7, one per property. Each string travels as a
            /// key byte, a varint length and its UTF-8 bytes, so a five-character ASCII value such
            /// as "abcde" takes 1 + 1 + 5 = 7 bytes.
            /// </summary>
            private string _First;
            /// <summary>
            /// The Name text is not sent; only tag 1 identifies First on the wire.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name = @"First", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string First
            {
                get { return _First; }
                set { _First = value; }
            }
            private string _Second;
            [ProtoMember(2, IsRequired = true, Name = @"Second", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Second
            {
                get { return _Second; }
                set { _Second = value; }
            }
            private string _Third;
            [ProtoMember(3, IsRequired = true, Name = @"Third", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Third
            {
                get { return _Third; }
                set { _Third = value; }
            }
            private string _Fourth;
            /// <summary>
            /// Every tag here is below 16, so each field key is one byte; Fourth's key is (4
            /// &lt;&lt; 3) | 2 = 34.
            /// </summary>
            [ProtoMember(4, IsRequired = true, Name = @"Fourth", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Fourth
            {
                get { return _Fourth; }
                set { _Fourth = value; }
            }
            private string _Fifth;
            [ProtoMember(5, IsRequired = true, Name = @"Fifth", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Fifth
            {
                get { return _Fifth; }
                set { _Fifth = value; }
            }
            private string _Sixth;
            [ProtoMember(6, IsRequired = true, Name = @"Sixth", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Sixth
            {
                get { return _Sixth; }
                set { _Sixth = value; }
            }
            /// <summary>
            /// Adding a member needs a fresh tag number; reusing any of 1 to 7 would make older and
            /// newer readers put the value in different properties.
            /// </summary>
            private string _Seventh;
            [ProtoMember(7, IsRequired = true, Name = @"Seventh", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Seventh
            {
                get { return _Seventh; }
                set { _Seventh = value; }
            }
            /// <summary>
            /// Stays null until the serializer asks for it with createIfMissing true, which happens
            /// when a field with an undeclared tag is read.
            /// </summary>
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoCheckInStatus")]
        public partial class DtoCheckInStatus : IExtensible
        {
            /// <summary>
            /// LastChinkIn is written with TwosComplement, the plain protobuf varint: non-negative
            /// values take one to five bytes, but any negative value is sign-extended to 64 bits
            /// and takes ten.
            /// </summary>
            private int _LastChinkIn;
            [ProtoMember(1, IsRequired = true, Name = @"LastChinkIn", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int LastChinkIn
            {
                get { return _LastChinkIn; }
                set { _LastChinkIn = value; }
            }
            private int _CheckInCount;
            /// <summary>
            /// A CheckInCount of 3 is written as key 0x10, that is (2 &lt;&lt; 3) | 0, followed by
            /// 0x03; because the member is required, a count of 0 still costs the two bytes 0x10
            /// 0x00.
            /// </summary>
            [ProtoMember(2, IsRequired = true, Name = @"CheckInCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int CheckInCount
            {
                get { return _CheckInCount; }
                set { _CheckInCount = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoResp_OtherUserQuery")]
        public partial class DtoResp_OtherUserQuery : IExtensible
        {
            /// <summary>
            /// A bool travels as a varint 0 or 1, so with the member required, false is still
            /// written as 0x08 0x00.
            /// </summary>
            private bool _IsGetGuideAward;
            [ProtoMember(1, IsRequired = true, Name = @"IsGetGuideAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool IsGetGuideAward
            {
                get { return _IsGetGuideAward; }
                set { _IsGetGuideAward = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoClassiscAward")]
        public partial class DtoClassiscAward : IExtensible
        {
            /// <summary>
            /// Pairs one string on tag 1 with three int amounts on tags 2 to 4; nothing in the
            /// class links or checks the amounts against each other.
            /// </summary>
            private string _McName;
            [ProtoMember(1, IsRequired = true, Name = @"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            private int _StaminaSpend;
            /// <summary>
            /// A StaminaSpend of -5 would take ten payload bytes under TwosComplement, whereas 5
            /// takes one.
            /// </summary>
            [ProtoMember(2, IsRequired = true, Name = @"StaminaSpend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int StaminaSpend
            {
                get { return _StaminaSpend; }
                set { _StaminaSpend = value; }
            }
            private int _GoldReward;
            /// <summary>
            /// A GoldReward of 300 takes two varint bytes: 300 is 0x12C, written low seven bits
            /// first as 0xAC, then 0x02.
            /// </summary>
            [ProtoMember(3, IsRequired = true, Name = @"GoldReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int GoldReward
            {
                get { return _GoldReward; }
                set { _GoldReward = value; }
            }
            private int _IntellectReward;
            [ProtoMember(4, IsRequired = true, Name = @"IntellectReward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int IntellectReward
            {
                get { return _IntellectReward; }
                set { _IntellectReward = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoResp_UserInfoStatistics")]
        public partial class DtoResp_UserInfoStatistics : IExtensible
        {
            /// <summary>
            /// DtoEnterGame embeds this whole message on its tag 11.
            /// </summary>
            private string _UserName;
            [ProtoMember(1, IsRequired = true, Name = @"UserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string UserName
            {
                get { return _UserName; }
                set { _UserName = value; }
            }
            /// <summary>
            /// LevelSocre is an int on tag 2 while Level on tag 3 is a string; they travel
            /// independently and nothing in this class keeps them consistent.
            /// </summary>
            private int _LevelSocre;
            [ProtoMember(2, IsRequired = true, Name = @"LevelSocre", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int LevelSocre
            {
                get { return _LevelSocre; }
                set { _LevelSocre = value; }
            }
            private string _Level;
            [ProtoMember(3, IsRequired = true, Name = @"Level", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Level
            {
                get { return _Level; }
                set { _Level = value; }
            }
		
            /// <summary>
            /// readonly fixes the list reference for the object's life: items can be added, removed
            /// or cleared, but no new list can be assigned, and the list is never null.
            /// </summary>
            private readonly List<McProtobufMessage.DtoResp_UserMcStat> _UserMcStatList = new List<McProtobufMessage.DtoResp_UserMcStat>();
            /// <summary>
            /// Tag 4 repeated DtoResp_UserMcStat; elements are appended in the order they appear on
            /// the wire, so their order is kept across a round trip.
            /// </summary>
            [ProtoMember(4, Name = @"UserMcStatList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoResp_UserMcStat> UserMcStatList
            {
                get { return _UserMcStatList; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoEmailSubmit")]
        public partial class DtoEmailSubmit : IExtensible
        {
            /// <summary>
            /// Email is carried as a raw UTF-8 string; the contract does no format checking, so
            /// whatever text is set is sent unchanged.
            /// </summary>
            private string _Email;
            [ProtoMember(1, IsRequired = true, Name = @"Email", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Email
            {
                get { return _Email; }
                set { _Email = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoUserSubmit")]
        public partial class DtoUserSubmit : IExtensible
        {
            /// <summary>
            /// SexText is a string rather than an enum, so the receiver gets whatever text was set,
            /// with no fixed set of values.
            /// </summary>
            private string _SexText;
            [ProtoMember(1, IsRequired = true, Name = @"SexText", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SexText
            {
                get { return _SexText; }
                set { _SexText = value; }
            }
            /// <summary>
            /// Ages from 0 to 127 fit one payload byte, so an Age of 30 is written as 0x10 0x1E.
            /// </summary>
            private int _Age;
            [ProtoMember(2, IsRequired = true, Name = @"Age", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Age
            {
                get { return _Age; }
                set { _Age = value; }
            }
            /// <summary>
            /// Nationality is tag 3 here but tag 1 in DtoReq_NationalitySubmit, so the two messages
            /// are not interchangeable: bytes from the latter read as this class would put the
            /// value into SexText.
            /// </summary>
            private string _Nationality;
            [ProtoMember(3, IsRequired = true, Name = @"Nationality", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Nationality
            {
                get { return _Nationality; }
                set { _Nationality = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoJsonString")]
        public partial class DtoJsonString : IExtensible
        {
            /// <summary>
            /// The serializer treats StringValue as an ordinary protobuf string; any JSON inside is
            /// neither parsed nor validated here, only UTF-8 encoded and length-prefixed.
            /// </summary>
            private string _StringValue;
            [ProtoMember(1, IsRequired = true, Name = @"StringValue", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string StringValue
            {
                get { return _StringValue; }
                set { _StringValue = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoDeleteFriend")]
        public partial class DtoDeleteFriend : IExtensible
        {
            /// <summary>
            /// The friend is identified only by this nickname text on tag 1; the message carries no
            /// other field.
            /// </summary>
            private string _TargetNickName;
            [ProtoMember(1, IsRequired = true, Name = @"TargetNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string TargetNickName
            {
                get { return _TargetNickName; }
                set { _TargetNickName = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoNickNameSubmit")]
        public partial class DtoNickNameSubmit : IExtensible
        {
            /// <summary>
            /// An empty NewNickName is still written, as key 0x0A followed by length 0x00.
            /// </summary>
            private string _NewNickName;
            [ProtoMember(1, IsRequired = true, Name = @"NewNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string NewNickName
            {
                get { return _NewNickName; }
                set { _NewNickName = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoReq_NationalitySubmit")]
        public partial class DtoReq_NationalitySubmit : IExtensible
        {
            private string _Nationality;
            [ProtoMember(1, IsRequired = true, Name = @"Nationality", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Nationality
            {
                get { return _Nationality; }
                set { _Nationality = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoGameStatus")]
        public partial class DtoGameStatus : IExtensible
        {
            /// <summary>
            /// Key is the only field, so a DtoGameStatus carries just this one string.
            /// </summary>
            private string _Key;
            [ProtoMember(1, IsRequired = true, Name = @"Key", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Key
            {
                get { return _Key; }
                set { _Key = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoLoopUpdate")]
        public partial class DtoLoopUpdate : IExtensible
        {
            /// <summary>
            /// Backing fields for the single-value members are declared together here, while each
            /// list field sits next to its property; placement has no effect on the wire, where
            /// only tags 1 to 27 count.
            /// </summary>
            private McProtobufMessage.DtoFightQueryResult _FightQueryResult;
            private McProtobufMessage.DtoUserExtend _UserExtend;
            private McProtobufMessage.DtoRuntimeNotice _RuntimeNotice;
            private McProtobufMessage.DtoBillboardWorldSelf _BillboardWorldSelf;
            /// <summary>
            /// This field and _BeenLifeFirstPay default to false, and because their members are
            /// required, false is still written on every serialization.
            /// </summary>
            private bool _isIOSReviewing;
            private McProtobufMessage.Dto_Tips _Tips;
            private McProtobufMessage.DtoSystemMailList _SystemMailList;
            private bool _BeenLifeFirstPay;
            /// <summary>
            /// FriendData, FriendApplyData and FriendRecommend (tags 1, 2 and 8) share the
            /// DtoFriend element type; the tag alone decides which list a received entry is
            /// appended to.
            /// </summary>
            private readonly List<McProtobufMessage.DtoFriend> _FriendData = new List<McProtobufMessage.DtoFriend>();
            [ProtoMember(1, Name = @"FriendData", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoFriend> FriendData
            {
                get { return _FriendData; }
            }
        
            private readonly List<McProtobufMessage.DtoFriend> _FriendApplyData = new List<McProtobufMessage.DtoFriend>();
            [ProtoMember(2, Name = @"FriendApplyData", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoFriend> FriendApplyData
            {
                get { return _FriendApplyData; }
            }
        
            /// <summary>
            /// protobuf-net writes members in ascending tag order, so this required sub-message
            /// sits between FriendApplyData and TaskDayData on the wire.
            /// </summary>
            [ProtoMember(3, IsRequired = true, Name = @"FightQueryResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoFightQueryResult FightQueryResult
            {
                get { return _FightQueryResult; }
                set { _FightQueryResult = value; }
            }
            private readonly List<McProtobufMessage.DtoTaskDay> _TaskDayData = new List<McProtobufMessage.DtoTaskDay>();
            [ProtoMember(4, Name = @"TaskDayData", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoTaskDay> TaskDayData
            {
                get { return _TaskDayData; }
            }
        
            /// <summary>
            /// Every list in this class is getter-only and readonly, so deserializing into an
            /// existing DtoLoopUpdate appends to all of them; a reused instance needs its lists
            /// cleared first, or friends, mails and other entries pile up.
            /// </summary>
            private readonly List<McProtobufMessage.DtoMail> _MailData = new List<McProtobufMessage.DtoMail>();
            [ProtoMember(5, Name = @"MailData", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoMail> MailData
            {
                get { return _MailData; }
            }
        
            [ProtoMember(6, IsRequired = true, Name = @"UserExtend", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoUserExtend UserExtend
            {
                get { return _UserExtend; }
                set { _UserExtend = value; }
            }

            [ProtoMember(7, IsRequired = true, Name = @"RuntimeNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoRuntimeNotice RuntimeNotice
            {
                get { return _RuntimeNotice; }
                set { _RuntimeNotice = value; }
            }
            private readonly List<McProtobufMessage.DtoFriend> _FriendRecommend = new List<McProtobufMessage.DtoFriend>();
            [ProtoMember(8, Name = @"FriendRecommend", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoFriend> FriendRecommend
            {
                get { return _FriendRecommend; }
            }

            /// <summary>
            /// A single required sub-message on tag 9, changed only by replacing the reference.
            /// </summary>
            [ProtoMember(9, IsRequired = true, Name = @"BillboardWorldSelf", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoBillboardWorldSelf BillboardWorldSelf
            {
                get { return _BillboardWorldSelf; }
                set { _BillboardWorldSelf = value; }
            }
            /// <summary>
            /// Tag 10 list of DtoFightRecord; records keep the order in which they were written.
            /// </summary>
            private readonly List<McProtobufMessage.DtoFightRecord> _FightHistroy = new List<McProtobufMessage.DtoFightRecord>();
            [ProtoMember(10, Name = @"FightHistroy", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoFightRecord> FightHistroy
            {
                get { return _FightHistroy; }
            }
        
            /// <summary>
            /// Uses the same DtoUserItem element type that DtoEnterGame sends on tag 15, but the
            /// two lists are separate objects on separate messages.
            /// </summary>
            private readonly List<McProtobufMessage.DtoUserItem> _UserItems = new List<McProtobufMessage.DtoUserItem>();
            [ProtoMember(11, Name = @"UserItems", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoUserItem> UserItems
            {
                get { return _UserItems; }
            }
        
            private readonly List<McProtobufMessage.DtoLimitFreeMc> _LimitFreeMcList = new List<McProtobufMessage.DtoLimitFreeMc>();
            [ProtoMember(12, Name = @"LimitFreeMcList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoLimitFreeMc> LimitFreeMcList
            {
                get { return _LimitFreeMcList; }
            }
        
            private readonly List<McProtobufMessage.DtoSeenGoods> _GetGoodsList = new List<McProtobufMessage.DtoSeenGoods>();
            [ProtoMember(13, Name = @"GetGoodsList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoSeenGoods> GetGoodsList
            {
                get { return _GetGoodsList; }
            }
        
            private readonly List<McProtobufMessage.Dto_PayPlatformSwitch> _PayPlatformSwitchList = new List<McProtobufMessage.Dto_PayPlatformSwitch>();
            [ProtoMember(14, Name = @"PayPlatformSwitchList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.Dto_PayPlatformSwitch> PayPlatformSwitchList
            {
                get { return _PayPlatformSwitchList; }
            }
        
            /// <summary>
            /// Tag 15 is the highest tag with a one-byte key: (15 &lt;&lt; 3) | 0 = 120, so true is
            /// written as 0x78 0x01.
            /// </summary>
            [ProtoMember(15, IsRequired = true, Name = @"isIOSReviewing", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool isIOSReviewing
            {
                get { return _isIOSReviewing; }
                set { _isIOSReviewing = value; }
            }
            /// <summary>
            /// Tips on tag 16 and every later member need a two-byte field key.
            /// </summary>
            [ProtoMember(16, IsRequired = true, Name = @"Tips", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.Dto_Tips Tips
            {
                get { return _Tips; }
                set { _Tips = value; }
            }
            /// <summary>
            /// Each element of a repeated member repeats its key, (17 &lt;&lt; 3) | 2 = 138 or 0x8A
            /// 0x01 here, so a list of ten quests spends 20 bytes on keys alone.
            /// </summary>
            private readonly List<McProtobufMessage.DtoDailyQuest> _DailyQuestFinishList = new List<McProtobufMessage.DtoDailyQuest>();
            [ProtoMember(17, Name = @"DailyQuestFinishList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoDailyQuest> DailyQuestFinishList
            {
                get { return _DailyQuestFinishList; }
            }
        
            private readonly List<McProtobufMessage.DtoQuestInfo> _FlashQuestFinishList = new List<McProtobufMessage.DtoQuestInfo>();
            [ProtoMember(18, Name = @"FlashQuestFinishList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoQuestInfo> FlashQuestFinishList
            {
                get { return _FlashQuestFinishList; }
            }
        
            /// <summary>
            /// GrowUpQuestAboutMcList and GrowUpQuestReachLevel (tags 19 and 20) hold different
            /// element types, so entries cannot be moved from one to the other without conversion.
            /// </summary>
            private readonly List<McProtobufMessage.DtoMcGrowUpInfo> _GrowUpQuestAboutMcList = new List<McProtobufMessage.DtoMcGrowUpInfo>();
            [ProtoMember(19, Name = @"GrowUpQuestAboutMcList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoMcGrowUpInfo> GrowUpQuestAboutMcList
            {
                get { return _GrowUpQuestAboutMcList; }
            }
        
            private readonly List<McProtobufMessage.DtoGrowUpReachLevelInfo> _GrowUpQuestReachLevel = new List<McProtobufMessage.DtoGrowUpReachLevelInfo>();
            [ProtoMember(20, Name = @"GrowUpQuestReachLevel", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoGrowUpReachLevelInfo> GrowUpQuestReachLevel
            {
                get { return _GrowUpQuestReachLevel; }
            }
        
            private readonly List<McProtobufMessage.DtoActivityInfo> _ActivityInfoList = new List<McProtobufMessage.DtoActivityInfo>();
            [ProtoMember(21, Name = @"ActivityInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoActivityInfo> ActivityInfoList
            {
                get { return _ActivityInfoList; }
            }
        
            [ProtoMember(22, IsRequired = true, Name = @"SystemMailList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoSystemMailList SystemMailList
            {
                get { return _SystemMailList; }
                set { _SystemMailList = value; }
            }
            /// <summary>
            /// BeenLifeFirstPay on tag 23 is written as key 0xB8 0x01, since (23 &lt;&lt; 3) | 0 =
            /// 184, followed by 0x00 or 0x01.
            /// </summary>
            [ProtoMember(23, IsRequired = true, Name = @"BeenLifeFirstPay", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool BeenLifeFirstPay
            {
                get { return _BeenLifeFirstPay; }
                set { _BeenLifeFirstPay = value; }
            }
            private readonly List<McProtobufMessage.DtoItemPrice> _ItemPriceList = new List<McProtobufMessage.DtoItemPrice>();
            [ProtoMember(24, Name = @"ItemPriceList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoItemPrice> ItemPriceList
            {
                get { return _ItemPriceList; }
            }
        
            /// <summary>
            /// OwnMcList and OwnHeadList (tags 25 and 27) share the DtoOwnInvisibleItem element
            /// type, while OwnMcSkinList between them uses DtoOwnMcSkinItem; only the tag separates
            /// the two same-typed lists.
            /// </summary>
            private readonly List<McProtobufMessage.DtoOwnInvisibleItem> _OwnMcList = new List<McProtobufMessage.DtoOwnInvisibleItem>();
            [ProtoMember(25, Name = @"OwnMcList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoOwnInvisibleItem> OwnMcList
            {
                get { return _OwnMcList; }
            }
        
            private readonly List<McProtobufMessage.DtoOwnMcSkinItem> _OwnMcSkinList = new List<McProtobufMessage.DtoOwnMcSkinItem>();
            [ProtoMember(26, Name = @"OwnMcSkinList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoOwnMcSkinItem> OwnMcSkinList
            {
                get { return _OwnMcSkinList; }
            }
        
            private readonly List<McProtobufMessage.DtoOwnInvisibleItem> _OwnHeadList = new List<McProtobufMessage.DtoOwnInvisibleItem>();
            [ProtoMember(27, Name = @"OwnHeadList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoOwnInvisibleItem> OwnHeadList
            {
                get { return _OwnHeadList; }
            }
            /// <summary>
            /// Holds any field whose tag falls outside 1 to 27, so extra fields from a newer sender
            /// survive a read and rewrite through this class.
            /// </summary>
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoUserLevelInfo")]
        public partial class DtoUserLevelInfo : IExtensible
        {
            /// <summary>
            /// The enum goes on the wire as its underlying integer in a varint, and the receiver
            /// maps the number back to a UserLevelType member; renumbering the enum changes what an
            /// already stored value means.
            /// </summary>
            private McProtobufMessage.UserLevelType _UserLevelType;
            [ProtoMember(1, IsRequired = true, Name = @"UserLevelType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public McProtobufMessage.UserLevelType UserLevelType
            {
                get { return _UserLevelType; }
                set { _UserLevelType = value; }
            }
            /// <summary>
            /// UserLevelScore is independent of UserLevelType; nothing in this class derives one
            /// from the other or checks the pair.
            /// </summary>
            private int _UserLevelScore;
            [ProtoMember(2, IsRequired = true, Name = @"UserLevelScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserLevelScore
            {
                get { return _UserLevelScore; }
                set { _UserLevelScore = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
        
        [Serializable, ProtoContract(Name = @"DtoResp_MatePackage")]
        public partial class DtoResp_MatePackage : IExtensible
        {
            /// <summary>
            /// The class declares no ProtoMember, so it has no named fields, and an instance with
            /// nothing stored serializes to zero bytes.
            /// </summary>
            private IExtension extensionObject;
        }
    }
}
