namespace API.Mobile.CT3.Model.History
{
    /// <summary>
    /// The tab index a HistoryProductionCarouselItem is built with.
    /// </summary>
    public enum HistoryCarouselTabType
    {
        Day = 0,
        Week = 1
    }
}
