/*
 * Callback taking the same parameters as IFacpServerClient.TransactionChanged, so that method
 * converts to it directly.
 */
namespace LanriLin.Communication.Facp
{
    public delegate void TransactionCallback(uint type, uint id, TransactionState state);
}
