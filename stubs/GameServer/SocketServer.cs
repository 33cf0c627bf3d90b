// Stand-in for the game's server: the PvP socket (RuntimeFight_* messages of module RuntimeFightPrepare): lobby, rooms, ready, shared scramble, result.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using System.Threading.Tasks;
using Dorvilio.Socket;
using Rycommon.BaseType.InheritEnum;
using Share_mc;
using Share_mc.Protocol;
using static Com.Dorvilio.Model.McProtobufMessage;

namespace GameServer
{
    /// <summary>
    /// Listens on a loopback TCP port and runs the lobby and room flow of a head-to-head puzzle
    /// fight between connected users. Each accepted connection is bound to the most recently
    /// logged-in user who has no connection yet, and then gets the online-user list and the room
    /// list. A read loop per connection buffers bytes, decodes frames and dispatches them while
    /// holding the shared McServer.Sync lock, which also guards the room and connection lists read
    /// by the public members. Rooms go through join, ready, a host start, a scramble submitted by
    /// the host, a countdown once every member reports ready, and a fight start about three seconds
    /// later; angle and state updates are relayed to the other members, and finishers are recorded
    /// in order. A host leaving removes the room, a failed write is ignored, and the read loop
    /// drops a connection when a read returns nothing or throws.
    /// </summary>
    public sealed class SocketServer
    {
        private sealed class Conn
        {
            public TcpClient Client;
            public NetworkStream Stream;
            public List<byte> Cache = new List<byte>();
            public UserRecord User;
        }

        private sealed class Room
        {
            public DtoFightRoom Dto;
            public readonly HashSet<int> FightReadied = new HashSet<int>();
            public List<DtoPathOfMc> InitPath;
            public readonly List<int> Completed = new List<int>();
            public bool Fighting;
        }

        private readonly McServer server;
        private readonly TcpListener listener;
        private readonly List<Conn> conns = new List<Conn>();
        private readonly Dictionary<int, Room> rooms = new Dictionary<int, Room>();
        private int nextRoomId = 1;

        public int Port { get; private set; }

        /// <summary>当前房间（持有 McServer.Sync 时读取）</summary>
        public IEnumerable<DtoFightRoom> Rooms { get { return rooms.Values.Select(r => r.Dto); } }

        /// <summary>已连上对战socket的用户（持有 McServer.Sync 时读取）</summary>
        public IEnumerable<int> Connected { get { return conns.Where(c => c.User != null).Select(c => c.User.Id).ToList(); } }

        /// <summary>房间里已载入打乱、发来 FightReadyed 的用户</summary>
        public IEnumerable<int> FightReadied(int roomId)
        {
            Room room = Find(roomId);
            return room == null ? Enumerable.Empty<int>() : room.FightReadied;
        }

        /// <summary>房主提交、房间里所有人共用的打乱步骤（开战前为空）</summary>
        public IEnumerable<DtoPathOfMc> InitPath(int roomId)
        {
            Room room = Find(roomId);
            return room == null || room.InitPath == null ? Enumerable.Empty<DtoPathOfMc>() : room.InitPath;
        }

        /// <summary>房间里完成魔方的用户，按完成先后</summary>
        public IEnumerable<int> Completed(int roomId)
        {
            Room room = Find(roomId);
            return room == null ? Enumerable.Empty<int>() : room.Completed;
        }

        public SocketServer(McServer server, int port)
        {
            this.server = server;
            listener = new TcpListener(IPAddress.Loopback, port);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            Task.Run(AcceptLoop);
        }

        public void Stop()
        {
            listener.Stop();
            lock (server.Sync)
            {
                conns.ForEach(c => c.Client.Close());
                conns.Clear();
            }
        }

