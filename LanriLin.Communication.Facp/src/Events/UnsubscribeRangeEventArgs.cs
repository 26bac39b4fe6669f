/*
 * Passes an unsubscribe-by-range request to event handlers. Their reply is collected in an
 * UnsubscribeRangeResponse created along with the arguments. Handlers assign Responses with
 * RangeUnsubscriptionResponse entries, and Responses stays null until set.
 */
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Events
{
    public class UnsubscribeRangeEventArgs : EventArgs
    {
        private readonly List<IDataElementRange> _ranges;

        private readonly UnsubscribeRangeResponse _response = new UnsubscribeRangeResponse();

        /// <summary>
        /// Unlike SubscribeRangeEventArgs, this constructor runs no IsValidRange check, so every
        /// range passed in reaches handlers unfiltered.
        /// </summary>
        internal UnsubscribeRangeEventArgs(List<IDataElementRange> ranges)
        {
            this._ranges = ranges;
        }

        public ReadOnlyCollection<IDataElementRange> Ranges => new ReadOnlyCollection<IDataElementRange>(this._ranges);

        public UnsubscribeRangeResponse Response => _response;
    }

    public class UnsubscribeRangeResponse
    {
        private ICollection<RangeUnsubscriptionResponse> _responses;

        internal UnsubscribeRangeResponse() { }

        public ICollection<RangeUnsubscriptionResponse> Responses { get => _responses; set => _responses = value; }
    }
}
