// The phone host: stands in for the phone (Android's MainActivity) and its Xamarin.Forms renderer, which these machines
// do not have. It starts the app (001) on a headless Xamarin.Forms platform, prints each screen as text and reads
// typed touches from standard input; "show" prints the screen, an unknown command the list of commands.
// Start: dotnet run --project stubs/PhoneHost (settings from the environment: see AppStart.cs and the README).
using System;

namespace PhoneHost
{
    public static class Program
    {
        public static int Main()
        {
            Phone.Start(AppStart.Create, Console.Out).Serve(Console.In);
            return 0;
        }
    }
}
