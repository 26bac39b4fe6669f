using System;
using System.Linq;
using System.Reflection;
using System.Text;
using API.Mobile.CT3.Model;
using API.Mobile.CT3.Model.Alarms;
using API.Mobile.CT3.Model.Clocks;
using API.Mobile.CT3.Model.CurrentConditions;
using API.Mobile.CT3.Model.Curves;
using API.Mobile.CT3.Model.History;
using LanriLin.Communication.Facp;
using Xunit;
using TheApp = API.Mobile.CT3.App;
using Addr = Valroza.CT3.UI.Application.Model.Addresses;

namespace API.Mobile.CT3.Tests.App
{
    using Gateway = global::API.Mobile.CT3.Model.Gateway;

    /// <summary>
    /// App's data objects, and how the model classes written for them turn pushed FACP values into
    /// what the screens show. Values are pushed through each model's own Callback, the way the
    /// communication manager delivers them.
    /// </summary>
    [Collection("App statics")]
    public class AppDataTests
    {
        public AppDataTests()
        {
            // House 0 on a gateway that addresses houses (ModelCoreTests' recording client).
            RecordingClient.Install("3.0.0.317", 0);
            // UnitConverter is static and ModelCoreTests switches it to Fahrenheit, so it is reset
            // here; the expectations below divide raw temperatures by 100 (2450 gives 24.5), which
            // only holds in Celsius.
            UnitConverter.CurrentTemperatureUnit = TemperatureUnit.Celsius;
        }

        /// <summary>
        /// The element is wrapped in a DataElement and passed with false as the second argument and
        /// last as the third; the tests set last only on the final push of a batch.
        /// </summary>
        private static void Push(BaseModel model, IDataElementAddress address, byte[] value, bool last = false)
        {
            typeof(BaseModel).GetMethod("Callback", BindingFlags.Instance | BindingFlags.NonPublic)
                             .Invoke(model, new object[] { new DataElement(address, value), false, last });
        }

        /// <summary>
        /// Copies the address before setting the index, so the shared static address in Addr is
        /// never changed; part is zero-based, so At(x, 2, 3) puts index 3 on the third part.
        /// </summary>
        private static IDataElementAddress At(IDataElementAddress address, int part, ushort index)
        {
            var copy = new DataElementAddress(address);
            copy[part].Index = index;
            return copy;
        }

        [Fact]
        public void AppStaticInitializersConstructEveryDataObject()
        {
            // These properties are left out because App's constructor sets them, not a static
            // initializer; value-type properties are skipped as well, since they can't be null.
            string[] setInConstructor = { "LoginManager", "GatewayModel", "ConnectionManager", "FACPClient", "HttpClient" };
            var missing = typeof(TheApp).GetProperties(BindingFlags.Public | BindingFlags.Static)
                                         .Where(p => !p.PropertyType.IsValueType && !setInConstructor.Contains(p.Name))
                                         .Where(p => p.GetValue(null) == null)
                                         .Select(p => p.Name).ToList();

            // Failing gives the names of the properties still null.
            Assert.Empty(missing);
            Assert.IsType<AlarmsData>(TheApp.AlarmsData);
            Assert.IsType<CurrentConditionsBirdWeightData>(TheApp.CurrentConditionsBirdWeightData);
        }

        [Fact]
        public void AlarmsDataListsActiveAlarmsAndSolvedOnesAsHistory()
        {
            var alarms = new AlarmsData();
            // Alarm 3 is active (NH3 too high), alarm 4 is solved.
            Push(alarms, At(Addr.AlarmEngine.AlarmsActive.Alarm.AlarmID, 2, 3), BitConverter.GetBytes(30u));
            Push(alarms, At(Addr.AlarmEngine.AlarmsActive.Alarm.Number, 2, 3), BitConverter.GetBytes((uint)AlarmMessages.MaxNH3));
            Push(alarms, At(Addr.AlarmEngine.AlarmsActive.Alarm.Status, 2, 3), BitConverter.GetBytes((uint)AlarmStatus.AlarmActive));
            // 5400 seconds is one hour and 1800 seconds, which OffForText shows as "1:30".
            Push(alarms, At(Addr.AlarmEngine.AlarmsActive.Alarm.OffFor, 2, 3), BitConverter.GetBytes(5400u));
            Push(alarms, At(Addr.AlarmEngine.AlarmsActive.Alarm.AlarmID, 2, 4), BitConverter.GetBytes(31u));
            Push(alarms, At(Addr.AlarmEngine.AlarmsActive.Alarm.Status, 2, 4), BitConverter.GetBytes((uint)AlarmStatus.Solved), last: true);

            // Alarm 4 is Solved, so only alarm 3 counts as current; after SetActiveAlarm(false)
            // the list holds only the solved one.
            AlarmsItemModel active = Assert.Single(alarms.AlarmDataCurrent);
            Assert.Equal(30u, active.AlarmID);
            // The message is the string named after the alarm code, or the code's name where none is set.
            Assert.Equal(API.Mobile.CT3.Resx.AppResources.Alarms_Messages_MaxNH3 ?? "MaxNH3", active.MessageText);
            Assert.True(active.AlarmEntryActive);
            Assert.Equal("1:30", active.OffForText);

            alarms.SetActiveAlarm(false);
            Assert.Equal(31u, Assert.Single(alarms.AlarmDataCurrent).AlarmID);
        }

