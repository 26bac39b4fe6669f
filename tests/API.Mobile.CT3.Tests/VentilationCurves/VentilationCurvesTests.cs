using System;
using API.Mobile.CT3.Tests.Host;
using Xunit;

namespace API.Mobile.CT3.Tests.VentilationCurves
{
    /// <summary>
    /// The gateway stand-in on stubs/Gateway/gateway.json, the app started by the phone host and connected to it directly,
    /// and a second FACP client that reads what the stand-in holds.
    /// </summary>
    public sealed class SignedIn : GatewayRun
    {
        public SignedIn() : base("gateway.json", "== Broiler 1 ==")
        {
        }
    }

    public class VentilationCurvesTests : IClassFixture<SignedIn>
    {
        readonly SignedIn app;

        public VentilationCurvesTests(SignedIn app)
        {
            this.app = app;
        }

        static int Int(byte[] value) => BitConverter.ToInt32(value, 0);

        [Fact]
        public void VentilationSettingsShowTheControllersValuesAndSendChangesToTheHouseOrToAll()
        {
            var phone = app.Phone;
            phone.Do("menu \"Ventilation Settings\"");
            phone.WaitFor("Row: \"RH Influence\"");

            // The cool pad's editor (a TableView cell), sent to all houses
            phone.Do("tap \"Cool Pad\"");
            phone.WaitFor("Row WaterIncreaseViewCell: \"Water Increase Decrease Time:  | 10\"");
            phone.Do("tap WaterIncreaseViewCell");
            phone.Do("type ValueEntry 20");
            phone.Do("tap SendToAllButton");
            Assert.Equal(20, Int(app.HeldOnceWritten("10.1/37.0/135.0/253.0", v => Int(v) == 20)));
            Assert.Equal(20, Int(app.HeldOnceWritten("10.2/37.0/135.0/253.0", v => Int(v) == 20)));

            // The set temperature page's entry sends when left, to the current house only
            phone.Do("back");
            phone.Do("tap \"Set Temperature and Timer\"");
            phone.WaitFor("Entry MinVentTimerSettingsOnEntry: \"\" (30)");
            Assert.Contains("Sheet: Send Change To: [Current House] [All Houses]", phone.Do("type MinVentTimerSettingsOnEntry 45"));
            phone.Do("answer \"Current House\"");
            Assert.Equal(45, Int(app.HeldOnceWritten("10.1/89.0/200.0", v => Int(v) == 45)));
            Assert.Equal(30, Int(app.HeldOnceWritten("10.2/89.0/200.0", v => true)));
        }

