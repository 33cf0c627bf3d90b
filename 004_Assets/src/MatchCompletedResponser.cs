/*
 * Registers for the RuntimeFight_MatchCompleted logic code through Token. A success status is
 * tested but nothing follows from it, and CheckProcessResult always returns true.
 */
using Dorvilio.Socket;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Share_mc.Protocol;
using System;
using UnityEngine;

public class MatchCompletedResponser : ISocketResponser
{
    public void ProcessMessage(SocketModel socketModel)
    {
        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {

        }
    }

    public int Token
    {
        get { return McLogicCode.RuntimeFight_MatchCompleted.Value; }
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
