/*
 * Event data for reading metadata of several data elements by address. Handlers get a read-only
 * view of the addresses and answer by setting Values on the Response these args own.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp.Events
{
    public class GetDataElementsMetaDataEventArgs : EventArgs
    {
        private readonly List<IDataElementAddress> _addresses;
        private readonly GetDataElementsMetaDataResponse _response = new GetDataElementsMetaDataResponse();

        internal GetDataElementsMetaDataEventArgs(List<IDataElementAddress> addresses)
        {
            _addresses = addresses;
        }

        /// <summary>
        /// Each read wraps the stored list in a new read-only view without copying it, so handlers
        /// cannot add or remove addresses.
        /// </summary>
        public ReadOnlyCollection<IDataElementAddress> Addresses => new ReadOnlyCollection<IDataElementAddress>(_addresses);

        public GetDataElementsMetaDataResponse Response => _response;
    }
}
