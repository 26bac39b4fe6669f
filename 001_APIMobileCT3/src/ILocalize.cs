using System.Globalization;

namespace API.Mobile.CT3
{
    /// <summary>
    /// The phone's language, given by the platform through DependencyService.
    /// </summary>
    public interface ILocalize
    {
        CultureInfo GetCurrentCultureInfo();
    }
}
