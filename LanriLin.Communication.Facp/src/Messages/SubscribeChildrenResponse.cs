/*
 * Replies to a children subscription with a result code, the subscribed address, and a count
 * followed by that many data elements. The writing constructor sizes the payload from the address
 * and the values through CalculatePayloadLength, then writes the fields in that order. The parsing
 * constructor reads the same sequence and bounds the count by the remaining bytes. CheckErrors
 * maps the result to an exception, which carries the address where it applies.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace LanriLin.Communication.Facp.Messages
{
    internal class SubscribeChildrenResponse : BaseFragmentMessage
    {
        /// <summary>
        /// The result and the count are the fixed part; the address is added in
        /// CalculatePayloadLength.
        /// </summary>
        private const Int32 FixedPayloadLength = sizeof(UInt32) + //Result
                                                //Address
                                                sizeof(UInt32); //Data Count

        private readonly SubscriptionResult _result;
        private readonly IDataElementAddress _address;
        private readonly List<IDataElement> _values;

        internal SubscribeChildrenResponse(SubscriptionResult result, IDataElementAddress address, List<IDataElement> values) :
            base(CalculatePayloadLength(address, values))
        {
            int offset = PayloadOffset;

            _result = result;
            _address = address;
            _values = values;

            
            Helpers.WriteBytes((UInt32)_result, Data, ref offset);
            DataElementAddress.ToBinary(_address, Data, ref offset);

            // Null values are sent as a zero count with no entries, which matches the null branch
            // of CalculatePayloadLength.
            if (values != null)
            {
                Helpers.WriteBytes((UInt32)_values.Count, Data, ref offset);

                foreach (IDataElement value in _values)
                {
                    // Each value must be a DataElement instance, since the cast throws
                    // InvalidCastException for any other IDataElement implementation.
                    DataElement.ToBinary((DataElement)value, Data, ref offset);
                }
            }
            else
            {
                Helpers.WriteBytes((UInt32)0, Data, ref offset);
            }
        }

        internal SubscribeChildrenResponse(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;

            _result = (SubscriptionResult)Helpers.ReadBytesUInt32(Data, ref offset);
            _address = new DataElementAddress(Data, ref offset);

            UInt32 rawCount = Helpers.ReadBytesUInt32(Data, ref offset);

            // A count beyond the remaining bytes throws before the list is allocated.
            if (rawCount > (UInt32)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }

            int count = (Int32)rawCount;

            _values = new List<IDataElement>(count);

            for (int i = 0; i < count; i++)
            {
                _values.Add(new DataElement(Data, ref offset));
            }
        }

        private static Int32 CalculatePayloadLength(IDataElementAddress address, IEnumerable<IDataElement> values)
        {
            Int32 length = FixedPayloadLength;

            length += DataElementAddress.GetBinaryLength(address);

            if (values != null)
            {
                foreach (IDataElement value in values)
                {
                    length += DataElement.GetBinaryLength(value);
                }
            }
            return length;
        }
        
        /// <summary>
        /// Gives the total size including the fragment header, computed without building the
        /// message.
        /// </summary>
        internal static Int32 CalculateMessageLength(IDataElementAddress address, IEnumerable<IDataElement> values)
        {
            return BaseFragmentMessage.HeaderLength + CalculatePayloadLength(address, values);
        }

        internal override MessageType MessageType 
        {
            get { return MessageType.SubscribeChildrenResponse; }
        }

        internal IDataElementAddress Address
        {
            get { return _address; }
        }

        
        /// <summary>
        /// Wraps the list without copying, so callers see the same elements but cannot change them.
        /// </summary>
        internal ReadOnlyCollection<IDataElement> Values
        {
            get { return new ReadOnlyCollection<IDataElement>(_values); }
        }

        /// <summary>
        /// NotSupported, InvalidDataElement and HasNoData throw, and the latter two carry the
        /// subscribed address. Success returns, and any other code throws InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
        {
            switch (_result)
            {
                case SubscriptionResult.NotSupported:
                    throw new FeatureNotSupportedException();

                case SubscriptionResult.InvalidDataElement:
                    throw new InvalidDataElementException(_address);

                case SubscriptionResult.HasNoData:
                    throw new HasNoDataException(_address);

                case SubscriptionResult.Success:
                    return;
                default:
                    throw new InvalidMessageException();
            }
        }


    }
}
