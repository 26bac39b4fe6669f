using System;
using Xunit;

namespace API.Mobile.CT3.Tests.Management
{
    /// <summary>A14: daily and flock management, from the menu, against the gateway stand-in.</summary>
    public sealed class ManagementTests : IClassFixture<ManagementRun>
    {
        readonly ManagementRun run;

        public ManagementTests(ManagementRun run)
        {
            this.run = run;
        }

        [Fact]
        public void MortalityAndWaterShowTheStandInsDayAndAnEnteredCountAndTheResetReachIt()
        {
            var phone = run.Phone;
            phone.Do("menu Management");
            var menu = phone.WaitFor("Row: \"Reset\"");
            Assert.Contains("Row: \"Mortality\"\n  Row: \"Water\"\n  Row: \"Feed\"\n  Row: \"Relationships\"\n  Row: \"Inventory\"\n  Row: \"Flock\"\n  Row: \"Egg\"", menu.Replace("\r", ""));

            phone.Do("tap Mortality");
            var mortality = phone.WaitFor("Entry PickedUpDeadEntry: \"\" (24)").Replace("\r", "");
            Assert.Contains("Label: \"Currently housed\"\nLabel: \"21\"", mortality);
            Assert.Contains("Label: \"Today\"\nLabel: \"33\"\nLabel: \"35\"\nLabel: \"29\"", mortality);
            phone.Do("enter PickedUpDeadEntry 7");
            Assert.Equal(7u, BitConverter.ToUInt32(run.HeldOnceWritten("10.1/273.0/361.0/353.0", v => BitConverter.ToUInt32(v, 0) == 7), 0));
            phone.WaitFor("Entry PickedUpDeadEntry: \"\" (7)");

            // Water: the increment table and the graphs from the stand-in's day logs (06:00, 07:00, 08:00 today).
            phone.Do("back");
            phone.Do("tap Water");
            phone.WaitFor("Increment Table");
            phone.Do("tap \"Increment Table\"");
            Assert.Matches("Row: \"13 \\| [^|]*08:00 \\| 600\"[\\s\\S]*\n  Row: \"13 \\| [^|]*07:00 \\| 500\"", phone.WaitFor("| 400\"").Replace("\r", ""));
            phone.Do("back");
            phone.Do("tap \"Cumulative Graph\"");
            Assert.Matches("Chart TeeChartView: \"\": \\([^)]*, 1000\\) \\([^)]*, 1500\\) \\([^)]*, 2100\\)\r?\n", phone.WaitFor("2100)"));

            phone.Do("back");
            phone.Do("back");
            phone.Do("tap Reset");
            phone.Do("answer Yes");
            Assert.True(BitConverter.ToBoolean(run.HeldOnceWritten("384.1", v => v[0] != 0), 0));
        }
    }
}
