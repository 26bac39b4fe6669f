/*
 * Runs an async callback over and over on a background task and tracks whether it is still alive.
 * Start clears MustStop, replaces a cancelled token source, kicks and launches TaskMain. TaskMain
 * runs FirstActions once and then loops. Each pass gets its own timeout, calls TaskCallbackAsync,
 * kicks, sleeps for TaskSleepTime and records LastTaskTime. Stop sets MustStop and cancels the
 * token, which ends the loop at its next check. A watcher can read TimedOut, which turns true once
 * Timeout has passed since the last kick.
 */
using LanriLin.Communication.RelayClient;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LanriLin.Communication.RelayClient
{
  public abstract class WatchedTask : IDisposable
  {
    private const int InitialSleepDuration = 1;
    private const int InitialSleepDurationMs = InitialSleepDuration * 1000;
    private const int InitialTimeout = 20;
    private const int InitialTimeoutMs = InitialTimeout * 1000;
    private Task _task;
    private TimeSpan _taskSleepTime;

    public TimeSpan LastTaskTime { get; set; } = TimeSpan.FromSeconds(300);
    /// <summary>
    /// The default is 1000 + 20000 ms, which is 21 s. The constructor sets the sleep field
    /// directly, so this value is not recomputed to 20.02 s.
    /// </summary>
    public TimeSpan Timeout { get; set; } = TimeSpan.FromMilliseconds(InitialSleepDurationMs + InitialTimeoutMs);
    public int TimeoutCount { get; set; } = 3;
    public CancellationTokenSource Token { get; private set; } = new CancellationTokenSource();
    public bool UseCancellation { get; set; } = true;

    protected WatchedTask()
    {
      _taskSleepTime = TimeSpan.FromMilliseconds(20);
    }

    public DateTime LastKicked { get; set; }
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
        // Every sleep change resets Timeout to the sleep time plus 20 s. For example, a sleep of
        // 500 ms gives a timeout of 20.5 s, which overwrites any Timeout set earlier.
        Timeout = value + TimeSpan.FromSeconds(InitialTimeout);
      }
    }
    /// <summary>
    /// This is true when the time since LastKicked exceeds Timeout. For example, with the default
    /// 21 s timeout, a last kick 25 s ago gives true.
    /// </summary>
    public bool TimedOut { get { return (DateTime.Now - LastKicked) > Timeout; } }
    public Task Task
    {
      get
      {
        return _task;
      }
      set
      {
        _task = value;
      }
    }

    public void Cancel()
    {
      Token.Cancel();
    }
    public void Dispose()
    {
      Token.Dispose();
    }

    public virtual async Task FirstActions()
    {
    }
    public void Kick()
    {
      LastKicked = DateTime.Now;
    }
    public virtual void Restart()
    {
      Stop();
      Start();
    }
    public virtual void Start()
    {
      MustStop = false;
      if (Token.IsCancellationRequested)
      {
        Token.Dispose();
        Token = new CancellationTokenSource();
      }
      Kick();
      // StartNew returns a task that wraps TaskMain's task, and Unwrap makes Task finish when the
      // async loop itself ends.
      Task = Task.Factory.StartNew(TaskMain, Token.Token).Unwrap();
    }
    public virtual void Stop()
    {
      MustStop = true;
      // Cancelling the shared source also ends the Task.Factory start; Start replaces a cancelled
      // Token, so a restart after Stop gets a fresh one.
      Token.Cancel();
    }

    public abstract Task TaskCallbackAsync(CancellationToken cancellationToken);
    
    protected virtual async Task TaskMain()
    {
      // This run's token: Start replaces a cancelled Token, so a loop left from an earlier run
      // ends at its next check instead of running beside the new one.
      var runToken = Token.Token;
      await FirstActions();
      while (true)
      {
        // A fresh source on each pass lets a single slow callback or sleep be cancelled after
        // Timeout without affecting the later passes. The finally block disposes it on every path,
        // including continue and break.
        CancellationTokenSource cts = new CancellationTokenSource();
        cts.CancelAfter(Timeout);
        CancellationToken token = cts.Token;
        try
        {
          DateTime start = DateTime.Now;
          if (MustStop || runToken.IsCancellationRequested)
          {
            break;
          }

          try
          {
            await TaskCallbackAsync(token);
            // These checks turn a timeout that fired during the callback or the sleep into an
            // exception, so that pass is neither kicked nor timed.
            token.ThrowIfCancellationRequested();

            Kick();

            token.ThrowIfCancellationRequested();
            if (TaskSleepTime != TimeSpan.FromSeconds(0))
            {
              await Task.Delay(TaskSleepTime, token);
            }

            token.ThrowIfCancellationRequested();
            LastTaskTime = DateTime.Now - start;
            continue;
          }
          catch (TaskCanceledException)
          {
            // Timeouts and cancellations simply move on to the next pass, where the stop check
            // decides whether to exit.
            continue;
          }
        }
        catch
        {
          // Other exceptions are swallowed and the loop retries after one sleep period. It retries
          // at once when the sleep period is zero.
          if (TaskSleepTime != TimeSpan.FromSeconds(0))
          {
            await Task.Delay(TaskSleepTime);
          }
          continue;
        }
        finally
        {
          cts.Dispose();
        }
      }
    }
  }
}
