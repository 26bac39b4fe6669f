/*
 * Runs a repeating loop on the thread pool: each pass calls the derived TaskCallbackAsync, records
 * a heartbeat with Kick, then sleeps for TaskSleepTime. Start tags each loop with a run number,
 * and Stop or any later Start makes earlier loops quit at their next check. Each pass gets its own
 * token that cancels after Timeout, and callers read TimedOut to see whether the heartbeat has
 * gone stale. FirstActions runs once before the first pass.
 */
using System;
using System.Threading.Tasks;
using System.Threading;

namespace PortableLibraries
{
    public abstract class WatchedTask : IDisposable
    {
        #region Members - Constructors

        protected WatchedTask()
        {
            // Writes the field, not the property, so Timeout keeps its initializer value of 21 s
            // (1 s plus 20 s).
            this._taskSleepTime = TimeSpan.FromMilliseconds(InitialSleepDurationMs);
        }

        #endregion

        #region Fields

        private const int InitialSleepDuration = 1;
        private const int InitialSleepDurationMs = (InitialSleepDuration * 1000);
        private const int InitialTimeout = 20;
        private const int InitialTimeoutMs = (InitialTimeout * 1000);

        private TimeSpan _taskSleepTime;
        private int _runId;
        /// <summary>
        /// Run number of the loop on the current async flow; it is 0 on flows not started by Start,
        /// which skips the run-number check.
        /// </summary>
        private readonly AsyncLocal<int> _loopRunId = new AsyncLocal<int>();

        #endregion

        #region Members - Methods

        public abstract Task TaskCallbackAsync(CancellationToken cancellationToken);

        #endregion

        #region Properties

        public DateTime LastKicked { get; set; }
        public TimeSpan LastTaskTime { get; set; } = TimeSpan.FromSeconds(300.0);
        public bool MustStop { get; set; }
        public string Name { get; set; }
        public TimeSpan TaskSleepTime
        {
            get
            {
                return _taskSleepTime;
            }

            set
            {
                _taskSleepTime = value;
                // Keeps Timeout 20 s above the sleep, e.g. a 5 s sleep gives a 25 s Timeout;
                // assign Timeout afterwards to override this.
                Timeout = value + TimeSpan.FromSeconds(InitialTimeout);
            }
        }
        public TimeSpan Timeout { get; set; } = TimeSpan.FromMilliseconds(InitialSleepDurationMs + InitialTimeoutMs);
        public int TimeoutCount { get; set; } = 3;
        public bool TimedOut
        {
            get
            {
                if (DateTime.Now - this.LastKicked > this.Timeout)
                {
                    return true;
                }

                return false;
            }
        }
        public CancellationTokenSource Token { get; } = new CancellationTokenSource();
        public bool UseCancellation { get; set; } = true;

        #endregion

        #region Members - Methods

        public void Cancel()
        {
            Token.Cancel();
        }

        public void Dispose()
        {
            Token.Dispose();
        }
        public virtual Task FirstActions()
        {
            return Task.CompletedTask;
        }

        public void Kick()
        {
            this.LastKicked = DateTime.Now;
        }

        public virtual void Restart()
        {
            // Start begins a new run, so a loop from the earlier run leaves at its next check.
            Stop();
            Start();
        }

        public virtual void Start()
        {
            this.MustStop = false;
            // The first Start tags its loop 1; after Restart the counter is 2, so loop 1 breaks
            // even though MustStop is false again.
            var runId = Interlocked.Increment(ref _runId);
            Kick();
            // The returned task is discarded, so an exception from FirstActions ends the loop
            // without being observed.
            Task.Run(() => { _loopRunId.Value = runId; return TaskMain(); });
        }

        public virtual void Stop()
        {
            MustStop = true;
            Token.Cancel();
        }

        protected virtual async Task TaskMain()
        {
            await FirstActions();

            while (true)
            {
                var cts = new CancellationTokenSource();
                // One deadline covers the callback and the sleep together: with a 5 s sleep and a
                // 25 s Timeout, a 22 s callback leaves the delay 3 s before cancellation.
                cts.CancelAfter(Timeout);
                var token = cts.Token;

                try
                {
                    var start = DateTime.Now;

                    if (this.MustStop || (_loopRunId.Value != 0 && _loopRunId.Value != Volatile.Read(ref _runId)))
                    {
                        break;
                    }

                    try
                    {
                        await TaskCallbackAsync(token);
                        // This throws OperationCanceledException, which only the outer handler
                        // catches, and that handler also swallows callback exceptions; either way
                        // the pass ends without Kick.
                        token.ThrowIfCancellationRequested();
                        Kick();
                        token.ThrowIfCancellationRequested();

                        if (TaskSleepTime != TimeSpan.FromSeconds(0.0))
                        {
                            await Task.Delay(TaskSleepTime, token);
                        }

                        token.ThrowIfCancellationRequested();
                        this.LastTaskTime = DateTime.Now - start;
                    }
                    catch (TaskCanceledException)
                    {
                    }
                }
                catch
                {
                }
                finally
                {
                    cts.Dispose();
                }
            }
        }

        #endregion
    }
}
