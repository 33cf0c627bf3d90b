/*
 * Handles RuntimeFight_FightRoomRecycled. On success it broadcasts the recycle push, then closes
 * ViewSocketFightRoom if that view is showing and the room stored under SOCKET_CURRENT_SELECT_ROOM
 * has the recycled room's id.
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
/// 房间回收： 收到这条规则之后，判断当前打开的viewsocketroom界面是否打开失败，打开成功之后判断是否是本人被踢出这个房间，是则关闭
/// </summary>
public class FightRoomRecycledResponser : ISocketResponser
{
    public int Token
    {
        get { return McLogicCode.RuntimeFight_FightRoomRecycled.Value; }
    }

    public bool CheckProcessResult()
    {
        return true;
    }

    public void Init()
    {
    }

    public void ProcessException(Exception ex)
    {
    }

    public void ProcessMessage(SocketModel socketModel)
    {
        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {            
            var dtoFightRecycle = McProtobufSerializer.DeSerialize<DtoFightRoomRecycle_Push>(socketModel.MessageBytes);
            // The event is raised before the view check, so listeners hear of every recycled room
            // whether or not the view is shown.
            RyAbsFrame.StaticIssueEvent(EventCode.Data_SocketFightRoomRecycled ,dtoFightRecycle);
            if (ViewSocketFightRoom.Instance.ViewRoot == null ||
                !ViewSocketFightRoom.Instance.ViewRoot.activeInHierarchy)
            {
                return;
            }            
            var dtoFightRoom = RyAbsFrame.GetRyData<ExtraData>().GetData<DtoFightRoom>("SOCKET_CURRENT_SELECT_ROOM");
            // Ids are compared, not objects: a stored room 12 is closed only by a recycle push for
            // room 12, and pushes for other rooms leave the open view alone.
            if (dtoFightRoom.RoomId == dtoFightRecycle.RoomId)
            {
                ViewSocketFightRoom.Instance.CloseThisView();
            }
        }
    }
}
