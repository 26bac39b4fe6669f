/*
 * Logger subclass with a Debug threshold, so Logging passes Debug-and-higher messages to its
 * LogMsg.
 */
using System.Diagnostics;

namespace API.Mobile.CT3
{
    public class DebugLogger : Logger
    {
        public DebugLogger()
        {
            LogLevel = LogLevel.Debug;
        }

        public override void LogMsg(LogLevel LogLevel, string message, params object[] parameters)
        {
        }
    }
}
