/*
 * Disposable manager whose only member is the PerformTransaction event, which carries transaction
 * info arguments.
 */
using System;
using LanriLin.Communication.Facp.Events;

namespace LanriLin.Communication.Facp.Managers
{
    public interface ITransactionManager : IDisposable
    {
        event EventHandler<TransactionInfoEventArgs> PerformTransaction;
    }
}
