/*
 * Declares a six-level log, Trace through Fatal, where each level takes either a message with an
 * optional exception or a message with format arguments.
 */
using System;

namespace WELVORIO.Utilities
{
    /// <summary>
    /// The app's log: errors and fatals follow CanLogError, every lower level follows CanLogInfo.
    /// </summary>
    public interface ILog
    {
        bool CanLogError { get; set; }
        bool CanLogInfo { get; set; }

        /// <summary>
        /// A call passing a value typed Exception binds to the Exception overload, since identity
        /// is a better conversion than Exception to object.
        /// </summary>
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
}
