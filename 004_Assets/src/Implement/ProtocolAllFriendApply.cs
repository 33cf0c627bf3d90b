/*
 * Request protocol for the full list of friend applications, fixing the Friend module code and the
 * AllFriendApply logic code.
 */
using Rycommon.BaseType.InheritEnum;
using Rycommon.Net;
using Velmelor.Net;
using Share_mc.Protocol;
using Rycommon.Debug;

namespace Implement
{
    /// <summary>
    /// 返回所有好友申请列表
    /// 会清除红点信息
    /// </summary>
    public sealed class ProtocolAllFriendApply : RyAbsProtocol
    {
        static ProtocolAllFriendApply()
        {
        }
        public ProtocolAllFriendApply()
            : base()
        {
            ModuleCode = McModuleCode.Friend.Value;
            ReqLogicCode = McLogicCode.Friend_AllFriendApply.Value;
            // The HTTP request repeats both codes and sends no payload.
            HttpReq = new HttpReq(McModuleCode.Friend.Value, McLogicCode.Friend_AllFriendApply.Value, null);
        }
    }
}
