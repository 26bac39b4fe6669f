/*
 * Declares an empty internal class with no members or behaviour.
 */
namespace API.Mobile.CT3.Model.Clocks
{
    class ClocksCarouselItemBase
    {
    }
}
