using System.Text.RegularExpressions;
using API.Mobile.CT3.Tests.Host;

namespace API.Mobile.CT3.Tests.Houses
{
    /// <summary>
    /// The gateway stand-in from stubs/Gateway/ct3-farm.json on a free loopback port, and the app started by the phone host and
    /// connected to it directly (5 taps on the server label, Connect Directly), open on its first house, Barn.
    /// </summary>
    public sealed class HouseRun : GatewayRun
    {
        public const string Barn = "== Barn 1 ==";

        public HouseRun() : base("ct3-farm.json", Barn)
        {
        }

        /// <summary>Taps the toolbar's house selector item ("Test Farm - house").</summary>
        public string OpenHouseSelector() =>
            Phone.Do("tap \"" + Regex.Match(Phone.Screen, @"\[(Test Farm - [^\]]*)\]").Groups[1].Value + "\"");

        /// <summary>Opens MainPage on Barn from either shell: the menu's Farm Conditions, then Barn's View House.</summary>
        public string ToBarn()
        {
            Phone.Do("menu \"Farm Conditions\"");
            Phone.WaitFor("[View House]");
            Phone.Do("tap \"View House\"");
            return Phone.WaitFor(Barn);
        }
    }
}
