/*
 * Declares protobuf-net wire contracts, nested in McProtobufMessage, for currencies, activity
 * kinds, room state, pay channels and messages covering admin notices, owned heads and skins,
 * item-use and item-sell updates, activity awards, admin duplicate checks, a ranking billboard,
 * intro flags, texture uploads and extra classic formulas. Each class keeps private backing fields
 * behind properties whose ProtoMember tag, not member name or order, identifies the field on the
 * wire. Wrapper messages hold repeated child messages in get-only lists that protobuf-net fills in
 * place during deserialization. Every class here implements IExtensible through one
 * extension-object field, so unknown tags read from newer peers are kept and written back on
 * re-serialization.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Com.Dorvilio.Model
{
    public partial class McProtobufMessage : ProtoBuf.IExtensible
    {

        /// <summary>
        /// The ProtoEnum values are what travel on the wire, so renumbering a member changes how
        /// stored or in-flight data decodes; Gold is 0, so an unset CurrencyType field reads as
        /// Gold.
        /// </summary>
        [ProtoContract(Name = @"CurrencyType")]
        public enum CurrencyType
        {

            [ProtoEnum(Name = @"Gold", Value = 0)]
            Gold = 0,

            [ProtoEnum(Name = @"Intellect", Value = 1)]
            Intellect = 1,

            [ProtoEnum(Name = @"Stamina", Value = 2)]
            Stamina = 2
        }

        /// <summary>
        /// Values run from 1 to 13 with no gaps, and no member is 0, so default(ActivityType), such
        /// as an unassigned field, matches no named member.
        /// </summary>
        [ProtoContract(Name = @"ActivityType")]
        public enum ActivityType
        {

            [ProtoEnum(Name = @"UnLockMc", Value = 1)]
            UnLockMc = 1,

            [ProtoEnum(Name = @"FinishMcAllClassicLevel", Value = 2)]
            FinishMcAllClassicLevel = 2,

            [ProtoEnum(Name = @"FinishMcAllDareLevel", Value = 3)]
            FinishMcAllDareLevel = 3,

            [ProtoEnum(Name = @"WinDarePvP", Value = 4)]
            WinDarePvP = 4,

            [ProtoEnum(Name = @"ShareMc", Value = 5)]
            ShareMc = 5,

            [ProtoEnum(Name = @"CustomFormulaTranscribePass", Value = 6)]
            CustomFormulaTranscribePass = 6,

            [ProtoEnum(Name = @"BreakNationalityRecord", Value = 7)]
            BreakNationalityRecord = 7,

            [ProtoEnum(Name = @"BreakWorldRecord", Value = 8)]
            BreakWorldRecord = 8,

            [ProtoEnum(Name = @"FightWin", Value = 9)]
            FightWin = 9,

            [ProtoEnum(Name = @"FinishAllActivityQuest", Value = 10)]
            FinishAllActivityQuest = 10,

            [ProtoEnum(Name = @"FirstPay", Value = 11)]
            FirstPay = 11,

            [ProtoEnum(Name = @"AddUpPay", Value = 12)]
            AddUpPay = 12,

            [ProtoEnum(Name = @"DareRankingMatch", Value = 13)]
            DareRankingMatch = 13
        }

        /// <summary>
        /// Succeed takes value 0, so a ClassiscResult left at its default means Succeed rather than
        /// Fail.
        /// </summary>
        [ProtoContract(Name = @"ClassiscResult")]
        public enum ClassiscResult
        {

            [ProtoEnum(Name = @"Succeed", Value = 0)]
            Succeed = 0,

            [ProtoEnum(Name = @"Fail", Value = 1)]
            Fail = 1
        }

        public partial class DtoOwnMcSkinItem : ProtoBuf.IExtensible
        {

            /// <summary>
            /// Tag 5 must stay unique among all ProtoMember tags of DtoOwnMcSkinItem; IsRequired
            /// makes protobuf-net write this string member whenever it has a value instead of
            /// treating it as optional.
            /// </summary>
            [ProtoMember(5, IsRequired = true, Name = @"TimeLimitLine", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string TimeLimitLine
            {
                get { return _TimeLimitLine; }
                set { _TimeLimitLine = value; }
            }
            /// <summary>
            /// Explicit IExtensible implementation that hands protobuf-net the extension store used
            /// for unknown fields; with createIfMissing false it can return null when nothing
            /// unknown was read.
            /// </summary>
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// Carries one notice as eight required members tagged 1 to 8; times and links travel as
        /// plain strings, and nothing in this class parses, validates or compares them.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_AdminAddNotice")]
        public class Dto_AdminAddNotice : ProtoBuf.IExtensible
        {
            /// <summary>
            /// Backing fields start at null, 0 or false; the properties below read and write them
            /// directly with no checks.
            /// </summary>
            private string _Title;
            private string _Desc;
            private int _Weight;
            private bool _isAboutTime;
            private string _BeginTime;
            private string _EndTime;
            private string _DetailURL;
            private string _MainTexure;

            /// <summary>
            /// Tag 1; changing this number, or any other tag here, breaks decoding of data written
            /// with the old number.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name = @"Title", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Title
            {
                get { return _Title; }
                set { _Title = value; }
            }

            [ProtoMember(2, IsRequired = true, Name = @"Desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Desc
            {
                get { return _Desc; }
                set { _Desc = value; }
            }

            /// <summary>
            /// TwosComplement writes the int as a plain varint, so a Weight of 3 takes one byte,
            /// while any negative value is sign-extended to ten bytes.
            /// </summary>
            [ProtoMember(3, IsRequired = true, Name = @"Weight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Weight
            {
                get { return _Weight; }
                set { _Weight = value; }
            }

            /// <summary>
            /// Because the member is required, protobuf-net writes false explicitly instead of
            /// omitting it as a default.
            /// </summary>
            [ProtoMember(4, IsRequired = true, Name = @"isAboutTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool isAboutTime
            {
                get { return _isAboutTime; }
                set { _isAboutTime = value; }
            }

            /// <summary>
            /// BeginTime and EndTime are free-form text here; any date format is agreed on by the
            /// code that fills and reads them, not by this contract.
            /// </summary>
            [ProtoMember(5, IsRequired = true, Name = @"BeginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string BeginTime
            {
                get { return _BeginTime; }
                set { _BeginTime = value; }
            }

            [ProtoMember(6, IsRequired = true, Name = @"EndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string EndTime
            {
                get { return _EndTime; }
                set { _EndTime = value; }
            }

            /// <summary>
            /// Stored and sent exactly as given; no URL form is checked.
            /// </summary>
            [ProtoMember(7, IsRequired = true, Name = @"DetailURL", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string DetailURL
            {
                get { return _DetailURL; }
                set { _DetailURL = value; }
            }

            /// <summary>
            /// The member name is used exactly as written, both in code and as the ProtoMember
            /// name.
            /// </summary>
            [ProtoMember(8, IsRequired = true, Name = @"MainTexure", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string MainTexure
            {
                get { return _MainTexure; }
                set { _MainTexure = value; }
            }
            /// <summary>
            /// Holds fields with tags this contract does not declare, captured while deserializing,
            /// so that serializing the same object again writes them back unchanged.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// Delegates to Extensible.GetExtensionObject, which creates the store on demand only
            /// when createIfMissing is true.
            /// </summary>
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// Wrapper that lets a whole set of notices travel as one message, each element encoded as
        /// a nested Dto_AdminAddNotice under tag 1.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_AdminNoticeList")]
        public class Dto_AdminNoticeList : ProtoBuf.IExtensible
        {
            /// <summary>
            /// The list is created with the object and never replaced; protobuf-net adds decoded
            /// notices to this same instance, so merging into an object that already has notices
            /// appends rather than overwrites.
            /// </summary>
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminAddNotice> _NoticeList = new List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminAddNotice>();
            /// <summary>
            /// A repeated member with no IsRequired: an empty list writes nothing, and a receiver
            /// decodes that as an empty list, never null.
            /// </summary>
            [ProtoMember(1, Name = @"NoticeList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminAddNotice> NoticeList
            {
                get { return _NoticeList; }
            }

            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// Carries a flat list of head identifiers as strings, one tag-1 entry per string.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_OwnHeadList")]
        public class Dto_OwnHeadList : ProtoBuf.IExtensible
        {
            /// <summary>
            /// Readonly, so callers change contents through HeadList.Add or Clear, never by
            /// assigning a new list.
            /// </summary>
            private readonly List<string> _HeadList = new List<string>();
            [ProtoMember(1, Name = @"HeadList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<string> HeadList
            {
                get { return _HeadList; }
            }

            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// Reply shape after an item use: the updated invisible-item list under tag 1 plus a
        /// DtoUserExtend under tag 2, so the receiver can refresh both at once.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_AfterUseInvisibleItem")]
        public class Dto_AfterUseInvisibleItem : ProtoBuf.IExtensible
        {
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem> _OwnInvisibleList = new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem>();
            [ProtoMember(1, Name = @"OwnInvisibleList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnInvisibleItem> OwnInvisibleList
            {
                get { return _OwnInvisibleList; }
            }

            /// <summary>
            /// Starts as null; the nested message is only present once a caller assigns UserExtend.
            /// </summary>
            private global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend _UserExtend = null;
            [ProtoMember(2, IsRequired = true, Name = @"UserExtend", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend UserExtend
            {
                get { return _UserExtend; }
                set { _UserExtend = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// Same layout as Dto_AfterUseInvisibleItem, with skin entries instead of invisible items
        /// at tag 1; since the element types differ, bytes of one message should not be decoded as
        /// the other.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_AfterUseInvisibleItem_Skin")]
        public class Dto_AfterUseInvisibleItem_Skin : ProtoBuf.IExtensible
        {
            /// <summary>
            /// Filled in place by protobuf-net; each DtoOwnMcSkinItem is written as its own
            /// length-delimited entry.
            /// </summary>
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem> _OwnSkinList = new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem>();
            [ProtoMember(1, Name = @"OwnSkinList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.DtoOwnMcSkinItem> OwnSkinList
            {
                get { return _OwnSkinList; }
            }

            private global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend _UserExtend = null;
            [ProtoMember(2, IsRequired = true, Name = @"UserExtend", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend UserExtend
            {
                get { return _UserExtend; }
                set { _UserExtend = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// Wraps any number of award entries so a full reward set travels as one message.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_ActivityAwardItemList")]
        public class Dto_ActivityAwardItemList : ProtoBuf.IExtensible
        {
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_ActivityAwardItem> _AwardItemList = new List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_ActivityAwardItem>();
            [ProtoMember(1, Name = @"AwardItemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_ActivityAwardItem> AwardItemList
            {
                get { return _AwardItemList; }
            }

            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// One award entry as an item id and a count, both required.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_ActivityAwardItem")]
        public class Dto_ActivityAwardItem : ProtoBuf.IExtensible
        {
            /// <summary>
            /// Both fields default to 0 until assigned.
            /// </summary>
            private int _ItemID;
            private int _Count;

            [ProtoMember(1, IsRequired = true, Name = @"ItemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int ItemID
            {
                get { return _ItemID; }
                set { _ItemID = value; }
            }

            /// <summary>
            /// Encoded as a varint: a Count of 3 is the single byte 0x03 after the tag, and a
            /// negative count would take ten bytes.
            /// </summary>
            [ProtoMember(2, IsRequired = true, Name = @"Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Count
            {
                get { return _Count; }
                set { _Count = value; }
            }
            /// <summary>
            /// Same extension store pattern as the other messages, keeping unknown tags for round
            /// trips.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// Groups duplicate-check results into four separate lists of the same entry type under
        /// tags 1 to 4; which list an entry sits in is the only thing telling its category apart on
        /// the wire.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_AdminCheckRepetAfterMoveData")]
        public class Dto_AdminCheckRepetAfterMoveData : ProtoBuf.IExtensible
        {
            /// <summary>
            /// Each list is readonly and created with the object, so a freshly decoded message
            /// always has all four lists, empty when no entries of that category were sent.
            /// </summary>
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle> _SkinList = new List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle>();
            [ProtoMember(1, Name = @"SkinList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle> SkinList
            {
                get { return _SkinList; }
            }

            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle> _HeadList = new List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle>();
            [ProtoMember(2, Name = @"HeadList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle> HeadList
            {
                get { return _HeadList; }
            }

            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle> _HeadRingList = new List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle>();
            [ProtoMember(3, Name = @"HeadRingList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle> HeadRingList
            {
                get { return _HeadRingList; }
            }

            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle> _McList = new List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle>();
            [ProtoMember(4, Name = @"McList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_AdminCheckRepetAfterMoveDataSingle> McList
            {
                get { return _McList; }
            }

            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// One result row: a user name, a key field string and the ids found for that pair.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_AdminCheckRepetAfterMoveDataSingle")]
        public class Dto_AdminCheckRepetAfterMoveDataSingle : ProtoBuf.IExtensible
        {
            private string _UserName;
            private string _KeyField;
            /// <summary>
            /// Created with the object and exposed only through a getter, so ids are added in
            /// place.
            /// </summary>
            private readonly List<int> _ID_List = new List<int>();

            [ProtoMember(1, IsRequired = true, Name = @"UserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string UserName
            {
                get { return _UserName; }
                set { _UserName = value; }
            }

            [ProtoMember(2, IsRequired = true, Name = @"KeyField", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string KeyField
            {
                get { return _KeyField; }
                set { _KeyField = value; }
            }

            /// <summary>
            /// Repeated int without packing, so every id gets its own tag: ids 5 and 7 encode as
            /// 0x18 0x05 0x18 0x07, four bytes in all.
            /// </summary>
            [ProtoMember(3, Name = @"ID_List", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public List<int> ID_List
            {
                get { return _ID_List; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// Prepare is 0, so a room state that was never set reads as Prepare.
        /// </summary>
        [ProtoContract(Name = @"DtoRoomState")]
        public enum DtoRoomState
        {

            [ProtoEnum(Name = @"Prepare", Value = 0)]
            Prepare = 0,

            [ProtoEnum(Name = @"Fighting", Value = 1)]
            Fighting = 1
        }

        /// <summary>
        /// One billboard row with eight required members covering identity, rank, average time and
        /// display data.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_DareRankMatchBillboard")]
        public class Dto_DareRankMatchBillboard : ProtoBuf.IExtensible
        {
            private string _UserName;
            private int _Rank;
            private int _AverageTime;
            private string _NickName;
            private string _HeadImg;
            private string _ThirdHeadMd5;
            private int _UserID;
            private string _HeadRing;

            [ProtoMember(1, IsRequired = true, Name = @"UserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string UserName
            {
                get { return _UserName; }
                set { _UserName = value; }
            }

            /// <summary>
            /// Rank and AverageTime are plain varint ints; their meaning and units come from
            /// whoever fills them.
            /// </summary>
            [ProtoMember(2, IsRequired = true, Name = @"Rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Rank
            {
                get { return _Rank; }
                set { _Rank = value; }
            }

            [ProtoMember(3, IsRequired = true, Name = @"AverageTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int AverageTime
            {
                get { return _AverageTime; }
                set { _AverageTime = value; }
            }

            [ProtoMember(4, IsRequired = true, Name = @"NickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string NickName
            {
                get { return _NickName; }
                set { _NickName = value; }
            }

            [ProtoMember(5, IsRequired = true, Name = @"HeadImg", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string HeadImg
            {
                get { return _HeadImg; }
                set { _HeadImg = value; }
            }

            /// <summary>
            /// Carried as an opaque string; nothing here computes or checks it.
            /// </summary>
            [ProtoMember(6, IsRequired = true, Name = @"ThirdHeadMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string ThirdHeadMd5
            {
                get { return _ThirdHeadMd5; }
                set { _ThirdHeadMd5 = value; }
            }

            /// <summary>
            /// UserID sits at tag 7 after the display fields; protobuf-net identifies members by
            /// tag, so moving declarations around does not change the wire format, but changing the
            /// number does.
            /// </summary>
            [ProtoMember(7, IsRequired = true, Name = @"UserID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserID
            {
                get { return _UserID; }
                set { _UserID = value; }
            }

            [ProtoMember(8, IsRequired = true, Name = @"HeadRing", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string HeadRing
            {
                get { return _HeadRing; }
                set { _HeadRing = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// Pairs a name with two required flags; because IsRequired is set, false values are
        /// written explicitly.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_ClassicMcIntroduceState")]
        public class Dto_ClassicMcIntroduceState : ProtoBuf.IExtensible
        {
            private string _McName;
            private bool _McIntroduce;
            private bool _McSolveIdea;

            [ProtoMember(1, IsRequired = true, Name = @"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }

            [ProtoMember(2, IsRequired = true, Name = @"McIntroduce", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool McIntroduce
            {
                get { return _McIntroduce; }
                set { _McIntroduce = value; }
            }

            [ProtoMember(3, IsRequired = true, Name = @"McSolveIdea", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool McSolveIdea
            {
                get { return _McSolveIdea; }
                set { _McSolveIdea = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// Upload shape for raw texture bytes together with a formula id and a name.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_AdminUploadTexture")]
        public class Dto_AdminUploadTexture : ProtoBuf.IExtensible
        {
            /// <summary>
            /// The array is sent as one length-delimited bytes field, so its size is bounded only
            /// by whatever message limits sender and receiver apply.
            /// </summary>
            private byte[] _bytesA;
            private int _FormulaId;
            private string _McName;

            /// <summary>
            /// Default data format for byte[] writes the bytes verbatim after a length prefix, with
            /// no encoding or compression.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name = @"bytesA", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public byte[] bytesA
            {
                get { return _bytesA; }
                set { _bytesA = value; }
            }

            [ProtoMember(2, IsRequired = true, Name = @"FormulaId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int FormulaId
            {
                get { return _FormulaId; }
                set { _FormulaId = value; }
            }

            [ProtoMember(3, IsRequired = true, Name = @"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// Describes one extra classic formula: a name, two path lists, localized name, description
        /// and per-step text, three free-text strings, an id and a texture path, under tags 1 to
        /// 11.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_ExtraClassicFormula")]
        public class Dto_ExtraClassicFormula : ProtoBuf.IExtensible
        {
            private string _McName;
            /// <summary>
            /// Both path lists start empty and are filled in place; InitPath uses tag 2 and
            /// FormulaPath tag 3, so swapping their tags would swap their meaning on decode.
            /// </summary>
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> _InitPath = new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc>();
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> _FormulaPath = new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc>();
            /// <summary>
            /// Nested localized node lists start as null and are only written once assigned.
            /// </summary>
            private global::Com.Dorvilio.Model.McProtobufMessage.DtoIl8nDatNodeList _Il8nFormulaDesc = null;
            private string _FormulaPlan;
            private string _FormulaVisual;
            private string _FormulaMaterials;
            private global::Com.Dorvilio.Model.McProtobufMessage.DtoIl8nDatNodeList _Il8nFormulaName = null;
            /// <summary>
            /// Repeated per-step localized descriptions under tag 9, filled in place like the path
            /// lists.
            /// </summary>
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.SystemFormulaStepDescIl8n> _Il8nStepDesc = new List<global::Com.Dorvilio.Model.McProtobufMessage.SystemFormulaStepDescIl8n>();
            private int _Id;
            private string _TexturePath;

            [ProtoMember(1, IsRequired = true, Name = @"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }

            [ProtoMember(2, Name = @"InitPath", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> InitPath
            {
                get { return _InitPath; }
            }

            [ProtoMember(3, Name = @"FormulaPath", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> FormulaPath
            {
                get { return _FormulaPath; }
            }

            [ProtoMember(4, IsRequired = true, Name = @"Il8nFormulaDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Com.Dorvilio.Model.McProtobufMessage.DtoIl8nDatNodeList Il8nFormulaDesc
            {
                get { return _Il8nFormulaDesc; }
                set { _Il8nFormulaDesc = value; }
            }

            [ProtoMember(5, IsRequired = true, Name = @"FormulaPlan", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string FormulaPlan
            {
                get { return _FormulaPlan; }
                set { _FormulaPlan = value; }
            }

            [ProtoMember(6, IsRequired = true, Name = @"FormulaVisual", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string FormulaVisual
            {
                get { return _FormulaVisual; }
                set { _FormulaVisual = value; }
            }

            [ProtoMember(7, IsRequired = true, Name = @"FormulaMaterials", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string FormulaMaterials
            {
                get { return _FormulaMaterials; }
                set { _FormulaMaterials = value; }
            }

            [ProtoMember(8, IsRequired = true, Name = @"Il8nFormulaName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Com.Dorvilio.Model.McProtobufMessage.DtoIl8nDatNodeList Il8nFormulaName
            {
                get { return _Il8nFormulaName; }
                set { _Il8nFormulaName = value; }
            }

            [ProtoMember(9, Name = @"Il8nStepDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.SystemFormulaStepDescIl8n> Il8nStepDesc
            {
                get { return _Il8nStepDesc; }
            }

            /// <summary>
            /// Declared after the name and localization members yet tagged 10; tag numbers, not
            /// declaration order, bind this value on the wire.
            /// </summary>
            [ProtoMember(10, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
                get { return _Id; }
                set { _Id = value; }
            }

            [ProtoMember(11, IsRequired = true, Name = @"TexturePath", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string TexturePath
            {
                get { return _TexturePath; }
                set { _TexturePath = value; }
            }
            /// <summary>
            /// Keeps unknown tags so a formula read from a newer peer can be written back without
            /// losing them.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// Wraps a set of formulas so they travel as one message, each element nested under tag 1.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_ExtraClassicFormulaList")]
        public class Dto_ExtraClassicFormulaList : ProtoBuf.IExtensible
        {
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_ExtraClassicFormula> _FormulaList = new List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_ExtraClassicFormula>();
            [ProtoMember(1, Name = @"FormulaList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.Dto_ExtraClassicFormula> FormulaList
            {
                get { return _FormulaList; }
            }

            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

        }

        /// <summary>
        /// The two named channels use 1 and 2; default(Dto_PayChannel) is 0, which matches neither.
        /// </summary>
        [ProtoContract(Name = @"Dto_PayChannel")]
        public enum Dto_PayChannel
        {

            [ProtoEnum(Name = @"WeiXin", Value = 1)]
            WeiXin = 1,

            [ProtoEnum(Name = @"Apple", Value = 2)]
            Apple = 2
        }

        /// <summary>
        /// Reply shape after selling: the updated DtoUserExtend under tag 1 and owned items under
        /// tag 2, the reverse tag order of the item-use replies, so these layouts are not
        /// interchangeable.
        /// </summary>
        [Serializable, ProtoContract(Name = @"Dto_AfterSellItemUpdateList")]
        public class Dto_AfterSellItemUpdateList : ProtoBuf.IExtensible
        {
            private global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend _UserExtend = null;
            [ProtoMember(1, IsRequired = true, Name = @"UserExtend", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend UserExtend
            {
                get { return _UserExtend; }
                set { _UserExtend = value; }
            }

            /// <summary>
            /// Readonly list that protobuf-net fills with decoded DtoItem entries; an empty list
            /// sends no tag-2 entries.
            /// </summary>
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.DtoItem> _OwnItemList = new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoItem>();
            [ProtoMember(2, Name = @"OwnItemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.DtoItem> OwnItemList
            {
                get { return _OwnItemList; }
            }
            /// <summary>
            /// Extension store for tags this contract does not declare, preserved across decode and
            /// re-encode.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
