/*
 * Disposable manager that takes changed values through ValuesChanged and raises the
 * GetDataElements and GetChildDataElements events with request arguments for their handlers.
 */
using System;
using System.Collections.Generic;
using LanriLin.Communication.Facp.Events;

namespace LanriLin.Communication.Facp.Managers
{
    public interface ISubscriptionManager : IDisposable
    {
        event EventHandler<GetChildDataElementsEventArgs> GetChildDataElements;
        event EventHandler<GetDataElementsEventArgs> GetDataElements;

        void ValuesChanged(IEnumerable<IDataElement> values);
    }
}
