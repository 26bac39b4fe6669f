/*
 * Drives the signed-in phone app through its Clocks pages and checks two things: what each clock
 * page shows, and the raw values the gateway holds after an edit is sent. ClocksFixture is created
 * once and shared by every test in ClocksTests. The selected house and the gateway's values
 * therefore carry over from one test to the next. Kinds remembers the house, so the house switch
 * is only tapped when the house changes. Each test opens a page with Open, edits through Time or a
 * typed entry, then reads the write back with Held. It compares the result with times converted to
 * seconds or, for CT2 schedules, minutes.
 */
using System;
using System.Linq;
using API.Mobile.CT3.Tests.Host;
using Xunit;

namespace API.Mobile.CT3.Tests.Clocks
{
    /// <summary>
    /// The app signed in to the gateway stand-in (clocks.json: house 1 CT3, house 2 CT2), started once for the class.
    /// </summary>
    public sealed class ClocksFixture : GatewayRun
    {
        /// <summary>
        /// Tracks the house selected in the app. It starts as the house the base constructor signs
        /// in to. It must stay in step with the screen, because switching taps the current house's
        /// full title.
        /// </summary>
        string current = "Broiler 1";

        public ClocksFixture() : base("clocks.json", "North Farm - Broiler 1")
        {
        }

        /// <summary>Opens Clocks in the house and waits for the text to show.</summary>
        public string Kinds(string house, string shown)
        {
            Phone.Do("menu Clocks");
            // The house picker is only opened on a change: tapping the selected house's full title
            // lists the houses, and the new house is then tapped by its short name.
            if (house != current)
            {
                Phone.Do("tap \"North Farm - " + current + "\"");
                Phone.Do("tap \"" + house + "\"");
                current = house;
            }
            return Phone.WaitFor(shown);
        }

        /// <summary>Opens Clocks in the house, then the kind's list and the clock's details.</summary>
        public string Open(string house, string kind, string clock, string shown)
        {
            // Waits for the kind's row to be listed so the following tap targets a shown item.
            Kinds(house, "Row: \"" + kind + "\"");
            Phone.Do("tap \"" + kind + "\"");
            // A null clock is for kinds that open straight to their details, as PDS Flush does in
            // its test.
            if (clock != null)
            {
                Phone.WaitFor("Row: \"" + clock);
                Phone.Do("tap \"" + clock + "\"");
            }
            return Phone.WaitFor(shown);
        }

        /// <summary>Taps the time shown, types it in the editor's fields (those given) and sends it.</summary>
        public void Time(string shown, string hours, string minutes, string seconds = null, string button = "OK")
        {
            Phone.Do("tap " + shown);
            // A null hours or seconds leaves that field untyped. For example, null, 20, 0 on the
            // 0:15:00 cell is sent as 1200 seconds, and 9, 15 with no seconds is a CT2 time in
            // minutes.
            if (hours != null)
                Phone.Do("type HoursEntry " + hours);
            Phone.Do("type MinutesEntry " + minutes);
            if (seconds != null)
                Phone.Do("type SecondsEntry " + seconds);
            Phone.Do("tap \"" + button + "\"");
        }

        /// <summary>The stand-in's value at the address once it is the one expected (or the last seen).</summary>
        public uint Held(string address, uint expected) => Number(HeldOnceWritten(address, held => Number(held) == expected));

        /// <summary>
        /// Pads the held bytes with four zeros so values shorter than four bytes still convert. For
        /// example, {2} becomes {2,0,0,0,0} and reads as 2 on a little-endian machine; bytes past
        /// the fourth are ignored.
        /// </summary>
        static uint Number(byte[] held) => BitConverter.ToUInt32(held.Concat(new byte[4]).ToArray(), 0);
    }

    /// <summary>
    /// All tests run against the same app and gateway. A test that changes a value others depend on
    /// either picks a different clock or writes the value back.
    /// </summary>
    public class ClocksTests : IClassFixture<ClocksFixture>
    {
        readonly ClocksFixture app;

        public ClocksTests(ClocksFixture app)
        {
            this.app = app;
        }

