/*
 * Socket module that installs itself into the frame once and, when the game is entered, opens the
 * fight socket if the runtime config enables it.
 */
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
    /// <summary>
    /// ThreadStatic gives each thread its own lazily created instance.
    /// </summary>
    [ThreadStatic]
    private static McSocketModule _instance;
    private static McSocketModule Instance
    {
        get { return _instance ?? (_instance = new McSocketModule()); }
    }

    public static void SetToFrame()
    {
        // Only the first call registers the module; later calls just log that it is already set.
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

    /// <summary>
    /// 登录后进入主场景时按运行配置开启对战socket：地址同服务器，端口为服务器端口+1
    /// </summary>
    public override void RegisterCareEvent()
    {
        this.ExWatchEvent(EventCode.View_EnterGame, data =>
        {
            if (U3dRunTimeConfiger.Instance.RtConfig.IsLauncherSocket)
            {
                Uri server = new Uri(RyAppDataModel.ServerFullUrl);
                // Same host, next port: a server URL on port 8080 connects to 8081, and a URL with
                // no port uses the scheme default, such as 80 for http, giving 81.
                Connect(server.Host, server.Port + 1);
            }
        });
    }
}
