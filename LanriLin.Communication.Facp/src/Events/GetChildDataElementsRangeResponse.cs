/*
 * Output slot for a child-range request: a handler sets Values to the elements found and Result to
 * the retrieval status. Values stays null until assigned.
 */
using LanriLin.Communication.Facp.Messages;
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Events
{
    public class GetChildDataElementsRangeResponse
    {
        private DataRetrievalResult _result;
        private ICollection<IDataElement> _values;

        internal GetChildDataElementsRangeResponse()
        {
        }

        public ICollection<IDataElement> Values { get => _values; set => _values = value; }
        public DataRetrievalResult Result { get => _result; set => _result = value; }
    }
}
