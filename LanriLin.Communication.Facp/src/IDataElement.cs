namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// An address with its value bytes.
    /// </summary>
    public interface IDataElement
    {
        IDataElementAddress Address { get; }
        byte[] Value { get; set; }
    }
}
