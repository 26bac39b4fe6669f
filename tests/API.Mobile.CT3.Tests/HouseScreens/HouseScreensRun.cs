using System.Linq;
using API.Mobile.CT3.Tests.Host;

namespace API.Mobile.CT3.Tests.HouseScreens
{
    /// <summary>
    /// The gateway stand-in with screens.json (house 1's current conditions, outputs, alarms and programs) on a free
    /// loopback port, and the app under the phone host signed in to it by the direct path; Value reads what the
    /// stand-in holds through a client of its own, the way a second phone would.
    /// </summary>
    public sealed class HouseScreensRun : GatewayRun
    {
        public HouseScreensRun() : base("HouseScreens/screens.json", "== Broiler 1 ==")
        {
        }

        /// <summary>Waits until the stand-in holds the expected value at address ("id.index/..."), returns what it holds.</summary>
        public byte[] Value(string address, byte[] expected) =>
            HeldOnceWritten(address, value => value != null && value.SequenceEqual(expected));
    }
}
