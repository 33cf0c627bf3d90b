/*
 * Module ids exposed by RyAbsModule.RyModuleId, and app event kinds.
 */
namespace Rycommon.Frame
{
    /// <summary>
    /// 框架模块编号
    /// </summary>
    public enum RyModuleId
    {
        /// <summary>
        /// Implicit values count up from 0, so inserting a member renumbers all later ones.
        /// </summary>
        Event,
        Asset,
        LocalData,
        Http,
        Timer,
        Music,
        SoundEffect,
        Socket,
        Console,
        Il8N,
        Input,
        View,
        Scene,
        Manager
    }

    /// <summary>
    /// app 事件类型（对应 MonoBehaviour 的消息）
    /// </summary>
    public enum RyAppEventType
    {
        Update,
        FixedUpdate,
        LateUpdate,
        OnGUI,
        AppPause,
        AppFocus,
        AppQuit
    }
}
