/*
 * Replies to a range subscription with one RangeSubscriptionResponse per requested range, preceded
 * by their count. Each entry writes itself through RangeSubscriptionResponse.ToBinary and is
 * parsed back with its constructor. Values flattens the elements of all entries into one list.
 * CheckErrors validates each entry's range and result in order and throws at the first problem.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace LanriLin.Communication.Facp.Messages
{
    internal class SubscribeRangeResponse : BaseFragmentMessage
    {
        private const Int32 FixedPayloadLength = sizeof(UInt32); //Range Count

        private IEnumerable<RangeSubscriptionResponse> _responses;

        internal SubscribeRangeResponse(IEnumerable<RangeSubscriptionResponse> responses) : 
                                                    base(CalculatePayloadLength(responses))
        {
            int offset = PayloadOffset;

            _responses = responses;

            // Null responses are sent as a zero count with no entries, which matches the null
            // branch of CalculatePayloadLength.
            if (_responses != null)
            {
                Helpers.WriteBytes(Helpers.GetCollectionCount(_responses), Data, ref offset);

                foreach (RangeSubscriptionResponse response in _responses)
                {
                    RangeSubscriptionResponse.ToBinary(response, Data, ref offset);
                }
            }
            else
            {
                Helpers.WriteBytes((UInt32)0, Data, ref offset);
            }

        }

        internal SubscribeRangeResponse(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;

            UInt32 count = Helpers.ReadBytesUInt32(Data, ref offset);

            // A count beyond the remaining bytes throws before the list capacity is allocated.
            if (count > (UInt32)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }

            List<RangeSubscriptionResponse> responses = new List<RangeSubscriptionResponse>((Int32)count);

            for (UInt32 i = 0; i < count; i++)
            {
                responses.Add(new RangeSubscriptionResponse(Data, ref offset));
            }

            _responses = responses;
        }

        /// <summary>
        /// Starts from the 4-byte count and adds each entry's encoded length. For null it returns
        /// just 4.
        /// </summary>
        private static Int32 CalculatePayloadLength(IEnumerable<RangeSubscriptionResponse> responses)
        {
            Int32 length = FixedPayloadLength;

            if (responses != null)
            {
                foreach (RangeSubscriptionResponse response in responses)
                {
                    length += RangeSubscriptionResponse.GetBinaryLength(response);
                }
            }

            return length;
        }

        public static Int32 CalculateMessageLength(IEnumerable<RangeSubscriptionResponse> responses) 
        {
            return BaseFragmentMessage.HeaderLength + CalculatePayloadLength(responses);
        }

        internal override MessageType MessageType
        {
            get { return MessageType.SubscribeRangeResponse; }
        }
        
        /// <summary>
        /// Builds a new list on each call by appending every entry's values in entry order. For
        /// example, entries holding 2 and 3 values yield 5 elements, with the first entry's 2
        /// first.
        /// </summary>
        internal ReadOnlyCollection<IDataElement> Values
        {
            get
            {
                List<IDataElement> values = new List<IDataElement>();

                foreach (RangeSubscriptionResponse response in _responses)
                {
                    values.AddRange(response.Values);
                }

                return new ReadOnlyCollection<IDataElement>(values);
            }
        }

        /// <summary>
        /// Within each entry the range is checked before the result, so an invalid range throws
        /// even when that entry reports Success. Success moves on to the next entry, InvalidRange
        /// and NotSupported throw, and unknown codes throw InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
        {
            foreach (RangeSubscriptionResponse response in _responses)
            {
                if (!DataElementRange.IsValidRange(response.Range))
                {
                    throw new InvalidDataElementRangeException(response.Range);
                }

                switch (response.Result)
                {
                    case SubscriptionResult.InvalidRange:
                        throw new InvalidDataElementRangeException(response.Range);

                    case SubscriptionResult.NotSupported:
                        throw new FeatureNotSupportedException();

                    case SubscriptionResult.Success:
                        break;
                    default:
                        throw new InvalidMessageException();

                }
            }
        }
        
    }
}
