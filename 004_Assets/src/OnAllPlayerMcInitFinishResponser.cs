/*
 * Answers RuntimeFight_CountDown: a success status raises Logic_SocketFight_Fake_CountDown with no
 * payload, and any other status is ignored. The body is never read, and the remaining members are
 * empty apart from CheckProcessResult returning true.
 */
using Dorvilio.Socket;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Frame;
using Velmelor.Net;
using Share_mc.Protocol;
using System;
using UnityEngine;

public class OnAllPlayerMcInitFinishResponser : ISocketResponser
{
    public void ProcessMessage(SocketModel socketModel)
    {
        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {
            RyAbsFrame.StaticIssueEvent(EventCode.Logic_SocketFight_Fake_CountDown);
        }
    }

    public int Token
    {
        get { return McLogicCode.RuntimeFight_CountDown.Value; }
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
