/*
 * String helpers for building debug text: two identical formatting shortcuts over string.Format,
 * concatenation that accepts null, and a shortcut that sends a string to RyDebuger.LogError.
 */
namespace Rycommon.Debug
{
    /// <summary>
    /// 拼写调试信息用的字符串扩展
    /// </summary>
    public static class RyStringExtend
    {
        public static string ExFormatV(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// Same as ExFormatV; a placeholder index beyond the arguments makes string.Format throw a
        /// FormatException.
        /// </summary>
        public static string F(this string format, params object[] args)
        {
            return string.Format(format, args);
        }

        /// <summary>
        /// 拼接，任一方为空时按空串处理
        /// </summary>
        public static string SafeJoin(this string source, string other)
        {
            // string.Concat treats null as empty, so null.SafeJoin("x") gives "x" and two nulls
            // give an empty string.
            return string.Concat(source, other);
        }

        public static void LogError(this string message)
        {
            RyDebuger.LogError(message);
        }
    }
}
