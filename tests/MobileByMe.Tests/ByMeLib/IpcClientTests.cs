using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reactive.Linq;
using System.Reactive.Threading.Tasks;
using System.Threading.Tasks;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Models;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.Model;
using GatewayStandIn;
using MobileByMe.Tests.Comm;
using Xamarin.Essentials;
using Xunit;
using static ByMeLib.Constants;

namespace MobileByMe.Tests.ByMeLib
{
    /// <summary>
    /// The connection job: the start's ConnectionSetupService finds the plant's gateway (the
    /// stand-in, in this process on a free port) and IpcClient connects to it; then its error paths.
    /// </summary>
    [Collection("IPConnectorBroker")] // the broker is one instance: its event tests run one at a time
    public class IpcClientTests : IDisposable
    {
        private const string Duid = "ag-lago-01";
        private readonly ConnectedGateway _connected;
        private readonly List<string> _gatewayLog = new List<string>();

        public IpcClientTests()
        {
            TestGateway.EnsureFormsPlatform();
            // The watchdog of an app started earlier in this run would connect the gateway on its own.
            if (global::MobileByMe.Droid.MainActivity.Instance != null)
                WatchDogGateway.Instance.StopWatchDog();
            _connected = new ConnectedGateway(Path.Combine(AppContext.BaseDirectory, "plant.json"), Duid, line => { lock (_gatewayLog) _gatewayLog.Add(line); });
        }

        public void Dispose()
        {
            _connected.Dispose();
            using (var realm = ByMeRealmProvider.GetRealm())
                realm.Write(() => DataManager.Instance.UpdateAggregatorsCountInWriteTransaction(realm));
        }

        private static async Task<bool> Within(Func<bool> condition, int millis = 15000)
        {
            for (var waited = 0; !condition() && waited < millis; waited += 50)
                await Task.Delay(50);
            return condition();
        }

        private static bool Connected => ConnectionSetupService.Instance.ConnectedGateways.Any(g => g.Duid == Duid);

        private static bool Connecting => ConnectionSetupService.Instance.ConnectingGateway.Any(g => g.Duid == Duid);

        /// <summary>What the sign-in keeps for the plant's gateway: its model and the user's password on it.</summary>
        private static void SignedInGateway(string password) =>
            DataManager.AddGwxConnectionModel(new GwxConnectionModel { DeviceUUID = Duid, Model = "AG+", PlantUid = "plant-lago", Password = password });

        private static string StoredState(int idsf, string sfetype)
        {
            using var realm = ByMeRealmProvider.GetRealm();
            return Queries.GetAllSfData(realm).ToList().FirstOrDefault(sf => sf.UuidGateway == Duid && sf.Idsf == idsf)?
                .States.FirstOrDefault(s => s.Sfetype == sfetype)?.Value;
        }

        private int GatewayLines(string start)
        {
            lock (_gatewayLog)
                return _gatewayLog.Count(line => line.StartsWith(start));
        }

        [Fact]
        public async Task TheStartConnectsToThePlantsGatewayFillsTheStoreAndFollowsItsChanges()
        {
            SignedInGateway("lago-pw");

            ConnectionSetupService.Instance.MobileEntryPoint();

            Assert.True(await Within(() => Connected));
            Assert.True(await Within(() => !Connecting));
            using (var realm = ByMeRealmProvider.GetRealm())
            {
                Assert.Equal(new[] { "Bedside light", "Ceiling light", "Kitchen light", "Sofa lamp" },
                    Queries.GetAggregatorChildrenForSceneryCategory(realm, ItemsCategory.AggregatoreLuci).ToList().Select(sf => sf.Name).OrderBy(n => n));
                Assert.Equal(2, Queries.GetAggregatorChildrenForSceneryCategory(realm, ItemsCategory.AggregatoreTapparelle).ToList().Count);
            }

            // A command reaches the gateway's state; a change at the plant reaches the store.
            using (var realm = ByMeRealmProvider.GetRealm())
            {
                var command = Queries.GetAllSfData(realm).ToList().First(sf => sf.UuidGateway == Duid && sf.Idsf == 103).Commands.First(c => c.Sfetype == "SFE_Cmd_OnOff");
                ConnectionSetupService.Instance.SendCommand("On", command, Duid);
            }
            Assert.True(await Within(() => (string)_connected.Server.State(103).First(e => (string)e["sfetype"] == "SFE_State_OnOff")["value"] == "On"));
            _connected.Server.Set(101, "SFE_State_OnOff", "On");
            Assert.True(await Within(() => StoredState(101, "SFE_State_OnOff") == "On"));
        }

        [Fact]
        public async Task AWrongPasswordLeavesTheGatewayDisconnectedAndIsReported()
        {
            SignedInGateway("not-the-password");
            var reported = new TaskCompletionSource<IpConnectorErrorArgs>();
            EventHandler<IpConnectorErrorArgs> handler = (s, e) => reported.TrySetResult(e);
            IpcClient.IpConnectorError += handler;
            try
            {
                ConnectionSetupService.Instance.MobileEntryPoint();

                var error = await reported.Task.WaitAsync(TimeSpan.FromSeconds(15));
                Assert.Equal(Duid, error.Duid);
                Assert.Equal(ErrorCodes.ERR_INVALID_PWD, error.Error);
                Assert.True(await Within(() => !Connecting));
                Assert.False(Connected);
                Assert.Equal(0, GatewayLines("sfdiscovery"));
            }
            finally
            {
                IpcClient.IpConnectorError -= handler;
            }
        }

