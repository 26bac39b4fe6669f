/*
 * Runs a callback on its own long-running task. The first call comes after a due time, and later
 * calls repeat after a period. The task waits on an AutoResetEvent using the current timeout. A
 * timeout fires the callback, while a signal means either new times from Change or shutdown from
 * Dispose. Due time and period are shared with the task under a lock on the instance.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LanriLin.Communication.Facp
{
    internal class Timer : IDisposable
    {
        private Task _timerThread;
        private Action<object> _callback;
        private object _state;
        private uint _dueTime;
        private uint _period;
        private int _timerThreadId;
        public int TimerThreadId
        {
            get { return _timerThreadId; }
        }

        private AutoResetEvent _timerThreadEvent = new AutoResetEvent(false);

        private bool _disposed;
        private bool _disposing;

        public Timer(Action<object> callback, object state, int dueTime, uint period, string name)
        {
            if (dueTime < -1)
            {
                throw new ArgumentOutOfRangeException();
            }

            // A dueTime of -1 becomes uint.MaxValue here, and TimerThread casts it back to int -1.
            // WaitOne then waits with no timeout, so the callback does not run until Change gives
            // a real time.
            Init(callback, state, (uint)dueTime, period, name);
        }

        public Timer(Action<object> callback, object state, int dueTime, int period, string name)
        {
            if (dueTime < -1)
            {
                throw new ArgumentOutOfRangeException();
            }

            if (period < -1)
            {
                throw new ArgumentOutOfRangeException();
            }

            Init(callback, state, (uint)dueTime, (uint)period, name);
        }

        public bool Change(int dueTime, int period)
        {
            if (_disposed)
            {
                throw new ObjectDisposedException(GetType().FullName);
            }

            if (dueTime < -1)
            {
                throw new ArgumentOutOfRangeException("dueTime");
            }

            if (period < -1)
            {
                throw new ArgumentOutOfRangeException("period");
            }

            return ChangeTimer((uint)dueTime, (uint)period);
        }

        public bool Change(int dueTime, uint period)
        {
            // Convert.ToInt32 throws OverflowException for a period above int.MaxValue, so only
            // values the int overload accepts get through.
            return Change(Convert.ToInt32(dueTime), Convert.ToInt32(period));
        }

        private void Init(Action<object> callback, object state, uint dueTime, uint period, string name)
        {
            this._callback = callback;
            this._state = state;
            this._dueTime = dueTime;
            this._period = period;

            this._timerThread = new Task(TimerThread, TaskCreationOptions.LongRunning);
            _timerThread.Start();
            // This is the Task identifier that the Task assigns, not a managed thread id.
            this._timerThreadId = _timerThread.Id;
        }

        private bool ChangeTimer(uint dueTime, uint period)
        {
            lock (this)
            {
                this._dueTime = dueTime;
                this._period = period;
                // Signalling wakes the waiting loop, which reloads the due time. The new due time
                // therefore counts from this call, and the new period takes effect after the next
                // callback.
                _timerThreadEvent.Set();
            }

            return true;
        }

        private void TimerThread()
        {
            int tOut;
            lock (this)
            {
                tOut = (int)(this._dueTime);
            }

            while (true)
            {
                // WaitOne returns true only when Change or Dispose signals, and false on timeout,
                // which falls through to the callback.
                if (_timerThreadEvent.WaitOne(tOut))
                {
                    if (_disposing)
                    {
                        break;
                    }
                    else
                    {
                        lock (this)
                        {
                            tOut = (int)(this._dueTime);
                        }

                        continue;
                    }
                }

                // Exceptions from the callback are swallowed so that the loop keeps running.
                try
                {
                    this._callback(this._state);
                }
                catch (Exception)
                {
                }

                lock (this)
                {
                    // After each callback the period becomes the timeout. A period of -1 waits
                    // without limit, so the timer fires once. A period of 0 makes WaitOne return
                    // at once, so the callback runs back to back.
                    tOut = (int)(this._period);
                }
            }
        }

        ~Timer()
        {
            Dispose(false);
        }

        public void Dispose()
        {
            Dispose(true);
            GC.SuppressFinalize(this);
        }

        /// <summary>
        /// Only the Dispose() path stops the task. The finalizer path just marks the instance as
        /// disposed.
        /// </summary>
        protected virtual void Dispose(bool disposing)
        {
            if (this._disposed == true)
            {
                return;
            }

            if (disposing == true)
            {
                // This must be set before the event is signalled, so the woken loop breaks instead
                // of reloading the due time.
                _disposing = true;
                if (_timerThreadEvent != null)
                {
                    _timerThreadEvent.Set();
                    // Blocks until the loop has exited, so the event can then be disposed without
                    // the task still waiting on it.
                    _timerThread.Wait();

                    while (_timerThread.IsCompleted == false)
                    {
                        if (_timerThread.IsCanceled == true)
                        {
                            break;
                        }
                    }

                    _timerThreadEvent.Dispose();
                    _timerThreadEvent = null;
                }

                if (_timerThread != null)
                {
                    _timerThread = null;
                }
            }

            this._disposed = true;
        }
    }
}
