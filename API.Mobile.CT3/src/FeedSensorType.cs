namespace API.Mobile.CT3
{
    /// <summary>
    /// The pages of the today's-feed carousel; the numbers are the Index values that
    /// CurrentConditionsTodaysFeedData gives its carousel items.
    /// </summary>
    public enum FeedSensorType
    {
        MechScale = 0,
        LoadCell = 1,
        LoadCellReadout = 2,
        DumpScale = 3
    }
}
