/*
 * Event data for a request for the data elements between a start and an end address, both fixed at
 * construction. Unlike the child-range variant it carries no recursive flag, and its Response
 * holds values only.
 */
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class GetDataElementRangeEventArgs : EventArgs
    {
        private readonly IDataElementAddress _startAddress;
        private readonly IDataElementAddress _endAddress;
        private readonly GetDataElementRangeResponse _response = new GetDataElementRangeResponse();

        internal GetDataElementRangeEventArgs(IDataElementAddress startAddress, IDataElementAddress endAddress)
        {
            _startAddress = startAddress;
            _endAddress = endAddress;
        }

        public IDataElementAddress StartAddress => _startAddress;
        public IDataElementAddress EndAddress => _endAddress;

        /// <summary>
        /// Always the same instance, so values a handler assigns can be read back by the code that
        /// raised the event.
        /// </summary>
        public GetDataElementRangeResponse Response => _response;
    }
}
