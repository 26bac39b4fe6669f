using System;
using System.Text;
using Xunit;

namespace API.Mobile.CT3.Tests.HouseScreens
{
    /// <summary>
    /// Current conditions, outputs and temperatures, alarms, programs and the controller's popups, run from the
    /// program's start against the gateway stand-in (screens.json; temperatures are shown in °F, held in 0.01 °C).
    /// </summary>
    public class HouseScreensTests : IClassFixture<HouseScreensRun>
    {
        readonly HouseScreensRun run;

        public HouseScreensTests(HouseScreensRun run)
        {
            this.run = run;
        }

        static byte[] Int(int value) => BitConverter.GetBytes(value);

        /// <summary>
        /// BitConverter gives a single byte for a bool, so the flags the app writes are compared as
        /// that one byte.
        /// </summary>
        static byte[] True => BitConverter.GetBytes(true);

        [Fact]
        public void CurrentConditionsShowTheHouseAndItsWaterPage()
        {
            var phone = run.Phone;
            phone.Do("menu \"Current Conditions\"");
            var screen = phone.WaitFor("Row: \"Set Temperature | 70.7 °F\"");
            Assert.Contains("Row: \"Average Temperature | 71.4 °F\"", screen);
            Assert.Contains("Row: \"House RH | 53 %\"", screen);
            Assert.Contains("Row: \"Water | 12,345 L\"", screen);

            // The average row opens a sheet with each sensor's own reading; answering OK closes it
            // before the next tap.
            Assert.Contains("Sheet: Average Temperature [* Sensor 1: 71.8] [* Sensor 2: 72.4]", phone.Do("tap \"Average Temperature\""));
            phone.Do("answer OK");

            phone.Do("tap Graph");
            // Each point's x part may be anything without a space, so only the values 70.7 and
            // 71.6 are pinned; waiting for ",71.6" lets the chart finish loading first.
            Assert.Matches("Chart TeeChartView : [^ ]*,70.7 [^ ]*,71.6", phone.WaitFor(",71.6"));
            phone.Do("back");
            phone.Do("tap Water");
            Assert.Contains("Label: \"12,345\"", phone.WaitFor("Label TitleLabel: \"Today's Water\""));
            phone.Do("back");
            phone.Do("tap \"Bird Weight\"");
            phone.WaitFor("Row CarouselBirdWeight: \"House | Bird Weight | 1.85 kg");
            phone.Do("back");
            phone.Do("tap \"Switch Status\"");
            phone.WaitFor("Row: \"8\"");
            phone.Do("back");
            phone.Do("tap \"Run Times\"");
            phone.WaitFor("Row: \"Heat Zones | 1:00\"");
            phone.Do("tap \"Heat Zones\"");
            // The runtime list opens as a popup, so Close is tapped before going back.
            phone.WaitFor("Row RuntimeCollectionView: \"Heater 2");
            phone.Do("tap Close");
            phone.Do("back");
        }

