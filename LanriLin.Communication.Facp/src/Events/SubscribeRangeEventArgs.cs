/*
 * Passes a subscribe-by-range request to event handlers after sorting the ranges into valid and
 * invalid ones. The constructor checks each range with DataElementRange.IsValidRange. Valid ranges
 * are public through Ranges, while invalid ones are kept apart and exposed only internally.
 * Handlers answer by assigning Response.Responses, which stays null until set.
 */
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Events
{
    public class SubscribeRangeEventArgs : EventArgs
    {
        private readonly uint _interval;
        private readonly List<IDataElementRange> _ranges;
        /// <summary>
        /// Filled only by the constructor, and holds every range that failed validation.
        /// </summary>
        private readonly List<IDataElementRange> _invalidRanges = new List<IDataElementRange>();

        private readonly SubscribeRangeResponse _response = new SubscribeRangeResponse();

        /// <summary>
        /// The list passed in is edited in place, so the caller's own list loses its invalid
        /// entries too. For example, with [A, B, C] where B is invalid, Ranges becomes [A, C] and
        /// InvalidRanges becomes [B].
        /// </summary>
        internal SubscribeRangeEventArgs(uint interval, List<IDataElementRange> ranges)
        {
            this._interval = interval;
            this._ranges = ranges;

            // Validate each range passed and remove any that are invalid.
            foreach (IDataElementRange range in _ranges)
            {
                if (!DataElementRange.IsValidRange(range))
                {
                    _invalidRanges.Add(range);
                }
            }

            // Removal happens in a second loop because removing from a List while a foreach walks
            // it throws InvalidOperationException. A range listed twice is also recorded twice, so
            // both copies are removed.
            foreach (IDataElementRange range in _invalidRanges)
            {
                _ranges.Remove(range);
            }
        }

        public uint Interval => _interval;

        public ReadOnlyCollection<IDataElementRange> Ranges => new ReadOnlyCollection<IDataElementRange>(this._ranges);

        internal ReadOnlyCollection<IDataElementRange> InvalidRanges => new ReadOnlyCollection<IDataElementRange>(this._invalidRanges);

        public SubscribeRangeResponse Response => _response;
    }

    public class SubscribeRangeResponse
    {
        private ICollection<RangeSubscriptionResponse> _responses;

        internal SubscribeRangeResponse() { }

        public ICollection<RangeSubscriptionResponse> Responses { get => _responses; set => _responses = value; }
    }
}
