/*
 * Passes a subscribe request, an interval and a list of addresses, to event handlers. Their answer
 * is collected in a SubscribeResponse created along with the arguments. Handlers fill Values with
 * one SubscriptionResponse per outcome, and Values stays null until assigned.
 */
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Events
{
    public class SubscribeEventArgs : EventArgs
    {
        private readonly uint _interval;
        private readonly List<IDataElementAddress> _addresses;

        private readonly SubscribeResponse _response = new SubscribeResponse();

        internal SubscribeEventArgs(uint interval, List<IDataElementAddress> addresses)
        {
            this._interval = interval;
            this._addresses = addresses;
        }

        public uint Interval => _interval;

        /// <summary>
        /// Each read builds a new read-only wrapper over the same list passed to the constructor,
        /// so handlers see its contents but cannot add or remove addresses.
        /// </summary>
        public ReadOnlyCollection<IDataElementAddress> Addresses => new ReadOnlyCollection<IDataElementAddress>(this._addresses);

        public SubscribeResponse Response => _response;
    }

    public class SubscribeResponse
    {
        private ICollection<SubscriptionResponse> _values;
        internal SubscribeResponse() { }
        public ICollection<SubscriptionResponse> Values { get => _values; set => _values = value; }
    }
}