        [Fact]
        public async Task AnUnansweredAttachEndsTheAttempt()
        {
            // A gateway that answers the session and nothing after it.
            var port = TestGateway.FreePort();
            var server = TestGateway.Start(port, null,
                request => (string)request["function"] == RequestTypes.RQ_SESSION ? TestGateway.SessionReply(request, "c2Vzc2lvbg==") : null);
            var client = new IpcClient(new Gateway { DeviceUUID = Duid, Model = "AG+", Address = "127.0.0.1", Port = port });
            SignedInGateway("lago-pw");
            try
            {
                ConnectionSetupService.Instance.AddToConnectingGateway(client);
                client.IpcConnect();

                Assert.True(await Within(() => client.Token != null));
                Assert.True(await Within(() => !Connecting, 20000));
                Assert.False(Connected);
                Assert.False(client.Connection?.IsOpen == true);
            }
            finally
            {
                client.Dispose();
                server.Stop();
            }
        }

        /// <summary>
        /// An attempt closed while it waits for its attach (the connections closed for a new discovery) ends
        /// when its wait does, leaving the attempt made after it in the connecting list.
        /// </summary>
        [Fact]
        public async Task AnAttemptClosedWhileConnectingLeavesTheNextOneConnecting()
        {
            var port = TestGateway.FreePort();
            var server = TestGateway.Start(port, null,
                request => (string)request["function"] == RequestTypes.RQ_SESSION ? TestGateway.SessionReply(request, "c2Vzc2lvbg==") : null);
            var closed = new IpcClient(new Gateway { DeviceUUID = Duid, Model = "AG+", Address = "127.0.0.1", Port = port });
            var next = new IpcClient(new Gateway { DeviceUUID = Duid, Model = "AG+", Address = "127.0.0.1", Port = port });
            SignedInGateway("lago-pw");
            try
            {
                ConnectionSetupService.Instance.AddToConnectingGateway(closed);
                closed.IpcConnect();
                Assert.True(await Within(() => closed.Token != null));
                ConnectionSetupService.Instance.CloseConnections(true);
                await Task.Delay(5000);
                ConnectionSetupService.Instance.AddToConnectingGateway(next);
                next.IpcConnect();

                // The closed attempt's attach goes unanswered for 10 s, the next one's for 5 s more: checked
                // halfway between the two.
                await Task.Delay(7500);
                Assert.Contains(next, ConnectionSetupService.Instance.ConnectingGateway);
            }
            finally
            {
                next.Dispose();
                server.Stop();
            }
        }

        [Fact]
        public async Task ADetachedGatewayIsDisconnectedOnceTheGatewayAnswers()
        {
            SignedInGateway("lago-pw");
            ConnectionSetupService.Instance.MobileEntryPoint();
            Assert.True(await Within(() => Connected));

            Assert.True(ConnectionSetupService.Instance.DetachGateway(Duid));

            Assert.True(await Within(() => !Connected));
            Assert.Equal(1, GatewayLines("detach"));
        }

        [Fact]
        public async Task AnOnDemandAttachToAConnectedGatewayGivesItsAttachReply()
        {
            SignedInGateway("lago-pw");
            ConnectionSetupService.Instance.MobileEntryPoint();
            Assert.True(await Within(() => Connected));
            var client = ConnectionSetupService.Instance.ConnectedGateways.First(g => g.Duid == Duid);

            var attach = await client.OnDemandAttach(ConnectionSetupService.Instance.ConnectedGateways,
                ConnectionSetupService.Instance.ConnectingGateway, "lago-pw").FirstAsync().ToTask().WaitAsync(TimeSpan.FromSeconds(15));

            Assert.False(attach.IsError());
            Assert.Equal("Casa al lago", attach.Result[0].PlantName);

            // Once the attach has ended, a reply on the client's socket is handed on once.
            var handed = new List<string>();
            EventHandler<EventArgs> count = (s, e) => { lock (handed) handed.Add(((OnResponseArgs)e).Response.Msgid); };
            IPConnectorBroker.Instance.OnResponse += count;
            try
            {
                var keepAlive = await Observable.Create<KeepaliveResponse>(observer => client.KeepAlive(observer)).FirstAsync().ToTask().WaitAsync(TimeSpan.FromSeconds(15));
                await Task.Delay(500);
                lock (handed)
                    Assert.Single(handed, keepAlive.Msgid);
            }
            finally
            {
                IPConnectorBroker.Instance.OnResponse -= count;
            }
        }

        [Fact]
        public async Task AnExpiredAttachIsMadeAgainAfterTheTimeTheGatewayGives()
        {
            SignedInGateway("lago-pw");
            ConnectionSetupService.Instance.MobileEntryPoint();
            Assert.True(await Within(() => Connected));

            _connected.Server.Expire(8, 1);

            Assert.True(await Within(() => GatewayLines("attach") == 2));
            Assert.True(await Within(() => Connected));
            Assert.Equal(1, GatewayLines("expire answered"));
        }
    }
}
