namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// One level of an address: a data element identifier and its index.
    /// </summary>
    public interface IDataElementAddressPart
    {
        ushort Identifier { get; }
        ushort Index { get; set; }
    }
}
