/*
 * Defines protobuf-net message contracts, nested in the partial McProtobufMessage class, for admin
 * activity and system-mail plans, mail judgement rules, localized text records, and item, price
 * and owned-item payloads. Each property is bound to a wire field by its ProtoMember tag number,
 * so the tag decides how a value is encoded and identified, not the order in which members are
 * declared. Container types such as Dto_Admin_SystemMailPlanList, SystemMailJudgeMentInfoList,
 * Il8nFormatList and DtoItemListAndPriceList wrap repeated fields of element types defined next to
 * them. The types implement IExtensible, which lets fields with tags they do not declare be kept
 * and written back out.
 */
namespace Com.Dorvilio.Model
{
    public partial class McProtobufMessage : global::ProtoBuf.IExtensible
    {
        public partial class RankingMatchAward : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Tag 3 with IsRequired = true means GoldAward is written even when it is zero.
            /// TwosComplement sends the int as a plain varint: 300 becomes the key byte 0x18 ((3
            /// &lt;&lt; 3) | 0) followed by 0xAC 0x02. A negative value is sign-extended to ten
            /// bytes, because no ZigZag step is applied.
            /// </summary>
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"GoldAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int GoldAward
            {
              get { return _GoldAward; }
              set { _GoldAward = value; }
            }
            /// <summary>
            /// Same encoding as GoldAward, on tag 4. The award ints are independent of each other,
            /// and nothing here checks their range, so zero and negative values pass through
            /// unchanged.
            /// </summary>
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"IntellectAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int IntellectAward
            {
              get { return _IntellectAward; }
              set { _IntellectAward = value; }
            }
            /// <summary>
            /// Tag 5. A new member needs a tag not yet used in this type: reusing 3, 4 or 5 would
            /// make existing data decode into the wrong property.
            /// </summary>
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"StaminaAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int StaminaAward
            {
              get { return _StaminaAward; }
              set { _StaminaAward = value; }
            }
            /// <summary>
            /// Gives protobuf-net the holder for fields whose tags this contract does not declare.
            /// With createIfMissing false, the helper may return null when nothing unknown was
            /// read. With true, it creates the holder through the ref field on first need, so
            /// unrecognised data survives a read followed by a write.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }

        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Dto_Admin_CreatActivity")]
        public partial class Dto_Admin_CreatActivity : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// protobuf-net needs a parameterless constructor to create the instance before it
            /// assigns fields from the stream. Strings stay null and the list stays empty until
            /// they are set.
            /// </summary>
            public Dto_Admin_CreatActivity() {}
            
