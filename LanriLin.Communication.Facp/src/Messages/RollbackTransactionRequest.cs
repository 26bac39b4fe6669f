/*
 * Asks for a transaction to be rolled back. The payload is just the 32-bit transaction id, written
 * by one constructor and read back from PayloadOffset by the other.
 */
using System;


namespace LanriLin.Communication.Facp.Messages
{
    internal class RollbackTransactionRequest : BaseMessage
    {
        private const Int32 FixedPayloadLength = sizeof(UInt32); //Transaction Id

        private readonly UInt32 _id;

        /// <summary>
        /// The payload length is fixed, so the base is sized with the constant and no calculation
        /// step is needed.
        /// </summary>
        internal RollbackTransactionRequest(UInt32 id) : base(FixedPayloadLength)
        {
            int offset = PayloadOffset;
            _id = id;

            Helpers.WriteBytes(_id, Data, ref offset);
        }

        internal RollbackTransactionRequest(RingBuffer buffer) : base(buffer)
        {
            int offset = PayloadOffset;
            _id = Helpers.ReadBytesUInt32(Data, ref offset);
        }

        internal override MessageType MessageType
        {
            get { return MessageType.RollbackTransactionRequest; }
        }

        internal UInt32 Id
        {
            get { return _id; }
        }
    }
}
