/*
 * Outcome of a subscription; it has the same names and values as DataRetrievalResult, but
 * converting between the two types needs a cast.
 */
namespace LanriLin.Communication.Facp.Messages
{
    public enum SubscriptionResult
    {
        Success,
        NotSupported,
        InvalidDataElement,
        InvalidRange,
        HasNoData
    }
}
