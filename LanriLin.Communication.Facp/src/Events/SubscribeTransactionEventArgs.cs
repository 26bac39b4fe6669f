/*
 * Passes a subscribe-transaction request to event handlers. The request carries only a numeric
 * type. Handlers report the outcome by setting Response.Result on the response created with the
 * arguments; until then it holds its default value.
 */
using LanriLin.Communication.Facp.Messages;
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class SubscribeTransactionEventArgs : EventArgs
    {
        private readonly uint _type;

        private readonly SubscribeTransactionResponse _response = new SubscribeTransactionResponse();

        internal SubscribeTransactionEventArgs(uint type)
        {
            this._type = type;
        }

        public uint Type => _type;

        public SubscribeTransactionResponse Response => _response;
    }

    public class SubscribeTransactionResponse
    {
        private SubscriptionResult _result;

        internal SubscribeTransactionResponse() { }

        public SubscriptionResult Result { get => _result; set => _result = value; }
    }
}
