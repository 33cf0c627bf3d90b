/*
 * Init runs initManager before RegisterCareEvent, so a subclass finishes its own setup before it
 * hooks events; EventModule asks RyAbsFrame for the module on each read instead of caching it.
 */
using Rycommon.Event;
using Velmelor.Frame;

namespace Velmelor.Manager
{
    /// <summary>
    /// 管理器基类：初始化时取得事件模块，再初始化自身并监听关心的事件
    /// </summary>
    public abstract class RyAbsManager
    {
        /// <summary>
        /// 事件模块
        /// </summary>
        protected RyAbsEventModule EventModule
        {
            get { return RyAbsFrame.GetRyModule<RyAbsEventModule>(); }
        }

        public void Init()
        {
            initManager();
            RegisterCareEvent();
        }

        /// <summary>
        /// 初始化管理器自身
        /// </summary>
        protected virtual void initManager()
        {
        }

        /// <summary>
        /// 注册关心的事件
        /// </summary>
        protected abstract void RegisterCareEvent();
    }
}
