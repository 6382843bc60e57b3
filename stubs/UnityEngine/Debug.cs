// Stands in for UnityEngine.Debug, ILogger, ILogHandler and Logger: the log goes to standard output.
using System;

namespace UnityEngine
{
    public enum LogType { Error = 0, Assert = 1, Warning = 2, Log = 3, Exception = 4 }

    public partial interface ILogHandler
    {
        void LogFormat(LogType logType, Object context, string format, params object[] args);
        void LogException(Exception exception, Object context);
    }

    public partial interface ILogger : ILogHandler
    {
        ILogHandler logHandler { get; set; }
        bool logEnabled { get; set; }
        void Log(LogType logType, object message);
    }

    class ConsoleLogHandler : ILogHandler
    {
        /// <summary>
        /// The context object is ignored, and the text goes to standard output with the log type as
        /// a prefix for anything but a plain log, while Unity's handler passes the context on to
        /// its console.
        /// </summary>
        public void LogFormat(LogType logType, Object context, string format, params object[] args)
        {
            string text = args == null || args.Length == 0 ? format : string.Format(format, args);
            string prefix = logType == LogType.Log ? "" : logType + ": ";
            Console.Out.WriteLine(prefix + text);
        }
        public void LogException(Exception exception, Object context) => Console.Out.WriteLine("Exception: " + exception);
    }

    public partial class Logger : ILogger
    {
        public Logger(ILogHandler logHandler) { this.logHandler = logHandler; logEnabled = true; filterLogType = LogType.Log; }

        public ILogHandler logHandler { get; set; }
        public bool logEnabled { get; set; }
        public LogType filterLogType { get; set; }

        public bool IsLogTypeAllowed(LogType logType) =>
            logEnabled && (logType == LogType.Exception || filterLogType == LogType.Exception || logType <= filterLogType);

        static string Text(object message) => message == null ? "Null" : message is IFormattable f ? f.ToString(null, System.Globalization.CultureInfo.InvariantCulture) : message.ToString();

        public void Log(LogType logType, object message) { if (IsLogTypeAllowed(logType)) logHandler.LogFormat(logType, null, "{0}", Text(message)); }
        public void LogException(Exception exception, Object context) { if (logEnabled) logHandler.LogException(exception, context); }
        public void LogFormat(LogType logType, Object context, string format, params object[] args) { if (IsLogTypeAllowed(logType)) logHandler.LogFormat(logType, context, format, args); }
    }

    public static partial class Debug
    {
        public static ILogger unityLogger { get; } = new Logger(new ConsoleLogHandler());

        public static void Log(object message) => unityLogger.Log(LogType.Log, message);
        public static void LogWarning(object message) => unityLogger.Log(LogType.Warning, message);
        public static void LogError(object message) => unityLogger.Log(LogType.Error, message);
        public static void LogException(Exception exception) => unityLogger.LogException(exception, null);
        /// <summary>
        /// Does nothing here, while Unity draws the ray as a line in the Scene view for duration
        /// seconds.
        /// </summary>
        public static void DrawRay(Vector3 start, Vector3 dir, Color color = default, float duration = 0f, bool depthTest = true) { }
    }
}
