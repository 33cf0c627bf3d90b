/*
 * Only assigns RyModuleId.Console as the module id; it declares nothing else.
 */
using Rycommon.Frame;

namespace Velmelor.Log
{
    /// <summary>
    /// 引擎控制台与系统日志输出模块
    /// </summary>
    public abstract class RyAbsConsoleModule : RyAbsModule
    {
        protected override void ResetServiceId()
        {
            RyModuleId = RyModuleId.Console;
        }
    }
}
