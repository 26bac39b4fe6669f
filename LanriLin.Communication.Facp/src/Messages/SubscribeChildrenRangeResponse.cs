/*
 * Replies to a children-range subscription with a result code, the start and end addresses, and a
 * count followed by that many data elements. The writing constructor sizes the payload from both
 * addresses and the values, then writes them in that order. The parsing constructor reads the same
 * sequence and bounds the count by the bytes left. Values exposes the elements read-only, and
 * CheckErrors validates the range locally before it interprets the result code.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;


namespace LanriLin.Communication.Facp.Messages
{
    internal class SubscribeChildrenRangeResponse : BaseFragmentMessage
    {
        /// <summary>
        /// Counts only the result and the value count. The two addresses vary in size and are added
        /// in CalculatePayloadLength.
        /// </summary>
        private const Int32 FixedPayloadLength = sizeof(UInt32) +  //Result
                                                //Address, 
                                                //Address, 
                                                sizeof(UInt32); //Data Count

        private readonly SubscriptionResult _result;
        private readonly IDataElementAddress _startAddress;
        private readonly IDataElementAddress _endAddress;
        private readonly List<IDataElement> _values;

        internal SubscribeChildrenRangeResponse(
                            SubscriptionResult result,
                            IDataElementAddress startAddress,
                            IDataElementAddress endAddress,                        
                            List<IDataElement> values) 
            : base(CalculatePayloadLength(startAddress, endAddress, values))
        {
            int offset = PayloadOffset;

            _result = result;
            _startAddress = startAddress;
            _endAddress = endAddress;
            _values = values;
           
            Helpers.WriteBytes((UInt32)_result, Data, ref offset);
            DataElementAddress.ToBinary(_startAddress, Data, ref offset);
            DataElementAddress.ToBinary(_endAddress, Data, ref offset);

            // Null values are sent as a zero count with no entries. This matches
            // CalculatePayloadLength, which adds nothing for null.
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

        internal SubscribeChildrenRangeResponse(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;

            _result = (SubscriptionResult)Helpers.ReadBytesUInt32(Data, ref offset);
            _startAddress = new DataElementAddress(Data, ref offset);
            _endAddress = new DataElementAddress(Data, ref offset);

            UInt32 rawCount = Helpers.ReadBytesUInt32(Data, ref offset);

            // A count beyond the remaining bytes throws before the list is allocated.
            if (rawCount > (UInt32)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }

            int count = (Int32)rawCount;

            _values = new List<IDataElement>(count);

            for(int i = 0; i < count; i++)
            {
                _values.Add(new DataElement(Data, ref offset));
            }
        }

        private static Int32 CalculatePayloadLength(
                                IDataElementAddress startAddress, 
                                IDataElementAddress endAddress,
                                IEnumerable<IDataElement> values)
        {
            Int32 length = FixedPayloadLength;

            length += DataElementAddress.GetBinaryLength(startAddress);
            length += DataElementAddress.GetBinaryLength(endAddress);

            if (values != null)
            {
                foreach (IDataElement value in values)
                {
                    length += DataElement.GetBinaryLength(value);
                }
            }
            return length;
        }

        internal static Int32 CalculateMessageLength(
                                    IDataElementAddress startAddress, 
                                    IDataElementAddress endAddress,
                                    IEnumerable<IDataElement> values) 
        {
            return BaseFragmentMessage.HeaderLength + CalculatePayloadLength(startAddress, endAddress, values);
        }

        internal override MessageType MessageType 
        { 
            get { return MessageType.SubscribeChildrenRangeResponse; }
        }

        /// <summary>
        /// Wraps the list without copying, so the caller cannot modify it but sees the same
        /// elements.
        /// </summary>
        internal ReadOnlyCollection<IDataElement> Values
        {
            get { return new ReadOnlyCollection<IDataElement>(_values); }
        }

        internal void CheckErrors()
        {
            // The range check comes first, so an invalid start/end pair throws
            // InvalidDataElementRangeException even when the result code is Success.
            if (!DataElementRange.IsValidRange(_startAddress, _endAddress))
            {
                throw new InvalidDataElementRangeException(_startAddress, _endAddress);
            }

            // InvalidRange and NotSupported throw, and Success returns. Any other code throws
            // InvalidMessageException.
            switch (_result)
            {
                case SubscriptionResult.InvalidRange:
                    throw new InvalidDataElementRangeException(_startAddress, _endAddress);

                case SubscriptionResult.NotSupported:
                    throw new FeatureNotSupportedException();

                case SubscriptionResult.Success:
                    return;
                default:
                    throw new InvalidMessageException();

            }
        }
    }
}
