/*
 * Converts request and response models to the byte layouts in the class summary and back, sharing
 * one length-prefixed body format. Encode and EncodeResp write fields in a fixed order with
 * BinaryWriter, and GetReq and GetResp must read them in exactly that order, so any layout change
 * has to touch both sides. Each thread lazily gets its own instance.
 */
using System;
using System.IO;

namespace Rycommon.Net
{
    /// <summary>
    /// http 消息的编解码
    /// </summary>
    public interface IRyNetModelEncoder
    {
        byte[] Encode(IHttpReq req);

        IHttpResp GetResp(byte[] bytes);
    }

    /// <summary>
    /// http 消息的二进制布局（小端）：
    /// 请求 = ushort 模块码, ushort 逻辑码, int 区号, int 消息长度（空为 -1）, 消息；
    /// 响应 = ushort 错误码, ushort 逻辑码, int 消息长度（空为 -1）, 消息。
    /// 客户端用 Encode/GetResp，服务端用 GetReq/EncodeResp。
    /// </summary>
    public sealed class RyNetModelEncoder : IRyNetModelEncoder
    {
        [ThreadStatic]
        private static RyNetModelEncoder instance;

        public static RyNetModelEncoder Instance
        {
            // ThreadStatic fields get no per-thread initializer, so this check creates the
            // instance on each thread's first access.
            get { return instance ?? (instance = new RyNetModelEncoder()); }
        }

        private RyNetModelEncoder()
        {
        }

        public byte[] Encode(IHttpReq req)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                // For module 1, logic 2, area 0 and a 3-byte body the output is 2+2+4+4+3 = 15
                // bytes.
                writer.Write(req.ModuleCode);
                writer.Write(req.LogicCode);
                writer.Write(req.Area);
                WriteMessage(writer, req.MessageBytes);
                return stream.ToArray();
            }
        }

        public IHttpReq GetReq(byte[] bytes)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes)))
            {
                ushort moduleCode = reader.ReadUInt16();
                ushort logicCode = reader.ReadUInt16();
                int area = reader.ReadInt32();
                return new HttpReq(moduleCode, logicCode, ReadMessage(reader), area);
            }
        }

        public byte[] EncodeResp(IHttpResp resp)
        {
            using (MemoryStream stream = new MemoryStream())
            using (BinaryWriter writer = new BinaryWriter(stream))
            {
                writer.Write(resp.ErrorCode);
                writer.Write(resp.LogicCode);
                WriteMessage(writer, resp.MessageBytes);
                return stream.ToArray();
            }
        }

        public IHttpResp GetResp(byte[] bytes)
        {
            using (BinaryReader reader = new BinaryReader(new MemoryStream(bytes)))
            {
                ushort errorCode = reader.ReadUInt16();
                ushort logicCode = reader.ReadUInt16();
                return new HttpResp(errorCode, logicCode, ReadMessage(reader));
            }
        }

        private static void WriteMessage(BinaryWriter writer, byte[] messageBytes)
        {
            if (messageBytes == null)
            {
                // A null body writes only length -1. An empty array writes length 0 and no bytes,
                // so null and empty stay distinct.
                writer.Write(-1);
                return;
            }
            writer.Write(messageBytes.Length);
            writer.Write(messageBytes);
        }

        private static byte[] ReadMessage(BinaryReader reader)
        {
            int length = reader.ReadInt32();
            // Any negative length reads as null. ReadBytes returns fewer bytes if the data ends
            // early, while truncated header fields make ReadUInt16 or ReadInt32 throw
            // EndOfStreamException.
            return length < 0 ? null : reader.ReadBytes(length);
        }
    }
}
