// Stand-in for the game's server: HTTP host on 127.0.0.1 (POSTed protocol bytes, GETs of static files) plus the PvP socket.
using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Threading;
using System.Threading.Tasks;
using Com.Dorvilio.Model;
using Rycommon.BaseType.InheritEnum;
using Rycommon.Net;
using Share_mc;
using Share_mc.Protocol;

namespace GameServer
{
    /// <summary>支付核对的答复（默认未支付；只有测试自己的调用可以改变它）</summary>
    public enum PayAnswer
    {
        Unpaid,
        Paid
    }

    public partial class McServer
    {
        /// <summary>1x1 透明 PNG，用作所有静态图片的占位</summary>
        private static readonly byte[] BlankPng = Convert.FromBase64String(
            "iVBORw0KGgoAAAANSUhEUgAAAAEAAAABCAYAAAAfFcSJAAAADUlEQVR42mNkYPhfDwAChwGA60e6kgAAAABJRU5ErkJggg==");

        private static bool libInited;
        private readonly Dictionary<ushort, Action<Call>> handlers = new Dictionary<ushort, Action<Call>>();
        /// <summary>不需要登录就能调用的逻辑码</summary>
        private readonly HashSet<ushort> anonymous = new HashSet<ushort>();
        private HttpListener listener;
        private SocketServer socketServer;

        public ServerState State { get; private set; }
        public int Port { get; private set; }
        public int SocketPort { get { return socketServer == null ? 0 : socketServer.Port; } }
        public SocketServer Socket { get { return socketServer; } }
        /// <summary>WxPay_RequestVerifyOrder 与人民币兑换的答复；测试可设置</summary>
        public PayAnswer PayAnswer { get; set; }
        /// <summary>服务器的控制台（没有邮件服务，要发的邮件写在这里）</summary>
        public TextWriter Out { get; set; } = Console.Out;
        /// <summary>所有状态读写都持有这把锁</summary>
        public readonly object Sync = new object();

        /// <param name="resourcesDir">004_Assets/Resources（读取本地数据表）；null 时向上查找</param>
        public McServer(string resourcesDir = null)
        {
            lock (typeof(McServer))
            {
                if (!libInited)
                {
                    RyShareMcStart.LibInit();
                    libInited = true;
                }
            }
            State = new ServerState(resourcesDir ?? FindResources());
            RegisterLogin();
            RegisterUser();
            RegisterPass();
            RegisterSocial();
            RegisterBillboard();
            RegisterQuest();
        }

        private static string FindResources()
        {
            for (DirectoryInfo dir = new DirectoryInfo(AppContext.BaseDirectory); dir != null; dir = dir.Parent)
            {
                string path = Path.Combine(dir.FullName, "004_Assets", "Resources");
                if (Directory.Exists(path))
                {
                    return path;
                }
            }
            return null;
        }

        /// <param name="port">HTTP 端口（四位以上）</param>
        /// <param name="socketPort">PvP 端口；0 表示 port+1</param>
        public void Start(int port, int socketPort = 0)
        {
            Port = port;
            listener = new HttpListener();
            listener.Prefixes.Add("http://127.0.0.1:" + port + "/");
            listener.Start();
            socketServer = new SocketServer(this, socketPort == 0 ? port + 1 : socketPort);
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            if (listener != null)
            {
                listener.Close();
                listener = null;
            }
            if (socketServer != null)
            {
                socketServer.Stop();
            }
        }

        private async Task AcceptLoop()
        {
            HttpListener current = listener;
            while (current != null && current.IsListening)
            {
                HttpListenerContext context;
                try
                {
                    context = await current.GetContextAsync();
                }
                catch (Exception)
                {
                    return;
                }
                _ = Task.Run(() => Serve(context));
            }
        }

        private void Serve(HttpListenerContext context)
        {
            HttpListenerResponse response = context.Response;
            try
            {
                byte[] answer;
                if (context.Request.HttpMethod == "POST")
                {
                    byte[] body;
                    using (var ms = new MemoryStream())
                    {
                        context.Request.InputStream.CopyTo(ms);
                        body = ms.ToArray();
                    }
                    string token;
                    answer = Handle(body, context.Request.Headers["TEMPTOKEN"], out token);
                    if (token != null)
                    {
                        response.Headers["TEMPTOKEN"] = token;
                    }
                }
                else
                {
                    answer = ServeStatic(context.Request, response);
                }
                response.StatusCode = response.StatusCode == 0 ? 200 : response.StatusCode;
                response.ContentLength64 = answer.Length;
                response.OutputStream.Write(answer, 0, answer.Length);
            }
            catch (Exception e)
            {
                Console.Error.WriteLine("[GameServer] " + e);
            }
            finally
            {
                try
                {
                    response.Close();
                }
                catch (Exception)
                {
                }
            }
        }

