/*
 * Stand-in for the MetroLog logging library: only the members the app calls. Loggers hand each
 * entry to the targets of the default configuration whose level range holds it.
 */
using System;
using System.Collections.Generic;
using MetroLog.Layouts;
using MetroLog.Targets;

namespace MetroLog
{
    public enum LogLevel
    {
        Trace,
        Debug,
        Info,
        Warn,
        Error,
        Fatal
    }

    public class LogEventInfo
    {
        public DateTime TimeStamp { get; set; }
        public LogLevel Level { get; set; }
        public string Message { get; set; }
        public Exception Exception { get; set; }
    }

    public class LogWriteContext
    {
    }

    public class LoggingConfiguration
    {
        private readonly List<Tuple<LogLevel, LogLevel, Target>> _targets = new List<Tuple<LogLevel, LogLevel, Target>>();

        public void AddTarget(LogLevel minLevel, LogLevel maxLevel, Target target)
        {
            lock (_targets)
            {
                _targets.Add(Tuple.Create(minLevel, maxLevel, target));
            }
        }

        internal void Write(LogEventInfo info)
        {
            lock (_targets)
            {
                foreach (var t in _targets)
                {
                    if (info.Level >= t.Item1 && info.Level <= t.Item2)
                    {
                        t.Item3.Write(new LogWriteContext(), info);
                    }
                }
            }
        }
    }

    public interface ILogger
    {
        void Trace(string message, Exception ex = null);
        void Trace(string message, params object[] ps);
        void Debug(string message, Exception ex = null);
        void Debug(string message, params object[] ps);
        void Info(string message, Exception ex = null);
        void Info(string message, params object[] ps);
        void Warn(string message, Exception ex = null);
        void Warn(string message, params object[] ps);
        void Error(string message, Exception ex = null);
        void Error(string message, params object[] ps);
        void Fatal(string message, Exception ex = null);
        void Fatal(string message, params object[] ps);
    }

    public interface ILogManager
    {
        ILogger GetLogger<T>();
    }

    public static class LogManagerFactory
    {
        public static LoggingConfiguration DefaultConfiguration { get; set; } = new LoggingConfiguration();

        public static ILogManager DefaultLogManager { get; } = new LogManager();

        private class LogManager : ILogManager
        {
            /// <summary>
            /// The type argument is ignored here: every call returns a new logger with no name,
            /// while MetroLog names the logger after the type.
            /// </summary>
            public ILogger GetLogger<T>()
            {
                return new Logger();
            }
        }

        /// <summary>
        /// Reads DefaultConfiguration at each write, so a configuration set later still applies.
        /// </summary>
        private class Logger : ILogger
        {
            public void Trace(string message, Exception ex = null) => Write(LogLevel.Trace, message, ex);
            public void Trace(string message, params object[] ps) => Write(LogLevel.Trace, Format(message, ps), null);
            public void Debug(string message, Exception ex = null) => Write(LogLevel.Debug, message, ex);
            public void Debug(string message, params object[] ps) => Write(LogLevel.Debug, Format(message, ps), null);
            public void Info(string message, Exception ex = null) => Write(LogLevel.Info, message, ex);
            public void Info(string message, params object[] ps) => Write(LogLevel.Info, Format(message, ps), null);
            public void Warn(string message, Exception ex = null) => Write(LogLevel.Warn, message, ex);
            public void Warn(string message, params object[] ps) => Write(LogLevel.Warn, Format(message, ps), null);
            public void Error(string message, Exception ex = null) => Write(LogLevel.Error, message, ex);
            public void Error(string message, params object[] ps) => Write(LogLevel.Error, Format(message, ps), null);
            public void Fatal(string message, Exception ex = null) => Write(LogLevel.Fatal, message, ex);
            public void Fatal(string message, params object[] ps) => Write(LogLevel.Fatal, Format(message, ps), null);

            private static string Format(string message, object[] ps)
            {
                return ps == null || ps.Length == 0 ? message : string.Format(message, ps);
            }

            private static void Write(LogLevel level, string message, Exception ex)
            {
                DefaultConfiguration.Write(new LogEventInfo { TimeStamp = DateTime.Now, Level = level, Message = message, Exception = ex });
            }
        }
    }
}

namespace MetroLog.Layouts
{
    public abstract class Layout
    {
        public abstract string GetFormattedString(LogWriteContext context, LogEventInfo info);
    }
}

namespace MetroLog.Targets
{
    public enum FileCreationMode
    {
        AppendIfExisting,
        ReplaceIfExisting
    }

    public enum FileTimestampMode
    {
        None,
        Date
    }

    public class FileNamingParameters
    {
        public bool IncludeLevel { get; set; }
        public bool IncludeSequence { get; set; }
        public bool IncludeSession { get; set; }
        public FileCreationMode CreationMode { get; set; }
        public FileTimestampMode IncludeTimestamp { get; set; }
    }

    public abstract class Target
    {
        public abstract void Write(LogWriteContext context, LogEventInfo info);
    }
}
