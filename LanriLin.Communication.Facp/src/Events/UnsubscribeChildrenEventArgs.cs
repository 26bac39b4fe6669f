/*
 * Passes a request to unsubscribe from the children of one address to event handlers. Handlers
 * answer by setting Result on the UnsubscribeChildrenResponse created along with the arguments.
 * Result holds its default value until a handler sets it.
 */
using LanriLin.Communication.Facp.Messages;
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class UnsubscribeChildrenEventArgs : EventArgs
    {
        private readonly IDataElementAddress _address;

        private readonly UnsubscribeChildrenResponse _response = new UnsubscribeChildrenResponse();

        internal UnsubscribeChildrenEventArgs(IDataElementAddress address)
        {
            this._address = address;
        }

        public IDataElementAddress Address { get => _address; }

        public UnsubscribeChildrenResponse Response => _response;
    }

    public class UnsubscribeChildrenResponse
    {
        private SubscriptionResult _result;

        internal UnsubscribeChildrenResponse() { }

        public SubscriptionResult Result { get => _result; set => _result = value; }
    }
}
