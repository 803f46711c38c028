/*
 * Process-wide singleton that writes messages with a local time of day, to the millisecond, to
 * System.Diagnostics.Trace, so output reaches whatever trace listeners are configured.
 */
using System;
using System.Diagnostics;

namespace Utilities.Log
{
    /// <summary>
    /// 运行日志，写到 Trace
    /// </summary>
    public class Logger
    {
        private static Logger instance = new Logger();

        public static Logger Instance { get { return instance; } }

        public void PrintLine(string message)
        {
            Trace.WriteLine(DateTime.Now.ToString("HH:mm:ss.fff") + " " + message);
        }

        /// <summary>
        /// 附带耗时输出
        /// </summary>
        public void PrintLine(string message, TimeSpan elapse)
        {
            // Elapsed time is shown as whole milliseconds, e.g. 1234.6 ms prints as 1235.
            PrintLine(message + " 耗时 " + elapse.TotalMilliseconds.ToString("F0") + " ms");
        }
    }
}
