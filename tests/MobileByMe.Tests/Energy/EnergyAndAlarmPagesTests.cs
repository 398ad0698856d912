using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using MobileByMe.Tests.Start;
using Xunit;
using static MobileByMe.Tests.Start.StartedApp;

namespace MobileByMe.Tests.Energy
{
    /// <summary>
    /// The energy and alarm pages in the started app, reached from the home through the host's input,
    /// with the AG (plant.json and the plant.*.json beside it) and the alarm gateway stand-ins.
    /// </summary>
    [Collection("Start")]
    public class EnergyAndAlarmPagesTests : IDisposable
    {
        readonly StartedApp app;
        readonly List<ConnectedGateway> gateways = new List<ConnectedGateway>();
        readonly List<string> agLog = new List<string>();
        static readonly string Folder = Path.Combine(ConnectedGateway.Repository(), "stubs", "Gateway");

        public EnergyAndAlarmPagesTests(StartedApp app)
        {
            this.app = app;
            app.Settle();
            WatchDogGateway.Instance.StopWatchDog();
            // The alarm's pages are left without their exit question (as while logging out of the
            // alarm gateway), also when a page closes itself after the test.
            ByMeLibUtils.ShouldLogoutFromSeldatix = true;
        }

        public void Dispose()
        {
            app.BackToTheHome();
            ByMeLibUtils.ShouldLogoutFromSeldatix = false;
            global::ByMeLib.DataModel.DataManager.Instance.AccessCodeByAlarm = string.Empty;
            for (var i = gateways.Count - 1; i >= 0; i--)
                gateways[i].Dispose();
        }

        ConnectedGateway Connect(string file, string duid, string model)
        {
            var gateway = new ConnectedGateway(file, duid, line => { lock (agLog) agLog.Add(line); });
            gateways.Add(gateway);
            gateway.Connect(model);
            // The start's entry point closes and connects again the gateways connected before this one too.
            Assert.True(Within(() => gateways.All(c => ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == c.Duid)), 20000));
            return gateway;
        }

        ConnectedGateway Alarm() => Connect(Path.Combine(Folder, "alarmgateway", "plant.json"), "seldatix-lago-01", "SELDATIX2");

        ConnectedGateway Ag(string file = null) => Connect(file ?? Path.Combine(Folder, "plant.json"), "ag-lago-01", "AG+");

        /// <summary>
        /// The AG on a copy of the plant files, written into the folder given (which the caller deletes)
        /// with each text replaced, and its load control opened from Gestisci.
        /// </summary>
        ConnectedGateway LoadControlOf(string folder, params (string text, string by)[] replacements)
        {
            foreach (var file in Directory.GetFiles(Folder, "plant*.json"))
                File.WriteAllText(Path.Combine(folder, Path.GetFileName(file)),
                    replacements.Aggregate(File.ReadAllText(file), (text, r) => text.Replace(r.text, r.by)));
            var ag = Ag(Path.Combine(folder, "plant.json"));
            app.Run("tap Gestisci");
            app.Run("tap Energy aggregator title");
            app.Run("tap Load control");
            return ag;
        }

        /// <summary>The replacement that makes the load control one without production.</summary>
        static readonly (string, string) WithoutProduction =
            ("\"SS_Energy_LoadControl1PProduction\", \"name\": \"Load control\"", "\"SS_Energy_LoadControl1P\", \"name\": \"Load control\"");

        static string Value(ConnectedGateway gateway, int idsf, string sfetype) =>
            (string)gateway.Server.State(idsf)?.FirstOrDefault(e => (string)e["sfetype"] == sfetype)?["value"];

        static string Index(string page, string element) => Regex.Match(page, $@"\[(\d+)\] {element}").Groups[1].Value;

        /// <summary>The untitled tiles of the shown grid (the alarm's tile, the anomalies command).</summary>
        static List<string> UntitledTiles(string page) =>
            Regex.Matches(page.Substring(page.IndexOf("ScrollingGrid", StringComparison.Ordinal)), @"\[(\d+)\] IconWidgetView\n").Select(m => m.Groups[1].Value).ToList();

