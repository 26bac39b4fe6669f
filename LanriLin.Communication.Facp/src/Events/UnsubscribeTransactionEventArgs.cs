/*
 * Passes an unsubscribe-transaction request, identified only by a numeric type, to event handlers.
 * Handlers report the outcome by setting Response.Result, which is typed as SubscriptionResult and
 * holds its default value until assigned.
 */
using LanriLin.Communication.Facp.Messages;
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class UnsubscribeTransactionEventArgs : EventArgs
    {
        private readonly uint _type;

        private readonly UnsubscribeTransactionResponse _response = new UnsubscribeTransactionResponse();

        internal UnsubscribeTransactionEventArgs(uint type)
        {
            this._type = type;
        }

        public uint Type => _type;

        public UnsubscribeTransactionResponse Response => _response;
    }

    public class UnsubscribeTransactionResponse
    {
        private SubscriptionResult _result;

        internal UnsubscribeTransactionResponse() { }

        public SubscriptionResult Result { get => _result; set => _result = value; }
    }
}
