/*
 * On a successful create-room reply, deserializes the DtoFightRoom, stores it under
 * SOCKET_CURRENT_SELECT_ROOM and raises View_OpenSocketFightRoom with
 * RoomCreatStatus.CreatEmptyFightRoom; other status codes are ignored. Token reports
 * RuntimeFight_CreateRoom as this responser's key, and the remaining members do nothing beyond
 * returning true.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Dorvilio.Socket;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using Share_mc;
using Share_mc.Protocol;
using System;
using UnityEngine;

/// <summary>
/// 创建对战房间
/// </summary>
public class CreatePrepareRoomResponser : ISocketResponser
{
    public void ProcessMessage(SocketModel socketModel)
    {
        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {
            var dtoFightRoom = McProtobufSerializer.DeSerialize<DtoFightRoom>(socketModel.MessageBytes);

            RyAbsFrame.GetRyData<ExtraData>().SaveData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM", dtoFightRoom);
            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenSocketFightRoom, RoomCreatStatus.CreatEmptyFightRoom);
        }
    }

    public int Token
    {
        get { return McLogicCode.RuntimeFight_CreateRoom.Value; }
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