        /// <summary>Gestisci, the alarm's tile, its PIN: the alarm's areas are shown.</summary>
        string OpenAlarm()
        {
            app.Run("tap Gestisci");
            // The alarm's tile is the untitled one that asks the PIN (other groups' tiles may have no title either).
            foreach (var tile in UntitledTiles(app.ShownWith("ScrollingGrid")))
            {
                if (app.Run("tap " + tile).Contains("[MainView > ByAlarmPinKeyboard]"))
                    break;
                app.Run("back");
            }
            EnterPin("1234");
            var areas = app.ShownWith("Title: \"Ground floor\"");
            Assert.NotNull(areas);
            return areas;
        }

        /// <summary>Past the alarm options' PIN: their edit key opens the zones list.</summary>
        string Zones()
        {
            var options = app.SettingShown("By alarm options title", "PersonalizzaByAlarm");
            Assert.NotNull(options);
            app.Run("tap " + Index(options.Substring(options.IndexOf("PersonalizzaByAlarm", StringComparison.Ordinal)), "CircularButton\n"));
            return app.ShownWith("Text: \"Front door contact\"");
        }

        void EnterPin(string pin)
        {
            var keypad = app.ShownWith("[MainView > ByAlarmPinKeyboard]");
            Assert.NotNull(keypad);
            foreach (var key in new[] { "C", "C", "C", "C" }.Concat(pin.Select(c => c.ToString())).Append("OK"))
                app.Run("tap " + Index(keypad, $"NumberButton Text: \"{key}\""));
        }

        /// <summary>A disarmed area's page arms it in a mode it offers; an armed area's page disarms it.</summary>
        [Fact]
        public void AreaPagesArmADisarmedAreaAndDisarmAnArmedOne()
        {
            var alarm = Alarm();
            OpenAlarm();

            app.Run("tap Ground floor");
            Assert.NotNull(app.ShownWith("[MainView > ManageAreasDetail]"));
            app.Run("tap Event area tot");
            Assert.True(Within(() => Value(alarm, 602, "SFE_State_Insert") == "Tot"));

            Assert.NotNull(app.ShownWith("Title: \"First floor\""));
            app.Run("tap First floor");
            Assert.NotNull(app.ShownWith("[MainView > DisableAreasDetail]"));
            app.Run("tap Disable");
            Assert.True(Within(() => Value(alarm, 603, "SFE_State_Insert") == "Dis"));
            // The disarmed popup closes itself and its page after a few seconds.
            Assert.True(Within(() => app.ShownWith("NavigationPage [MainView] MainView ===") != null, 15000));
        }

        /// <summary>A device's tamper at the alarm plant lists the anomalies command, whose page shows it.</summary>
        [Fact]
        public void AnAnomalyOfTheAlarmPlantOpensTheAnomaliesPage()
        {
            var alarm = Alarm();
            alarm.Server.Set(621, "SFE_State_DeviceTamper", "Alarm");
            var areas = OpenAlarm();

            app.Run("tap " + UntitledTiles(areas).Last());
            var anomalies = app.ShownWith("[MainView > AnomaliesDetail]");
            Assert.NotNull(anomalies);
            Assert.Contains("Tamper keyboard 1", anomalies);
        }

