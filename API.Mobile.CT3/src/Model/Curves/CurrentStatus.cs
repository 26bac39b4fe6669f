/*
 * Four status values, numbered by position from Stop 0 to Recalibration 3.
 */
namespace API.Mobile.CT3.Model.Curves
{
    public enum CurrentStatus
    {
        Stop,
        Positioning,
        Manual,
        Recalibration
    };
}
