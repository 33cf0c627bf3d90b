/*
 * Defines protobuf-net message contracts, nested in the partial McProtobufMessage class, for
 * activities and their quests, daily and other quest records, growth entries, item awards, payment
 * switches, seen goods, tips, ranking-match award rules and formula step descriptions. Each type
 * holds data only; its ProtoMember tags map properties to wire fields, and protobuf-net reads and
 * writes them. Most types also keep fields the serializer does not recognise in a per-instance
 * extension object through the IExtensible hook. Repeated fields are getter-only lists created
 * with their owner, so deserialization and callers add to the existing list rather than assigning
 * a new one. Some types nest others: DtoActivityInfo holds DtoActivityQuestInfo entries, which
 * hold DtoItemAward entries, and RankingMatchAwardRuleList holds RankingMatchAward entries.
 */
namespace Com.Dorvilio.Model
{
    using ProtoBuf;
    using System;
    using System.Collections.Generic;

    public partial class McProtobufMessage : IExtensible
    {
        /// <summary>
        /// Holds one activity: its localized name and description, time strings, texture and quest
        /// list. ActivityQuestList uses tag 4 though it is declared last, and protobuf-net writes
        /// fields in tag order, so on the wire it sits between McName (3) and BeginTime (5).
        /// </summary>
        [ProtoContract(Name="DtoActivityInfo"), Serializable]
        public class DtoActivityInfo : IExtensible
        {
            private IExtension extensionObject;
            /// <summary>
            /// The list is created once per instance and is readonly, so it is never null. The
            /// deserializer appends each tag-4 entry here, so merging a second payload into the
            /// same object adds to the existing quests instead of replacing them.
            /// </summary>
            private readonly List<McProtobufMessage.DtoActivityQuestInfo> _ActivityQuestList = new List<McProtobufMessage.DtoActivityQuestInfo>();

            /// <summary>
            /// IsRequired makes protobuf-net write this member even when it holds a default, so tag
            /// 1 is always present for the receiver. The localized node list is encoded as a nested
            /// length-prefixed message.
            /// </summary>
            [ProtoMember(1, IsRequired=true, DataFormat=DataFormat.Default, Name="ActivityName")]
            public McProtobufMessage.DtoIl8nDatNodeList ActivityName { get; set; }

            [ProtoMember(2, IsRequired=true, DataFormat=DataFormat.Default, Name="ActivityDeac")]
            public McProtobufMessage.DtoIl8nDatNodeList ActivityDeac { get; set; }

            [ProtoMember(3, IsRequired=true, DataFormat=DataFormat.Default, Name="McName")]
            public string McName { get; set; }

            /// <summary>
            /// BeginTime and EndTime are plain strings, and nothing here parses or checks their
            /// format, so any ordering or comparison is left to the code that reads them.
            /// </summary>
            [ProtoMember(5, IsRequired=true, DataFormat=DataFormat.Default, Name="BeginTime")]
            public string BeginTime { get; set; }

            [ProtoMember(6, IsRequired=true, DataFormat=DataFormat.Default, Name="EndTime")]
            public string EndTime { get; set; }

            /// <summary>
            /// TwosComplement is the plain varint int32 encoding, in which 7 takes one byte but a
            /// negative ID such as -1 is sign-extended and takes ten bytes.
            /// </summary>
            [ProtoMember(7, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="ActivityID")]
            public int ActivityID { get; set; }

            [ProtoMember(8, IsRequired=true, DataFormat=DataFormat.Default, Name="ActivityTexture")]
            public string ActivityTexture { get; set; }

            [ProtoMember(4, DataFormat=DataFormat.Default, Name="ActivityQuestList")]
            public List<McProtobufMessage.DtoActivityQuestInfo> ActivityQuestList
            {
                get
                {
                    return this._ActivityQuestList;
                }
            }

            /// <summary>
            /// protobuf-net calls this hook to store fields it does not recognise. Passing the
            /// field by ref lets the helper create the extension object only when it is first
            /// needed, so the field stays null when every incoming field was known.
            /// </summary>
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// One quest inside an activity, with three numeric awards and a list of item awards,
        /// target and progress counters, a status, and the owning ActivityID.
        /// </summary>
        [ProtoContract(Name="DtoActivityQuestInfo"), Serializable]
        public class DtoActivityQuestInfo : IExtensible
        {
            private IExtension extensionObject;
            private readonly List<McProtobufMessage.DtoItemAward> _ItemAwardList = new List<McProtobufMessage.DtoItemAward>();

