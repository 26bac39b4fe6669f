// Part of the phone host (stands in for the phone and its renderer): the one place that knows the app (001). It does
// what MainActivity does with it on the phone — the DependencyService implementations the phone gives (002's, and
// stand-ins for the Android-only ones), the settings that point the app at this machine, and new App().
using System;
using API.Mobile.CT3;
using API.Mobile.CT3.Droid;
using PortableLibraries;
using ProtoType;
using Xamarin.Forms;

namespace PhoneHost
{
    public static class AppStart
    {
        /// <summary>
        /// The settings, each from its environment variable when that is set (the app keeps its own default otherwise):
        /// CT3_AUTH_SERVER_URL (the authentication server), CT3_RELAY_HOST and CT3_RELAY_PORT (the relay server),
        /// CT3_LOCATE_ADDRESS and CT3_LOCATE_PORT (where the UDP locate request goes), CT3_GATEWAY_ADDRESS and
        /// CT3_GATEWAY_PORT (the gateway address shown on the sign-in screen, and its FACP port).
        /// </summary>
        static void Settings()
        {
            Set("CT3_AUTH_SERVER_URL", value => AuthServerData.ServerUrl = value);
            Set("CT3_RELAY_HOST", value => ConnectionManager.RelayHost = value);
            Set("CT3_RELAY_PORT", value => ConnectionManager.RelayPort = int.Parse(value));
            Set("CT3_LOCATE_ADDRESS", value => UdpLocateClient_Android.LocateAddress = value);
            Set("CT3_LOCATE_PORT", value => UdpLocateClient_Android.LocatePort = int.Parse(value));
            Set("CT3_GATEWAY_ADDRESS", value => App.GatewayAddress = value);
            Set("CT3_GATEWAY_PORT", value => App.Port = int.Parse(value));
        }

        static void Set(string variable, Action<string> set)
        {
            var value = Environment.GetEnvironmentVariable(variable);
            if (!string.IsNullOrEmpty(value))
                set(value);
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
