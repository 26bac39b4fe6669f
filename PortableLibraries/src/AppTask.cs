/*
 * Wraps a caller-supplied delegate as a WatchedTask, so the base loop calls it once per pass with
 * that pass's timeout token. The setters are internal, so only this assembly can turn on the
 * optional startup delay.
 */
using System;
using System.Threading;
using System.Threading.Tasks;

namespace PortableLibraries
{
    public class AppTask : WatchedTask
    {
        #region Members - Constructors

        public AppTask(Func<CancellationToken, Task> callback)
        {
            this._callback = callback;
        }

        #endregion

        #region Fields

        private Func<CancellationToken, Task> _callback;

        #endregion

        #region Properties

        public bool IsBackground { get; internal set; }
        public bool InitDelayEnabled { get; internal set; }
        public TimeSpan InitDelay { get; internal set; }

        #endregion

        #region Members - Methods

        public override async Task TaskCallbackAsync(CancellationToken cancellationToken = default(CancellationToken))
        {
            await _callback(cancellationToken);
        }
        public override async Task FirstActions()
        {
            // The delay runs once, before the base FirstActions and so before the first callback.
            if (InitDelayEnabled)
            {
                await Task.Delay(InitDelay);
            }

            await base.FirstActions();
        }

        #endregion
    }
}
