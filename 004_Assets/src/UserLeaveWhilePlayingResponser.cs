/*
 * Handles the notice that a player left mid-fight. On a success state code it deserializes
 * DtoLeaveRoomInFight and raises Logic_SomeOneLeaveWhilePlaying carrying that message.
 */
using Dorvilio.Socket;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Frame;
using Share_mc;
using Share_mc.Protocol;

/// <summary>
/// 玩家中途退出消息返回
/// </summary>
public class UserLeaveWhilePlayingResponser : ISocketResponser {
	public void ProcessMessage(SocketModel socketModel)
	{
		if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
		{
			var message =McProtobufSerializer.DeSerialize<Com.Dorvilio.Model.McProtobufMessage.DtoLeaveRoomInFight>(socketModel.MessageBytes);
            
            RyAbsFrame.StaticIssueEvent(EventCode.Logic_SomeOneLeaveWhilePlaying,message);
			
		}
	}

	/// <summary>
	/// The handler is matched to the has-user-left-in-fight logic code.
	/// </summary>
	public int Token => McLogicCode.RuntimeFight_HasUserLeaveInFight.Value;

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
