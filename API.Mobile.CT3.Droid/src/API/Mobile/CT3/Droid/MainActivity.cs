/*
 * Launcher activity that starts the Xamarin.Forms app. It sets the layout resources and theme,
 * initializes Xamarin.Essentials and Forms, applies process-wide HTTP settings through
 * ServicePointManager and then loads the shared App. The lifecycle overrides only forward to the
 * base class.
 */
using Android.App;
using Android.Content.PM;
using Android.OS;
using Android.Runtime;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using System.Net;
using System.Net.Security;
using System.Security.Cryptography.X509Certificates;


namespace API.Mobile.CT3.Droid
{
    /// <summary>
    /// Rotation and screen-size changes are declared as handled, so Android does not recreate the
    /// activity for them.
    /// </summary>
    [Activity(Label = "LanriLin Mobile", Icon = "@mipmap/icon", Theme = "@style/splashscreen", MainLauncher = true, LaunchMode = LaunchMode.SingleInstance, ConfigurationChanges = ConfigChanges.ScreenSize | ConfigChanges.Orientation)]
    public class MainActivity : FormsAppCompatActivity
    {
        protected override void OnCreate(Bundle bundle)
        {
            // These must be assigned before base.OnCreate, which uses them to inflate the tab bar
            // and toolbar.
            TabLayoutResource = Resource.Layout.Tabbar;
            ToolbarResource = Resource.Layout.Toolbar;

            // Replaces the splash theme from the attribute before the base class builds the views,
            // so the splash theme shows only while launching.
            base.SetTheme(Resource.Style.AppTheme);


            base.OnCreate(bundle);

            Platform.Init(this, bundle);
            // Flags take effect only if set before Forms.Init.
            Forms.SetFlags("Visual_Experimental", "FastRenderers_Experimental", "CarouselView_Experimental");

            Forms.Init(this, bundle);

            // A timeout of zero stops ServicePointManager from reusing cached DNS results.
            ServicePointManager.DnsRefreshTimeout = 0;
            // The handler is added to any existing ones and accepts a server certificate only when
            // the platform reports no policy errors.
            ServicePointManager.ServerCertificateValidationCallback += (object s, X509Certificate cert, X509Chain chain, SslPolicyErrors sslPolicyErrors) => { return sslPolicyErrors == SslPolicyErrors.None; };
            // Permits TLS 1.0, 1.1 and 1.2 for outgoing connections.
            ServicePointManager.SecurityProtocol = SecurityProtocolType.Tls12 | SecurityProtocolType.Tls11 | SecurityProtocolType.Tls;

            LoadApplication(new App());
        }

        protected override void OnDestroy()
        {
            base.OnDestroy();
        }

        protected override void OnPause()
        {
            base.OnPause();
        }

        protected override void OnStop()
        {
            base.OnStop();
        }

        protected override void OnPostResume()
        {
            base.OnPostResume();
        }

        protected override void OnRestart()
        {
            base.OnRestart();
        }

        protected override void OnResume()
        {
            base.OnResume();
        }
    }
}
