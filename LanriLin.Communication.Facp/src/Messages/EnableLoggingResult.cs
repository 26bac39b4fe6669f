/*
 * Outcome of enabling logging; the default value 0 reads as Success.
 */
namespace LanriLin.Communication.Facp.Messages
{
    public enum EnableLoggingResult
    {
        Success,
        InvalidLogFileDirectory,
        InvalidLog4NetConfiguration
    }
}
