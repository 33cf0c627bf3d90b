/*
 * Constants and enums shared by the implementation layer: asset-type strings, goods kinds, tween
 * direction, scene ids and view ids. System.ComponentModel is imported for the Description
 * attributes on GoodsType, which attach a display text to each value.
 */
using System.ComponentModel;

namespace Implement
{
    /// <summary>
    /// AssetTypeBaseConstant and AssetTypeConstant hold identical strings, so a value from either
    /// class compares equal to its counterpart in the other.
    /// </summary>
    public static class AssetTypeBaseConstant
    {
        public const string ASSET_TYPE_VIEW = "ASSET_TYPE_VIEW";
        public const string ASSET_TYPE_MUSIC = "ASSET_TYPE_MUSIC";
        public const string ASSET_TYPE_SOUND_EFFECT = "ASSET_TYPE_SOUND_EFFECT";
        public const string ASSET_TYPE_SCENE = "ASSET_TYPE_SCENE";
        public const string ASSET_TYPE_EFFECT = "ASSET_TYPE_EFFECT";
    }

    public static class AssetTypeConstant
    {
        public const string ASSET_TYPE_VIEW = "ASSET_TYPE_VIEW";
        public const string ASSET_TYPE_MUSIC = "ASSET_TYPE_MUSIC";
        public const string ASSET_TYPE_SOUND_EFFECT = "ASSET_TYPE_SOUND_EFFECT";
        public const string ASSET_TYPE_SCENE = "ASSET_TYPE_SCENE";
        public const string ASSET_TYPE_EFFECT = "ASSET_TYPE_EFFECT";
    }

    /// <summary>
    /// GoodsType values are implicit, 0 to 3 in declaration order; the Description text is metadata
    /// and is separate from the numeric value.
    /// </summary>
    public enum GoodsType
    {
        [Description("金币")]
        Gold,
        [Description("体力")]
        Stamina,
        [Description("智力")]
        Intellect,
        [Description("真实货币")]
        RealityMoney,
    }

    public enum McTweenDir
    {
        Up,
        Down,
    }

    /// <summary>
    /// SceneID is backed by ushort, with values 0 to 9 in declaration order, so inserting a member
    /// shifts the number of every later member.
    /// </summary>
    public enum SceneID : ushort
    {
        SCENE_MAIN,
        SCENE_MC_SELECT,
        SCENE_MC_PLAY,
        Scene_Select_Level,
        SCENE_VR_ROOM,
        SCENE_VR_ROOM_FOR_LOGIN,
        SCENE_FORMULA_TRANSCRIBE,
        SCENE_CUSTOM_FORMULA,
        SCENE_ITEM_SHOW,
        SCENE_ENDLESS,
    }

    /// <summary>
    /// Each ViewID number is explicit, from 1001 up in steps of one, so reordering members keeps
    /// their numbers and a new member needs its own unused number.
    /// </summary>
    public enum ViewID
    {
        VIEW_MAIN = 1001,
        VIEW_LOGIN = 1002,
        VIEW_PAY = 1003,
        VIEW_FRIEND = 1004,
        VIEW_FRIEND_LIST_OPTION = 1005,
        VIEW_MC_SELECT = 1006,
        VIEW_TASK = 1007,
        VIEW_USER_DETAIL_INFO = 1008,
        VIEW_MAIL = 1009,
        VIEW_MAIL_SEND_GIFT = 1010,
        VIEW_BILLBOARD = 1011,
        VIEW_FRIEND_REQUEST_OPTION = 1012,
        VIEW_OPTION = 1013,
        VIEW_SIGNUP = 1014,
        VIEW_SHOP = 1015,
        VIEW_PLAY_CLASSIC = 1016,
        VIEW_LEVEL_FINISH = 1017,
        VIEW_MC_DIFFCULTY_CHOSE = 1018,
        VIEW_FIGHT = 1019,
        VIEW_FIGHT_DIALOG = 1020,
        VIEW_FIGHT_FINISH = 1021,
    }
}
