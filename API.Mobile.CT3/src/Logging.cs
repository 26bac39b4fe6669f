using System.Collections.Generic;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
    public static class Logging
    {
        private static List<ILogger> loggers;

        static Logging()
        {
            loggers = new List<ILogger>();
            loggers.Add(new DebugLogger());
            loggers.Add(new DeviceLogger());
        }

        /// <summary>
        /// Adds a logger to the logging subsystem
        /// </summary>
        /// <param name="Logger">The logger to add to the logging system</param>
        public static void AddLogger(ILogger Logger)
        {
            // Only Logger subclasses work. Both LogMsg overloads cast each entry to Logger, and
            // any other ILogger throws InvalidCastException. The list is not synchronized.
            loggers.Add(Logger);
        }

        /// <summary>
        /// Logs a message to any logger registered to capture the specied log level.
        /// </summary>
        /// <param name="LogLevel">The level for the log message</param>
        /// <param name="message">The message to log. This can be a format string to substitute into</param>
        /// <param name="parameters">An array of parameters to apply to the message format string, if any</param>
        public static void LogMsg(LogLevel LogLevel, string message, params object[] parameters)
        {
            foreach (Logger logger in loggers)
            {
                // A logger set to Info receives Info and any level comparing greater, but not
                // Debug if Debug compares lower.
                if (LogLevel >= logger.LogLevel)
                {
                    logger.LogMsg(LogLevel, message, parameters);
                }
            }
        }

        /// <summary>
        /// Forces logging without regard to LogLevel
        /// </summary>
        public static void LogMsg(string message, params object[] parameters)
        {
            foreach (Logger logger in loggers)
            {
                // Sent as Fatal to every logger, so each one's own LogMsg decides whether anything
                // is written.
                logger.LogMsg(LogLevel.Fatal, message, parameters);
            }
        }
    }
}
