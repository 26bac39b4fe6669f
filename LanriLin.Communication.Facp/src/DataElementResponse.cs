/*
 * Parses or builds one reply entry of a 4-byte result followed by a data element. The parsing
 * constructor advances the caller's offset past both parts, so entries can be read back to back
 * from one buffer. GetBinaryLength gives the same total for writing.
 */
namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// One entry of a GetDataElements reply: the result, then the element.
    /// </summary>
    public class DataElementResponse
    {
        private readonly LanriLin.Communication.Facp.Messages.DataRetrievalResult _result;
        private readonly IDataElement _dataElement;

        internal DataElementResponse(
            byte[] buffer,
            ref int offset)
        {
            // Result is read first, matching the wire order; this moves offset 4 bytes forward, to
            // where the element begins.
            _result = (LanriLin.Communication.Facp.Messages.DataRetrievalResult)Helpers.ReadBytesUInt32(
                buffer,
                ref offset);
            _dataElement = new DataElement(
                buffer,
                ref offset);
        }

        internal static int GetBinaryLength(
            DataElementResponse response)
        {
            // For example, an element of 12 bytes makes the entry 4 + 12 = 16 bytes.
            return 4 + LanriLin.Communication.Facp.DataElement.GetBinaryLength(
                response.DataElement);
        }

        public DataElementResponse(
            LanriLin.Communication.Facp.Messages.DataRetrievalResult result,
            IDataElement dataElement)
        {
            _result = result;
            _dataElement = dataElement;
        }

        public LanriLin.Communication.Facp.Messages.DataRetrievalResult Result
        {
            get
            {
                return _result;
            }
        }

        public IDataElement DataElement
        {
            get
            {
                return _dataElement;
            }
        }
    }
}
