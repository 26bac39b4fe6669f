/*
 * Passes an unsubscribe request for a list of addresses to event handlers. Their reply is
 * collected in an UnsubscribeResponse created along with the arguments. Handlers fill Values with
 * UnsubscriptionResponse entries, and Values stays null until assigned.
 */
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Events
{
    public class UnsubscribeEventArgs : EventArgs
    {
        private readonly List<IDataElementAddress> _addresses;

        private readonly UnsubscribeResponse _response = new UnsubscribeResponse();

        internal UnsubscribeEventArgs(List<IDataElementAddress> addresses)
        {
            this._addresses = addresses;
        }

        /// <summary>
        /// Every read wraps the constructor's list in a new read-only view, so handlers cannot
        /// change which addresses are requested.
        /// </summary>
        public ReadOnlyCollection<IDataElementAddress> Addresses => new ReadOnlyCollection<IDataElementAddress>(this._addresses);

        public UnsubscribeResponse Response => _response;
    }

    public class UnsubscribeResponse
    {
        private ICollection<UnsubscriptionResponse> _values;
        internal UnsubscribeResponse() { }

        public ICollection<UnsubscriptionResponse> Values { get => _values; set => _values = value; }
    }
}
