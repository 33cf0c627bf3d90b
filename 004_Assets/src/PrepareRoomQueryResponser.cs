/*
 * Handles the server's reply to a fight room query. On a success state code it deserializes
 * DtoFightRoomQueryResp, stores it in ExtraData under the event's Literals name, and then raises
 * the completion event with no payload. Any other state code is ignored.
 */
using Dorvilio.Socket;
using Rycommon.BaseType.InheritEnum;
using static Com.Dorvilio.Model.McProtobufMessage;
using Rycommon.Event;
using Velmelor.Extend;
using Share_mc;
using Share_mc.Protocol;

/// <summary>
/// 预备房间查询服务器返回客户端
/// </summary>
public class PrepareRoomQueryResponser : ISocketResponser
{
    public void ProcessMessage(SocketModel socketModel)
    {
        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {
            var message = McProtobufSerializer.DeSerialize<DtoFightRoomQueryResp>(socketModel.MessageBytes);
            
            // The data is saved before the event is raised, so listeners must read the result from
            // ExtraData.
            ExtraData.Instance.SaveData(EventCode.Data_SocketFightRoomQueryComplete.Literals,message);

            this.ExIssueEvent(EventCode.Data_SocketFightRoomQueryComplete, null);

        }
    }

    /// <summary>
    /// This token ties the handler to the fight room query logic code.
    /// </summary>
    public int Token => McLogicCode.RuntimeFight_FightRoomQuery.Value;

    public bool CheckProcessResult()
    {
        return true;
    }

    public void ProcessException(System.Exception ex)
    {
    }

    public void Init()
    {
    }
}
