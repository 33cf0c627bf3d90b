/*
 * Defines the message classes nested in McProtobufMessage that protobuf-net turns into bytes and
 * back: in-fight updates (state, Euler angles, completion, leaving a room, host exit), system mail
 * and its list, backpack items, and custom and system formulas with the query result that bundles
 * them. Each class keeps private fields behind get/set properties, and each ProtoMember tag number
 * fixes the field number written to the wire. Several classes nest others: DtoCustomFormula holds
 * a DtoCustomFormulaRecord, which holds a DtoCustomFormulaSubmit, and DtoCustomFormulaQuery and
 * DtoSystemMailList hold lists of these types. Every class also implements IExtensible with a
 * per-instance store that protobuf-net can fill with fields whose tags the class does not declare.
 * There is no logic beyond storage, so the only order the code needs is to fill the properties
 * before serializing.
 */
namespace Com.Dorvilio.Model
{
    
    /// <summary>
    /// 模型动态更新
    /// </summary>
    public partial class McProtobufMessage : global::ProtoBuf.IExtensible
    {
        /// <summary>
        /// 模型状态改变
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoStateUpdate")]
        public class DtoStateUpdate : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// UserId and RoomId take tags 1 and 2 in this message. Peers match fields by number,
            /// not by name. Renaming a property leaves the bytes unchanged, but renumbering a tag
            /// makes the other side read the value into a different field or drop it.
            /// </summary>
            private int _UserId;
            /// <summary>
            /// TwosComplement writes the int as a plain varint. For example, UserId 300 becomes key
            /// 0x08 followed by 0xAC 0x02, three bytes in all, while any negative value is
            /// sign-extended to 64 bits and costs ten bytes plus the key. IsRequired = true makes
            /// protobuf-net write the member even when it holds 0.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserId
            {
                get { return _UserId; }
                set { _UserId = value; }
            }
            private int _RoomId;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RoomId
            {
                get { return _RoomId; }
                set { _RoomId = value; }
            }
            /// <summary>
            /// Path is a nested message under tag 3. Its bytes are written as a length-delimited
            /// block: key 0x1A, then the byte count, then the encoded DtoPathOfMc, so the outer
            /// message's size grows with whatever Path holds.
            /// </summary>
            private McProtobufMessage.DtoPathOfMc _Path;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Path", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoPathOfMc Path
            {
                get { return _Path; }
                set { _Path = value; }
            }
            /// <summary>
            /// The field starts null and is given storage only when protobuf-net asks for it with
            /// createIfMissing true. This happens on reading a field whose tag this class does not
            /// declare. Those bytes are then kept and written back on reserialization, so fields
            /// sent by a peer with a wider contract survive a round trip through this class.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            /// <summary>
            /// This is an explicit interface implementation, so it is reachable only through
            /// IExtensible. It passes the field by ref to Extensible.GetExtensionObject, which lets
            /// a newly created store be saved into this instance; with createIfMissing false and
            /// nothing stored yet, the field's current null is what comes back.
            /// </summary>
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// 房主离开
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoNotHostExit")]
        public class DtoNotHostExit : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// This message carries only UserId at tag 1. A UserId of 5 encodes as the two bytes
            /// 0x08 0x05, and because the member is required, a UserId of 0 still goes out as 0x08
            /// 0x00 rather than an empty message.
            /// </summary>
            private int _UserId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserId
            {
                get { return _UserId; }
                set { _UserId = value; }
            }
            /// <summary>
            /// Each instance owns its own store. Copying values into another DtoNotHostExit through
            /// the properties does not carry over unknown fields held here.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// This message pairs a user with a time under tags 1 and 2, the same tags DtoCompleteMc
        /// gives UserId and CostTime. Bytes of a DtoCompleteMc read as this type therefore fill
        /// UserId and UserCostTime, and the extra RoomId at tag 3 lands in the extension store.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoHasUserCompletedMc")]
        public class DtoHasUserCompletedMc : global::ProtoBuf.IExtensible
        {
            
