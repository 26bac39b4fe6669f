/*
 * Settles the race between the socket finishing and the awaiting code registering its
 * continuation, using one _continuation slot and a Sentinel marker swapped with Interlocked.
 * Whichever side arrives second runs the continuation. After one completion the slot holds
 * Sentinel, so Reset is needed before the event args are reused, or the next await resumes at
 * once.
 */
using System;
using System.Net.Sockets;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;

namespace API.Mobile.CT3
{
    /// <summary>
    /// An awaitable socket operation over one reusable SocketAsyncEventArgs, for
    /// SocketExtensions_Android. WasCompleted is set when the operation finished synchronously;
    /// otherwise the Completed event of the event args resumes the awaiting code.
    /// </summary>
    public sealed class SocketAwaitable_Android : INotifyCompletion
    {
        /// <summary>
        /// Marks "operation already finished, nobody waiting yet" in _continuation.
        /// </summary>
        private static readonly Action Sentinel = () => { };

        private Action _continuation;

        public SocketAwaitable_Android(SocketAsyncEventArgs eventArgs)
        {
            SocketEventArgs = eventArgs ?? throw new ArgumentNullException(nameof(eventArgs));
            eventArgs.Completed += delegate
            {
                // A registered continuation is run here; otherwise Sentinel is stored so a later
                // OnCompleted sees completion.
                var previous = _continuation ?? Interlocked.CompareExchange(ref _continuation, Sentinel, null);
                if (previous != null)
                    previous();
            };
        }

        public SocketAsyncEventArgs SocketEventArgs { get; }

        public bool WasCompleted { get; set; }

        public void Reset()
        {
            WasCompleted = false;
            _continuation = null;
        }

        public SocketAwaitable_Android GetAwaiter() => this;

        public bool IsCompleted => WasCompleted;

        public void OnCompleted(Action continuation)
        {
            // Finding Sentinel means completion came first, so the continuation is queued to the
            // thread pool instead of being lost.
            if (_continuation == Sentinel || Interlocked.CompareExchange(ref _continuation, continuation, null) == Sentinel)
                Task.Run(continuation);
        }

        public void GetResult()
        {
            // Turns the socket error code into a SocketException at the await.
            if (SocketEventArgs.SocketError != SocketError.Success)
                throw new SocketException((int)SocketEventArgs.SocketError);
        }
    }
}
