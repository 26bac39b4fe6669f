/*
 * Outcome of storing data elements, numbered from Success = 0 to UnknownTransaction = 3.
 */
namespace LanriLin.Communication.Facp.Messages
{
    public enum DataStorageResult
    {
        Success,
        InvalidDataElement,
        NotProcessed,
        UnknownTransaction
    }
}
