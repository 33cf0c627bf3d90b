/*
 * Declares protobuf-net message contracts, nested in McProtobufMessage, for friend applications,
 * notices, saved archives with their path entries and camera values, challenge entry and reward
 * data, level progress, and two request messages. Every class is a plain data holder: a private
 * field sits behind a property whose ProtoMember number is the wire tag the serializer reads and
 * writes. Messages nest by reference: DtoReq_AddOrUpdateArchive carries a DtoBoth_McArchive, which
 * holds DtoPathOfMc entries, and DtoEnterDare carries a DtoUserExtend and a DtoDareAward. Each
 * class keeps its own extension slot so that fields it does not map survive a read and rewrite.
 */
namespace Com.Dorvilio.Model
{
  public partial class McProtobufMessage : global::ProtoBuf.IExtensible
  {
    public partial class DtoExchangeRecord : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Explicit IExtensible member that protobuf-net calls to reach storage for unmapped fields;
      /// the field is passed by ref so the helper can create and store it when createIfMissing is
      /// true and leave it unset otherwise.
      /// </summary>
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Carries one friend application as ten required fields numbered 1 to 10. The numbers, not the
    /// property names, identify each value on the wire, so renumbering a member breaks payloads
    /// written with the old numbers, while renaming the property alone does not.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoFriendApply")]
    public class DtoFriendApply : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Public parameterless constructor lets the serializer create an empty instance first and
      /// then assign each field as it is decoded.
      /// </summary>
      public DtoFriendApply() {}
      