        [Fact]
        public void CurvesShowTheirBendPointsAndSendAnEditedOne()
        {
            var phone = app.Phone;
            phone.Do("menu Curves");
            phone.WaitFor("Row: \"PDS Flushing Clock\"");
            phone.Do("tap \"Set Temperature\"");
            // Bend points in day order, temperatures from hundredths of °C to the shown °F; unused ones (day 1000) last
            var screen = phone.WaitFor("Row: \"2 | 7 | 84.2\"");
            Assert.Contains("Row: \"1 | 0 | 89.6\"", screen);
            Assert.Contains("Row: \"4 | - | 75.2\"", screen);

            phone.Do("tap \"84.2\"");
            phone.Do("type DayEntry 8");
            phone.Do("type TemperatureEntry 86.0");
            phone.Do("tap OkButton");
            Assert.Equal(8, Int(app.HeldOnceWritten("10.1/97.0/42.0/134.1/224.0", v => Int(v) == 8)));
            Assert.Equal(3000, Int(app.HeldOnceWritten("10.1/97.0/42.0/134.1/195.0", v => Int(v) == 3000)));
            phone.WaitFor("Row: \"2 | 8 | 86.0\"");

            // The feeder window's curve is active: the page opens with its switch on, again after back, and asks nothing
            phone.Do("back");
            phone.Do("tap \"Feeder Window\"");
            phone.WaitFor("Switch SetActiveSwitch: on");
            phone.Do("back");
            phone.Do("tap \"Feeder Window\"");
            Assert.DoesNotContain("Sheet:", phone.WaitFor("Switch SetActiveSwitch: on"));
            // Turned off by hand, it asks where to and is sent
            Assert.Contains("Sheet: Send Change To: [Current House] [All Houses]", phone.Do("toggle SetActiveSwitch"));
            phone.Do("answer \"Current House\"");
            Assert.False(BitConverter.ToBoolean(app.HeldOnceWritten("10.1/75.0/140.0", v => !BitConverter.ToBoolean(v, 0)), 0));
            phone.Do("back");
            phone.Do("tap \"Feeder Window\"");
            phone.WaitFor("Switch SetActiveSwitch: off");

            // Two curves in Breeder 3: the page opened there follows the curve picked, and back in Broiler 1 it is on curve 1 again
            app.Write("10.3/54.0/173.0", BitConverter.GetBytes(2u));
            app.Write("10.3/75.1/140.0", BitConverter.GetBytes(true));
            app.Write("10.1/75.1/140.0", BitConverter.GetBytes(true));
            phone.Do("back");
            phone.Do("tap \"North Farm - Broiler 1\"");
            phone.Do("tap \"Breeder 3\"");
            phone.Do("tap \"Feeder Window\"");
            phone.WaitFor("Picker CurveSelection: \"Curve 1\" (Curve 1 | Curve 2)");
            phone.WaitFor("Switch SetActiveSwitch: off");
            phone.Do("pick CurveSelection \"Curve 2\"");
            phone.WaitFor("Switch SetActiveSwitch: on");
            phone.Do("tap \"North Farm - Breeder 3\"");
            phone.Do("tap \"Broiler 1\"");
            phone.WaitFor("Picker CurveSelection: \"Curve 1\" (Curve 1)");
            phone.WaitFor("Switch SetActiveSwitch: off");
        }

        [Fact]
        public void SetTemperatureCurveClearsADayThatIsNoNumber()
        {
            var phone = app.Phone;
            phone.Do("menu Curves");
            phone.WaitFor("Row: \"PDS Flushing Clock\"");
            phone.Do("tap \"Set Temperature\"");
            phone.WaitFor("Row: \"1 | 0 | 89.6\"");
            phone.Do("enter SetTempDayEntry 7x");
            phone.Do("answer \"Current House\"");
            phone.WaitFor("Entry SetTempDayEntry: \"\"");
        }

        [Fact]
        public void LightClockListsTheEventsTheControllerCountsInTimeOrder()
        {
            var phone = app.Phone;
            phone.Do("menu Curves");
            phone.WaitFor("Row: \"Light Clock\"");
            phone.Do("tap \"Light Clock\"");
            // 2 events of 8 slots: the unused slots (time 0:00) stay out of the list
            var screen = phone.WaitFor("Row: \"2 | 22:00 | off | 0:15 | 0\"");
            Assert.Contains("Row: \"1 | 6:00 | on | 0:15 | 80\"", screen);
            Assert.DoesNotContain("Row: \"3 ", screen);
        }

        [Fact]
        public void DrinkerPressureBendPointsAreShownInCentimetresAndSentInMillimetres()
        {
            var phone = app.Phone;
            phone.Do("menu Curves");
            phone.WaitFor("Row: \"Drinker Pressure\"");
            phone.Do("tap \"Drinker Pressure\"");
            phone.WaitFor("Row: \"2 | 10 | 15\"");

            phone.Do("tap \"15\"");
            phone.Do("type DrinkerPressureEntry 18");
            phone.Do("tap OkButton");
            Assert.Equal(180, Int(app.HeldOnceWritten("10.1/580.0/603.0/134.1/579.0", v => Int(v) == 180)));
        }
    }
}
