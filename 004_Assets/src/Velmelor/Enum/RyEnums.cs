/*
 * Framework-wide enums for language, platform, play state, screen resolution, serialization
 * format, server choice, timer mode, tip style, view closing, view lifecycle events and UI
 * toolkit. Several are backed by byte, so each of their values fits in one byte.
 */
using System.ComponentModel;

namespace Velmelor.Enum
{
    public enum RyIl8nVersion
    {
        Chinese,
        English,
        Japanese,
        France,
        Germany,
        Korea,
        Spain,
        Italy,
    }

    public enum RyPlatformType : byte
    {
        IOS,
        ANDROID,
        PC,
        HTML5,
        Editor,
    }

    public enum RyPlayStatus
    {
        Default,
        Playing,
        Pause,
        Over,
    }

    /// <summary>
    /// The Description text attached to each value is separate from the member name, so renaming
    /// one leaves the other as it is.
    /// </summary>
    public enum RyResolutionType
    {
        [Description("1080P视图预制件默认分辨率")]
        IPhone6s1980X1080,
        [Description("2048*1536分辨率")]
        IPad2048X1536,
    }

    public enum RySerializeType : byte
    {
        CSHARP,
        PROTOBUF,
        JSON,
        XML,
    }

    public enum RyServerType : byte
    {
        VersionControl,
        Intranet,
        Local,
        Oray,
        Nat123,
    }

    public enum RyTimerType : byte
    {
        ONCE,
        REPEAT,
    }

    public enum RyTipType : byte
    {
        FLOAT_UP,
    }

    public enum RyViewCloseType : byte
    {
        TRANSTION,
        NO_TRANSTION,
    }

    public enum RyViewLifeEventType
    {
        Init,
        Hide,
        Active,
        Close,
    }

    public enum RyViewMode
    {
        Ngui,
        Ugui,
    }
}
