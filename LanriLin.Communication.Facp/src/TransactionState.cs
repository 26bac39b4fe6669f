/*
 * Lifecycle state of a transaction; Opened = 0 is the default value.
 */
namespace LanriLin.Communication.Facp
{
    public enum TransactionState
    {
        Opened,

        Committed,

        RolledBack
    }
}
