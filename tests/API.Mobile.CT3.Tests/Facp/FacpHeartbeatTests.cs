using System.Collections.Generic;
using System.Threading;
using System.Threading.Tasks;
using LanriLin.Communication.Facp;
using Xunit;

namespace API.Mobile.CT3.Tests.Facp
{
    /// <summary>
    /// Its own class so that its 10 s run alongside the other tests.
    /// </summary>
    public class FacpHeartbeatTests
    {
        [Fact]
        public async Task ClientDropsASilentServerWhileHeartbeatsKeepTheOtherConnected()
        {
            using var loopback = new FacpLoopback();
            var kept = await loopback.Connect();
            loopback.Server.HeartbeatInterval = Timeout.Infinite;
            var dropped = await loopback.Connect();
            var serverSaw = new List<uint>();
            loopback.Server.ClientDisconnected += (s, e) => { lock (serverSaw) serverSaw.Add(e.Client.Id); };
            var gone = new TaskCompletionSource<bool>();
            dropped.Disconnected += (s, e) => gone.TrySetResult(true);

            // The client gives up after 10 s without a message
            Assert.Same(gone.Task, await Task.WhenAny(gone.Task, Task.Delay(12000)));
            await Task.Delay(200);

            Assert.True(kept.IsConnected);
            lock (serverSaw)
                Assert.Single(serverSaw);
        }
    }
}
