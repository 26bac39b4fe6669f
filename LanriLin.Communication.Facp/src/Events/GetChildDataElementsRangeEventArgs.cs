/*
 * Event data for a request for child data elements between two addresses, with a flag for
 * recursive lookup. All three inputs are fixed at construction. Handlers return their elements and
 * a result code through the one Response object these args own.
 */
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class GetChildDataElementsRangeEventArgs : EventArgs
    {
        private readonly IDataElementAddress _startAddress;
        private readonly IDataElementAddress _endAddress;
        private readonly bool _recursive;
        private readonly GetChildDataElementsRangeResponse _response = new GetChildDataElementsRangeResponse();

        /// <summary>
        /// Both bounds are stored exactly as passed, and nothing here checks their order or
        /// relation; interpreting the range is left to the handler.
        /// </summary>
        internal GetChildDataElementsRangeEventArgs(IDataElementAddress startAddress, IDataElementAddress endAddress, bool recursive)
        {
            _startAddress = startAddress;
            _endAddress = endAddress;
            _recursive = recursive;
        }

        public IDataElementAddress StartAddress => _startAddress;
        public IDataElementAddress EndAddress => _endAddress;
        public bool Recursive => _recursive;

        public GetChildDataElementsRangeResponse Response => _response;
    }
}
