/*
 * Handles the start signal for a networked fight room. On a success state code it raises
 * Logic_SocketFight_Start_Play. The message body is not read.
 */
using Dorvilio.Socket;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Event;
using Velmelor.Frame;
using Share_mc;
using Share_mc.Protocol;

/// <summary>
/// 强联网房间预备 开始游戏
/// </summary>
public class SocketFightPlayStartResponseer : ISocketResponser
{
    public void ProcessMessage(SocketModel socketModel)
    {

        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {
            RyAbsFrame.StaticIssueEvent(EventCode.Logic_SocketFight_Start_Play);
        }
    }

    /// <summary>
    /// The handler is matched to the fight-start logic code.
    /// </summary>
    public int Token => McLogicCode.RuntimeFight_FightStart.Value;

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
