/*
 * On a successful RuntimeFight_StateUpdate, deserializes the DtoStateUpdate body and hands it to
 * McRotateManager.OnOtherStateUpdate; failing statuses are dropped.
 */
using static Com.Dorvilio.Model.McProtobufMessage;
using Dorvilio.Socket;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Velmelor.Frame;
using Velmelor.Net;
using Share_mc;
using Share_mc.Protocol;
using System;
using UnityEngine;

public class FightingStateUpdateResponser : ISocketResponser
{
    private Implement.Mc.AbsBaseClass.McRotateManager mcRotateManager;
    public void ProcessMessage(SocketModel socketModel)
    {
        if (mcRotateManager == null)
        {
            // The manager is resolved when the first state update arrives rather than at
            // construction, then kept in the field for all later messages.
            mcRotateManager = RyAbsFrame.GetRyManager<Implement.Mc.AbsBaseClass.McRotateManager>();
        }
        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {
            var dtoStateUpdate = McProtobufSerializer.DeSerialize<DtoStateUpdate>(socketModel.MessageBytes);
            mcRotateManager.OnOtherStateUpdate(dtoStateUpdate);
        }
    }

    public int Token
    {
        get { return McLogicCode.RuntimeFight_StateUpdate.Value; }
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
