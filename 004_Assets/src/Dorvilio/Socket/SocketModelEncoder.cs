/*
 * Frames a SocketModel into a length-prefixed byte array and cuts complete frames back off the
 * front of a receive cache. Encode writes a zero length placeholder, the five header fields and
 * the optional message, then seeks back and overwrites the placeholder with the body size. Decode
 * reads that prefix, rejects sizes outside 14 bytes to 1 MiB, waits until the whole frame has
 * arrived, removes it from the cache and parses the body in the same field order. Both sides are
 * little-endian.
 */
using System.Buffers.Binary;
using System.Collections.Generic;
using System.IO;

namespace Dorvilio.Socket
{
    /// <summary>
    /// socket消息编解码：int 后续长度，ushort 模块码，int 区，ushort 逻辑码，ushort 状态码，int 消息长度(空为-1)，消息
    /// </summary>
    public static class SocketModelEncoder
    {
        /// <summary>
        /// 帧头长度字段的字节数
        /// </summary>
        private const int LengthSize = 4;

        /// <summary>
        /// 帧体长度的范围：不短于模块码、区、逻辑码、状态码与消息长度，不长于1M
        /// </summary>
        private const int MinBodyLength = 14;
        private const int MaxBodyLength = 1024 * 1024;

        public static byte[] Encode(SocketModel socketModel)
        {
            using (MemoryStream frame = new MemoryStream())
            {
                BinaryWriter writer = new BinaryWriter(frame);
                // Placeholder for the 4-byte body length, patched once the body size is known.
                writer.Write(0);
                writer.Write(socketModel.ModuleCode);
                writer.Write(socketModel.Area);
                writer.Write(socketModel.LogicCode);
                writer.Write(socketModel.StateCode);
                if (socketModel.MessageBytes == null)
                {
                    // -1 marks a null message, so Decode gives back null rather than an empty
                    // array.
                    writer.Write(-1);
                }
                else
                {
                    writer.Write(socketModel.MessageBytes.Length);
                    writer.Write(socketModel.MessageBytes);
                }
                writer.Seek(0, SeekOrigin.Begin);
                // The prefix counts only what follows it: with no message the frame is 18 bytes
                // and 14 is written; a 5-byte message makes 23 and 19.
                writer.Write((int)frame.Length - LengthSize);
                writer.Flush();
                return frame.ToArray();
            }
        }

        /// <summary>
        /// 从缓存中取出一帧，不足一帧时返回null；帧头长度不在范围内时流已错乱，抛出异常
        /// </summary>
        public static SocketModel Decode(ref List<byte> cache)
        {
            if (cache.Count < LengthSize)
            {
                return null;
            }
            int bodyLength = BinaryPrimitives.ReadInt32LittleEndian(cache.GetRange(0, LengthSize).ToArray());
            // Checked before waiting for the rest, so a corrupt prefix fails at once instead of
            // stalling on a length the cache may never reach; the cache is left untouched on the
            // throw.
            if (bodyLength < MinBodyLength || bodyLength > MaxBodyLength)
            {
                throw new InvalidDataException(string.Format("socket帧长度{0}无效", bodyLength));
            }
            // Partial frame: nothing is consumed, and the caller retries after appending more
            // bytes.
            if (cache.Count < LengthSize + bodyLength)
            {
                return null;
            }
            byte[] bodyBytes = cache.GetRange(LengthSize, bodyLength).ToArray();
            // Removed before parsing, so through the ref parameter a caller can loop until null,
            // each call starting at the next frame.
            cache.RemoveRange(0, LengthSize + bodyLength);
            using (MemoryStream body = new MemoryStream(bodyBytes))
            {
                BinaryReader reader = new BinaryReader(body);
                ushort moduleCode = reader.ReadUInt16();
                int area = reader.ReadInt32();
                ushort logicCode = reader.ReadUInt16();
                ushort stateCode = reader.ReadUInt16();
                int messageLength = reader.ReadInt32();
                byte[] messageBytes = messageLength < 0 ? null : reader.ReadBytes(messageLength);
                return new SocketModel(moduleCode, area, logicCode, stateCode, messageBytes);
            }
        }
    }
}
