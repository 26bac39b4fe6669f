/*
 * A lock-protected FIFO of BaseMessage objects, paired with a manual-reset event that Add sets and
 * that is reset when the queue is emptied. A consumer can block on WaitHandle and then drain
 * messages with GetMessage. Every queue change and the matching event change happen under the same
 * lock, so the count and the signal stay consistent.
 */
using LanriLin.Communication.Facp.Messages;
using System;
using System.Collections.Generic;
using System.Threading;

namespace LanriLin.Communication.Facp
{
    internal class MessageQueue : IDisposable
    {
        private Queue<BaseMessage> _messageQueue = new Queue<BaseMessage>();
        /// <summary>
        /// Manual-reset, so one Set covers any number of queued messages and stays signalled across
        /// several GetMessage calls.
        /// </summary>
        private ManualResetEvent _messageQueueFilled = new ManualResetEvent(false);
        private bool _disposed = false;

        ~MessageQueue()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        public WaitHandle WaitHandle
        {
            get { return _messageQueueFilled; }
        }

        public void Add(BaseMessage message)
        {
            lock (_messageQueue)
            {
                _messageQueue.Enqueue(message);
                _messageQueueFilled.Set();
            }
        }

        /// <summary>
        /// Returns null when the queue is empty, for example after Dispose has signalled an empty
        /// queue, so callers must check for null.
        /// </summary>
        public BaseMessage GetMessage()
        {
            BaseMessage message = null;

            lock (_messageQueue)
            {
                if (_messageQueue.Count > 0)
                {
                    message = _messageQueue.Dequeue();
                    // Reset happens only when the last item leaves: with two queued, the first
                    // call keeps the event set and the second resets it.
                    if (_messageQueue.Count == 0)
                    {
                        _messageQueueFilled.Reset();
                    }
                }
            }

            return message;
        }

        public void Clear()
        {
            lock (_messageQueue)
            {
                _messageQueue.Clear();
                _messageQueueFilled.Reset();
            }
        }

        private void Dispose(bool disposing)
        {
            if (!_disposed)
            {
                if (disposing)
                {
                    // Wakes any thread waiting on WaitHandle; the finalizer path skips this and
                    // only marks the object disposed.
                    _messageQueueFilled.Set();
                }

                _disposed = true;
            }
        }
    }
}
