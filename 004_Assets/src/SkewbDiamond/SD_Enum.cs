/*
 * Declares two enums: SD_ElementType, four kinds of element, and RyServiceId, an identifier for
 * each framework service, stored as a byte, with a Description text on every member except
 * Preload.
 */
namespace SkewbDiamond { public enum SD_ElementType { Corner, Center, Face, Other } }

namespace Velmelor.Frame {
    /// <summary>
    /// The byte backing numbers the 18 members 0 to 17 in declaration order, so inserting or
    /// reordering a member changes every later value.
    /// </summary>
    public enum RyServiceId : byte {
        [System.ComponentModel.Description("视图服务")] View,
        [System.ComponentModel.Description("场景服务")] Scene,
        [System.ComponentModel.Description("资源服务")] Asset,
        /// <summary>
        /// Unlike its neighbours, Preload has no Description attribute, so anything reading that
        /// attribute gets nothing for it.
        /// </summary>
        Preload,
        [System.ComponentModel.Description("日志服务")] Log,
        [System.ComponentModel.Description("配置服务")] Config,
        [System.ComponentModel.Description("事件服务")] Event,
        [System.ComponentModel.Description("本地数据服务")] LocalData,
        [System.ComponentModel.Description("多语言服务")] Il8N,
        [System.ComponentModel.Description("Socket网络通信服务")] Socket,
        [System.ComponentModel.Description("计时器服务")] Timer,
        [System.ComponentModel.Description("输入输出控制服务")] Input,
        [System.ComponentModel.Description("Http通信服务")] Http,
        [System.ComponentModel.Description("消息处理中心服务")] MessageCenter,
        [System.ComponentModel.Description("视频服务")] Video,
        [System.ComponentModel.Description("音乐服务")] Music,
        [System.ComponentModel.Description("音效服务")] SoundEffect,
        [System.ComponentModel.Description("Lua服务")] Lua
    }
}