            [ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="RecordID")]
            public int RecordID { get; set; }

            [ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="ActivityQuestEnumNum")]
            public int ActivityQuestEnumNum { get; set; }

            [ProtoMember(3, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="GoldAward")]
            public int GoldAward { get; set; }

            [ProtoMember(4, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="IntellectAward")]
            public int IntellectAward { get; set; }

            [ProtoMember(5, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="StaminaAward")]
            public int StaminaAward { get; set; }

            [ProtoMember(6, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="TargetNum")]
            public int TargetNum { get; set; }

            /// <summary>
            /// Progess and TargetNum are independent ints, and nothing here clamps progress to the
            /// target or derives Status from them, so a pair such as Progess 12 with TargetNum 10
            /// is serialized unchanged.
            /// </summary>
            [ProtoMember(7, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Progess")]
            public int Progess { get; set; }

            /// <summary>
            /// The enum is written as its underlying integer, with the same varint rule as the int
            /// fields, so renumbering a QuestStatus member changes what existing readers decode.
            /// </summary>
            [ProtoMember(8, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Status")]
            public McProtobufMessage.QuestStatus Status { get; set; }

            [ProtoMember(9, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="ActivityID")]
            public int ActivityID { get; set; }

            /// <summary>
            /// Tag 11 is declared before ItemAwardList's tag 10, but protobuf-net writes by tag, so
            /// ItemAwardList comes before ExtraData in the output.
            /// </summary>
            [ProtoMember(11, IsRequired=true, DataFormat=DataFormat.Default, Name="ExtraData")]
            public string ExtraData { get; set; }

            /// <summary>
            /// Getter-only, so callers add item awards to this list with Add. The readonly backing
            /// list cannot be swapped, and a message with no tag-10 entries leaves it empty rather
            /// than null.
            /// </summary>
            [ProtoMember(10, DataFormat=DataFormat.Default, Name="ItemAwardList")]
            public List<McProtobufMessage.DtoItemAward> ItemAwardList
            {
                get
                {
                    return this._ItemAwardList;
                }
            }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// A daily quest record with its own row Id and a QuestId, a type string, target and
        /// progress counters, a status, and four numeric awards including experience. Every member
        /// is a required field.
        /// </summary>
        [ProtoContract(Name="DtoDailyQuest"), Serializable]
        public class DtoDailyQuest : IExtensible
        {
            private IExtension extensionObject;

            [ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Id")]
            public int Id { get; set; }

            [ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="QuestId")]
            public int QuestId { get; set; }

            [ProtoMember(3, IsRequired=true, DataFormat=DataFormat.Default, Name="DailyQuestType")]
            public string DailyQuestType { get; set; }

            [ProtoMember(4, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="TargetNum")]
            public int TargetNum { get; set; }

            [ProtoMember(5, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="ProgessNum")]
            public int ProgessNum { get; set; }

            [ProtoMember(6, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Status")]
            public McProtobufMessage.QuestStatus Status { get; set; }

            [ProtoMember(7, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="ExpAward")]
            public int ExpAward { get; set; }

            [ProtoMember(8, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="GoldAward")]
            public int GoldAward { get; set; }

            [ProtoMember(9, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="IntellectAward")]
            public int IntellectAward { get; set; }

            [ProtoMember(10, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="StaminaAward")]
            public int StaminaAward { get; set; }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// Three required ints, with Status using the same QuestStatus enum as the quest types in
        /// this file.
        /// </summary>
        [ProtoContract(Name="DtoGrowUpReachLevelInfo"), Serializable]
        public class DtoGrowUpReachLevelInfo : IExtensible
        {
            private IExtension extensionObject;

            [ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Id")]
            public int Id { get; set; }

            [ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Status")]
            public McProtobufMessage.QuestStatus Status { get; set; }

            [ProtoMember(3, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="TitleTabelIndex")]
            public int TitleTabelIndex { get; set; }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// Pairs an item ID with a count. Both are required varints, so a zero count is still
        /// written as an explicit field rather than left out.
        /// </summary>
        [ProtoContract(Name="DtoItemAward"), Serializable]
        public class DtoItemAward : IExtensible
        {
            private IExtension extensionObject;

            [ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="ItemID")]
            public int ItemID { get; set; }

            [ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Count")]
            public int Count { get; set; }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// Wraps a repeated DtoItemAward under tag 1 so that a list of awards can be sent as a
        /// message of its own. The same list shape appears inside DtoActivityQuestInfo under tag
        /// 10.
        /// </summary>
        [ProtoContract(Name="DtoItemAwardList"), Serializable]
        public class DtoItemAwardList : IExtensible
        {
            private IExtension extensionObject;
            private readonly List<McProtobufMessage.DtoItemAward> _ItemAwardList = new List<McProtobufMessage.DtoItemAward>();

            [ProtoMember(1, DataFormat=DataFormat.Default, Name="ItemAwardList")]
            public List<McProtobufMessage.DtoItemAward> ItemAwardList
            {
                get
                {
                    return this._ItemAwardList;
                }
            }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// A growth entry with an Id, status, progress, a free-form description, an enum number
        /// held as a plain int, and McName.
        /// </summary>
        [ProtoContract(Name="DtoMcGrowUpInfo"), Serializable]
        public class DtoMcGrowUpInfo : IExtensible
        {
            private IExtension extensionObject;

            [ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Id")]
            public int Id { get; set; }

            [ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Status")]
            public McProtobufMessage.QuestStatus Status { get; set; }

            [ProtoMember(3, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Progess")]
            public int Progess { get; set; }

            [ProtoMember(4, IsRequired=true, DataFormat=DataFormat.Default, Name="ExtraDesc")]
            public string ExtraDesc { get; set; }

            /// <summary>
            /// EnumNum stays an int on the wire, so any value decodes without being checked against
            /// an enum type.
            /// </summary>
            [ProtoMember(5, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="EnumNum")]
            public int EnumNum { get; set; }

            [ProtoMember(6, IsRequired=true, DataFormat=DataFormat.Default, Name="McName")]
            public string McName { get; set; }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// A channel and platform pair of strings with an int switch. Because IsAble is an int and
        /// not a bool, values other than 0 and 1 come through a round trip unchanged.
        /// </summary>
        [ProtoContract(Name="Dto_PayPlatformSwitch"), Serializable]
        public class Dto_PayPlatformSwitch : IExtensible
        {
            private IExtension extensionObject;

            [ProtoMember(1, IsRequired=true, DataFormat=DataFormat.Default, Name="PayChannel")]
            public string PayChannel { get; set; }

            [ProtoMember(2, IsRequired=true, DataFormat=DataFormat.Default, Name="PayPlatform")]
            public string PayPlatform { get; set; }

            [ProtoMember(3, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="IsAble")]
            public int IsAble { get; set; }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// A compact quest record holding a row Id, a QuestId, a completion counter and the shared
        /// status enum.
        /// </summary>
        [ProtoContract(Name="DtoQuestInfo"), Serializable]
        public class DtoQuestInfo : IExtensible
        {
            private IExtension extensionObject;

            [ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Id")]
            public int Id { get; set; }

            [ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="QuestId")]
            public int QuestId { get; set; }

            [ProtoMember(3, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="FinishCount")]
            public int FinishCount { get; set; }

            [ProtoMember(4, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Status")]
            public McProtobufMessage.QuestStatus Status { get; set; }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// Three required fields: a record ID, a goods ID and a pay type string.
        /// </summary>
        [ProtoContract(Name="DtoSeenGoods"), Serializable]
        public class DtoSeenGoods : IExtensible
        {
            private IExtension extensionObject;

            [ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="ID")]
            public int ID { get; set; }

            [ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="GoodsID")]
            public int GoodsID { get; set; }

            [ProtoMember(3, IsRequired=true, DataFormat=DataFormat.Default, Name="PayType")]
            public string PayType { get; set; }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        public partial class DtoSystemFormula : IExtensible
        {
        }

        /// <summary>
        /// A container whose only field is the repeated Dto_TipsInfo list under tag 1. With no
        /// tips, the serialized form is empty apart from any retained unknown fields.
        /// </summary>
        [ProtoContract(Name="Dto_Tips"), Serializable]
        public class Dto_Tips : IExtensible
        {
            private IExtension extensionObject;
            private readonly List<McProtobufMessage.Dto_TipsInfo> _TipsList = new List<McProtobufMessage.Dto_TipsInfo>();

            [ProtoMember(1, DataFormat=DataFormat.Default, Name="TipsList")]
            public List<McProtobufMessage.Dto_TipsInfo> TipsList
            {
                get
                {
                    return this._TipsList;
                }
            }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// One tip, made up of an Id, a localized description node list, and AbleView kept as a
        /// string.
        /// </summary>
        [ProtoContract(Name="Dto_TipsInfo"), Serializable]
        public class Dto_TipsInfo : IExtensible
        {
            private IExtension extensionObject;

            [ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="Id")]
            public int Id { get; set; }

            [ProtoMember(2, IsRequired=true, DataFormat=DataFormat.Default, Name="TipDesc")]
            public McProtobufMessage.DtoIl8nDatNodeList TipDesc { get; set; }

            [ProtoMember(3, IsRequired=true, DataFormat=DataFormat.Default, Name="AbleView")]
            public string AbleView { get; set; }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        [ProtoContract(Name="RankingMatchAward"), Serializable]
        public partial class RankingMatchAward : IExtensible
        {
            /// <summary>
            /// Backing fields for the rank-interval and item-award strings exposed below. Both are
            /// plain strings, so any interval syntax or item encoding inside them is not
            /// interpreted here.
            /// </summary>
            private string _RankInterval;
            private string _ItemAward;
            private int _GoldAward;
            private int _IntellectAward;
            private int _StaminaAward;
            private IExtension extensionObject;

            /// <summary>
            /// An explicit property over _RankInterval that behaves like an auto-property;
            /// IsRequired keeps tag 1 written even when the value is a default.
            /// </summary>
            [ProtoMember(1, IsRequired=true, DataFormat=DataFormat.Default, Name="RankInterval")]
            public string RankInterval
            {
                get
                {
                    return this._RankInterval;
                }
                set
                {
                    this._RankInterval = value;
                }
            }

            [ProtoMember(2, IsRequired=true, DataFormat=DataFormat.Default, Name="ItemAward")]
            public string ItemAward
            {
                get
                {
                    return this._ItemAward;
                }
                set
                {
                    this._ItemAward = value;
                }
            }
        }

        /// <summary>
        /// Holds the repeated RankingMatchAward rules under tag 1. The property has no setter, so
        /// callers fill it with Add.
        /// </summary>
        [ProtoContract(Name="RankingMatchAwardRuleList"), Serializable]
        public class RankingMatchAwardRuleList : IExtensible
        {
            private IExtension extensionObject;
            private readonly List<McProtobufMessage.RankingMatchAward> _AwardRuleList = new List<McProtobufMessage.RankingMatchAward>();

            [ProtoMember(1, DataFormat=DataFormat.Default, Name="AwardRuleList")]
            public List<McProtobufMessage.RankingMatchAward> AwardRuleList
            {
                get
                {
                    return this._AwardRuleList;
                }
            }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }

        /// <summary>
        /// Ties a FromIndex and EndIndex pair to a localized description. Nothing here checks that
        /// FromIndex is at most EndIndex, so a reversed range is serialized unchanged.
        /// </summary>
        [ProtoContract(Name="SystemFormulaStepDescIl8n"), Serializable]
        public class SystemFormulaStepDescIl8n : IExtensible
        {
            private IExtension extensionObject;

            [ProtoMember(1, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="FromIndex")]
            public int FromIndex { get; set; }

            [ProtoMember(2, IsRequired=true, DataFormat=DataFormat.TwosComplement, Name="EndIndex")]
            public int EndIndex { get; set; }

            [ProtoMember(3, IsRequired=true, DataFormat=DataFormat.Default, Name="Il8nDesc")]
            public McProtobufMessage.DtoIl8nDatNodeList Il8nDesc { get; set; }

            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            {
                return Extensible.GetExtensionObject(ref this.extensionObject, createIfMissing);
            }
        }
    }
}
