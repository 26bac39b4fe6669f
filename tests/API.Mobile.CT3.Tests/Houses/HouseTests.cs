using System;
using System.Linq;
using System.Text.Json.Nodes;
using Xunit;

namespace API.Mobile.CT3.Tests.Houses
{
    /// <summary>
    /// Manage Houses on its own run (it removes the first house): the list is the gateway's, a house added on the form
    /// and one removed reach the gateway stand-in, and the list and the house selector follow.
    /// </summary>
    public class ManageHousesTests : IClassFixture<HouseRun>
    {
        readonly HouseRun run;

        public ManageHousesTests(HouseRun run)
        {
            this.run = run;
        }

        [Fact]
        public void AHouseAddedOnTheFormAndOneRemovedReachTheGatewayAndTheListsFollow()
        {
            var phone = run.Phone;
            var screen = phone.Do("menu \"Manage Houses\"");
            Assert.Contains("Row: \"Barn 1 | CT3 | 127.0.0.1 | Connected | [Remove]\"", screen);
            Assert.Contains("Row: \"Shed 2 | CT3 | 127.0.0.1 | Connected | [Remove]\"", screen);

            // A CT2 house needs its number as well as the address before OK can be tapped.
            phone.Do("tap \"Add House\"");
            phone.Do("pick HouseTypePicker CT2");
            Assert.Contains("Button OkButton: [OK] (disabled)", phone.Do("type IPAddressEntry 127.0.0.9"));
            phone.Do("type NumberEntry 4");
            phone.Do("tap OK");
            phone.WaitFor("Row: \"CT2 | 127.0.0.9 | Not Connected | [Remove]\"");
            var added = JsonNode.Parse(run.HeldText("700.0/10.3"));
            Assert.Equal(("127.0.0.9", 0, 4), ((string)added["IP"], (int)added["Type"], (int)added["Number"]));

            phone.Do("tap Remove");
            run.Phone.WaitForNo("Barn 1 | CT3");
            Assert.Null(run.Held("700.0/10.1"));
            Assert.DoesNotContain("Button: [Barn 1]", run.OpenHouseSelector());
        }
    }

    /// <summary>
    /// The house selectors, the farm overview, the notifications and the menus of one signed-in run. Each test starts
    /// from the menu, which both shells have.
    /// </summary>
    public class FarmTests : IClassFixture<HouseRun>
    {
        readonly HouseRun run;

        public FarmTests(HouseRun run)
        {
            this.run = run;
        }

        [Fact]
        public void EachSelectorSwitchesHouseAndThePagesFollow()
        {
            var phone = run.Phone;
            phone.Do("menu \"Farm Conditions\"");
            phone.Do("tap Messages");
            run.OpenHouseSelector();
            phone.Do("tap \"Shed 2\"");
            Assert.StartsWith("== Shed 2 ==", phone.WaitFor("Age 35"));
            Assert.Contains("Row: \"Water | 9,876 L\"", phone.Screen);
            // The stand-in reads house index 0 as the house the app picked last.
            Assert.Equal(35, BitConverter.ToInt32(run.Held("10.0/259.0/25.0"), 0));

            run.OpenHouseSelector();
            phone.Do("tap \"Barn 1\"");
            Assert.StartsWith(HouseRun.Barn, phone.WaitFor("Age 22"));
            Assert.Equal(22, BitConverter.ToInt32(run.Held("10.0/259.0/25.0"), 0));
        }

