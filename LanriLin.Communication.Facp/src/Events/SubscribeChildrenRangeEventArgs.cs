/*
 * Passes a request to subscribe to the children between a start and an end address, at a given
 * interval, to event handlers. Their answer is collected in a SubscribeChildrenRangeResponse
 * created along with the arguments. Handlers report the outcome by setting Result and supply the
 * matching elements through Values, which stays null until assigned.
 */
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Events
{
    public class SubscribeChildrenRangeEventArgs : EventArgs
    {
        private readonly uint _interval;
        private readonly IDataElementAddress _startAddress;
        private readonly IDataElementAddress _endAddress;

        private readonly SubscribeChildrenRangeResponse _response = new SubscribeChildrenRangeResponse();

        /// <summary>
        /// Both addresses are stored exactly as given, and this constructor does no check that they
        /// form a valid range.
        /// </summary>
        internal SubscribeChildrenRangeEventArgs(uint interval, IDataElementAddress startAddress, IDataElementAddress endAddress)
        {
            this._interval = interval;
            this._startAddress = startAddress;
            this._endAddress = endAddress;
        }

        public uint Interval => _interval;

        public IDataElementAddress StartAddress { get => _startAddress; }

        public IDataElementAddress EndAddress { get => _endAddress; }

        public SubscribeChildrenRangeResponse Response => _response;
    }

    public class SubscribeChildrenRangeResponse
    {
        private SubscriptionResult _result;
        private ICollection<IDataElement> _values;

        internal SubscribeChildrenRangeResponse() { }

        public SubscriptionResult Result { get => _result; set => _result = value; }
        public ICollection<IDataElement> Values { get => _values; set => _values = value; }
    }
}