        private async Task AcceptLoop()
        {
            while (true)
            {
                TcpClient client;
                try
                {
                    client = await listener.AcceptTcpClientAsync();
                }
                catch (Exception)
                {
                    return;
                }
                var conn = new Conn { Client = client, Stream = client.GetStream() };
                lock (server.Sync)
                {
                    // 连接不带身份：归属最近登录且尚无连接的用户；消息里带 UserId 时以其为准
                    conn.User = Unbound();
                    conns.Add(conn);
                    var online = new DtoOnlineUserResp { OnlineUserList = { conns.Where(c => c.User != null).Select(c => server.State.Extend(c.User)) } };
                    Send(conn, McLogicCode.RuntimeFight_Enter, online);
                    // 进入大厅即给出房间列表：客户端的房间增删改都在这份列表上进行
                    Send(conn, McLogicCode.RuntimeFight_FightRoomQuery, new DtoFightRoomQueryResp { FightRoomList = { rooms.Values.Select(r => r.Dto) } });
                }
                _ = Task.Run(() => ReadLoop(conn));
            }
        }

        private async Task ReadLoop(Conn conn)
        {
            var buffer = new byte[1024];
            while (true)
            {
                int count;
                try
                {
                    count = await conn.Stream.ReadAsync(buffer, 0, buffer.Length);
                }
                catch (Exception)
                {
                    count = 0;
                }
                lock (server.Sync)
                {
                    if (count <= 0)
                    {
                        Leave(conn);
                        conns.Remove(conn);
                        conn.Client.Close();
                        return;
                    }
                    conn.Cache.AddRange(buffer.Take(count));
                    SocketModel model;
                    while ((model = SocketModelEncoder.Decode(ref conn.Cache)) != null)
                    {
                        try
                        {
                            Dispatch(conn, model);
                        }
                        catch (Exception e)
                        {
                            Console.Error.WriteLine("[GameServer socket] " + e);
                        }
                    }
                }
            }
        }

        private UserRecord Unbound()
        {
            return server.State.LoginOrder.AsEnumerable().Reverse().Select(server.State.Find).FirstOrDefault(u => u != null && conns.All(c => c.User != u));
        }

