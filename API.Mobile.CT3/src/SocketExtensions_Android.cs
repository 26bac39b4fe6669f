using System.Linq;
using System.Net.Sockets;

namespace API.Mobile.CT3
{
    public static class SocketExtensions_Android
    {
        /// <summary>
        /// Asynchronously receives data from a connected Socket object with the specified SocketFlags.
        /// </summary>
        public static SocketAwaitable_Android ReceiveAsync(this Socket socket, SocketAwaitable_Android awaitable)
        {
            // Clears state from the previous operation so the reused awaitable is not seen as
            // already done.
            awaitable.Reset();
            // False means the operation finished synchronously and Completed will not fire, so
            // completion is marked here.
            if (!socket.ReceiveAsync(awaitable.SocketEventArgs))
                awaitable.WasCompleted = true;
            return awaitable;
        }

        /// <summary>
        /// Sends data asynchronously to a connected Socket object.
        /// </summary>
        public static SocketAwaitable_Android SendAsync(this Socket socket, SocketAwaitable_Android awaitable)
        {
            awaitable.Reset();
            // Same synchronous-completion rule as ReceiveAsync.
            if (!socket.SendAsync(awaitable.SocketEventArgs))
                awaitable.WasCompleted = true;
            return awaitable;
        }
    }
}
