/*
 * Logging levels numbered in declaration order, from Debug = 0 up to Off = 4.
 */
namespace LanriLin.Communication.Facp
{
    public enum LoggingLevel
    {
        Debug,
        Info,
        Error,
        Fatal,
        Off
    }
}
