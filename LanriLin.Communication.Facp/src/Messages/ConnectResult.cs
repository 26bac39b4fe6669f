/*
 * Outcome of a connect attempt; internal to this assembly, unlike the other result enums here.
 */
namespace LanriLin.Communication.Facp.Messages
{
    internal enum ConnectResult
    {
        Success,
        InvalidProtocolVersion,
        ChallengeFailed,
        UnsupportedMessageSize
    }
}
