/*
 * Singleton music module that installs itself into the frame once. SetToFrame checks whether a
 * RyAbsMusicModule service exists; if none does, it registers its events and sets itself as that
 * service, and otherwise it only logs.
 */
using Velmelor.Frame;
using Velmelor.Sound;
using Rycommon.Frame;

namespace Implement
{
    public sealed class McMusicModule : RyAbsMusicModule
    {
        /// <summary>
        /// 访问此实例的唯一入口
        /// </summary>
        [System.ThreadStatic]
        private static McMusicModule _instance;

        /// <summary>
        /// The instance is created lazily on first access; because the field is ThreadStatic, each
        /// thread sees its own instance.
        /// </summary>
        private static McMusicModule Instance
        {
            get { return _instance ?? (_instance = new McMusicModule()); }
        }

        /// <summary>
        /// 私有构造函数，防止外类初始化这个类
        /// </summary>
        private McMusicModule()
        { }
       
        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.Music;
        }

        public static void SetToFrame()
        {
            if (!RyAbsFrame.IsSetService<RyAbsMusicModule>())
            {
                var module = Instance as RyAbsMusicModule;
                Instance.RegisterCareEvent();
                RyAbsFrame.SetRyModule<RyAbsMusicModule>(module);
            }
            else
            {
                Rycommon.Debug.RyDebuger.Log(string.Format("{0} is inited,", Instance));
            }
        }
    }
}
