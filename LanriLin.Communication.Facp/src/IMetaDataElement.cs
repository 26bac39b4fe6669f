/*
 * Read-only meta data record holding an element address, a numeric type and a list of byte-array
 * values; the arrays themselves stay writable.
 */
using System;
using System.Collections.ObjectModel;

namespace LanriLin.Communication.Facp
{
    public interface IMetaDataElement
    {
        IDataElementAddress Address { get; }
        UInt32 Type { get; }
        ReadOnlyCollection<Byte[]> Values { get; }
    }
}
