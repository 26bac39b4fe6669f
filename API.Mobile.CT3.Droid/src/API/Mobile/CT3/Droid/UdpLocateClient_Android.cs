/*
 * Finds a server on the local network by sending an ASCII "Hello" datagram by UDP broadcast, then
 * waiting up to one second for one reply. A reply reading exactly "CTMobileServer" returns the
 * sender's IP address as a string. Any other reply, a timeout or an exception returns null. The
 * static LocateAddress and LocatePort settings are shared by all instances.
 */
using System;
using System.Net.Sockets;
using System.Text;
using System.Net;
using ProtoType;
using PortableLibraries;

[assembly: Xamarin.Forms.Dependency(typeof(API.Mobile.CT3.Droid.UdpLocateClient_Android))]
namespace API.Mobile.CT3.Droid
{
    public class UdpLocateClient_Android : PortableLibraries.IUdpLocateClient
    {
        /// <summary>
        /// Where the locate request goes: the broadcast address, and the port the caller names
        /// unless LocatePort is set.
        /// </summary>
        public static string LocateAddress { get; set; } = IPAddress.Broadcast.ToString();

        public static int? LocatePort { get; set; }

        public string FindMobileServer(int port)
        {
            try
            {

                using (UdpClient client = new UdpClient())
                {
                    Byte[] buffer = Encoding.ASCII.GetBytes("Hello");

                    // Receive overwrites this placeholder with the address of whoever replied.
                    IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);

                    client.EnableBroadcast = true;
                    client.Send(buffer, buffer.Length, new IPEndPoint(IPAddress.Parse(LocateAddress), LocatePort ?? port));

                    // This must be set before Receive, or Receive blocks with no limit. On expiry
                    // Receive throws a SocketException, which the catch turns into null.
                    client.Client.ReceiveTimeout = 1000;

                    byte[] response = client.Receive(ref endPoint);

                    if (endPoint != null)
                    {
                        string message = Encoding.ASCII.GetString(response);
                        if (message == "CTMobileServer")
                        {
                            return endPoint.Address.ToString();
                        }

                    }
                }

            }

            catch (Exception)
            {
                return null;
            }
            return null;
        }

    }
}
