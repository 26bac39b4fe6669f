namespace API.Mobile.CT3
{
    /// <summary>
    /// One row of a history list that HistorySorter can number: SortKey 1 is the newest entry.
    /// </summary>
    public interface IHistoryItem
    {
        uint SortKey { get; set; }
    }
}
