/*
 * Holds a handler's answer to a multi-element read; Values stays null until a handler assigns it.
 */
using LanriLin.Communication.Facp.Messages;
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Events
{
    public class GetDataElementsResponse
    {
        private ICollection<DataElementResponse> _values;

        internal GetDataElementsResponse()
        {
        }

        public ICollection<DataElementResponse> Values { get => _values; set => _values = value; }
    }
}
