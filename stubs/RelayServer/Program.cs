// Stand-in for the relay server (messaging hub) that the app's RelayClient (003) connects to.
// Start: dotnet run --project stubs/RelayServer -- [--port 10037] [--gateway-port 10034] [--heartbeat-timeout 40]
using System;
using System.Threading;
using System.Threading.Tasks;

namespace Stubs.RelayServer
{
    public static class Program
    {
        public static async Task Main(string[] args)
        {
            var settings = RelaySettings.FromArguments(args);
            using (var relay = new Relay(settings))
            {
                relay.Start();
                Console.WriteLine($"Relay stand-in on 127.0.0.1:{relay.Port}; couples answer {settings.GatewayAddress}:{settings.GatewayPort}. Ctrl+C ends it.");
                await Task.Delay(Timeout.Infinite);
            }
        }
    }
}
