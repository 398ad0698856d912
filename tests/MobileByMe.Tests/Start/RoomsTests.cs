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
using static MobileByMe.Tests.Start.StartedApp;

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
        readonly System.Collections.Generic.List<string> log = new System.Collections.Generic.List<string>();

        public RoomsTests(StartedApp app)
        {
            this.app = app;
            app.Settle();
            WatchDogGateway.Instance.StopWatchDog();
            connected = new ConnectedGateway(Path.Combine(ConnectedGateway.Repository(), "stubs", "Gateway", "plant.json"), Duid, line => { lock (log) log.Add(line); });
            connected.Connect("AG+");
            // Connected and no longer connecting: pages such as the scenes' disable their rows until then.
            for (var waited = 0; waited < 20000 && !(ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == Duid) && !ConnectionSetupService.Instance.ConnectingGateway.Any()); waited += 50)
                Thread.Sleep(50);
        }

        public void Dispose()
        {
            app.BackToTheHome();
            connected.Dispose();
        }

        string Value(int idsf, string sfetype) => (string)connected.Server.State(idsf)?.FirstOrDefault(e => (string)e["sfetype"] == sfetype)?["value"];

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

        /// <summary>
        /// Close and then accept tapped on a split unit's page for a scene, before the page has gone:
        /// only the close is done, and the page is removed once.
        /// </summary>
        [Fact]
        public void CloseThenAcceptOnASplitUnitsScenePageOnlyCloses()
        {
            string uid;
            using (var realm = ByMeRealmProvider.GetRealm())
                uid = realm.GetClimas().ToList().First(c => c.Name == "Living split").Uid;
            var closed = 0;
            var accepted = 0;
            global::Widgets.CommonLandscapeView.Clima.ClimaZonePage page = null;
            new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper).Post(async () =>
            {
                page = new global::Widgets.CommonLandscapeView.Clima.ClimaZonePage(uid, true);
                page.CloseButtonEvent += (s, e) => closed++;
                page.AcceptButtonEvent += (s, e) => accepted++;
                await Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(page, false);
                var bar = ((Xamarin.Forms.AbsoluteLayout)page.Content).Children.OfType<global::Widgets.TopBar.TopBar>().Single();
                bar.LeftButtonTappedCommand.Execute(null);
                bar.RightButtonTappedCommand.Execute(null);
            });

            Assert.True(Within(() => page != null && closed == 1 && !Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.Contains(page)));
            Thread.Sleep(500);
            app.Settle();
            Assert.Equal(0, accepted);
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

        /// <summary>
        /// The system's language becomes Italian: MainActivity is made anew in it before the broadcast,
        /// whose reconnection asks the gateway for the Italian dictionary, and Esplora lists the rooms
        /// by the plant's Italian names.
        /// </summary>
        [Fact]
        public void ALanguageChangeNamesTheRoomsInTheNewLanguage()
        {
            var system = System.Globalization.CultureInfo.CurrentUICulture.Name;
            bool ChangeTo(string locale)
            {
                var before = ConnectionSetupService.Instance.ConnectedGateways.FirstOrDefault(g => g.Duid == Duid);
                app.Run("broadcast android.intent.action.LOCALE_CHANGED locale=" + locale);
                // The reconnection it makes ends with the gateway connected anew (the language's dictionary
                // loaded, asked for only when the one stored is not current; the functions registered) and
                // none connecting.
                return Within(() => ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == Duid && g != before) && !ConnectionSetupService.Instance.ConnectingGateway.Any(), 20000);
            }
            try
            {
                Assert.True(ChangeTo("it"));
                app.Run("tap Esplora");
                Assert.NotNull(app.ShownWith("Title: \"Soggiorno\""));
            }
            finally
            {
                ChangeTo(system);
            }
        }

        /// <summary>The index the page prints before the first element matching the pattern.</summary>
        static string Index(string page, string pattern) =>
            System.Text.RegularExpressions.Regex.Match(page ?? "", @"\[(\d+)\] " + pattern, System.Text.RegularExpressions.RegexOptions.Multiline).Groups[1].Value;

        [Fact]
        public void TheShutterCategorysCommandClosesEveryShutter()
        {
            app.Run("tap Gestisci");
            app.Run("tap " + AppResources.ShutterAggregatorTitle);
            var category = app.ShownWith("Title: \"Bedroom shutter\"");
            // Its commands come last, untitled: open all, then close all.
            var commands = System.Text.RegularExpressions.Regex.Matches(category, @"\[(\d+)\] IconWidgetView$", System.Text.RegularExpressions.RegexOptions.Multiline);

            app.Run("tap " + commands.Last().Groups[1].Value);
            Assert.True(Within(() => Value(111, "SFE_State_Shutter") == "100"));
            Assert.True(Within(() => Value(112, "SFE_State_ShutterWithoutPosition") == "Moving"));
        }

        [Fact]
        public void TheRadiosMemorisedStationTunesItAndItsNamesAreEdited()
        {
            app.Run("tap Gestisci");
            app.Run("tap " + AppResources.AggregatorTitleMultimedia);
            Assert.NotNull(app.ShownWith("Title: \"Living audio\""));
            app.Run("tap Living audio");
            Assert.NotNull(app.ShownWith("Text: \"Jazz FM\""));

            app.Run("tap Jazz FM");
            Assert.True(Within(() => Value(361, "SFE_State_FMFrequency") == "104.7"));
            app.Run("tap SS_vistamb_Edit");
            var edit = app.ShownWith("EditMemorizedFrequencyPagePortrait");
            Assert.Contains("Entry Text: \"Radio One\"", edit);
        }

        [Fact]
        public void ARoomsPictureShowsTheChosenFunctionsWhichOpenTheirPages()
        {
            var picture = Path.Combine(Path.GetTempPath(), $"room-{Guid.NewGuid():N}.png");
            using (var bitmap = new SkiaSharp.SKBitmap(64, 48))
            using (var file = File.Create(picture))
                bitmap.Encode(file, SkiaSharp.SKEncodedImageFormat.Png, 90);
            try
            {
                app.Run("tap Personalizza");
                app.Run("tap " + AppResources.AmbientOptionsTitle);
                Assert.NotNull(app.ShownWith("Text: \"Kitchen\""));
                app.Run("tap Kitchen");
                Assert.NotNull(app.ShownWith("[MainView > AmbientDetails]"));
                app.Run("tap " + AppResources.CreateAmbientViewIconTitle);
                app.Run("pick " + picture);
                Assert.NotNull(app.ShownWith("AmbientViewWidget"));
                app.Run("tap SS_home_forward");
                var elements = app.ShownWith("ChooseElementsPage");
                foreach (var name in new[] { "audio", "slats", "split" })
                    app.Run("tap " + System.Text.RegularExpressions.Regex.Match(elements, $@"Kitchen {name}""\s+\[(\d+)\] Switch").Groups[1].Value);
                app.Run("tap " + Index(elements, "AcceptButton"));

                app.Run("back");
                app.Run("back");
                app.Run("tap Esplora");
                app.Run("tap Kitchen");
                Assert.NotNull(app.ShownWith("[MainView > AmbientViewWidget]"));
                app.Run("tap Kitchen split");
                Assert.NotNull(app.ShownWith("[MainView > AmbientViewWidget > ClimaZonePage]"));
            }
            finally
            {
                File.Delete(picture);
                using var realm = ByMeRealmProvider.GetRealm();
                realm.Write(() => realm.RemoveAll<AmbientViewDataModel>());
            }
        }

        /// <summary>The favourite is kept in the store's file: the app started again on the same data (another host, as
        /// after a restart, on a copy of ANDROID_DATA's preferences and store, so the two do not write each other's files)
        /// shows it on its home.</summary>
        [Fact]
        public void ATileDraggedOntoTheDropZoneIsAFavouriteOfTheHomeAlsoAfterARestartUntilDraggedThereAgain()
        {
            app.Run("tap Esplora");
            app.Run("tap Living room");
            var room = app.ShownWith("Title: \"Ceiling light\"");
            app.Run($"drag \"Ceiling light\" {Index(room, "CurtainDropZone")}");
            Assert.NotNull(app.ShownWith("SelectFavouriteDestination"));
            app.Run("tap " + AppResources.HomeText);
            var home = app.ShownWith("Title: \"Ceiling light\"");
            Assert.Contains("Title: \"Gestisci\"", home);

            var data = Path.Combine(Path.GetTempPath(), $"mobilebyme-restart-{Guid.NewGuid():N}");
            foreach (var file in new[] { "shared_prefs/xamarin.essentials.json", "Documents/byme-mobile.db" })
            {
                Directory.CreateDirectory(Path.GetDirectoryName(Path.Combine(data, file)));
                File.Copy(Path.Combine(Environment.GetEnvironmentVariable("ANDROID_DATA"), file), Path.Combine(data, file));
            }
            var start = new System.Diagnostics.ProcessStartInfo(Environment.ProcessPath) { RedirectStandardOutput = true, RedirectStandardInput = true };
            start.ArgumentList.Add(Path.Combine(AppContext.BaseDirectory, "AndroidHost.dll"));
            start.ArgumentList.Add("30");
            start.Environment.Remove("ZEROCONF_RESPONDER");
            start.Environment["ANDROID_DATA"] = data;
            using (var restarted = System.Diagnostics.Process.Start(start))
            {
                string line;
                while ((line = restarted.StandardOutput.ReadLine()) != null && !line.Contains("Title: \"Ceiling light\"")) { }
                restarted.Kill();
                restarted.WaitForExit();
                Directory.Delete(data, true);
                Assert.NotNull(line);
            }

            app.Run($"drag \"Ceiling light\" {Index(home, "CurtainDropZone")}");
            Assert.True(Within(() => !(app.ShownWith("Gestisci") ?? "").Contains("Ceiling light")));
        }

        [Fact]
        public void AZonesWeeklyProgrammingEditedIsSentWhole()
        {
            app.Run("tap Personalizza");
            app.Run("tap " + AppResources.ClimaOptionsTitle);
            Assert.NotNull(app.ShownWith("Button Text: \"Bedroom zone\""));
            app.Run("tap Bedroom zone");
            var week = app.ShownWith("[MainView > ClimaProgramming]");
            app.Run("tap " + Index(week, "ProgrammingGauge"));
            var day = app.ShownWith("EditClimaDailyProgrammingPortraitPage");
            // An hour from midnight, at the warmest of the three set points.
            app.Run($"touch {Index(day, "ProgrammingGauge")} 0.5,0.12");
            app.Run($"tap {Index(day, "CircularButton Text: \"21")}");
            app.Run("tap SS_home_confirm");
            Assert.NotNull(app.ShownWith("[MainView > ClimaProgramming]"));
            app.Run("tap SS_home_confirm");

            Assert.True(Within(() => Value(351, "SFE_State_HeatProgramWeekly")?.StartsWith("[[2,2,2,0,") == true));
            Assert.Equal(7, Value(351, "SFE_State_HeatProgramWeekly").Split("],[").Length);
            // The sending page goes when the gateway has told the new week.
            Assert.NotNull(app.ShownWith("NavigationPage [MainView] MainView ==="));
        }

        [Fact]
        public void AnEditedSceneNeedsANameAndIsSavedUnderTheNewOne()
        {
            app.Run("tap Personalizza");
            app.Run("tap " + AppResources.SceneryTitle);
            var scenes = app.SettingShown(AppResources.SceneryTitle, "Text: \"Good night\"");
            // The first of the row's shown buttons after its name: edit.
            var edit = System.Text.RegularExpressions.Regex.Match(scenes, @"Good night""[\s\S]*?\[(\d+)\] CircularButton$", System.Text.RegularExpressions.RegexOptions.Multiline).Groups[1].Value;
            app.Run("tap " + edit);
            Assert.NotNull(app.ShownWith("[MainView > SceneryWizard]"));
            app.Run("tap >");
            var name = app.ShownWith("Third phase scenery");
            app.Run($"type {Index(name, "ByMeEntry")}");
            Assert.NotNull(app.ShownWith("Button Text: \">\" (disabled)"));

            app.Run($"type {Index(name, "ByMeEntry")} Good evening");
            app.Run("tap >");
            app.Run("tap >");
            app.Run("tap >");
            Assert.True(Within(() => (string)connected.Server.Functions("Scene").FirstOrDefault(f => (int)f["idsf"] == 201)?["name"] == "Good evening"));
            // Its confirmation is closed (else it closes itself later, going back to the home).
            var confirmation = app.ShownWith("[MainView > SceneryWizard > ConfermationScenario]");
            app.Run("tap " + Index(confirmation, "CloseButton"));
            Assert.NotNull(app.ShownWith("NavigationPage [MainView] MainView ==="));
        }

        [Fact]
        public void AZonesPageSendsNoSetPointForAnotherStateItIsTold()
        {
            app.Run("tap Esplora");
            app.Run("tap Bedroom");
            app.Run("tap Bedroom zone");
            Assert.NotNull(app.ShownWith("[MainView > ClimaZonePage]"));
            lock (log) log.Clear();

            connected.Server.Set(351, "SFE_State_AmbientTemperature", "20.0");
            Thread.Sleep(2000);
            lock (log) Assert.DoesNotContain(log, l => l.StartsWith("sf 351: SFE_State_AmbientSetpoint"));
        }

        [Fact]
        public void AZonesEditKeySendsTheTimedManualMinutesPicked()
        {
            app.Run("tap Esplora");
            app.Run("tap Bedroom");
            app.Run("tap Bedroom zone");
            // Its round buttons in order: working mode, change-over, out status, edit.
            var zone = app.ShownWith("[MainView > ClimaZonePage]");
            app.Run("tap " + System.Text.RegularExpressions.Regex.Matches(zone, @"\[(\d+)\] CircularButton$", System.Text.RegularExpressions.RegexOptions.Multiline)[3].Groups[1].Value);
            var duration = app.ShownWith("[MainView > ClimaZonePage > TimedManualDuration]");
            Assert.Contains("Text: \"60\"", duration);
            // The picker's less and more buttons: one minute more, then accept.
            app.Run("tap " + System.Text.RegularExpressions.Regex.Matches(duration, @"\[(\d+)\] CircularButton$", System.Text.RegularExpressions.RegexOptions.Multiline)[1].Groups[1].Value);
            app.Run("tap " + Index(duration, "AcceptButton"));
            Assert.True(Within(() => Value(351, "SFE_State_TimedManual") == "61"));
            Assert.NotNull(app.ShownWith("[MainView > ClimaZonePage]"));
        }

        [Fact]
        public void ASlatShuttersPageShowsItsStatesWithoutSendingThem()
        {
            app.Run("tap Esplora");
            app.Run("tap Bedroom");
            app.Run("tap Bedroom blinds");
            Assert.NotNull(app.ShownWith("[MainView > SlatPositionDetails]"));

            connected.Server.Set(311, "SFE_State_Slat", "40");
            Thread.Sleep(1000);
            lock (log) Assert.DoesNotContain(log, l => l.StartsWith("sf 311:"));
        }

        [Fact]
        public void AnAudioZoneShowsItsStatesWithoutSendingItsVolumeBack()
        {
            app.Run("tap Gestisci");
            app.Run("tap " + AppResources.AggregatorTitleMultimedia);
            Assert.NotNull(app.ShownWith("Title: \"Living audio\""));
            app.Run("tap Living audio");
            Assert.NotNull(app.ShownWith("[MainView > AudioMobileDetails]"));
            lock (log) log.Clear();

            connected.Server.Set(360, "SFE_State_Volume", "55");
            connected.Server.Set(360, "SFE_State_SleepSetting", "5");
            Thread.Sleep(1000);
            lock (log) Assert.DoesNotContain(log, l => l.StartsWith("sf 360:"));
        }
    }
}
