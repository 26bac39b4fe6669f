// Stands in for Xamarin.Essentials.DeviceInfo off the phone: the device's name is this machine's name.
using System;

namespace Xamarin.Essentials
{
    public static class DeviceInfo
    {
        public static string Name => Environment.MachineName;
    }
}