            private int _UserId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserId
            {
                get { return _UserId; }
                set { _UserId = value; }
            }
            /// <summary>
            /// The time is carried as a raw int varint. Nothing in this class converts or checks
            /// its unit or range.
            /// </summary>
            private int _UserCostTime;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UserCostTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserCostTime
            {
                get { return _UserCostTime; }
                set { _UserCostTime = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// Here RoomId is tag 1 and UserId is tag 2, the reverse of DtoStateUpdate and
        /// DtoAngleUpdate. Code that builds these messages by hand or maps bytes between them must
        /// not assume one tag order for both ids.
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoLeaveRoomInFight")]
        public class DtoLeaveRoomInFight : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// RoomId is required at tag 1, so a RoomId of 0 is still written as 0x08 0x00.
            /// </summary>
            private int _RoomId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RoomId
            {
                get { return _RoomId; }
                set { _RoomId = value; }
            }
            /// <summary>
            /// UserId at tag 2 uses key byte 0x10. A value of 7 is sent as 0x10 0x07.
            /// </summary>
            private int _UserId;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserId
            {
                get { return _UserId; }
                set { _UserId = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// 欧拉角改变
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoAngleUpdate")]
        public class DtoAngleUpdate : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// UserId and RoomId use tags 1 and 2 as in DtoStateUpdate, so both messages start with
            /// the same two keys 0x08 and 0x10.
            /// </summary>
            private int _UserId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserId
            {
                get { return _UserId; }
                set { _UserId = value; }
            }
            private int _RoomId;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RoomId
            {
                get { return _RoomId; }
                set { _RoomId = value; }
            }
            /// <summary>
            /// FixedSize stores each float as protobuf wire type 5: four little-endian bytes,
            /// whatever the value. The key for tag 3 is (3&lt;&lt;3)|5 = 0x1D, so each rotate field
            /// always costs five bytes, fifteen for all three. With UserId 1 and RoomId 1 the whole
            /// message is 4 + 15 = 19 bytes.
            /// </summary>
            private float _RotateA;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"RotateA", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public float RotateA
            {
                get { return _RotateA; }
                set { _RotateA = value; }
            }
            /// <summary>
            /// RotateB is tag 4 with key 0x25. Like RotateA, it is written even at 0.0 because it
            /// is required.
            /// </summary>
            private float _RotateB;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"RotateB", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public float RotateB
            {
                get { return _RotateB; }
                set { _RotateB = value; }
            }
            /// <summary>
            /// RotateC is tag 5 with key 0x2D. The three rotate values are carried independently,
            /// and nothing here normalises or wraps them.
            /// </summary>
            private float _RotateC;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"RotateC", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
            public float RotateC
            {
                get { return _RotateC; }
                set { _RotateC = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// 完成速度模式时,单个客户端数据发送给服务器
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoCompleteMc")]
        public class DtoCompleteMc : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// The order is UserId, CostTime, RoomId at tags 1 to 3. The first two line up with
            /// DtoHasUserCompletedMc, so only tag 3 tells these two messages apart on the wire.
            /// </summary>
            private int _UserId;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserId
            {
                get { return _UserId; }
                set { _UserId = value; }
            }
            /// <summary>
            /// CostTime is a signed int varint. A negative time would cost ten bytes, and nothing
            /// here rejects it.
            /// </summary>
            private int _CostTime;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CostTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int CostTime
            {
                get { return _CostTime; }
                set { _CostTime = value; }
            }
            /// <summary>
            /// RoomId sits at tag 3 here, unlike DtoStateUpdate and DtoAngleUpdate, where tag 3
            /// holds Path or RotateA.
            /// </summary>
            private int _RoomId;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RoomId
            {
                get { return _RoomId; }
                set { _RoomId = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// 系统邮件
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoSystemMail")]
        public class DtoSystemMail : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// All eleven members of the mail are required with tags 1 to 11, so every key fits in
            /// one byte. On reading, each property is set from its own tag regardless of the order
            /// the bytes arrive in.
            /// </summary>
            private int _Id;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            /// <summary>
            /// Strings use wire type 2: the key, a length, then UTF-8 bytes. A title of "ab" is
            /// written as 0x12 0x02 0x61 0x62. Characters outside ASCII take more bytes than
            /// characters, and the length counts bytes.
            /// </summary>
            private string _Title;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Title", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Title
            {
                get { return _Title; }
                set { _Title = value; }
            }
            /// <summary>
            /// Desc is tag 3 with key 0x1A. Its length prefix grows to two bytes once the UTF-8
            /// text reaches 128 bytes.
            /// </summary>
            private string _Desc;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Desc
            {
                get { return _Desc; }
                set { _Desc = value; }
            }
            /// <summary>
            /// The four award amounts at tags 4 to 7 are plain int varints. Because they are
            /// required, an award of 0 still occupies two bytes, for example 0x20 0x00 for
            /// ExpAward.
            /// </summary>
            private int _ExpAward;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ExpAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int ExpAward
            {
                get { return _ExpAward; }
                set { _ExpAward = value; }
            }
            private int _GoldAward;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"GoldAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int GoldAward
            {
                get { return _GoldAward; }
                set { _GoldAward = value; }
            }
            private int _IntellectAward;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"IntellectAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int IntellectAward
            {
                get { return _IntellectAward; }
                set { _IntellectAward = value; }
            }
            private int _StaminaAward;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"StaminaAward", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int StaminaAward
            {
                get { return _StaminaAward; }
                set { _StaminaAward = value; }
            }
            /// <summary>
            /// ExtraAward is carried as an opaque string. This class does not parse or validate its
            /// contents; whatever structure it has is up to the code that fills and reads it.
            /// </summary>
            private string _ExtraAward;
            [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"ExtraAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string ExtraAward
            {
                get { return _ExtraAward; }
                set { _ExtraAward = value; }
            }
            /// <summary>
            /// Status is a bare int with no enum attached. Any value, including negatives, passes
            /// through unchanged.
            /// </summary>
            private int _Status;
            [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Status
            {
                get { return _Status; }
                set { _Status = value; }
            }
            /// <summary>
            /// CreatTime is a string, not a DateTime, so no parsing or format check happens here.
            /// Comparing or sorting by it compares text.
            /// </summary>
            private string _CreatTime;
            [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"CreatTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string CreatTime
            {
                get { return _CreatTime; }
                set { _CreatTime = value; }
            }
            /// <summary>
            /// A bool with the default format is a varint 0 or 1. Tag 11 gives key 0x58, so false
            /// is sent as 0x58 0x00.
            /// </summary>
            private bool _isDynamic;
            [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"isDynamic", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool isDynamic
            {
                get { return _isDynamic; }
                set { _isDynamic = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// 系统邮件列表
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoSystemMailList")]
        public class DtoSystemMailList : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// The list is created with the instance and has no setter. protobuf-net fills it by
            /// calling Add once per repeated tag-1 entry, so deserializing into an instance that
            /// already holds mails appends to them rather than replacing them. An empty list writes
            /// nothing, so an empty list and an absent one read back the same.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoSystemMail> _SystemMails = new global::System.Collections.Generic.List<McProtobufMessage.DtoSystemMail>();
            /// <summary>
            /// Each mail is written as its own length-delimited tag-1 record, in list order. The
            /// list has no IsRequired setting, since a repeated field may have zero entries.
            /// </summary>
            [global::ProtoBuf.ProtoMember(1, Name=@"SystemMails", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoSystemMail> SystemMails
            {
                get { return _SystemMails; }
            }
        
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// 背包物品
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoUserItem")]
        public class DtoUserItem : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// The backpack item is five required members at tags 1 to 5. Four are strings, so
            /// their size depends on their text length.
            /// </summary>
            private string _ItemName;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"ItemName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string ItemName
            {
                get { return _ItemName; }
                set { _ItemName = value; }
            }
            /// <summary>
            /// GetDate and OverDate are strings, as with CreatTime in the mail. No date arithmetic
            /// or expiry check is done in this class.
            /// </summary>
            private string _GetDate;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"GetDate", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string GetDate
            {
                get { return _GetDate; }
                set { _GetDate = value; }
            }
            private string _OverDate;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"OverDate", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string OverDate
            {
                get { return _OverDate; }
                set { _OverDate = value; }
            }
            /// <summary>
            /// IsOverAble is an int, not a bool, so any value is carried as-is by the varint.
            /// </summary>
            private int _IsOverAble;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"IsOverAble", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int IsOverAble
            {
                get { return _IsOverAble; }
                set { _IsOverAble = value; }
            }
            /// <summary>
            /// AdditionalRemark is an opaque string at tag 5 that is passed through without
            /// interpretation.
            /// </summary>
            private string _AdditionalRemark;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"AdditionalRemark", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string AdditionalRemark
            {
                get { return _AdditionalRemark; }
                set { _AdditionalRemark = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// 自定义配方提交
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoCustomFormulaSubmit")]
        public class DtoCustomFormulaSubmit : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// McName is the first member. It is followed by two path lists at tags 2 and 3 and
            /// then descriptive strings and a flag at tags 4 to 10.
            /// </summary>
            private string _McName;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            /// <summary>
            /// InitPath and FormulaPath share the element type and are told apart only by tag, 2
            /// versus 3. Their entries keep list order, and, as with every list here, reading into
            /// an existing instance appends.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc> _InitPath = new global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc>();
            [global::ProtoBuf.ProtoMember(2, Name=@"InitPath", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc> InitPath
            {
                get { return _InitPath; }
            }
        
            /// <summary>
            /// FormulaPath has no setter. To replace its contents, clear the list and add to it
            /// rather than assigning a new list.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc> _FormulaPath = new global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc>();
            [global::ProtoBuf.ProtoMember(3, Name=@"FormulaPath", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc> FormulaPath
            {
                get { return _FormulaPath; }
            }
        
            /// <summary>
            /// The plan, visual, description, materials and step-description members at tags 4 to 8
            /// are all free strings with no parsing here.
            /// </summary>
            private string _FormulaPlan;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"FormulaPlan", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string FormulaPlan
            {
                get { return _FormulaPlan; }
                set { _FormulaPlan = value; }
            }
            private string _FormulaVisual;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"FormulaVisual", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string FormulaVisual
            {
                get { return _FormulaVisual; }
                set { _FormulaVisual = value; }
            }
            private string _FormulaDesc;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"FormulaDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string FormulaDesc
            {
                get { return _FormulaDesc; }
                set { _FormulaDesc = value; }
            }
            private string _FormulaMaterials;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"FormulaMaterials", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string FormulaMaterials
            {
                get { return _FormulaMaterials; }
                set { _FormulaMaterials = value; }
            }
            private string _StepDesc;
            [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"StepDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string StepDesc
            {
                get { return _StepDesc; }
                set { _StepDesc = value; }
            }
            /// <summary>
            /// isOpen is a bool at tag 9, written as 0x48 followed by 0 or 1.
            /// </summary>
            private bool _isOpen;
            [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool isOpen
            {
                get { return _isOpen; }
                set { _isOpen = value; }
            }
            /// <summary>
            /// FormulaName comes last at tag 10 with key 0x52, even though it is declared after the
            /// other strings. Tag order in the class does not need to match declaration order.
            /// </summary>
            private string _FormulaName;
            [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"FormulaName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string FormulaName
            {
                get { return _FormulaName; }
                set { _FormulaName = value; }
            }
            
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// 自定义配方记录
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoCustomFormulaRecord")]
        public class DtoCustomFormulaRecord : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// Status and IsSystem are ints rather than enums or bools, so values other than 0 and
            /// 1 are carried unchanged.
            /// </summary>
            private int _Status;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Status
            {
                get { return _Status; }
                set { _Status = value; }
            }
            private int _IsSystem;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"IsSystem", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int IsSystem
            {
                get { return _IsSystem; }
                set { _IsSystem = value; }
            }
            private string _CreatTime;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"CreatTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string CreatTime
            {
                get { return _CreatTime; }
                set { _CreatTime = value; }
            }
            private int _Id;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            /// <summary>
            /// The whole submitted formula is embedded under tag 5, including both path lists. The
            /// record's encoded size therefore grows with the number of path entries in the submit.
            /// </summary>
            private McProtobufMessage.DtoCustomFormulaSubmit _FormulaRecord;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"FormulaRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoCustomFormulaSubmit FormulaRecord
            {
                get { return _FormulaRecord; }
                set { _FormulaRecord = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// 自定义配方记录
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoCustomFormula")]
        public class DtoCustomFormula : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// This adds a third level of nesting: DtoCustomFormula, then
            /// DtoCustomFormulaRecord.FormulaRecord, then DtoCustomFormulaSubmit and its lists.
            /// Each level is length-prefixed, so the outer length counts every inner byte.
            /// </summary>
            private McProtobufMessage.DtoCustomFormulaRecord _FormulaRecord;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"FormulaRecord", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoCustomFormulaRecord FormulaRecord
            {
                get { return _FormulaRecord; }
                set { _FormulaRecord = value; }
            }
            private string _NickName;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"NickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string NickName
            {
                get { return _NickName; }
                set { _NickName = value; }
            }
            /// <summary>
            /// HeadImg and HeadMD5 are plain strings at tags 3 and 4. No hashing or comparison is
            /// done in this class.
            /// </summary>
            private string _HeadImg;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"HeadImg", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string HeadImg
            {
                get { return _HeadImg; }
                set { _HeadImg = value; }
            }
            private string _HeadMD5;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"HeadMD5", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string HeadMD5
            {
                get { return _HeadMD5; }
                set { _HeadMD5 = value; }
            }
            /// <summary>
            /// The property is spelled UserID here, while other messages use UserId. Only tag 5 is
            /// encoded, so the spelling does not affect the bytes.
            /// </summary>
            private int _UserID;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"UserID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserID
            {
                get { return _UserID; }
                set { _UserID = value; }
            }
            /// <summary>
            /// UserExpLevel and UserRankScore are int varints at tags 6 and 7. Nothing here limits
            /// their range.
            /// </summary>
            private int _UserExpLevel;
            [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"UserExpLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserExpLevel
            {
                get { return _UserExpLevel; }
                set { _UserExpLevel = value; }
            }
            private int _UserRankScore;
            [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"UserRankScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserRankScore
            {
                get { return _UserRankScore; }
                set { _UserRankScore = value; }
            }
            private string _AvatarBox;
            [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"AvatarBox", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string AvatarBox
            {
                get { return _AvatarBox; }
                set { _AvatarBox = value; }
            }
            /// <summary>
            /// IsGoodMark is a bool at tag 9. ViewTimes and GoodMarkTimes follow as int counters
            /// that this class only stores and never increments.
            /// </summary>
            private bool _IsGoodMark;
            [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"IsGoodMark", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool IsGoodMark
            {
                get { return _IsGoodMark; }
                set { _IsGoodMark = value; }
            }
            private int _ViewTimes;
            [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"ViewTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int ViewTimes
            {
                get { return _ViewTimes; }
                set { _ViewTimes = value; }
            }
            private int _GoodMarkTimes;
            [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"GoodMarkTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int GoodMarkTimes
            {
                get { return _GoodMarkTimes; }
                set { _GoodMarkTimes = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// 自定义配方列表查询
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoCustomFormulaQuery")]
        public class DtoCustomFormulaQuery : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// The query result holds three independent repeated lists at tags 1 to 3, plus McName
            /// and the free-content rules at tags 4 and 5. Each list is filled only from its own
            /// tag.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoSystemFormula> _SystemFormula = new global::System.Collections.Generic.List<McProtobufMessage.DtoSystemFormula>();
            [global::ProtoBuf.ProtoMember(1, Name=@"SystemFormula", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoSystemFormula> SystemFormula
            {
                get { return _SystemFormula; }
            }
        
            /// <summary>
            /// MyFormula and OtherFormula have the same element type and differ only in tags 2 and
            /// 3. Swapping those numbers would make a peer load one list into the other.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoCustomFormula> _MyFormula = new global::System.Collections.Generic.List<McProtobufMessage.DtoCustomFormula>();
            [global::ProtoBuf.ProtoMember(2, Name=@"MyFormula", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoCustomFormula> MyFormula
            {
                get { return _MyFormula; }
            }
        
            /// <summary>
            /// Like the other lists, OtherFormula has no setter and appends on read, so reusing a
            /// DtoCustomFormulaQuery instance for a second response needs the lists cleared first.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoCustomFormula> _OtherFormula = new global::System.Collections.Generic.List<McProtobufMessage.DtoCustomFormula>();
            [global::ProtoBuf.ProtoMember(3, Name=@"OtherFormula", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoCustomFormula> OtherFormula
            {
                get { return _OtherFormula; }
            }
        
            private string _McName;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            /// <summary>
            /// The free-content rules are a required nested message at tag 5, written
            /// length-delimited under key 0x2A.
            /// </summary>
            private McProtobufMessage.DtoCustomFormulaFreeContent _CustomFormulaFreeContent;
            [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"CustomFormulaFreeContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoCustomFormulaFreeContent CustomFormulaFreeContent
            {
                get { return _CustomFormulaFreeContent; }
                set { _CustomFormulaFreeContent = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// 自定义配方后台规则
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoCustomFormulaFreeContent")]
        public class DtoCustomFormulaFreeContent : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// FreeCountRest, Intellect and Gold are required int varints at tags 1 to 3. This
            /// class does not check that they are non-negative.
            /// </summary>
            private int _FreeCountRest;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"FreeCountRest", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int FreeCountRest
            {
                get { return _FreeCountRest; }
                set { _FreeCountRest = value; }
            }
            private int _Intellect;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Intellect", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Intellect
            {
                get { return _Intellect; }
                set { _Intellect = value; }
            }
            private int _Gold;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Gold", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Gold
            {
                get { return _Gold; }
                set { _Gold = value; }
            }
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
        
        /// <summary>
        /// 系统配方
        /// </summary>
        [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoSystemFormula")]
        public partial class DtoSystemFormula : global::ProtoBuf.IExtensible
        {
            
            /// <summary>
            /// The system formula has sixteen members at tags 1 to 16. It mixes required scalars,
            /// three repeated lists, and two optional nested messages.
            /// </summary>
            private int _Id;
            [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            private int _Status;
            [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Status", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Status
            {
                get { return _Status; }
                set { _Status = value; }
            }
            private string _CreatTime;
            [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"CreatTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string CreatTime
            {
                get { return _CreatTime; }
                set { _CreatTime = value; }
            }
            private string _McName;
            [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            /// <summary>
            /// InitPath at tag 5 and FormulaPath at tag 6 use the same element type as in
            /// DtoCustomFormulaSubmit but sit at different tag numbers, so the two classes are not
            /// byte-compatible.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc> _InitPath = new global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc>();
            [global::ProtoBuf.ProtoMember(5, Name=@"InitPath", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc> InitPath
            {
                get { return _InitPath; }
            }
        
            private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc> _FormulaPath = new global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc>();
            [global::ProtoBuf.ProtoMember(6, Name=@"FormulaPath", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc> FormulaPath
            {
                get { return _FormulaPath; }
            }
        
            /// <summary>
            /// Il8nStepDesc is a repeated tag-7 list of SystemFormulaStepDescIl8n entries that keep
            /// their list order.
            /// </summary>
            private readonly global::System.Collections.Generic.List<McProtobufMessage.SystemFormulaStepDescIl8n> _Il8nStepDesc = new global::System.Collections.Generic.List<McProtobufMessage.SystemFormulaStepDescIl8n>();
            [global::ProtoBuf.ProtoMember(7, Name=@"Il8nStepDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::System.Collections.Generic.List<McProtobufMessage.SystemFormulaStepDescIl8n> Il8nStepDesc
            {
                get { return _Il8nStepDesc; }
            }
        
            /// <summary>
            /// This member is marked IsRequired = false, unlike those around it. When the property
            /// is null, protobuf-net writes no tag 8, and a reader that sees no tag 8 leaves the
            /// property at its initial null, so callers must handle null here.
            /// </summary>
            private McProtobufMessage.DtoIl8nDatNodeList _Il8nFormulaDesc;
            [global::ProtoBuf.ProtoMember(8, IsRequired = false, Name=@"Il8nFormulaDesc", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoIl8nDatNodeList Il8nFormulaDesc
            {
                get { return _Il8nFormulaDesc; }
                set { _Il8nFormulaDesc = value; }
            }
            private string _FormulaPlan;
            [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"FormulaPlan", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string FormulaPlan
            {
                get { return _FormulaPlan; }
                set { _FormulaPlan = value; }
            }
            private string _FormulaVisual;
            [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"FormulaVisual", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string FormulaVisual
            {
                get { return _FormulaVisual; }
                set { _FormulaVisual = value; }
            }
            private string _FormulaMaterials;
            [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"FormulaMaterials", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string FormulaMaterials
            {
                get { return _FormulaMaterials; }
                set { _FormulaMaterials = value; }
            }
            /// <summary>
            /// Il8nFormulaName is optional in the same way as Il8nFormulaDesc, so null is a normal
            /// value on both sides.
            /// </summary>
            private McProtobufMessage.DtoIl8nDatNodeList _Il8nFormulaName;
            [global::ProtoBuf.ProtoMember(12, IsRequired = false, Name=@"Il8nFormulaName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public McProtobufMessage.DtoIl8nDatNodeList Il8nFormulaName
            {
                get { return _Il8nFormulaName; }
                set { _Il8nFormulaName = value; }
            }
            /// <summary>
            /// isOpen is a bool at tag 13 with key 0x68.
            /// </summary>
            private bool _isOpen;
            [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"isOpen", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool isOpen
            {
                get { return _isOpen; }
                set { _isOpen = value; }
            }
            private bool _IsGoodMark;
            [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"IsGoodMark", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool IsGoodMark
            {
                get { return _IsGoodMark; }
                set { _IsGoodMark = value; }
            }
            /// <summary>
            /// ViewTimes is an int counter at tag 15, the last tag whose key fits in one byte
            /// (0x78).
            /// </summary>
            private int _ViewTimes;
            [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"ViewTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int ViewTimes
            {
                get { return _ViewTimes; }
                set { _ViewTimes = value; }
            }
            /// <summary>
            /// Tag 16 needs a two-byte key: (16&lt;&lt;3)|0 = 128 encodes as 0x80 0x01.
            /// GoodMarkTimes therefore costs one byte more than a member at tags 1 to 15 holding
            /// the same value.
            /// </summary>
            private int _GoodMarkTimes;
            [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"GoodMarkTimes", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int GoodMarkTimes
            {
                get { return _GoodMarkTimes; }
                set { _GoodMarkTimes = value; }
            }
            /// <summary>
            /// This is the same lazily created store as in the other classes. Fields with tags
            /// above 16 sent by a peer end up here rather than being lost.
            /// </summary>
            private global::ProtoBuf.IExtension extensionObject;
            global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
                { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        
        }
    }
    
}
