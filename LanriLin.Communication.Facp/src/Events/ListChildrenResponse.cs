/*
 * Output slot for a list-children request: the handler sets Children to the addresses found and
 * Result to the enumeration status. Children stays null until assigned.
 */
using LanriLin.Communication.Facp.Messages;
using System.Collections.Generic;

namespace LanriLin.Communication.Facp.Events
{
    public class ListChildrenResponse
    {
        private ICollection<IDataElementAddress> _children;
        private EnumerationResult _result;

        internal ListChildrenResponse()
        {
        }

        public ICollection<IDataElementAddress> Children { get => _children; set => _children = value; }
        public EnumerationResult Result { get => _result; set => _result = value; }
    }
}
