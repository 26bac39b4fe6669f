/*
 * Runs a FacpClient against a FacpServer on the loopback address and checks connection setup,
 * reads and writes, subscriptions, transactions, backup and restore, and popups. Each test builds
 * its own FacpLoopback and disposes it at the end; its statically imported helpers supply the Fan,
 * House and numbered addresses. Server events reach the client on other threads. Tests therefore
 * wait with Until or a bounded Task.WhenAny rather than expecting the next line to see a result,
 * and callbacks lock the lists they fill. The handshake test uses a raw FacpSocket to send
 * messages out of place.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using API.Mobile.CT3.Droid;
using API.Mobile.CT3.Tests.Host;
using LanriLin.Communication.Facp;
using LanriLin.Communication.Facp.Managers;
using LanriLin.Communication.Facp.Messages;
using Xunit;
using static API.Mobile.CT3.Tests.Facp.FacpLoopback;

namespace API.Mobile.CT3.Tests.Facp
{
    /// <summary>
    /// FacpClient against FacpServer on 127.0.0.1.
    /// </summary>
    public class FacpServerTests
    {
        /// <summary>
        /// Upper bound for every wait here, so a missed condition fails after three seconds rather
        /// than hanging.
        /// </summary>
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(3);

        /// <summary>
        /// Hashes right except the first answer: the client's own challenge answer.
        /// </summary>
        private sealed class WrongFirstAnswer : IAlgorithmProvider
        {
            private readonly AlgorithmProvider_Android _provider = new AlgorithmProvider_Android();
            /// <summary>
            /// Counts hash calls so that only the first result is spoiled.
            /// </summary>
            private int _calls;

            public byte[] CalculateSHA1Hash(byte[] buffer)
            {
                var hash = _provider.CalculateSHA1Hash(buffer);
                // Flipping every bit of the first byte makes the first answer wrong, while any
                // later hashes stay correct.
                if (_calls++ == 0)
                    hash[0] ^= 0xFF;
                return hash;
            }

            public string CalculateSHA256Hash(string buffer) => _provider.CalculateSHA256Hash(buffer);
        }

        /// <summary>
        /// Polls every 10 ms until the condition holds or Wait runs out, then asserts it once more
        /// so that a timeout fails the test.
        /// </summary>
        private static async Task Until(Func<bool> condition)
        {
            var end = DateTime.UtcNow + Wait;
            while (!condition() && DateTime.UtcNow < end)
                await Task.Delay(10);
            Assert.True(condition());
        }

        [Fact]
        public async Task ClientConnectsAndIsGivenAnId()
        {
            using var loopback = new FacpLoopback();
            var connected = new List<IFacpServerClient>();
            loopback.Server.ClientConnected += (s, e) => connected.Add(e.Client);

            var client = await loopback.Connect();

            Assert.True(client.IsConnected);
            await Until(() => connected.Count == 1);
            Assert.NotEqual(0u, connected[0].Id);
        }

        [Fact]
        public async Task WrongChallengeAnswerIsRefused()
        {
            using var loopback = new FacpLoopback();
            int connected = 0;
            loopback.Server.ClientConnected += (s, e) => connected++;

            await Assert.ThrowsAsync<ChallengeFailedException>(() => loopback.Connect(new WrongFirstAnswer()));
            // A refused challenge never raises ClientConnected.
            Assert.Equal(0, connected);

            // A server that sends a heartbeat where the handshake expects the challenge, then where it expects the connect response
            foreach (var challenge in new[] { false, true })
            {
                var server = new FacpSocket();
                // This handler plays the server side. It reads the client's first message, then
                // answers with a heartbeat either at once or after sending a challenge and reading
                // the reply.
                server.NewTCPClientConnected += async (s, e) =>
                {
                    var read = new byte[1024];
                    await e.Client.Read(read);
                    if (challenge)
                    {
                        await e.Client.Write(new ChallengeRequest(1).ToMemory());
                        await e.Client.Read(read);
                    }
                    await e.Client.Write(new HeartbeatEvent().ToMemory());
                };
                // Each pass takes a fresh free port, since each pass starts its own server.
                var port = GatewayRun.FreePort();
                server.Start(port);
                var client = GatewayRun.TlsClient();

                // Both cases fail setup with an UnexpectedMessageException as the inner cause and
                // leave the client disconnected.
                var refused = await Assert.ThrowsAsync<ConnectionSetupFailedException>(() => client.Connect("127.0.0.1", port));
                Assert.IsType<UnexpectedMessageException>(refused.InnerException);
                Assert.False(client.IsConnected);
                server.Stop();
            }
        }

        [Fact]
        public async Task SetValuesAreReadBackInSeveralFragments()
        {
            using var loopback = new FacpLoopback();
            var client = await loopback.Connect();
            // 150 KB: more than one request, and more than the client could take in one reply
            var values = Enumerable.Range(1, 3).Select(i => (IDataElement)new DataElement(Address(10, (ushort)i), Enumerable.Repeat((byte)i, 50000).ToArray())).ToList();

            await client.SetDataElements(values);
            var read = await client.GetDataElements(values.Select(v => v.Address));
            // The range from element 2 to element 3 returns those two in order, which is compared
            // with the values after the first.
            var range = await client.GetDataElementRange(Address(10, 2), Address(10, 3));

            Assert.Equal(values.Select(v => v.Value), read.Select(v => v.Value));
            Assert.Equal(values.Skip(1).Select(v => v.Value), range.Select(v => v.Value));
        }

        [Fact]
        public async Task SubscriptionGetsTheValueOnceThenThePushedChange()
        {
            using var loopback = new FacpLoopback();
            var watcher = await loopback.Connect();
            var pooled = await loopback.Connect();
            var writer = await loopback.Connect();
            var seen = new List<byte>();
            var pooledSeen = new List<byte>();
            // This client runs callbacks on the thread pool, so both delivery paths are checked.
            pooled.UseThreadPool = true;

            await watcher.Subscribe(new[] { Fan }, 0, (e, first, last) => { lock (seen) seen.Add(e.Value[0]); });
            await pooled.Subscribe(new[] { Fan }, 0, (e, first, last) => { lock (pooledSeen) pooledSeen.Add(e.Value[0]); });
            // Waiting for the initial value before writing fixes the order as 0, then 9.
            await Until(() => seen.Count == 1 && pooledSeen.Count == 1);
            await writer.SetDataElements(new[] { new DataElement(Fan, new byte[] { 9 }) });
            await Until(() => seen.Count >= 2 && pooledSeen.Count >= 2);

            Assert.Equal(new byte[] { 0, 9 }, seen);
            Assert.Equal(new byte[] { 0, 9 }, pooledSeen);
        }

        [Fact]
        public async Task PollingGoesOnForTheClientThatStaysSubscribed()
        {
            using var loopback = new FacpLoopback();
            var leaving = await loopback.Connect();
            var staying = await loopback.Connect();
            var seen = new List<byte>();
            DataElementChangeCallback ignore = (e, first, last) => { };

            // Both clients subscribe with a 50 ms interval. After one unsubscribes, the value must
            // still reach the one that stays.
            await leaving.Subscribe(new[] { Fan }, 50, ignore);
            await staying.Subscribe(new[] { Fan }, 50, (e, first, last) => { lock (seen) seen.Add(e.Value[0]); });
            await Until(() => seen.Count > 0);
            await leaving.Unsubscribe(new[] { Fan }, ignore);
            // Changed behind the server's back: only polling finds it
            lock (loopback.Values)
                loopback.Values[3] = new DataElement(Fan, new byte[] { 5 });

            await Until(() => { lock (seen) return seen.Contains(5); });
        }

        [Fact]
        public async Task RangeAndChildrenSubscriptionsGetTheirValues()
        {
            using var loopback = new FacpLoopback();
            var rangeClient = await loopback.Connect();
            var childClient = await loopback.Connect();
            var inRange = new List<IDataElement>();
            var children = new List<IDataElement>();
            DataElementChangeCallback rangeCallback = (e, first, last) => { lock (inRange) inRange.Add(e); };
            DataElementChangeCallback childCallback = (e, first, last) => { lock (children) children.Add(e); };

            // Children subscriptions get their values from this handler, which answers with the
            // loopback's children of the asked address.
            loopback.Subscriptions.GetChildDataElements += (s, e) => e.Response.Values = loopback.Children(e.Address);

            await rangeClient.SubscribeRange(Address(10, 1), Address(10, 2), 0, rangeCallback);
            await childClient.SubscribeChildren(House, 0, childCallback);
            // The range 10.1 to 10.2 gives two values and House gives its four children, all
            // delivered on subscribing.
            await Until(() => inRange.Count == 2 && children.Count == 4);
            // A change at 10.3 reaches the children subscriber as a fifth value. The range, which
            // ends at 10.2, stays at two, as the later assert on 21 and 22 checks.
            loopback.Subscriptions.ValuesChanged(new[] { new DataElement(Address(10, 3), new byte[] { 30 }) });
            await Until(() => children.Count == 5);
            await childClient.UnsubscribeChildren(House, childCallback);
            await rangeClient.UnsubscribeRange(Address(10, 1), Address(10, 2), rangeCallback);

            Assert.Equal(new byte[] { 21, 22 }, inRange.Select(e => e.Value[0]));
            Assert.Equal(loopback.Values.Select(v => v.Address.ToString()), children.Take(4).Select(e => e.Address.ToString()));
            Assert.Equal(new byte[] { 30 }, children[4].Value);

            // Fan on its own and as a child of the house: each change reaches it once
            var both = await loopback.Connect();
            var fan = new List<byte>();
            await both.Subscribe(new[] { Fan }, 0, (e, first, last) => { lock (fan) fan.Add(e.Value[0]); });
            await both.SubscribeChildren(House, 0, (e, first, last) => { });
            // Each of the two subscriptions first delivers Fan's current 0, which gives two values
            // before any change.
            await Until(() => fan.Count == 2);
            loopback.Subscriptions.ValuesChanged(new[] { new DataElement(Fan, new byte[] { 1 }) });
            loopback.Subscriptions.ValuesChanged(new[] { new DataElement(Fan, new byte[] { 2 }) });
            await Until(() => { lock (fan) return fan.Contains(2); });
            // Each pushed change then arrives once despite the two overlapping subscriptions.
            Assert.Equal(new byte[] { 0, 0, 1, 2 }, fan);

            // Children of the root address, then a value for another subscription: the client stays connected
            var rooted = await loopback.Connect();
            var rootedFan = new List<IDataElement>();
            // The address built with no parts is the root.
            await rooted.SubscribeChildren(new DataElementAddress(), 0, (e, first, last) => { });
            await rooted.Subscribe(new[] { Fan }, 0, (e, first, last) => { lock (rootedFan) rootedFan.Add(e); });
            await Until(() => rootedFan.Count == 1);
            Assert.True(rooted.IsConnected);
        }

        [Fact]
        public async Task ChildrenAndMetaDataAreListed()
        {
            using var loopback = new FacpLoopback();
            var client = await loopback.Connect();

            var children = await client.ListChildren(House, true);
            var values = await client.GetChildDataElements(House, true);
            var metaData = await client.GetDataElementsMetaData(new[] { Fan });
            client.WaitForResponse = false;
            // With WaitForResponse off, the call still returns exactly one element.
            Assert.Single(await client.GetDataElementsMetaData(new[] { Fan }));

            Assert.Equal(loopback.Values.Select(v => v.Address.ToString()), children.Select(a => a.ToString()));
            Assert.Equal(loopback.Values.Select(v => v.Address.ToString()), values.Select(v => v.Address.ToString()));
            var element = Assert.Single(metaData);
            Assert.Equal(Fan.ToString(), element.Address.ToString());
            Assert.Equal(new byte[] { 0, 100 }, Assert.Single(element.Values));
        }

        [Fact]
        public async Task TransactionIsCommittedOrRolledBack()
        {
            using var loopback = new FacpLoopback();
            var client = await loopback.Connect();
            var performed = new List<TransactionInfoEventArgs>();
            var changes = new List<(uint, TransactionState)>();
            loopback.Transactions.PerformTransaction += (s, e) => performed.Add(e);
            // Records every state change reported for transactions of this type.
            await client.SubscribeTransaction(TransactionType, (type, id, state) => changes.Add((id, state)));

            await client.BeginTransaction(1, TransactionType);
            await client.SetDataElements(1, new[] { new DataElement(Fan, new byte[] { 1 }) });
            await client.CommitTransaction(1);
            await client.BeginTransaction(2, TransactionType);
            await client.SetDataElements(2, new[] { new DataElement(Fan, new byte[] { 2 }) });
            await client.RollbackTransaction(2);

            // After the rollback, transaction 2 is unknown, so committing it throws.
            await Assert.ThrowsAsync<UnknownTransactionException>(() => client.CommitTransaction(2));
            var committed = Assert.Single(performed);
            Assert.Equal(1u, committed.Id);
            Assert.Equal(new byte[] { 1 }, Assert.Single(committed.DataElements).Value);
            // Only transaction 1 is performed and reported; the rollback of 2 adds nothing to
            // either list.
            Assert.Equal(new[] { (1u, TransactionState.Committed) }, changes);
        }

        [Fact]
        public async Task BackupAndRestoreCrossSeveralFragments()
        {
            using var loopback = new FacpLoopback();
            var client = await loopback.Connect();
            // 150000 bytes, with i wrapping every 256 through the byte cast; each transfer spans
            // several fragments.
            loopback.BackupData = Enumerable.Range(0, 150000).Select(i => (byte)i).ToArray();
            var restore = Enumerable.Range(0, 150000).Select(i => (byte)(i * 7)).ToArray();

            Assert.Equal(loopback.BackupData, await client.Backup());
            await client.Restore(restore, 0);

            Assert.Equal(restore, loopback.RestoredData);
        }

        [Fact]
        public async Task PopupReachesTheClient()
        {
            using var loopback = new FacpLoopback();
            var client = await loopback.Connect();
            var pooled = await loopback.Connect();
            pooled.UseThreadPool = true;
            var popup = new TaskCompletionSource<PopupMessageEventArgs>();
            var pooledPopup = new TaskCompletionSource<PopupMessageEventArgs>();
            // TrySetResult keeps a repeated popup from throwing on an already completed source.
            client.ShowPopupMessage += (s, e) => popup.TrySetResult(e);
            pooled.ShowPopupMessage += (s, e) => pooledPopup.TrySetResult(e);

            loopback.Server.PopupMessage(3, new byte[] { 72, 105 });

            // Racing each popup against Wait fails the test rather than hanging if the popup never
            // arrives.
            Assert.Same(popup.Task, await Task.WhenAny(popup.Task, Task.Delay(Wait)));
            Assert.Same(pooledPopup.Task, await Task.WhenAny(pooledPopup.Task, Task.Delay(Wait)));
            var shown = await popup.Task;
            Assert.Equal(3u, shown.Type);
            Assert.Equal(new byte[] { 72, 105 }, shown.Data);
        }
    }
}
