using System;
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
    /// The Philips Hue settings in the started app, connected to the AG stand-in (in this process)
    /// whose plant.hue.json holds a bridge, its lights and a lighting application.
    /// </summary>
    [Collection("Start")]
    public class PhilipsHueTests : IDisposable
    {
        readonly StartedApp app;
        readonly ConnectedGateway ag;

        public PhilipsHueTests(StartedApp app)
        {
            this.app = app;
            app.Settle();
            WatchDogGateway.Instance.StopWatchDog();
            ag = new ConnectedGateway(Path.Combine(ConnectedGateway.Repository(), "stubs", "Gateway", "plant.json"), "ag-lago-01");
            ag.Connect("AG+");
            for (var waited = 0; waited < 20000 && !ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == "ag-lago-01"); waited += 50)
                Thread.Sleep(50);
        }

        public void Dispose()
        {
            app.BackToTheHome();
            ag.Dispose();
        }

        string Value(int idsf, string sfetype) => (string)ag.Server.State(idsf)?.FirstOrDefault(e => (string)e["sfetype"] == sfetype)?["value"];

        /// <summary>The first key shown after a row's title in the page printed.</summary>
        static string KeyAfter(string page, string title) =>
            Regex.Match(page, $@"Text: ""{title}""[\s\S]*?\[(\d+)\] CircularButton\n").Groups[1].Value;

        /// <summary>
        /// The bridge is associated from its setting, which enables the lights' setting; a free
        /// light's force key, with no application of its type, opens PlacePhilipsHue, whose
        /// confirm with a room chosen makes the gateway an application of the light in that room.
        /// Another free light's force key then opens SelectLightApplications with the applications
        /// of its type only, titled; the one chosen takes the light.
        /// </summary>
        [Fact]
        public void ABridgeIsAssociatedAndFreeLightsJoinANewApplicationOrOneOfTheirType()
        {
            app.Run("tap Personalizza");
            app.Run("tap Integrazioni");
            app.Run("tap Philips hue");
            app.Run("tap Bridge hue");
            app.Run("tap " + KeyAfter(app.SettingShown("Bridge hue", "BridgeHueList"), "ecb5fafffe0a1b2c"));
            Assert.True(Within(() => Value(1201, "SFE_State_CurrentBridges").Contains("\"associated\":true")));

            app.Run("back");
            app.Run("tap Lampade hue");
            app.Run("tap " + KeyAfter(app.SettingShown("Lampade hue", "LampadeHueList"), "Hue ambiance"));
            Assert.NotNull(app.ShownWith("[MainView > PlacePhilipsHue]"));
            app.Run("tap Kitchen");
            app.Run("tap " + Regex.Match(app.ShownWith("PlacePhilipsHue"), @"\[(\d+)\] SvgButton\n").Groups[1].Value);
            Assert.True(Within(() => Value(1202, "SFE_State_PhilipsHueApplication").Contains("\"applicationName\":\"Hue ambiance\"")));
            Assert.Contains("\"environmentId\":\"2\"", Value(1202, "SFE_State_PhilipsHueApplication"));

            app.Run("tap " + Regex.Match(app.ShownWith("PlacePhilipsHue"), @"\[(\d+)\] SvgButton Image: ""SS_home_close""").Groups[1].Value);
            foreach (var title in new[] { "Personalizza", "Integrazioni", "Philips hue", "Lampade hue" })
                app.Run("tap " + title);
            Assert.True(Within(() => Regex.Matches(app.ShownWith("LampadeHueList") ?? "", "Text: \"Hue ambiance\"").Count == 2));
            app.Run("tap " + KeyAfter(app.SettingShown("Lampade hue", "LampadeHueList"), "Hue bloom"));
            var applications = app.ShownWith("[MainView > SelectLightApplications]");
            Assert.Contains("IconWidgetView Title: \"Living lamps\"", applications);
            Assert.DoesNotContain("Hue ambiance", applications);
            app.Run("tap Living lamps");
            app.Run("tap " + Regex.Match(app.ShownWith("SelectLightApplications"), @"\[(\d+)\] SvgButton\n").Groups[1].Value);
            Assert.True(Within(() => Value(1202, "SFE_State_CurrentLights").Contains("\"philipsName\":\"Hue bloom\",\"philipsRoom\":\"Living\",\"applicationId\":\"1\"")));
        }
    }
}
