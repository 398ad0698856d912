using System;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ByMeLib.Connections;
using Comm.SIP;
using Drataza.Android;
using Xunit;

namespace MobileByMe.Tests.Start
{
    /// <summary>
    /// The weather station in the started app (a phone), with the AG's plant (its two stations)
    /// and the entry-phone's video gateway (in this process): the call screen carries the weather
    /// widget, the phone's way to the station's details.
    /// </summary>
    [Collection("Start")]
    public class WeatherTests : IDisposable
    {
        readonly StartedApp app;
        readonly ConnectedGateway ag, video;
        readonly Listener listener = new Listener();

        sealed class Listener : IDratazaListener
        {
            public readonly TaskCompletionSource<bool> Registered = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
            public void OnCall(CallArgs args) { }
            public void OnError(ErrorTypes type) { }
            public void OnRegistration(RegistrationStatePcl state, string message) { if (state.State == RegistrationStateValues.Ok) Registered.TrySetResult(true); }
        }

        public WeatherTests(StartedApp app)
        {
            this.app = app;
            app.Settle();
            WatchDogGateway.Instance.StopWatchDog();
            var folder = Path.Combine(ConnectedGateway.Repository(), "stubs", "Gateway");
            Environment.SetEnvironmentVariable("DRATAZA_REGISTRAR", Path.Combine(folder, "videogateway", "plant.json"));
            ag = new ConnectedGateway(Path.Combine(folder, "plant.json"), "ag-lago-01");
            video = new ConnectedGateway(Path.Combine(folder, "videogateway", "plant.json"), "vgip-lago-01");
            DratazaEngine.Instance.AddDratazaListener(listener);
            ag.Connect("AG+");
            video.Connect("VGIP");
            Assert.True(listener.Registered.Task.Wait(TimeSpan.FromSeconds(20)), "the attach's SIP account registers");
            for (var waited = 0; waited < 20000 && !ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == "ag-lago-01"); waited += 50)
                Thread.Sleep(50);
        }

        public void Dispose()
        {
            DratazaEngine.Instance.RemoveDratazaListener(listener);
            DratazaEngine.Instance.TerminateAllCalls();
            new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper).Post(() => global::AndroidLibrary.Activities.IngoingVideoCallActivity.InstanceToKill?.Finish());
            app.BackToTheHome();
            DratazaEngine.Instance.Unregister();
            video.Dispose();
            ag.Dispose();
            Environment.SetEnvironmentVariable("DRATAZA_REGISTRAR", null);
        }

        /// <summary>The newest page holding the text, waited for up to 20 s (the store fills in after the connection, later under load).</summary>
        string Shown(string text) => Enumerable.Range(0, 4).Select(_ => app.ShownWith(text)).FirstOrDefault(p => p != null);

        static string Button(string page, string label) =>
            Regex.Match(page, $@"\[(\d+)\] CircularButton\s+\[\d+\] Label Text: ""{label}""").Groups[1].Value;

        /// <summary>
        /// The call screen's widget shows the favourite station; tapped, its details come up
        /// (portrait, the phone's) once the call is over: another station is chosen and shows its
        /// readings, whose absolute extremes reset to the current ones.
        /// </summary>
        [Fact]
        public void TheWidgetOpensTheStationsDetailsWhereAStationIsChosenAndItsExtremesReset()
        {
            app.Run("call 60010");
            // The widget is shown once its station has loaded, under load after the call screen.
            var call = Shown("] WeatherStationWidget\n");
            Assert.NotNull(call);
            Assert.Contains("activity shown: IngoingVideoCallActivity", call);
            app.Run("tap " + Regex.Match(call, @"\[(\d+)\] WeatherStationWidget").Groups[1].Value);
            app.Run("hangup");
            var details = Shown("WeatherStationDetailsPortrait] WeatherStationDetailsPortrait");
            Assert.NotNull(details);

            app.Run("tap " + Button(details, "Weather other stations"));
            var stations = Shown("SelectWeatherStation] SelectWeatherStation");
            Assert.NotNull(stations);
            Assert.Contains("Label Text: \"Roof weather station\"", stations);
            app.Run("tap " + Regex.Match(stations, @"\[(\d+)\] Label Text: ""Weather station""").Groups[1].Value);
            details = Shown("Label Text: \"17.3 ");
            Assert.NotNull(details);

            app.Run("tap " + Button(details, "Weather absolute value"));
            var absolute = Shown("Label Text: \"35 ");
            Assert.NotNull(absolute);
            app.Run("tap " + Button(absolute, "Weather reset"));
            Assert.True(SpinWait.SpinUntil(() => Regex.Matches(Shown("WeatherStationDetailsPortrait") ?? "", @"Label Text: ""14\.2 ").Count == 3, 5000));
            Assert.Equal("14.2", (string)ag.Server.State(702).First(e => (string)e["sfetype"] == "SFE_State_AbsoluteSensorTemperatureMin")["value"]);
        }
    }
}
