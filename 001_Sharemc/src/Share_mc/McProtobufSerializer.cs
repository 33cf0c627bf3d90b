/*
 * Converts objects to and from protobuf bytes through one shared serializer instance: Serialize
 * fills a memory stream and copies it out, and DeSerialize reads a typed object back, returning
 * null for a null buffer.
 */
using System;
using System.IO;

namespace Share_mc
{
    public class McProtobufSerializer
    {
        static readonly Com.Dorvilio.ProtobufSerializer serializer = new Com.Dorvilio.ProtobufSerializer();

        public static byte[] Serialize(Object value)
        {
            byte[] buffer = null;

            using (MemoryStream ms = new MemoryStream())
            {
                serializer.Serialize(ms, value);
                // Rewinds the stream so Read copies from the first written byte.
                ms.Position = 0;
                int length = (int)ms.Length;
                buffer = new byte[length];
                ms.Read(buffer, 0, length);
            }

            return buffer;
        }

        public static T DeSerialize<T>(byte[] buffer) where T : class,new()
        {
            T t;

            //如果是空buffer
            if (buffer == null)
            {
                return default(T);
            }

            //如果是非空buffer
            using (MemoryStream ms = new MemoryStream(buffer))
            {
                // The as cast gives null when the decoded object is not a T.
                t = serializer.Deserialize(ms, null, typeof(T)) as T;
            }

            return t;
        }
    }
}
