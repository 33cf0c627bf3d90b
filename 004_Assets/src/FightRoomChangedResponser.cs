/*
 * Applies RuntimeFight_RoomChanged pushes. On success the updated room replaces the one stored
 * under SOCKET_CURRENT_SELECT_ROOM, and the room view is opened if the local user is in the room
 * and the view is not showing. Data_SocketFightRoomChanged is then raised with the room. ExtraData
 * and the local user are cached on first use.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Implement;
using Dorvilio.Socket;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Extend;
using Velmelor.Frame;
using Velmelor.Net;
using Share_mc;
using Share_mc.Protocol;
using System;

public class FightRoomChangedResponser : ISocketResponser
{
    DtoUserExtend userExtend;
    ExtraData _extraData;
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

        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {
            var dtoFightRoom = McProtobufSerializer.DeSerialize<DtoFightRoom>(socketModel.MessageBytes);
            // The room is stored even when the local user is not in it, so the saved selection is
            // the latest room pushed.
            _extraData.SaveData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM", dtoFightRoom);
            if (McUsing.isContainsPlayer(dtoFightRoom, userExtend.Id))
            {
                // A null ViewRoot means the view was never built; that case and a hidden view both
                // open it, while a visible view is left alone.
                if (ViewSocketFightRoom.Instance.ViewRoot == null || !ViewSocketFightRoom.Instance.ViewRoot.activeInHierarchy)
                {
                    RyAbsFrame.StaticIssueEvent(EventCode.View_OpenSocketFightRoom);
                }
            }
            RyAbsFrame.StaticIssueEvent(EventCode.Data_SocketFightRoomChanged, dtoFightRoom);
        }
    }

    public int Token
    {
        get { return McLogicCode.RuntimeFight_RoomChanged.Value; }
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