        [Fact]
        public void AnEditedHeaterTemperatureReachesTheGateway()
        {
            var phone = run.Phone;
            phone.Do("menu \"Outputs and Temperatures\"");
            phone.WaitFor("Row OutputsAndTempsListView: \"Heater 1 | 68.0 | 69.8 | 67.6\"");
            phone.Do("tap \"Heater 1\"");
            phone.Do("type OnEntry 59.0");
            phone.Do("tap OkButton");
            // 59.0 °F is 15 °C, so the heater's on temperature (193.0) must reach house 1 as 1500.
            Assert.Equal(Int(1500), run.Value("10.1/81.0/193.0", Int(1500)));
            phone.WaitFor("Heater 1 | 59.0 | 69.8");

            // Send to All: the house index 0, which the gateway gives to every house
            phone.Do("tap \"Heater 2\"");
            phone.Do("type OffEntry 68.0");
            phone.Do("tap SendToAllButton");
            // 68.0 °F is 20 °C, written to the off temperature (192.0) of the second heater (81.1)
            // as 2000.
            Assert.Equal(Int(2000), run.Value("10.1/81.1/192.0", Int(2000)));
            // The same value must also arrive under the second house, 10.2.
            Assert.Equal(Int(2000), run.Value("10.2/81.1/192.0", Int(2000)));

            phone.Do("tap \"House Environment\"");
            Assert.Contains("Label: \"59.0\"", phone.WaitFor("Entry FlushingSetTempEntry"));
            // 60.8 °F is 16 °C, so 1600 is expected; answering "Current House" limits the write to
            // house 1 (10.1).
            phone.Do("type FlushingSetTempEntry 60.8");
            phone.Do("tap \"Submit Changes\"");
            phone.Do("answer \"Current House\"");
            Assert.Equal(Int(1600), run.Value("10.1/587.0/191.0", Int(1600)));
            // Text that is no number sends nothing and is cleared
            phone.Do("type FlushingSetTempEntry 6x");
            phone.Do("type RegulatorSetpointEntry 1.5");
            phone.Do("tap \"Submit Changes\"");
            phone.Do("answer \"Current House\"");
            phone.WaitFor("Entry FlushingSetTempEntry: \"\"");

            // The house is a breeder (BRD): its egg room
            phone.Do("tap \"Egg Room\"");
            phone.WaitFor("Row: \"Temperature Set Point | 64.4");
            phone.Do("tap Heater");
            phone.Do("type ValOnEntry 59.0");
            phone.Do("type ValOffEntry 68.0");
            phone.Do("tap OkButton");
            // The egg room keeps the same split as the heater rows: 193 carries the on value (59.0
            // °F → 1500) and 192 the off value (68.0 °F → 2000), here under element 2.
            Assert.Equal(Int(1500), run.Value("10.1/670.0/193.2", Int(1500)));
            Assert.Equal(Int(2000), run.Value("10.1/670.0/192.2", Int(2000)));

            // A CT2 breeder has no House Environment tab, so the egg room is the second one: it still shows an egg room
            // value that the controller sends together with another tab's; from the House Environment tab the carousel
            // goes back to the first tab and drops it
            phone.Do("tap \"House Environment\"");
            phone.Do("tap \"North Farm - Broiler 1\"");
            phone.Do("tap \"Broiler 2 (CT2)\"");
            // Switching to the CT2 house must drop the House Environment tab from the carousel.
            phone.WaitForNo("Row OutputsAndTempsCarouselView: \"House Environment\"");
            // House 1's max variable speed is not kept for house 2's exhaust fan row
            phone.WaitFor("Row OutputsAndTempsListView: \"Exhaust Fan 1");
            phone.Do("tap \"Egg Room\"");
            phone.WaitFor("Row: \"Heater | 60.8");
            // Both values go in one message; 1400 is 14 °C, which the egg room row must show as
            // 57.2 °F even though the message also carries a House Environment value.
            run.Write(("10.2/670.0/193.2", Int(1400)), ("10.2/587.0/191.0", Int(1600)));
            phone.WaitFor("Row: \"Heater | 57.2");
            // Leaves the shared run on Broiler 1, the house the popup test expects in its alert
            // title.
            phone.Do("tap \"North Farm - Broiler 2 (CT2)\"");
            phone.Do("tap \"Broiler 1\"");
            phone.WaitFor("== Broiler 1 ==");
        }

        [Fact]
        public void AlarmsArePausedAcknowledgedAndDisabledOnTheGateway()
        {
            var phone = run.Phone;
            phone.Do("menu Alarms");
            phone.WaitFor("Row: \"SP failure | 12/13/2026 14:30 | Off for 0:00\"");
            // Solved alarms are hidden by default; SwitchButton flips the list to the solved ones
            // and back.
            Assert.DoesNotContain("Powersensor mintemp", phone.Screen);
            phone.Do("tap SwitchButton");
            Assert.DoesNotContain("SP failure", phone.WaitFor("Row: \"Powersensor mintemp | 12/13/2026 12:30 | Solved\""));
            phone.Do("tap SwitchButton");
            phone.WaitFor("SP failure");

            phone.Do("tap \"SP failure\"");
            phone.Do("type HoursEntry 1");
            phone.Do("type MinutesEntry 30");
            phone.Do("tap OK");
            // A pause of 1 h 30 min is written as seconds: 60 × 90 = 5400.
            Assert.Equal(Int(5400), run.Value("2.1/27.0/325.0/320.0", Int(5400)));

            phone.Do("tap \"Sensor failure\"");
            phone.Do("tap YesButton");
            // Confirming on the second alarm (325.1) sets its 321.0 flag.
            Assert.Equal(True, run.Value("2.1/27.0/325.1/321.0", True));

            phone.Do("toggle AlarmModeSwitch");
            phone.Do("answer Yes");
            // Turning the alarm mode switch off and confirming writes false to 2.1/146.0.
            Assert.Equal(BitConverter.GetBytes(false), run.Value("2.1/146.0", BitConverter.GetBytes(false)));

            // The controller solves the active alarms (status 5) one after the other: the list follows until it is empty
            run.Write("2.1/27.0/325.0/188.0", Int(5));
            phone.WaitForNo("SP failure");
            // Only the alarm whose status changed leaves the list; the other stays until its own
            // write.
            Assert.Contains("Sensor failure", phone.Screen);
            run.Write("2.1/27.0/325.1/188.0", Int(5));
            phone.WaitForNo("Sensor failure");
        }

