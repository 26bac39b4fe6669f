using System;
using Xunit;

namespace API.Mobile.CT3.Tests.Management
{
    /// <summary>A15: history, from the menu, against the gateway stand-in.</summary>
    public sealed class HistoryTests : IClassFixture<ManagementRun>
    {
        readonly ManagementRun run;

        public HistoryTests(ManagementRun run)
        {
            this.run = run;
        }

        [Fact]
        public void WaterAndMortalityHistoryListTheDaysTheChartHoldsThemAndTheResetReachesTheGateway()
        {
            var phone = run.Phone;
            phone.Do("menu History");
            phone.WaitFor("Row: \"Reset\"");
            phone.Do("tap Production");
            phone.WaitFor("Row: \"Eggs\"");
            phone.Do("tap Water");
            // Today (day 13) first, then the days newest first.
            phone.WaitFor("Row: \"10 | 12\"");
            // PhoneRun joins lines with AppendLine, so carriage returns are removed to let the
            // patterns match on "\n" alone.
            var days = phone.WaitFor("Row: \"13 | 5\"").Replace("\r", "");
            // Each pattern allows indented lines between rows but requires 13, 12 and 11 in that
            // order.
            Assert.Matches("Row: \"13 \\| 5\"(\n .*)*\n  Row: \"12 \\| 14\"(\n .*)*\n  Row: \"11 \\| 13\"", days);
            phone.Do("tap Graph");
            // The chart runs oldest first, the reverse of the list: day 10's 12 is point 0 and
            // today's 5 is point 3.
            Assert.Contains("Chart HistoryProductionWaterChartView Water: 0,12 1,13 2,14 3,5 4,0", phone.Screen);

            phone.Do("back");
            phone.Do("tap Mortality");
            phone.WaitFor("11 | 4 | 2 | 6");
            // [\s\S]* crosses any lines between rows while still requiring days 13, 12 and 11 in
            // that order.
            Assert.Matches("Row: \"13 \\| 2 \\| 1 \\| 3\"[\\s\\S]*\n  Row: \"12 \\| 5 \\| 1 \\| 6\"[\\s\\S]*\n  Row: \"11 \\| 4 \\| 2 \\| 6\"", phone.WaitFor("Row: \"13 | 2 | 1 | 3\"").Replace("\r", ""));

            phone.Do("back");
            // Two backs return from Mortality through Production to History, where the Reset row
            // is.
            phone.Do("back");
            phone.Do("tap Reset");
            phone.Do("answer Yes");
            phone.Do("answer \"Current House\"");
            Assert.True(BitConverter.ToBoolean(run.HeldOnceWritten("10.1/371.0", v => v[0] != 0), 0));
        }

        [Fact]
        public void BirdHistoryHeadsEachColumnWithItsOwnName()
        {
            var phone = run.Phone;
            phone.Do("menu History");
            phone.WaitFor("Row: \"Reset\"");
            phone.Do("tap Birds");
            var screen = phone.WaitFor("Row: \"13 | 0.055 | 0.056 | 0.052 | 5.4 | 53\"").Replace("\r", "");
            // The five column headings must follow one another in this order, each with its own
            // name.
            Assert.Contains("Label: \"Weight\"\nLabel: \"Standard\"\nLabel: \"Growth\"\nLabel: \"Uniformity\"\nLabel: \"No.\"", screen);
        }

        [Fact]
        public void EggHistoryShowsTodaysTotalAsTheControllerCountsOn()
        {
            var phone = run.Phone;
            phone.Do("menu History");
            phone.WaitFor("Row: \"Reset\"");
            phone.Do("tap Production");
            phone.WaitFor("Row: \"Eggs\"");
            phone.Do("tap Eggs");
            phone.WaitFor("Row: \"10 | 113 | 110\"");
            // Today's total (10.1/706.0/349.0/347.0/361.0) changes on the controller while the page is open.
            run.Write("10.1/706.0/349.0/347.0/361.0", BitConverter.GetBytes(70));
            // The today row must take the written 70 without the page being reopened.
            Assert.Contains("Row: \"0 | 70\"", phone.WaitFor("| 70\""));
        }
    }
}
