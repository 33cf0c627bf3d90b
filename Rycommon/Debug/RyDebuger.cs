/*
 * Static logging front end: the four delegates start out writing to the console with a level
 * prefix, and Init replaces them all at once, for example with an engine's log functions. Each Log
 * method forwards to the current delegate.
 */
using System;

namespace Rycommon.Debug
{
    /// <summary>
    /// 调试输出：未初始化时写到控制台，Init 后交给引擎的输出
    /// </summary>
    public static class RyDebuger
    {
        /// <summary>
        /// Plain messages are printed without a prefix; the other defaults mark their level.
        /// </summary>
        private static Action<object> log = message => Console.WriteLine(message);
        private static Action<object> logWarning = message => Console.WriteLine("[Warning] " + message);
        private static Action<object> logError = message => Console.WriteLine("[Error] " + message);
        private static Action<Exception> logException = exception => Console.WriteLine("[Exception] " + exception);

        /// <summary>
        /// All four delegates are replaced together; a null argument makes the matching Log method
        /// throw when it is called.
        /// </summary>
        public static void Init(Action<object> log, Action<object> logWarning, Action<object> logError, Action<Exception> logException)
        {
            RyDebuger.log = log;
            RyDebuger.logWarning = logWarning;
            RyDebuger.logError = logError;
            RyDebuger.logException = logException;
        }

        public static void Log(object message)
        {
            log(message);
        }

        public static void LogWarning(object message)
        {
            logWarning(message);
        }

        public static void LogError(object message)
        {
            logError(message);
        }

        public static void LogException(Exception exception)
        {
            logException(exception);
        }
    }
}
