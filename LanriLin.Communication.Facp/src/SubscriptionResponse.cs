/*
 * Pairs a subscription result code with the data element it concerns, either decoded from a byte
 * buffer or built in code. The binary form is a 4-byte result followed by the data element's own
 * encoding, and GetBinaryLength returns that combined size. A second public constructor takes a
 * data retrieval result instead and translates it into the matching subscription result.
 */
namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// For internal use only.
    /// </summary>
    public class SubscriptionResponse
    {
        private readonly LanriLin.Communication.Facp.Messages.SubscriptionResult _result;
        private readonly IDataElement _dataElement;

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="buffer"></param>
        /// <param name="offset"></param>
        internal SubscriptionResponse(
            byte[] buffer,
            ref int offset)
        {
            // Reads the result and advances offset past it; the DataElement constructor then
            // continues from there. offset therefore ends just after this entry, where the next
            // entry can be read.
            _result = (LanriLin.Communication.Facp.Messages.SubscriptionResult)Helpers.ReadBytesUInt32(
                buffer,
                ref offset);
            _dataElement = new DataElement(
                buffer,
                ref offset);
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="response"></param>
        internal static int GetBinaryLength(
            SubscriptionResponse response)
        {
            // 4 bytes for the result word plus the element's encoded length; an element that
            // encodes to 10 bytes gives 14.
            return 4 + LanriLin.Communication.Facp.DataElement.GetBinaryLength(
                response.DataElement);
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="dataElement"></param>
        public SubscriptionResponse(
            LanriLin.Communication.Facp.Messages.SubscriptionResult result,
            IDataElement dataElement)
        {
            _result = result;
            _dataElement = dataElement;
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        /// <param name="result"></param>
        /// <param name="dataElement"></param>
        public SubscriptionResponse(
            LanriLin.Communication.Facp.Messages.DataRetrievalResult result,
            IDataElement dataElement)
        {
            // Only Success, InvalidDataElement, NotSupported and HasNoData have counterparts. Any
            // other retrieval result throws ArgumentOutOfRangeException before either field is
            // assigned.
            switch (result)
            {
                default:
                    throw new System.ArgumentOutOfRangeException("result");
                case LanriLin.Communication.Facp.Messages.DataRetrievalResult.Success:
                    _result = LanriLin.Communication.Facp.Messages.SubscriptionResult.Success;
                    break;
                case LanriLin.Communication.Facp.Messages.DataRetrievalResult.InvalidDataElement:
                    _result = LanriLin.Communication.Facp.Messages.SubscriptionResult.InvalidDataElement;
                    break;
                case LanriLin.Communication.Facp.Messages.DataRetrievalResult.NotSupported:
                    _result = LanriLin.Communication.Facp.Messages.SubscriptionResult.NotSupported;
                    break;
                case LanriLin.Communication.Facp.Messages.DataRetrievalResult.HasNoData:
                    _result = LanriLin.Communication.Facp.Messages.SubscriptionResult.HasNoData;
                    break;
            }
            _dataElement = dataElement;
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal LanriLin.Communication.Facp.Messages.SubscriptionResult Result
        {
            get
            {
                return _result;
            }
        }

        /// <summary>
        /// For internal use only.
        /// </summary>
        internal IDataElement DataElement
        {
            get
            {
                return _dataElement;
            }
        }
    }
}
