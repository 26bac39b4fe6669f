using System.Globalization;

namespace API.Mobile.CT3
{
    /// <summary>
    /// The phone's current UI culture, which Localize gets through DependencyService.
    /// </summary>
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
    }
}
