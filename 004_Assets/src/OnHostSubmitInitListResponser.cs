/*
 * On a successful RuntimeFight_SubmitInitPath reply, deserializes the list of DtoPathOfMc and
 * stores it under SOCKET_INIT_PATH. It then opens the socket fight playing view with that list and
 * enters the play scene with a fixed mc_triple_triangle fight level using SocketFight loading.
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
using System.Collections.Generic;

/// <summary>
/// 房主提交魔方轨迹
/// </summary>
public class OnHostSubmitInitListResponser : ISocketResponser
{
    public void ProcessMessage(SocketModel socketModel)
    {
        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {
            //提交之后切换
            var pathOfMcs = McProtobufSerializer.DeSerialize<List<DtoPathOfMc>>(socketModel.MessageBytes);
            // The same list is both saved in ExtraData and passed directly with the view event, so
            // readers of either source see the host's submission.
            RyAbsFrame.GetRyData<ExtraData>().SaveData<List<DtoPathOfMc>>("SOCKET_INIT_PATH", pathOfMcs);
            var _t1 = new McLevelDataInfo("mc_triple_triangle", PassLevelType.Fight, 1, McLoadType.SocketFight);
            RyAbsFrame.StaticIssueEvent(EventCode.View_OpenViewSocketFightMcPlaying, pathOfMcs);
            RyAbsFrame.StaticIssueEvent(EventCode.Scene_EnterPlay, _t1);
        }
    }

    public int Token
    {
        get { return McLogicCode.RuntimeFight_SubmitInitPath.Value; }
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
