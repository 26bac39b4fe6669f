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
            Assert.Matches("Chart TeeChartView : [^ ]*,1000 [^ ]*,1500 [^ ]*,2100\r?\n", phone.WaitFor(",2100"));
            // A new consumption period is asked about first (it clears the cumulative data and the increments).
            phone.Do("back");
            phone.Do("enter PreviousConsumedPeriodEntry 6");
            phone.Do("answer Yes");
            Assert.Equal(6u, Count("10.1/120.0/264.0/382.0", 6));
            // The comparison graph shows a CT3 house: switched to the CT2 house, it says so and goes back to Water Management.
            phone.Do("tap \"Comparison Graph\"");
            phone.Do("tap \"North Farm - Broiler 1\"");
            phone.Do("tap \"Broiler 2 (CT2)\"");
            phone.WaitFor("You have switched from a CT3 to a CT2.");
            phone.Do("answer OK");
            phone.WaitFor("Label TitleLabel: \"Water Management\"");
            phone.Do("tap \"North Farm - Broiler 2 (CT2)\"");
            phone.Do("tap \"Broiler 1\"");
            phone.WaitFor("== Broiler 1 ==");

            phone.Do("back");
            phone.Do("tap Reset");
            phone.Do("answer Yes");
            Assert.True(BitConverter.ToBoolean(run.HeldOnceWritten("384.1", v => v[0] != 0), 0));
        }

        [Fact]
        public void EggFeedInventoryAndRelationshipEntriesReachTheGateway()
        {
            var phone = run.Phone;
            phone.Do("menu Management");
            phone.WaitFor("Row: \"Egg\"");
            phone.Do("tap Egg");
            phone.WaitFor("CollectedCulledEntry");
            phone.Do("tap Collected");
            phone.Do("enter CollectedCulledEntry 9");
            Assert.Equal(9u, Count("10.1/706.0/712.0/354.0", 9));
            phone.Do("back");
            phone.Do("tap Feed");
            // A period that is not a whole number is left out (it used to stop the app).
            phone.Do("enter PreviousConsumedPeriodEntry 5.5");
            phone.Do("enter PreviousConsumedPeriodEntry 5");
            Assert.Equal(5u, Count("10.1/77.0/264.0/382.0", 5));
            phone.Do("back");
            // Kilograms typed, grams held.
            phone.Do("tap Inventory");
            phone.WaitFor("Bin 01");
            phone.Do("enter DeliveredEntry 700");
            Assert.Equal(700000u, Count("10.1/741.0/374.0/376.0", 700000));
            // Each bin has its own values (bin index in part 1, 741.K).
            phone.Do("pick ItemPicker \"Bin 02\"");
            Assert.Matches("Label: \"Silo South\"[\\s\\S]*Label: \"8200\"\r?\nLabel: \"Last delivered\"\r?\nLabel: \"2500\"", phone.WaitFor("Silo South"));
            phone.Do("back");
            phone.Do("tap Relationships");
            phone.Do("enter EstWeightEntry 2.5");
            Assert.Equal(2500u, Count("10.1/378.0/381.0", 2500));
        }

        [Fact]
        public void FlockSetupDeliveryStandardAndCalibrationReachTheGateway()
        {
            var phone = run.Phone;
            phone.Do("menu Management");
            phone.WaitFor("Row: \"Flock\"");
            phone.Do("tap Flock");
            phone.Do("tap Info");
            phone.Do("tap SetupButton");
            phone.Do("enter FlockNumberEntry 42");
            phone.Do("enter SetupDayEntry 3");
            phone.Do("enter InitialWeightEntry 0.05");
            phone.Do("tap Agree");
            Assert.Equal(42u, Count("10.1/450.0/461.0", 42));
            Assert.Equal(3u, Count("10.1/450.0/464.0", 3));
            Assert.Equal(50u, Count("10.1/450.0/462.0", 50));
            phone.WaitFor("Label: \"42\"");
            phone.Do("tap DeliverButton");
            phone.Do("enter DeliverDayEntry 40");
            phone.Do("enter DeliverWeightEntry 2.4");
            phone.Do("tap AgreeButton");
            Assert.Equal(40u, Count("10.1/450.0/465.0", 40));
            Assert.Equal(2400u, Count("10.1/450.0/468.0", 2400));
            phone.Do("back");
            // The standard's bend points come sorted by day: the three held ones last, the first unset (3) first.
            phone.Do("tap Standard");
            var standard = phone.WaitFor("(0.43)").Replace("\r", "");
            Assert.Matches("Entry DayWeekEntry: \"\" \\(7\\)\n    Entry StandardEntry: \"\" \\(0.18\\)", standard);
            phone.Do("enter StandardEntry 0.12");
            Assert.Equal(120u, Count("10.1/450.0/459.0/134.3/457.0", 120));
            // A day typed with a decimal point is not a day: it is left out, and the page stays.
            Assert.Contains("Entry DayWeekEntry", phone.Do("enter DayWeekEntry 7.5"));
            phone.Do("back");
            phone.Do("tap Calibration");
            phone.Do("tap Calibrate");
            Assert.True(BitConverter.ToBoolean(run.HeldOnceWritten("10.1/450.0/78.0/441.0/475.0", v => v[0] != 0), 0));
        }

        uint Count(string address, uint expected) =>
            BitConverter.ToUInt32(run.HeldOnceWritten(address, v => v != null && BitConverter.ToUInt32(v, 0) == expected), 0);
    }
}
