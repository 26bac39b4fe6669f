/*
 * Writes log messages to Android logcat under a fixed tag. Error-level messages go out at error
 * priority, and all other levels go out at info priority.
 */
using Android.Util;
using API.Mobile.CT3;

namespace Logger.Droid
{
    public class Logger_Android : API.Mobile.CT3.ILogger
    {
        private const string Tag = "API.LORRIRIA.Mobile";
        public LogLevel Level { get; set; } = LogLevel.Error;

        /// <summary>
        /// The instance call forwards to the static method, which does not consult Level.
        /// </summary>
        public void LogMsg(LogLevel LogLevel, string message, params object[] parameters)
        {
            _LogMsg(LogLevel, message, parameters);
        }            

        /// <summary>
        /// Defaults to Debug, which still reaches logcat at info priority.
        /// </summary>
        public static void _LogMsg(string message, params object[] parameters)
        {
            _LogMsg(API.Mobile.CT3.LogLevel.Debug, message, parameters);
        }

        /// <summary>
        /// The message is passed to Log.WriteLine as a format string, with the parameters filled
        /// into it.
        /// </summary>
        public static void _LogMsg(LogLevel LogLevel, string message, params object[] parameters)
        {
            if (LogLevel == API.Mobile.CT3.LogLevel.Error)
                Android.Util.Log.WriteLine(LogPriority.Error, Tag, message, parameters);
            else
                Android.Util.Log.WriteLine(LogPriority.Info, Tag, message, parameters);
        }
    }
}
