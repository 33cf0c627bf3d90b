/*
 * Bound to the RuntimeFight_StartFightByHost logic code through Token. It checks for a success
 * status but takes no action either way, and its other members are empty apart from
 * CheckProcessResult returning true.
 */
using Dorvilio.Socket;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Share_mc.Protocol;
using System;
using UnityEngine;

/// <summary>
/// 房主点击开始按钮
/// </summary>
public class FightRoomStartFightByHostResponser : ISocketResponser
{
    public void ProcessMessage(SocketModel socketModel)
    {
        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {
        }
    }

    public int Token
    {
        get { return McLogicCode.RuntimeFight_StartFightByHost.Value; }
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