        [Fact]
        public void FeedClockCT3ShowsItsEventsAndSendsEdits()
        {
            // Lists all eight kinds a CT3 house shows, in order, before any of them is opened.
            app.Kinds("Broiler 1", "Row: \"Light\"\n  Row: \"Feed\"\n  Row: \"PDS Flush\"\n  Row: \"Spare\"\n  Row: \"Female Water\"\n"
                + "  Row: \"Male Water\"\n  Row: \"Feeder Fill\"\n  Row: \"Weigh Fill\"\n");
            var screen = app.Open("Broiler 1", "Feed", "Feed 2", "10:10");
            Assert.Contains("Row: \"6:10 | 6:40:00 | 0:15:00\"", screen);
            Assert.Contains("Row: \"14:10 | 14:40:00 | 0:15:00\"", screen);
            Assert.Contains("Entry EventsEntry: \"\" (3)", screen);
            // The On list gives each switch as seconds after midnight, with 1 for on and 0 for
            // off. For example, 22200 is 6:10 and 24000 is 6:40, matching the first row.
            app.Phone.WaitFor("On: 22200,1 24000,0 36600,1 38400,0 51000,1 52800,0 |");

            // An on time sent to all houses, a run time to this one, then the number of events.
            app.Time("10:10", "11", "5", null, "Send to All");
            // 11:05 is 11*3600 + 5*60 = 39900 seconds. It is held in both house 1 and house 2
            // because it was sent to all houses.
            Assert.Equal(39900u, app.Held("10.1/74.1/134.0/149.1/249.0", 39900));
            Assert.Equal(39900u, app.Held("10.2/74.1/134.0/149.1/249.0", 39900));
            app.Phone.WaitFor("11:05 | 10:40:00");

            app.Time("0:15:00", null, "20", "0");
            // 0:20:00 is 1200 seconds, written only to house 1 under the run-time leaf 251.0.
            Assert.Equal(1200u, app.Held("10.1/74.1/134.0/149.0/251.0", 1200));

            app.Phone.Do("type EventsEntry 2");
            // The events count is only sent once the answer picks which houses get it.
            app.Phone.Do("answer \"Current House\"");
            Assert.Equal(2u, app.Held("10.1/74.1/134.0/174.0", 2));
        }

        [Fact]
        public void FeedClockCT3ClearsAnEventsCountThatIsNoNumber()
        {
            app.Open("Broiler 1", "Feed", "Feed 2", "10:10");
            // "2x" is not a number, so the entry returns to the empty state it had on opening and
            // nothing is written.
            app.Phone.Do("type EventsEntry 2x");
            Assert.Contains("Entry EventsEntry: \"\" (3)", app.Phone.WaitFor("Entry EventsEntry: \"\""));
        }

        [Fact]
        public void FeedClockCT2ShowsItsEventsAndDaysAndSendsEdits()
        {
            // A CT2 clock without run times has its eight events, times in minutes.
            app.Kinds("Broiler 2 (CT2)", "Row: \"Spare\"\n  Row: \"Male Water\"\n  Row: \"Water\"\n  Row: \"Weigh Fill\"\n  Row: \"Fill\"\n");
            var screen = app.Open("Broiler 2 (CT2)", "Feed", "CT2 Feed 1", "20:00");
            Assert.Contains("Row: \"8:00 | 8:30\"", screen);
            // 21600 and 23400 are 6:00 and 6:30 in seconds, so the On list stays in seconds even
            // though CT2 times are held in minutes.
            app.Phone.WaitFor("On: 21600,1 23400,0 28800,1 30600,0 ");
            Assert.Contains("Label Sunday1: \" \"", screen);
            Assert.Contains("Label Sunday2: \"X\"", screen);

            // Tapping a day that shows blank sets it, and the gateway then holds 1 for that day's
            // element.
            app.Phone.Do("tap Sunday1");
            Assert.Equal(1u, app.Held("796.2/74.0/593.0/592.13", 1));
            app.Time("8:00", "9", "15");
            // 9:15 as a CT2 time is 9*60 + 15 = 555 minutes, held under the second event (149.1).
            Assert.Equal(555u, app.Held("796.2/74.0/134.0/149.1/249.0", 555));
        }