        [Fact]
        public void AlarmSettingsShowTheirValuesAndWriteAChange()
        {
            var phone = run.Phone;
            phone.Do("menu Alarms");
            phone.Do("tap EnvironmentButton");
            // The relative maximum 9.0 °F is 5 °C; the absolute 95.0 °F is 35 °C.
            phone.WaitFor("Row: \"Maximum Temperature Relative to Set Temperature | 9.0 (95.0)\"");
            // The controller sends a new absolute maximum alone (its set temperature moved): the row shows it
            run.Write("10.1/326.0/178.0/327.0", Int(4000));
            // 4000 is 40 °C, that is 104.0 °F; the relative part stays 9.0.
            phone.WaitFor("Row: \"Maximum Temperature Relative to Set Temperature | 9.0 (104.0)\"");
            phone.Do("tap \"Maximum Temperature Relative to Set Temperature\"");
            phone.Do("type ValueEntry 5.4");
            phone.Do("tap OkButton");
            // 5.4 °F is a difference, so no 32 °F offset applies: 5.4 / 1.8 = 3 °C, held as 300.
            Assert.Equal(Int(300), run.Value("10.1/326.0/178.0/328.0", Int(300)));
            phone.Do("back");

            phone.Do("tap PDSButton");
            phone.WaitFor("Row: \"Drinker Pressure Alarm | off\"");
            phone.Do("toggle DrinkerPressureAlarmSwitch");
            phone.Do("answer \"Current House\"");
            Assert.Equal(True, run.Value("10.1/591.0/146.0", True));
            phone.Do("back");

            phone.Do("tap ProductionButton");
            phone.WaitFor("Row MaxFlowPerHourViewCell: \"Maximum | 250\"");
            phone.Do("tap MaxFlowPerHourViewCell");
            phone.Do("type ValueEntry 300");
            phone.Do("tap OkButton");
            // The flow maximum is a plain count, written as typed with no conversion.
            Assert.Equal(Int(300), run.Value("10.1/119.0/302.0", Int(300)));
            phone.Do("back");

            phone.Do("tap GeneratorButton");
            phone.WaitFor("Row TestEnabledViewCell: \"Test Enabled | off\"");
            phone.Do("toggle TestEnabledSwitch");
            phone.Do("answer \"Current House\"");
            Assert.Equal(True, run.Value("10.1/821.0/146.0", True));
            // The test time row is expected once the test switch is on.
            phone.WaitFor("Row TestTimeOfDayViewCell: \"Test Time of Day | 14:00\"");
            phone.Do("back");
        }

        [Fact]
        public void ProgramsAreActivatedSavedAndDeletedOnTheGateway()
        {
            var phone = run.Phone;
            phone.Do("menu Programs");
            var screen = phone.WaitFor("Row: \"2 | Growing | In use\"");
            Assert.Contains("Row: \"1 | Brooding | In use\"", screen);
            Assert.Contains("Label: \"Growing\"", phone.WaitFor("Label: \"Brooding\""));

            phone.Do("tap \"2 | Growing | In use\"");
            phone.Do("tap ActivateButton");
            phone.Do("answer OK");
            // Activating writes a command flag (392.0) together with the program number (391.0).
            Assert.Equal(True, run.Value("413.1/392.0", True));
            Assert.Equal(Int(2), run.Value("413.1/391.0", Int(2)));

            phone.Do("tap Save");
            phone.Do("pick ProgramNumberPicker 3");
            phone.Do("type ProgramNameEntry Laying");
            phone.Do("tap ActivateButton");
            phone.Do("answer OK");
            Assert.Equal(True, run.Value("413.1/395.0", True));
            Assert.Equal(Int(3), run.Value("413.1/393.0", Int(3)));
            // The program name travels as UTF-16 (Encoding.Unicode), so it is decoded the same way
            // for the comparison.
            Assert.Equal("Laying", Encoding.Unicode.GetString(run.Value("413.1/394.0", Encoding.Unicode.GetBytes("Laying"))));

            phone.Do("tap \"1 | Brooding | In use\"");
            phone.Do("tap DeleteButton");
            phone.Do("answer OK");
            Assert.Equal(True, run.Value("413.1/396.0", True));
            // Deleting sets its own flag (396.0) but reuses 391.0 for the program number.
            Assert.Equal(Int(1), run.Value("413.1/391.0", Int(1)));

            // Program 7 is yesterday's program
            phone.Do("tap \"7 | Yesterday | In use\"");
            phone.Do("tap ActivateButton");
            phone.Do("answer OK");
            // Activating program 7 sets a flag of its own, 397.0, instead of the 392.0 used for
            // numbered programs.
            Assert.Equal(True, run.Value("413.1/397.0", True));
        }

        [Fact]
        public void APopupFromTheControllerShowsAsAnAlertNamingTheHouse()
        {
            var phone = run.Phone;
            // 0x0001000A: the history was reset
            run.Gateway.Popup(0x0001000A, new byte[0]);
            // The alert title names the house the app is on, and its text is the message for this
            // code, sent with an empty payload.
            var screen = phone.WaitFor("Alert: Controller Message - Broiler 1");
            Assert.Contains("The history has been reset. [Ok]", screen);
            phone.Do("answer Ok");
        }
    }
}
