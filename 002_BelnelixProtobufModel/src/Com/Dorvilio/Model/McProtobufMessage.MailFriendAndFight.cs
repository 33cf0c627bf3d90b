/*
 * Declares protobuf-net message contracts nested inside McProtobufMessage: mail entries, friend
 * entries, several records exchanged between a sponsor side and an accepter side, and a bundle
 * that embeds the user's mail and other records. The classes hold no logic. Each property passes
 * straight through to a private field, and the ProtoMember attributes fix each field's tag number
 * and wire encoding, so protobuf-net does all the reading and writing. The messages nest inside
 * each other: DtoFightQueryResult holds lists of DtoFightRecord, DtoEnterGame holds a list of
 * DtoMail, and DtoFightResult and DtoEnterGame both embed DtoUserExtend. Every class implements
 * IExtensible, so fields with tags the class does not declare can be kept when a message is read.
 */
using ProtoBuf;
using System;
using System.Collections.Generic;

namespace Com.Dorvilio.Model
{
    public partial class McProtobufMessage : global::ProtoBuf.IExtensible
    {
        public partial class DtoMail : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Only the tag number 2 goes into the binary payload; the Name string is not written
            /// to it. Changing or reusing a tag therefore breaks reading data written with the old
            /// layout, while renaming the property alone does not. IsRequired = true makes
            /// protobuf-net write this field even when it holds its default value.
            /// </summary>
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"SenderNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SenderNickName
            {
                get { return _SenderNickName; }
                set { _SenderNickName = value; }
            }
            /// <summary>
            /// Default format on a string gives a length-delimited field: the key is (3 &lt;&lt; 3)
            /// | 2 = 26, followed by a varint byte count and the UTF-8 bytes.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"ReceiverNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string ReceiverNickName
            {
                get { return _ReceiverNickName; }
                set { _ReceiverNickName = value; }
            }
            /// <summary>
            /// SendTime is carried as text. Nothing in this class parses it or checks that it is a
            /// valid time, so its format is whatever the writer put in.
            /// </summary>
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"SendTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SendTime
            {
                get { return _SendTime; }
                set { _SendTime = value; }
            }
            /// <summary>
            /// TwosComplement writes the int as a plain varint with key (5 &lt;&lt; 3) | 0 = 40. A
            /// value of 3 takes one byte, but any negative value is sign-extended to 64 bits and
            /// takes ten bytes.
            /// </summary>
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"GetStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int GetStatus
            {
                get { return _GetStatus; }
                set { _GetStatus = value; }
            }
            /// <summary>
            /// Because the field is required, a GoldCount of 0 is still written as the key 48
            /// followed by the byte 0. A reader therefore always sees an explicit value instead of
            /// relying on a default.
            /// </summary>
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"GoldCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int GoldCount
            {
                get { return _GoldCount; }
                set { _GoldCount = value; }
            }
            /// <summary>
            /// Written as a varint with key (7 &lt;&lt; 3) | 0 = 56. The value has no range check,
            /// so negative counts pass through unchanged.
            /// </summary>
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"StaminaCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int StaminaCount
            {
                get { return _StaminaCount; }
                set { _StaminaCount = value; }
            }
            /// <summary>
            /// Written as a length-delimited field with key (8 &lt;&lt; 3) | 2 = 66. An empty
            /// string still costs two bytes: the key and a length of 0.
            /// </summary>
            [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"ContentDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string ContentDesc
            {
                get { return _ContentDesc; }
                set { _ContentDesc = value; }
            }
            /// <summary>
            /// SenderHeadImage and SenderPngMd5 (tag 11) are independent strings. Nothing here
            /// computes or compares a hash, so keeping them in step is up to whoever fills them.
            /// </summary>
            [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"SenderHeadImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SenderHeadImage
            {
                get { return _SenderHeadImage; }
                set { _SenderHeadImage = value; }
            }
            /// <summary>
            /// Sex is a free string, not an enum. Any text round-trips unchanged, and no set of
            /// allowed values is enforced.
            /// </summary>
            [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"Sex", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Sex
            {
                get { return _Sex; }
                set { _Sex = value; }
            }
            [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"SenderPngMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SenderPngMd5
            {
                get { return _SenderPngMd5; }
                set { _SenderPngMd5 = value; }
            }
            /// <summary>
            /// The sender's numeric id and the nickname in tag 2 travel as separate fields, and
            /// nothing here ties one to the other.
            /// </summary>
            [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"SenderUserID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int SenderUserID
            {
                get { return _SenderUserID; }
                set { _SenderUserID = value; }
            }
            /// <summary>
            /// Tag 13 with wire type 2 gives key 106, which still fits one byte, because every tag
            /// from 1 to 15 shifted left by three stays below 128.
            /// </summary>
            [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"Title", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Title
            {
                get { return _Title; }
                set { _Title = value; }
            }
            /// <summary>
            /// Tag 14 is the highest tag in this message. Written as a varint with key (14 &lt;&lt;
            /// 3) | 0 = 112.
            /// </summary>
            [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"IntellectCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int IntellectCount
            {
                get { return _IntellectCount; }
                set { _IntellectCount = value; }
            }
            /// <summary>
            /// Explicit IExtensible implementation used by protobuf-net. While reading, it calls
            /// this with createIfMissing true, so the store is created on first use and fields with
            /// undeclared tags are kept and written back out later. When createIfMissing is false,
            /// the current store is returned, which is still null if nothing was ever stored.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// The ProtoContract Name sets the message name used for schema output. [Serializable]
        /// separately lets .NET runtime serialization copy the private fields, including the
        /// extension store, independently of the tag layout. All eleven fields are required, so
        /// every write emits all of them, even those left at default values.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"DtoFriend")]
        [Serializable]
        public class DtoFriend : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Plain backing field. The property neither trims nor checks the value, so whatever is
            /// assigned is what protobuf-net serializes.
            /// </summary>
            private string _NickName;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"NickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string NickName
            {
                get { return _NickName; }
                set { _NickName = value; }
            }
            /// <summary>
            /// HeadImage and PngMd5 (tag 3) are separate strings. Nothing here derives one from the
            /// other.
            /// </summary>
            private string _HeadImage;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"HeadImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string HeadImage
            {
                get { return _HeadImage; }
                set { _HeadImage = value; }
            }
            private string _PngMd5;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"PngMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string PngMd5
            {
                get { return _PngMd5; }
                set { _PngMd5 = value; }
            }
            /// <summary>
            /// UserId is written as a varint with key 32. A zero id is still written, because the
            /// field is required.
            /// </summary>
            private int _UserId;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserId
            {
                get { return _UserId; }
                set { _UserId = value; }
            }
            /// <summary>
            /// LevelScore is an int, while LevelType at tag 6 is a string. The class does not
            /// relate the two or validate either.
            /// </summary>
            private int _LevelScore;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"LevelScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int LevelScore
            {
                get { return _LevelScore; }
                set { _LevelScore = value; }
            }
            private string _LevelType;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"LevelType", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string LevelType
            {
                get { return _LevelType; }
                set { _LevelType = value; }
            }
            /// <summary>
            /// Exp and ExpLevel (tag 8) are stored independently. Nothing here derives one from the
            /// other, so callers must keep them consistent.
            /// </summary>
            private int _Exp;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Exp
            {
                get { return _Exp; }
                set { _Exp = value; }
            }
            private int _ExpLevel;
            [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"ExpLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int ExpLevel
            {
                get { return _ExpLevel; }
                set { _ExpLevel = value; }
            }
            private string _Sex;
            [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"Sex", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Sex
            {
                get { return _Sex; }
                set { _Sex = value; }
            }
            /// <summary>
            /// Nationality and AvatarBox (tag 11) are free strings that round-trip unchanged.
            /// </summary>
            private string _Nationality;
            [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"Nationality", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Nationality
            {
                get { return _Nationality; }
                set { _Nationality = value; }
            }
            private string _AvatarBox;
            [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"AvatarBox", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string AvatarBox
            {
                get { return _AvatarBox; }
                set { _AvatarBox = value; }
            }
            /// <summary>
            /// Stays null until GetExtensionObject is called with createIfMissing true, which
            /// happens when protobuf-net meets a tag this class does not declare.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Holds seven required fields: a name string for the other party, the sponsor's
        /// nationality, time and step counts, two path strings and McName. It has no nested
        /// messages, so the whole record is flat key/value pairs on the wire.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"DtoFightSponsor")]
        [Serializable]
        public class DtoFightSponsor : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// AccepterUN is kept as the name stands. It is a length-delimited string with key 10.
            /// </summary>
            private string _AccepterUN;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"AccepterUN", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string AccepterUN
            {
                get { return _AccepterUN; }
                set { _AccepterUN = value; }
            }
            private string _SponsorNationality;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"SponsorNationality", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SponsorNationality
            {
                get { return _SponsorNationality; }
                set { _SponsorNationality = value; }
            }
            /// <summary>
            /// SponsorSpendTime and SponsorSpendStep (tag 4) are plain ints with no unit or range
            /// enforced here. A negative value would cost ten bytes on the wire.
            /// </summary>
            private int _SponsorSpendTime;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"SponsorSpendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int SponsorSpendTime
            {
                get { return _SponsorSpendTime; }
                set { _SponsorSpendTime = value; }
            }
            private int _SponsorSpendStep;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"SponsorSpendStep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int SponsorSpendStep
            {
                get { return _SponsorSpendStep; }
                set { _SponsorSpendStep = value; }
            }
            /// <summary>
            /// InitPathList and SponsorPathList (tag 6) are single strings to this layer. This
            /// class does not split, count or validate whatever list they hold.
            /// </summary>
            private string _InitPathList;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"InitPathList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string InitPathList
            {
                get { return _InitPathList; }
                set { _InitPathList = value; }
            }
            private string _SponsorPathList;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"SponsorPathList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SponsorPathList
            {
                get { return _SponsorPathList; }
                set { _SponsorPathList = value; }
            }
            /// <summary>
            /// McName is a plain string. The same tag number 7 and name also appear in
            /// DtoFightRecord, but the two classes share nothing at runtime.
            /// </summary>
            private string _McName;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Holds both sides' nickname-related strings (NC), spend times, ids and hash strings, plus
        /// a nested DtoUserExtend message at tag 5. Nine required fields in all.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"DtoFightResult")]
        [Serializable]
        public class DtoFightResult : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// SponsorNC and AccepterNC (tag 2) are strings used as named. They are written as
            /// length-delimited fields with keys 10 and 18.
            /// </summary>
            private string _SponsorNC;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"SponsorNC", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SponsorNC
            {
                get { return _SponsorNC; }
                set { _SponsorNC = value; }
            }
            private string _AccepterNC;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"AccepterNC", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string AccepterNC
            {
                get { return _AccepterNC; }
                set { _AccepterNC = value; }
            }
            /// <summary>
            /// The two spend times sit side by side at tags 3 and 4. Comparing them, or deciding an
            /// outcome from them, is not done in this class.
            /// </summary>
            private int _SponsorSpendTime;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"SponsorSpendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int SponsorSpendTime
            {
                get { return _SponsorSpendTime; }
                set { _SponsorSpendTime = value; }
            }
            private int _AccepterSpendTime;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"AccepterSpendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int AccepterSpendTime
            {
                get { return _AccepterSpendTime; }
                set { _AccepterSpendTime = value; }
            }
            /// <summary>
            /// A nested message with Default format is length-delimited: key (5 &lt;&lt; 3) | 2 =
            /// 42, then the byte length of the serialized DtoUserExtend, then its bytes. The
            /// sub-message must be fully encoded before its length is known.
            /// </summary>
            private McProtobufMessage.DtoUserExtend _UserExtend;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"UserExtend", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoUserExtend UserExtend
            {
                get { return _UserExtend; }
                set { _UserExtend = value; }
            }
            /// <summary>
            /// SponsorSId and AccepterId keep their names as they stand. Both are required varints,
            /// so zero ids are still written.
            /// </summary>
            private int _SponsorSId;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"SponsorSId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int SponsorSId
            {
                get { return _SponsorSId; }
                set { _SponsorSId = value; }
            }
            private int _AccepterId;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"AccepterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int AccepterId
            {
                get { return _AccepterId; }
                set { _AccepterId = value; }
            }
            /// <summary>
            /// SponsorMd5 and AccepterMd5 (tag 9) are carried as given. No hashing happens here.
            /// </summary>
            private string _SponsorMd5;
            [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"SponsorMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SponsorMd5
            {
                get { return _SponsorMd5; }
                set { _SponsorMd5 = value; }
            }
            private string _AccepterMd5;
            [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"AccepterMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string AccepterMd5
            {
                get { return _AccepterMd5; }
                set { _AccepterMd5 = value; }
            }
            /// <summary>
            /// Unknown-field store filled lazily by the method below. It lets a result written by a
            /// peer with extra tags be re-sent without losing them.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// One record row with 21 required fields covering both sides' names, head images, hashes,
        /// ids, times, levels and scores, plus an acceptance status enum and a success flag. Tags
        /// 16 to 21 need two-byte keys.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"DtoFightRecord")]
        [Serializable]
        public class DtoFightRecord : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Id is a required varint at tag 1. Nothing here enforces uniqueness, so duplicate ids
            /// in a list are kept as-is.
            /// </summary>
            private int _Id;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            private string _SponsorNickName;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"SponsorNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SponsorNickName
            {
                get { return _SponsorNickName; }
                set { _SponsorNickName = value; }
            }
            private string _AccepterNickName;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"AccepterNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string AccepterNickName
            {
                get { return _AccepterNickName; }
                set { _AccepterNickName = value; }
            }
            /// <summary>
            /// CreateDate is a string, so no date parsing or time-zone handling happens when it is
            /// read or written.
            /// </summary>
            private string _CreateDate;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"CreateDate", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string CreateDate
            {
                get { return _CreateDate; }
                set { _CreateDate = value; }
            }
            private int _SponsorSpendTime;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"SponsorSpendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int SponsorSpendTime
            {
                get { return _SponsorSpendTime; }
                set { _SponsorSpendTime = value; }
            }
            /// <summary>
            /// The enum is written as its underlying integer, as a varint with key 48. Renumbering
            /// FightAcceptStatus members changes the meaning of records already stored or in
            /// flight.
            /// </summary>
            private McProtobufMessage.FightAcceptStatus _AcceptStatus;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"AcceptStatus", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public McProtobufMessage.FightAcceptStatus AcceptStatus
            {
                get { return _AcceptStatus; }
                set { _AcceptStatus = value; }
            }
            private string _McName;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            /// <summary>
            /// A bool with Default format is a varint of 0 or 1. Because the field is required,
            /// false is still written as the key 64 followed by 0.
            /// </summary>
            private bool _IsSucceed;
            [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"IsSucceed", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool IsSucceed
            {
                get { return _IsSucceed; }
                set { _IsSucceed = value; }
            }
            private string _SponsorHead;
            [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"SponsorHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SponsorHead
            {
                get { return _SponsorHead; }
                set { _SponsorHead = value; }
            }
            private string _AcceptHead;
            [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name = @"AcceptHead", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string AcceptHead
            {
                get { return _AcceptHead; }
                set { _AcceptHead = value; }
            }
            /// <summary>
            /// AcceptSpendTime is the accepter-side counterpart of SponsorSpendTime at tag 5. The
            /// two tags are independent, and no total is computed.
            /// </summary>
            private int _AcceptSpendTime;
            [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name = @"AcceptSpendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int AcceptSpendTime
            {
                get { return _AcceptSpendTime; }
                set { _AcceptSpendTime = value; }
            }
            private int _SponsorId;
            [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name = @"SponsorId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int SponsorId
            {
                get { return _SponsorId; }
                set { _SponsorId = value; }
            }
            private string _SponsorHeadMd5;
            [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name = @"SponsorHeadMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SponsorHeadMd5
            {
                get { return _SponsorHeadMd5; }
                set { _SponsorHeadMd5 = value; }
            }
            /// <summary>
            /// AccpeterId, AccpeterHeadMd5 and AccepteerRankScore are used exactly as spelled. Only
            /// their tags reach the wire, so renaming them here changes no bytes, but it does
            /// change the names that code and schema output rely on.
            /// </summary>
            private int _AccpeterId;
            [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name = @"AccpeterId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int AccpeterId
            {
                get { return _AccpeterId; }
                set { _AccpeterId = value; }
            }
            private string _AccpeterHeadMd5;
            [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name = @"AccpeterHeadMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string AccpeterHeadMd5
            {
                get { return _AccpeterHeadMd5; }
                set { _AccpeterHeadMd5 = value; }
            }
            /// <summary>
            /// From tag 16 on, the key takes two bytes. Here (16 &lt;&lt; 3) | 2 = 130, which is
            /// above 127, so it is written as the varint bytes 0x82 0x01.
            /// </summary>
            private string _AccepterAvatarBox;
            [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name = @"AccepterAvatarBox", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string AccepterAvatarBox
            {
                get { return _AccepterAvatarBox; }
                set { _AccepterAvatarBox = value; }
            }
            private string _SponsorAvatarBox;
            [global::ProtoBuf.ProtoMember(17, IsRequired = true, Name = @"SponsorAvatarBox", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SponsorAvatarBox
            {
                get { return _SponsorAvatarBox; }
                set { _SponsorAvatarBox = value; }
            }
            /// <summary>
            /// SponsorExpLevel at tag 18 gets the two-byte key (18 &lt;&lt; 3) | 0 = 144, written
            /// as 0x90 0x01.
            /// </summary>
            private int _SponsorExpLevel;
            [global::ProtoBuf.ProtoMember(18, IsRequired = true, Name = @"SponsorExpLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int SponsorExpLevel
            {
                get { return _SponsorExpLevel; }
                set { _SponsorExpLevel = value; }
            }
            private int _AccepterExpLevel;
            [global::ProtoBuf.ProtoMember(19, IsRequired = true, Name = @"AccepterExpLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int AccepterExpLevel
            {
                get { return _AccepterExpLevel; }
                set { _AccepterExpLevel = value; }
            }
            private int _SponsorRankScore;
            [global::ProtoBuf.ProtoMember(20, IsRequired = true, Name = @"SponsorRankScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int SponsorRankScore
            {
                get { return _SponsorRankScore; }
                set { _SponsorRankScore = value; }
            }
            /// <summary>
            /// Tag 21 is the highest in this class. A new field must take a tag not already used
            /// here, or peers reading with the old layout would misread it.
            /// </summary>
            private int _AccepteerRankScore;
            [global::ProtoBuf.ProtoMember(21, IsRequired = true, Name = @"AccepteerRankScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int AccepteerRankScore
            {
                get { return _AccepteerRankScore; }
                set { _AccepteerRankScore = value; }
            }
            /// <summary>
            /// Unknown-field store, created only when first needed.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Carries two repeated DtoFightRecord fields and nothing else. Neither list is required,
        /// so an empty result encodes to zero bytes.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"DtoFightQueryResult")]
        [Serializable]
        public class DtoFightQueryResult : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// The list is created once and exposed only through a getter, so protobuf-net adds
            /// decoded records into this same instance. Merging data into an object that already
            /// holds records appends to them instead of replacing them. An empty list writes
            /// nothing, so an empty list and an absent field look the same on the wire.
            /// </summary>
            private readonly List<McProtobufMessage.DtoFightRecord> _SponsorList = new List<McProtobufMessage.DtoFightRecord>();
            [global::ProtoBuf.ProtoMember(1, Name = @"SponsorList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoFightRecord> SponsorList
            {
                get { return _SponsorList; }
            }

            /// <summary>
            /// Each record in this list is written as its own length-delimited entry, and the key
            /// 18 is repeated before every element.
            /// </summary>
            private readonly List<McProtobufMessage.DtoFightRecord> _AccepterList = new List<McProtobufMessage.DtoFightRecord>();
            [global::ProtoBuf.ProtoMember(2, Name = @"AccepterList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoFightRecord> AccepterList
            {
                get { return _AccepterList; }
            }

            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Carries only a repeated list of int ids.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"DtoFightMarkProcessed")]
        [Serializable]
        public class DtoFightMarkProcessed : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// The attribute does not set IsPacked, so each id gets its own key. The ids 1, 2, 3
            /// encode as the six bytes 8, 1, 8, 2, 8, 3. The list keeps duplicates and order
            /// exactly as added.
            /// </summary>
            private readonly List<int> _ProcessedIdList = new List<int>();
            [global::ProtoBuf.ProtoMember(1, Name = @"ProcessedIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public List<int> ProcessedIdList
            {
                get { return _ProcessedIdList; }
            }

            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Seven required fields: an Id, the accepter's time, a bool result, a step count, a path
        /// string, and both sides' nationality strings.
        /// </summary>
        [global::ProtoBuf.ProtoContract(Name = @"DtoFightCompleted")]
        [Serializable]
        public class DtoFightCompleted : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Id is a plain int with no lookup or validation in this class.
            /// </summary>
            private int _Id;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            private int _AccepterSpendTime;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"AccepterSpendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int AccepterSpendTime
            {
                get { return _AccepterSpendTime; }
                set { _AccepterSpendTime = value; }
            }
            /// <summary>
            /// AccepterResult is a required bool, so false is still written explicitly as the key
            /// 24 followed by 0.
            /// </summary>
            private bool _AccepterResult;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"AccepterResult", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool AccepterResult
            {
                get { return _AccepterResult; }
                set { _AccepterResult = value; }
            }
            private int _AccepterStep;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name = @"AccepterStep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int AccepterStep
            {
                get { return _AccepterStep; }
                set { _AccepterStep = value; }
            }
            /// <summary>
            /// AccepterPathList is carried as a single string with no parsing. It has the same
            /// shape as the path strings in DtoFightSponsor.
            /// </summary>
            private string _AccepterPathList;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name = @"AccepterPathList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string AccepterPathList
            {
                get { return _AccepterPathList; }
                set { _AccepterPathList = value; }
            }
            private string _AccepterNationality;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name = @"AccepterNationality", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string AccepterNationality
            {
                get { return _AccepterNationality; }
                set { _AccepterNationality = value; }
            }
            private string _SponsorNationality;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"SponsorNationality", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string SponsorNationality
            {
                get { return _SponsorNationality; }
                set { _SponsorNationality = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
            { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [global::ProtoBuf.ProtoContract(Name = @"DtoEnterGame")]
        [Serializable]
        public partial class DtoEnterGame : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Required nested message at tag 1. It is the same DtoUserExtend type that
            /// DtoFightResult embeds, encoded as a length-delimited sub-message.
            /// </summary>
            private McProtobufMessage.DtoUserExtend _DtoUserExtend;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name = @"DtoUserExtend", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoUserExtend DtoUserExtend
            {
                get { return _DtoUserExtend; }
                set { _DtoUserExtend = value; }
            }
            /// <summary>
            /// DtoCheckInReward and DtoCheckInStatus (tag 3) are separate nested messages. Each is
            /// length-delimited with its own inner tag numbering.
            /// </summary>
            private McProtobufMessage.DtoCheckInReward _DtoCheckInReward;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name = @"DtoCheckInReward", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoCheckInReward DtoCheckInReward
            {
                get { return _DtoCheckInReward; }
                set { _DtoCheckInReward = value; }
            }
            private McProtobufMessage.DtoCheckInStatus _DtoCheckInStatus;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name = @"DtoCheckInStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoCheckInStatus DtoCheckInStatus
            {
                get { return _DtoCheckInStatus; }
                set { _DtoCheckInStatus = value; }
            }
            /// <summary>
            /// A read-only repeated field at tag 4. Like the other lists here, an empty list writes
            /// nothing, and merging appends to the existing entries.
            /// </summary>
            private readonly List<McProtobufMessage.DtoExchangeRecord> _DtoExchangeRecordList = new List<McProtobufMessage.DtoExchangeRecord>();
            [global::ProtoBuf.ProtoMember(4, Name = @"DtoExchangeRecordList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoExchangeRecord> DtoExchangeRecordList
            {
                get { return _DtoExchangeRecordList; }
            }

            /// <summary>
            /// Carries DtoMail entries, each as a length-delimited element with key (5 &lt;&lt; 3)
            /// | 2 = 42. Every contained mail writes all of its required fields.
            /// </summary>
            private readonly List<McProtobufMessage.DtoMail> _DtoMailList = new List<McProtobufMessage.DtoMail>();
            [global::ProtoBuf.ProtoMember(5, Name = @"DtoMailList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<McProtobufMessage.DtoMail> DtoMailList
            {
                get { return _DtoMailList; }
            }

            /// <summary>
            /// Readonly and initialised with the instance, so this field and the similar lists
            /// below are never null and are never reassigned.
            /// </summary>
            private readonly List<string> _NationalityList = new List<string>();

            private readonly List<McProtobufMessage.DtoMcInfo> _McInfos = new List<McProtobufMessage.DtoMcInfo>();

            private readonly List<string> _OwnedMcList = new List<string>();

            private readonly List<McProtobufMessage.DtoLimitFreeMc> _LimitFreeMcList = new List<McProtobufMessage.DtoLimitFreeMc>();

            /// <summary>
            /// CurrentSkinList is one string at tag 7, not a repeated field. Any list structure
            /// inside it is not interpreted here.
            /// </summary>
            private string _CurrentSkinList;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name = @"CurrentSkinList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string CurrentSkinList
            {
                get { return _CurrentSkinList; }
                set { _CurrentSkinList = value; }
            }
            private readonly List<McProtobufMessage.DtoUserItem> _UserItems = new List<McProtobufMessage.DtoUserItem>();

            /// <summary>
            /// Embeds a whole DtoResp_OtherUserQuery message at tag 8, written length-delimited
            /// with key 66.
            /// </summary>
            private McProtobufMessage.DtoResp_OtherUserQuery _OtherUserQuery;
            [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name = @"OtherUserQuery", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoResp_OtherUserQuery OtherUserQuery
            {
                get { return _OtherUserQuery; }
                set { _OtherUserQuery = value; }
            }
            /// <summary>
            /// Embeds a DtoReq_CurrentPeriod message at tag 9, written length-delimited with key
            /// 74.
            /// </summary>
            private McProtobufMessage.DtoReq_CurrentPeriod _CurrentPeriod;
            [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name = @"CurrentPeriod", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoReq_CurrentPeriod CurrentPeriod
            {
                get { return _CurrentPeriod; }
                set { _CurrentPeriod = value; }
            }
            private McProtobufMessage.DtoResp_UserInfoStatistics _UserInfoStatistics;
            private McProtobufMessage.DtoCustomFormulaFreeContent _CustomFormulaFreeCountContent;

            /// <summary>
            /// Unknown-field store for this message, starting null like those in the other classes
            /// in this file.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
        }

    }
}