        /// <summary>
        /// The alarm options refuse a wrong PIN and show the alarm's settings for the right one: the
        /// zones list, where a zone is excluded at the alarm gateway and its camera (the video
        /// gateway's plate) associated, then taken away ("no camera").
        /// </summary>
        [Fact]
        public void TheAlarmOptionsAskTheAlarmPinAndAssociateAZonesCamera()
        {
            var alarm = Alarm();
            Connect(Path.Combine(Folder, "videogateway", "plant.json"), "vgip-lago-01", "VGIP");
            app.Run("tap Personalizza");
            app.Run("tap By alarm options title");
            EnterPin("9999");
            Assert.NotNull(app.ShownWith("Text: \"By alarm pin error\""));

            EnterPin("1234");
            var zones = Zones();
            var keys = Regex.Matches(zones.Substring(zones.IndexOf("Front door contact", StringComparison.Ordinal)), @"\[(\d+)\] CircularButton\n").Select(m => m.Groups[1].Value).ToList();
            app.Run("tap " + keys[1]);
            Assert.True(Within(() => Value(alarm, 611, "SFE_State_Excluded") == "True"));

            int Camera() { using var realm = ByMeRealmProvider.GetRealm(); return Queries.GetAllZoneCameraAssociation(realm).FirstOrDefault(a => a.ZoneIdsf == 611)?.CameraIdsf ?? -1; }
            foreach (var camera in new[] { "Entrance plate", "No camera icon title" })
            {
                app.Run("tap " + keys[0]);
                app.Run("tap " + camera);
                app.Run("tap " + Index(app.ShownWith("[MainView > ListOfZones > VideoCameraAssociation]"), "AcceptButton"));
                Assert.NotNull(app.ShownWith("[MainView > ListOfZones] ListOfZones ==="));
                Assert.Equal(camera == "Entrance plate" ? 502 : -1, Camera());
            }
        }

