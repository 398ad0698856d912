using System;
using System.IO;
using System.Linq;
using System.Threading;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Models;
using ByMeLib.Resx;
using GatewayStandIn;
using MobileByMe.Tests.Comm;
using Xamarin.Essentials;
using Xunit;

namespace MobileByMe.Tests.Start
{
    /// <summary>
    /// The rooms and their functions in the started app, connected to the gateway stand-in (in this
    /// process) with the shipped plant: taps go through the host as the user's do.
    /// </summary>
    [Collection("Start")]
    public class RoomsTests : IDisposable
    {
        const string Duid = "ag-lago-01";
        readonly StartedApp app;
        readonly ConnectedGateway connected;

        public RoomsTests(StartedApp app)
        {
            this.app = app;
            app.Settle();
            WatchDogGateway.Instance.StopWatchDog();
            connected = new ConnectedGateway(Path.Combine(ConnectedGateway.Repository(), "stubs", "Gateway", "plant.json"), Duid);
            connected.Connect("AG+");
            for (var waited = 0; waited < 20000 && !ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == Duid); waited += 50)
                Thread.Sleep(50);
        }

        public void Dispose()
        {
            // Back to the home, as the next tests expect the app's first page.
            new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper).Post(async () =>
            {
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PopToRootAsync(false);
                global::ByMeLib.NavigationManager.NavigationManager.Instance.Reset();
            });
            app.Settle();
            connected.Dispose();
        }

        string Value(int idsf, string sfetype) => (string)connected.Server.State(idsf)?.FirstOrDefault(e => (string)e["sfetype"] == sfetype)?["value"];

        bool Within(Func<bool> condition)
        {
            for (var waited = 0; waited < 5000 && !condition(); waited += 50)
                Thread.Sleep(50);
            return condition();
        }

        [Fact]
        public void ARoomShowsItsFunctionsAndASplitUnitOpensItsPage()
        {
            app.Run("tap Esplora");
            Assert.NotNull(app.ShownWith("Title: \"Living room\""));
            app.Run("tap Living room");
            var room = app.ShownWith("Title: \"Living split\"");
            Assert.NotNull(room);
            Assert.Contains("Title: \"Reading corner\"", room);
            Assert.Contains("Title: \"Living audio\"", room);

            app.Run("tap Living split");
            var split = app.ShownWith("[MainView > ClimaZonePage]");
            Assert.NotNull(split);
            Assert.Contains("Text: \"Cool\"", split);
        }

        [Fact]
        public void AScenePutsItsFunctionsBackInTheStatesItKept()
        {
            app.Run("tap Esplora");
            app.Run("tap Living room");
            Assert.NotNull(app.ShownWith("Title: \"Reading corner\""));
            app.Run("tap Reading corner");
            Assert.NotNull(app.ShownWith("Title: \"Reading\""));

            app.Run("tap Reading");
            Assert.True(Within(() => Value(102, "SFE_State_Brightness") == "80"));
            Assert.Equal("Off", Value(301, "SFE_State_OnOff"));
        }

        /// <summary>
        /// With the plant's one AG, Personalizza's integrations setting lists Philips Hue, which
        /// lists its bridge and lamps settings.
        /// </summary>
        [Fact]
        public void TheIntegrationsSettingListsPhilipsHueAndItsSettings()
        {
            app.Run("tap Personalizza");
            Assert.NotNull(app.ShownWith("Title: \"" + AppResources.Integrazioni + "\""));
            app.Run("tap " + AppResources.Integrazioni);
            Assert.NotNull(app.ShownWith("Title: \"" + AppResources.PhilipsHue + "\""));
            app.Run("tap " + AppResources.PhilipsHue);
            var hue = app.ShownWith("Title: \"" + AppResources.BridgeHue + "\"");
            Assert.NotNull(hue);
            Assert.Contains("Title: \"" + AppResources.LampadeHue + "\"", hue);
        }
    }
}
