// Stand-in for the maker's ProjectBase logging, which no registry serves: only the members that
// Fta.Errors calls, each handing the work on to log4net, whose configuration decides what is written.
using System;
using log4net;
using ProjectBase.Tools.Logging.Wrapper;

namespace ProjectBase.Tools.Logging.Wrapper
{
    /// <summary>
    /// Writes messages at error and debug level.
    /// </summary>
    public interface ILogger
    {
        /// <summary>
        /// Gets a value indicating whether debug messages are written.
        /// </summary>
        bool IsDebugEnabled { get; }

        /// <summary>
        /// Writes a message at error level.
        /// </summary>
        void LogError(string message);

        /// <summary>
        /// Writes a message at debug level.
        /// </summary>
        void LogDebug(string message);
    }
}

namespace ProjectBase.Logging
{
    /// <summary>
    /// Gives the loggers that the library writes to.
    /// </summary>
    public static class LoggerHelper
    {
        /// <summary>
        /// Creates loggers named after a type.
        /// </summary>
        public static class LoggerFactory
        {
            /// <summary>
            /// Gets the logger named after the given type.
            /// </summary>
            public static ILogger GetLogger(Type type)
            {
                return new Log4NetLogger(LogManager.GetLogger(type));
            }
        }

        private class Log4NetLogger : ILogger
        {
            private readonly ILog _log;

            public Log4NetLogger(ILog log)
            {
                _log = log;
            }

            public bool IsDebugEnabled
            {
                get { return _log.IsDebugEnabled; }
            }

            public void LogError(string message)
            {
                _log.Error(message);
            }

            public void LogDebug(string message)
            {
                _log.Debug(message);
            }
        }
    }
}
