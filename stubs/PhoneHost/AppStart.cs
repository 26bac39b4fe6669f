// Part of the phone host (stands in for the phone and its renderer): the one place that knows the app (001). It does
// what MainActivity does with it on the phone — the DependencyService implementations the phone gives (002's, and
// stand-ins for the Android-only ones), the settings that point the app at this machine, and new App().
using System;
using API.Mobile.CT3;
using API.Mobile.CT3.Droid;
using API.Mobile.CT3.Model;
using PortableLibraries;
using ProtoType;
using Xamarin.Forms;

namespace PhoneHost
{
    public static class AppStart
    {
        /// <summary>
        /// The settings that point the app at this machine, each from its environment variable, else at the stand-in on
        /// loopback (so that no run reaches the app's own fixed hosts): CT3_AUTH_SERVER_URL (the authentication server),
        /// CT3_RELAY_HOST and CT3_RELAY_PORT (the relay server), CT3_LOCATE_ADDRESS and CT3_LOCATE_PORT (where the UDP
        /// locate request goes), CT3_GATEWAY_ADDRESS and CT3_GATEWAY_PORT (the gateway address shown on the sign-in
        /// screen, and its FACP port).
        /// </summary>
        static void Settings()
        {
            AuthServerData.ServerUrl = Setting("CT3_AUTH_SERVER_URL", "http://127.0.0.1:10035");
            ConnectionManager.RelayHost = Setting("CT3_RELAY_HOST", "127.0.0.1");
            ConnectionManager.RelayPort = int.Parse(Setting("CT3_RELAY_PORT", "10037"));
            UdpLocateClient_Android.LocateAddress = Setting("CT3_LOCATE_ADDRESS", "127.0.0.1");
            UdpLocateClient_Android.LocatePort = int.Parse(Setting("CT3_LOCATE_PORT", "58080"));
            App.GatewayAddress = Setting("CT3_GATEWAY_ADDRESS", "127.0.0.1");
            App.Port = int.Parse(Setting("CT3_GATEWAY_PORT", "10034"));
        }

        static string Setting(string variable, string standIn)
        {
            var value = Environment.GetEnvironmentVariable(variable);
            return string.IsNullOrEmpty(value) ? standIn : value;
        }

        public static Application Create()
        {
            Settings();
            DependencyService.Register<IAlgorithmProvider, AlgorithmProvider_Android>();
            DependencyService.Register<IUdpLocateClient, UdpLocateClient_Android>();
            DependencyService.Register<IGetBuildNumber, BuildNumber>();
            DependencyService.Register<ILogger, DeviceLog>();
            DependencyService.Register<INotification, Toast>();
            return new App();
        }
    }
}