        [Fact]
        public void AuxDigitalInputsShowEachInstalledInputByItsIndex()
        {
            var inputs = new CurrentConditionsAuxDigitalInputsData();
            Push(inputs, At(Addr.House.AuxiliaryInputs.Today.Amount, 1, 1), BitConverter.GetBytes(42u));
            // UTF-16 with a closing null character, as a string element arrives from the
            // controller.
            Push(inputs, At(Addr.House.AuxiliaryInputs.Description, 1, 1), Encoding.Unicode.GetBytes("Silo A\0"));
            Push(inputs, At(Addr.House.AuxiliaryInputs.Today.Amount, 1, 0), BitConverter.GetBytes(7u));
            Push(inputs, At(Addr.House.AuxiliaryInputs.Today.Amount, 1, 2), BitConverter.GetBytes(9u), last: true);

            // With a count of 2 only inputs 0 and 1 are shown, so input 2's amount of 9 is
            // dropped. Input 0 has no description and is labelled by its index plus one, giving
            // "1: 7".
            inputs.UpdateAuxDigitalInputsData(2);

            Assert.Equal(new[] { "1: 7", "Silo A: 42" }, inputs.GetAuxDigitalInputData());
        }

        [Fact]
        public void SetTemperatureCurveDrawsItsUsedBendPointsInDayOrder()
        {
            var curve = new CurvesSetTemperatureData();
            var day = Addr.House.SetpointTemperature.CurveSetTemp.Bendpoint.DayNumber;
            var temp = Addr.House.SetpointTemperature.CurveSetTemp.Bendpoint.TempValue;
            // These eight bend points get day 1000, and the expectations show such points are left
            // out of the curve.
            for (ushort i = 2; i < 10; i++)
            {
                Push(curve, At(day, 3, i), BitConverter.GetBytes(1000));
            }
            Push(curve, At(day, 3, 0), BitConverter.GetBytes(21));
            Push(curve, At(temp, 3, 0), BitConverter.GetBytes(2450));
            Push(curve, At(day, 3, 1), BitConverter.GetBytes(0));
            Push(curve, At(temp, 3, 1), BitConverter.GetBytes(3200), last: true);

            // The points come out sorted by day: index 1 (day 0, 3200 gives 32.0) before index 0
            // (day 21, 2450 gives 24.5).
            Assert.Equal(2, curve.TemperatureSeries.Count);
            Assert.Equal((0d, 32.0), (curve.TemperatureSeries[0].X, curve.TemperatureSeries[0].Y));
            Assert.Equal((21d, 24.5), (curve.TemperatureSeries[1].X, curve.TemperatureSeries[1].Y));
            // The entries are also sorted by day and numbered by position, so entry 2 is the one
            // at day 21, although it was pushed at index 0.
            Assert.Equal(new[] { 1, 2 }, curve.SetTemperatureEntries.Take(2).Select(e => e.BPNumber));
            Assert.Equal(21, curve.SetTemperatureEntries[1].BPDay.GetValue());
        }

        [Fact]
        public void ModeTemperatureHistoryEntryTakesOnlyItsOwnDay()
        {
            // The item is bound to history entry 2; the MaxTemp below is pushed at index 3 and
            // must be ignored.
            var entry = At(Addr.House.VentilationMode.History.HistoryEntry.Root, 3, 2);
            var item = new HistoryEnvironmentModeTempDataItem(entry, false);
            item.TryUpdate(new DataElement(At(Addr.House.VentilationMode.History.HistoryEntry.MinTemp, 3, 2), BitConverter.GetBytes(1850)), false, false);
            item.TryUpdate(new DataElement(At(Addr.House.VentilationMode.History.HistoryEntry.MinMode, 3, 2), BitConverter.GetBytes(32)), false, false);
            item.TryUpdate(new DataElement(At(Addr.House.VentilationMode.History.HistoryEntry.MaxTemp, 3, 3), BitConverter.GetBytes(3000)), false, true);

            // 1850 at entry 2 is taken and scaled to 18.5, while the MaxTemp for entry 3 leaves
            // MaxTemp at its default 0.
            Assert.Equal(18.5, item.MinTemp);
            Assert.Equal(HistoryEnvironmentDataItemBase.HistoryVentilationMode.P2T, item.MinMode);
            Assert.Equal(0.0, item.MaxTemp);
        }

        [Fact]
        public void CT2SpareAndFeedClocksReleaseTheirEventRangesWhenThePageUnsubscribes()
        {
            // Installed again so the test holds the client whose calls it counts; it replaces the
            // one from the constructor.
            var client = RecordingClient.Install("3.0.0.317", 0);
            var clocks = new (ClockDetailsDataBase Clock, IDataElementAddress UseRuntime)[]
            {
                (new SpareClockDetailsCT2Data(), Addr.CT2House.SpareClock.UseRuntime),
                (new FeedClockDetailsCT2Data(), Addr.CT2House.FeedClock.UseRuntime),
            };
            foreach (var (clock, useRuntime) in clocks)
            {
                // The clock runs on run time: its run-for and start ranges (and the feed clock's clock-day ranges) are
                // subscribed. (The clock models declare their own Callback, so it is called on the clock's type.)
                client.Calls.Clear();
                clock.GetType().GetMethod("Callback", BindingFlags.Instance | BindingFlags.NonPublic)
                     .Invoke(clock, new object[] { new DataElement(At(useRuntime, 0, 0), BitConverter.GetBytes(true)), false, true });
                var subscribed = client.Calls.Count(c => c.Method == "SubscribeRange");
                Assert.True(subscribed >= 2);
                client.Calls.Clear();

                // Wait can't hang here, because every Task the recording client returns is already
                // complete.
                clock.Unsubscribe().Wait();

                // Every range subscribed above must be released, so the two counts must match
                // exactly.
                Assert.Equal(subscribed, client.Calls.Count(c => c.Method == "UnsubscribeRange"));
            }
        }
    }
}
