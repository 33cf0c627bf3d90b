/*
 * Framework event codes, all registered in the "RyEventCode" family without explicit values.
 * Static field initializers run in declaration order, so the codes are numbered upward from 1 in
 * the order listed: App_ReturnInit gets 1 and View_CreateOpsat gets 34. A project subclass that
 * declares more codes triggers this class's static initialization first from the base constructor,
 * so its automatically numbered codes continue at 35.
 */
using Rycommon.BaseType.InheritEnum;

namespace Rycommon.Event
{
    /// <summary>
    /// 框架事件码：以 ushort 为值的继承枚举，项目的 EventCode 继承它并接着编号
    /// </summary>
    public class RyEventCode : RyUshortEnum
    {
        /// <summary>
        /// Values follow declaration order, so inserting, removing or reordering any of these
        /// fields shifts the value of every code after it and breaks stored or transmitted numbers.
        /// </summary>
        public static readonly RyEventCode App_ReturnInit = new RyEventCode("App_ReturnInit", "返回初始界面");
        public static readonly RyEventCode App_OtherLogin = new RyEventCode("App_OtherLogin", "账号在其他地方登录");
        public static readonly RyEventCode App_Il8nChange = new RyEventCode("App_Il8nChange", "语言切换");
        public static readonly RyEventCode App_MusicVolumeChange = new RyEventCode("App_MusicVolumeChange", "音乐音量改变");
        public static readonly RyEventCode App_SoundEffectVolumeChange = new RyEventCode("App_SoundEffectVolumeChange", "音效音量改变");
        public static readonly RyEventCode App_Opsat = new RyEventCode("App_Opsat", "请求通讯");
        public static readonly RyEventCode App_Quit = new RyEventCode("App_Quit", "应用退出");
        public static readonly RyEventCode Asset_Load = new RyEventCode("Asset_Load", "加载资源");
        public static readonly RyEventCode Asset_Destroy = new RyEventCode("Asset_Destroy", "卸载资源");
        public static readonly RyEventCode Data_GetResolution = new RyEventCode("Data_GetResolution", "获取分辨率数据");
        public static readonly RyEventCode Music_Play = new RyEventCode("Music_Play", "播放背景音乐");
        /// <summary>
        /// As the twelfth declared code, Net_LoginSucceed gets the value 12.
        /// </summary>
        public static readonly RyEventCode Net_LoginSucceed = new RyEventCode("Net_LoginSucceed", "登录成功");
        public static readonly RyEventCode Net_SaveTempToken = new RyEventCode("Net_SaveTempToken", "保存临时令牌");
        public static readonly RyEventCode Net_OffLine = new RyEventCode("Net_OffLine", "断线");
        public static readonly RyEventCode Net_ErrorBreak = new RyEventCode("Net_ErrorBreak", "网络错误中断");
        public static readonly RyEventCode Net_OPSATStart = new RyEventCode("Net_OPSATStart", "通讯开始");
        public static readonly RyEventCode Net_OPSATCompleted = new RyEventCode("Net_OPSATCompleted", "通讯完成");
        public static readonly RyEventCode Scene_LoadCompleted = new RyEventCode("Scene_LoadCompleted", "场景加载完成");
        public static readonly RyEventCode Scene_Close = new RyEventCode("Scene_Close", "关闭场景");
        public static readonly RyEventCode SoundEffect_Play = new RyEventCode("SoundEffect_Play", "播放音效");
        public static readonly RyEventCode SoundEffect_TryPlayClick = new RyEventCode("SoundEffect_TryPlayClick", "尝试播放点击音效");
        public static readonly RyEventCode SoundEffect_Open = new RyEventCode("SoundEffect_Open", "打开音效");
        public static readonly RyEventCode SoundEffect_Close = new RyEventCode("SoundEffect_Close", "关闭音效");
        public static readonly RyEventCode Timer_Create = new RyEventCode("Timer_Create", "创建定时器");
        public static readonly RyEventCode Timer_Destroy = new RyEventCode("Timer_Destroy", "销毁定时器");
        public static readonly RyEventCode View_InitFirst = new RyEventCode("View_InitFirst", "打开第一个视图");
        public static readonly RyEventCode View_Mount = new RyEventCode("View_Mount", "挂载视图");
        public static readonly RyEventCode View_Close = new RyEventCode("View_Close", "关闭视图");
        public static readonly RyEventCode View_CloseAllSkip = new RyEventCode("View_CloseAllSkip", "关闭全部视图");
        public static readonly RyEventCode View_ClickWigetRoot = new RyEventCode("View_ClickWigetRoot", "点击视图根节点");
        public static readonly RyEventCode View_CreateFloatTip = new RyEventCode("View_CreateFloatTip", "创建浮动提示");
        public static readonly RyEventCode View_CreateDialog = new RyEventCode("View_CreateDialog", "创建对话框");
        public static readonly RyEventCode View_CreateLoading = new RyEventCode("View_CreateLoading", "创建加载视图");
        /// <summary>
        /// The last code here, with value 34; once this class is initialized, that is the family's
        /// largest used value.
        /// </summary>
        public static readonly RyEventCode View_CreateOpsat = new RyEventCode("View_CreateOpsat", "创建通讯遮罩视图");

        /// <summary>
        /// An explicit index overwrites any instance already in that slot, and it raises the family
        /// maximum only when it is higher.
        /// </summary>
        protected RyEventCode(ushort index, string name, string instanceEnumExplain) : base(index, "RyEventCode", name, instanceEnumExplain) { }

        /// <summary>
        /// Automatic numbering gives the family's largest used value plus one, in the order the
        /// instances are created.
        /// </summary>
        protected RyEventCode(string name, string instanceEnumExplain) : base("RyEventCode", name, instanceEnumExplain) { }

        /// <summary>
        /// Builds an unregistered object; constructing one forces this class's static initializer
        /// through RyUshortEnum.
        /// </summary>
        protected RyEventCode() { }
    }
}
