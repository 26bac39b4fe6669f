/*
 * Opens a TCP connection to a relayed address and echoes back whatever arrives on it. StartPeer
 * connects with retries and stores the connected socket in Socket. Read_Callback expects the
 * AsyncState of a BeginReceive to be a StateObject whose workSocket is that socket, and it posts
 * the next receive itself after each echo. StopPeer closes and clears Socket.
 */
using System;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading.Tasks;

namespace turn.net
{
    public class Peer
    {
        public IPEndPoint RelayIPEndPoint { get; set; }
        public Socket Socket { get; set; }

        /// <summary>
        /// Targets RelayIPEndPoint, so it must be set before this overload is called.
        /// </summary>
        public async Task<bool> StartPeer(int timeout)
        {
            return await this.StartPeer(timeout, this.RelayIPEndPoint);
        }

        public void StopPeer()
        {
            // Any exception from Close is swallowed, including the NullReferenceException when
            // Socket is already null, so StopPeer can be called twice.
            try { Socket.Close(); } catch (Exception) { }
            Socket = null;
        }

        public async Task<bool> StartPeer(int timeout, IPEndPoint LocalRelayedAddress)
        {
            Socket socket = new Socket(AddressFamily.InterNetworkV6, SocketType.Stream, ProtocolType.Tcp);
            // A dual-mode IPv6 socket reaches an IPv4 target through its IPv4-mapped form, so one
            // socket type serves both families.
            socket.DualMode = true; // lets the IPv6 socket reach the IPv4 relayed address coturn hands out
            socket.ReceiveTimeout = 10000;
            socket.SendTimeout = 10000;
            // Allows up to five connect attempts with a one-second wait after each failure. When
            // retries reaches zero the loop breaks with the socket unconnected, so giving up takes
            // at least five seconds.
            int retries = 5;
            while (!socket.Connected)
            {
                int error = 0;
                try
                {
                    if (retries > 0)
                    {
                        socket.Connect(LocalRelayedAddress);
                    }
                    else
                    {
                        break;
                    }
                }
                catch
                {
                    error = 1;
                }
                if (error == 1)
                {
                    retries--;
                    await Task.Delay(1000);
                }
            }
            // The socket is published through Socket only after a successful connect; otherwise
            // the caller just gets false.
            if (socket.Connected == true)
            {
                Socket = socket;
                return true;
            }
            return false;
        }

        public void Read_Callback(IAsyncResult ar)
        {
            var state = (StateObject)ar.AsyncState;
            var sock = state.workSocket;
            // Whatever is received is sent straight back and a new receive is started with the
            // same state, so the echo continues until the socket fails or the remote side closes.
            int i = sock.EndReceive(ar);
            // Zero bytes means the remote side has shut down. The socket is closed and no further
            // receive is posted, which ends the echo loop.
            if (i == 0)
            {
                sock.Close();
                return;
            }
            sock.Send(state.buffer, 0, i, SocketFlags.None);
            sock.BeginReceive(
                state.buffer,
                0,
                StateObject.BUFFER_SIZE,
                SocketFlags.None,
                new AsyncCallback(Read_Callback),
                state);
        }

        public class StateObject
        {
            public Socket workSocket = null;
            /// <summary>
            /// Each receive takes at most 1024 bytes, so a larger payload is echoed back in several
            /// chunks.
            /// </summary>
            public const int BUFFER_SIZE = 1024;
            public byte[] buffer = new byte[BUFFER_SIZE];
            public StringBuilder sb = new StringBuilder();
        }
    }
}
