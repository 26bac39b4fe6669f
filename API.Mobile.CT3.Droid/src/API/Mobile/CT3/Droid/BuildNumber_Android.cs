/*
 * Reports the app's version name, read from its own package info through the application context,
 * as the build number.
 */
using ProtoType;
using Android.App;
using Android.Content.PM;

namespace API.Mobile.CT3.Droid
{
   public class BuildNumber_Android : IGetBuildNumber
    {
        public string GetBuildNumber()
        {
            var context = Application.Context;
            var packageManager = context.PackageManager;
            var packageInfo = packageManager.GetPackageInfo(context.PackageName, 0);
            return packageInfo.VersionName;
        }
    }
}