        private void Dispatch(Conn conn, SocketModel model)
        {
            conn.User = conn.User ?? Unbound();
            if (conn.User == null)
            {
                return;
            }
            ushort code = model.LogicCode;
            byte[] body = model.MessageBytes;
            if (code == McLogicCode.RuntimeFight_CreateRoom.Value)
            {
                Leave(conn);
                var room = new Room
                {
                    Dto = new DtoFightRoom
                    {
                        Left = server.State.Extend(conn.User),
                        RoomName = conn.User.NickName, McName = "mc_triple_triangle", RoomContent = "", RoomState = (DtoRoomState)0,
                        RoomId = nextRoomId++
                    }
                };
                rooms[room.Dto.RoomId] = room;
                Send(conn, McLogicCode.RuntimeFight_CreateRoom, room.Dto);
                // 新房间推给大厅所有人（含房主：客户端据此把房间加入自己的房间列表）
                foreach (Conn other in conns)
                {
                    Send(other, McLogicCode.RuntimeFight_NewFightRoomCreated, room.Dto);
                }
            }
            else if (code == McLogicCode.RuntimeFight_FightRoomQuery.Value)
            {
                Send(conn, McLogicCode.RuntimeFight_FightRoomQuery, new DtoFightRoomQueryResp { FightRoomList = { rooms.Values.Select(r => r.Dto) } });
            }
            else if (code == McLogicCode.RuntimeFight_EnterRoom.Value)
            {
                Room room = Find(RootInt(body));
                if (room == null)
                {
                    return;
                }
                if (room.Fighting)
                {
                    Send(conn, McLogicCode.RuntimeFight_NewFightRoomCreated, room.Dto, McErrorCode.RuntimeFight_RoomInFighting.Value);
                    return;
                }
                if (!Members(room).Contains(conn.User.Id))
                {
                    Leave(conn);
                    room.Dto.Right.Add(server.State.Extend(conn.User));
                }
                Changed(room);
            }
            else if (code == McLogicCode.RuntimeFight_LeaveRoom.Value)
            {
                Leave(conn);
            }
            else if (code == McLogicCode.RuntimeFight_InPrepareReady.Value)
            {
                Room room = Find(Body<DtoToFightRoom>(body)?.RoomId);
                if (room == null || room.Dto.ReadyedUserIdList.Contains(conn.User.Id))
                {
                    return;
                }
                room.Dto.ReadyedUserIdList.Add(conn.User.Id);
                Changed(room);
                if (room.Dto.Right.Count > 0 && room.Dto.Right.All(u => room.Dto.ReadyedUserIdList.Contains(u.Id)))
                {
                    SendTo(room.Dto.Left.Id, McLogicCode.RuntimeFight_AllUserReady, null);
                }
            }
            else if (code == McLogicCode.RuntimeFight_StartFightByHost.Value)
            {
                Room room = Find(Body<DtoHostSelectStart>(body)?.RoomId);
                if (room == null || room.Dto.Left.Id != conn.User.Id)
                {
                    return;
                }
                if (room.Dto.Right.Count == 0 || !room.Dto.Right.All(u => room.Dto.ReadyedUserIdList.Contains(u.Id)))
                {
                    Send(conn, McLogicCode.RuntimeFight_StartFightByHost, null, McErrorCode.RuntimeFight_SomeoneNoReady.Value);
                    return;
                }
                room.Fighting = true;
                room.Dto.RoomState = (DtoRoomState)1;
                Broadcast(room, McLogicCode.RuntimeFight_StartFightByHost, null);
            }
            else if (code == McLogicCode.RuntimeFight_SubmitInitPath.Value)
            {
                DtoSubmitMcInitRandom dto = Body<DtoSubmitMcInitRandom>(body);
                Room room = Find(dto?.RoomId);
                if (room == null || room.Dto.Left.Id != conn.User.Id || !room.Fighting)
                {
                    return;
                }
                // 房主提交的打乱步骤：所有人用同一份
                room.InitPath = dto.PathList ?? new List<DtoPathOfMc>();
                room.FightReadied.Clear();
                Broadcast(room, McLogicCode.RuntimeFight_SubmitInitPath, room.InitPath);
            }
            else if (code == McLogicCode.RuntimeFight_FightReadyed.Value)
            {
                Room room = Find(Body<DtoFightReadyde>(body)?.RoomId);
                if (room == null)
                {
                    return;
                }
                room.FightReadied.Add(conn.User.Id);
                if (Members(room).All(room.FightReadied.Contains))
                {
                    Broadcast(room, McLogicCode.RuntimeFight_CountDown, null);
                    int roomId = room.Dto.RoomId;
                    Task.Delay(3000).ContinueWith(t =>
                    {
                        lock (server.Sync)
                        {
                            Room r = Find(roomId);
                            if (r != null && r.Fighting)
                            {
                                Broadcast(r, McLogicCode.RuntimeFight_FightStart, null);
                            }
                        }
                    });
                }
            }
            else if (code == McLogicCode.RuntimeFight_AngleUpdate.Value)
            {
                Relay(conn, Body<DtoAngleUpdate>(body)?.RoomId, model);
            }
            else if (code == McLogicCode.RuntimeFight_StateUpdate.Value)
            {
                Relay(conn, Body<DtoStateUpdate>(body)?.RoomId, model);
            }
            else if (code == McLogicCode.RuntimeFight_HasUserLeaveInFight.Value)
            {
                DtoLeaveRoomInFight dto = Body<DtoLeaveRoomInFight>(body);
                Relay(conn, dto?.RoomId, model);
                Leave(conn);
            }
            else if (code == McLogicCode.RuntimeFight_CompleteMc.Value)
            {
                DtoCompleteMc dto = Body<DtoCompleteMc>(body);
                Room room = Find(dto?.RoomId);
                if (room == null)
                {
                    return;
                }
                room.Completed.Add(conn.User.Id);
                Broadcast(room, McLogicCode.RuntimeFight_FightOver, new DtoHasUserCompletedMc { UserId = conn.User.Id, UserCostTime = dto.CostTime });
            }
            else if (code == McLogicCode.RuntimeFight_RequireMatch.Value)
            {
                // 快速匹配：加入第一个等待中的房间，没有则新建
                Room room = rooms.Values.FirstOrDefault(r => !r.Fighting && r.Dto.Right.Count == 0 && r.Dto.Left.Id != conn.User.Id);
                if (room == null)
                {
                    Dispatch(conn, new SocketModel(model.ModuleCode, 0, McLogicCode.RuntimeFight_CreateRoom.Value));
                    return;
                }
                room.Dto.Right.Add(server.State.Extend(conn.User));
                Changed(room);
                Broadcast(room, McLogicCode.RuntimeFight_MatchCompleted, null);
            }
        }

