/*
 * Passes a request to unsubscribe from the children between a start and an end address to event
 * handlers. Handlers answer by setting Result on the paired UnsubscribeChildrenRangeResponse,
 * which exists from construction and holds its default value until set.
 */
using LanriLin.Communication.Facp.Messages;
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class UnsubscribeChildrenRangeEventArgs : EventArgs
    {
        private readonly IDataElementAddress _startAddress;
        private readonly IDataElementAddress _endAddress;

        private readonly UnsubscribeChildrenRangeResponse _response = new UnsubscribeChildrenRangeResponse();

        /// <summary>
        /// The addresses are stored as given, and no check is made here that the start and end form
        /// a valid range.
        /// </summary>
        internal UnsubscribeChildrenRangeEventArgs(IDataElementAddress startAddress, IDataElementAddress endAddress)
        {
            this._startAddress = startAddress;
            this._endAddress = endAddress;
        }

        public IDataElementAddress StartAddress { get => _startAddress; }

        public IDataElementAddress EndAddress { get => _endAddress; }

        public UnsubscribeChildrenRangeResponse Response => _response;
    }

    public class UnsubscribeChildrenRangeResponse
    {
        private SubscriptionResult _result;

        internal UnsubscribeChildrenRangeResponse() { }

        public SubscriptionResult Result { get => _result; set => _result = value; }
    }
}
