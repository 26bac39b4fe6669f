/*
 * Describes a multi-level data element address as an indexed sequence of parts. It also exposes
 * the static comparisons of DataElementAddress as extension methods, so any implementation can be
 * compared without a cast.
 */
namespace LanriLin.Communication.Facp
{
    /// <summary>
    /// An address: its parts, most significant first.
    /// </summary>
    public interface IDataElementAddress
    {
        int Count { get; }
        int Length { get; }
        IDataElementAddressPart this[int index] { get; }
        DataElementAddress Add(IDataElementAddress address);
        int GetHashCode(int levelCount);
    }

    /// <summary>
    /// The comparisons of DataElementAddress, callable on any address.
    /// </summary>
    public static class DataElementAddressExtensions
    {
        /// <summary>
        /// Each overload passes its arguments unchanged to DataElementAddress, so the comparison
        /// rules, including what use0Index does, live there.
        /// </summary>
        public static bool AreEqual(this IDataElementAddress address1, IDataElementAddress address2, bool use0Index = false) { return DataElementAddress.AreEqual(address1, address2, use0Index); }
        public static bool AreEqual(this IDataElementAddress address1, IDataElementAddress address2, int startIndex, int count, bool use0Index = false) { return DataElementAddress.AreEqual(address1, address2, startIndex, count, use0Index); }
        public static bool IsBaseEqual(this IDataElementAddress address1, IDataElementAddress address2) { return DataElementAddress.IsBaseEqual(address1, address2); }
    }
}
