/*
 * Event data for reading the values of several data elements by address. The handler sees the
 * requested addresses only as a read-only view and answers by filling Values on the Response
 * object these args own.
 */
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Events
{
    public class GetDataElementsEventArgs : EventArgs
    {
        private readonly List<IDataElementAddress> _addresses;
        private readonly GetDataElementsResponse _response = new GetDataElementsResponse();

        internal GetDataElementsEventArgs(List<IDataElementAddress> addresses)
        {
            _addresses = addresses;
        }

        /// <summary>
        /// Each read builds a new read-only wrapper over the stored list instead of copying it, so
        /// handlers cannot change the list, but later changes to it still show through.
        /// </summary>
        public ReadOnlyCollection<IDataElementAddress> Addresses => new ReadOnlyCollection<IDataElementAddress>(_addresses);

        public GetDataElementsResponse Response => _response;
    }
}
