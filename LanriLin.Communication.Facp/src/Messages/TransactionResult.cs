/*
 * Outcome of a transaction operation, numbered from Success = 0 to NotSupported = 5.
 */
namespace LanriLin.Communication.Facp.Messages
{
    public enum TransactionResult
    {
        Success,
        UnknownType,
        UnknownTransaction,
        DuplicateId,
        Conflict,
        NotSupported
    }
}
