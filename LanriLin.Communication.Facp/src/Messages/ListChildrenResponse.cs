/*
 * Encodes and decodes the reply to a list-children query. The payload holds a container address, a
 * result code, a count, and then that many child addresses. The sending constructor sizes the
 * payload with CalculatePayloadLength, which the base call needs before the constructor body runs,
 * and then writes the fields into Data starting at PayloadOffset. The parsing constructor gets the
 * received bytes through the base class and reads the same fields back in the same order.
 * CheckErrors turns the decoded result code into an exception, or returns on success.
 */
using System;
using System.Collections.Generic;


namespace LanriLin.Communication.Facp.Messages
{
    internal class ListChildrenResponse : BaseFragmentMessage
    {
        /// <summary>
        /// Covers the two fixed 32-bit fields, the result and the child count. The container and
        /// child addresses vary in size and are added in CalculatePayloadLength.
        /// </summary>
        private const int FixedPayloadLength = sizeof(UInt32) + //Container address, element count
                                                sizeof(UInt32); //Result

        private IDataElementAddress _containerAddress;
        private EnumerationResult _result;
        private IEnumerable<IDataElementAddress> _children;

        internal ListChildrenResponse(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;
            _containerAddress = new DataElementAddress(Data, ref offset);
            _result = (EnumerationResult)Helpers.ReadBytesUInt32(Data, ref offset);
            
            UInt32 elementCount = Helpers.ReadBytesUInt32(Data, ref offset);

            // Rejects a count larger than the bytes left after the count field, before any list is
            // allocated. For example, with 10 bytes left a count of 11 throws. A count that passes
            // does not exceed the remaining byte count, so it stays within Int32 range for the
            // cast below.
            if (elementCount > (UInt32)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }

            Int32 childrenCount = (Int32)elementCount;

            List<IDataElementAddress> children = new List<IDataElementAddress>(childrenCount);

            for(Int32 i = 0; i < childrenCount; i++)
            {
                children.Add(new DataElementAddress(Data, ref offset));
            }

            _children = children;
        }

        internal ListChildrenResponse(EnumerationResult result, IDataElementAddress containerAddress, IEnumerable<IDataElementAddress> children) 
            : base(CalculatePayloadLength(containerAddress, children))
        {
            int offset = PayloadOffset;

            _result = result;
            _containerAddress = containerAddress;
            _children = children;

            // The field order here (address, result, count, children) must match the parsing
            // constructor, which reads them back in the same sequence.
            DataElementAddress.ToBinary(_containerAddress, Data, ref offset);
            Helpers.WriteBytes((UInt32)_result, Data, ref offset);

            // A null children collection is sent as a count of zero with no entries. This matches
            // CalculatePayloadLength, which adds nothing for null.
            if (_children != null)
            {
                Helpers.WriteBytes(Helpers.GetCollectionCount(_children), Data, ref offset);

                foreach(IDataElementAddress child in _children)
                {
                    DataElementAddress.ToBinary(child, Data, ref offset);
                }
            }
            else
            {
                Helpers.WriteBytes((UInt32)0, Data, ref offset);
            }
        }

        /// <summary>
        /// Static because it runs inside the base constructor call, before any instance state
        /// exists. It adds the encoded size of the container address and of each child to the 8
        /// fixed bytes.
        /// </summary>
        private static Int32 CalculatePayloadLength(IDataElementAddress containerAddress, IEnumerable<IDataElementAddress> children)
        {
            Int32 length = FixedPayloadLength;

            length += DataElementAddress.GetBinaryLength(containerAddress);

            if (children != null)
            {
                foreach (IDataElementAddress child in children)
                {
                    length += DataElementAddress.GetBinaryLength(child);
                }
            }

            return length;
        }

        /// <summary>
        /// Gives the total size including the fragment header, so callers can know the encoded size
        /// without building the message.
        /// </summary>
        internal static Int32 CalculateMessageLength(IDataElementAddress containerAddress, IEnumerable<IDataElementAddress> children)
        { 
            return BaseFragmentMessage.HeaderLength + CalculatePayloadLength(containerAddress, children);
        }

        internal override MessageType MessageType 
        {
            get { return MessageType.ListChildrenResponse; }
        }

        internal IDataElementAddress ContainerAddress
        {
            get { return _containerAddress; }
        }

        internal IEnumerable<IDataElementAddress> Children
        {
            get { return _children; }
        }

        /// <summary>
        /// Success returns normally. NoContainer and InvalidDataElement throw exceptions that carry
        /// the container address. Any other code, including values outside the enum, throws
        /// InvalidMessageException.
        /// </summary>
        internal void CheckErrors()
        {
            switch (_result)
            {
                case EnumerationResult.NoContainer:
                    throw new InvalidContainerException(_containerAddress);
                case EnumerationResult.InvalidDataElement:
                    throw new InvalidDataElementException(_containerAddress);
                case EnumerationResult.Success:
                    return;

                default:
                    throw new InvalidMessageException();
            }
        }
    }
}
