using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using ByMeLib;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Models;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.Model;
using GatewayStandIn;
using MobileByMe.Tests.Comm;
using Widgets.LineChartWidget;
using Xamarin.Essentials;
using Xunit;

namespace MobileByMe.Tests.Energy
{
    /// <summary>
    /// The alarm job: the alarm gateway (the stand-in's SELDATIX2, in this process) refuses a wrong
    /// PIN as the alarm page reads it and gives the areas for the right one, which the store keeps.
    /// </summary>
    [Collection("IPConnectorBroker")]
    public class AlarmPinTests : IDisposable
    {
        private const string Duid = "seldatix-lago-01";
        private readonly GatewayServer _gateway;
        private readonly IpcClient _client;
        private readonly string _plant = Preferences.Get("PersistentPlantUid", string.Empty);

        public AlarmPinTests()
        {
            TestGateway.EnsureFormsPlatform();
            if (global::MobileByMe.Droid.MainActivity.Instance != null)
                WatchDogGateway.Instance.StopWatchDog();
            var port = TestGateway.FreePort();
            _gateway = GatewayServer.FromFile(Path.Combine(AppContext.BaseDirectory, "alarmgateway", "plant.json"), port);
            _gateway.Log = _ => { };
            _gateway.Start();
            Preferences.Set("IS_SECURE", false);
            Preferences.Set("PersistentPlantUid", "plant-lago");
            global::ByMeLib.UserManager.UserManager.Instance.CurrentUser = new User { Uuid = "u-mario", Username = "mario" };
            DataManager.AddGwxConnectionModel(new GwxConnectionModel { DeviceUUID = Duid, Model = "SELDATIX2", PlantUid = "plant-lago", Password = "lago-pw" });
            _client = new IpcClient(new Gateway { DeviceUUID = Duid, Model = "SELDATIX2", Address = "127.0.0.1", Port = port });
        }

        public void Dispose()
        {
            ConnectionSetupService.Instance.CloseConnections(true);
            _client.Dispose();
            RealmAsyncServiceProvider.Instance.DeleteAllSfFromGateway(Duid).Wait();
            using (var realm = ByMeRealmProvider.GetRealm())
                realm.Write(() => DataManager.Instance.DeleteServerInWriteTransaction(Duid, realm));
            DataManager.RemoveGwxConnectionModel(Duid);
            global::ByMeLib.UserManager.UserManager.Instance.CurrentUser = null;
            Preferences.Set("PersistentPlantUid", _plant);
            Preferences.Remove("IS_SECURE");
            _gateway.Dispose();
        }

        private async Task<SFDiscoveryResponse> Discover(string pin)
        {
            var reply = new TaskCompletionSource<SFDiscoveryResponse>();
            string msgId = null;
            IPConnectorBroker.IPConnectorBroker_OnSFDiscoveryResponse handler = (s, e) =>
            {
                if ((e as OnResponseArgs)?.Response is SFDiscoveryResponse r && r.Msgid == msgId)
                    reply.TrySetResult(r);
            };
            IPConnectorBroker.Instance.OnSfDiscoveryByAlarm += handler;
            try
            {
                msgId = await _client.ExecByAlarmDiscovery(pin);
                return await reply.Task.WaitAsync(TimeSpan.FromSeconds(10));
            }
            finally
            {
                IPConnectorBroker.Instance.OnSfDiscoveryByAlarm -= handler;
            }
        }

        [Fact]
        public async Task AWrongPinIsRefusedAndTheRightOneBringsTheAreas()
        {
            ConnectionSetupService.Instance.AddToConnectingGateway(_client);
            _client.IpcConnect();
            for (var waited = 0; !ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == Duid) && waited < 15000; waited += 50)
                await Task.Delay(50);

            var refused = await Discover("9999");
            Assert.Equal((int)ErrorCodes.ERR_INVALID_PWD, refused.Error);

            var granted = await Discover("1234");
            Assert.False(granted.IsError());
            await DataManager.Instance.UpdateSystemFunctionByAlarm(granted);
            using var realm = ByMeRealmProvider.GetRealm();
            Assert.Equal(new[] { "First floor", "Ground floor" }, Queries.GetAreas(realm).ToList().Where(a => a.UuidGateway == Duid).Select(a => a.Name).OrderBy(n => n));
        }
    }

    /// <summary>
    /// The historical chart's rules: hourly samples across midnight fall into one group a day, the day's end
    /// repeated at midnight; a missing sample keeps the value beside it; a global meter (phase GL) is a series
    /// of the global phase.
    /// </summary>
    public class EnergyHistoryTests
    {
        [Fact]
        public void HourlySamplesAcrossMidnightAreGroupedByDay()
        {
            var lastUpdate = new DateTimeOffset(DateTime.Today.AddHours(3)).ToUnixTimeSeconds();
            var samples = Enumerable.Range(1, 6).Select(i => (float?)i).ToList();

            var groups = TelemetryConstants.Period.Day.GetDataToPopulateLineChart(samples, lastUpdate).ToList();

            Assert.Equal(2, groups.Count);
            Assert.Equal(7, groups.Sum(g => g.Count()));
        }

        [Fact]
        public void AMissingSampleKeepsTheValueBesideIt()
        {
            var lastUpdate = new DateTimeOffset(DateTime.Today.AddHours(12)).ToUnixTimeSeconds();
            var samples = new List<float?> { 2, null, 2 };

            var points = TelemetryConstants.Period.Day.GetDataToPopulateLineChart(samples, lastUpdate).SelectMany(g => g).ToList();

            Assert.Equal(3, points.Count);
            Assert.All(points, p => Assert.Equal(2, p.Value));
        }

        [Fact]
        public void AGlobalMeterSeriesIsValidForTheGlobalPhase()
        {
            var meter = new SystemFunctionData { Sftype = "SF_TelemetryEnergy", Sstype = "SS_EnergyMeasure_GL" };
            meter.States.Add(new StateSFData { Sfetype = "SFE_State_TelemetryID", Value = "1" });
            var selected = new[] { Tuple.Create(TelemetryConstants.SeriesType.EnergyMeasure, 1) };

            Assert.True(TelemetryExtAndUtils.IsAValidSeries(TelemetryConstants.Phase.Global, selected, meter));
        }
    }
}
