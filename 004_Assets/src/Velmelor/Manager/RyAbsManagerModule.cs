/*
 * Init stores the frame before calling onFrameInited, so overrides can use Frame; before Init,
 * Frame is null.
 */
using Rycommon.Frame;

namespace Velmelor.Manager
{
    /// <summary>
    /// 管理器模块基类：框架初始化完成后启动管理器
    /// </summary>
    public abstract class RyAbsManagerModule
    {
        protected IRyFrame Frame { get; private set; }

        public abstract RyModuleId ModuleId { get; }

        public void Init(IRyFrame frame)
        {
            Frame = frame;
            onFrameInited();
        }

        protected virtual void onFrameInited()
        {
        }
    }
}
