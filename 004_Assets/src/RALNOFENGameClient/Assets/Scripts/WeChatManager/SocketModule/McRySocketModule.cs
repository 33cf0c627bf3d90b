using static Com.Dorvilio.Model.McProtobufMessage;
using Velmelor.Frame;
using System;
using Velmelor.Data;
using Velmelor.Net;
using Share_mc.Protocol;
using Rycommon;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Debug;
using Velmelor.Extend;
using Dorvilio.Socket;

public class McSocketModule : RyAbsSocketModule
{
    [ThreadStatic]
    private static McSocketModule _instance;
    private static McSocketModule Instance
    {
        get { return _instance ?? (_instance = new McSocketModule()); }
    }

    public static void SetToFrame()
    {
        if (!RyAbsFrame.IsSetService<RyAbsSocketModule>())
        {
            RyAbsSocketModule temp = Instance;
            Instance.RegisterCareEvent();
            RyAbsFrame.SetRyModule<RyAbsSocketModule>(temp);
        }
        else
        {
            RyDebuger.Log(string.Format("{0} is inited,", Instance));
        }
    }
}
