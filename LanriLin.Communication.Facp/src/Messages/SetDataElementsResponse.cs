/*
 * Carries the per-element outcomes of a set request: a count, then for each entry a 32-bit result
 * followed by the element address. The sending constructor writes the entries in enumeration
 * order, and the parsing constructor decodes each one through DataStorageResponse. CheckErrors
 * walks the decoded entries and throws at the first failure, so the order of the entries decides
 * which error is reported.
 */
using System;
using System.Collections.Generic;


namespace LanriLin.Communication.Facp.Messages
{
    internal class SetDataElementsResponse : BaseFragmentMessage
    {
        private readonly IEnumerable<DataStorageResponse> _responses;

        private const Int32 FixedPayloadLength = sizeof(UInt32); //Response Count     

        internal SetDataElementsResponse(IEnumerable<DataStorageResponse> responses)
            : base(CalculatePayloadLength(responses))
        {
            int offset = PayloadOffset;

            _responses = responses;

            // responses must be non-null; CalculatePayloadLength has already enumerated it during
            // the base call.
            Helpers.WriteBytes(Helpers.GetCollectionCount(_responses), Data, ref offset);

            foreach (DataStorageResponse response in _responses)
            {
                // Each entry is written as the result code first and then the address.
                Helpers.WriteBytes((UInt32)response.Result, Data, ref offset); 
                DataElementAddress.ToBinary(response.Address, Data, ref offset);
            }
        }

        internal SetDataElementsResponse(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;

            UInt32 count = Helpers.ReadBytesUInt32(Data, ref offset);

            // Rejects a count larger than the bytes left before the list capacity is allocated.
            if (count > (UInt32)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }

            List<DataStorageResponse> responses = new List<DataStorageResponse>((Int32)count);

            for (UInt32 i = 0; i < count; i++)
            {
                responses.Add(new DataStorageResponse(Data, ref offset));
            }

            _responses = responses;
        }

        private static Int32 CalculatePayloadLength(IEnumerable<DataStorageResponse> responses)
        {
            Int32 length = FixedPayloadLength;

            foreach(DataStorageResponse response in responses)
            {
                length += DataStorageResponse.GetBinaryLength(response);
            }

            return length;
        }

        internal static Int32 CalculateMessageLength(IEnumerable<DataStorageResponse> responses)
        {
            return BaseFragmentMessage.HeaderLength + CalculatePayloadLength(responses);
        }

        internal override MessageType MessageType
        {
            get { return MessageType.SetDataElementsResponse; }
        }

        /// <summary>
        /// NotProcessed is treated like Success and skipped. InvalidDataElement throws with that
        /// entry's address, UnknownTransaction throws, and any other code throws
        /// InvalidMessageException. For example, entries [Success, InvalidDataElement,
        /// UnknownTransaction] raise the InvalidDataElement error.
        /// </summary>
        internal void CheckErrors()
        {
            foreach (DataStorageResponse response in _responses)
            {
                switch (response.Result)
                {
                    case DataStorageResult.InvalidDataElement:
                        throw new InvalidDataElementException(response.Address);

                    case DataStorageResult.UnknownTransaction:
                        throw new UnknownTransactionException();

                    case DataStorageResult.Success:
                    case DataStorageResult.NotProcessed:
                        break;

                    default:
                        throw new InvalidMessageException();
                }
            }
        }

    }
}
