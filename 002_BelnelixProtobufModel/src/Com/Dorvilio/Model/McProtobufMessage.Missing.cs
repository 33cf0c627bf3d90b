// 002 中缺少、但 003 序列化器与客户端要用到的协议消息。
// 字段号取自 003 序列化器的 Read/Write；序列化器中没有的（Dto_Complex、Dto_Pair、DtoAccount 与 socket 消息）按使用处约定，客户端与服务端共用。
using System;
using System.Collections.Generic;
using ProtoBuf;

namespace Com.Dorvilio.Model
{
    [Serializable, ProtoContract(Name = @"Dto_Complex")]
    public partial class Dto_Complex : IExtensible
    {
        /// <summary>
        /// Repeated field 1. The list is created once and never replaced, so callers fill it with
        /// Add and it is never null. An empty list puts no bytes on the wire, so a sender with no
        /// pairs and a sender that omits the field look the same to the reader.
        /// </summary>
        private readonly List<global::Com.Dorvilio.Model.Dto_Pair> _pairs = new List<global::Com.Dorvilio.Model.Dto_Pair>();
        /// <summary>
        /// Each Dto_Pair is written as its own length-prefixed sub-message, each under tag 1. The
        /// list order is therefore kept on the wire, and the reader gets the pairs back in the
        /// order they were added.
        /// </summary>
        [ProtoMember(1, Name = @"pairs", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public List<global::Com.Dorvilio.Model.Dto_Pair> pairs
        {
            get { return _pairs; }
        }
        /// <summary>
        /// Field 2 is raw bytes, written as a length prefix followed by the array contents. The
        /// setter stores the caller's array reference without copying it, so changing that array
        /// before serialization changes what is sent.
        /// </summary>
        private byte[] _bodyMessage;
        [ProtoMember(2, IsRequired = true, Name = @"bodyMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] bodyMessage
        {
            get { return _bodyMessage; }
            set { _bodyMessage = value; }
        }
        /// <summary>
        /// Field 3 has the same byte layout as field 2, and only the field number tells the two
        /// apart. If one side swaps 2 and 3, the two payloads are silently exchanged with no read
        /// error.
        /// </summary>
        private byte[] _binaryMessage;
        [ProtoMember(3, IsRequired = true, Name = @"binaryMessage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public byte[] binaryMessage
        {
            get { return _binaryMessage; }
            set { _binaryMessage = value; }
        }
        /// <summary>
        /// Holds any fields read from the wire whose numbers this class does not declare.
        /// Extensible.GetExtensionObject creates it lazily only when createIfMissing is true. Those
        /// unknown fields then survive a read-then-write round trip instead of being dropped.
        /// </summary>
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"Dto_Pair")]
    public partial class Dto_Pair : IExtensible
    {
        /// <summary>
        /// Pair field 1. Nothing here rejects duplicate, empty or null keys, so a pairs list can
        /// carry the same key more than once.
        /// </summary>
        private string _key;
        [ProtoMember(1, IsRequired = true, Name = @"key", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string key
        {
            get { return _key; }
            set { _key = value; }
        }
        /// <summary>
        /// The property is named value, which is also the setter's implicit parameter name. Inside
        /// the setter, value means the incoming argument, so the assignment stores the new string
        /// rather than reading the property back.
        /// </summary>
        private string _value;
        [ProtoMember(2, IsRequired = true, Name = @"value", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string value
        {
            get { return _value; }
            set { _value = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [Serializable, ProtoContract(Name = @"DtoAccount")]
    public partial class DtoAccount : IExtensible
    {
        /// <summary>
        /// Fields 1 to 5 of the account are marked required; 6 is not. Only these numbers go on the
        /// wire, not the Name strings, so names can differ between client and server but the
        /// numbers must match on both.
        /// </summary>
        private string _UserName;
        [ProtoMember(1, IsRequired = true, Name = @"UserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string UserName
        {
            get { return _UserName; }
            set { _UserName = value; }
        }
        /// <summary>
        /// Password is sent as a plain length-prefixed string field, like UserName. No encoding or
        /// transformation of the value happens in this class.
        /// </summary>
        private string _Password;
        [ProtoMember(2, IsRequired = true, Name = @"Password", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string Password
        {
            get { return _Password; }
            set { _Password = value; }
        }
        /// <summary>
        /// A bool is written as a varint 0 or 1. IsRequired makes protobuf-net write the field even
        /// when it holds its default, so false still costs two bytes (tag 0x18, then 0x00) instead
        /// of being left out.
        /// </summary>
        private bool _IsThird;
        [ProtoMember(3, IsRequired = true, Name = @"IsThird", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public bool IsThird
        {
            get { return _IsThird; }
            set { _IsThird = value; }
        }
        /// <summary>
        /// Fields 4 and 5 sit next to IsThird. This class does not tie them together, so a message
        /// with IsThird false may still carry token and channel strings.
        /// </summary>
        private string _ThirdToken;
        [ProtoMember(4, IsRequired = true, Name = @"ThirdToken", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ThirdToken
        {
            get { return _ThirdToken; }
            set { _ThirdToken = value; }
        }
        private string _ThirdChanelType;
        [ProtoMember(5, IsRequired = true, Name = @"ThirdChanelType", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string ThirdChanelType
        {
            get { return _ThirdChanelType; }
            set { _ThirdChanelType = value; }
        }
        /// <summary>
        /// The only field of DtoAccount with IsRequired false. protobuf-net leaves it out of the
        /// output when it is null, so a sender without a head image writes five fields, not six.
        /// </summary>
        private string _HeadImage;
        [ProtoMember(6, IsRequired = false, Name = @"HeadImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
        public string HeadImage
        {
            get { return _HeadImage; }
            set { _HeadImage = value; }
        }
        private IExtension extensionObject;
        IExtension IExtensible.GetExtensionObject(bool createIfMissing)
        { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    public partial class McProtobufMessage
    {
        [Serializable, ProtoContract(Name = @"DtoMcInfo")]
        public partial class DtoMcInfo : IExtensible
        {
            /// <summary>
            /// TwosComplement is the plain varint form. An id of 5 takes one byte after its tag,
            /// while any negative int, for example -1, takes ten bytes because it is sign-extended
            /// to 64 bits first.
            /// </summary>
            private int _Id;
            [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            private string _McName;
            [ProtoMember(2, IsRequired = true, Name = @"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            /// <summary>
            /// Price and the two Expend fields are sent as plain ints. This class checks no range
            /// or sign, so a negative or zero value reaches the other side unchanged.
            /// </summary>
            private int _Price;
            [ProtoMember(3, IsRequired = true, Name = @"Price", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Price
            {
                get { return _Price; }
                set { _Price = value; }
            }
            /// <summary>
            /// Fields 4 and 5 use the same varint encoding as Price. Only their numbers separate
            /// them, so swapping 4 and 5 on one side swaps the two costs without any error.
            /// </summary>
            private int _FightIntellectExpend;
            [ProtoMember(4, IsRequired = true, Name = @"FightIntellectExpend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int FightIntellectExpend
            {
                get { return _FightIntellectExpend; }
                set { _FightIntellectExpend = value; }
            }
            private int _FightStaminaExpend;
            [ProtoMember(5, IsRequired = true, Name = @"FightStaminaExpend", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int FightStaminaExpend
            {
                get { return _FightStaminaExpend; }
                set { _FightStaminaExpend = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoLimitFreeMc")]
        public partial class DtoLimitFreeMc : IExtensible
        {
            private string _McName;
            [ProtoMember(1, IsRequired = true, Name = @"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            /// <summary>
            /// OverDate travels as text, not as a timestamp. This class does no parsing, so both
            /// sides must agree on its format; a string the reader cannot parse still deserializes
            /// without complaint.
            /// </summary>
            private string _OverDate;
            [ProtoMember(2, IsRequired = true, Name = @"OverDate", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string OverDate
            {
                get { return _OverDate; }
                set { _OverDate = value; }
            }
            /// <summary>
            /// Country is a free string field with no check on its value here.
            /// </summary>
            private string _Country;
            [ProtoMember(3, IsRequired = true, Name = @"Country", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string Country
            {
                get { return _Country; }
                set { _Country = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoFightRoom")]
        public partial class DtoFightRoom : IExtensible
        {
            /// <summary>
            /// Left is a single DtoUserExtend embedded as a length-prefixed sub-message. Unlike
            /// Right and Visitors, it has a setter and a null default, so it is the one user slot
            /// that can be absent rather than empty.
            /// </summary>
            private global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend _Left;
            [ProtoMember(1, IsRequired = true, Name = @"Left", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend Left
            {
                get { return _Left; }
                set { _Left = value; }
            }
            /// <summary>
            /// Right is repeated field 2 behind a getter-only list that starts empty. A room with
            /// nobody on that side writes no field 2 at all.
            /// </summary>
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend> _Right = new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend>();
            [ProtoMember(2, Name = @"Right", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend> Right
            {
                get { return _Right; }
            }
            /// <summary>
            /// Visitors is repeated field 3, with the same getter-only list pattern as Right. Each
            /// visitor is written as a separate sub-message under tag 3.
            /// </summary>
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend> _Visitors = new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend>();
            [ProtoMember(3, Name = @"Visitors", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend> Visitors
            {
                get { return _Visitors; }
            }
            /// <summary>
            /// RoomName, McName and RoomContent are fields 4 to 6, all length-prefixed strings with
            /// no checks in this class.
            /// </summary>
            private string _RoomName;
            [ProtoMember(4, IsRequired = true, Name = @"RoomName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string RoomName
            {
                get { return _RoomName; }
                set { _RoomName = value; }
            }
            private string _McName;
            [ProtoMember(5, IsRequired = true, Name = @"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            private string _RoomContent;
            [ProtoMember(6, IsRequired = true, Name = @"RoomContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string RoomContent
            {
                get { return _RoomContent; }
                set { _RoomContent = value; }
            }
            private global::Com.Dorvilio.Model.McProtobufMessage.DtoRoomState _RoomState;
            [ProtoMember(7, IsRequired = true, Name = @"RoomState", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Com.Dorvilio.Model.McProtobufMessage.DtoRoomState RoomState
            {
                get { return _RoomState; }
                set { _RoomState = value; }
            }
            /// <summary>
            /// RoomId is field 8 here, while the small room messages below carry their room id as
            /// field 1. Numbers only have to be unique within one message, so these never clash.
            /// </summary>
            private int _RoomId;
            [ProtoMember(8, IsRequired = true, Name = @"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RoomId
            {
                get { return _RoomId; }
                set { _RoomId = value; }
            }
            /// <summary>
            /// Repeated int field 9 has no IsPacked, so protobuf-net writes a tag and a varint for
            /// each id. Three ready users cost three tags plus three varints. Nothing here stops
            /// the same user id from appearing twice.
            /// </summary>
            private readonly List<int> _ReadyedUserIdList = new List<int>();
            [ProtoMember(9, Name = @"ReadyedUserIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public List<int> ReadyedUserIdList
            {
                get { return _ReadyedUserIdList; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoFightRoomEnter")]
        public partial class DtoFightRoomEnter : IExtensible
        {
            /// <summary>
            /// With IsRequired set, a RoomId of 0 is still written. The whole message is then the
            /// two bytes 0x08 0x00: the tag for field 1 as a varint, then the value.
            /// </summary>
            private int _RoomId;
            [ProtoMember(1, IsRequired = true, Name = @"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RoomId
            {
                get { return _RoomId; }
                set { _RoomId = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoFeedback")]
        public partial class DtoFeedback : IExtensible
        {
            /// <summary>
            /// The feedback text is written as a UTF-8 length-prefixed string. No length limit or
            /// empty check is applied in this class.
            /// </summary>
            private string _FeedbackContent;
            [ProtoMember(1, IsRequired = true, Name = @"FeedbackContent", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string FeedbackContent
            {
                get { return _FeedbackContent; }
                set { _FeedbackContent = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoFightAccept")]
        public partial class DtoFightAccept : IExtensible
        {
            /// <summary>
            /// Id is field 1, encoded as a varint, so the same id value gives the same bytes as in
            /// DtoRequestExchange below.
            /// </summary>
            private int _Id;
            [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoLoopUpdateRquest")]
        public partial class DtoLoopUpdateRquest : IExtensible
        {
            /// <summary>
            /// The bool is written even when false because IsRequired is set. A reader therefore
            /// always finds field 1 present in this message.
            /// </summary>
            private bool _IsUserNotice;
            [ProtoMember(1, IsRequired = true, Name = @"IsUserNotice", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public bool IsUserNotice
            {
                get { return _IsUserNotice; }
                set { _IsUserNotice = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoPrepareUser")]
        public partial class DtoPrepareUser : IExtensible
        {
            /// <summary>
            /// DtoPrepareUser carries three fields: UserId as varint field 1, NickName as string
            /// field 2 and Level as varint field 3. Level gets no range check here.
            /// </summary>
            private int _UserId;
            [ProtoMember(1, IsRequired = true, Name = @"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserId
            {
                get { return _UserId; }
                set { _UserId = value; }
            }
            private string _NickName;
            [ProtoMember(2, IsRequired = true, Name = @"NickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string NickName
            {
                get { return _NickName; }
                set { _NickName = value; }
            }
            private int _Level;
            [ProtoMember(3, IsRequired = true, Name = @"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Level
            {
                get { return _Level; }
                set { _Level = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoReq_Requestmeta")]
        public partial class DtoReq_Requestmeta : IExtensible
        {
            /// <summary>
            /// McName is string field 1, the same layout as DtoRequestMcBillboard. Bytes of one
            /// parse as the other, so the receiver has to know the message type from somewhere
            /// other than the payload.
            /// </summary>
            private string _McName;
            [ProtoMember(1, IsRequired = true, Name = @"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoRequestExchange")]
        public partial class DtoRequestExchange : IExtensible
        {
            /// <summary>
            /// Id as field 1 varint; this message encodes identically to DtoFightAccept for the
            /// same value.
            /// </summary>
            private int _Id;
            [ProtoMember(1, IsRequired = true, Name = @"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int Id
            {
                get { return _Id; }
                set { _Id = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoRequestMcBillboard")]
        public partial class DtoRequestMcBillboard : IExtensible
        {
            /// <summary>
            /// McName is string field 1, with the same byte layout as DtoReq_Requestmeta above.
            /// </summary>
            private string _McName;
            [ProtoMember(1, IsRequired = true, Name = @"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoOtherUserStat")]
        public partial class DtoOtherUserStat : IExtensible
        {
            /// <summary>
            /// UserExtend and UserInfoStat are two nested messages, each embedded as its own
            /// length-prefixed block. The other side receives both a user and that user's
            /// statistics in a single payload.
            /// </summary>
            private global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend _UserExtend;
            [ProtoMember(1, IsRequired = true, Name = @"UserExtend", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend UserExtend
            {
                get { return _UserExtend; }
                set { _UserExtend = value; }
            }
            private global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_UserInfoStatistics _UserInfoStat;
            [ProtoMember(2, IsRequired = true, Name = @"UserInfoStat", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_UserInfoStatistics UserInfoStat
            {
                get { return _UserInfoStat; }
                set { _UserInfoStat = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoFightMatch")]
        public partial class DtoFightMatch : IExtensible
        {
            /// <summary>
            /// UserId as varint field 1 and McName as string field 2. Both are written even when
            /// the id is 0 or the fields are left unset, as far as IsRequired applies.
            /// </summary>
            private int _UserId;
            [ProtoMember(1, IsRequired = true, Name = @"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int UserId
            {
                get { return _UserId; }
                set { _UserId = value; }
            }
            private string _McName;
            [ProtoMember(2, IsRequired = true, Name = @"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public string McName
            {
                get { return _McName; }
                set { _McName = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoHostSelectStart")]
        public partial class DtoHostSelectStart : IExtensible
        {
            /// <summary>
            /// DtoHostSelectStart, DtoToFightRoom, DtoFightReadyde and DtoFightRoomRecycle_Push all
            /// hold only RoomId as varint field 1, so their bytes are identical for the same room.
            /// Nothing in the payload says which of them it is.
            /// </summary>
            private int _RoomId;
            [ProtoMember(1, IsRequired = true, Name = @"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RoomId
            {
                get { return _RoomId; }
                set { _RoomId = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoToFightRoom")]
        public partial class DtoToFightRoom : IExtensible
        {
            private int _RoomId;
            [ProtoMember(1, IsRequired = true, Name = @"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RoomId
            {
                get { return _RoomId; }
                set { _RoomId = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoFightReadyde")]
        public partial class DtoFightReadyde : IExtensible
        {
            private int _RoomId;
            [ProtoMember(1, IsRequired = true, Name = @"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RoomId
            {
                get { return _RoomId; }
                set { _RoomId = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoSubmitMcInitRandom")]
        public partial class DtoSubmitMcInitRandom : IExtensible
        {
            /// <summary>
            /// RoomId is field 1 here too, so the first bytes match the room-only messages above.
            /// The path list that follows is what makes this message differ.
            /// </summary>
            private int _RoomId;
            [ProtoMember(1, IsRequired = true, Name = @"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RoomId
            {
                get { return _RoomId; }
                set { _RoomId = value; }
            }
            /// <summary>
            /// PathList is repeated field 2 of nested DtoPathOfMc messages, written in list order.
            /// An empty list writes nothing, leaving only the RoomId bytes.
            /// </summary>
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> _PathList = new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc>();
            [ProtoMember(2, Name = @"PathList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.DtoPathOfMc> PathList
            {
                get { return _PathList; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoFightRoomQueryResp")]
        public partial class DtoFightRoomQueryResp : IExtensible
        {
            /// <summary>
            /// Each entry is a whole DtoFightRoom with its own user lists nested inside. The
            /// payload therefore grows with both the number of rooms and the number of users in
            /// each.
            /// </summary>
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom> _FightRoomList = new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom>();
            [ProtoMember(1, Name = @"FightRoomList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.DtoFightRoom> FightRoomList
            {
                get { return _FightRoomList; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoFightRoomRecycle_Push")]
        public partial class DtoFightRoomRecycle_Push : IExtensible
        {
            private int _RoomId;
            [ProtoMember(1, IsRequired = true, Name = @"RoomId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
            public int RoomId
            {
                get { return _RoomId; }
                set { _RoomId = value; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoOnlineUserResp")]
        public partial class DtoOnlineUserResp : IExtensible
        {
            /// <summary>
            /// Each online user is a separate DtoUserExtend sub-message under tag 1. An empty
            /// result serializes to zero bytes.
            /// </summary>
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend> _OnlineUserList = new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend>();
            [ProtoMember(1, Name = @"OnlineUserList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.DtoUserExtend> OnlineUserList
            {
                get { return _OnlineUserList; }
            }
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoC_SetCurrentSkin")]
        public partial class DtoC_SetCurrentSkin : IExtensible
        {
            /// <summary>
            /// Declares no ProtoMember, so with no extension data it serializes to zero bytes. Its
            /// meaning comes only from which message type the sender chose.
            /// </summary>
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoFightQuit")]
        public partial class DtoFightQuit : IExtensible
        {
            /// <summary>
            /// Like the other member-less messages below, it carries no data of its own. Any fields
            /// that arrive are kept in extensionObject and written back on re-serialization.
            /// </summary>
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoFightRoomLeave")]
        public partial class DtoFightRoomLeave : IExtensible
        {
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoFightRoomUserEnter")]
        public partial class DtoFightRoomUserEnter : IExtensible
        {
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoOnlineUserQuery")]
        public partial class DtoOnlineUserQuery : IExtensible
        {
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoSeachFriend")]
        public partial class DtoSeachFriend : IExtensible
        {
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoSponsorRuntimeFight")]
        public partial class DtoSponsorRuntimeFight : IExtensible
        {
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        [Serializable, ProtoContract(Name = @"DtoUserReadyToFight_Resp")]
        public partial class DtoUserReadyToFight_Resp : IExtensible
        {
            private IExtension extensionObject;
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }

        public partial class DtoResp_MatePackage : IExtensible
        {
            /// <summary>
            /// Repeated field 1 of DtoResp_Mate, behind a list that is created once and only
            /// exposed through a getter. Callers add entries and never assign a new list.
            /// </summary>
            private readonly List<global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate> _UserMateList = new List<global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate>();
            [ProtoMember(1, Name = @"UserMateList", DataFormat = global::ProtoBuf.DataFormat.Default)]
            public List<global::Com.Dorvilio.Model.McProtobufMessage.DtoResp_Mate> UserMateList
            {
                get { return _UserMateList; }
            }
            IExtension IExtensible.GetExtensionObject(bool createIfMissing)
            { return Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
        }
    }
}
