/*
 * Carries a 32-bit filter and a length-prefixed block of restore data. The sending constructor
 * copies dataSize bytes from the caller's buffer, starting at dataOffset, into Data. The parsing
 * constructor only validates the declared size and leaves the bytes in Data, and GetData copies
 * them out when asked.
 */
using System;


namespace LanriLin.Communication.Facp.Messages
{
    internal class RestoreRequest : BaseFragmentMessage
    {
        private const Int32 FixedPayloadLength = sizeof(UInt32) + //Filter
                                                sizeof(UInt32); //Data Length

        public const int HeaderLength = 24;

        private readonly UInt32 _filter;
        private readonly Int32 _dataSize;

        internal RestoreRequest(UInt32 filter, Int32 dataSize, byte[] buffer, Int32 dataOffset)
            : base(CalculatePayloadLength(dataSize))
        {
            int offset = PayloadOffset;

            _filter = filter;
            _dataSize = dataSize;

            Helpers.WriteBytes(_filter, Data, ref offset);
            Helpers.WriteBytes((UInt32)_dataSize, Data, ref offset);
            // Copies the caller's bytes after the two fixed fields. The payload was sized for
            // exactly dataSize of them.
            Helpers.WriteBytes(buffer, dataOffset, dataSize, Data, ref offset);
        }

        internal RestoreRequest(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;

            _filter = Helpers.ReadBytesUInt32(Data, ref offset);
            UInt32 rawSize = Helpers.ReadBytesUInt32(Data, ref offset);

            // Checks the declared size against the remaining bytes so that the later BlockCopy in
            // GetData stays inside Data.
            if (rawSize > (UInt32)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }

            _dataSize = (Int32)rawSize;
        }

        private static int CalculatePayloadLength(Int32 dataSize)
        {
            return FixedPayloadLength + dataSize;
        }

 
        internal override MessageType MessageType
        {
            get { return MessageType.RestoreRequest; }
        }
        /// <summary>
        /// Returns a new array on each call. The block starts right after the filter and size
        /// fields, at PayloadOffset + 8.
        /// </summary>
        internal byte[] GetData()
        {
            byte[] data = new byte[_dataSize];
            Int32 offset = PayloadOffset + FixedPayloadLength;
            Buffer.BlockCopy(Data, offset, data, 0, _dataSize);

            return data;
        }

        internal UInt32 Filter
        {
            get { return _filter; }
        }
    }
}
