/*
 * Outcome of a meta data request; the trailing comma after Failed adds no member.
 */
namespace LanriLin.Communication.Facp.Messages
{
    public enum MetaDataResult
    {
        Success,
        NotSupported,
        InvalidDataElement,
        Failed,
    }
}
