/*
 * A DispatchProxy that records every call made on the FACP client and on Xamarin's platform
 * services, and returns an empty result for each, plus tests of the model core built on it.
 * Install builds a Gateway without running its constructor, gives it a version and a new recording
 * client, and makes a house on it App's current house, so models send through that client. The
 * tests check how addresses are built, that values written for the controller are read back
 * unchanged in each unit, that a row sends only a changed value, and that the house index is put
 * into addresses only on newer gateways.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using API.Mobile.CT3.Model;
using LanriLin.Communication.Facp;
using Valroza.CT3.UI.Application.Model;
using Xunit;

namespace API.Mobile.CT3.Tests.App
{
    using App = global::API.Mobile.CT3.App;
    using Gateway = global::API.Mobile.CT3.Model.Gateway;

    /// <summary>
    /// Records what the app hands to its FACP client (the gateway connection); as the platform's
    /// services it answers every question with nothing, so that the App's data objects can be made.
    /// </summary>
    public class RecordingClient : DispatchProxy
    {
        /// <summary>
        /// Static so the platform services are set only once per process; later Install calls reuse
        /// them.
        /// </summary>
        static Xamarin.Forms.Internals.IPlatformServices Platform;

        /// <summary>
        /// Each proxy has its own list, and Install makes a new proxy each time, so a test never
        /// sees calls made in earlier tests.
        /// </summary>
        public List<(string Method, object[] Args)> Calls { get; } = new List<(string, object[])>();

        /// <summary>
        /// Every interface call lands here. A Task return gives a completed task, and a
        /// Task&lt;T&gt; gives a completed task of default(T) built through reflection, because T
        /// is only known at run time (a Task&lt;bool&gt; gives false). Any other value type gives
        /// its default, and void or a reference type gives null.
        /// </summary>
        protected override object Invoke(MethodInfo method, object[] args)
        {
            Calls.Add((method.Name, args));
            var type = method.ReturnType;
            if (type == typeof(Task)) { return Task.CompletedTask; }
            if (type.IsGenericType && type.GetGenericTypeDefinition() == typeof(Task<>))
            {
                var result = type.GetGenericArguments()[0];
                return typeof(Task).GetMethod(nameof(Task.FromResult)).MakeGenericMethod(result)
                    .Invoke(null, new[] { result.IsValueType ? Activator.CreateInstance(result) : null });
            }
            return type.IsValueType && type != typeof(void) ? Activator.CreateInstance(type) : null;
        }

        /// <summary>
        /// Makes the current house (index houseIndex) sit on a gateway of the given version whose
        /// client records the calls. The Gateway constructor needs the phone's services, so the
        /// gateway is made without it.
        /// </summary>
        public static RecordingClient Install(string gatewayVersion, ushort houseIndex)
        {
            // The value of the assignment is also stored in Platform, so Device.PlatformServices
            // and the field hold the same proxy.
            Platform ??= Xamarin.Forms.Device.PlatformServices = Create<Xamarin.Forms.Internals.IPlatformServices, RecordingClient>();
            var client = Create<IFacpClient, RecordingClient>();
            // GetUninitializedObject skips every constructor, so all fields start as zero or null
            // and only MobileServer and Client are set below.
            var gateway = (Gateway)RuntimeHelpers.GetUninitializedObject(typeof(Gateway));
            gateway.MobileServer = new MobileServer { ParsedVersion = Version.Parse(gatewayVersion) };
            typeof(Gateway).GetProperty(nameof(Gateway.Client)).SetValue(gateway, client);
            App.GatewayModel = new GatewayData(null);
            App.GatewayModel.CurrentHouse = new House(HouseType.CT3, "House", 1, "127.0.0.1", true, houseIndex, true) { Gateway = gateway };
            // Goes through object because the proxy's static type is IFacpClient; the object
            // itself is a generated subclass of RecordingClient.
            return (RecordingClient)(object)client;
        }
    }

    [Collection("App statics")]
    public class ModelCoreTests
    {
        [Fact]
        public void AddressesBuildAChildWithItsIdentifier()
        {
            IDataElementAddress parent = Addresses.House.BirdWeigher.HistoryWeek.TodaysValues.Root;
            IDataElementAddress age = Addresses.House.BirdWeigher.HistoryWeek.TodaysValues.Age;

            // A child address has exactly one more part than its parent, and that last part
            // carries the child's identifier.
            Assert.Equal(parent.Count + 1, age.Count);
            Assert.Equal((ushort)458, age[age.Count - 1].Identifier);
            // Cutting the age address back to the parent's length must give back the parent.
            Assert.True(DataElementAddress.AreEqual(parent, new DataElementAddress(age, parent.Count), true));
        }

        [Theory]
        [InlineData(TemperatureUnit.Fahrenheit, false, 70.7)]
        [InlineData(TemperatureUnit.Fahrenheit, true, 1.8)]
        [InlineData(TemperatureUnit.Celsius, false, -5.3)]
        public async Task TemperatureSendsWhatTheReaderTurnsBackIntoTheValue(TemperatureUnit unit, bool relative, double shown)
        {
            var client = RecordingClient.Install("3.0.0.317", 0);
            UnitConverter.CurrentTemperatureUnit = unit;
            var setTemp = new DataDouble(0, Addresses.House.SetpointTemperature.Setpoint, UnitType.TemperatureUnit, relative);

            // The value is written in the chosen unit and then read back from the sent Int32, so
            // any difference in rounding between the writer and ConvertTemperatureToUI makes the
            // test fail.
            setTemp.SetValue(shown);
            await setTemp.SendData();

            var sent = Assert.Single(((IEnumerable<IDataElement>)client.Calls.Single(c => c.Method == "SetDataElements").Args[0]));
            Assert.Equal(shown, UnitConverter.ConvertTemperatureToUI(BitConverter.ToInt32(sent.Value, 0), relative));
        }

        [Fact]
        public void PressureFillsTheBoundValueAndStillReturnsIt()
        {
            var bound = new UnitValue();
            // This overload also fills the bound value's StepSize, and its result must match the
            // overload without one.
            bound.Value = UnitConverter.ConvertPressureToUI(1000, bound);

            Assert.Equal(UnitConverter.ConvertPressureToUI(1000), bound.Value);
            Assert.NotEqual(0.0, bound.StepSize);
        }

        [Fact]
        public void TwentyFourHoursInHoursAndMinutesIsAWholeDay()
        {
            // 24 hours times 3600 seconds gives 86400, so "24:00" is taken as a whole day and not
            // wrapped to 0.
            Assert.Equal(86400u, UnitConverter.ConvertUiTimeStringToSystem("24:00", UnitConverter.TimeFormat.HoursMinutes));
        }

        [Theory]
        [InlineData(AirflowUnit.CFM, 51u)]
        [InlineData(AirflowUnit.CMH, 50u)]
        public async Task AirflowSendsWhatTheReaderTurnsBackIntoTheValue(AirflowUnit unit, uint shown)
        {
            RecordingClient.Install("3.0.0.317", 0);
            UnitConverter.CurrentAirflowUnit = unit;
            // The model is given this element itself, so after SendData the test reads the sent
            // bytes from element.Value instead of from the client's calls.
            var element = new DataElement(Addresses.House.SetpointTemperature.Setpoint);
            var maxAirflow = new DataUInt(0, element, UnitType.AirflowUnit);

            maxAirflow.SetValue(shown);
            await maxAirflow.SendData();

            Assert.Equal(shown, UnitConverter.ConvertAirflowToUI(BitConverter.ToUInt32(element.Value, 0)));
        }

        [Fact]
        public void AnOnOffRowSendsOnlyAChangedValue()
        {
            var client = RecordingClient.Install("3.0.0.317", 0);
            var row = new BooleanListVewDataItem("Row", true, new DataElementAddress(Addresses.House.SetpointTemperature.Setpoint));
            var onOffRow = new OnOffListViewDataItem("Row", true, new DataElementAddress(Addresses.House.SetpointTemperature.Setpoint));

            // Both rows already hold true, so setting true again must not reach the client.
            row.Value = true;
            onOffRow.Value = true;
            Assert.DoesNotContain(client.Calls, c => c.Method == "SetDataElements");

            row.Value = false;
            var sent = Assert.Single(((IEnumerable<IDataElement>)client.Calls.Single(c => c.Method == "SetDataElements").Args[0]));
            Assert.False(BitConverter.ToBoolean(sent.Value, 0));
        }

        [Theory]
        [InlineData("3.0.0.317", 2)]
        [InlineData("3.0.0.316", 0)]
        public async Task CommunicationManagerStampsTheHouseOnNewGatewaysOnly(string version, int expectedIndex)
        {
            // House index 2 is used so that a stamped address can be told apart from the default
            // index 0.
            var client = RecordingClient.Install(version, 2);
            var address = new DataElementAddress(Addresses.House.SetpointTemperature.Setpoint);

            Assert.True(await App.CommunicationManager.Subscribe(address, (element, first, last) => { }));

            var sent = ((IEnumerable<IDataElementAddress>)client.Calls.Single(c => c.Method == "Subscribe").Args[0]).Single();
            Assert.Equal(expectedIndex, sent[0].Index);
        }
    }
}