        /// <summary>GET：版本检查（请求头 client_version_id）、公告等图片给空白占位；资源包不存在（404，客户端容忍）</summary>
        private byte[] ServeStatic(HttpListenerRequest request, HttpListenerResponse response)
        {
            if (request.Headers["client_version_id"] != null)
            {
                response.Headers["server_url"] = "http://127.0.0.1:" + Port + "/";
                // isInvalid 的含义是反的：True = 版本有效
                bool valid;
                lock (Sync)
                {
                    valid = new Version(request.Headers["client_version_id"]) >= new Version(State.RequiredVersionId);
                }
                response.Headers["isInvalid"] = valid ? "True" : "False";
                response.Headers["isOpenScreenLog"] = "False";
                return new byte[0];
            }
            if (request.Url.AbsolutePath.Contains("/AssetBundle/"))
            {
                response.StatusCode = 404;
                return new byte[0];
            }
            response.ContentType = "image/png";
            return BlankPng;
        }

        /// <summary>解码一个协议请求、分发并编码答复；测试也可以直接调用</summary>
        public byte[] Handle(byte[] requestBytes, string tempToken, out string newToken)
        {
            IHttpReq req = RyNetModelEncoder.Instance.GetReq(requestBytes);
            Dto_Complex complex = req.MessageBytes == null ? null : McProtobufSerializer.DeSerialize<Dto_Complex>(req.MessageBytes);
            newToken = null;
            ushort error;
            byte[] message;
            lock (Sync)
            {
                int userId;
                UserRecord user = tempToken != null && State.Sessions.TryGetValue(tempToken, out userId) ? State.Find(userId) : null;
                Action<Call> handler;
                if (!handlers.TryGetValue(req.LogicCode, out handler))
                {
                    // 未知逻辑码：成功 + 空 Dto_Complex
                    return RyNetModelEncoder.Instance.EncodeResp(new HttpResp(RyErrorCode.Common_Success.Value, req.LogicCode, McProtobufSerializer.Serialize(new Dto_Complex())));
                }
                if (user == null && !anonymous.Contains(req.LogicCode))
                {
                    // 令牌无效（被别处登录顶掉或从未登录）：1 = 账号在其他地方登录
                    return RyNetModelEncoder.Instance.EncodeResp(new HttpResp(RyErrorCode.Common_OtherLogin.Value, req.LogicCode, null));
                }
                var call = new Call(State, user, complex);
                handler(call);
                newToken = call.NewToken;
                error = call.Error;
                message = McProtobufSerializer.Serialize(call.Resp);
            }
            return RyNetModelEncoder.Instance.EncodeResp(new HttpResp(error, req.LogicCode, message));
        }

        private void On(McLogicCode code, Action<Call> handler)
        {
            handlers[code.Value] = handler;
        }

        private void OnAnonymous(McLogicCode code, Action<Call> handler)
        {
            handlers[code.Value] = handler;
            anonymous.Add(code.Value);
        }

        public static void Main(string[] args)
        {
            int port = 8086;
            int socketPort = 0;
            string resources = null;
            for (int i = 0; i + 1 < args.Length; i++)
            {
                switch (args[i])
                {
                    case "--port": port = int.Parse(args[++i]); break;
                    case "--socket-port": socketPort = int.Parse(args[++i]); break;
                    case "--resources": resources = args[++i]; break;
                }
            }
            if (port < 1000 || port == 8089)
            {
                Console.Error.WriteLine("port must have four or more digits and must not be 8089");
                return;
            }
            var server = new McServer(resources);
            server.Start(port, socketPort);
            Console.WriteLine("GameServer http://127.0.0.1:" + server.Port + "/  socket 127.0.0.1:" + server.SocketPort + "  (Ctrl+C stops)");
            var stop = new ManualResetEvent(false);
            Console.CancelKeyPress += (s, e) => { e.Cancel = true; stop.Set(); };
            stop.WaitOne();
            server.Stop();
        }
    }
}
