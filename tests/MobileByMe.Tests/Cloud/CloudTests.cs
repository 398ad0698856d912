using System;
using System.Linq;
using System.Net;
using System.Net.Http;
using System.Net.Sockets;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using ByMeLib.ApplicationManagement.Fdroid;
using ByMeLib.Services;
using CloudStandIn;
using Comm.Backend;
using Comm.Common;
using Comm.Connectivity;
using Comm.Log;
using Comm.Mqtt;
using MobileByMe.Tests.Start;
using Newtonsoft.Json;
using Widgets.ByMeListWidget.ByMeRowWidget.FDroidRow;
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

        public CloudTests(StartedApp app, RunningCloud running)
        {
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

        [Fact]
        public async Task TheFdroidRowsListTheRepositoryPackages()
        {
            var apps = await FDroid.GetListFromRemoteRepoAsync();

            var rows = apps.Select(a => new AppRowModel(a)).ToList();
            Assert.Equal(new[] { "com.example.notes", "org.example.radio" }, apps.Select(a => a.AppPackageName));
            Assert.Equal("com.example.notes_2.apk", apps[0].GetSuggestedVersion().ApkName);
            Assert.All(rows, r => Assert.True(r.IsToUpdate));
            Assert.Contains("1.1", rows[0].DescriptionHtml);
        }
    }
}
