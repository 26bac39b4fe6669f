using System.Buffers;
using Xamarin.Forms;


namespace API.Mobile.CT3
{
    public class DeviceLogger : Logger
    {
        private ILogger logger;

        public DeviceLogger()
        {
            LogLevel = LogLevel.Info;
            // Returns null when no platform implementation is registered; LogMsg then drops every
            // message.
            logger = DependencyService.Get<ILogger>();
        }

        public override void LogMsg(LogLevel LogLevel, string message, params object[] parameters)
        {
            // Message sorting is done upstream, so we don't have to do any sorting here 
            if (logger == null)
                return;

            logger.LogMsg(LogLevel, message, parameters);

            return;
        }
    }
}