        [Fact]
        public void LightClockShowsItsEventsAndSendsATime()
        {
            var screen = app.Open("Broiler 1", "Light", "Light 2", "18:10");
            Assert.Contains("Row: \"6:10 | on | 0:10 | 80\"", screen);
            app.Phone.WaitFor("On: 0,1 22200,1 43800,0 65400,1 86400,1 |");

            app.Time("12:10", "1", "0");
            Assert.Equal(46800u, app.Held("10.1/88.1/134.0/149.1/252.0", 46800));

            // A count the keypad allows but no clock has (-1) is dropped, and the page takes the next one.
            app.Phone.Do("type EventsEntry -1");
            app.Phone.Do("type EventsEntry 2");
            app.Phone.Do("answer \"Current House\"");
            Assert.Equal(2u, app.Held("10.1/88.1/134.0/174.0", 2));
        }

        [Fact]
        public void WeighFillClockDropsANegativeNumberOfEventsAndPreset()
        {
            // Weigh Fill 1, so that Weigh Fill 2 keeps its three events for OnOffClockShowsItsEventsAndSendsATime.
            app.Open("Broiler 1", "Weigh Fill", "Weigh Fill 1", "Entry EventsEntry");
            // -1 is typed first so that the page must drop it; the 2 that follows is the count
            // actually sent.
            app.Phone.Do("type EventsEntry -1");
            app.Phone.Do("type EventsEntry 2");
            app.Phone.Do("answer \"Current House\"");
            Assert.Equal(2u, app.Held("10.1/649.0/134.0/174.0", 2));

            // The preset in kilograms, sent in grams.
            app.Phone.Do("type PresetEntry -1");
            app.Phone.Do("type PresetEntry 11");
            // 11 kg times 1000 gives 11000 grams; the -1 typed before it is not written.
            Assert.Equal(11000u, app.Held("10.1/649.0/729.0", 11000));
        }

        [Fact]
        public void PdsFlushClockShowsItsEventsAndDaysAndSendsOutputs()
        {
            var screen = app.Open("Broiler 1", "PDS Flush", null, "14:00");
            Assert.Contains("Row: \"6:00 | 6:30:00 | 0:15:00 | 1:00:00 | 2/4\"", screen);
            Assert.Contains("Label Sunday1: \"X\"", screen);
            app.Phone.WaitFor("On: 21600,1 23400,0 36000,1 37800,0 50400,1 52200,0 |");

            // Opens the outputs picker from the row's 2/4 cell. Selecting all is held as 15, which
            // has its four low bits set.
            app.Phone.Do("tap 2/4");
            app.Phone.Do("tap \"Select All\"");
            app.Phone.Do("tap Ok");
            Assert.Equal(15u, app.Held("10.1/587.0/134.0/149.0/597.0", 15));
        }

        [Theory]
        [InlineData("Broiler 1", "Spare", "Spare 2", "1/100", "6:40:00", 2)]
        [InlineData("Broiler 1", "Female Water", "Female Water 2", "1/647", "0:15:00", 0)]
        [InlineData("Broiler 1", "Male Water", "Male Water 2", "1/646", "6:10", 1)]
        [InlineData("Broiler 1", "Feeder Fill", "Feeder Fill 2", "1/650", "6:40:00", 2)]
        [InlineData("Broiler 1", "Weigh Fill", "Weigh Fill 2", "1/649", "0:15:00", 0)]
        [InlineData("Breeder 3", "Male Feed", "Male Feed 2", "3/644", "6:10", 1)]
        [InlineData("Breeder 3", "Feed Winch", "Winch 2", "3/648", "0:15:00", 0)]
        public void OnOffClockShowsItsEventsAndSendsATime(string house, string kind, string clock, string root, string shown, int field)
        {
            // Every kind in the data starts from the same schedule, so one set of expected rows
            // and one On list cover them all.
            var screen = app.Open(house, kind, clock, "14:10");
            Assert.Contains("Row: \"10:10 | 10:40:00 | 0:15:00\"", screen);
            app.Phone.WaitFor("On: 22200,1 24000,0 36600,1 38400,0 51000,1 52800,0 |");

            // The first event's run time becomes 0:25:00, its on time (hh:mm) or off time (hh:mm:ss) 7:00.
            app.Time(shown, field == 0 ? "0" : "7", field == 0 ? "25" : "0", field == 1 ? null : "0");
            // The leaf array follows the same order as field. For example, root 1/646 with field 1
            // gives 10.1/646.1/134.0/149.0/249.0.
            var address = "10." + root + ".1/134.0/149.0/" + new[] { "251.0", "249.0", "248.0" }[field];
            Assert.Equal(field == 0 ? 1500u : 25200u, app.Held(address, field == 0 ? 1500u : 25200u));
        }

