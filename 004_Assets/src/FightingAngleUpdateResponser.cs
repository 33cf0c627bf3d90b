/*
 * A successful RuntimeFight_AngleUpdate body is deserialized to DtoAngleUpdate and passed to
 * McVisualManager.OnOtherUpdateAngle; failing statuses are dropped.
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

public class FightingAngleUpdateResponser : ISocketResponser
{
    private McVisualManager mcVisualManager;
    public void ProcessMessage(SocketModel socketModel)
    {
        // The manager is looked up on the first message, even one with a failing status, and
        // reused afterwards.
        if (mcVisualManager == null)
        {
            mcVisualManager = RyAbsFrame.GetRyManager<McVisualManager>();
        }
        if (socketModel.StateCode == RyErrorCode.Common_Success.Value)
        {
            var dtoAngleUpdate = McProtobufSerializer.DeSerialize<DtoAngleUpdate>(socketModel.MessageBytes);
            mcVisualManager.OnOtherUpdateAngle(dtoAngleUpdate);
        }
    }

    public int Token
    {
        get { return McLogicCode.RuntimeFight_AngleUpdate.Value; }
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
