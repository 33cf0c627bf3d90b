/*
 * For RuntimeFight_Enter, deserializes the online-user reply and raises View_OpenViewFightRoomList
 * with its OnlineUserList.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Dorvilio.Socket;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Velmelor.Frame;
using Velmelor.Net;
using Share_mc;
using Share_mc.Protocol;
using System;
using UnityEngine;

public class EnterSocketModuleResponser : ISocketResponser
{
    public void ProcessMessage(SocketModel socketModel)
    {
        // There is no StateCode check here, so the body is deserialized whatever status came with
        // it.
        var dtoOnlineUserResp = McProtobufSerializer.DeSerialize<DtoOnlineUserResp>(socketModel.MessageBytes);
        RyAbsFrame.StaticIssueEvent(EventCode.View_OpenViewFightRoomList, dtoOnlineUserResp.OnlineUserList);
    }

    public int Token
    {
        get { return McLogicCode.RuntimeFight_Enter.Value; }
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
