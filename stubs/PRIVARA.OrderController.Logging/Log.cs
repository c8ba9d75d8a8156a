// Stand-in for the maker's logging library, which can't be had: it writes one line per call, with the
// time and the level, through System.Diagnostics.Trace.
using System;
using System.Diagnostics;

namespace PRIVARA.OrderController.Logging
{
    public enum LogLevel
    {
        Verbose,
        Trace,
        Debug,
        Info,
        Warn,
        Error,
    }

    public static class Log
    {
        public static void OutputLog(LogLevel level, string format, params object[] args)
        {
            string message = (args == null || args.Length == 0) ? format : String.Format(format, args);
            Trace.WriteLine(String.Format("{0:yyyy-MM-dd HH:mm:ss.fff} [{1}] {2}", DateTime.Now, level, message));
        }

        public static void OutputLog(LogLevel level, Exception ex)
        {
            OutputLog(level, "{0}", ex);
        }

        public static void OutputLog(LogLevel level)
        {
            OutputLog(level, String.Empty);
        }
    }
}
