/*
 * Enums for scale reading states and run-time output kinds. RunTimeTypes counts from TunnelFans at
 * 0 to Unknown at 11.
 */
namespace API.Mobile.CT3.Model.CurrentConditions
{
    public enum ScaleStatus
    {
        Moving,
        Stable,
        Bird
    }

    public enum RunTimeTypes : int
    {
        TunnelFans=0,
        ExhaustFans,
        StirFans,
        VarSpeed,
        Cool,
        CoolPad,
        HeatZones,
        Sprinkler,
        FeedLines,
        Generator,
        EggBelt,
        Unknown
    };
}
