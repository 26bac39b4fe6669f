/*
 * Passes a subscribe-children request to event handlers and gathers their answer in a
 * SubscribeChildrenResponse. The request is an interval and a single parent address. The response
 * object exists from construction and is the only part meant to change. Handlers set its Result
 * and Values, which keep their default value and null until assigned.
 */
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Events
{
    public class SubscribeChildrenEventArgs : EventArgs
    {
        private readonly uint _interval;
        private readonly IDataElementAddress _address;

        private readonly SubscribeChildrenResponse _response = new SubscribeChildrenResponse();

        internal SubscribeChildrenEventArgs(uint interval, IDataElementAddress address)
        {
            this._interval = interval;
            this._address = address;
        }

        public uint Interval => _interval;

        public IDataElementAddress Address { get => _address; }

        public SubscribeChildrenResponse Response => _response;
    }

    public class SubscribeChildrenResponse
    {
        private SubscriptionResult _result;
        private ICollection<IDataElement> _values;

        internal SubscribeChildrenResponse() { }

        public SubscriptionResult Result { get => _result; set => _result = value; }
        public ICollection<IDataElement> Values { get => _values; set => _values = value; }
    }
}
