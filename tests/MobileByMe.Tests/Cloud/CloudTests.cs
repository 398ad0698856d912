using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ByMeLib.Services;
using CloudStandIn;
using Comm.Backend;
using Comm.Common;
using Comm.Connectivity;
using Comm.Log;
using Comm.Mqtt;
using MobileByMe.Tests.Start;
using Newtonsoft.Json;
using EventArgsItemClicked = Widgets.Common.EventArgsItemClicked;
using Widgets.Common.CommonBehaviour;
using Widgets.IconWidget.ViewModels;
using Widgets.CommonLandscapeView.Energy;
using Xamarin.Essentials;
using Xunit;

namespace MobileByMe.Tests.Cloud
{
    /// <summary>
    /// The cloud stand-in on the BYME_CLOUD_SERVER port picked for this test run; its CA goes where
    /// test.runsettings makes the device trust it.
    /// </summary>
    public sealed class RunningCloud : IDisposable
    {
        public const string CaDir = "/tmp/mobilebyme-tests-ca";

        [ModuleInitializer]
        internal static void PickCloudPort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Environment.SetEnvironmentVariable("BYME_CLOUD_SERVER", "127.0.0.1:" + ((IPEndPoint)listener.LocalEndpoint).Port);
            listener.Stop();
        }

        public RunningCloud()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var gatewayPort = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            Gateway = GatewayStandIn.GatewayServer.FromFile(System.IO.Path.Combine(AppContext.BaseDirectory, "plant.json"), gatewayPort);
            Gateway.Log = GatewayLog.Enqueue;
            Gateway.Start();
            Cloud = CloudStandIn.Cloud.Start(Endpoint.Server, "user", "password", DataDir,
                $"ws://127.0.0.1:{gatewayPort}/ws", CaDir, TimeSpan.FromMinutes(5), System.IO.Path.Combine(AppContext.BaseDirectory, "repo"));
            Cloud.Log = _ => { };
            // The app's assets give the CA to the relay's socket.
            System.IO.File.Copy(Cloud.CaPath, AssetCa, true);
            // The device's trust store is read again when its folder changes (within seconds).
            for (var end = DateTime.UtcNow.AddSeconds(15); !ConnectivityMonitor.CheckServerIsReachable(Endpoint.CheckConnectivityUrl).Wait() && DateTime.UtcNow < end;)
                System.Threading.Thread.Sleep(500);
        }

        static readonly string DataDir = System.IO.Path.Combine(System.IO.Path.GetTempPath(), "cloud-tests-" + Environment.ProcessId);

        static string AssetCa => System.IO.Path.Combine(global::Android.Content.Res.AssetManager.Root, "cloud-ca.crt");

        public CloudStandIn.Cloud Cloud { get; }

        public GatewayStandIn.GatewayServer Gateway { get; }

        public static System.Collections.Concurrent.ConcurrentQueue<string> GatewayLog { get; } = new System.Collections.Concurrent.ConcurrentQueue<string>();

        public void Dispose()
        {
            Cloud.Dispose();
            Gateway.Dispose();
            System.IO.File.Delete(AssetCa);
            System.IO.Directory.Delete(DataDir, true);
        }
    }

    [Collection("Start")]
    public class CloudTests : IClassFixture<RunningCloud>
    {
        readonly CloudStandIn.Cloud cloud;
        readonly StartedApp app;

        public CloudTests(StartedApp app, RunningCloud running)
        {
            this.app = app;
            Assert.NotNull(app.FirstPage);
            cloud = running.Cloud;
        }

        /// <summary>
        /// The plant's gateway is not announced on the local network: the entry point's discovery
        /// finds nothing and the app connects through the cloud's relay, down to the plant's functions.
        /// </summary>
        [Fact]
        public async Task WithoutTheGatewayOnTheLocalNetworkTheAppConnectsThroughTheCloud()
        {
            var relayed = new System.Collections.Concurrent.ConcurrentQueue<string>();
            cloud.Log = relayed.Enqueue;
            var connections = global::ByMeLib.Connections.ConnectionSetupService.Instance;
            // The started app's watchdog would connect the gateway on its own.
            global::ByMeLib.Connections.WatchDogGateway.Instance.StopWatchDog();
            connections.CloseConnections(true);
            await Until(() => !connections.ConnectedGateways.Any() && !connections.ConnectingGateway.Any());
            var plant = Preferences.Get("PersistentPlantUid", string.Empty);
            Preferences.Set("PersistentPlantUid", "plant-lago");
            global::ByMeLib.UserManager.UserManager.Instance.CurrentUser = new global::ByMeLib.DataModel.User { Uuid = "u-mario", Username = "mario", UserType = "Administrator" };
            global::ByMeLib.DataModel.DataManager.AddGwxConnectionModel(new global::ByMeLib.Models.GwxConnectionModel { DeviceUUID = "ag-lago-01", Model = "AG+", PlantUid = "plant-lago", Password = "lago-pw" });
            try
            {
                connections.MobileEntryPoint();

                Assert.True(await Until(() => connections.ConnectedGateways.Any(g => g.Duid == "ag-lago-01" && g.CloudGateway != null), 40), string.Join("\n", relayed.Concat(RunningCloud.GatewayLog)));
                Assert.Contains(relayed, l => l.StartsWith("relay ag-lago-01: app joined") && l.Contains("session open"));
                // The gateway behind the relay was attached and gave its functions, which the app registered.
                Assert.Contains(RunningCloud.GatewayLog, l => l.StartsWith("attach") && l.EndsWith(": ok"));
                Assert.Contains(RunningCloud.GatewayLog, l => l.StartsWith("sfdiscovery") && l.EndsWith(": ok"));
                Assert.Contains(RunningCloud.GatewayLog, l => l.StartsWith("register") && l.EndsWith(": ok"));
            }
            finally
            {
                cloud.Log = _ => { };
                connections.CloseConnections(true);
                await Until(() => !connections.ConnectedGateways.Any(g => g.Duid == "ag-lago-01") && !connections.ConnectingGateway.Any(g => g.Duid == "ag-lago-01"));
                global::ByMeLib.Database.RealmAsyncServiceProvider.Instance.DeleteAllSfFromGateway("ag-lago-01").Wait();
                using (var realm = global::ByMeLib.Database.ByMeRealmProvider.GetRealm())
                    realm.Write(() => global::ByMeLib.DataModel.DataManager.Instance.DeleteServerInWriteTransaction("ag-lago-01", realm));
                global::ByMeLib.DataModel.DataManager.RemoveGwxConnectionModel("ag-lago-01");
                global::ByMeLib.UserManager.UserManager.Instance.CurrentUser = null;
                Preferences.Set("PersistentPlantUid", plant);
            }
        }

        static async Task<bool> Until(Func<bool> condition, int seconds = 10)
        {
            for (var end = DateTime.UtcNow.AddSeconds(seconds); DateTime.UtcNow < end; await Task.Delay(200))
                if (condition()) return true;
            return condition();
        }

        [Fact]
        public async Task WithCloudLogOnLogLinesReachTheBroker()
        {
            try
            {
                await MqttClient.Start();
                Assert.True(await Until(() => cloud.Published.Any(m => m.Topic == Topics.LogConfigTopicSend)));

                cloud.SetCloudLog(true);

                Assert.True(await Until(() =>
                {
                    LogBroker.Instance.TraceInfo("cloud log check");
                    return cloud.Published.Any(m => m.Topic == Topics.DataTopic && m.Payload.Contains("cloud log check"));
                }));
            }
            finally
            {
                cloud.SetCloudLog(false);
                await Until(() => Preferences.Get("CloudLogConfigKey", "").Contains("\"enableCloudLog\":false"));
                MqttClient.DisposeMqttClient();
                Preferences.Remove("CloudLogConfigKey");
            }
        }

        [Fact]
        public async Task AnExpiredTokenIsRefreshedOnceAndTheExportArrives()
        {
            Preferences.Set("oauth2_account", JsonConvert.SerializeObject(cloud.SignIn(TimeSpan.FromMinutes(-1))));
            Preferences.Set("PersistentPlantUid", "plant-1");
            var logouts = 0;
            EventHandler loggedOut = (s, e) => logouts++;
            Utils.Logout += loggedOut;
            try
            {
                EnergyUtils.CreateExportDataTappedCommand().Execute(null);

                Assert.True(await Until(() => cloud.HistoricalData.Any(h => h.Plant == "plant-1")));
                Assert.False(OAuth2Helpers.IsTokenExpired(OAuth2Helpers.GetAccount().Properties["access_token"]));
                Assert.Equal(0, logouts);
                Assert.True(await Until(() => Shown() is ExportHistoricalData));
                Assert.Equal(global::ByMeLib.Resx.AppResources.SuccessExportHistoricalDataTitle, ((ExportHistoricalData)Shown()).PopUpTitle);
            }
            finally
            {
                if (Shown() is ExportHistoricalData popup)
                {
                    var closed = new TaskCompletionSource<bool>();
                    MainThread.BeginInvokeOnMainThread(() => { Xamarin.Forms.Application.Current.MainPage.Navigation.RemovePage(popup); closed.SetResult(true); });
                    await Task.WhenAny(closed.Task, Task.Delay(5000));
                }
                Utils.Logout -= loggedOut;
                Preferences.Remove("oauth2_account");
                Preferences.Remove("PersistentPlantUid");
            }
        }

        static Xamarin.Forms.Page Shown() => Xamarin.Forms.Application.Current?.MainPage?.Navigation.NavigationStack.LastOrDefault();

        [Fact]
        public async Task ARefusedRenewalLogsOut()
        {
            Preferences.Set("oauth2_account", JsonConvert.SerializeObject(cloud.SignIn(TimeSpan.FromMinutes(-1))));
            cloud.Revoke();
            var logouts = 0;
            EventHandler loggedOut = (s, e) => logouts++;
            Utils.Logout += loggedOut;
            try
            {
                var response = await new HttpServices().PostAsync("", Endpoint.SendHistoricalData("plant-2", "serial"));

                Assert.Equal(HttpStatusCode.Unauthorized, response.StatusCode);
                Assert.Equal(1, logouts);
                Assert.DoesNotContain(cloud.HistoricalData, h => h.Plant == "plant-2");
            }
            finally
            {
                Utils.Logout -= loggedOut;
                Preferences.Remove("oauth2_account");
            }
        }

        /// <summary>
        /// The ManageApps setting (offered on MTS panels) lists the repository's apps with the version the device
        /// has; the update key downloads the suggested package and hands it to Android's installer, after which the
        /// row shows the new version, and a tap on the row launches the app.
        /// </summary>
        [Fact]
        public void TheManageAppsSettingUpdatesAndLaunchesTheRepositoryApps()
        {
            var installed = System.IO.Path.Combine(global::Android.Content.HostPaths.Root, "app", "com.example.notes.apk");
            System.IO.Directory.CreateDirectory(System.IO.Path.GetDirectoryName(installed));
            System.IO.File.Copy(System.IO.Path.Combine(AppContext.BaseDirectory, "repo", "com.example.notes_1.apk"), installed, true);
            try
            {
                new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper).Post(() =>
                {
                    using var realm = global::ByMeLib.Database.ByMeRealmProvider.GetRealm();
                    var setting = realm.All<global::ByMeLib.DataModel.SettingItemModel>().ToList()
                        .First(s => s.SettingCategory == (int)global::ByMeLib.Constants.ItemsCategory.ManageApps);
                    new CategoryBehavior().DoAction(new EventArgsItemClicked(new SettingItemViewModel(setting)));
                });
                var list = app.ShownWith("Radio:");
                Assert.NotNull(list);
                Assert.Contains("Notes:</font> <font color='#FFC006'>1.0<", list);
                Assert.Contains("update available: \u202A1.1", list);

                var printed = app.Run("tap " + Index(list, "Notes:", "CircularButton"));
                Assert.NotNull(app.ShownWith("Notes:</font> <font color='#FFC006'>1.1<"));
                Assert.Contains("[android] package installer: com.example.notes 1.1 (2) installed", printed);

                Assert.Contains("[android] launched com.example.notes", app.Run("tap " + Index(list, "Notes:", "AppRow", before: true)));
            }
            finally
            {
                System.IO.File.Delete(installed);
                new global::Android.OS.Handler(global::Android.OS.Looper.MainLooper).Post(() => global::ByMeLib.NavigationManager.NavigationManager.Instance.Reset());
                app.Settle();
            }
        }

        // The printed index of the element of that kind (shown and enabled) nearest after (or before) the line holding the text.
        static string Index(string page, string text, string kind, bool before = false)
        {
            var lines = page.Split('\n');
            var at = Array.FindIndex(lines, l => l.Contains(text));
            var pattern = new System.Text.RegularExpressions.Regex(@"^\s*\[(\d+)\] " + kind + "$");
            var found = (before ? lines.Take(at).Reverse() : lines.Skip(at)).First(l => pattern.IsMatch(l));
            return pattern.Match(found).Groups[1].Value;
        }
    }
}
