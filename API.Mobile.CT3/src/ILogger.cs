/*
 * Logging contract: a severity level, a message and its parameters.
 */
namespace API.Mobile.CT3
{
    public interface ILogger
    {
        void LogMsg(LogLevel LogLevel, string message, params object[] parameters);
    }
}
