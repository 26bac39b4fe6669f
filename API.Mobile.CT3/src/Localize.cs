using System.Globalization;
using System.Reflection;
using System.Resources;
using System.Text;
using Xamarin.Forms;

namespace API.Mobile.CT3
{
    public class Localize
    {
        // Get the culture info at launch, and only re-do it if the platform tells us to - otherwise don't waste time querying it
        private static readonly CultureInfo ci;

        static Localize()
        {
            ci = DependencyService.Get<ILocalize>().GetCurrentCultureInfo();
        }

        public static string GetString(string key, string comment)
        {
            ResourceManager resmgr = new ResourceManager("API.Mobile.CT3.Resx.AppResources", typeof(Localize).GetTypeInfo().Assembly);
            return resmgr.GetString(key, ci);
        }

    }
}
