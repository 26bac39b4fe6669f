using System;
using System.Net.Sockets;
using System.Text;
using System.Net;
using ProtoType;
using PortableLibraries;

namespace API.Mobile.CT3.Droid
{
    public class UdpLocateClient_Android : PortableLibraries.IUdpLocateClient
    {
        public string FindMobileServer(int port)
        {
            try
            {

                using (UdpClient client = new UdpClient())
                {
                    Byte[] buffer = Encoding.ASCII.GetBytes("Hello");

                    IPEndPoint endPoint = new IPEndPoint(IPAddress.Any, 0);

                    client.EnableBroadcast = true;
                    // Broadcasting is enabled first because sending to the broadcast address
                    // otherwise fails, and that failure lands in the catch below, which returns
                    // null.
                    client.Send(buffer, buffer.Length, new IPEndPoint(IPAddress.Broadcast, port));

                    // Without this timeout Receive would block forever when no server answers.
                    // With it, Receive gives up after one second and throws, and the catch returns
                    // null.
                    client.Client.ReceiveTimeout = 1000;

                    byte[] response = client.Receive(ref endPoint);

                    if (endPoint != null)
                    {
                        string message = Encoding.ASCII.GetString(response);
                        // Only the first reply is checked. If it is not the expected text, null is
                        // returned without waiting for another reply.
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