        [Fact]
        public void MaleFeedClockShowsTheDayAsHeldWhenItsSendIsCancelled()
        {
            app.Open("Breeder 3", "Male Feed", "Male Feed 2", "Label Monday1: \" \"");
            app.Phone.Do("tap Monday1");
            app.Phone.Do("answer Cancel");
            // After Cancel, the day label still shows blank, as it did before the tap.
            Assert.Contains("Label Monday1: \" \"", app.Phone.Screen);
        }

        [Fact]
        public void FemaleFeedClockShowsItsEventsAndDaysAndSendsADayToAllHouses()
        {
            var screen = app.Open("Breeder 3", "Female Feed", "Female Feed 2", "14:10");
            Assert.Contains("Row: \"6:10 | 6:40:00 | 0:15:00\"", screen);
            Assert.Contains("Label Monday1: \" \"", screen);
            app.Phone.WaitFor("On: 22200,1 24000,0 36600,1 38400,0 51000,1 52800,0 |");

            app.Phone.Do("tap Monday1");
            // Answering All Houses writes the same day value to house 3, where the page is, and to
            // house 1.
            app.Phone.Do("answer \"All Houses\"");
            Assert.Equal(87u, app.Held("10.3/645.0/593.0/592.0", 87));
            Assert.Equal(87u, app.Held("10.1/645.0/593.0/592.0", 87));
        }

        [Theory]
        [InlineData("Broiler 2 (CT2)", "Spare", "CT2 Spare 1", "2/100.0", "249.0")]
        [InlineData("Broiler 2 (CT2)", "Water", "CT2 Female Water 1", "2/647.0", "252.0")]
        [InlineData("Broiler 2 (CT2)", "Fill", "Fill", "2/650.0", "252.0")]
        [InlineData("Breeder 4 (CT2)", "Female Feed", "CT2 Female Feed 1", "4/645.0", "252.0")]
        [InlineData("Breeder 4 (CT2)", "Male Feed", "CT2 Male Feed 1", "4/644.0", "251.0")]
        [InlineData("Breeder 4 (CT2)", "Feed Winch", "CT2 Winch 1", "4/648.0", "251.0")]
        public void CT2ClockShowsItsEightEventsAndSendsATime(string house, string kind, string clock, string root, string field)
        {
            var screen = app.Open(house, kind, clock, "Row: \"20:00 | ");
            Assert.Contains("Row: \"8:00 | ", screen);
            app.Phone.WaitFor("On: 21600,1 2");

            // A run time (seconds) becomes 0:20:00, the second event's on or start time (minutes) 9:15.
            if (field == "251.0")
                app.Time("0:15:00", "0", "20", "0");
            else
                app.Time("8:00", "9", "15");
            // For example, root 2/647.0 with field 252.0 gives 796.2/647.0/134.0/149.1/252.0 and
            // expects 555 minutes. Field 251.0 uses the first event (149.0) and expects 1200
            // seconds.
            var address = "796." + root + "/134.0/149." + (field == "251.0" ? "0/" : "1/") + field;
            Assert.Equal(field == "251.0" ? 1200u : 555u, app.Held(address, field == "251.0" ? 1200u : 555u));
        }

        [Fact]
        public void CT2SpareClockInRuntimeModeShowsItsStartTimes()
        {
            // In runtime mode the rows show start (minutes) and run time instead of on and off.
            app.Write("796.2/100.0/797.0", BitConverter.GetBytes(true));
            // The flag is written back to false in finally, so later tests on the shared fixture
            // see the clock out of runtime mode even when the check fails.
            try
            {
                var screen = app.Open("Broiler 2 (CT2)", "Spare", "CT2 Spare 1", "Row: \"20:00 | ");
                // Here 6:00 is shown as the start with a 0:15:00 run time, in place of on and off
                // times.
                Assert.Contains("Row: \"6:00 | 0:15:00\"", screen);
            }
            finally
            {
                app.Write("796.2/100.0/797.0", BitConverter.GetBytes(false));
            }
        }
    }
}
