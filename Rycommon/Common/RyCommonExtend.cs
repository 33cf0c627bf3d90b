/*
 * Small extension helpers for strings, dictionaries and directories; where the code checks for
 * null or missing input, it returns a plain result.
 */
using System.Collections.Generic;
using System.IO;
using System.Linq;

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
            // A null list yields an empty string, and string.Join writes null elements as empty
            // text.
            return source == null ? string.Empty : string.Join(separator, source);
        }

        /// <summary>
        /// 目录下所有文件名（目录不存在时为空）
        /// </summary>
        public static List<string> GetAllFileName(this string directory)
        {
            // Returns only file names without paths and only from the top directory; a missing
            // directory gives an empty list.
            return Directory.Exists(directory)
                ? Directory.GetFiles(directory).Select(Path.GetFileName).ToList()
                : new List<string>();
        }
    }
}
