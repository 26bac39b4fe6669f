// Stands in for the gateway (the "mobile server") and its house controllers that the app reaches over
// FACP: 005's FacpServer listening through 001's FacpSocket (TLS preamble) on 127.0.0.1, its state
// loaded from a data file (gateway.json beside the program), and the UDP locate responder the app's
// locate client asks. Typed commands: "popup <type> [text]" pushes a popup message, "quit" stops.
//   dotnet run --project stubs/Gateway [-- --data FILE --port 10034 --locate-port 58080]
using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using System.Threading.Tasks;

namespace Gateway
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            string data = Path.Combine(AppContext.BaseDirectory, "gateway.json");
            int port = 10034;
            int locatePort = 58080;
            for (int i = 0; i + 1 < args.Length; i += 2)
            {
                switch (args[i])
                {
                    case "--data":
                        data = args[i + 1];
                        break;
                    case "--port":
                        port = int.Parse(args[i + 1]);
                        break;
                    case "--locate-port":
                        locatePort = int.Parse(args[i + 1]);
                        break;
                    default:
                        throw new ArgumentException("Unknown option " + args[i]);
                }
            }

            using var gateway = new GatewayServer(GatewayFile.Load(data));
            gateway.Start(port);
            using var locate = new LocateResponder(locatePort);
            Console.WriteLine("Gateway stand-in on 127.0.0.1:{0} (FACP), locate on UDP 127.0.0.1:{1}, data {2}", port, locatePort, data);

            var stop = new ManualResetEventSlim();
            Console.CancelKeyPress += (s, e) =>
            {
                e.Cancel = true;
                stop.Set();
            };
            Task.Run(() =>
            {
                string line;
                while ((line = Console.ReadLine()) != null)
                {
                    string[] words = line.Split(' ', 3, StringSplitOptions.RemoveEmptyEntries);
                    if (words.Length >= 2 && words[0] == "popup" && uint.TryParse(words[1], out uint type))
                        gateway.Popup(type, words.Length > 2 ? Encoding.Unicode.GetBytes(words[2]) : new byte[0]);
                    else if (words.Length == 1 && words[0] == "quit")
                        stop.Set();
                    else if (words.Length > 0)
                        Console.WriteLine("commands: popup <type> [text], quit");
                }
            });
            stop.Wait();
        }
    }

    /// <summary>
    /// Answers the app's locate datagram "Hello" with "CTMobileServer", on loopback
    /// </summary>
    public sealed class LocateResponder : IDisposable
    {
        private readonly UdpClient _udp;

        public LocateResponder(int port)
        {
            _udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
            _ = Answer();
        }

        private async Task Answer()
        {
            byte[] answer = Encoding.ASCII.GetBytes("CTMobileServer");
            try
            {
                while (true)
                {
                    var received = await _udp.ReceiveAsync();
                    if (Encoding.ASCII.GetString(received.Buffer) == "Hello")
                        await _udp.SendAsync(answer, answer.Length, received.RemoteEndPoint);
                }
            }
            catch (ObjectDisposedException)
            {
            }
        }

        public void Dispose()
        {
            _udp.Dispose();
        }
    }
}
