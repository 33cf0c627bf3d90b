/*
 * Declares the enumerations of the protobuf-net message model, each marked so the library can read
 * and write it in Protocol Buffers data as a number. Most are nested in the partial
 * McProtobufMessage class and are named through it, as McProtobufMessage.ItemType, while
 * NationalityType sits directly in the namespace. Each member pins its number with ProtoEnum
 * Value, and that number, not the member name, is what the binary data carries, so a value must
 * keep its number and no number may be given to a second member once data exists. The Name strings
 * give the names used when a .proto schema is produced.
 */
namespace Com.Dorvilio.Model
{
  using global::System;
  using global::System.Collections.Generic;
  		
  public partial class McProtobufMessage : global::ProtoBuf.IExtensible
  {
    /// <summary>
    /// Nesting in McProtobufMessage only scopes these enums; they hold no state. Numbering starts
    /// at 1 with no member for 0, so default(Dto_PayPlatform), as in an unset field or a new array
    /// element, holds 0 and equals none of Editor, Android or IOS.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Dto_PayPlatform")]
    public enum Dto_PayPlatform
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"Editor", Value=1)]
      Editor = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Android", Value=2)]
      Android = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"IOS", Value=3)]
      IOS = 3
    }
  
    /// <summary>
    /// Values run 0 to 5 without gaps. RmbToStamina carries 0, so it is also what
    /// default(ExchangeType) equals, and an exchange type that was never assigned reads as
    /// RmbToStamina.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ExchangeType")]
    public enum ExchangeType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"RmbToStamina", Value=0)]
      RmbToStamina = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"IntellectToGold", Value=1)]
      IntellectToGold = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"RmbToIntellect", Value=2)]
      RmbToIntellect = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"IntellectToStamina", Value=3)]
      IntellectToStamina = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UsdToStamina", Value=4)]
      UsdToStamina = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UsdToIntellect", Value=5)]
      UsdToIntellect = 5
    }
  
    /// <summary>
    /// Defualt carries 0 and is therefore the default(T) value, so a newly created status reads as
    /// Defualt until it is set to Accept, Refuse or Completed.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"FightAcceptStatus")]
    public enum FightAcceptStatus
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"Defualt", Value=0)]
      Defualt = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Accept", Value=1)]
      Accept = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Refuse", Value=2)]
      Refuse = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Completed", Value=3)]
      Completed = 3
    }
  
    /// <summary>
    /// Members run 1 to 4, so casting any int outside that range, including 0, gives a value that
    /// matches no name here.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"Il8nLocalTranslateType")]
    public enum Il8nLocalTranslateType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"NoTranslate", Value=1)]
      NoTranslate = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OnlyMainBody", Value=2)]
      OnlyMainBody = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OnlyParams", Value=3)]
      OnlyParams = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"BothMainBodyAndParams", Value=4)]
      BothMainBodyAndParams = 4
    }
  
    /// <summary>
    /// Members run 1 to 6 with no 0 member, so default(ItemStatus) falls outside the named set, and
    /// a check such as Enum.IsDefined returns false for it.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ItemStatus")]
    public enum ItemStatus
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"Normal", Value=1)]
      Normal = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Progressing", Value=2)]
      Progressing = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"OverTime", Value=3)]
      OverTime = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Droped", Value=4)]
      Droped = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Stop", Value=5)]
      Stop = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ItemFinish", Value=6)]
      ItemFinish = 6
    }
  
    /// <summary>
    /// The ordinary item kinds run 1 to 6, and Other is placed apart from them.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ItemType")]
    public enum ItemType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"McSkin", Value=1)]
      McSkin = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"HeadRing", Value=2)]
      HeadRing = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Head", Value=3)]
      Head = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"McExperienceCard", Value=4)]
      McExperienceCard = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"McSkinExperienceCard", Value=5)]
      McSkinExperienceCard = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"McItem", Value=6)]
      McItem = 6,
            
      /// <summary>
      /// Other carries 10086 instead of following McItem, so members added later can take 7 onward
      /// without touching it. As a varint it needs two bytes, since it lies between 128 and 16383,
      /// while 1 to 6 need one each.
      /// </summary>
      [global::ProtoBuf.ProtoEnum(Name=@"Other", Value=10086)]
      Other = 10086
    }
  
    /// <summary>
    /// Three steps numbered 0 to 2 in listed order, with Easy as the default(T) value.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"LevelDifficulty")]
    public enum LevelDifficulty
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"Easy", Value=0)]
      Easy = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Middle", Value=1)]
      Middle = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Hard", Value=2)]
      Hard = 2
    }
  
    /// <summary>
    /// ClassicsMode carries 0 and is what an unassigned McMode reads as.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"McMode")]
    public enum McMode
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"ClassicsMode", Value=0)]
      ClassicsMode = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"DareMode", Value=1)]
      DareMode = 1
    }
  
    /// <summary>
    /// The first two members reuse McMode's numbers 0 and 1 and Fight adds 2. The two enums remain
    /// distinct types, so moving a value between them needs an explicit cast, and a cast of Fight
    /// to McMode gives 2, which McMode has no name for.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"PassLevelType")]
    public enum PassLevelType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"Classisc", Value=0)]
      Classisc = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Dare", Value=1)]
      Dare = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Fight", Value=2)]
      Fight = 2
    }
  
    /// <summary>
    /// Numbering starts at 1, so 0, the default(T) value, is none of NotFinish, Finish, GotAward or
    /// Invalid.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"QuestStatus")]
    public enum QuestStatus
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"NotFinish", Value=1)]
      NotFinish = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Finish", Value=2)]
      Finish = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"GotAward", Value=3)]
      GotAward = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Invalid", Value=4)]
      Invalid = 4
    }
  
    /// <summary>
    /// Members run 1 to 24 without gaps. Each is below 128, so each takes a single varint byte. A
    /// new member needs the next unused number, 25, so that earlier numbers keep their meaning in
    /// stored or exchanged data.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"QuestTargetType")]
    public enum QuestTargetType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"ShareGame", Value=1)]
      ShareGame = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"SendGift", Value=2)]
      SendGift = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"SendFriendApply", Value=3)]
      SendFriendApply = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"SeeOtherVisitingCard", Value=4)]
      SeeOtherVisitingCard = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"SendDarePvP", Value=5)]
      SendDarePvP = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"SendFight", Value=6)]
      SendFight = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"AcceptFight", Value=7)]
      AcceptFight = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"PassEachUnlockMc", Value=8)]
      PassEachUnlockMc = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"PassNewClassicLevel", Value=9)]
      PassNewClassicLevel = 9,
            
      [global::ProtoBuf.ProtoEnum(Name=@"BuyStamina", Value=10)]
      BuyStamina = 10,
            
      [global::ProtoBuf.ProtoEnum(Name=@"BuyGold", Value=11)]
      BuyGold = 11,
            
      [global::ProtoBuf.ProtoEnum(Name=@"BuyIntellect", Value=12)]
      BuyIntellect = 12,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ReachExpLevel", Value=13)]
      ReachExpLevel = 13,
            
      [global::ProtoBuf.ProtoEnum(Name=@"PassOneMcClassicAllLevel", Value=14)]
      PassOneMcClassicAllLevel = 14,
            
      [global::ProtoBuf.ProtoEnum(Name=@"PassOneMcDareAllLevel", Value=15)]
      PassOneMcDareAllLevel = 15,
            
      [global::ProtoBuf.ProtoEnum(Name=@"DarePvPWin", Value=16)]
      DarePvPWin = 16,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ChangeNickName", Value=17)]
      ChangeNickName = 17,
            
      [global::ProtoBuf.ProtoEnum(Name=@"BindingEmail", Value=18)]
      BindingEmail = 18,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ChangeHead", Value=19)]
      ChangeHead = 19,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ChangeUserInfo", Value=20)]
      ChangeUserInfo = 20,
            
      [global::ProtoBuf.ProtoEnum(Name=@"GoodMakrForCustomFormula", Value=21)]
      GoodMakrForCustomFormula = 21,
            
      [global::ProtoBuf.ProtoEnum(Name=@"UnlockNewMc", Value=22)]
      UnlockNewMc = 22,
            
      [global::ProtoBuf.ProtoEnum(Name=@"CustomFormulaTrianscribe", Value=23)]
      CustomFormulaTrianscribe = 23,
            
      [global::ProtoBuf.ProtoEnum(Name=@"GetGifts", Value=24)]
      GetGifts = 24
    }
  
    /// <summary>
    /// Values run 1 to 7 with no 0 member. Adding a criterion means appending the next number
    /// instead of renumbering, since the numbers, not the names, are what the data holds.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"SystemMailJudgeType")]
    public enum SystemMailJudgeType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"Mc", Value=1)]
      Mc = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"RankLevel", Value=2)]
      RankLevel = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Nationality", Value=3)]
      Nationality = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Sex", Value=4)]
      Sex = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"Exp", Value=5)]
      Exp = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"ExpLevel", Value=6)]
      ExpLevel = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"RankScore", Value=7)]
      RankScore = 7
    }
  
    /// <summary>
    /// NoThird carries 0, so a field of this type that was never set reads as NoThird, and QQ,
    /// SinaWeibo and WeChat take 1 to 3.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"ThirdChanelType")]
    public enum ThirdChanelType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"NoThird", Value=0)]
      NoThird = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"QQ", Value=1)]
      QQ = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"SinaWeibo", Value=2)]
      SinaWeibo = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"WeChat", Value=3)]
      WeChat = 3
    }
  
    /// <summary>
    /// Ten members numbered 0 to 9 in the listed order, with BronzeLevel as the default(T) value. A
    /// cast from int names a member only for 0 through 9. For example, (UserLevelType)10 is a valid
    /// value of the type but has no name.
    /// </summary>
    [global::ProtoBuf.ProtoContract(Name=@"UserLevelType")]
    public enum UserLevelType
    {
            
      [global::ProtoBuf.ProtoEnum(Name=@"BronzeLevel", Value=0)]
      BronzeLevel = 0,
            
      [global::ProtoBuf.ProtoEnum(Name=@"SilverLevel", Value=1)]
      SilverLevel = 1,
            
      [global::ProtoBuf.ProtoEnum(Name=@"GoldLevel", Value=2)]
      GoldLevel = 2,
            
      [global::ProtoBuf.ProtoEnum(Name=@"DiamondLevel", Value=3)]
      DiamondLevel = 3,
            
      [global::ProtoBuf.ProtoEnum(Name=@"MasterLevel", Value=4)]
      MasterLevel = 4,
            
      [global::ProtoBuf.ProtoEnum(Name=@"KingLevel", Value=5)]
      KingLevel = 5,
            
      [global::ProtoBuf.ProtoEnum(Name=@"EpicLevel", Value=6)]
      EpicLevel = 6,
            
      [global::ProtoBuf.ProtoEnum(Name=@"LegendLevel", Value=7)]
      LegendLevel = 7,
            
      [global::ProtoBuf.ProtoEnum(Name=@"MythLevel", Value=8)]
      MythLevel = 8,
            
      [global::ProtoBuf.ProtoEnum(Name=@"SuperGodLevel", Value=9)]
      SuperGodLevel = 9
    }
  
  }
  
  /// <summary>
  /// Unlike the enums above, this one is declared directly in Com.Dorvilio.Model and is named
  /// without the McProtobufMessage prefix. Other carries 0 and is the default(T) value, and the
  /// named members run 1 to 12 without gaps.
  /// </summary>
  [global::ProtoBuf.ProtoContract(Name=@"NationalityType")]
  public enum NationalityType
  {
          
    [global::ProtoBuf.ProtoEnum(Name=@"Other", Value=0)]
    Other = 0,
          
    [global::ProtoBuf.ProtoEnum(Name=@"America", Value=1)]
    America = 1,
          
    [global::ProtoBuf.ProtoEnum(Name=@"Australia", Value=2)]
    Australia = 2,
          
    [global::ProtoBuf.ProtoEnum(Name=@"English", Value=3)]
    English = 3,
          
    [global::ProtoBuf.ProtoEnum(Name=@"Canada", Value=4)]
    Canada = 4,
          
    [global::ProtoBuf.ProtoEnum(Name=@"Chinese", Value=5)]
    Chinese = 5,
          
    [global::ProtoBuf.ProtoEnum(Name=@"France", Value=6)]
    France = 6,
          
    [global::ProtoBuf.ProtoEnum(Name=@"Germany", Value=7)]
    Germany = 7,
          
    [global::ProtoBuf.ProtoEnum(Name=@"HongKong", Value=8)]
    HongKong = 8,
          
    [global::ProtoBuf.ProtoEnum(Name=@"Italy", Value=9)]
    Italy = 9,
          
    [global::ProtoBuf.ProtoEnum(Name=@"Japan", Value=10)]
    Japan = 10,
          
    [global::ProtoBuf.ProtoEnum(Name=@"Korea", Value=11)]
    Korea = 11,
          
    [global::ProtoBuf.ProtoEnum(Name=@"Taiwan", Value=12)]
    Taiwan = 12
  }
  
}