        /// <summary>
        /// A PIN given to the alarm options after the alarm gateway has gone (once it had refused a
        /// wrong one) shows the gateway error, whose confirm closes it.
        /// </summary>
        [Fact]
        public void AnAlarmOptionsPinWithTheAlarmGatewayGoneShowsTheGatewayError()
        {
            var alarm = Alarm();
            app.Run("tap Personalizza");
            app.Run("tap By alarm options title");
            EnterPin("9999");
            Assert.NotNull(app.ShownWith("Text: \"By alarm pin error\""));

            alarm.Server.Dispose();
            Assert.True(Within(() => !ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == "seldatix-lago-01"), 20000));
            EnterPin("1234");
            var error = app.ShownWith(global::ByMeLib.Resx.AppResources.ByAlarmGatewayErrorMessage);
            Assert.NotNull(error);
            app.Run("tap " + global::ByMeLib.Resx.AppResources.ConfirmationText);
        }

        /// <summary>
        /// Back on a page that removes itself goes back to the page it was opened from, the app still
        /// running (each handed the back on after removing itself: it popped the page below too, or
        /// reached the activity, which finished). The alarm page, OnAlarmDetail, is a DisableAreasDetail
        /// and takes its back.
        /// </summary>
        [Fact]
        public void BackOnAPageThatRemovesItselfGoesBackToThePageBelow()
        {
            Ag();
            Alarm();
            void Back(string opened, string below, string shown)
            {
                Assert.NotNull(app.ShownWith(opened));
                app.Run("back");
                var page = app.ShownWith(below);
                Assert.NotNull(page);
                Assert.Contains(shown, page);
            }
            app.Run("tap Personalizza");
            app.Run("tap By alarm options title");
            EnterPin("1234");
            var zones = Zones();
            app.Run("tap " + Index(zones.Substring(zones.IndexOf("Front door contact", StringComparison.Ordinal)), "CircularButton\n"));
            Back("[MainView > ListOfZones > VideoCameraAssociation]", "[MainView > ListOfZones] ListOfZones ===", "Front door contact");
            // Out of the alarm options, which ask their PIN again, and to the home.
            app.Run("back");
            app.Run("back");
            app.Run("back");

            app.Run("tap Esplora");
            app.Run("tap Living room");
            app.Run($"drag \"Ceiling light\" {Index(app.ShownWith("Title: \"Ceiling light\""), "CurtainDropZone")}");
            Back("[MainView > SelectFavouriteDestination]", "[MainView] MainView ===", "TopBar Title: \"Living room\"");
            app.Run("tap Sofa lamp");
            Back("[MainView > LightDimmerDetailsPortrait]", "[MainView] MainView ===", "TopBar Title: \"Living room\"");
            app.Run("back");
            app.Run("tap Entrance");
            app.Run("tap Boiler relay");
            Back("[MainView > OutputControlDetails]", "[MainView] MainView ===", "TopBar Title: \"Entrance\"");

            app.Run("back");
            app.Run("back");
            OpenAlarm();
            app.Run("tap First floor");
            Back("[MainView > DisableAreasDetail]", "[MainView] MainView ===", "Title: \"First floor\"");
        }

        /// <summary>A plate of the cameras' list opens the cameras' view, whose stop key closes it.</summary>
        [Fact]
        public void ACameraOfTheCamerasListOpensTheCamerasView()
        {
            Connect(Path.Combine(Folder, "videogateway", "plant.json"), "vgip-lago-01", "VGIP");
            app.Run("tap Gestisci");
            foreach (var tile in UntitledTiles(app.ShownWith("ScrollingGrid")))
            {
                if (app.Run("tap " + tile).Contains("Title: \"Entrance plate\""))
                    break;
                app.Run("back");
            }
            app.Run("tap Entrance plate");
            var view = app.ShownWith("[MainView > OutgoingCall]");
            Assert.NotNull(view);
            Assert.Contains("CameraBottomPortraitPanel", view);

            app.Run("tap Stop label");
            Assert.NotNull(app.ShownWith("NavigationPage [MainView] MainView ==="));
        }

        /// <summary>
        /// The energy options list the pulse counters' page: an emptied count can't be confirmed, an
        /// edited one and the edited counting frequency are each sent to the AG, which takes them.
        /// </summary>
        [Fact]
        public void TheEnergyOptionsSendAnEditedPulseCount()
        {
            var ag = Ag();
            app.Run("tap Personalizza");
            app.Run("tap Energy options title");
            var options = app.SettingShown("Energy options title", "Energy fifth setting title");
            Assert.NotNull(options);
            var counters = options.Substring(options.IndexOf("Energy fifth setting title", StringComparison.Ordinal));
            app.Run("tap " + Index(counters, "CircularButton\n"));
            var page = app.ShownWith("[MainView > ModificaContaimpulsi]");
            Assert.NotNull(page);
            var entry = Index(page, "Entry Text: \"37\"");

            app.Run($"type {entry} ");
            Assert.NotNull(app.ShownWith("SvgButton Image: \"SS_home_confirm\" (hidden)"));
            app.Run($"type {entry} 120");
            app.Run($"type {Index(page, "Entry Text: \"10\"")} 15");
            app.Run("tap " + Index(app.ShownWith("SvgButton Image: \"SS_home_confirm\"\n"), "SvgButton Image: \"SS_home_confirm\""));
            Assert.True(Within(() => Value(ag, 504, "SFE_State_PartialCounter") == "120" && Value(ag, 504, "SFE_State_CountingFrequency") == "15"));
        }

        /// <summary>
        /// A monitored line's history icon opens the portrait history (its telemetry asked of the AG);
        /// a swipe moves the day shown, and none goes past the newest sample's day.
        /// </summary>
        [Fact]
        public void TheHistoryMovesItsDayBySwipe()
        {
            Ag();
            app.Run("tap Gestisci");
            app.Run("tap Energy aggregator title");
            app.Run("tap Kitchen line");
            Assert.NotNull(app.ShownWith("[MainView > MonitoredLines]"));
            app.Run("tap SS_energy_DatiStorici");
            var history = app.ShownWith("Text: \"12 December 2025\"");
            Assert.NotNull(history);
            Assert.Contains("[MainView > MonitoredLines > HistoricalDataPortraitPage]", history);
            Assert.True(Within(() => { lock (agLog) return agLog.Any(l => l.StartsWith("getstatus")); }));

            var chart = Index(history, "ByMeLineChart");
            app.Run($"swipe {chart} right");
            Assert.NotNull(app.ShownWith("Text: \"11 December 2025\""));
            app.Run($"swipe {chart} left");
            app.Run($"swipe {chart} left");
            Assert.NotNull(app.ShownWith("Text: \"12 December 2025\""));
        }

        /// <summary>The grid withdrawal page of a load control with production lists the loads the control switched off.</summary>
        [Fact]
        public void TheWithdrawalPageListsTheLoadsSwitchedOff()
        {
            Ag();
            app.Run("tap Gestisci");
            app.Run("tap Energy aggregator title");
            app.Run("tap Load control");
            var page = app.ShownWith("[MainView > PortraitPrelievoPage]");
            Assert.NotNull(page);
            Assert.Contains("Title: \"Washing machine\"", page);
        }

        /// <summary>
        /// A load control whose threshold holds one value opens its withdrawal page (with production)
        /// or its consumption page (without), the value drawn as the one threshold.
        /// </summary>
        [Theory]
        [InlineData("SS_Energy_LoadControl1PProduction", "PortraitPrelievoPage")]
        [InlineData("SS_Energy_LoadControl1P", "PortraitConsumoPage")]
        public void ALoadControlWithOneThresholdOpensItsPage(string sstype, string page)
        {
            var folder = Directory.CreateTempSubdirectory("energy-plant").FullName;
            try
            {
                LoadControlOf(folder, ("\"SS_Energy_LoadControl1PProduction\", \"name\": \"Load control\"", $"\"{sstype}\", \"name\": \"Load control\""),
                    ("\"value\": \"[3000,4500]\"", "\"value\": \"[3000]\""));
                Assert.NotNull(app.ShownWith($"[MainView > {page}]"));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The energy options show the load control's thresholds, stored first then second, as the
        /// maximum (the second) and the minimum (the first); a threshold of one value is both.
        /// </summary>
        [Fact]
        public void TheEnergyOptionsShowTheThresholds()
        {
            var ag = Ag();
            string Options()
            {
                app.Run("tap Personalizza");
                app.Run("tap Energy options title");
                return app.SettingShown("Energy options title", "Energy third setting title");
            }
            Assert.Contains("Energy third setting description 14.5 kW, Energy third setting description 23 kW", Options());

            app.BackToTheHome();
            ag.Server.Set(501, "SFE_State_GlobalThreshold", "[3000]");
            Assert.True(Within(() => { using var realm = ByMeRealmProvider.GetRealm(); return Queries.GetAllSfData(realm).ToList().Any(sf => sf.Idsf == 501 && sf.States.Any(st => st.Value == "[3000]")); }));
            Assert.Contains("Energy third setting description 13 kW, Energy third setting description 23 kW", Options());
        }

        /// <summary>The export's pop-up made with an accept command runs it from its confirm key.</summary>
        [Fact]
        public void TheExportPopUpsConfirmRunsItsAcceptCommand()
        {
            var accepted = 0;
            new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper).Post(() =>
            {
                Xamarin.Forms.Page popUp = null;
                popUp = new global::Widgets.CommonLandscapeView.Energy.ExportHistoricalData(
                    new Xamarin.Forms.Command(() => Xamarin.Forms.Application.Current.MainPage.Navigation.RemovePage(popUp)),
                    new Xamarin.Forms.Command(() => accepted++))
                {
                    PopUpTitle = "Export",
                    PopUpText = "Export the data?"
                };
                Xamarin.Forms.Application.Current.MainPage.Navigation.PushAsync(popUp);
            });
            var page = app.ShownWith("[MainView > ExportHistoricalData]", "SvgButton Image: \"SS_home_confirm\"\n");
            Assert.NotNull(page);
            app.Run("tap " + Index(page, "SvgButton Image: \"SS_home_confirm\""));
            Assert.True(Within(() => accepted == 1));
        }

        /// <summary>
        /// Back on the export's result pop-up, opened from the monitored lines' share icon, goes back
        /// to the monitored lines.
        /// </summary>
        [Fact]
        public void BackOnTheExportsPopUpGoesBackToTheMonitoredLines()
        {
            Ag();
            app.Run("tap Gestisci");
            app.Run("tap Energy aggregator title");
            app.Run("tap Kitchen line");
            Assert.NotNull(app.ShownWith("[MainView > MonitoredLines]"));
            app.Run("tap share");
            Assert.NotNull(app.ShownWith("[MainView > MonitoredLines > ExportHistoricalData]"));
            app.Run("back");
            Assert.NotNull(app.ShownWith("[MainView > MonitoredLines] MonitoredLines ==="));
        }

        /// <summary>
        /// The consumption page of a load control without production shows a measured line that has
        /// no name, its reading under an empty title.
        /// </summary>
        [Fact]
        public void TheConsumptionPageShowsALineWithoutAName()
        {
            var folder = Directory.CreateTempSubdirectory("energy-plant").FullName;
            try
            {
                LoadControlOf(folder, WithoutProduction, ("\"SS_Energy_Measure1P\", \"name\": \"Kitchen line\", ", "\"SS_Energy_Measure1P\", "));
                Assert.NotNull(app.ShownWith("[MainView > PortraitConsumoPage]", "Text: \"0.85\""));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        /// <summary>
        /// The withdrawal chart draws a reading inside its plot: 14.2 kW drawn with thresholds of 12
        /// and 13 kW, on a scale from -16 to 16 kW (6.4 intervals of 5 kW).
        /// </summary>
        [Fact]
        public void TheWithdrawalChartDrawsAReadingInsideItsPlot()
        {
            var folder = Directory.CreateTempSubdirectory("energy-plant").FullName;
            try
            {
                LoadControlOf(folder, ("\"SFE_State_GlobalActivePowerExchange\", \"value\": \"1200\"", "\"SFE_State_GlobalActivePowerExchange\", \"value\": \"14200\""),
                    ("\"value\": \"[3000,4500]\"", "\"value\": \"[12000,13000]\""));
                Assert.NotNull(app.ShownWith("[MainView > PortraitPrelievoPage]"));

                // The chart's lower canvas drawn again, its pixels read once the chart has drawn.
                var drawn = new TaskCompletionSource<SkiaSharp.SKBitmap>(TaskCreationOptions.RunContinuationsAsynchronously);
                new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper).Post(() =>
                {
                    var chart = Find<global::Widgets.CommonLandscapeView.Energy.View.Portrait.PortraitStackLineChart>(
                        Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack.Last());
                    var canvas = (SkiaSharp.Views.Forms.SKCanvasView)((Xamarin.Forms.Grid)chart.Content).Children[1];
                    EventHandler<SkiaSharp.Views.Forms.SKPaintSurfaceEventArgs> read = null;
                    read = (s, e) =>
                    {
                        canvas.PaintSurface -= read;
                        using var image = e.Surface.Snapshot();
                        drawn.SetResult(SkiaSharp.SKBitmap.FromImage(image));
                    };
                    canvas.PaintSurface += read;
                    canvas.InvalidateSurface();
                });
                Assert.True(drawn.Task.Wait(TimeSpan.FromSeconds(10)));
                using var bitmap = drawn.Task.Result;
                // The plot ends at the axis' padding and margin (6.5% of the height each) from the
                // right; the bar, orange to red, stops there.
                var row = bitmap.Height / 8;
                var barEnd = Enumerable.Range(0, bitmap.Width).Last(x => { var c = bitmap.GetPixel(x, row); return c.Alpha == 255 && c.Red > c.Green + 40; });
                Assert.InRange(barEnd, 0, bitmap.Width - 0.13 * bitmap.Height);
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }

        static T Find<T>(Xamarin.Forms.Element element) where T : Xamarin.Forms.Element =>
            element as T ?? ((Xamarin.Forms.IElementController)element).LogicalChildren.Select(Find<T>).FirstOrDefault(e => e != null);

        /// <summary>
        /// The consumption page of a load control without production shows each measured line and
        /// follows its reading (its chart lays its legends out and the page goes on answering).
        /// </summary>
        [Fact]
        public void TheConsumptionPageFollowsTheLines()
        {
            var folder = Directory.CreateTempSubdirectory("energy-plant").FullName;
            try
            {
                var ag = LoadControlOf(folder, WithoutProduction);
                var page = app.ShownWith("[MainView > PortraitConsumoPage]");
                Assert.NotNull(page);
                Assert.Contains("Text: \"KITCHEN LINE\"", page);
                Assert.Contains("Text: \"0.85\"", page);

                ag.Server.Set(502, "SFE_State_GlobalActivePowerConsumption", "1500");
                Thread.Sleep(2500);
                Assert.True(Task.Run(() => app.Run("tap " + Index(page, "Label Text: \"Consumo title page\""))).Wait(TimeSpan.FromSeconds(30)));
                Assert.NotNull(app.ShownWith("Text: \"1.5\""));
            }
            finally
            {
                Directory.Delete(folder, true);
            }
        }
    }
}
