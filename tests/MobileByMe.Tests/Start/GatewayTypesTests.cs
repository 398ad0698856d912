using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using ByMeLib.Connections;
using Xunit;
using static MobileByMe.Tests.Start.StartedApp;

namespace MobileByMe.Tests.Start
{
    /// <summary>
    /// The pages that send only through a connected gateway of their type, in the started app with
    /// the AG, the KNX gateway and the hub stand-ins of stubs/Gateway (in this process).
    /// </summary>
    [Collection("Start")]
    public class GatewayTypesTests : IDisposable
    {
        readonly StartedApp app;
        readonly ConnectedGateway ag, knx, hub;

        public GatewayTypesTests(StartedApp app)
        {
            this.app = app;
            app.Settle();
            WatchDogGateway.Instance.StopWatchDog();
            var folder = Path.Combine(ConnectedGateway.Repository(), "stubs", "Gateway");
            ag = new ConnectedGateway(Path.Combine(folder, "plant.json"), "ag-lago-01");
            knx = new ConnectedGateway(Path.Combine(folder, "knxgateway", "plant.json"), "knx-lago-01");
            hub = new ConnectedGateway(Path.Combine(folder, "hubgateway", "plant.json"), "hub-lago-01");
            ag.Connect("AG+");
            knx.Connect("KNX");
            hub.Connect("HUB");
            Assert.True(Within(() => ConnectionSetupService.Instance.ConnectedGateways.Count(g => g.Duid.EndsWith("-lago-01")) == 3, 20000));
        }

        public void Dispose()
        {
            app.BackToTheHome();
            hub.Dispose();
            knx.Dispose();
            ag.Dispose();
        }

        static string Value(ConnectedGateway gateway, int idsf, string sfetype) =>
            (string)gateway.Server.State(idsf)?.FirstOrDefault(e => (string)e["sfetype"] == sfetype)?["value"];

        static string Index(string page, string element) => Regex.Match(page, $@"\[(\d+)\] {element}").Groups[1].Value;

        /// <summary>
        /// A room's bus panel opens its page; its set point's keypad refuses a value outside the
        /// device's range and sends one within it, which the gateway then shows.
        /// </summary>
        [Fact]
        public void ABusPanelSendsASetPointOnlyWithinItsRange()
        {
            app.Run("tap Esplora");
            app.Run("tap Living room");
            Assert.NotNull(app.ShownWith("Title: \"Bus panel\""));
            app.Run("tap Bus panel");
            var panel = app.ShownWith("[MainView > KnxManagementPanel]");
            Assert.NotNull(panel);
            app.Run("tap " + Index(panel, "CircularButton"));
            var keypad = app.ShownWith("NumValueKeyboard");
            Assert.NotNull(keypad);
            void Type(params string[] keys) { foreach (var key in keys) app.Run("tap " + Index(keypad, $"NumberButton Text: \"{key}\"")); }

            Type("C", "4", "5", "OK");
            Assert.NotNull(app.ShownWith("5 ÷ 30"));
            Type("C", "C", "2", "2", "OK");
            Assert.True(Within(() => Value(ag, 371, "SFE_Synoptic_Setpoint").Contains("\"value\":\"22\"")));
        }

        /// <summary>
        /// A dynamic dimmer's pickers send, through the hub, the brightness and the white where the
        /// finger ends (as percentages: low down, then high up).
        /// </summary>
        [Fact]
        public void ADynamicDimmersPickersSendWhereTheFingerEndsThroughTheHub()
        {
            app.Run("tap Esplora");
            app.Run("tap Living room");
            Assert.NotNull(app.ShownWith("Title: \"Hue lamp\""));
            app.Run("tap Hue lamp");
            var page = app.ShownWith("[MainView > DynamicDimmerPortrait]");
            Assert.NotNull(page);
            var pickers = Regex.Matches(page, @"\[(\d+)\] ColorSliderPicker").Select(m => m.Groups[1].Value).Reverse().ToList();
            bool Sent(string sfetype, int low, int high) => int.TryParse(Value(hub, 701, sfetype)?.TrimEnd('%'), out var v) && v >= low && v <= high;
            foreach (var (end, low, high) in new[] { ("0.7", 1, 49), ("0.3", 51, 99) })
            {
                pickers.ForEach(p => app.Run($"touch {p} 0.5,0.5 0.5,{end}"));
                Assert.True(Within(() => Sent("SFE_State_Brightness", low, high) && Sent("SFE_State_MixingWhiteValue", low, high)));
            }
        }

        /// <summary>
        /// A stroke on a dynamic dimmer's brightness alone keeps the light's white (its knob shows it),
        /// and the page opened again shows the brightness sent: a stroke on its white alone sends it on.
        /// </summary>
        [Fact]
        public void ADynamicDimmersBrightnessAloneKeepsItsWhiteAndTheReopenedPageShowsIt()
        {
            app.Run("tap Esplora");
            app.Run("tap Living room");
            Assert.NotNull(app.ShownWith("Title: \"Hue lamp\""));
            List<string> Pickers()
            {
                app.Run("tap Hue lamp");
                var page = app.ShownWith("[MainView > DynamicDimmerPortrait]");
                Assert.NotNull(page);
                return Regex.Matches(page, @"\[(\d+)\] ColorSliderPicker").Select(m => m.Groups[1].Value).ToList();
            }
            app.Run($"touch {Pickers()[1]} 0.5,0.5 0.5,0.8");
            Assert.True(Within(() => Value(hub, 701, "SFE_State_Brightness") != "70"));
            Assert.Equal("30", Value(hub, 701, "SFE_State_MixingWhiteValue"));
            var sent = Value(hub, 701, "SFE_State_Brightness");

            app.Run("tap SS_home_close");
            Assert.NotNull(app.ShownWith("[MainView] MainView"));
            app.Run($"touch {Pickers()[0]} 0.5,0.5 0.5,0.2");
            Assert.True(Within(() => Value(hub, 701, "SFE_State_MixingWhiteValue") != "30"));
            Assert.Equal(sent, Value(hub, 701, "SFE_State_Brightness"));
        }
    }
}
