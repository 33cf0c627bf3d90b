/*
 * Turns the RuntimeFight_AllUserReady push into the Logic_SocketFightRoom_OnAllReady event when
 * its status is success. The body is not read and the event carries no payload. Other statuses are
 * ignored, and the remaining members do nothing beyond CheckProcessResult returning true.
 */
using Dorvilio.Socket;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.Net;
using Share_mc.Protocol;
using System;
using UnityEngine;

/// <summary>
/// 对战房间中所有玩家全部按下准备之后的通知
/// </summary>
public class FightRoomAllUserReadyResponser : ISocketResponser
{
    public void ProcessMessage(SocketModel socketModel)
    {
        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {
            RyAbsFrame.StaticIssueEvent(EventCode.Logic_SocketFightRoom_OnAllReady);
        }
    }

    public int Token
    {
        get { return McLogicCode.RuntimeFight_AllUserReady.Value; }
    }

    public bool CheckProcessResult()
    {
        return true;
    }

    public void ProcessException(Exception ex)
    {
    }

    public void Init()
    {
    }
}
