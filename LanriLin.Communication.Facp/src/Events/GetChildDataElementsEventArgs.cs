/*
 * Event data for a request for the data elements under one address. The recursive flag, fixed at
 * construction, tells the handler whether to go deeper than direct children. The handler returns
 * elements and a result code through the Response object, which is the same instance on every
 * read.
 */
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class GetChildDataElementsEventArgs : EventArgs
    {
        private readonly IDataElementAddress _address;
        private readonly bool _recursive;
        private readonly GetChildDataElementsResponse _response = new GetChildDataElementsResponse();

        internal GetChildDataElementsEventArgs(IDataElementAddress address, bool recursive)
        {
            _address = address;
            _recursive = recursive;
        }

        public IDataElementAddress Address => _address;
        public bool Recursive => _recursive;

        public GetChildDataElementsResponse Response => _response;
    }
}
