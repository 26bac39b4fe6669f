/*
 * Its private constructor creates a FACP client, connects it to a fixed host and port, and reads
 * IsConnected.
 */
using LanriLin.Communication.Facp;

namespace API.Mobile.CT3
{
    class DataConnection
    {
        private DataConnection()
        {
            var client = FacpClient.Create();
            client.Connect("10.0.3.15", 10033);
            var temp = client.IsConnected;
        }
    }
}
