/*
 * Unit kinds, numbered by position: PulseFactor 0, Weight 1, Volume 2.
 */
namespace API.Mobile.CT3.Model.History
{
    public enum ProductionHistoryUnitType
    {
        PulseFactor,
        Weight,
        Volume
    };
}
