using LanriLin.Communication.Facp.Messages;
using System;
using System.Linq;

namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// A callback delegate defined for supporting internal synchronization
    /// among multiple child <see cref="IDataElement" /> objects as they
    /// are processed from transaction messages.
    /// </summary>
    /// <param name="dataElement">
    /// The data element that caused the callback to occur.
    /// </param>
    /// <param name="firstItem">
    /// Whether or not the triggering data element was the first one to be
    /// processed.
    /// </param>
    /// <param name="lastItem">
    /// Whether or not the triggering data element was the last one in a
    /// sequence of children to be processed.
    /// </param>
    public delegate void DataElementChangeCallback(IDataElement dataElement, Boolean firstItem, Boolean lastItem);
}
