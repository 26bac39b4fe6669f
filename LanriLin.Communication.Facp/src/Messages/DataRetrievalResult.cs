/*
 * Outcome of a data read; a zero or uninitialized value reads as Success.
 */
namespace LanriLin.Communication.Facp.Messages
{
    public enum DataRetrievalResult
    {
        Success,
        NotSupported,
        InvalidDataElement,
        InvalidRange,
        HasNoData
    }
}
