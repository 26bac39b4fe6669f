/*
 * Event data for listing the addresses below a container, optionally recursively. The container
 * address and flag are fixed at construction. Handlers return the child addresses and an
 * enumeration status through the Response object, which is the same instance on every read.
 */
using System;

namespace LanriLin.Communication.Facp.Events
{
    public class ListChildrenEventArgs : EventArgs
    {
        private readonly IDataElementAddress _address;
        private readonly bool _recursive;

        private readonly ListChildrenResponse _response = new ListChildrenResponse();

        internal ListChildrenEventArgs(IDataElementAddress containerAddress, bool recursive)
        {
            _address = containerAddress;
            _recursive = recursive;
        }

        public IDataElementAddress Address => _address;
        public bool Recursive => _recursive;

        public ListChildrenResponse Response => _response;
    }
}