      private string _SdNickName;
      /// <summary>
      /// Strings use the default length-prefixed UTF-8 form: field 1 starts with key byte 10, from
      /// (1 &lt;&lt; 3) | 2, then the byte length, then the text.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SdNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string SdNickName
      {
        get { return _SdNickName; }
        set { _SdNickName = value; }
      }
      private string _RcNickName;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"RcNickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string RcNickName
      {
        get { return _RcNickName; }
        set { _RcNickName = value; }
      }
      private string _HeadImage;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"HeadImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string HeadImage
      {
        get { return _HeadImage; }
        set { _HeadImage = value; }
      }
      private int _UserId;
      /// <summary>
      /// TwosComplement writes a plain varint. For UserId 300 the bytes are key 32, from (4
      /// &lt;&lt; 3) | 0, then 0xAC 0x02. A negative id always costs ten bytes, because the sign is
      /// extended to 64 bits. IsRequired means a zero id is still written rather than left out.
      /// </summary>
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int UserId
      {
        get { return _UserId; }
        set { _UserId = value; }
      }
      private string _PngHeadMd5;
      /// <summary>
      /// Held as an opaque string; nothing in this class computes, formats or checks the value.
      /// </summary>
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"PngHeadMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string PngHeadMd5
      {
        get { return _PngHeadMd5; }
        set { _PngHeadMd5 = value; }
      }
      private string _LevelTitle;
      /// <summary>
      /// LevelTitle and Level are separate fields, and nothing here derives one from the other, so
      /// a sender has to set both.
      /// </summary>
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"LevelTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string LevelTitle
      {
        get { return _LevelTitle; }
        set { _LevelTitle = value; }
      }
      private int _Level;
      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"Level", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Level
      {
        get { return _Level; }
        set { _Level = value; }
      }
      private string _AvatarBox;
      [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"AvatarBox", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string AvatarBox
      {
        get { return _AvatarBox; }
        set { _AvatarBox = value; }
      }
      private int _Exp;
      /// <summary>
      /// Exp and RankScore are unbounded ints; no range check happens on assignment, so any int,
      /// including a negative one, is accepted and serialized.
      /// </summary>
      [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Exp
      {
        get { return _Exp; }
        set { _Exp = value; }
      }
      private int _RankScore;
      [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"RankScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int RankScore
      {
        get { return _RankScore; }
        set { _RankScore = value; }
      }
      /// <summary>
      /// Holds fields read from the wire whose numbers match no member of this class. It starts
      /// null and is only created through the method below when createIfMissing is true, so
      /// messages without unknown fields carry no extra storage.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Wraps one repeated field of DtoFriend messages. Each element is written as its own
    /// length-prefixed field-1 entry, and an empty list writes no bytes at all, so an empty and a
    /// missing list decode the same way.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoFriendApplyList")]
    public class DtoFriendApplyList : global::ProtoBuf.IExtensible
    {
      public DtoFriendApplyList() {}

      /// <summary>
      /// Readonly and created with the object, which is why the property has no setter: the
      /// deserializer adds decoded entries to this existing list. Merging a second payload into the
      /// same instance therefore appends its entries after the ones already present instead of
      /// replacing them.
      /// </summary>
      private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoFriend> _FriendApplyList = new global::System.Collections.Generic.List<McProtobufMessage.DtoFriend>();
      [global::ProtoBuf.ProtoMember(1, Name=@"FriendApplyList", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<McProtobufMessage.DtoFriend> FriendApplyList
      {
        get { return _FriendApplyList; }
      }
    
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Carries three status values as strings; this class places no limit on their content, so any
    /// allowed set of values is not enforced here.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoGuideComplete")]
    public class DtoGuideComplete : global::ProtoBuf.IExtensible
    {
      public DtoGuideComplete() {}
      
      private string _BillboardStatus;
      /// <summary>
      /// Required string fields keep their numbers 1 to 3 on the wire; reordering the properties in
      /// source has no effect, but changing a number does.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"BillboardStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string BillboardStatus
      {
        get { return _BillboardStatus; }
        set { _BillboardStatus = value; }
      }
      private string _FriendStatus;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"FriendStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string FriendStatus
      {
        get { return _FriendStatus; }
        set { _FriendStatus = value; }
      }
      private string _MainStatus;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"MainStatus", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string MainStatus
      {
        get { return _MainStatus; }
        set { _MainStatus = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Describes one notice with an id, display texts, a texture name, a link string and a weight.
    /// Weight is a plain int; nothing in this class sorts by it or bounds it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoNotice")]
    public class DtoNotice : global::ProtoBuf.IExtensible
    {
      public DtoNotice() {}
      
      private int _NoticeID;
      /// <summary>
      /// NoticeID is written as a varint under key 8, from (1 &lt;&lt; 3) | 0; small positive ids
      /// stay short, for example 5 takes one data byte.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"NoticeID", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int NoticeID
      {
        get { return _NoticeID; }
        set { _NoticeID = value; }
      }
      private string _Title;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Title", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Title
      {
        get { return _Title; }
        set { _Title = value; }
      }
      private string _Desc;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Desc", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Desc
      {
        get { return _Desc; }
        set { _Desc = value; }
      }
      private string _TextureName;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"TextureName", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string TextureName
      {
        get { return _TextureName; }
        set { _TextureName = value; }
      }
      private string _DetailUrl;
      /// <summary>
      /// Stored as-is; no URL parsing or validation happens in this class.
      /// </summary>
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"DetailUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string DetailUrl
      {
        get { return _DetailUrl; }
        set { _DetailUrl = value; }
      }
      private int _Weight;
      /// <summary>
      /// Field 6 keeps its place even if new members are added, since only the numbers matter to
      /// the wire format.
      /// </summary>
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Weight", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Weight
      {
        get { return _Weight; }
        set { _Weight = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Carries one runtime notice together with the sender's identity fields. The identity values
    /// are copies held in this message, and nothing here links them to DtoUserExtend or any other
    /// user record.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoRuntimeNotice")]
    public class DtoRuntimeNotice : global::ProtoBuf.IExtensible
    {
      public DtoRuntimeNotice() {}
      
      private string _Title;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Title", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Title
      {
        get { return _Title; }
        set { _Title = value; }
      }
      private string _Content;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Content", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Content
      {
        get { return _Content; }
        set { _Content = value; }
      }
      private int _UserId;
      /// <summary>
      /// UserId is field 3 here but field 4 in DtoFriendApply; each contract numbers its members
      /// independently, so code reading raw bytes cannot assume shared tags across messages.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int UserId
      {
        get { return _UserId; }
        set { _UserId = value; }
      }
      private string _PngHeadMd5;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"PngHeadMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string PngHeadMd5
      {
        get { return _PngHeadMd5; }
        set { _PngHeadMd5 = value; }
      }
      private string _HeadImage;
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"HeadImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string HeadImage
      {
        get { return _HeadImage; }
        set { _HeadImage = value; }
      }
      private string _NickName;
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"NickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string NickName
      {
        get { return _NickName; }
        set { _NickName = value; }
      }
      private string _UserName;
      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"UserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string UserName
      {
        get { return _UserName; }
        set { _UserName = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Describes one user notice. CreateTime and ValidTime are plain strings with no parsing here,
    /// and IsValid is a separate flag, not computed from ValidTime, so the two can disagree if a
    /// sender sets them apart.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoUserNotice")]
    public class DtoUserNotice : global::ProtoBuf.IExtensible
    {
      public DtoUserNotice() {}
      
      private int _Id;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Id
      {
        get { return _Id; }
        set { _Id = value; }
      }
      private string _CreateTime;
      /// <summary>
      /// Time values travel as text; their format is whatever the sender wrote, and this class
      /// performs no date conversion.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CreateTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string CreateTime
      {
        get { return _CreateTime; }
        set { _CreateTime = value; }
      }
      private string _ValidTime;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ValidTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string ValidTime
      {
        get { return _ValidTime; }
        set { _ValidTime = value; }
      }
      private string _Content;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Content", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Content
      {
        get { return _Content; }
        set { _Content = value; }
      }
      private bool _IsValid;
      /// <summary>
      /// Bools use the default varint form: key 40, from (5 &lt;&lt; 3) | 0, then a single byte 0
      /// or 1. IsRequired keeps a false value on the wire instead of dropping it.
      /// </summary>
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"IsValid", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public bool IsValid
      {
        get { return _IsValid; }
        set { _IsValid = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Holds one saved archive: a name, the ordered path entries, a step count, camera values, a
    /// creation time, a cost time and a slot index. Two lists are getter-only, and the scalar
    /// fields are set independently, so no value here is derived from another.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoBoth_McArchive")]
    public class DtoBoth_McArchive : global::ProtoBuf.IExtensible
    {
      public DtoBoth_McArchive() {}
      
      private string _McName;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string McName
      {
        get { return _McName; }
        set { _McName = value; }
      }
      /// <summary>
      /// Order is preserved: entries are written and read back in list order, each as a
      /// length-prefixed DtoPathOfMc under field 2. The list is created with the object and filled
      /// in place during deserialization.
      /// </summary>
      private readonly global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc> _PathList = new global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc>();
      [global::ProtoBuf.ProtoMember(2, Name=@"PathList", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<McProtobufMessage.DtoPathOfMc> PathList
      {
        get { return _PathList; }
      }

      private int _Step;
      /// <summary>
      /// Step is independent of PathList.Count; nothing here keeps the two in step, so a reader
      /// should not assume they match.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Step", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Step
      {
        get { return _Step; }
        set { _Step = value; }
      }
      /// <summary>
      /// Each float is written as a separate, unpacked field-4 entry of four fixed bytes. Three
      /// values therefore cost 15 bytes: for each one, key byte 37, from (4 &lt;&lt; 3) | 5, plus
      /// four data bytes. The number of values is not fixed by this class.
      /// </summary>
      private readonly global::System.Collections.Generic.List<float> _CameraRotation = new global::System.Collections.Generic.List<float>();
      [global::ProtoBuf.ProtoMember(4, Name=@"CameraRotation", DataFormat = global::ProtoBuf.DataFormat.FixedSize)]
      public global::System.Collections.Generic.List<float> CameraRotation
      {
        get { return _CameraRotation; }
      }

      private string _CreateTime;
      /// <summary>
      /// Creation time is opaque text; comparisons or sorting by it would be string-based unless a
      /// reader parses it.
      /// </summary>
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"CreateTime", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string CreateTime
      {
        get { return _CreateTime; }
        set { _CreateTime = value; }
      }
      private int _CostTime;
      /// <summary>
      /// CostTime is a plain int with no unit enforced here; a negative value is accepted and
      /// encoded in ten bytes.
      /// </summary>
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"CostTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int CostTime
      {
        get { return _CostTime; }
        set { _CostTime = value; }
      }
      private int _SlotIndex;
      /// <summary>
      /// SlotIndex is not range-checked; any int, including a negative one, round-trips unchanged.
      /// </summary>
      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"SlotIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int SlotIndex
      {
        get { return _SlotIndex; }
        set { _SlotIndex = value; }
      }
      /// <summary>
      /// As in the other contracts, unknown fields from a newer sender are kept here so
      /// re-serializing the archive writes them back out.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// One path entry: a corner name and an integer rotation. The rotation's unit and range are not
    /// checked here, so any int round-trips unchanged.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoPathOfMc")]
    public class DtoPathOfMc : global::ProtoBuf.IExtensible
    {
      public DtoPathOfMc() {}
      
      private string _CornerName;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"CornerName", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string CornerName
      {
        get { return _CornerName; }
        set { _CornerName = value; }
      }
      private int _Rotation;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Rotation", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Rotation
      {
        get { return _Rotation; }
        set { _Rotation = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Pairs a spent time with a spent step count, both plain ints with no bounds applied in this
    /// class.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoDareAward")]
    public class DtoDareAward : global::ProtoBuf.IExtensible
    {
      public DtoDareAward() {}
      
      private int _SpendTime;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"SpendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int SpendTime
      {
        get { return _SpendTime; }
        set { _SpendTime = value; }
      }
      private int _SpendStep;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SpendStep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int SpendStep
      {
        get { return _SpendStep; }
        set { _SpendStep = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Carries an extended user profile in sixteen required fields. Age is a string rather than a
    /// number, so no numeric check applies to it, and Email, Nationality and Sex are also stored as
    /// unvalidated text.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoUserExtend")]
    public class DtoUserExtend : global::ProtoBuf.IExtensible
    {
      public DtoUserExtend() {}
      
      private string _HeadImage;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"HeadImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string HeadImage
      {
        get { return _HeadImage; }
        set { _HeadImage = value; }
      }
      private string _NickName;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"NickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string NickName
      {
        get { return _NickName; }
        set { _NickName = value; }
      }
      private int _IntellectCount;
      /// <summary>
      /// The three counters are independent ints; nothing here stops them going negative or ties
      /// them to one another.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"IntellectCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int IntellectCount
      {
        get { return _IntellectCount; }
        set { _IntellectCount = value; }
      }
      private int _StaminaCount;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"StaminaCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int StaminaCount
      {
        get { return _StaminaCount; }
        set { _StaminaCount = value; }
      }
      private int _GoldCount;
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"GoldCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int GoldCount
      {
        get { return _GoldCount; }
        set { _GoldCount = value; }
      }
      private string _Email;
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Email", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Email
      {
        get { return _Email; }
        set { _Email = value; }
      }
      private string _Age;
      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"Age", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Age
      {
        get { return _Age; }
        set { _Age = value; }
      }
      private string _Nationality;
      [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"Nationality", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Nationality
      {
        get { return _Nationality; }
        set { _Nationality = value; }
      }
      private string _Sex;
      [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"Sex", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Sex
      {
        get { return _Sex; }
        set { _Sex = value; }
      }
      private int _Exp;
      [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Exp
      {
        get { return _Exp; }
        set { _Exp = value; }
      }
      private string _PngHeadMd5;
      [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"PngHeadMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string PngHeadMd5
      {
        get { return _PngHeadMd5; }
        set { _PngHeadMd5 = value; }
      }
      private int _Id;
      /// <summary>
      /// Id sits at field 12 here, unlike the tags used for user ids in other messages, so each
      /// contract must be decoded with its own numbering.
      /// </summary>
      [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Id
      {
        get { return _Id; }
        set { _Id = value; }
      }
      private int _ExpLevel;
      /// <summary>
      /// ExpLevel is stored alongside Exp rather than computed from it, so the two values can drift
      /// apart if only one is updated.
      /// </summary>
      [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"ExpLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int ExpLevel
      {
        get { return _ExpLevel; }
        set { _ExpLevel = value; }
      }
      private string _McTitle;
      [global::ProtoBuf.ProtoMember(14, IsRequired = true, Name=@"McTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string McTitle
      {
        get { return _McTitle; }
        set { _McTitle = value; }
      }
      private int _StarTotalCount;
      [global::ProtoBuf.ProtoMember(15, IsRequired = true, Name=@"StarTotalCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int StarTotalCount
      {
        get { return _StarTotalCount; }
        set { _StarTotalCount = value; }
      }
      private string _AvatarBox;
      /// <summary>
      /// Field 16 is the first tag that needs a two-byte key: (16 &lt;&lt; 3) | 2 = 130, encoded as
      /// the varint 0x82 0x01, while fields 1 to 15 fit in one key byte.
      /// </summary>
      [global::ProtoBuf.ProtoMember(16, IsRequired = true, Name=@"AvatarBox", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string AvatarBox
      {
        get { return _AvatarBox; }
        set { _AvatarBox = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Bundles a user profile and a reward record into one message, each nested as a
    /// length-prefixed sub-message under its own field number.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoEnterDare")]
    public class DtoEnterDare : global::ProtoBuf.IExtensible
    {
      public DtoEnterDare() {}
      
      private McProtobufMessage.DtoUserExtend _UserExtend;
      /// <summary>
      /// The nested DtoUserExtend is written under key 10, from (1 &lt;&lt; 3) | 2, followed by the
      /// byte length of its encoded fields, then those fields.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserExtend", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public McProtobufMessage.DtoUserExtend UserExtend
      {
        get { return _UserExtend; }
        set { _UserExtend = value; }
      }
      private McProtobufMessage.DtoDareAward _DareAward;
      /// <summary>
      /// DareAward follows under field 2 and is encoded the same way, so the two nested messages
      /// can be read back in either order.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"DareAward", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public McProtobufMessage.DtoDareAward DareAward
      {
        get { return _DareAward; }
        set { _DareAward = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Reports a current and a maximum value as two ints. Nothing in this class requires Current to
    /// be at most Max, so a caller that needs that rule has to check it.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoMcLevel")]
    public class DtoMcLevel : global::ProtoBuf.IExtensible
    {
      public DtoMcLevel() {}
      
      private int _Current;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Current", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Current
      {
        get { return _Current; }
        set { _Current = value; }
      }
      private int _Max;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Max
      {
        get { return _Max; }
        set { _Max = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Same current and maximum pair as DtoMcLevel with the same numbers 1 and 2, plus two flags in
    /// fields 3 and 4. Because the shared tags match, the first two fields of either message decode
    /// the same way, but the flags are only read by this contract.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoMcLevelClassic")]
    public class DtoMcLevelClassic : global::ProtoBuf.IExtensible
    {
      public DtoMcLevelClassic() {}
      
      private int _Current;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Current", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Current
      {
        get { return _Current; }
        set { _Current = value; }
      }
      private int _Max;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Max", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Max
      {
        get { return _Max; }
        set { _Max = value; }
      }
      private bool _Introduce;
      /// <summary>
      /// Both flags are required, so false is sent explicitly and a reader sees the flag present
      /// with value 0.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Introduce", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public bool Introduce
      {
        get { return _Introduce; }
        set { _Introduce = value; }
      }
      private bool _SolveIdea;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"SolveIdea", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public bool SolveIdea
      {
        get { return _SolveIdea; }
        set { _SolveIdea = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Request that carries a full archive plus a target slot. The archive has its own SlotIndex,
    /// and nothing here keeps TargetSlotIndex equal to it; the two travel as separate values.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoReq_AddOrUpdateArchive")]
    public class DtoReq_AddOrUpdateArchive : global::ProtoBuf.IExtensible
    {
      public DtoReq_AddOrUpdateArchive() {}

      private McProtobufMessage.DtoBoth_McArchive _Archive;
      /// <summary>
      /// The archive is nested whole, including its path list and camera values, under
      /// length-delimited field 1.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Archive", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public McProtobufMessage.DtoBoth_McArchive Archive
      {
        get { return _Archive; }
        set { _Archive = value; }
      }

      private int _TargetSlotIndex;
      /// <summary>
      /// Target slot is a plain int; no range or existence check happens in this message.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"TargetSlotIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int TargetSlotIndex
      {
        get { return _TargetSlotIndex; }
        set { _TargetSlotIndex = value; }
      }

      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }


    /// <summary>
    /// Request sent with purchase details for a named archive: bought step and second counts, a
    /// level index, spent time and steps, and two path strings. All eight fields are required and
    /// independent of each other.
    /// </summary>
    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoReq_AfterBuyPass")]
    public class DtoReq_AfterBuyPass : global::ProtoBuf.IExtensible
    {
      public DtoReq_AfterBuyPass() {}
      
      private string _McName;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"McName", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string McName
      {
        get { return _McName; }
        set { _McName = value; }
      }
      private int _BoughtStep;
      /// <summary>
      /// BoughtStep and BoughtSecond are separate counters; nothing here adds them to SpendStep or
      /// SpendTime.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"BoughtStep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int BoughtStep
      {
        get { return _BoughtStep; }
        set { _BoughtStep = value; }
      }
      private int _BoughtSecond;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"BoughtSecond", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int BoughtSecond
      {
        get { return _BoughtSecond; }
        set { _BoughtSecond = value; }
      }
      private int _LevelIndex;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"LevelIndex", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int LevelIndex
      {
        get { return _LevelIndex; }
        set { _LevelIndex = value; }
      }
      private int _SpendTime;
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"SpendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int SpendTime
      {
        get { return _SpendTime; }
        set { _SpendTime = value; }
      }
      private int _SpendStep;
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"SpendStep", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int SpendStep
      {
        get { return _SpendStep; }
        set { _SpendStep = value; }
      }
      private string _InitPathList;
      /// <summary>
      /// Path data here is a single string, unlike the typed DtoPathOfMc list in DtoBoth_McArchive;
      /// any structure inside the text is not parsed by this class.
      /// </summary>
      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"InitPathList", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string InitPathList
      {
        get { return _InitPathList; }
        set { _InitPathList = value; }
      }
      private string _PlayPathList;
      [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"PlayPathList", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string PlayPathList
      {
        get { return _PlayPathList; }
        set { _PlayPathList = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      /// <summary>
      /// Unknown fields from a sender with a larger contract are kept through this slot instead of
      /// being lost.
      /// </summary>
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        => global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing);
    }

  }

}
