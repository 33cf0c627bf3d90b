/*
 * Handles RuntimeFight_NewFightRoomCreated. On success the room is deserialized and
 * Data_SocketFightRoomEnterSuccess is raised with it, while a RoomInFighting status shows a
 * floating tip instead. ExtraData and the local DtoUserExtend are fetched on the first message and
 * cached in fields.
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
using Implement;

/// <summary>
/// 进入socket对战房间
/// </summary>
public class EnterSocketFightRoom : ISocketResponser
{
    private ExtraData _extraData;
    private DtoUserExtend userExtend;


    public void ProcessMessage(SocketModel socketModel)
    {
        if (_extraData == null)
        {
            _extraData = RyAbsFrame.GetRyData<ExtraData>();
        }

        if (userExtend == null)
        {
            userExtend = RyAbsFrame.GetRyData<AbsUserData>().DtoUserExtend;
        }

        // Status codes other than success and RoomInFighting fall through with no effect.
        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {
            var dtoFightRoom = McProtobufSerializer.DeSerialize<DtoFightRoom>(socketModel.MessageBytes);
            // The room is stored as the current selection and the room view is opened only when
            // the local user is the room's Left player; every other success just broadcasts the
            // room.
            if (dtoFightRoom.Left.Id == userExtend.Id)
            {
                _extraData.SaveData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM", dtoFightRoom);
                RyAbsFrame.StaticIssueEvent(EventCode.View_OpenSocketFightRoom, RoomCreatStatus.CreatEmptyFightRoom);
            }

            RyAbsFrame.StaticIssueEvent(EventCode.Data_SocketFightRoomEnterSuccess, dtoFightRoom);
        }
        else if (socketModel.StateCode == McErrorCode.RuntimeFight_RoomInFighting.Value)
        {
            this.CreateFloatTipView("房间正在战斗中");
        }
    }

    public int Token
    {
        get { return McLogicCode.RuntimeFight_NewFightRoomCreated.Value; }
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
