/*
 * Keeps one shared instance that finds home-automation gateways on the local network or through
 * the cloud, opens client connections to them, and routes commands and status requests to
 * whichever client is connected. Connectivity changes lead to the mobile or MTS entry point, which
 * closes connections and starts a local discovery or goes straight to cloud connection. Each
 * gateway found locally is connected from a background task once it is matched against stored
 * plant data. When discovery completes, ConnectRemotely tries the cloud for the remaining gateways
 * of the main plant. Clients move through the ConnectingGateway and ConnectedGateways lists, which
 * are keyed by device UUID and guard against duplicates.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive.Linq;
using System.Runtime.CompilerServices;
using System.Threading;
using System.Threading.Tasks;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models;
using ByMeLib.Resx;
using Comm.Backend;
using Comm.Common;
using Comm.Connectivity;
using Comm.IPConnector;
using Comm.IPConnector.RequestArgs;
using Comm.IPConnector.Response;
using Comm.IPConnector.ResponseResult;
using Comm.Log;
using Comm.Model;
using Realms;
using Xamarin.Forms.Internals;
using UserType = Comm.IPConnector.UserType;
// ReSharper disable all

namespace ByMeLib.Connections
{
    public sealed class ConnectionSetupService : IDisposable
    {
        /// <summary>Set at attach: the gateway's capability changed, so its configuration is stored again.</summary>
        public bool UpdateCache { get; set; }

        #region Private properties

        /// <summary>
        /// Lock used only by the Instance getter, so that two threads racing on first access build
        /// a single service.
        /// </summary>
        private static readonly Object Padlock = new Object();

        /// <summary>
        /// Gateways reported by the current local discovery. StartDiscovery and the remote-only
        /// path of MobileEntryPoint clear it. ConnectRemotely reads it to skip cloud connection for
        /// any gateway already reachable on the LAN.
        /// </summary>
        private readonly List<Gateway> _foundGateways = new List<Gateway>();
        /// <summary>
        /// Single-slot gate that lets only one ConnectRemotely pass run at a time. A second caller
        /// waits until the first releases it in its finally block.
        /// </summary>
        public readonly SemaphoreSlim ConnectingSemaphore = new SemaphoreSlim(1, 1);

        #endregion

        #region Public and Internal Properties

        private static ConnectionSetupService _instance;

        /// <summary>
        /// Clients whose connection is established. Command, status, detach and register calls all
        /// look up their target here by Duid.
        /// </summary>
        public Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient> ConnectedGateways { get; }

        /// <summary>
        /// Clients for which a connection attempt has started but not finished. Connect checks this
        /// list so that the same device is not connected twice.
        /// </summary>
        public Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient> ConnectingGateway { get; }

        /// <summary>
        /// Pairs of device UUID and expire reason. Connect reads the reason for its target and
        /// passes it to the client's connect call; a device with no entry yields the default tuple,
        /// so its reason is 0.
        /// </summary>
        public Swordfish.NET.Collections.ConcurrentObservableCollection<(string deviceUUid, int reason)>
            ExpireReasonStorage { get; }

        /// <summary>
        /// Public hooks that other parts of the app set. In this class only OnWebSocketError and
        /// OnDiscoveryGenericError are raised.
        /// </summary>
        public EventHandler<EventArgs> DateTimeSyncRequired { get; set; }
        public Action<int> OnExpireVideoGateway { get; set; }
        public EventHandler<GwxBroker.EventArgsCompleted> OnSfDiscoveryCompleted { get; set; }
        public EventHandler<GwxBroker.EventArgsCompleted> OnDiscoveryGenericError { get; set; }
        public EventHandler<GwxBroker.EventArgsCompleted> OnWebSocketError { get; set; }
        public EventHandler<EventArgs> SynchronizationEvent { get; set; }

        /// <summary>
        /// When true, the next mobile entry point closes every connection even if the caller asked
        /// it not to, and then clears the flag.
        /// </summary>
        public bool LanguageJustChanged { get; set; }

        /// <summary>
        /// Lets MTS gateways through. When false, Connect refuses MTS targets and
        /// GetMainPlantGateways drops them from both of its lists.
        /// </summary>
        public bool OnDemandMtsConnection { get; set; }

        /// <summary>
        /// Lazily created singleton. It reads the field without the lock first and checks again
        /// under Padlock, so the constructor runs at most once per reset.
        /// </summary>
        public static ConnectionSetupService Instance
        {
            get
            {
                if (_instance != null) return _instance;
                lock (Padlock)
                {
                    if (_instance != null)
                    {
                        return _instance;
                    }

                    _instance = new ConnectionSetupService();
                }

                return _instance;
            }
        }

        /// <summary>
        /// Called from Dispose, so that the next Instance access builds a fresh service with its
        /// broker subscriptions set up again.
        /// </summary>
        private static void ResetInstance()
        {
            _instance = null;
        }

        #endregion

        #region Constructor and Dispose

        /// <summary>
        /// Private, so instances come only from Instance. It builds the three shared lists before
        /// subscribing to the brokers, because the handlers may use those lists as soon as they
        /// fire.
        /// </summary>
        private ConnectionSetupService()
        {
            LogBroker.Instance.TraceDebug(message: "ConnectionSetupService initialized");
            ConnectedGateways = new Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient>();
            ConnectingGateway = new Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient>();
            ExpireReasonStorage =
                new Swordfish.NET.Collections.ConcurrentObservableCollection<(string deviceUUid, int reason
                    )>();
            InitializeBrokers();
        }

        /// <summary>
        /// Dispose of subscribed events
        /// </summary>
        [SuppressMessage("ReSharper", "CoVariantArrayConversion")]
        public void Dispose()
        {
            // Undoes the subscriptions made in InitializeBrokers and StartDiscovery, then clears
            // the singleton. Using this object after Dispose leaves it unsubscribed while Instance
            // hands out a new one.
            IPConnectorBroker.Instance.OnGetStatus -= App_OnGetStatusResponse;
            ConnectivityMonitor.Instance.OnConnectivityChanged -= App_OnConnectivityChanged;
            GwxBroker.Instance.DiscoveryCompleted -= GatewaysDiscoveryCompleted;
            GwxBroker.Instance.Gateways.CollectionChanged -= GatewayCollectionChanged;
            ResetInstance();
        }

        #endregion

        #region Discovery entry point

        /// <summary>
        /// Method to call on mobile device once the gateway discovery has been terminated.
        /// IMPORTANT: When configuring a gateway, the connection usually is closed before calling
        /// this method. That's why the connection must be closed before going deep in this method logic.
        /// </summary>
        public void MobileEntryPoint(bool closeConnections = true)
        {
            // Picks the path from the current connectivity. On WiFi or WAN it starts a local
            // discovery, and cloud connection follows when that discovery completes. On any other
            // active connection type it skips the LAN and connects through the cloud at once. With
            // no connection it does nothing after closing.
            void PerformMobileEntryPoint()
            {
                if (LanguageJustChanged)
                {
                    // Overrides the caller's argument, so a language change always rebuilds all
                    // connections.
                    closeConnections = true;
                    LanguageJustChanged = false;
                }

                LogBroker.Instance.TraceDebug(message: "START MOBILE ENTRY POINT");
                var isConnected = ConnectivityMonitor.Instance.IsConnected;
                var isWifiConnected = isConnected &&
                                      ConnectivityMonitor.Instance.ActiveConnectionType == ByMeConnectionType.WiFi;
                var isWanConnected =
                    isConnected && ConnectivityMonitor.Instance.ActiveConnectionType == ByMeConnectionType.WAN;
                LogBroker.Instance.TraceDebug(
                    $"MobileEntryPoint connected = {isConnected}, wifi = {isWifiConnected}");

                // Closing comes before discovery, so that the clients of the previous round are
                // out of the lists before new gateways are matched against them.
                if (closeConnections) CloseConnections(true);
                if (isWifiConnected || isWanConnected)
                {
                    LogBroker.Instance.TraceDebug("Start discovery in Wifi...");
                    StartDiscovery();
                }
                else
                {
                    if (isConnected)
                    {
                        // Clears any stale local results, so that ConnectRemotely does not treat a
                        // gateway as reachable on the LAN when no local discovery is running.
                        _foundGateways.Clear();
                        ConnectRemotely();
                    }
                }

                LogBroker.Instance.TraceDebug(message: "FINISH MOBILE ENTRY POINT");
            }

            // Moves the work off the UI thread with Task.Run. It does not wait for that task, so
            // the call returns before discovery starts.
            if (Xamarin.Essentials.MainThread.IsMainThread)
            {
                Task.Run(PerformMobileEntryPoint);
            }
            else
            {
                PerformMobileEntryPoint();
            }
        }

        /// <summary>
        /// Method to call on mts device when the gateway discovery has been terminated
        /// </summary>
        public void MtsEntryPoint()
        {
            // On MTS devices a connection of any type leads to discovery. Without one,
            // OnDiscoveryGenericError is raised with empty completion arguments.
            void PerformMtsEntryPoint()
            {
                LogBroker.Instance.TraceDebug(message: "START MTS ENTRY POINT");
                var isConnected = ConnectivityMonitor.Instance.IsConnected;
                LogBroker.Instance.TraceDebug(
                    $"MtsEntryPoint connected = {isConnected}");
                if (isConnected)
                {
                    LogBroker.Instance.TraceDebug("Mts is connected. Discovery starting...");
                    StartDiscovery();
                }
                else
                {
                    OnDiscoveryGenericError?.Invoke(this, new GwxBroker.EventArgsCompleted());
                }

                LogBroker.Instance.TraceDebug(message: "FINISH MTS ENTRY POINT");
            }

            // Same off-main-thread dispatch as MobileEntryPoint, with the same fire-and-forget
            // return.
            if (Xamarin.Essentials.MainThread.IsMainThread)
            {
                Task.Run(PerformMtsEntryPoint);
            }
            else
            {
                PerformMtsEntryPoint();
            }
        }

        /// <summary>
        /// Perform a discovery and optionally just do it till discovery is complete
        /// </summary>
        /// <param name="isConfiguration">If true, discovery comes from a gateway configuration.</param>
        public void StartDiscovery(bool isConfiguration = false,
            [CallerMemberName] string callingMethod = "")
        {
            // callingMethod is filled in by the compiler with the caller's member name and is used
            // only for this log line.
            LogBroker.Instance.TraceDebug(message: $"starting discovery from {callingMethod}...");
            _foundGateways.Clear();
            // Removes both handlers before any re-add, so repeated discoveries never stack
            // duplicate subscriptions that would connect the same gateway twice.
            GwxBroker.Instance.DiscoveryCompleted -= GatewaysDiscoveryCompleted;
            GwxBroker.Instance.Gateways.CollectionChanged -= GatewayCollectionChanged;

            // In configuration mode the handlers stay detached, so found gateways are not
            // connected automatically and no cloud connection follows completion.
            if (!isConfiguration)
            {
                GwxBroker.Instance.DiscoveryCompleted += GatewaysDiscoveryCompleted;
                GwxBroker.Instance.Gateways.CollectionChanged += GatewayCollectionChanged;
            }

            GwxBroker.Instance.StartDiscovery();
        }

        #endregion

        #region Private methods

        /// <summary>
        /// Removes each handler before adding it, so that calling this again leaves exactly one
        /// subscription per event.
        /// </summary>
        private void InitializeBrokers()
        {
            IPConnectorBroker.Instance.OnGetStatus -= App_OnGetStatusResponse;
            IPConnectorBroker.Instance.OnGetStatus += App_OnGetStatusResponse;
            ConnectivityMonitor.Instance.OnConnectivityChanged -= App_OnConnectivityChanged;
            ConnectivityMonitor.Instance.OnConnectivityChanged += App_OnConnectivityChanged;
        }

        /// <summary>
        /// Every connectivity change restarts the entry point for the device type. On mobile this
        /// uses the default closeConnections = true, so all connections are torn down and rebuilt.
        /// </summary>
        private void App_OnConnectivityChanged(object sender, ConnectivityMonitorEventArgs args)
        {
            LogBroker.Instance.TraceDebug($"Connectivity changed: connected={args.IsConnected}, type={args.ConnectionType}");
            if (Constants.UIMeasure.DeviceType.IsMts())
                MtsEntryPoint();
            else
                MobileEntryPoint();
        }

        /// <summary>
        /// Takes a local gateway, a cloud gateway, or both. With both, the cloud values set later
        /// overwrite plantUuid and target. A client is created only when the target device is in
        /// neither ConnectingGateway nor ConnectedGateways.
        /// </summary>
        private async Task Connect(Gateway localGateway = null, GwxConnectionModel cloudGateway = null)
        {
            if (localGateway == null && cloudGateway == null) return;
            var type = localGateway != null
                ? Gateway.ParseGatewayType(localGateway.Model)
                : Gateway.ParseGatewayType(cloudGateway.Model);
            // MTS targets are dropped here unless on-demand MTS connection is on, whichever way
            // the gateway was found.
            if (!OnDemandMtsConnection && type == Gateway.GatewayTypes.Mts)
            {
                var mtsUuid = localGateway != null ? localGateway.DeviceUUID : cloudGateway.DeviceUUID;
                LogBroker.Instance.TraceDebug($"On-Demand connection disabled for MTS {mtsUuid}");
                return;
            }

            var plantUuid = string.Empty;
            string target = string.Empty;

            if (localGateway != null)
            {
                plantUuid = localGateway.Puid;
                target = localGateway.DeviceUUID;
            }

            if (cloudGateway != null)
            {
                plantUuid = cloudGateway.PlantUid;
                target = cloudGateway.DeviceUUID;
            }

            // Holds true when no connecting client has this Duid, meaning the device is not yet in
            // its connecting phase; the log prints the negation.
            var isConnectingPhase = ConnectingGateway.All(g => g.Duid != target);
            // Holds true when no connected client has this Duid; both flags must be true to start
            // a new connection.
            var isConnected = ConnectedGateways.All(g => g.Duid != target);

            LogBroker.Instance.TraceDebug(
                $@"Gateway {target} " + $"{$"IsInConnectingPhase: {!isConnectingPhase}, "}" + $"{
                        $"IsConnected: {!isConnected}"
                    }");
            
            if (isConnectingPhase && isConnected)
            {
                // For example, an entry ("abc", 3) gives reason 3 for target "abc", while a target
                // with no entry gets 0 from the default tuple.
                var reason = ExpireReasonStorage.FirstOrDefault(expire => expire.deviceUUid == target).reason;
                LogBroker.Instance.TraceDebug(
                    $"ExpireStorage: managing expire reason = {reason} for {target}"
                );
                if (localGateway != null)
                {
                    LogBroker.Instance.TraceDebug(
                        $"Gateway {target} is already configured but not connected. Connection establishing..");
                    LogBroker.Instance.TraceDebug($"Establish connection for local gateway {target} belonging to plant {plantUuid}");
                    LogBroker.Instance.TraceDebug($"LocalGateway: {localGateway?.DeviceUUID} | {localGateway?.Model} | {localGateway?.Name} | {localGateway?.PlantName} | {localGateway?.Address}");
                    IpcClient ipcClientLocale = new IpcClient(localGateway);
                    // The client joins the connecting list before its connect call, so a
                    // concurrent Connect for the same device sees it and stops.
                    AddToConnectingGateway(ipcClientLocale);
                    // The local connect is not awaited, so Connect returns while the local
                    // connection is still in progress.
                    ipcClientLocale.IpcConnect(reason);
                }
                else
                {
                    try
                    {
                        LogBroker.Instance.TraceDebug(
                            $"Establish connection for cloud gateway {target}");

                        var ipcClientCloud = new IpcClient(cloudGateway);
                        AddToConnectingGateway(ipcClientCloud);
                        // Cloud clients use the attach-based connect and are awaited. Any
                        // exception is traced and not rethrown, and the client stays in
                        // ConnectingGateway.
                        await ipcClientCloud.IpcConnectFromAttach(reason).ConfigureAwait(true);
                    }
                    catch (Exception ex)
                    {
                        ex.TraceException();
                    }
                }
            }
            else if (!isConnectingPhase)
            {
                LogBroker.Instance.TraceDebug($"Gateway {target} is already in connecting phase");
            }
            else
            {
                LogBroker.Instance.TraceDebug($"Gateway {target} is already configured and connected");
            }
        }

        /// <summary>
        /// Clears the broker's gateway list, then closes connecting clients before connected ones.
        /// managed selects ManagedDisconnect over a plain Disconnect; closeOnlyMTS limits closing
        /// to MTS clients; sendDetach sends a detach first.
        /// </summary>
        public void CloseConnections(bool managed = false, bool closeOnlyMTS = false, bool sendDetach = false)
        {
            GwxBroker.Instance.ClearGateways(); 

            // The lists are walked from last to first.
            CloseConnection(
                ConnectingGateway.Reverse(),
                CloseConnectingConnection,
                managed, closeOnlyMTS, sendDetach);
            CloseConnection(
                ConnectedGateways.Reverse(),
                CloseConnectedConnection,
                managed, closeOnlyMTS, sendDetach);

            LogBroker.Instance.TraceDebug(message: "All connections are closed");
        }

        /// <summary>
        /// Applies one closing policy to each client in the given sequence. closeConnection
        /// receives only the Duid and finds the client again in its own list.
        /// </summary>
        private void CloseConnection(IEnumerable<IpcClient> gateways, Action<string> closeConnection,
            bool managed = false, bool closeOnlyMTS = false, bool sendDetach = false)
        {
            foreach (var item in gateways)
            {
                // The reconnection timer is disposed before the MTS filter, so even clients
                // skipped by closeOnlyMTS lose their pending reconnection.
                item.DisposePosponeReconnectionTimer();
                if (closeOnlyMTS && Gateway.ParseGatewayType(item.Model) != Gateway.GatewayTypes.Mts) continue;
                // The detach observable is subscribed here and not awaited. Its result is only
                // logged, and the disconnect below runs straight away.
                if (sendDetach)
                    item.Detach().Subscribe(
                        _ => { LogBroker.Instance.TraceInfo("OK Detach Sent Correctly"); },
                        err => { LogBroker.Instance.TraceError($"Detach result: {err.Message} {err.StackTrace}"); });
                if (managed)
                    item.ManagedDisconnect();
                else
                    closeConnection?.Invoke(item.Duid);
            }
        }

        /// <summary>
        /// Looks up by Duid and disconnects the first match in the connecting list; with no match
        /// it only logs.
        /// </summary>
        private void CloseConnectingConnection(string deviceUuid)
        {
            var gatewayToClose = ConnectingGateway.FirstOrDefault(g => g.Duid == deviceUuid);

            if (gatewayToClose != null)
            {
                gatewayToClose.Disconnect();
                LogBroker.Instance.TraceDebug($"All connecting connections with device {deviceUuid} are closed");
            }
            else
            {
                LogBroker.Instance.TraceDebug(
                    $"Device {deviceUuid} is already disconnected. No connecting device");
            }
        }

        /// <summary>
        /// Same lookup and disconnect as CloseConnectingConnection, but over the connected list.
        /// </summary>
        private void CloseConnectedConnection(string deviceUuid)
        {
            var gatewayToClose =
                ConnectedGateways.FirstOrDefault(g => g.Duid == deviceUuid);
            if (gatewayToClose != null)
            {
                gatewayToClose.Disconnect();
                LogBroker.Instance.TraceDebug($"All connections with device {deviceUuid} are closed");
            }
            else
            {
                LogBroker.Instance.TraceDebug($"Device {deviceUuid} is already disconnected.");
            }
        }

        /// <summary>
        /// Adds the client only if no client with the same Duid is already there, so each device
        /// has at most one connecting entry.
        /// </summary>
        public void AddToConnectingGateway(IpcClient client)
        {
            if (ConnectingGateway.FirstOrDefault(g => g.Duid == client.Duid) == null)
            {
                ConnectingGateway.Add(client);
                LogBroker.Instance.TraceDebug($"{client.Duid} added to connecting gateways");
            }
            else
            {
                LogBroker.Instance.TraceDebug($"ConnectingGateway list contains {client.Duid}");
            }
        }

        /// <summary>
        /// Removes every connecting client with this Duid. The matches are copied with ToList
        /// first, so removing them does not disturb the enumeration. A failed Remove is retried
        /// once and the outcome logged. Exceptions are traced, never thrown.
        /// </summary>
        public void RemoveFromConnectingGateway(string duid)
        {
            try
            {
                var gateways = ConnectingGateway.Where(g => g.Duid == duid);

                if (gateways.Any())
                {
                    foreach (var gateway in gateways.Reverse().ToList())
                    {
                        try
                        {
                            var isRemoved = ConnectingGateway.Remove(gateway);
                            if (!isRemoved)
                            {
                                LogBroker.Instance.TraceDebug($"{duid} - retry to remove from connecting gateways");
                                isRemoved = ConnectingGateway.Remove(gateway);
                                LogBroker.Instance.TraceDebug(isRemoved
                                    ? $"{duid} removed from connecting gateways"
                                    : $"{duid} not removed from connecting gateways");
                            }
                            else
                            {
                                LogBroker.Instance.TraceDebug($"{duid} removed from connecting gateways");
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.TraceException();
                        }
                    }
                }
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
        }

        /// <summary>
        /// Returns true after adding a client whose Duid is not yet connected; any exception from
        /// Add is traced. For a duplicate Duid it disposes the new client and its connection and
        /// returns false, leaving the existing one in place.
        /// </summary>
        public bool AddToConnectedGateway(IpcClient client)
        {
            if (ConnectedGateways.FirstOrDefault(g => g?.Duid == client.Duid) == null)
            {
                try
                {
                    ConnectedGateways.Add(client);
                }
                catch (Exception ex)
                {
                    ex.TraceException();
                }

                return true;
            }
            else
            {
                LogBroker.Instance.TraceDebug($"WARNING!!! If I'm here there are multiple clients for one gateway {client.Duid}");
                client.TryDispose();
                client.DisposeConnection();
            }

            return false;
        }

        /// <summary>
        /// Disposes the connected client with this Duid and its connection, then takes it out of
        /// the list. An unknown Duid only logs. Exceptions from the disposal or the removal are
        /// traced.
        /// </summary>
        public void RemoveFromConnectedGateway(string duid)
        {
            var gateway = ConnectedGateways.FirstOrDefault(g => g?.Duid == duid);
            if (gateway == null)
            {
                LogBroker.Instance.TraceDebug($"Gateway {duid} was not in connected gateway");
                return;
            }

            gateway.TryDispose();
            if (gateway.Connection != null)
            {
                try
                {
                    LogBroker.Instance.TraceDebug($"Dispose connection {duid}");
                    gateway.DisposeConnection();
                }
                catch (Exception ex)
                {
                    ex.TraceException();
                }
            }
            else
            {
                LogBroker.Instance.TraceDebug($"Connection is already null");
            }


            LogBroker.Instance.TraceDebug($"Init to remove IpcClient {duid}");

            try
            {
                LogBroker.Instance.TraceDebug($"Before removing connected gateway");
                bool removed;

                // On iOS the client is removed by index and counted as removed; on other platforms
                // Remove reports the result, and a false result gets one more Remove whose outcome
                // is not checked.
                if (Constants.DeviceInfoMobile.IsIOS)
                {
                    var index = ConnectedGateways.IndexOf(gateway);
                    ConnectedGateways.RemoveAt(index);
                    removed = true;
                }
                else
                {
                    removed = ConnectedGateways.Remove(gateway);
                }

                LogBroker.Instance.TraceDebug($"After removing connected gateway - success: {removed}");
                if (!removed)
                {
                    ConnectedGateways.Remove(gateway);
                    LogBroker.Instance.TraceDebug($"Try again to remove gateway from ConnectedGateway list");
                }

                LogBroker.Instance.TraceDebug($"Gateway {gateway.Duid} removed");
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
        }

        /// <summary>
        /// Event handler, hence async void: an exception after the await is not returned to any
        /// caller. It assumes the event args are OnResponseArgs carrying a GetStatusResponse.
        /// </summary>
        [SuppressMessage("ReSharper", "Ex")]
        private async void App_OnGetStatusResponse(object sender, EventArgs e)
        {
            Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
            var resp = ((OnResponseArgs)e).Response as GetStatusResponse;


            // A response counts as telemetry data when any result holds an element whose Sfetype
            // is the telemetry state; this only adds the log lines around the update.
            var isBigData = resp.Result.Any(x => x.Elements.Any(y => y.Sfetype == "SFE_State_TelemetryID"));
            if (isBigData)
                LogBroker.Instance.TraceDebug($"ENERGYSTAT: PRE RECEIVED HistoricalData PreloadTelemetryData GET STATUS...");

            await DataManager.UpdateSystemFunction(resp).ConfigureAwait(false);

            if (isBigData)
                LogBroker.Instance.TraceDebug($"ENERGYSTAT: POST RECEIVED HistoricalData PreloadTelemetryData GET STATUS");
        }

        /// <summary>
        /// Reports an unreachable or failed gateway to the OnWebSocketError subscribers, passing
        /// the message, true and the device UUID.
        /// </summary>
        private void App_OnError(string message, string duid)
        {
            OnWebSocketError?.Invoke(this, new GwxBroker.EventArgsCompleted(message, true, duid));
        }

        /// <summary>
        /// Handles each gateway added to the broker during discovery. The gateway is recorded at
        /// once in _foundGateways, so ConnectRemotely can skip it, and then classified and
        /// connected on a background task.
        /// </summary>
        private void GatewayCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            LogBroker.Instance.TraceDebug(message: "Gateway changed");
            if (e.NewItems != null)
                foreach (var item in e.NewItems)
                {
                    var gateway = (Gateway)item;
                    _foundGateways.Add(gateway);
                    LogBroker.Instance.TraceDebug(message: $"FoundGateways: {_foundGateways.Count}");
                    LogBroker.Instance.TraceDebug($"Gateway find in local discovery: {gateway.DeviceUUID}");
                    Task.Run(async () =>
                    {
                        try
                        {
                            LogBroker.Instance.TraceDebug(
                                "Check if Gateway is local or Cloud");
                            // Each discovered gateway reloads the main plant's stored server data
                            // and cloud models from the database.
                            var (serverGateways, lmgw) = GetMainPlantGateways();
                            var po = serverGateways.FirstOrDefault(g => g.ServerUuid == gateway.DeviceUUID);
                            var cloudGateway = lmgw.FirstOrDefault(g => g.DeviceUUID == gateway.DeviceUUID);
                            if (cloudGateway != null)
                            {
                                LogBroker.Instance.TraceDebug(
                                    $"Gateway is Cloud");
                                // A gateway with a stored cloud model connects if either stored
                                // password is non-empty. For example, a cloud password "" with a
                                // server password "x" connects, while both empty only logs.
                                // Gateways with neither record are ignored.
                                if (!(string.IsNullOrEmpty(cloudGateway.Password) &&
                                      string.IsNullOrEmpty(po?.Password)))
                                {
                                    LogBroker.Instance.TraceDebug(
                                        $"Gateway {gateway.DeviceUUID} is already configured");
                                    await Connect(gateway).ConfigureAwait(true);
                                }
                                else if (string.IsNullOrEmpty(cloudGateway.Password) &&
                                         string.IsNullOrEmpty(po?.Password))
                                {
                                    LogBroker.Instance.TraceDebug(
                                        $"Gateway {gateway.DeviceUUID} is not configured");
                                }
                            }
                            else
                            {
                                // Without a cloud model, a matching server record alone is enough
                                // to connect the gateway as local.
                                if (po != null)
                                {
                                    LogBroker.Instance.TraceDebug(
                                        $"Gateway is Local");
                                    await Connect(gateway).ConfigureAwait(true);
                                }
                            }
                        }
                        catch (Exception ex)
                        {
                            ex.TraceException();
                        }
                    });
                }
        }

        /// <summary>
        /// Runs when local discovery ends. On non-MTS devices it hands the rest of the plant to
        /// cloud connection, off the UI thread.
        /// </summary>
        private void GatewaysDiscoveryCompleted(object sender, GwxBroker.EventArgsCompleted e)
        {
            void InitGatewaysConnection()
            {
                if (!Constants.UIMeasure.DeviceType.IsMts())
                {
                    LogBroker.Instance.TraceDebug(message: "Trying remote connection...");
                    // The returned task is not awaited, so the handler returns while the cloud
                    // pass runs on.
                    ConnectRemotely();
                }
            }

            LogBroker.Instance.TraceDebug(message: $"{nameof(GatewaysDiscoveryCompleted)}");
            if (Xamarin.Essentials.MainThread.IsMainThread)
            {
                Task.Run(InitGatewaysConnection);
            }
            else
            {
                InitGatewaysConnection();
            }
        }

        /// <summary>
        /// Builds the cloud list for the main plant and connects, one by one in priority order,
        /// each gateway not found on the LAN. The semaphore makes concurrent callers queue, and the
        /// finally block releases it on every exit, including the early return.
        /// </summary>
        [SuppressMessage("ReSharper", "Ex")]
        private async Task ConnectRemotely()
        {
            LogBroker.Instance.TraceDebug($"Enter semaphore block");
            await ConnectingSemaphore.WaitAsync().ConfigureAwait(true);
            try
            {
                var plant = DataManager.Instance.GetMainPlant();
                LogBroker.Instance.TraceDebug($"Plant Caller: {plant?.PlantName}");
                // Without a reachable cloud endpoint nothing is attempted. The semaphore is still
                // released by the finally block.
                if (!await ConnectivityMonitor.CheckServerIsReachable(Endpoint.CheckConnectivityUrl,"ConnectRemotely"))
                {
                    LogBroker.Instance.TraceDebug(
                        message: "Cloud is not reachable. I can't try remote connection.");
                    return;
                }

                var (serverData, fromLmgw) = GetMainPlantGateways();
                var gwxList = new List<GwxConnectionModel>();
                IEnumerable<GwxConnectionModel> allGateways = null;

                try
                {
                    // Server records are turned into connection models, with a websocket URL
                    // fetched for each device. The server tag fills both DisplayName and Model.
                    foreach (var item in serverData)
                    {
                        var url = await Endpoint.WebSocketUrlAsync(item.ServerUuid)
                            .ConfigureAwait(true);
                        gwxList.Add(new GwxConnectionModel
                        {
                            Admin = item.Usertype == UserType.ADMINISTRATOR,
                            DeviceUUID = item.ServerUuid,
                            DisplayName = item.Serverinfo.Servertag,
                            Password = item.Password,
                            Model = item.Serverinfo.Servertag,
                            PlantName = item.PlantName,
                            PlantUid = item.PlantUid,
                            Url = url
                        });
                    }

                    // Union with GwxComparer removes duplicates between the two sources and keeps
                    // the stored cloud models first.
                    allGateways = fromLmgw.Union(gwxList, new GwxComparer());
                }
                catch (Exception ex)
                {
                    ex.TraceException();
                    // If any URL fetch or model build fails, the server-derived models are dropped
                    // and only the stored cloud models are used.
                    allGateways = fromLmgw;
                }

                var totalGateway = new List<GwxConnectionModel>();
                if (allGateways != null)
                {
                    // Keeps the first model for each DeviceUUID, so a stored cloud model wins over
                    // one built from server data.
                    Enumerable.DistinctBy(allGateways, g => g.DeviceUUID).ForEach(totalGateway.Add);
                }

                // Sorts with GatewayPriorityComparer; the loop below starts connections in this
                // order.
                totalGateway.Sort(new GatewayPriorityComparer());
                LogBroker.Instance.TraceDebug(
                    $"Total gateway to connect: {(totalGateway.Count)} plant caller: {plant?.PlantName}");
                foreach (var gwx in totalGateway)
                {
                    // Compares against the main plant id read on each pass, so a gateway of any
                    // other plant is skipped.
                    if (gwx.PlantUid != DataManager.Instance.MainPlantUid)
                    {
                        LogBroker.Instance.TraceDebug(
                            $"Plant Caller: {plant?.PlantName} - Gateway {gwx.DeviceUUID} IS NOT in current plant {DataManager.Instance.MainPlantUid}");
                        continue;
                    }

                    var gwxIsInLocal = false;
                    foreach (var gw in _foundGateways.ToList())
                    {
                        if (gwx.DeviceUUID == gw.DeviceUUID)
                        {
                            LogBroker.Instance.TraceDebug(
                                $"Gateway {gw.DeviceUUID} is found in local network.");
                            gwxIsInLocal = true;
                            break;
                        }
                    }

                    if (gwxIsInLocal) continue;

                    LogBroker.Instance.TraceDebug(
                        $"Gateway {gwx.DeviceUUID} not found in local network. Trying cloud connection...");
                    // Each cloud connect runs on its own task and is not awaited. The 100 ms pause
                    // only spaces the starts in sorted order; it does not wait for each to finish.
                    Task.Run(() => Connect(null, gwx));
                    await Task.Delay(TimeSpan.FromMilliseconds(100))
                        .ConfigureAwait(true); //waiting to respect the order of the sorted list
                }
            }
            finally
            {
                LogBroker.Instance.TraceDebug($"Exit semaphore block");
                ConnectingSemaphore.Release();
            }
        }
        
        #endregion

        #region Commands

        /// <summary>
        /// Get user's plant gateway info from cloud and local db
        /// </summary>
        /// <returns>Cloud Gwx list as IEnumerable and Local Gateways as IEnumerable</returns>
        [SuppressMessage("ReSharper", "Ex")]
        public (IEnumerable<ServerData> serverData, IEnumerable<GwxConnectionModel> gwx) GetMainPlantGateways()
        {
            // Reads both gateway sources of the main plant from one realm. Records with an empty
            // PlantUid are dropped, and MTS gateways are dropped unless on-demand MTS connection
            // is on.
            var realm = Database.ByMeRealmProvider.GetRealm();
            var mainPlantServerGateways = Queries.GetMainPlantGateways(realm)
                .ToList();

            var serverData = mainPlantServerGateways
                .Select(item => item.ToUnmanaged() as ServerData)
                .Where(g => !string.IsNullOrEmpty(g.PlantUid))
                .Where(g => (Instance.OnDemandMtsConnection ||
                             Gateway.ParseGatewayType(g?.Serverinfo.Servertag) != Gateway.GatewayTypes.Mts))
                .ToList();

            var gwx = Queries.GetMainPlantGwxConnectionModels(realm).ToList();

            var gwxModels = gwx
                .Select(item => item.ToUnmanaged() as GwxConnectionModel)
                .Where(g => !string.IsNullOrEmpty(g.PlantUid))
                .Where(g => Instance.OnDemandMtsConnection ||
                            Gateway.ParseGatewayType(g?.Model) != Gateway.GatewayTypes.Mts)
                .ToList();

            // Both results are converted and materialized with ToList before the realm and the
            // query lists are disposed.
            realm.TryDispose();
            mainPlantServerGateways.TryDispose();
            gwx.TryDispose();

            return (serverData, gwxModels);
        }

        /// <summary>
        /// Sends one command to the connected gateway whose Duid equals target and returns the
        /// gateway's result. A null command, a disabled one or an unconnected target returns the
        /// literal "Not a valid msg id" instead.
        /// </summary>
        public string SendCommand(string value, ActionCommand command, string target, string passCode = null,
            bool logOnMqtt = true)
        {
            if (command == null)
            {
                LogBroker.Instance.TraceDebug(message: "I can't perform SendCommand. Command is null");
                return "Not a valid msg id";
            }

            // A null Enable counts as enabled; only an explicit false blocks the command.
            if (command.Enable != null)
            {
                if (!command.Enable.Value)
                {
                    LogBroker.Instance.TraceDebug(
                        $"I can't perform SendCommand. Command {command.Sfetype} is disabled");
                    return "Not a valid msg id";
                }
            }

            var gateway =
                ConnectedGateways.FirstOrDefault(g => g.Duid == target);

            if (gateway != null)
            {
                // The command factory turns the string value into action arguments, wrapped in a
                // one-item list for the gateway.
                var actArgs = command?.Command()?.Invoke(value);
                var list = new List<ActionArgs> { actArgs };
                return gateway.SendCommand(list, passCode, logOnMqtt);
            }
            else
            {
                LogBroker.Instance.TraceDebug(
                    $"I can't perform SendCommand for {command.Sfetype}. Gateway {target} is not connected");
                return "Not a valid msg id";
            }
        }

        /// <summary>
        /// Builds the action arguments of all pairs, then sends them in one call to the target. A
        /// null or empty dictionary, any null or disabled command, or an unconnected target returns
        /// "Not a valid msg id" and nothing is sent.
        /// </summary>
        public string SendCommands(IDictionary<ActionCommand, string> commandsValues, string target,
            string passCode = null, bool logOnMqtt = true)
        {
            if (commandsValues == null || commandsValues.Count == 0)
            {
                LogBroker.Instance.TraceDebug(message: "I can't perform SendCommands. Commands is null");
                return "Not a valid msg id";
            }

            var actionArgsList = new List<ActionArgs>();
            foreach (var pair in commandsValues)
            {
                var command = pair.Key;
                var val = pair.Value;
                if (command == null)
                {
                    LogBroker.Instance.TraceDebug(message: "I can't perform SendCommands. Command is null");
                    return "Not a valid msg id";
                }

                if (command.Enable != null)
                {
                    if (!command.Enable.Value)
                    {
                        LogBroker.Instance.TraceDebug(
                            $"I can't perform SendCommands. Command {command.Sfetype} is disabled");
                        return "Not a valid msg id";
                    }
                }

                var actArgs = command?.Command()?.Invoke(val);
                actionArgsList.Add(actArgs);
            }

            var gateway =
                ConnectedGateways.FirstOrDefault(g => g.Duid == target);

            if (gateway != null)
            {
                return gateway.SendCommand(actionArgsList, passCode, logOnMqtt);
            }
            else
            {
                // Aggregate throws on an empty sequence, but the empty check at the top keeps the
                // dictionary non-empty here. The Sfetypes are joined with ", " for the log.
                var sfeList = commandsValues.Keys.Select(key => key.Sfetype)
                    .Aggregate((key1, key2) => key1 + ", " + key2);
                LogBroker.Instance.TraceDebug(
                    $"I can't perform SendCommands for {sfeList}. Gateway {target} is not connected");
                return "Not a valid msg id";
            }
        }

        /// <summary>
        /// Observable is subscribed in background
        /// </summary>
        /// <param name="value"></param>
        /// <param name="command"></param>
        /// <param name="target"></param>
        /// <returns>The action response, or null if the gateway is not connected</returns>
        public async Task<DoActionResponse> SendCommandObs(string value, ActionCommand command, string target)
        {
            // Looks up the target by Duid and awaits the client's own observable-based send; an
            // unconnected target gives null.
            var ipcClient =
                ConnectedGateways.FirstOrDefault(g => g.Duid == target);

            return ipcClient != null
                ? await ipcClient.SendCommandObs(value, command)
                : null;
        }

        /// <summary>
        /// Disconnects every connecting client and detaches every connected one. An exception stops
        /// the remaining clients and is only logged.
        /// </summary>
        public void DetachAll()
        {
            try
            {
                ConnectingGateway.Reverse().ForEach(g => g.Disconnect());
                ConnectedGateways.Reverse().ForEach(g => g.DetachGateway());
            }
            catch (Exception ex)
            {
                LogBroker.Instance.TraceError($"Detach Error {ex.StackTrace}");
            }
        }

        /// <summary>
        /// Returns true only when target is non-null and a connected client with that Duid exists;
        /// that client gets a closing detach.
        /// </summary>
        public bool DetachGateway(string target)
        {
            if (target != null)
            {
                var ipcClient =
                    ConnectedGateways.FirstOrDefault(g => g.Duid == target);
                if (ipcClient != null)
                {
                    ipcClient.DetachGateway(DetachAction.closing);
                    return true;
                }
            }

            return false;
        }

        /// <summary>
        /// Parses the item's Id into an int, which stays 0 if parsing fails. A null GatewayUid
        /// returns without any log, and an unconnected gateway raises OnWebSocketError with the
        /// unreachable message.
        /// </summary>
        public void GetStatusOfSfe(ISystemFunction item, string sfetype)
        {
            if (item != null)
            {
                var target = item.GatewayUid;
                int.TryParse(item.Id, out var id);
                if (target == null) return;
                var ipcClient =
                    ConnectedGateways.FirstOrDefault(g => g.Duid == target);
                if (ipcClient != null)
                {
                    ipcClient.GetStatusOfSfe(id, sfetype);
                }
                else
                {
                    App_OnError($@"{AppResources.GatewayNotReachable}({target})", target);
                }
            }
            else
            {
                LogBroker.Instance.TraceDebug("item is null. GetStatus not executed");
            }
        }

        /// <summary>
        /// Same lookup as GetStatusOfSfe, but it asks for all of the item's States and has no
        /// separate return for a null GatewayUid.
        /// </summary>
        public void GetStatus(ISystemFunction item)
        {
            if (item != null)
            {
                var target = item.GatewayUid;
                int.TryParse(item.Id, out var id);
                var ipcClient =
                    ConnectedGateways.FirstOrDefault(g => g.Duid == target);
                if (ipcClient != null)
                {
                    ipcClient.GetStatus(id, item.States);
                }
                else
                {
                    App_OnError($@"{AppResources.GatewayNotReachable}({target})", target);
                }
            }
            else
            {
                LogBroker.Instance.TraceDebug("item is null. GetStatus not executed");
            }
        }

        /// <summary>
        /// The target is the response's Source; an unconnected source raises the unreachable error
        /// and nothing is registered.
        /// </summary>
        public async Task RegisterToAllSystemFunctionsByTarget(SFDiscoveryResponse response)
        {
            var target = response.Source;
            var ipcClient =
                ConnectedGateways.FirstOrDefault(g => g.Duid == target);
            if (ipcClient != null)
            {
                await ipcClient.Register(response);
            }
            else
            {
                App_OnError($@"{AppResources.GatewayNotReachable}({target})", target);
            }
        }

        /// <summary>
        /// Unregisters through the first connected client whose model parses as Controller2, if one
        /// exists. The alarm system functions of the plant are deleted from the data store in
        /// either case.
        /// </summary>
        public void UnregisterToAllSystemFunctionsByAlarm()
        {
            var ipcClient =
            ConnectedGateways.ToList().Find(gateway => Gateway.ParseGatewayType(gateway?.Model) == Gateway.GatewayTypes.Controller2);
            ipcClient?.UnregisterToAllSystemFunctions();
            DataManager.Instance.DeletePlantSystemFunctionsByAlarm();
        }

        #endregion
    }
}
