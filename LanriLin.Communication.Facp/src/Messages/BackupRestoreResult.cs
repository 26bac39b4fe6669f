/*
 * Outcome of a backup or restore; Success = 0 is also the default value.
 */
namespace LanriLin.Communication.Facp.Messages
{
    public enum BackupRestoreResult
    {
        Success,
        TransactionsInProgress,
        InvalidData
    }
}
