/*
 * Parses or builds one storage reply entry of a 4-byte result followed by an element address. The
 * parsing constructor moves the shared offset past both parts, so consecutive entries read in
 * sequence. GetBinaryLength sizes the entry for writing.
 */
namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// One entry of a SetDataElements reply: the result, then the address.
    /// </summary>
    public class DataStorageResponse
    {
        private readonly LanriLin.Communication.Facp.Messages.DataStorageResult _result;
        private readonly IDataElementAddress _address;

        internal DataStorageResponse(
            byte[] buffer,
            ref int offset)
        {
            // Read before the address because the result comes first on the wire; offset ends 4
            // bytes later.
            _result = (LanriLin.Communication.Facp.Messages.DataStorageResult)Helpers.ReadBytesUInt32(
                buffer,
                ref offset);
            _address = new DataElementAddress(
                buffer,
                ref offset);
        }

        public DataStorageResponse(
            LanriLin.Communication.Facp.Messages.DataStorageResult result,
            IDataElementAddress address)
        {
            _result = result;
            _address = address;
        }

        internal static int GetBinaryLength(
            DataStorageResponse response)
        {
            // An address of 8 bytes, for example, gives an entry of 4 + 8 = 12 bytes.
            return 4 + DataElementAddress.GetBinaryLength(
                response.Address);
        }

        public LanriLin.Communication.Facp.Messages.DataStorageResult Result
        {
            get
            {
                return _result;
            }
        }

        public IDataElementAddress Address
        {
            get
            {
                return _address;
            }
        }
    }
}
