namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// The addresses from StartAddress to EndAddress.
    /// </summary>
    public interface IDataElementRange
    {
        IDataElementAddress StartAddress { get; }
        IDataElementAddress EndAddress { get; }
    }
}
