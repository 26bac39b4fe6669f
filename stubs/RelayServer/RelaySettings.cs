// Stand-in for the relay server (messaging hub): its settings, taken from the command line.
using System;
using System.Net;

namespace Stubs.RelayServer
{
    public class RelaySettings
    {
        /// <summary>The port the relay listens on, on 127.0.0.1 (0: any free port).</summary>
        public int Port { get; set; } = 10037;

        /// <summary>The gateway endpoint every CreateTurnCoupleRequest is answered with.</summary>
        public IPAddress GatewayAddress { get; set; } = IPAddress.Loopback;
        public int GatewayPort { get; set; } = 10034;

        /// <summary>A client from which nothing arrives for this long is dropped.</summary>
        public TimeSpan HeartbeatTimeout { get; set; } = TimeSpan.FromSeconds(40);

        /// <summary>
        /// --port N, --gateway-address A (loopback only), --gateway-port N, --heartbeat-timeout SECONDS.
        /// </summary>
        public static RelaySettings FromArguments(string[] args)
        {
            var settings = new RelaySettings();
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--port": settings.Port = int.Parse(args[i + 1]); break;
                    case "--gateway-address": settings.GatewayAddress = IPAddress.Parse(args[i + 1]); break;
                    case "--gateway-port": settings.GatewayPort = int.Parse(args[i + 1]); break;
                    case "--heartbeat-timeout": settings.HeartbeatTimeout = TimeSpan.FromSeconds(double.Parse(args[i + 1])); break;
                    default: throw new ArgumentException("Unknown option " + args[i]);
                }
            }
            if (!IPAddress.IsLoopback(settings.GatewayAddress))
            {
                throw new ArgumentException("The gateway address must be a loopback address.");
            }
            return settings;
        }
    }
}
