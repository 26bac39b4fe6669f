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
        public void MortalityShowsTheDayAndAnEnteredCountAndTheResetReachTheGateway()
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

            phone.Do("back");
            phone.Do("tap Reset");
            phone.Do("answer Yes");
            Assert.True(BitConverter.ToBoolean(run.HeldOnceWritten("384.1", v => v[0] != 0), 0));
        }
    }
}
