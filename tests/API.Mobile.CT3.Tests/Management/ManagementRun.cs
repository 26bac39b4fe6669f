using API.Mobile.CT3.Tests.Host;

namespace API.Mobile.CT3.Tests.Management
{
    /// <summary>
    /// The app signed in by the direct path to the gateway stand-in holding management.json (a breeder house with
    /// management equipment and history), on a free loopback port; Held reads what the stand-in holds now.
    /// </summary>
    public sealed class ManagementRun : GatewayRun
    {
        public ManagementRun() : base("management.json", "Bird Scale Readout")
        {
        }
    }
}
