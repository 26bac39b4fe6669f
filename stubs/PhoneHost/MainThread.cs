// Part of the phone host (stands in for the phone and its renderer): the phone's main (UI) thread. Every main-thread
// call, timer callback and async continuation of the app runs here, one after another, as on the phone's looper.
using System;
using System.Collections.Concurrent;
using System.Diagnostics;
using System.Threading;

namespace PhoneHost
{
    public sealed class MainThread : SynchronizationContext
    {
        readonly BlockingCollection<(SendOrPostCallback Callback, object State)> queue =
            new BlockingCollection<(SendOrPostCallback, object)>();
        readonly Thread thread;
        readonly Stopwatch clock = Stopwatch.StartNew();
        long lastWork;
        int running;

        /// <summary>Runs after each work item, on this thread (the renderer's pass).</summary>
        public Action AfterEach;

        /// <summary>An exception a work item let out: on the phone it ends the app.</summary>
        public Action<Exception> Crashed;

        public MainThread()
        {
            thread = new Thread(Run) { IsBackground = true, Name = "main" };
            thread.Start();
        }

        public bool IsCurrent => Thread.CurrentThread == thread;

        public override void Post(SendOrPostCallback d, object state) => queue.Add((d, state));

        public override void Send(SendOrPostCallback d, object state) => Invoke<object>(() => { d(state); return null; });

        public void Post(Action action) => Post(_ => action(), null);

        /// <summary>Runs f on this thread and returns its result; its exception is thrown to the caller.</summary>
        public T Invoke<T>(Func<T> f)
        {
            if (IsCurrent)
                return f();
            Exception error = null;
            T result = default;
            using (var done = new ManualResetEventSlim())
            {
                Post(_ =>
                {
                    try { result = f(); }
                    catch (Exception e) { error = e; }
                    finally { done.Set(); }
                }, null);
                done.Wait();
            }
            if (error != null)
                throw error;
            return result;
        }

        /// <summary>Device.StartTimer: callback on this thread every interval until it returns false.</summary>
        public void StartTimer(TimeSpan interval, Func<bool> callback)
        {
            Timer timer = null;
            timer = new Timer(_ => Post(() =>
            {
                if (callback())
                    timer.Change(interval, Timeout.InfiniteTimeSpan);
                else
                    timer.Dispose();
            }), null, Timeout.InfiniteTimeSpan, Timeout.InfiniteTimeSpan);
            timer.Change(interval, Timeout.InfiniteTimeSpan);
        }

        /// <summary>Waits until no work has run for quiet (or max has passed).</summary>
        public void WaitQuiet(TimeSpan quiet, TimeSpan max)
        {
            var end = clock.Elapsed + max;
            while (clock.Elapsed < end)
            {
                if (queue.Count == 0 && Volatile.Read(ref running) == 0
                    && clock.ElapsedMilliseconds - Interlocked.Read(ref lastWork) >= quiet.TotalMilliseconds)
                    return;
                Thread.Sleep(10);
            }
        }

        void Run()
        {
            SetSynchronizationContext(this);
            foreach (var (callback, state) in queue.GetConsumingEnumerable())
            {
                Volatile.Write(ref running, 1);
                try
                {
                    callback(state);
                    AfterEach?.Invoke();
                }
                catch (Exception e)
                {
                    Crashed?.Invoke(e);
                }
                Interlocked.Exchange(ref lastWork, clock.ElapsedMilliseconds);
                Volatile.Write(ref running, 0);
            }
        }
    }
}
