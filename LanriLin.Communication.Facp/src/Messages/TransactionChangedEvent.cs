/*
 * Carries a type, an id and a transaction state as three 4-byte fields, which is why
 * FixedPayloadLength is 12. The building constructor writes them in that order from PayloadOffset.
 * The reading constructor must read them in the same order or the fields would swap. The three
 * properties return the stored values.
 */
using System;

namespace LanriLin.Communication.Facp.Messages
{
    internal class TransactionChangedEvent : BaseMessage
    {
        private const int FixedPayloadLength = 12;

        private readonly uint _type;
        private readonly uint _id;
        private readonly TransactionState _state;

        /// <summary>
        /// Constructor for building the event message (by agent).
        /// </summary>
        internal TransactionChangedEvent(uint type, uint id, TransactionState state) :
            base(FixedPayloadLength)
        {
            int offset = PayloadOffset;

            _type = type;
            _id = id;
            _state = state;

            Helpers.WriteBytes(_type, Data, ref offset);
            Helpers.WriteBytes(_id, Data, ref offset);
            Helpers.WriteBytes((uint)_state, Data, ref offset);
        }

        /// <summary>
        /// Constructor for reading a message that was built from a byte buffer (by client).
        /// </summary>
        internal TransactionChangedEvent(RingBuffer buffer) :
            base(buffer)
        {
            int offset = PayloadOffset;

            _type = Helpers.ReadBytesUInt32(Data, ref offset);
            _id = Helpers.ReadBytesUInt32(Data, ref offset);
            // The state is cast straight from the wire value, so a value with no named
            // TransactionState member is kept rather than rejected.
            _state = (TransactionState)Helpers.ReadBytesUInt32(Data, ref offset);
        }

        internal override MessageType MessageType
        {
            get
            {
                return Messages.MessageType.TransactionChangedEvent;
            }
        }

        internal uint Type
        {
            get
            {
                return _type;
            }
        }

        internal uint Id
        {
            get
            {
                return _id;
            }
        }

        internal TransactionState State
        {
            get
            {
                return _state;
            }
        }
    }
}
