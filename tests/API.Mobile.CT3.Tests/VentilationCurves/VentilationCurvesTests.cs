extern alias gateway;

using System;
using System.Collections.Generic;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Threading;
using API.Mobile.CT3.Droid;
using API.Mobile.CT3.Tests.Host;
using LanriLin.Communication.Facp;
using Xunit;
using GatewayStandIn = gateway::Gateway;

namespace API.Mobile.CT3.Tests.VentilationCurves
{
    /// <summary>
    /// The gateway stand-in on ventilation-curves.json, the app started by the phone host and connected to it directly,
    /// and a second FACP client that reads what the stand-in holds.
    /// </summary>
    public sealed class SignedIn : IDisposable
    {
        readonly GatewayStandIn.GatewayServer gateway;
        readonly IFacpClient reader;

        public PhoneRun Phone { get; }

        public SignedIn()
        {
            gateway = new GatewayStandIn.GatewayServer(GatewayStandIn.GatewayFile.Load(Path.Combine(AppContext.BaseDirectory, "ventilation-curves.json")));
            var probe = new TcpListener(IPAddress.Loopback, 0);
            probe.Start();
            var port = ((IPEndPoint)probe.LocalEndpoint).Port;
            probe.Stop();
            gateway.Start(port);

            reader = FacpClient.Create();
            reader.Client = new FacpSocket { UseSSL = true };
            reader.AlgorithmProvider = new AlgorithmProvider_Android();
            reader.WaitForResponse = true;
            reader.ResponseTimeout = 2000;
            reader.Connect("127.0.0.1", port).Wait();

            Phone = new PhoneRun(new Dictionary<string, string> { ["CT3_GATEWAY_ADDRESS"] = "127.0.0.1", ["CT3_GATEWAY_PORT"] = port.ToString() });
            for (var tap = 0; tap < 5; tap++)
                Phone.Do("tap AuthServerLabel");
            Phone.Do("toggle DirectConnection");
            Phone.Do("tap login");
            Phone.WaitFor("== Broiler 1 ==");
        }

        /// <summary>The stand-in's value at an address ("id.index/..."), once it is the one expected (a write's way is
        /// asynchronous).</summary>
        public byte[] Held(string address, Func<byte[], bool> expected)
        {
            var end = DateTime.UtcNow.AddSeconds(5);
            while (true)
            {
                var value = reader.GetDataElements(new[] { GatewayStandIn.GatewayFile.ParseAddress(address) }).Result[0].Value;
                if (expected(value) || DateTime.UtcNow > end)
                    return value;
                Thread.Sleep(100);
            }
        }

        public void Dispose()
        {
            Phone.Dispose();
            reader.Disconnect().Wait();
            gateway.Dispose();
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
            Assert.Equal(20, Int(app.Held("10.1/37.0/135.0/253.0", v => Int(v) == 20)));
            Assert.Equal(20, Int(app.Held("10.2/37.0/135.0/253.0", v => Int(v) == 20)));

            // The set temperature page's entry sends when left, to the current house only
            phone.Do("back");
            phone.Do("tap \"Set Temperature and Timer\"");
            phone.WaitFor("Entry MinVentTimerSettingsOnEntry: \"\" (30)");
            Assert.Contains("Sheet: Send Change To: [Current House] [All Houses]", phone.Do("type MinVentTimerSettingsOnEntry 45"));
            phone.Do("answer \"Current House\"");
            Assert.Equal(45, Int(app.Held("10.1/89.0/200.0", v => Int(v) == 45)));
            Assert.Equal(30, Int(app.Held("10.2/89.0/200.0", v => true)));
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
            Assert.Equal(8, Int(app.Held("10.1/97.0/42.0/134.1/224.0", v => Int(v) == 8)));
            Assert.Equal(3000, Int(app.Held("10.1/97.0/42.0/134.1/195.0", v => Int(v) == 3000)));
            phone.WaitFor("Row: \"2 | 8 | 86.0\"");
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
            Assert.Equal(180, Int(app.Held("10.1/580.0/603.0/134.1/579.0", v => Int(v) == 180)));
        }
    }
}
