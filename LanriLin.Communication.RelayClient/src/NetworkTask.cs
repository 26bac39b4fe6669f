/*
 * Adapts any async delegate that takes a cancellation token to the WatchedTask loop, so the
 * delegate becomes the body of each pass. It can also wait InitDelay once before the loop begins.
 */
using LanriLin.Communication.RelayClient;
using System;
using System.Threading;
using System.Threading.Tasks;

namespace LanriLin.Communication.RelayClient
{
  public class NetworkTask : WatchedTask
  {
    private readonly Func<CancellationToken, Task> _callback;

    public NetworkTask(Func<CancellationToken, Task> callback)
    {
      _callback = callback;
    }

    public bool IsBackground { get; internal set; }
    public bool InitDelayEnabled { get; internal set; }
    public TimeSpan InitDelay { get; internal set; }

    public override async Task TaskCallbackAsync(CancellationToken cancellationToken = default)
    {
      await _callback(cancellationToken);
    }

    public override async Task FirstActions()
    {
      // The delay runs once per TaskMain start, before the base first actions. Only this assembly
      // can set these properties, because their setters are internal.
      if (InitDelayEnabled)
        await Task.Delay(InitDelay);
      await base.FirstActions();
    }
  }
}
