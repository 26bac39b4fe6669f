/*
 * Output slot for a range request; it has no result code, only Values, which stays null until a
 * handler assigns it.
 */
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Events
{
    public class GetDataElementRangeResponse
    {
        private ICollection<IDataElement> _values;

        internal GetDataElementRangeResponse()
        {
        }

        public ICollection<IDataElement> Values { get => _values; set => _values = value; }
    }
}
