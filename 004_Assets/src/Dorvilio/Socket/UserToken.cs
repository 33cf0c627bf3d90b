/*
 * Wraps one server-side socket connection with a byte cache for received data not yet parsed into
 * a whole frame; Send encodes a SocketModel with SocketModelEncoder and writes it on the blocking
 * Socket.Send.
 */
using System.Collections.Generic;

namespace Dorvilio.Socket
{
    /// <summary>
    /// 服务器端的一个socket连接
    /// </summary>
    public class UserToken
    {
        public UserToken(System.Net.Sockets.Socket conn)
        {
            Conn = conn;
        }

        public System.Net.Sockets.Socket Conn { get; private set; }

        /// <summary>
        /// 已接收、未解出整帧的数据
        /// </summary>
        public List<byte> Cache = new List<byte>();

        public void Send(SocketModel socketModel)
        {
            Conn.Send(SocketModelEncoder.Encode(socketModel));
        }
    }
}
