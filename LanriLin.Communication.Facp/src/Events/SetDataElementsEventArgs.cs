/*
 * Carries a set-data-elements request to event handlers and collects their reply in a paired
 * SetDataElementsResponse. The arguments expose only the transaction id and a read-only view of
 * the data elements. A handler answers by assigning Response.Values. Response is created along
 * with the arguments, so it is never null, but its Values stays null until something assigns it.
 */
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Events
{
    public class SetDataElementsEventArgs : EventArgs
    {
        private readonly uint _transactionId;
        private readonly List<IDataElement> _values;

        private readonly SetDataElementsResponse _response = new SetDataElementsResponse();

        internal SetDataElementsEventArgs(uint transactionId, List<IDataElement> values)
        {
            this._transactionId = transactionId;
            this._values = values;
        }

        public uint TransactionId => _transactionId;

        /// <summary>
        /// Each read wraps the stored list in a new read-only view rather than copying it, so
        /// handlers cannot add or remove elements.
        /// </summary>
        public ReadOnlyCollection<IDataElement> Values => new ReadOnlyCollection<IDataElement>(this._values);

        public SetDataElementsResponse Response => _response;
    }

    public class SetDataElementsResponse
    {
        private ICollection<DataStorageResponse> _values;

        internal SetDataElementsResponse() { }

        public ICollection<DataStorageResponse> Values { get => _values; set => _values = value; }
    }
}
