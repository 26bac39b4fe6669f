// Stands in for 002's Logger_Android (API.Mobile.CT3.ILogger), which writes to Android's log: off the phone the log
// goes to standard error (E for errors, I for the rest, as Logger_Android sorts them), apart from the screen.
using System;
using API.Mobile.CT3;

namespace PhoneHost
{
    public sealed class DeviceLog : ILogger
    {
        public void LogMsg(LogLevel level, string message, params object[] parameters)
        {
            var text = parameters == null || parameters.Length == 0 ? message : string.Format(message, parameters);
            Console.Error.WriteLine((level == LogLevel.Error ? "E " : "I ") + text);
        }
    }
}