        [Fact]
        public void FarmConditionsShowsEveryHouseAndViewHouseOpensIt()
        {
            var phone = run.Phone;
            phone.Do("menu \"Farm Conditions\"");
            var screen = phone.WaitFor("Water | 9,876 L");
            Assert.StartsWith("== Farm Conditions ==", screen);
            Assert.Contains("\"Barn 1 | Age | 22 | Mode | Power | Set Temp | 70.7 °F | Avg Temp | 71.4 °F | Water | 12,345 L | [View House]\"", screen);
            Assert.Contains("\"Shed 2 | Age | 35 | Mode | Tunnel | Set Temp | 75.2 °F | Avg Temp | 76.3 °F | Water | 9,876 L | [View House]\"", screen);
            // Shed's controller is in alarm, Barn's is not.
            var shed = screen.IndexOf("\"Shed 2 | Age");
            Assert.Contains("Image AlarmImage (alarm_green.png)", screen.Substring(0, shed));
            Assert.Contains("Image AlarmImage (alarm_red.png)", screen.Substring(shed));

            phone.Do("tap \"View House\"");
            Assert.Contains("Label TitleLabel: \"Current Conditions\"", phone.WaitFor("Age 22"));

            // The feed tile keeps its total when a later change hides a tile, and shows a total that changes alone.
            phone.WaitFor("Row: \"Feed | 450 kg\"");
            try
            {
                run.Write("10.1/564.0/173.0", BitConverter.GetBytes(0u));
                Assert.Contains("Row: \"Feed | 450 kg\"", phone.WaitForNo("CO2 Sensor"));
                run.Write("10.1/77.0/264.0/265.0/347.0/126.0", BitConverter.GetBytes(46000u));
                phone.WaitFor("Row: \"Feed | 460 kg\"");
            }
            finally
            {
                run.Write("10.1/564.0/173.0", BitConverter.GetBytes(1u));
                run.Write("10.1/77.0/264.0/265.0/347.0/126.0", BitConverter.GetBytes(45000u));
            }
        }

        [Fact]
        public void NotificationsListTheGatewaysMessagesAndDismissingThemReachesIt()
        {
            var phone = run.Phone;
            run.ToBarn();
            var screen = phone.Do("tap Messages");
            Assert.Contains("\"Barn | ", screen);
            Assert.Contains("| Your mobile server is not connected to some houses.\"", screen);
            phone.Do("tap Barn");
            phone.Do("tap \"Dismiss Notification\"");
            run.Phone.WaitForNo("\"Barn | ");
            Assert.Contains("\"Shed | ", phone.Screen);

            phone.Do("menu \"Farm Conditions\"");
            Assert.Contains("| New upate is available for this mobile server.\"", phone.Do("tap Messages"));
            phone.Do("tap Shed");
            phone.Do("tap Dismiss");
            phone.WaitFor("There are no notifications for this mobile server.");
            Assert.Equal("[]", run.HeldText("700.0/30001.0"));
        }

        [Fact]
        public void TheMenusListTheirItemsAndEachOpensItsPage()
        {
            var phone = run.Phone;
            var pages = new[]
            {
                ("Alarms", "Alarms"), ("Current Conditions", "Current Conditions"), ("Outputs and Temperatures", "Outputs and Temperatures"),
                ("Ventilation Settings", "Ventilation Settings"), ("Curves", "Curves"), ("Management", "Management"), ("Clocks", "Clocks"),
                ("Programs", "Programs"), ("History", "History"), ("Manage Houses", "House Management"),
            };
            Assert.Contains("Menu: " + string.Join(" | ", pages.Take(9).Select(p => p.Item1)) + " | Farm Conditions | Manage Houses | Logout", run.ToBarn());
            foreach (var (item, title) in pages)
            {
                phone.Do("menu \"" + item + "\"");
                Assert.StartsWith(HouseRun.Barn, phone.WaitFor("Label TitleLabel: \"" + title + "\""));
            }

            Assert.Contains("Menu: Farm Conditions | Manage Houses | Logout", phone.Do("menu \"Farm Conditions\""));
            Assert.StartsWith("== House Management ==", phone.Do("menu \"Manage Houses\""));
            Assert.Contains("Row: \"Shed 2 | CT3 | 127.0.0.1 | Connected | [Remove]\"", phone.Screen);
            // Back from the overview's house management returns to Farm Conditions.
            Assert.StartsWith("== Farm Conditions ==", phone.Do("back"));
        }
    }
}
