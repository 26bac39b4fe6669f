namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public class UnsubscriptionResponse
    {
        private readonly LanriLin.Communication.Facp.Messages.UnsubscriptionResult _result;
        private readonly IDataElementAddress _address;

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        internal UnsubscriptionResponse(
            byte[] buffer,
            ref int offset)
        {
            // The layout is a 4-byte result followed by the encoded address. The offset ends after
            // the address, so the next entry can be read from it.
            _result = (LanriLin.Communication.Facp.Messages.UnsubscriptionResult)Helpers.ReadBytesUInt32(
                buffer,
                ref offset);
            _address = new DataElementAddress(
                buffer,
                ref offset);
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="address"></param>
        public UnsubscriptionResponse(
            LanriLin.Communication.Facp.Messages.UnsubscriptionResult result,
            IDataElementAddress address)
        {
            _result = result;
            _address = address;
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="response"></param>
        internal static int GetBinaryLength(
            UnsubscriptionResponse response)
        {
            // This must stay in step with the buffer constructor: 4 bytes of result plus the
            // address's own encoded length.
            return 4 + DataElementAddress.GetBinaryLength(
                response.Address);
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal LanriLin.Communication.Facp.Messages.UnsubscriptionResult Result
        {
            get
            {
                return _result;
            }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal IDataElementAddress Address
        {
            get
            {
                return _address;
            }
        }
    }
}
