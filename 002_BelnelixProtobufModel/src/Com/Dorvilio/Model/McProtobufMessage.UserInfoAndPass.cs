/*
 * Defines protobuf-net message contracts nested inside McProtobufMessage. Each contract only holds
 * data: every property reads and writes one private backing field, with no logic. The attributes
 * drive serialization. ProtoContract names the message, and each ProtoMember gives the numeric tag
 * that identifies the value on the wire, its schema name and its encoding. Some contracts contain
 * others: DtoReq_CurrentPeriod holds a DtoIl8nDatNodeList, which holds DtoIl8nNode items, and
 * DtoResp_PassLevelResult holds DtoResp_Mate items, so serializing the outer object walks into the
 * inner ones. Each contract that implements GetExtensionObject does so with the same single call.
 */
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Com.Dorvilio.Model
{
    [Serializable, ProtoContract(Name = @"McProtobufMessage")]
    public partial class McProtobufMessage : IExtensible
    {
        /// <summary>
        /// Three required members at tags 1 to 3. Because IsRequired is true, protobuf-net writes
        /// Mode and Index even when they are 0, so a reader gets an explicit zero rather than an
        /// absent field.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoSelectMc")]
        public class DtoSelectMc : IExtensible
        {
            /// <summary>
            /// The backing fields keep values exactly as assigned, because the properties do no
            /// checking or conversion; any validation lies with the code that fills or reads the
            /// object.
            /// </summary>
            private string _Mc;
            private int _Mode;
            private int _Index;
            /// <summary>
            /// Holds data for tags that this contract does not declare. It stays null until
            /// protobuf-net asks for it with createIfMissing set to true, so a message with no
            /// unknown fields never allocates it.
            /// </summary>
            private IExtension extensionObject;

            /// <summary>
            /// protobuf-net creates the object through this parameterless constructor and then sets
            /// each decoded member through its setter. Members absent from the input keep their
            /// defaults: null for strings and 0 for ints.
            /// </summary>
            public DtoSelectMc() { }

            /// <summary>
            /// DataFormat.Default on a string means length-delimited encoding. For tag 1 the key
            /// byte is (1 &lt;&lt; 3) | 2 = 0x0A, followed by the byte length and then the UTF-8
            /// bytes.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name = @"Mc", DataFormat = DataFormat.Default)]
            public string Mc
            {
                get { return _Mc; }
                set { _Mc = value; }
            }
            /// <summary>
            /// TwosComplement writes the int as a plain varint. For example, 3 takes one byte and
            /// 300 takes two (0xAC 0x02), while any negative value is sign-extended to 64 bits and
            /// takes ten bytes.
            /// </summary>
            [ProtoMember(2, IsRequired = true, Name = @"Mode", DataFormat = DataFormat.TwosComplement)]
            public int Mode
            {
                get { return _Mode; }
                set { _Mode = value; }
            }
            /// <summary>
            /// Changing a tag number here would make existing peers decode the value into a
            /// different member or discard it, because only the number, not the name, identifies it
            /// on the wire.
            /// </summary>
            [ProtoMember(3, IsRequired = true, Name = @"Index", DataFormat = DataFormat.TwosComplement)]
            public int Index
            {
                get { return _Index; }
                set { _Index = value; }
            }
            /// <summary>
            /// Delegates to Extensible.GetExtensionObject, which creates the extension lazily in
            /// the ref field. Unknown tags read during deserialization are stored there and written
            /// out again on serialization, so unrecognised fields survive a round trip.
            /// </summary>
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Pairs an int UserId at tag 1 with a string HeadMd5 at tag 2. Both are required, so a
        /// UserId of 0 is still emitted as key 0x08 followed by 0x00.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoS_UserInfo")]
        public class DtoS_UserInfo : IExtensible
        {
            private int _UserId;
            private string _HeadMd5;
            private IExtension extensionObject;

            public DtoS_UserInfo() { }

            [ProtoMember(1, IsRequired = true, Name = @"UserId", DataFormat = DataFormat.TwosComplement)]
            public int UserId
            {
                get { return _UserId; }
                set { _UserId = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"HeadMd5", DataFormat = DataFormat.Default)]
            public string HeadMd5
            {
                get { return _HeadMd5; }
                set { _HeadMd5 = value; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Mixes four scalar members with a nested message at tag 5. Serializing an instance also
        /// serializes the contained DtoIl8nDatNodeList and every DtoIl8nNode in it.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoReq_CurrentPeriod")]
        public class DtoReq_CurrentPeriod : IExtensible
        {
            private int _StartIndex;
            private int _EndIndex;
            private string _StartDesc;
            private string _EndDesc;
            /// <summary>
            /// This reference has no initializer, so it is null on a freshly constructed instance
            /// until a caller or the deserializer assigns a DtoIl8nDatNodeList.
            /// </summary>
            private DtoIl8nDatNodeList _PeriodIl8nList;
            private IExtension extensionObject;

            public DtoReq_CurrentPeriod() { }

            /// <summary>
            /// The class enforces no relation between StartIndex and EndIndex; each is stored and
            /// encoded independently as a varint.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name = @"StartIndex", DataFormat = DataFormat.TwosComplement)]
            public int StartIndex
            {
                get { return _StartIndex; }
                set { _StartIndex = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"EndIndex", DataFormat = DataFormat.TwosComplement)]
            public int EndIndex
            {
                get { return _EndIndex; }
                set { _EndIndex = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"StartDesc", DataFormat = DataFormat.Default)]
            public string StartDesc
            {
                get { return _StartDesc; }
                set { _StartDesc = value; }
            }
            [ProtoMember(4, IsRequired = true, Name = @"EndDesc", DataFormat = DataFormat.Default)]
            public string EndDesc
            {
                get { return _EndDesc; }
                set { _EndDesc = value; }
            }
            /// <summary>
            /// Default format on a class-typed member means nested-message encoding. The key is (5
            /// &lt;&lt; 3) | 2 = 0x2A, then the length of the sub-message, then its bytes, which
            /// carry DtoIl8nDatNodeList's own tags 1 and 2.
            /// </summary>
            [ProtoMember(5, IsRequired = true, Name = @"PeriodIl8nList", DataFormat = DataFormat.Default)]
            public DtoIl8nDatNodeList PeriodIl8nList
            {
                get { return _PeriodIl8nList; }
                set { _PeriodIl8nList = value; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// The element type of DtoIl8nDatNodeList: two required strings at tags 1 and 2, stored as
        /// a pair with no lookup or validation here.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoIl8nNode")]
        public class DtoIl8nNode : IExtensible
        {
            private string _Il8nType;
            private string _Il8nContent;
            private IExtension extensionObject;

            public DtoIl8nNode() { }

            [ProtoMember(1, IsRequired = true, Name = @"Il8nType", DataFormat = DataFormat.Default)]
            public string Il8nType
            {
                get { return _Il8nType; }
                set { _Il8nType = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"Il8nContent", DataFormat = DataFormat.Default)]
            public string Il8nContent
            {
                get { return _Il8nContent; }
                set { _Il8nContent = value; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Wraps a repeated DtoIl8nNode member at tag 1 with a required PurposeDesc string at tag
        /// 2.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoIl8nDatNodeList")]
        public class DtoIl8nDatNodeList : IExtensible
        {
            /// <summary>
            /// Readonly and created at construction, so Il8NNodeList is never null. Callers fill it
            /// with Add; there is no way to assign a different list.
            /// </summary>
            private readonly List<DtoIl8nNode> _Il8NNodeList = new List<DtoIl8nNode>();
            private string _PurposeDesc;
            private IExtension extensionObject;

            public DtoIl8nDatNodeList() { }

            /// <summary>
            /// With no setter, protobuf-net reads the existing list through the getter and adds
            /// each decoded DtoIl8nNode to it. Decoding into an instance that already holds items
            /// therefore appends to them. On write, each element becomes its own tag-1 entry, and
            /// with IsRequired absent an empty list writes nothing.
            /// </summary>
            [ProtoMember(1, Name = @"Il8NNodeList", DataFormat = DataFormat.Default)]
            public List<DtoIl8nNode> Il8NNodeList
            {
                get { return _Il8NNodeList; }
            }

            [ProtoMember(2, IsRequired = true, Name = @"PurposeDesc", DataFormat = DataFormat.Default)]
            public string PurposeDesc
            {
                get { return _PurposeDesc; }
                set { _PurposeDesc = value; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Eleven required members at tags 1 to 11, with strings and ints interleaved. protobuf-net
        /// writes members in tag order, and each int is emitted even when it is 0.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoResp_Mate")]
        public class DtoResp_Mate : IExtensible
        {
            private string _UserName;
            private string _McName;
            private string _NickName;
            private string _Sex;
            private string _Nationality;
            private int _WolrdRank;
            private string _ThirdHeadMd5;
            private string _HeadImage;
            private int _UserId;
            private int _SpendStep;
            private int _SpendTime;
            private IExtension extensionObject;

            public DtoResp_Mate() { }

            [ProtoMember(1, IsRequired = true, Name = @"UserName", DataFormat = DataFormat.Default)]
            public string UserName
            {
                get { return _UserName; }
                set { _UserName = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"McName", DataFormat = DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"NickName", DataFormat = DataFormat.Default)]
            public string NickName
            {
                get { return _NickName; }
                set { _NickName = value; }
            }
            [ProtoMember(4, IsRequired = true, Name = @"Sex", DataFormat = DataFormat.Default)]
            public string Sex
            {
                get { return _Sex; }
                set { _Sex = value; }
            }
            /// <summary>
            /// Nationality appears as a required string in three contracts under different tags: 5
            /// here, 3 in DtoRequestReset and 9 in DtoPass. Tags belong to each contract, not to
            /// the name.
            /// </summary>
            [ProtoMember(5, IsRequired = true, Name = @"Nationality", DataFormat = DataFormat.Default)]
            public string Nationality
            {
                get { return _Nationality; }
                set { _Nationality = value; }
            }
            /// <summary>
            /// On the binary wire only tag 6 identifies this value. The Name string, spelled as
            /// WolrdRank, matters only where a schema or name-based format is produced from the
            /// contract.
            /// </summary>
            [ProtoMember(6, IsRequired = true, Name = @"WolrdRank", DataFormat = DataFormat.TwosComplement)]
            public int WolrdRank
            {
                get { return _WolrdRank; }
                set { _WolrdRank = value; }
            }
            [ProtoMember(7, IsRequired = true, Name = @"ThirdHeadMd5", DataFormat = DataFormat.Default)]
            public string ThirdHeadMd5
            {
                get { return _ThirdHeadMd5; }
                set { _ThirdHeadMd5 = value; }
            }
            [ProtoMember(8, IsRequired = true, Name = @"HeadImage", DataFormat = DataFormat.Default)]
            public string HeadImage
            {
                get { return _HeadImage; }
                set { _HeadImage = value; }
            }
            /// <summary>
            /// UserId is tag 9 here but tag 1 in DtoS_UserInfo. Code that maps between the two
            /// types must go by property, not by tag number.
            /// </summary>
            [ProtoMember(9, IsRequired = true, Name = @"UserId", DataFormat = DataFormat.TwosComplement)]
            public int UserId
            {
                get { return _UserId; }
                set { _UserId = value; }
            }
            [ProtoMember(10, IsRequired = true, Name = @"SpendStep", DataFormat = DataFormat.TwosComplement)]
            public int SpendStep
            {
                get { return _SpendStep; }
                set { _SpendStep = value; }
            }
            [ProtoMember(11, IsRequired = true, Name = @"SpendTime", DataFormat = DataFormat.TwosComplement)]
            public int SpendTime
            {
                get { return _SpendTime; }
                set { _SpendTime = value; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Eighteen required members: two strings at tags 1 and 2, then sixteen ints at tags 3 to
        /// 18. A freshly constructed instance with empty strings filled in still produces sixteen
        /// zero-valued varint entries, because IsRequired forces each one out.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoResp_UserMcStat")]
        public class DtoResp_UserMcStat : IExtensible
        {
            private string _UserName;
            private string _McName;
            private int _SelfBest;
            private int _AverageBest;
            private int _CountryRanking;
            private int _BreakCountryRecord;
            private int _WorldRanking;
            private int _BreakWorldRecord;
            private int _AverageWorldBest;
            private int _AverageCountryRanking;
            private int _BreakAverageCountryRecord;
            private int _AverageWorldRanking;
            private int _BreakAverageWorldRecord;
            private int _DarePlayCount;
            private int _DareVictoryCount;
            private int _FightPlayCount;
            private int _FightVictoryCount;
            private int _EndIndex;
            private IExtension extensionObject;

            public DtoResp_UserMcStat(){ }

            [ProtoMember(1, IsRequired = true, Name = @"UserName", DataFormat = DataFormat.Default)]
            public string UserName
            {
                get { return _UserName; }
                set { _UserName = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"McName", DataFormat = DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"SelfBest", DataFormat = DataFormat.TwosComplement)]
            public int SelfBest
            {
                get { return _SelfBest; }
                set { _SelfBest = value; }
            }
            [ProtoMember(4, IsRequired = true, Name = @"AverageBest", DataFormat = DataFormat.TwosComplement)]
            public int AverageBest
            {
                get { return _AverageBest; }
                set { _AverageBest = value; }
            }
            [ProtoMember(5, IsRequired = true, Name = @"CountryRanking", DataFormat = DataFormat.TwosComplement)]
            public int CountryRanking
            {
                get { return _CountryRanking; }
                set { _CountryRanking = value; }
            }
            [ProtoMember(6, IsRequired = true, Name = @"BreakCountryRecord", DataFormat = DataFormat.TwosComplement)]
            public int BreakCountryRecord
            {
                get { return _BreakCountryRecord; }
                set { _BreakCountryRecord = value; }
            }
            [ProtoMember(7, IsRequired = true, Name = @"WorldRanking", DataFormat = DataFormat.TwosComplement)]
            public int WorldRanking
            {
                get { return _WorldRanking; }
                set { _WorldRanking = value; }
            }
            [ProtoMember(8, IsRequired = true, Name = @"BreakWorldRecord", DataFormat = DataFormat.TwosComplement)]
            public int BreakWorldRecord
            {
                get { return _BreakWorldRecord; }
                set { _BreakWorldRecord = value; }
            }
            [ProtoMember(9, IsRequired = true, Name = @"AverageWorldBest", DataFormat = DataFormat.TwosComplement)]
            public int AverageWorldBest
            {
                get { return _AverageWorldBest; }
                set { _AverageWorldBest = value; }
            }
            [ProtoMember(10, IsRequired = true, Name = @"AverageCountryRanking", DataFormat = DataFormat.TwosComplement)]
            public int AverageCountryRanking
            {
                get { return _AverageCountryRanking; }
                set { _AverageCountryRanking = value; }
            }
            [ProtoMember(11, IsRequired = true, Name = @"BreakAverageCountryRecord", DataFormat = DataFormat.TwosComplement)]
            public int BreakAverageCountryRecord
            {
                get { return _BreakAverageCountryRecord; }
                set { _BreakAverageCountryRecord = value; }
            }
            [ProtoMember(12, IsRequired = true, Name = @"AverageWorldRanking", DataFormat = DataFormat.TwosComplement)]
            public int AverageWorldRanking
            {
                get { return _AverageWorldRanking; }
                set { _AverageWorldRanking = value; }
            }
            [ProtoMember(13, IsRequired = true, Name = @"BreakAverageWorldRecord", DataFormat = DataFormat.TwosComplement)]
            public int BreakAverageWorldRecord
            {
                get { return _BreakAverageWorldRecord; }
                set { _BreakAverageWorldRecord = value; }
            }
            [ProtoMember(14, IsRequired = true, Name = @"DarePlayCount", DataFormat = DataFormat.TwosComplement)]
            public int DarePlayCount
            {
                get { return _DarePlayCount; }
                set { _DarePlayCount = value; }
            }
            [ProtoMember(15, IsRequired = true, Name = @"DareVictoryCount", DataFormat = DataFormat.TwosComplement)]
            public int DareVictoryCount
            {
                get { return _DareVictoryCount; }
                set { _DareVictoryCount = value; }
            }
            /// <summary>
            /// Tags 16 and above need a two-byte key. Tag 16 as a varint gives (16 &lt;&lt; 3) | 0
            /// = 128, which encodes as 0x80 0x01, whereas tags 1 to 15 fit in a single key byte.
            /// </summary>
            [ProtoMember(16, IsRequired = true, Name = @"FightPlayCount", DataFormat = DataFormat.TwosComplement)]
            public int FightPlayCount
            {
                get { return _FightPlayCount; }
                set { _FightPlayCount = value; }
            }
            [ProtoMember(17, IsRequired = true, Name = @"FightVictoryCount", DataFormat = DataFormat.TwosComplement)]
            public int FightVictoryCount
            {
                get { return _FightVictoryCount; }
                set { _FightVictoryCount = value; }
            }
            /// <summary>
            /// EndIndex at tag 18 gives key (18 &lt;&lt; 3) | 0 = 144, encoded as 0x90 0x01. A
            /// value of 0 then adds one byte 0x00, so the member costs three bytes in total.
            /// </summary>
            [ProtoMember(18, IsRequired = true, Name = @"EndIndex", DataFormat = DataFormat.TwosComplement)]
            public int EndIndex
            {
                get { return _EndIndex; }
                set { _EndIndex = value; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Seven required members. GetStatus and IsCompleted are plain ints rather than bool or
        /// enum, so the contract itself puts no limit on the values they carry.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoTaskDay")]
        public class DtoTaskDay : IExtensible
        {
            private int _TaskId;
            private int _CompleteCount;
            private int _GetStatus;
            private int _IsCompleted;
            private string _Desc;
            private int _NeedCompleteCount;
            private int _GoldRewardCount;
            private IExtension extensionObject;

            public DtoTaskDay() { }

            [ProtoMember(1, IsRequired = true, Name = @"TaskId", DataFormat = DataFormat.TwosComplement)]
            public int TaskId
            {
                get { return _TaskId; }
                set { _TaskId = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"CompleteCount", DataFormat = DataFormat.TwosComplement)]
            public int CompleteCount
            {
                get { return _CompleteCount; }
                set { _CompleteCount = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"GetStatus", DataFormat = DataFormat.TwosComplement)]
            public int GetStatus
            {
                get { return _GetStatus; }
                set { _GetStatus = value; }
            }
            [ProtoMember(4, IsRequired = true, Name = @"IsCompleted", DataFormat = DataFormat.TwosComplement)]
            public int IsCompleted
            {
                get { return _IsCompleted; }
                set { _IsCompleted = value; }
            }
            [ProtoMember(5, IsRequired = true, Name = @"Desc", DataFormat = DataFormat.Default)]
            public string Desc
            {
                get { return _Desc; }
                set { _Desc = value; }
            }
            /// <summary>
            /// The class does not compare CompleteCount with NeedCompleteCount; any completion test
            /// is left to the code that reads both.
            /// </summary>
            [ProtoMember(6, IsRequired = true, Name = @"NeedCompleteCount", DataFormat = DataFormat.TwosComplement)]
            public int NeedCompleteCount
            {
                get { return _NeedCompleteCount; }
                set { _NeedCompleteCount = value; }
            }
            [ProtoMember(7, IsRequired = true, Name = @"GoldRewardCount", DataFormat = DataFormat.TwosComplement)]
            public int GoldRewardCount
            {
                get { return _GoldRewardCount; }
                set { _GoldRewardCount = value; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Three required int awards at tags 1 to 3, followed by a repeated DtoResp_Mate list at
        /// tag 4. Each mate is written as its own length-delimited sub-message with its eleven tags
        /// inside.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoResp_PassLevelResult")]
        public class DtoResp_PassLevelResult : IExtensible
        {
            /// <summary>
            /// Readonly and initialized here, so MateList is never null, even after decoding a
            /// message that had no tag-4 entries.
            /// </summary>
            private readonly List<DtoResp_Mate> _MateList = new List<DtoResp_Mate>();
            private int _GoldAward;
            private int _IntellectAward;
            private int _ExpAward;
            private IExtension extensionObject;

            public DtoResp_PassLevelResult() { }

            [ProtoMember(1, IsRequired = true, Name = @"GoldAward", DataFormat = DataFormat.TwosComplement)]
            public int GoldAward
            {
                get { return _GoldAward; }
                set { _GoldAward = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"IntellectAward", DataFormat = DataFormat.TwosComplement)]
            public int IntellectAward
            {
                get { return _IntellectAward; }
                set { _IntellectAward = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"ExpAward", DataFormat = DataFormat.TwosComplement)]
            public int ExpAward
            {
                get { return _ExpAward; }
                set { _ExpAward = value; }
            }
            /// <summary>
            /// Like Il8NNodeList, this member is get-only and not required. Zero mates writes no
            /// tag 4 at all, and decoding appends each mate to the list created at construction.
            /// </summary>
            [ProtoMember(4, Name = @"MateList", DataFormat = DataFormat.Default)]
            public List<DtoResp_Mate> MateList
            {
                get { return _MateList; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Four required strings at tags 1 to 4. Each is written as an ordinary length-delimited
        /// string, and nothing in this class transforms them.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoResetPassword")]
        public class DtoResetPassword : IExtensible
        {
            private string _Email;
            private string _ResetVerify;
            private string _NewPassword;
            private string _UserName;
            private IExtension extensionObject;

            public DtoResetPassword() { }

            [ProtoMember(1, IsRequired = true, Name = @"Email", DataFormat = DataFormat.Default)]
            public string Email
            {
                get { return _Email; }
                set { _Email = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"ResetVerify", DataFormat = DataFormat.Default)]
            public string ResetVerify
            {
                get { return _ResetVerify; }
                set { _ResetVerify = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"NewPassword", DataFormat = DataFormat.Default)]
            public string NewPassword
            {
                get { return _NewPassword; }
                set { _NewPassword = value; }
            }
            [ProtoMember(4, IsRequired = true, Name = @"UserName", DataFormat = DataFormat.Default)]
            public string UserName
            {
                get { return _UserName; }
                set { _UserName = value; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// The property and schema Name are Username here but UserName in DtoResetPassword. The
        /// binary encoding does not care, since it depends only on the tag numbers.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoRequestReset")]
        public class DtoRequestReset : IExtensible
        {
            private string _Email;
            private string _Username;
            private string _Nationality;
            private IExtension extensionObject;

            public DtoRequestReset() { }

            [ProtoMember(1, IsRequired = true, Name = @"Email", DataFormat = DataFormat.Default)]
            public string Email
            {
                get { return _Email; }
                set { _Email = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"Username", DataFormat = DataFormat.Default)]
            public string Username
            {
                get { return _Username; }
                set { _Username = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"Nationality", DataFormat = DataFormat.Default)]
            public string Nationality
            {
                get { return _Nationality; }
                set { _Nationality = value; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// Nine required members, two of them enum-typed. Scalars, enums and strings are all
        /// written in tag order from 1 to 9.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoPass")]
        public class DtoPass : IExtensible
        {
            private int _SpendTime;
            private int _SpendStep;
            private string _McName;
            private int _LevelIndex;
            private PassLevelType _PassLevelType;
            private ClassiscResult _ClassiscResult;
            private string _InitPathList;
            private string _PlayPathList;
            private string _Nationality;
            private IExtension extensionObject;

            public DtoPass() { }

            /// <summary>
            /// SpendTime and SpendStep are tags 1 and 2 here but tags 11 and 10 in DtoResp_Mate, so
            /// copying between the two types must go by property name, not by tag.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name = @"SpendTime", DataFormat = DataFormat.TwosComplement)]
            public int SpendTime
            {
                get { return _SpendTime; }
                set { _SpendTime = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"SpendStep", DataFormat = DataFormat.TwosComplement)]
            public int SpendStep
            {
                get { return _SpendStep; }
                set { _SpendStep = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"McName", DataFormat = DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            [ProtoMember(4, IsRequired = true, Name = @"LevelIndex", DataFormat = DataFormat.TwosComplement)]
            public int LevelIndex
            {
                get { return _LevelIndex; }
                set { _LevelIndex = value; }
            }
            /// <summary>
            /// Because of TwosComplement, the enum is written through its integer value as a
            /// varint, the same encoding as the int members of this contract.
            /// </summary>
            [ProtoMember(5, IsRequired = true, Name = @"PassLevelType", DataFormat = DataFormat.TwosComplement)]
            public PassLevelType PassLevelType
            {
                get { return _PassLevelType; }
                set { _PassLevelType = value; }
            }
            [ProtoMember(6, IsRequired = true, Name = @"ClassiscResult", DataFormat = DataFormat.TwosComplement)]
            public ClassiscResult ClassiscResult
            {
                get { return _ClassiscResult; }
                set { _ClassiscResult = value; }
            }
            /// <summary>
            /// InitPathList and PlayPathList are single strings at tags 7 and 8, not repeated
            /// members. Whatever structure they hold travels as one length-delimited value.
            /// </summary>
            [ProtoMember(7, IsRequired = true, Name = @"InitPathList", DataFormat = DataFormat.Default)]
            public string InitPathList
            {
                get { return _InitPathList; }
                set { _InitPathList = value; }
            }
            [ProtoMember(8, IsRequired = true, Name = @"PlayPathList", DataFormat = DataFormat.Default)]
            public string PlayPathList
            {
                get { return _PlayPathList; }
                set { _PlayPathList = value; }
            }
            [ProtoMember(9, IsRequired = true, Name = @"Nationality", DataFormat = DataFormat.Default)]
            public string Nationality
            {
                get { return _Nationality; }
                set { _Nationality = value; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        /// <summary>
        /// The field declaration order differs from the tag order: _Id is declared last but Id is
        /// tag 1. protobuf-net writes by tag, so the wire order is Id, TaskDescribe, RequireCount,
        /// AwardCount, McNum, McType.
        /// </summary>
        [Serializable, ProtoContract(Name = @"DtoNomalTaskDay")]
        public class DtoNomalTaskDay : IExtensible
        {
            private string _TaskDescribe;
            private int _RequireCount;
            private int _AwardCount;
            private int _McNum;
            private int _McType;
            private int _Id;
            private IExtension extensionObject;

            public DtoNomalTaskDay() { }

            [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
            public int Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            [ProtoMember(2, IsRequired = true, Name = @"TaskDescribe", DataFormat = DataFormat.Default)]
            public string TaskDescribe
            {
                get { return _TaskDescribe; }
                set { _TaskDescribe = value; }
            }
            [ProtoMember(3, IsRequired = true, Name = @"RequireCount", DataFormat = DataFormat.TwosComplement)]
            public int RequireCount
            {
                get { return _RequireCount; }
                set { _RequireCount = value; }
            }
            [ProtoMember(4, IsRequired = true, Name = @"AwardCount", DataFormat = DataFormat.TwosComplement)]
            public int AwardCount
            {
                get { return _AwardCount; }
                set { _AwardCount = value; }
            }
            [ProtoMember(5, IsRequired = true, Name = @"McNum", DataFormat = DataFormat.TwosComplement)]
            public int McNum
            {
                get { return _McNum; }
                set { _McNum = value; }
            }
            [ProtoMember(6, IsRequired = true, Name = @"McType", DataFormat = DataFormat.TwosComplement)]
            public int McType
            {
                get { return _McType; }
                set { _McType = value; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }


        [Serializable, ProtoContract(Name = @"DtoMail")]
        public partial class DtoMail : IExtensible
        {
            private int _Id;
            private string _SenderNickName;
            private string _ReceiverNickName;
            private string _SendTime;
            private int _GetStatus;
            private int _GoldCount;
            private int _StaminaCount;
            private string _ContentDesc;
            private string _SenderHeadImage;
            private string _Sex;
            private string _SenderPngMd5;
            private int _SenderUserID;
            private string _Title;
            private int _IntellectCount;
            private IExtension extensionObject;

            /// <summary>
            /// As with the other contracts, this parameterless constructor leaves every field at
            /// its default: 0 for ints, null for strings and for extensionObject.
            /// </summary>
            public DtoMail() { }

            /// <summary>
            /// Id is tag 1 with a required varint encoding, so an Id of 0 is still written as key
            /// 0x08 followed by 0x00.
            /// </summary>
            [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = DataFormat.TwosComplement)]
            public int Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
        }
    }
}
