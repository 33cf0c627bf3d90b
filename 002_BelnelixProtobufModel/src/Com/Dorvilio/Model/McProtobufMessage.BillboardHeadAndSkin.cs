/*
 * Declares protobuf-net message contracts nested inside the partial McProtobufMessage class: flat
 * records of required strings and ints, plus container messages that hold lists of those records.
 * Every nested class is a plain property bag with no logic, and protobuf-net reads the ProtoMember
 * attributes to write and read it. The tag numbers and data formats, not the property names or the
 * order of declaration, decide the wire bytes, so they fix compatibility with whatever reads or
 * writes these messages at the other end. Containers such as DtoBillboardWorldSelf,
 * Dto_HeadRespInfo, DtoS_UserCurrentMcSkin and DtoS_McSkinDataList expose readonly lists, and the
 * serializer fills those lists in place by appending. Each GetExtensionObject hands the serializer
 * a lazily created buffer in which fields with unrecognised tags are kept.
 */
using Com.Dorvilio.Model;
namespace Com.Dorvilio.Model
{

  
  public partial class McProtobufMessage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Extension buffer for the outer class. It stays null until protobuf-net asks for it with
    /// createIfMissing set, so instances that never meet an unknown field never allocate it.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    /// <summary>
    /// This is an explicit interface implementation, so it can only be reached through an
    /// IExtensible reference. Extensible.GetExtensionObject creates the buffer into the ref field
    /// when createIfMissing is true and the field is null; otherwise it returns the current value,
    /// which may be null.
    /// </summary>
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"User")]
    public partial class User : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// The backing field starts as null. Because tag 1 is marked IsRequired, protobuf-net writes
      /// this field even when it holds a default value, rather than skipping it.
      /// </summary>
      private string _name;
  /// <summary>
  /// On the wire a string is a length-delimited field under tag 1. For example, name "ab" becomes
  /// the key byte 0x0A, then the length 2, then the two UTF-8 bytes, for four bytes in all.
  /// </summary>
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"name", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string name
      {
        get { return _name; }
        set { _name = value; }
      }
      /// <summary>
      /// This is a required string under tag 2. It has the same name as the Chat class, but the two
      /// are unrelated: this member is a text field, while Chat is a separate message that wraps a
      /// User.
      /// </summary>
      private string _chat;
  [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"chat", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string chat
      {
        get { return _chat; }
        set { _chat = value; }
      }
      /// <summary>
      /// The field is initialised to "" so that an instance whose email tag never arrives during
      /// reading still matches the declared DefaultValue and does not read as null.
      /// </summary>
      private string _email = "";
      /// <summary>
      /// This is the only optional member in the User message. DefaultValue("") tells protobuf-net
      /// to leave tag 3 out when email equals "", so writing a User with an empty email and reading
      /// it back gives "" again through the initialiser.
      /// </summary>
      [global::ProtoBuf.ProtoMember(3, IsRequired = false, Name=@"email", DataFormat = global::ProtoBuf.DataFormat.Default), global::System.ComponentModel.DefaultValue("")]
      public string email
      {
        get { return _email; }
        set { _email = value; }
      }
      /// <summary>
      /// Each nested message keeps its own extension buffer, separate from the outer class's
      /// buffer. Unknown tags met while reading a User land here, not in the outer buffer.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Chat")]
    public partial class Chat : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// The nested User is written as a length-delimited sub-message under tag 1. For a User whose
      /// name is "ab" and whose chat is "c", the inner bytes come to 7, so this field takes a key
      /// byte, a length byte of 7, and then those 7 bytes.
      /// </summary>
      private Com.Dorvilio.Model.McProtobufMessage.User _user;
  /// <summary>
  /// The field is marked required, yet the property still accepts null, because nothing in this
  /// setter checks the value that is assigned.
  /// </summary>
  [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"user", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public Com.Dorvilio.Model.McProtobufMessage.User user
      {
        get { return _user; }
        set { _user = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoBillboard")]
    public partial class DtoBillboard : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// Exp and the other int members below use TwosComplement, which writes a plain varint. The
      /// value 300 takes two bytes, 0xAC 0x02, while any negative value is sign-extended and takes
      /// ten bytes.
      /// </summary>
      private int _Exp;
      /// <summary>
      /// The tag numbers in DtoBillboard run from 1 to 8 and then 10 to 13, with 9 left unused. If
      /// tag 9 arrives while reading, protobuf-net stores it in this message's extension buffer
      /// instead of in any of these properties.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Exp
      {
        get { return _Exp; }
        set { _Exp = value; }
      }
      private string _NickName;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"NickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string NickName
      {
        get { return _NickName; }
        set { _NickName = value; }
      }
      private int _Rank;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Rank
      {
        get { return _Rank; }
        set { _Rank = value; }
      }
      private string _HeadImage;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"HeadImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string HeadImage
      {
        get { return _HeadImage; }
        set { _HeadImage = value; }
      }
      private int _UserId;
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int UserId
      {
        get { return _UserId; }
        set { _UserId = value; }
      }
      private string _PngMd5;
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"PngMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string PngMd5
      {
        get { return _PngMd5; }
        set { _PngMd5 = value; }
      }
      private int _LevelScore;
      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"LevelScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int LevelScore
      {
        get { return _LevelScore; }
        set { _LevelScore = value; }
      }
      private string _LevelType;
      [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"LevelType", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string LevelType
      {
        get { return _LevelType; }
        set { _LevelType = value; }
      }
      /// <summary>
      /// ExpLevel is under tag 10 here. Renumbering it to fill the gap at 9 would change the wire
      /// format, so bytes written with the old numbering would no longer map to this property.
      /// </summary>
      private int _ExpLevel;
      [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"ExpLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int ExpLevel
      {
        get { return _ExpLevel; }
        set { _ExpLevel = value; }
      }
      private string _Sex;
      [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"Sex", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Sex
      {
        get { return _Sex; }
        set { _Sex = value; }
      }
      private string _Nationality;
      [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"Nationality", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Nationality
      {
        get { return _Nationality; }
        set { _Nationality = value; }
      }
      private string _AvatarBox;
      [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"AvatarBox", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string AvatarBox
      {
        get { return _AvatarBox; }
        set { _AvatarBox = value; }
      }
      /// <summary>
      /// This buffer is where any unused or unknown tag read for DtoBillboard ends up, which lets
      /// such fields survive a read-then-write round trip through protobuf-net.
      /// </summary>
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoBillboardWorldSelf")]
    public partial class DtoBillboardWorldSelf : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// The list is readonly and created with the object, so WorldBillboards is never null. During
      /// deserialization protobuf-net adds each incoming DtoBillboard to this existing list instead
      /// of replacing it.
      /// </summary>
      private readonly global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoBillboard> _WorldBillboards = new global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoBillboard>();
      /// <summary>
      /// A repeated field of sub-messages: each list element goes out as its own tag-1
      /// length-delimited entry, in list order. An empty list writes nothing at all for this field.
      /// </summary>
      [global::ProtoBuf.ProtoMember(1, Name=@"WorldBillboards", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoBillboard> WorldBillboards
      {
        get { return _WorldBillboards; }
      }
  
      /// <summary>
      /// SelfBillboards uses the same DtoBillboard element type as WorldBillboards and is told
      /// apart only by tag 2. The two lists can therefore be interleaved on the wire and still be
      /// sorted into the right list.
      /// </summary>
      private readonly global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoBillboard> _SelfBillboards = new global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoBillboard>();
      [global::ProtoBuf.ProtoMember(2, Name=@"SelfBillboards", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoBillboard> SelfBillboards
      {
        get { return _SelfBillboards; }
      }
  
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


  [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoMcBillboard")]
  public partial class DtoMcBillboard : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// DtoMcBillboard shares many property names with DtoBillboard but numbers them differently.
    /// Rank is tag 3 in DtoBillboard and tag 13 here, and tag 3 here is SpendTime, so bytes written
    /// as one type do not read correctly as the other.
    /// </summary>
    private int _Exp;
    [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Exp", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Exp
    {
      get { return _Exp; }
      set { _Exp = value; }
    }
    private string _NickName;
    [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"NickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string NickName
    {
      get { return _NickName; }
      set { _NickName = value; }
    }
    /// <summary>
    /// This is a required int under tag 3, written as a plain varint. A value of 0 still costs two
    /// bytes, a key and a zero, because IsRequired forces the field to be written.
    /// </summary>
    private int _SpendTime;
    [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"SpendTime", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int SpendTime
    {
      get { return _SpendTime; }
      set { _SpendTime = value; }
    }
    private string _HeadImage;
    [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"HeadImage", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string HeadImage
    {
      get { return _HeadImage; }
      set { _HeadImage = value; }
    }
    private int _UserId;
    [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int UserId
    {
      get { return _UserId; }
      set { _UserId = value; }
    }
    private string _PngHeadMd5;
    [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"PngHeadMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string PngHeadMd5
    {
      get { return _PngHeadMd5; }
      set { _PngHeadMd5 = value; }
    }
    private int _ExpLevel;
    [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"ExpLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int ExpLevel
    {
      get { return _ExpLevel; }
      set { _ExpLevel = value; }
    }
    private string _Sex;
    [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"Sex", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Sex
    {
      get { return _Sex; }
      set { _Sex = value; }
    }
    private string _Nationality;
    [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"Nationality", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string Nationality
    {
      get { return _Nationality; }
      set { _Nationality = value; }
    }
    private int _LevelScore;
    [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"LevelScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int LevelScore
    {
      get { return _LevelScore; }
      set { _LevelScore = value; }
    }
    private string _LevelTitle;
    [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"LevelTitle", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string LevelTitle
    {
      get { return _LevelTitle; }
      set { _LevelTitle = value; }
    }
    private string _AvatarBox;
    [global::ProtoBuf.ProtoMember(12, IsRequired = true, Name=@"AvatarBox", DataFormat = global::ProtoBuf.DataFormat.Default)]
    public string AvatarBox
    {
      get { return _AvatarBox; }
      set { _AvatarBox = value; }
    }
    /// <summary>
    /// Rank comes last in declaration order and in tag order, so protobuf-net writes it as the
    /// final field, after AvatarBox under tag 12.
    /// </summary>
    private int _Rank;
    [global::ProtoBuf.ProtoMember(13, IsRequired = true, Name=@"Rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
    public int Rank
    {
      get { return _Rank; }
      set { _Rank = value; }
    }
    /// <summary>
    /// This extension buffer holds any tags that a DtoMcBillboard reader does not recognise, such
    /// as tags above 13.
    /// </summary>
    private global::ProtoBuf.IExtension extensionObject;
    global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
      { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
  }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoUserLevelBillboard")]
    public partial class DtoUserLevelBillboard : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// DtoUserLevelBillboard uses tags 1 to 11 with no gaps. Its names and numbering differ from
      /// both billboard types above, so it is a separate wire shape that cannot be read in place of
      /// either one.
      /// </summary>
      private string _UserLevelType;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserLevelType", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string UserLevelType
      {
        get { return _UserLevelType; }
        set { _UserLevelType = value; }
      }
      private int _UserLevelScore;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UserLevelScore", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int UserLevelScore
      {
        get { return _UserLevelScore; }
        set { _UserLevelScore = value; }
      }
      private string _NickName;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"NickName", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string NickName
      {
        get { return _NickName; }
        set { _NickName = value; }
      }
      private string _Head;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"Head", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Head
      {
        get { return _Head; }
        set { _Head = value; }
      }
      private string _PngMd5;
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"PngMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string PngMd5
      {
        get { return _PngMd5; }
        set { _PngMd5 = value; }
      }
      private int _UserId;
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int UserId
      {
        get { return _UserId; }
        set { _UserId = value; }
      }
      private string _AvatarBox;
      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"AvatarBox", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string AvatarBox
      {
        get { return _AvatarBox; }
        set { _AvatarBox = value; }
      }
      private int _Rank;
      [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"Rank", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Rank
      {
        get { return _Rank; }
        set { _Rank = value; }
      }
      /// <summary>
      /// This is a required int under tag 9. Like the other TwosComplement ints, a negative value
      /// here costs ten bytes on the wire.
      /// </summary>
      private int _UserExpLevel;
      [global::ProtoBuf.ProtoMember(9, IsRequired = true, Name=@"UserExpLevel", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int UserExpLevel
      {
        get { return _UserExpLevel; }
        set { _UserExpLevel = value; }
      }
      private string _Nationality;
      [global::ProtoBuf.ProtoMember(10, IsRequired = true, Name=@"Nationality", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Nationality
      {
        get { return _Nationality; }
        set { _Nationality = value; }
      }
      private string _Sex;
      [global::ProtoBuf.ProtoMember(11, IsRequired = true, Name=@"Sex", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Sex
      {
        get { return _Sex; }
        set { _Sex = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoC_HeadLengInfo")]
    public partial class DtoC_HeadLengInfo : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// DtoC_HeadLengInfo is a pair of required ints. It is used as the element type of the
      /// HeadLengInfos lists in both Dto_HeadRespInfo and DtoS_HeadLengthInfoList.
      /// </summary>
      private int _UserId;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int UserId
      {
        get { return _UserId; }
        set { _UserId = value; }
      }
      /// <summary>
      /// Length is a plain varint under tag 2. For example, 1000 encodes as the two bytes 0xE8
      /// 0x07.
      /// </summary>
      private int _Length;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"Length", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Length
      {
        get { return _Length; }
        set { _Length = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Dto_HeadRespInfo")]
    public partial class Dto_HeadRespInfo : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// The readonly list is filled by appending during deserialization. Reusing a
      /// Dto_HeadRespInfo instance as the target of a second read would therefore add entries after
      /// the ones that are already in the list.
      /// </summary>
      private readonly global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoC_HeadLengInfo> _HeadLengInfos = new global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoC_HeadLengInfo>();
      [global::ProtoBuf.ProtoMember(1, Name=@"HeadLengInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoC_HeadLengInfo> HeadLengInfos
      {
        get { return _HeadLengInfos; }
      }
  
      /// <summary>
      /// The byte array starts as null and is set as one whole array. The setter stores the
      /// reference it is given.
      /// </summary>
      private byte[] _HeadInfosBytes;
      /// <summary>
      /// A byte[] is one length-delimited field. A 300-byte array takes a key byte, a two-byte
      /// length prefix (0xAC 0x02) and then the 300 bytes, for 303 bytes in all.
      /// </summary>
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"HeadInfosBytes", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public byte[] HeadInfosBytes
      {
        get { return _HeadInfosBytes; }
        set { _HeadInfosBytes = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoS_HeadLengthInfoList")]
    public partial class DtoS_HeadLengthInfoList : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// The field and tag here match tag 1 of Dto_HeadRespInfo. So bytes written from a
      /// Dto_HeadRespInfo, read as this type, fill the list and leave the tag-2 bytes in the
      /// extension buffer.
      /// </summary>
      private readonly global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoC_HeadLengInfo> _HeadLengInfos = new global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoC_HeadLengInfo>();
      [global::ProtoBuf.ProtoMember(1, Name=@"HeadLengInfos", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoC_HeadLengInfo> HeadLengInfos
      {
        get { return _HeadLengInfos; }
      }
  
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoC_HeadInfoList")]
    public partial class DtoC_HeadInfoList : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// A repeated int with no IsPacked setting, so each element is written with its own key. For
      /// example, [5, 300] becomes 0x08 0x05 0x08 0xAC 0x02, which is five bytes.
      /// </summary>
      private readonly global::System.Collections.Generic.List<int> _UserIdList = new global::System.Collections.Generic.List<int>();
      [global::ProtoBuf.ProtoMember(1, Name=@"UserIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<int> UserIdList
      {
        get { return _UserIdList; }
      }
  
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoC_UpdateHead")]
    public partial class DtoC_UpdateHead : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// DtoC_UpdateHead carries three required strings under tags 1 to 3, each written as a
      /// length-delimited UTF-8 field.
      /// </summary>
      private string _HeadUrl;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"HeadUrl", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string HeadUrl
      {
        get { return _HeadUrl; }
        set { _HeadUrl = value; }
      }
      private string _JpgMd5;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"JpgMd5", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string JpgMd5
      {
        get { return _JpgMd5; }
        set { _JpgMd5 = value; }
      }
      /// <summary>
      /// The value is sent as-is in a plain string field. Nothing in this class encodes or
      /// transforms it before it is written.
      /// </summary>
      private string _ThirdToken;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"ThirdToken", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string ThirdToken
      {
        get { return _ThirdToken; }
        set { _ThirdToken = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoMcSkinDesc")]
    public partial class DtoMcSkinDesc : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// DtoMcSkinDesc holds eight required strings under tags 1 to 8. Because each one is
      /// required, all eight keys are written on every message, even for entries that are empty.
      /// </summary>
      private string _Chinese;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Chinese", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Chinese
      {
        get { return _Chinese; }
        set { _Chinese = value; }
      }
      private string _English;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"English", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string English
      {
        get { return _English; }
        set { _English = value; }
      }
      private string _Japanese;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"Japanese", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Japanese
      {
        get { return _Japanese; }
        set { _Japanese = value; }
      }
      private string _France;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"France", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string France
      {
        get { return _France; }
        set { _France = value; }
      }
      private string _Germany;
      [global::ProtoBuf.ProtoMember(5, IsRequired = true, Name=@"Germany", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Germany
      {
        get { return _Germany; }
        set { _Germany = value; }
      }
      private string _Korea;
      [global::ProtoBuf.ProtoMember(6, IsRequired = true, Name=@"Korea", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Korea
      {
        get { return _Korea; }
        set { _Korea = value; }
      }
      private string _Spain;
      [global::ProtoBuf.ProtoMember(7, IsRequired = true, Name=@"Spain", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Spain
      {
        get { return _Spain; }
        set { _Spain = value; }
      }
      private string _Italy;
      [global::ProtoBuf.ProtoMember(8, IsRequired = true, Name=@"Italy", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string Italy
      {
        get { return _Italy; }
        set { _Italy = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"Dto_McSkinInfo")]
    public partial class Dto_McSkinInfo : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// The list is declared first but carries tag 3. protobuf-net writes fields in tag order, so
      /// McId (tag 1) and McCurrentId (tag 2) come out before the list elements, whatever the
      /// declaration order.
      /// </summary>
      private readonly global::System.Collections.Generic.List<int> _McSkinIdList = new global::System.Collections.Generic.List<int>();
      [global::ProtoBuf.ProtoMember(3, Name=@"McSkinIdList", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public global::System.Collections.Generic.List<int> McSkinIdList
      {
        get { return _McSkinIdList; }
      }
  
      /// <summary>
      /// McId is a required int under tag 1, written as a plain varint.
      /// </summary>
      private int _McId;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"McId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int McId
      {
        get { return _McId; }
        set { _McId = value; }
      }
      /// <summary>
      /// McCurrentId is a plain int. Nothing in this class checks that it appears in McSkinIdList.
      /// </summary>
      private int _McCurrentId;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"McCurrentId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int McCurrentId
      {
        get { return _McCurrentId; }
        set { _McCurrentId = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoS_UserCurrentMcSkin")]
    public partial class DtoS_UserCurrentMcSkin : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// The list holds DtoS_McCurrentSkin elements, and that class is declared further down the
      /// file. Declaration order of nested classes does not matter to the compiler or to
      /// protobuf-net.
      /// </summary>
      private readonly global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoS_McCurrentSkin> _CurrentSkinList = new global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoS_McCurrentSkin>();
      [global::ProtoBuf.ProtoMember(1, Name=@"CurrentSkinList", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.DtoS_McCurrentSkin> CurrentSkinList
      {
        get { return _CurrentSkinList; }
      }
  
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoS_McCurrentSkin")]
    public partial class DtoS_McCurrentSkin : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// The McId and CurrentSkinId pair uses tags 1 and 2. This matches the first two tags of
      /// Dto_McSkinInfo, so that message's list in tag 3 would be the only part left over if one
      /// were read as the other.
      /// </summary>
      private int _McId;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"McId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int McId
      {
        get { return _McId; }
        set { _McId = value; }
      }
      private int _CurrentSkinId;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"CurrentSkinId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int CurrentSkinId
      {
        get { return _CurrentSkinId; }
        set { _CurrentSkinId = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }


    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoS_McSkinDataList")]
    public partial class DtoS_McSkinDataList : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// DtoS_McSkinDataList nests three levels deep: this message, then a list of Dto_McSkinInfo,
      /// then each info's list of ints. Each nested level adds its own key and length prefix on the
      /// wire.
      /// </summary>
      private string _UserName;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"UserName", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string UserName
      {
        get { return _UserName; }
        set { _UserName = value; }
      }
      private int _UserId;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"UserId", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int UserId
      {
        get { return _UserId; }
        set { _UserId = value; }
      }
      /// <summary>
      /// The readonly list is never null and is appended to on read. Elements keep the order in
      /// which they appear in the stream.
      /// </summary>
      private readonly global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.Dto_McSkinInfo> _McSkinInfoList = new global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.Dto_McSkinInfo>();
      [global::ProtoBuf.ProtoMember(3, Name=@"McSkinInfoList", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public global::System.Collections.Generic.List<Com.Dorvilio.Model.McProtobufMessage.Dto_McSkinInfo> McSkinInfoList
      {
        get { return _McSkinInfoList; }
      }
  
      private global::ProtoBuf.IExtension extensionObject;
      global::ProtoBuf.IExtension global::ProtoBuf.IExtensible.GetExtensionObject(bool createIfMissing)
        { return global::ProtoBuf.Extensible.GetExtensionObject(ref extensionObject, createIfMissing); }
    }

    [global::System.Serializable, global::ProtoBuf.ProtoContract(Name=@"DtoExchangeRecord")]
    public partial class DtoExchangeRecord : global::ProtoBuf.IExtensible
    {
      /// <summary>
      /// DtoExchangeRecord is a flat record of three required ints and one required string, under
      /// tags 1 to 4.
      /// </summary>
      private int _Id;
      [global::ProtoBuf.ProtoMember(1, IsRequired = true, Name=@"Id", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int Id
      {
        get { return _Id; }
        set { _Id = value; }
      }
      /// <summary>
      /// SourceCount and TargetCount are separate varints under tags 2 and 3. Nothing in this class
      /// relates one to the other.
      /// </summary>
      private int _SourceCount;
      [global::ProtoBuf.ProtoMember(2, IsRequired = true, Name=@"SourceCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int SourceCount
      {
        get { return _SourceCount; }
        set { _SourceCount = value; }
      }
      private int _TargetCount;
      [global::ProtoBuf.ProtoMember(3, IsRequired = true, Name=@"TargetCount", DataFormat = global::ProtoBuf.DataFormat.TwosComplement)]
      public int TargetCount
      {
        get { return _TargetCount; }
        set { _TargetCount = value; }
      }
      /// <summary>
      /// ExchangeType is a free-form required string. Nothing in this class limits which values it
      /// may hold.
      /// </summary>
      private string _ExchangeType;
      [global::ProtoBuf.ProtoMember(4, IsRequired = true, Name=@"ExchangeType", DataFormat = global::ProtoBuf.DataFormat.Default)]
      public string ExchangeType
      {
        get { return _ExchangeType; }
        set { _ExchangeType = value; }
      }
      private global::ProtoBuf.IExtension extensionObject;
    }
  }
                  
}
