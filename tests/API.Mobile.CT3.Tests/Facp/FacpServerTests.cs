using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.Linq;
using System.Threading;
using System.Threading.Tasks;
using API.Mobile.CT3.Droid;
using LanriLin.Communication.Facp;
using LanriLin.Communication.Facp.Managers;
using Xunit;
using static API.Mobile.CT3.Tests.Facp.FacpLoopback;

namespace API.Mobile.CT3.Tests.Facp
{
    /// <summary>
    /// FacpClient against FacpServer on 127.0.0.1 (job L1 answered by job L2).
    /// </summary>
    public class FacpServerTests
    {
        private static readonly TimeSpan Wait = TimeSpan.FromSeconds(3);

        /// <summary>
        /// Hashes right except the first answer: the client's own challenge answer.
        /// </summary>
        private sealed class WrongFirstAnswer : IAlgorithmProvider
        {
            private readonly AlgorithmProvider_Android _provider = new AlgorithmProvider_Android();
            private int _calls;

            public byte[] CalculateSHA1Hash(byte[] buffer)
            {
                var hash = _provider.CalculateSHA1Hash(buffer);
                if (_calls++ == 0)
                    hash[0] ^= 0xFF;
                return hash;
            }

            public string CalculateSHA256Hash(string buffer) => _provider.CalculateSHA256Hash(buffer);
        }

        private static byte[] Collect(ConcurrentDictionary<string, byte[]> seen, IDataElementAddress address) =>
            seen.TryGetValue(address.ToString(), out var value) ? value : null;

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
            Assert.Equal(0, connected);
        }
    }
}
