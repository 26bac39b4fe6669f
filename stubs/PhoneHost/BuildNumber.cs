// Stands in for 002's BuildNumber_Android (ProtoType.IGetBuildNumber), which asks Android's package manager for the
// app's version name: off the phone, the version is the one the app's own assembly was built with.
using ProtoType;
using Xamarin.Forms;

namespace PhoneHost
{
    public sealed class BuildNumber : IGetBuildNumber
    {
        public string GetBuildNumber() => Application.Current.GetType().Assembly.GetName().Version.ToString();
    }
}
