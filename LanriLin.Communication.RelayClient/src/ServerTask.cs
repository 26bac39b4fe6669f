/*
 * Runs a server delegate in a simpler loop than WatchedTask. There is no per-pass timeout source,
 * and the delegate gets no usable cancellation token, so only MustStop or this run's token can end
 * the loop.
 */
using LanriLin.Communication.RelayClient;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LanriLin.Communication.RelayClient
{
  public class ServerTask : NetworkTask
  {
    public ServerTask(Func<CancellationToken, Task> serverThread) : base(serverThread)
    {
    }

    protected override async Task TaskMain()
    {
      // This run's token, as in the base loop: a loop left from an earlier run ends at its next check.
      var runToken = Token.Token;
      await FirstActions();
      while (true)
      {
        try
        {
          DateTime start = DateTime.Now;
          if (MustStop || runToken.IsCancellationRequested)
          {
            break;
          }

          try
          {
            // The delegate is called with the default token, which never cancels, so a hung call
            // stalls the loop and stops kicks until TimedOut turns true.
            await TaskCallbackAsync();
            Kick();
            // This sleep is not tied to any token, so Stop takes effect only once it ends.
            await Task.Delay(TaskSleepTime);
            LastTaskTime = DateTime.Now - start;
            continue;
          }
          catch (TaskCanceledException)
          {
            // A cancellation thrown by the delegate skips the kick and sleep and goes straight to
            // the next pass.
            continue;
          }
        }
        catch (Exception)
        {
          // Any other failure waits one sleep period before the loop retries. Unlike the base
          // loop, it waits even when TaskSleepTime is zero.
          await Task.Delay(TaskSleepTime);
        }
      }
    }
  }
}
