using System;
using System.Diagnostics;

namespace GARTARO.C1.Framework
{
    /// <summary>
    /// Writes log lines with their level and tag to System.Diagnostics.Trace.
    /// </summary>
    public static class Log
    {
        /// <summary>
        /// The code spells the error level three ways; they are one level.
        /// </summary>
        public enum TraceLevel
        {
            Err,
            Error = Err,
            ERROR = Err,
            INFO,
        }

        /// <summary>
        /// Plugins and PLUGINS are one tag.
        /// </summary>
        public enum TraceTag
        {
            GenericClient,
            Plugins,
            PLUGINS = Plugins,
            PLUGIN_HANDLING,
        }

        public static void LogLine(TraceLevel argLevel, TraceTag argTag, string argText)
        {
            Trace.WriteLine($"{argLevel} {argTag}: {argText}");
        }

        public static void LogException(TraceLevel argLevel, TraceTag argTag, Exception argException, string argText)
        {
            LogLine(argLevel, argTag, $"{argText} {argException}");
        }

        /// <summary>
        /// Logs the line and breaks into an attached debugger.
        /// </summary>
        public static void LogLineAndDebugFail(TraceLevel argLevel, TraceTag argTag, string argText)
        {
            LogLine(argLevel, argTag, argText);
            if (Debugger.IsAttached)
            {
                Debugger.Break();
            }
        }
    }

    public interface ILog
    {
        void LogLine(Log.TraceLevel argLevel, Log.TraceTag argTag, string argText);
    }

    /// <summary>
    /// Instance logger that forwards to <see cref="Log"/>.
    /// </summary>
    public class LogWrapper : ILog
    {
        public void LogLine(Log.TraceLevel argLevel, Log.TraceTag argTag, string argText)
        {
            Log.LogLine(argLevel, argTag, argText);
        }
    }
}