            /// <summary>
            /// BeginTime and EndTime travel as plain strings. This contract neither parses nor
            /// compares them, so the receiver gets whatever text the sender wrote, and an EndTime
            /// earlier than BeginTime is not rejected here.
            /// </summary>
            private string _BeginTime;
            /// <summary>
            /// As a string on tag 1, this is written as the key 0x0A ((1 &lt;&lt; 3) | 2), then the
            /// UTF-8 byte length, then the bytes.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BeginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string BeginTime
            {
              get { return _BeginTime; }
              set { _BeginTime = value; }
            }
            private string _EndTime;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"EndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string EndTime
            {
              get { return _EndTime; }
              set { _EndTime = value; }
            }
            /// <summary>
            /// The Il8n-prefixed name and description are carried unchanged. This type does no
            /// lookup or formatting on them.
            /// </summary>
            private string _Il8nActivityName;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Il8nActivityName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Il8nActivityName
            {
              get { return _Il8nActivityName; }
              set { _Il8nActivityName = value; }
            }
            private string _Il8nActivityDesc;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Il8nActivityDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Il8nActivityDesc
            {
              get { return _Il8nActivityDesc; }
              set { _Il8nActivityDesc = value; }
            }
            /// <summary>
            /// The list is created with the object and the field is readonly, so InfoList is never
            /// null and has no setter. Deserialization adds items into this same instance. To
            /// replace the contents, callers clear it and add the new items rather than assigning a
            /// new list.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoActivityQuestInfo> _InfoList = new global::System.Collections.Generic.List<McProtobufMessage.DtoActivityQuestInfo>();
            /// <summary>
            /// The field has no IsRequired, and an empty list writes nothing. Each element goes out
            /// as its own length-delimited entry under key 0x32 ((6 &lt;&lt; 3) | 2), so three
            /// quest infos produce three such entries, and reading them back appends three items in
            /// that order.
            /// </summary>
            [global::ProtoBuf.ProtoMember(6, Name=@"InfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoActivityQuestInfo> InfoList
            {
                get { return _InfoList; }
            }
            

            /// <summary>
            /// McName is declared after InfoList but carries tag 5. Serialization follows tag
            /// numbers, so it is written between the description (4) and InfoList (6).
            /// </summary>
            private string _McName;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
              get { return _McName; }
              set { _McName = value; }
            }
            /// <summary>
            /// Stays null until GetExtensionObject is asked to create it or until unknown fields
            /// are read.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Dto_Admin_CreatSystemMailPlan")]
        public partial class Dto_Admin_CreatSystemMailPlan : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// A new plan starts with every string null, every int zero and isAboutTime false,
            /// until a caller or the deserializer sets them.
            /// </summary>
            public Dto_Admin_CreatSystemMailPlan() {}
            
            /// <summary>
            /// Required bool on tag 1, so false is still written, as the two bytes 0x08 0x00,
            /// rather than left out.
            /// </summary>
            private bool _isAboutTime;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isAboutTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool isAboutTime
            {
              get { return _isAboutTime; }
              set { _isAboutTime = value; }
            }
            private string _BeginTime;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"BeginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string BeginTime
            {
              get { return _BeginTime; }
              set { _BeginTime = value; }
            }
            private string _EndTime;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"EndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string EndTime
            {
              get { return _EndTime; }
              set { _EndTime = value; }
            }
            private string _Il8nSystemMailName;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Il8nSystemMailName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Il8nSystemMailName
            {
              get { return _Il8nSystemMailName; }
              set { _Il8nSystemMailName = value; }
            }
            private string _Il8nSystemMailDesc;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Il8nSystemMailDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Il8nSystemMailDesc
            {
              get { return _Il8nSystemMailDesc; }
              set { _Il8nSystemMailDesc = value; }
            }
            /// <summary>
            /// JudgeMent is an opaque string on tag 6. This type does not parse it or check it
            /// against SystemMailJudgeMentInfo.
            /// </summary>
            private string _JudgeMent;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"JudgeMent", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string JudgeMent
            {
              get { return _JudgeMent; }
              set { _JudgeMent = value; }
            }
            /// <summary>
            /// MaxCount is a required int with no bounds check here. Zero and negative values are
            /// sent as given, a negative one taking ten bytes.
            /// </summary>
            private int _MaxCount;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"MaxCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int MaxCount
            {
              get { return _MaxCount; }
              set { _MaxCount = value; }
            }
            /// <summary>
            /// The award ints on tags 8 to 11 use the same varint encoding as in RankingMatchAward,
            /// but under different tags (GoldAward is 9 here, 3 there). The two types therefore do
            /// not read each other's award fields.
            /// </summary>
            private int _ExpAward;
            [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ExpAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int ExpAward
            {
              get { return _ExpAward; }
              set { _ExpAward = value; }
            }
            private int _GoldAward;
            [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"GoldAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int GoldAward
            {
              get { return _GoldAward; }
              set { _GoldAward = value; }
            }
            private int _IntellectAward;
            [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"IntellectAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int IntellectAward
            {
              get { return _IntellectAward; }
              set { _IntellectAward = value; }
            }
            private int _StaminaAward;
            [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"StaminaAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int StaminaAward
            {
              get { return _StaminaAward; }
              set { _StaminaAward = value; }
            }
            /// <summary>
            /// ExtraAward is a free-form string on tag 12. Any structure inside it is left to the
            /// code that fills and reads it.
            /// </summary>
            private string _ExtraAward;
            [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"ExtraAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string ExtraAward
            {
              get { return _ExtraAward; }
              set { _ExtraAward = value; }
            }
            /// <summary>
            /// For this type, an Id on tag 13 read from a Dto_AdminCheckMailPlan payload has no
            /// member here. It lands in this extension object rather than being lost.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Dto_Admin_SystemMailPlanList")]
        public partial class Dto_Admin_SystemMailPlanList : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// A fresh instance holds an empty PlanList, which adds no PlanList entries to the
            /// output.
            /// </summary>
            public Dto_Admin_SystemMailPlanList() {}
            
            /// <summary>
            /// Readonly and created inline, so PlanList is never null. Deserialized plans are
            /// appended to it, one length-delimited entry per plan on tag 1, in list order.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.Dto_AdminCheckMailPlan> _PlanList = new global::System.Collections.Generic.List<McProtobufMessage.Dto_AdminCheckMailPlan>();
            [global::ProtoBuf.ProtoMember(1, Name=@"PlanList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.Dto_AdminCheckMailPlan> PlanList
            {
                get { return _PlanList; }
            }
            
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Dto_AdminCheckMailPlan")]
        public partial class Dto_AdminCheckMailPlan : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Tags 1 to 12 repeat Dto_Admin_CreatSystemMailPlan exactly, with the same names,
            /// types and formats, and Id is added on 13. Because of this, bytes written from either
            /// type can be read as the other. Changing a tag or format in one but not the other
            /// breaks that match.
            /// </summary>
            public Dto_AdminCheckMailPlan() {}
            
            private bool _isAboutTime;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"isAboutTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool isAboutTime
            {
              get { return _isAboutTime; }
              set { _isAboutTime = value; }
            }
            private string _BeginTime;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"BeginTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string BeginTime
            {
              get { return _BeginTime; }
              set { _BeginTime = value; }
            }
            private string _EndTime;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"EndTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string EndTime
            {
              get { return _EndTime; }
              set { _EndTime = value; }
            }
            private string _Il8nSystemMailName;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Il8nSystemMailName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Il8nSystemMailName
            {
              get { return _Il8nSystemMailName; }
              set { _Il8nSystemMailName = value; }
            }
            private string _Il8nSystemMailDesc;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Il8nSystemMailDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Il8nSystemMailDesc
            {
              get { return _Il8nSystemMailDesc; }
              set { _Il8nSystemMailDesc = value; }
            }
            private string _JudgeMent;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"JudgeMent", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string JudgeMent
            {
              get { return _JudgeMent; }
              set { _JudgeMent = value; }
            }
            private int _MaxCount;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"MaxCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int MaxCount
            {
              get { return _MaxCount; }
              set { _MaxCount = value; }
            }
            private int _ExpAward;
            [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ExpAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int ExpAward
            {
              get { return _ExpAward; }
              set { _ExpAward = value; }
            }
            private int _GoldAward;
            [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"GoldAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int GoldAward
            {
              get { return _GoldAward; }
              set { _GoldAward = value; }
            }
            private int _IntellectAward;
            [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"IntellectAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int IntellectAward
            {
              get { return _IntellectAward; }
              set { _IntellectAward = value; }
            }
            private int _StaminaAward;
            [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"StaminaAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int StaminaAward
            {
              get { return _StaminaAward; }
              set { _StaminaAward = value; }
            }
            private string _ExtraAward;
            [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"ExtraAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string ExtraAward
            {
              get { return _ExtraAward; }
              set { _ExtraAward = value; }
            }
            /// <summary>
            /// Id is the only member this type has beyond the create-plan fields. Being required,
            /// an Id of zero is still written, as 0x68 0x00.
            /// </summary>
            private int _Id;
            [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
              get { return _Id; }
              set { _Id = value; }
            }
            /// <summary>
            /// Holds any fields with tags above 13 or other tags this type lacks, so they are
            /// written back out unchanged.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SystemMailJudgeMentInfo")]
        public partial class SystemMailJudgeMentInfo : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// The enum travels as the varint of its underlying number. Renumbering a
            /// SystemMailJudgeType member changes how previously written data is read, even when
            /// names stay the same.
            /// </summary>
            private McProtobufMessage.SystemMailJudgeType _Type;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Type", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public McProtobufMessage.SystemMailJudgeType Type
            {
              get { return _Type; }
              set { _Type = value; }
            }
            /// <summary>
            /// JudgeSign and Target are carried as plain strings beside Type. This contract does
            /// not check that they make sense together.
            /// </summary>
            private string _JudgeSign;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"JudgeSign", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string JudgeSign
            {
              get { return _JudgeSign; }
              set { _JudgeSign = value; }
            }
            /// <summary>
            /// Target is required on tag 3, in the same form as JudgeSign.
            /// </summary>
            private string _Target;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Target", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Target
            {
              get { return _Target; }
              set { _Target = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"SystemMailJudgeMentInfoList")]
        public partial class SystemMailJudgeMentInfoList : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Readonly and never null. Each judgement goes out as its own entry on tag 1, and
            /// reading appends to this same list in stream order.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.SystemMailJudgeMentInfo> _List = new global::System.Collections.Generic.List<McProtobufMessage.SystemMailJudgeMentInfo>();
            [global::ProtoBuf.ProtoMember(1, Name=@"List", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.SystemMailJudgeMentInfo> List
            {
                get { return _List; }
            }
            
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Il8nFormat")]
        public partial class Il8nFormat : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// il8nVersion is an opaque string on tag 1. Nothing here compares or validates it.
            /// </summary>
            private string _il8nVersion;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"il8nVersion", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string il8nVersion
            {
              get { return _il8nVersion; }
              set { _il8nVersion = value; }
            }
            /// <summary>
            /// il8nBody is carried unchanged. Whether the params are applied to it is not decided
            /// in this type.
            /// </summary>
            private string _il8nBody;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"il8nBody", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string il8nBody
            {
              get { return _il8nBody; }
              set { _il8nBody = value; }
            }
            /// <summary>
            /// Repeated strings on tag 4. Each param is written as a separate length-delimited
            /// entry, so ["a", "bc"] produces two entries, and their order is kept on reading.
            /// </summary>
            private readonly global::System.Collections.Generic.List<string> _param = new global::System.Collections.Generic.List<string>();
            [global::ProtoBuf.ProtoMember(4, Name=@"param", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<string> param
            {
                get { return _param; }
            }
            
            /// <summary>
            /// isFormat is declared after param but carries tag 3, so on the wire it precedes the
            /// params. As a required bool, false is written as 0x18 0x00.
            /// </summary>
            private bool _isFormat;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isFormat", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool isFormat
            {
              get { return _isFormat; }
              set { _isFormat = value; }
            }
            /// <summary>
            /// translateType is an enum on tag 5, sent as its underlying number in the same varint
            /// form as the other enum fields here.
            /// </summary>
            private McProtobufMessage.Il8nLocalTranslateType _translateType;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"translateType", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public McProtobufMessage.Il8nLocalTranslateType translateType
            {
              get { return _translateType; }
              set { _translateType = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Il8nFormatList")]
        public partial class Il8nFormatList : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// il8nList is never null. An empty list writes no entries, and reading appends each
            /// Il8nFormat in the order received.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.Il8nFormat> _il8nList = new global::System.Collections.Generic.List<McProtobufMessage.Il8nFormat>();
            [global::ProtoBuf.ProtoMember(1, Name=@"il8nList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.Il8nFormat> il8nList
            {
                get { return _il8nList; }
            }
            
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoItem")]
        public partial class DtoItem : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Id on tag 1 and ItemID on tag 2 are separate required ints. Swapping their tags
            /// would silently exchange the two values in data read from existing payloads.
            /// </summary>
            private int _Id;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
              get { return _Id; }
              set { _Id = value; }
            }
            private int _ItemID;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"ItemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int ItemID
            {
              get { return _ItemID; }
              set { _ItemID = value; }
            }
            /// <summary>
            /// Count is required, so a zero count is still written. Nothing here stops it from
            /// being negative.
            /// </summary>
            private int _Count;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Count", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Count
            {
              get { return _Count; }
              set { _Count = value; }
            }
            /// <summary>
            /// Status is a plain int. This type attaches no named values to it.
            /// </summary>
            private int _Status;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Status
            {
              get { return _Status; }
              set { _Status = value; }
            }
            /// <summary>
            /// isTimeLimit and TimeLimit are both required and written independently. The contract
            /// does not tie TimeLimit's text to the flag, so TimeLimit is sent even when
            /// isTimeLimit is false.
            /// </summary>
            private bool _isTimeLimit;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"isTimeLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool isTimeLimit
            {
              get { return _isTimeLimit; }
              set { _isTimeLimit = value; }
            }
            private string _TimeLimit;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"TimeLimit", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string TimeLimit
            {
              get { return _TimeLimit; }
              set { _TimeLimit = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoItemPrice")]
        public partial class DtoItemPrice : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Price data for one ItemID. Sell and price figures sit in separate fields and are not
            /// combined by this type.
            /// </summary>
            private int _ItemID;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ItemID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int ItemID
            {
              get { return _ItemID; }
              set { _ItemID = value; }
            }
            private int _Sell_Gold;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Sell_Gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Sell_Gold
            {
              get { return _Sell_Gold; }
              set { _Sell_Gold = value; }
            }
            private int _Sell_Intellect;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Sell_Intellect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Sell_Intellect
            {
              get { return _Sell_Intellect; }
              set { _Sell_Intellect = value; }
            }
            private string _Sell_Extra;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Sell_Extra", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Sell_Extra
            {
              get { return _Sell_Extra; }
              set { _Sell_Extra = value; }
            }
            private int _Price_Gold;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Price_Gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Price_Gold
            {
              get { return _Price_Gold; }
              set { _Price_Gold = value; }
            }
            private int _Price_Intellect;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Price_Intellect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Price_Intellect
            {
              get { return _Price_Intellect; }
              set { _Price_Intellect = value; }
            }
            /// <summary>
            /// Sell_Off and Price_Off are doubles carried next to the integer figures. Any
            /// arithmetic mixing them happens in the code that uses this message.
            /// </summary>
            private double _Sell_Off;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"Sell_Off", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public double Sell_Off
            {
              get { return _Sell_Off; }
              set { _Sell_Off = value; }
            }
            private double _Price_Off;
            [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"Price_Off", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public double Price_Off
            {
              get { return _Price_Off; }
              set { _Price_Off = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoItemListAndPriceList")]
        public partial class DtoItemListAndPriceList : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// PriceList and OwnItemList are separate repeated fields on tags 1 and 2. A payload
            /// can carry prices for items that are not in OwnItemList, and the reverse.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoItemPrice> _PriceList = new global::System.Collections.Generic.List<McProtobufMessage.DtoItemPrice>();
            [global::ProtoBuf.ProtoMember(1, Name=@"PriceList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoItemPrice> PriceList
            {
                get { return _PriceList; }
            }
            
            /// <summary>
            /// Readonly and created inline, so OwnItemList is never null. Incoming DtoItem entries
            /// are appended in stream order.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoItem> _OwnItemList = new global::System.Collections.Generic.List<McProtobufMessage.DtoItem>();
            [global::ProtoBuf.ProtoMember(2, Name=@"OwnItemList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoItem> OwnItemList
            {
                get { return _OwnItemList; }
            }
            
            /// <summary>
            /// HeadList, McList and HeadRingList share the element type DtoOwnInvisibleItem, so
            /// only their tags, 3, 4 and 5, say which list an entry belongs to. Swapping two of
            /// those tags moves entries between lists when existing data is read.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoOwnInvisibleItem> _HeadList = new global::System.Collections.Generic.List<McProtobufMessage.DtoOwnInvisibleItem>();
            [global::ProtoBuf.ProtoMember(3, Name=@"HeadList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoOwnInvisibleItem> HeadList
            {
                get { return _HeadList; }
            }
            
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoOwnInvisibleItem> _McList = new global::System.Collections.Generic.List<McProtobufMessage.DtoOwnInvisibleItem>();
            [global::ProtoBuf.ProtoMember(4, Name=@"McList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoOwnInvisibleItem> McList
            {
                get { return _McList; }
            }
            
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoOwnInvisibleItem> _HeadRingList = new global::System.Collections.Generic.List<McProtobufMessage.DtoOwnInvisibleItem>();
            [global::ProtoBuf.ProtoMember(5, Name=@"HeadRingList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoOwnInvisibleItem> HeadRingList
            {
                get { return _HeadRingList; }
            }
            
            /// <summary>
            /// McSkinList uses the separate DtoOwnMcSkinItem type on tag 6. An empty list writes
            /// nothing, and reading appends entries in order.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoOwnMcSkinItem> _McSkinList = new global::System.Collections.Generic.List<McProtobufMessage.DtoOwnMcSkinItem>();
            [global::ProtoBuf.ProtoMember(6, Name=@"McSkinList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoOwnMcSkinItem> McSkinList
            {
                get { return _McSkinList; }
            }
            
            /// <summary>
            /// Keeps entries on tags other than 1 to 6, so they survive a read followed by a write.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoOwnInvisibleItem")]
        public partial class DtoOwnInvisibleItem : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// Content is a required string on tag 1. Each of the three lists that use this type
            /// fills it with its own meaning.
            /// </summary>
            private string _Content;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Content", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Content
            {
              get { return _Content; }
              set { _Content = value; }
            }
            /// <summary>
            /// isRealOwn is a required bool, so false is written, not left out.
            /// </summary>
            private bool _isRealOwn;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"isRealOwn", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool isRealOwn
            {
              get { return _isRealOwn; }
              set { _isRealOwn = value; }
            }
            private int _Id;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
              get { return _Id; }
              set { _Id = value; }
            }
            /// <summary>
            /// TimeLimitLine is an opaque string on tag 4. This type neither parses it nor checks
            /// it against isRealOwn.
            /// </summary>
            private string _TimeLimitLine;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"TimeLimitLine", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string TimeLimitLine
            {
              get { return _TimeLimitLine; }
              set { _TimeLimitLine = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
              { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
          }
  
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoOwnMcSkinItem")]
        public partial class DtoOwnMcSkinItem : global::ProtoBuf.IExtensible
        {
            /// <summary>
            /// SkinID, McName, isRealOwn and Id are required fields on tags 1 to 4. Each is written
            /// even at its default value, such as zero or false.
            /// </summary>
            private int _SkinID;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SkinID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int SkinID
            {
              get { return _SkinID; }
              set { _SkinID = value; }
            }
            private string _McName;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
              get { return _McName; }
              set { _McName = value; }
            }
            private bool _isRealOwn;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"isRealOwn", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool isRealOwn
            {
              get { return _isRealOwn; }
              set { _isRealOwn = value; }
            }
            /// <summary>
            /// Id on tag 4 is separate from SkinID on tag 1. The two can differ, and nothing here
            /// links them.
            /// </summary>
            private int _Id;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
              get { return _Id; }
              set { _Id = value; }
            }
            private string _TimeLimitLine;
            private global::ProtoBuf.IExtension extensionObject;
          }

    }
}
