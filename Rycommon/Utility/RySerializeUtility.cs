/*
 * Round-trips objects through UTF-8 JSON with System.Text.Json, public fields included, so a
 * deserialized copy is made of new objects; one instance per thread.
 */
using System;
using System.Text.Json;

namespace Rycommon.Utility
{
    /// <summary>
    /// 对象的序列化（用于本地数据的深拷贝）：公有字段和属性写成 UTF-8 JSON
    /// </summary>
    public sealed class RySerializeUtility
    {
        [ThreadStatic]
        private static RySerializeUtility instance;

        private static readonly JsonSerializerOptions options = new JsonSerializerOptions { IncludeFields = true };

        public static RySerializeUtility Instance
        {
            get { return instance ?? (instance = new RySerializeUtility()); }
        }

        private RySerializeUtility()
        {
        }

        public byte[] CSharp_Serialize(object obj)
        {
            // Uses the runtime type so members of derived classes are written; a null obj throws
            // NullReferenceException here.
            return JsonSerializer.SerializeToUtf8Bytes(obj, obj.GetType(), options);
        }

        public T CSharp_DeSerialize<T>(byte[] bytes)
        {
            return JsonSerializer.Deserialize<T>(bytes, options);
        }
    }
}
