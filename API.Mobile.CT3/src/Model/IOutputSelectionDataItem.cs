namespace API.Mobile.CT3.Model
{
    /// <summary>
    /// A row whose event drives a set of outputs, one bit per output (bit 0 is output 1).
    /// OutputsMask holds the outputs the controller has; setting OutputsEnabled sends the new set.
    /// </summary>
    public interface IOutputSelectionDataItem
    {
        ulong OutputsEnabled { get; set; }

        ulong OutputsMask { get; }
    }
}
