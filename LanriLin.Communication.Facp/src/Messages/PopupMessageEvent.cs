/*
 * Carries a 32-bit popup type followed by a length-prefixed byte block. The sending constructor
 * writes the type, the length and the bytes in that order. The parsing constructor reads them
 * back, checks the length against the bytes left, and copies the block into its own array.
 */
using System;


namespace LanriLin.Communication.Facp.Messages
{
    internal class PopupMessageEvent : BaseMessage
    {
        private const Int32 FixedPayloadLength = sizeof(UInt32) + //Type
                                                sizeof(UInt32); //Data Length

        readonly UInt32 _type;
        readonly Byte[] _data;

        /// <summary>
        /// data must be non-null, because both CalculatePayloadLength and the length write read
        /// data.Length.
        /// </summary>
        internal PopupMessageEvent(UInt32 type, Byte[] data) : base(CalculatePayloadLength(data))
        {
            int offset = PayloadOffset;
            _type = type;
            _data = data;

            Helpers.WriteBytes(_type, Data, ref offset);
            Helpers.WriteBytes((UInt32)_data.Length, Data, ref offset);
            Helpers.WriteBytes(_data, 0, _data.Length, Data, ref offset);
        }

        internal PopupMessageEvent(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;
            _type = Helpers.ReadBytesUInt32(Data, ref offset);
            UInt32 rawLength = Helpers.ReadBytesUInt32(Data, ref offset);

            // A length beyond the remaining payload throws before the array is allocated, so the
            // allocation is bounded by the size of the received payload.
            if (rawLength > (UInt32)(Data.Length - offset))
            {
                throw new InvalidMessageException();
            }

            Int32 dataLength = (Int32)rawLength;
            _data = new Byte[dataLength];

            Helpers.ReadBytes(Data, ref offset, _data, 0, dataLength);
        }

        private static Int32 CalculatePayloadLength(Byte[] data)
        {
            return FixedPayloadLength + data.Length;
        }


        internal override MessageType MessageType
        {
            get { return MessageType.PopupMessageEvent; }
        }

        internal UInt32 PopupType
        {
            get { return _type; }
        }

        internal Byte[] PopupData
        {
            get { return _data; }
        }
    }
}
