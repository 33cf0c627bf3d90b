using System.Collections.Generic;

namespace Rycommon
{
    public static class RyCommonExtend
    {
        public static bool IsNullOrEmpty(this string source)
        {
            return string.IsNullOrEmpty(source);
        }

        public static bool IsNull<TKey, TValue>(this Dictionary<TKey, TValue> source)
        {
            return source == null;
        }

        /// <summary>
        /// 以分隔符连接成一个字符串
        /// </summary>
        public static string ConvertListStringToString(this List<string> source, string separator)
        {
            return source == null ? string.Empty : string.Join(separator, source);
        }
    }
}
