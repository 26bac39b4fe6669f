/*
 * Abstract base for loggers: it holds a LogLevel threshold, Fatal by default, and leaves LogMsg to
 * subclasses.
 */
namespace API.Mobile.CT3
{
    public abstract class Logger : ILogger
    {
        public LogLevel LogLevel { get; set; } = LogLevel.Fatal;

        public abstract void LogMsg(LogLevel LogLevel, string message, params object[] parameters);
    }
}
