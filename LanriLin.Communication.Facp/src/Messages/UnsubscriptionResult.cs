/*
 * Outcome of an unsubscription; it matches the first four values of SubscriptionResult and has no
 * HasNoData.
 */
namespace LanriLin.Communication.Facp.Messages
{
    public enum UnsubscriptionResult
    {
        Success,
        NotSupported,
        InvalidDataElement,
        InvalidRange,
    }
}