        private static int? RootInt(byte[] body)
        {
            // 根部标量按 protobuf 字段 1（varint）编码；空消息为 0
            if (body == null || body.Length == 0)
            {
                return 0;
            }
            if (body[0] != 0x08)
            {
                return null;
            }
            long value = 0;
            for (int i = 1, shift = 0; i < body.Length && shift < 64; i++, shift += 7)
            {
                value |= (long)(body[i] & 0x7f) << shift;
                if ((body[i] & 0x80) == 0)
                {
                    break;
                }
            }
            return (int)value;
        }

        private static T Body<T>(byte[] body) where T : class, new()
        {
            return body == null ? null : McProtobufSerializer.DeSerialize<T>(body);
        }

        private Room Find(int? roomId)
        {
            Room room;
            return roomId.HasValue && rooms.TryGetValue(roomId.Value, out room) ? room : null;
        }

        private static List<int> Members(Room room)
        {
            return new[] { room.Dto.Left.Id }.Concat(room.Dto.Right.Select(u => u.Id)).ToList();
        }

        /// <summary>离开所在房间；房主离开则回收房间</summary>
        private void Leave(Conn conn)
        {
            if (conn.User == null)
            {
                return;
            }
            foreach (Room room in rooms.Values.Where(r => Members(r).Contains(conn.User.Id)).ToList())
            {
                if (room.Dto.Left.Id == conn.User.Id)
                {
                    rooms.Remove(room.Dto.RoomId);
                    foreach (Conn c in conns)
                    {
                        Send(c, McLogicCode.RuntimeFight_FightRoomRecycled, new DtoFightRoomRecycle_Push { RoomId = room.Dto.RoomId });
                    }
                }
                else
                {
                    room.Dto.Right.RemoveAll(u => u.Id == conn.User.Id);
                    room.Dto.ReadyedUserIdList.Remove(conn.User.Id);
                    room.FightReadied.Remove(conn.User.Id);
                    Changed(room);
                }
            }
        }

        private void Changed(Room room)
        {
            foreach (Conn c in conns)
            {
                Send(c, McLogicCode.RuntimeFight_RoomChanged, room.Dto);
            }
        }

        private void Relay(Conn from, int? roomId, SocketModel model)
        {
            Room room = Find(roomId);
            if (room == null)
            {
                return;
            }
            foreach (Conn c in conns.Where(c => c != from && c.User != null && Members(room).Contains(c.User.Id)))
            {
                Write(c, new SocketModel(model.ModuleCode, 0, model.LogicCode, RyErrorCode.Common_Success.Value, model.MessageBytes));
            }
        }

        private void Broadcast(Room room, McLogicCode code, object body)
        {
            foreach (int id in Members(room))
            {
                SendTo(id, code, body);
            }
        }

        private void SendTo(int userId, McLogicCode code, object body)
        {
            foreach (Conn c in conns.Where(c => c.User != null && c.User.Id == userId))
            {
                Send(c, code, body);
            }
        }

        private void Send(Conn conn, McLogicCode code, object body, ushort state = 0)
        {
            byte[] bytes = body == null ? null : McProtobufSerializer.Serialize(body);
            Write(conn, new SocketModel(McModuleCode.RuntimeFightPrepare.Value, 0, code.Value, state == 0 ? RyErrorCode.Common_Success.Value : state, bytes));
        }

        private static void Write(Conn conn, SocketModel model)
        {
            try
            {
                byte[] frame = SocketModelEncoder.Encode(model);
                conn.Stream.Write(frame, 0, frame.Length);
            }
            catch (Exception)
            {
                // 连接已断开：由读循环清理
            }
        }
    }
}
