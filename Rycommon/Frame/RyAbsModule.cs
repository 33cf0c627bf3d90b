/*
 * Declares the framework's role interfaces. RyAbsModule.Init fixes the set-up order for
 * subclasses: first the abstract ResetServiceId, then the optional RegisterCareEvent hook.
 */
namespace Rycommon.Frame
{
    /// <summary>
    /// 框架模块
    /// </summary>
    public interface IRyModule
    {
        string ServiceName { get; }

        void Init();
    }

    /// <summary>
    /// 框架模块基类：Init 时重设模块编号并注册关心的事件
    /// </summary>
    public abstract class RyAbsModule : IRyModule
    {
        public RyModuleId RyModuleId { get; protected set; }

        public string ServiceName
        {
            // Taken from the runtime subclass, so every instance of one module class reports the
            // same name.
            get { return GetType().Name; }
        }

        /// <summary>
        /// An override that skips base.Init loses both steps and their order.
        /// </summary>
        public virtual void Init()
        {
            ResetServiceId();
            RegisterCareEvent();
        }

        /// <summary>
        /// 重设模块编号，由子类重写
        /// </summary>
        protected abstract void ResetServiceId();

        /// <summary>
        /// 注册模块关心的事件，由子类重写
        /// </summary>
        public virtual void RegisterCareEvent()
        {
        }
    }

    /// <summary>
    /// 测试模块
    /// </summary>
    public interface IRyTestModule
    {
    }

    public abstract class RyTestAbsModule : IRyTestModule
    {
        protected RyTestAbsModule()
        {
        }
    }

    /// <summary>
    /// 框架（交给管理器初始化）
    /// </summary>
    public interface IRyFrame
    {
    }

    /// <summary>
    /// 配置器
    /// </summary>
    public interface IRyConfiger
    {
    }
}
