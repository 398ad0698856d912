using System;
using System.IO;
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Models;
using GatewayStandIn;
using MobileByMe.Tests.Comm;
using Xamarin.Essentials;

namespace MobileByMe.Tests
{
    /// <summary>
    /// The gateway stand-in of a plant file on a free port, with the app set to find it as its start
    /// does (the zeroconf answer, an unsecured plant "plant-lago", the user); Dispose closes the
    /// connections, drops what the gateway left in the store and puts the settings back. Several can
    /// serve one test (each one's zeroconf answer is added to the ones before; dispose in reverse).
    /// </summary>
    public sealed class ConnectedGateway : IDisposable
    {
        readonly string duid;
        readonly string plant = Preferences.Get("PersistentPlantUid", string.Empty);
        readonly string responders = Environment.GetEnvironmentVariable("ZEROCONF_RESPONDER");

        public GatewayServer Server { get; }

        public string Duid => duid;

        public ConnectedGateway(string file, string duid, Action<string> log = null)
        {
            this.duid = duid;
            var port = TestGateway.FreePort();
            Server = GatewayServer.FromFile(file, port);
            Server.Log = log ?? (_ => { });
            Server.Start();
            Environment.SetEnvironmentVariable("ZEROCONF_RESPONDER", (responders == null ? "" : responders + ",") + $"127.0.0.1:{port}");
            Preferences.Set("IS_SECURE", false);
            Preferences.Set("PersistentPlantUid", "plant-lago");
            global::ByMeLib.UserManager.UserManager.Instance.CurrentUser = new User { Uuid = "u-mario", Username = "mario" };
        }

        /// <summary>The repository's root, for the stand-ins' plant files under stubs/.</summary>
        public static string Repository()
        {
            var folder = AppContext.BaseDirectory;
            while (!File.Exists(Path.Combine(folder, "MobileByMe.sln"))) folder = Path.GetDirectoryName(folder);
            return folder;
        }

        /// <summary>The plant's gateway of this model is added and the app's start connects it.</summary>
        public void Connect(string model)
        {
            DataManager.AddGwxConnectionModel(new GwxConnectionModel { DeviceUUID = duid, Model = model, PlantUid = "plant-lago", Password = "lago-pw" });
            ConnectionSetupService.Instance.MobileEntryPoint();
        }

        public void Dispose()
        {
            ConnectionSetupService.Instance.CloseConnections(true);
            RealmAsyncServiceProvider.Instance.DeleteAllSfFromGateway(duid).Wait();
            using (var realm = ByMeRealmProvider.GetRealm())
                realm.Write(() => DataManager.Instance.DeleteServerInWriteTransaction(duid, realm));
            global::ByMeLib.UserManager.UserManager.Instance.CurrentUser = null;
            Preferences.Set("PersistentPlantUid", plant);
            Preferences.Remove("IS_SECURE");
            Environment.SetEnvironmentVariable("ZEROCONF_RESPONDER", responders);
            Server.Dispose();
        }
    }
}
