/*
 * Wraps a MetroLog logger behind ILog and filters calls with two switches: errors and fatals
 * follow CanLogError, and all lower levels follow CanLogInfo. Ninject calls Initialize after
 * construction, and the underlying logger exists only from then on.
 */
using WELVORIO.Utilities;
using MetroLog;
using Ninject;
using System;
namespace WELVORIO.Logger
{
    internal class Log : ILog, IInitializable
    {
        /// <summary>
        /// Stays null until Initialize runs, so any logging call that passes its switch before then
        /// fails.
        /// </summary>
        private ILogger _logger;

        public void Initialize()
        {
            this._logger = LogManagerFactory.DefaultLogManager.GetLogger<Log>();
        }

        /// <summary>
        /// Errors are logged by default and everything else is off. The class is bound as a
        /// singleton, so changing a switch affects every caller.
        /// </summary>
        public bool CanLogError { get; set; } = true;
        /// <summary>
        /// CanLogInfo gates Trace, Debug, Info and Warn alike, so warnings are dropped unless it is
        /// turned on.
        /// </summary>
        public bool CanLogInfo { get; set; } = false;

        public void Trace(string message, Exception ex = null)
        {
            if (this.CanLogInfo)
            {
                this._logger.Trace(message, ex);
            }
        }

        /// <summary>
        /// The params overloads pass the message and arguments to MetroLog's overload of the same
        /// shape.
        /// </summary>
        public void Trace(string message, params object[] ps)
        {
            if (this.CanLogInfo)
            {
                this._logger.Trace(message, ps);
            }
        }

        public void Debug(string message, Exception ex = null)
        {
            if (this.CanLogInfo)
            {
                this._logger.Debug(message, ex);
            }
        }

        public void Debug(string message, params object[] ps)
        {
            if (this.CanLogInfo)
            {
                this._logger.Debug(message, ps);
            }
        }

        public void Info(string message, Exception ex = null)
        {
            if (this.CanLogInfo)
            {
                // Only this overload adds the fixed prefix; Info with format arguments passes the
                // message unchanged.
                this._logger.Info("Version 1: " + message, ex);
            }
        }

        public void Info(string message, params object[] ps)
        {
            if (this.CanLogInfo)
            {
                this._logger.Info(message, ps);
            }
        }

        public void Warn(string message, Exception ex = null)
        {
            if (this.CanLogInfo)
            {
                this._logger.Warn(message, ex);

            }
        }

        public void Warn(string message, params object[] ps)
        {
            if (this.CanLogInfo)
            {
                    this._logger.Warn(message, ps);

            }
        }

        public void Error(string message, Exception ex = null)
        {
            if (this.CanLogError)
            {
                this._logger.Error(message, ex);
            }
        }

        public void Error(string message, params object[] ps)
        {
            if (this.CanLogError)
            {
                this._logger.Error(message, ps);
            }
        }

        public void Fatal(string message, Exception ex = null)
        {
            if (this.CanLogError)
            {
                this._logger.Fatal(message, ex);
            }
        }

        public void Fatal(string message, params object[] ps)
        {
            if (this.CanLogError)
            {
                this._logger.Fatal(message, ps);
            }
        }
    }
}
