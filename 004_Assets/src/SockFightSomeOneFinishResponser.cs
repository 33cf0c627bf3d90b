/*
 * Handles the server notice that a player has finished in a networked fight. On a success state
 * code it deserializes DtoHasUserCompletedMc and raises Logic_SocketFight_SomeOne_Complete with
 * that message as the payload. Other state codes are dropped.
 */
using Dorvilio.Socket;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Frame;
using Share_mc;
using Share_mc.Protocol;

/// <summary>
/// 强联网模式,某玩家完成的接收信息
/// </summary>
public class SockFightSomeOneFinishResponser : ISocketResponser
{
    public void ProcessMessage(SocketModel socketModel)
    {

        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {
            if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
            {
                var message = McProtobufSerializer.DeSerialize<Com.Dorvilio.Model.McProtobufMessage.DtoHasUserCompletedMc>(socketModel.MessageBytes);
                
                RyAbsFrame.StaticIssueEvent(EventCode.Logic_SocketFight_SomeOne_Complete, message);
            }
        }
    }

    /// <summary>
    /// The handler is matched to the fight-over logic code.
    /// </summary>
    public int Token => McLogicCode.RuntimeFight_FightOver.Value;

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
