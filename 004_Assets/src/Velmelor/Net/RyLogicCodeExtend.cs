/*
 * Lets a logic code build its protocol as logicCode.Init(data), forwarding both arguments to
 * RyAbsProtocol.Init.
 */
using Rycommon.BaseType.InheritEnum;

namespace Velmelor.Net
{
    public static class RyLogicCodeExtend
    {
        /// <summary>
        /// 以逻辑码创建协议
        /// </summary>
        public static RyAbsProtocol Init(this RyLogicCode logicCode, object data = null)
        {
            return RyAbsProtocol.Init(logicCode, data);
        }
    }
}
