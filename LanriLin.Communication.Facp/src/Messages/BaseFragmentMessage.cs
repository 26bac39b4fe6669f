namespace LanriLin.Communication.Facp.Messages
{
    /// <summary>
    /// A base class for messages which contain a payload fragment.
    /// </summary>
    internal abstract class BaseFragmentMessage
        : BaseMessage
    {
        /// <summary>
        /// The length of the message header
        /// </summary>
        protected new const int HeaderLength = 16;

        /// <summary>
        /// The fragment word sits right after the base header, which gives the 16-byte HeaderLength
        /// above. Bit 31 marks the last fragment and bits 0 to 30 hold the index.
        /// </summary>
        private const int PayloadLength = 4;
        private const uint FragmentIndexMask = 0x7fffffff;
        private const uint LastFragmentFlag = 0x80000000;

        /// <summary>
        /// Initializes a new instance of the BaseFragmentMessage class with the given payload length.
        /// </summary>
        internal BaseFragmentMessage(
            int payloadLength)
            : base(payloadLength + PayloadLength)
        {
            // A new message starts as fragment 0 with the last-fragment flag set, i.e. a
            // single-fragment message, until a sender changes it.
            int dataIndex = PayloadOffset;
            Helpers.WriteBytes(
                LastFragmentFlag,
                Data,
                ref dataIndex);

            // Moves the payload start past the fragment word so subclasses write from offset 16.
            PayloadOffset += 4;
        }

        /// <summary>
        /// Initializes a new instance of the BaseFragmentMessage class from an existing buffer.
        /// </summary>
        internal BaseFragmentMessage(
            RingBuffer buffer)
            : base(buffer)
        {
            // Received messages already contain the word, so only the offset is moved; the word is
            // read on demand.
            PayloadOffset += 4;
        }

        /// <summary>
        /// The index of this fragment.
        /// </summary>
        public uint FragmentIndex
        {
            get
            {
                int dataIndex = PayloadOffset - 4;
                return Helpers.ReadBytesUInt32(Data, ref dataIndex) & FragmentIndexMask;
            }
            set
            {
                int dataIndex = PayloadOffset - 4;
                uint original = Helpers.ReadBytesUInt32(Data, ref dataIndex);
                if ((original & FragmentIndexMask) != value)
                {
                    dataIndex = PayloadOffset - 4;
                    // Bit 31 of value is dropped and the last-fragment flag is kept. For example,
                    // setting 5 on a word of 0x80000000 gives 0x80000005.
                    Helpers.WriteBytes((original & LastFragmentFlag) | (value & FragmentIndexMask), Data, ref dataIndex);
                }
            }
        }

        /// <summary>
        /// True if the current fragment is the last fragment; false otherwise.
        /// </summary>
        public bool IsLastFragment
        {
            get
            {
                int dataIndex = PayloadOffset - 4;
                return (Helpers.ReadBytesUInt32(Data, ref dataIndex) & LastFragmentFlag) == LastFragmentFlag;
            }
            set
            {
                int dataIndex = PayloadOffset - 4;
                uint original = Helpers.ReadBytesUInt32(Data, ref dataIndex);
                if ((((original & LastFragmentFlag) == LastFragmentFlag) != value))
                {
                    if (value)
                    {
                        original |= LastFragmentFlag;
                    }
                    else
                    {
                        // Clearing the flag keeps the index bits intact.
                        original &= FragmentIndexMask;
                    }

                    dataIndex = PayloadOffset - 4;
                    Helpers.WriteBytes(original, Data, ref dataIndex);
                }
            }
        }
    }
}
