/*
 * Keeps one connection from the app to a gateway, either a local one (Gateway) or one reached
 * through the cloud (CloudGateway), over a WebSocketConnection that speaks the IPConnector
 * protocol. IpcConnect subscribes to Session, which opens the socket and yields the reply carrying
 * the token; ConnectFromSession then runs attach, language dictionary, ambients and system
 * functions, stores the plant hash and may register SIP before reporting through CompleteTask.
 * Each request observable follows one pattern: it listens on
 * IPConnectorBroker.Instance.OnResponse, keeps the reply whose id and type match, turns a 10
 * second timeout into an empty completion, and adds its connection handlers through
 * AddRequestHandlers until disposed. The on-demand paths attach with a password and keep the
 * gateway only if a discovery reply within 20 seconds holds system functions.
 */
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models;
using ByMeLib.Resx;
using Comm;
using Comm.Common;
using Comm.IPConnector;
using static Comm.IPConnector.IPConnectorProtocol;
using Comm.IPConnector.Request;
using Comm.IPConnector.Response;
using Comm.IPConnector.ResponseResult;
using Comm.Log;
using Comm.Model;
using Comm.Websocket;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Threading.Tasks;

namespace ByMeLib.Connections
{
    /// <summary>
    /// Class that manage all the communication with IPCon.
    /// </summary>
    public sealed partial class IpcClient : IDisposable
    {
		#region Private Members

		/// <summary>
		/// Disposed by every request's ConnectionEstablished handler, just before that handler
		/// clears Token and the request's message id.
		/// </summary>
		private IDisposable _resyncTimeoutDisposable;
        /// <summary>
        /// The realm subscription made by the latest SubscribeToCloudState tick; each new tick
        /// disposes the previous one before storing its own.
        /// </summary>
        private DisposableSubscription _disposableSubscription;
        /// <summary>
        /// Every request pipeline waits this long for its matching reply; on timeout the Catch
        /// turns the wait into an empty completion, not an error, so a caller using FirstAsync on
        /// it fails with "no elements" instead.
        /// </summary>
        private readonly TimeSpan _defaultTimeout = TimeSpan.FromSeconds(10);
        private readonly TimeSpan _keepAliveTimeout = TimeSpan.FromSeconds(5);
        /// <summary>
        /// Period of the Observable.Interval that IpcConnect and IpcOnDemandConnect start once a
        /// session token arrives; each tick awaits KeepAliveFail.
        /// </summary>
        private readonly TimeSpan _keepAliveInterval = TimeSpan.FromSeconds(20);

        /// <summary>
        /// These subscriptions start as Disposable.Empty, so each one can be disposed before its
        /// first real assignment without a null check.
        /// </summary>
        private IDisposable KeepAliveSub { get; set; } = Disposable.Empty;
        private IDisposable StreamSub { get; set; } = Disposable.Empty;
        private IDisposable ChangeStatusSub { get; set; } = Disposable.Empty;
        private IDisposable ExpireSub { get; set; } = Disposable.Empty;
        private IDisposable SipRegisterSubscription { get; set; } = Disposable.Empty;

        /// <summary>
        /// ManageRetrieveLangDictionary asks for the English dictionary whenever this list holds
        /// any hooks; ClearVgipHooks detaches Hooks_OnHooksDone from each entry and empties it.
        /// </summary>
        private readonly List<VgipRegistrationHooks> _hooks = new List<VgipRegistrationHooks>();

        /// <summary>
        /// Starts from the hash stored for this gateway (or "Default hash") and is replaced by
        /// SetPlantHash once the connection sequence has loaded the functions.
        /// </summary>
        private string PlantHash { get; set; }

        /// <summary>
        /// Taken from the attach result in ConnectFromSession.
        /// </summary>
        private SipDataArgs SipData { get; set; }

        /// <summary>
        /// Set by ConnectFromSession, ManageRetrieveLangDictionary and ManageExecAttach;
        /// AmbientDiscovery and OnDemandConfDiscovery save their results under this type.
        /// </summary>
        private Gateway.GatewayTypes EndPointType { get; set; }
		#endregion

        public static event EventHandler<IpConnectorErrorArgs> IpConnectorError;

        public static event EventHandler<Comm.Common.GwxBroker.EventArgsCompleted> WebSocketError;

        public static Action<RegisterVideoGatewayEventArgs> RegisterVideoGateway { get; set; }

        /// <summary>
        /// Set only in a constructor; stays null when the constructor was given null.
        /// </summary>
        public string Duid { get; }

        public string Token { get; private set; }

        public WebSocketConnection Connection { get; private set; }

        public string Model { get; private set; }

        /// <summary>
        /// Written into Gateway.Port by Session when non-zero, and replaced by the port an attach
        /// reply reports.
        /// </summary>
        public int SessionPort { get; set; }

        /// <summary>
        /// Each constructor fills at most one of Gateway and CloudGateway; GetUrl and
        /// GetGatewayType test CloudGateway first.
        /// </summary>
        public Gateway Gateway { get; }

        public ByMeLib.Models.GwxConnectionModel CloudGateway { get; }

        /// <summary>
        /// Static, so shared by every client: while it is true IpcConnectFromAttach skips its
        /// refresh of offers and sceneries.
        /// </summary>
        public static bool DownloadInProgress { get; set; } = false;

		private IDisposable _posponeReconnectionTimerDisposable = Disposable.Empty;

        public IpcClient(Gateway gateway)
        {
            // With a null gateway every property keeps its default, Duid and Model included, and
            // no hash is read.
            if (gateway != null)
            {
                Duid = gateway.DeviceUUID;
                Model = gateway.Model;
                // Reads the hash stored for this device before any connection exists.
                PlantHash = GetSavedHash(Duid);
                Gateway = gateway;
                SessionPort = gateway.Port;
            }
        }

        public IpcClient(GwxConnectionModel gateway)
        {
            if (gateway != null)
            {

                Duid = gateway.DeviceUUID;
                Model = gateway.Model;
                PlantHash = GetSavedHash(Duid);
                CloudGateway = gateway;
            }
        }

        /// <summary>
        /// Opens a realm, takes the first stored gateway whose ServerUuid equals duid, reads its
        /// Serverinfo.Hash and disposes the realm; a missing record, missing Serverinfo, or null or
        /// empty hash all give "Default hash".
        /// </summary>
        private static string GetSavedHash(string duid)
        {
            var realm = ByMeRealmProvider.GetRealm();
            var hash = Queries.GetGateways(realm).FirstOrDefault(s => s.ServerUuid == duid)?.Serverinfo?.Hash;
            realm.TryDispose();

            if (string.IsNullOrEmpty(hash))
            {
                hash = "Default hash";
            }
            return hash;
        }

        /// <summary>
        /// Subscribes to Session; when the reply holds a SessionResult it restarts the keep-alive
        /// timer, stores the token, calls StartResyncTimer, sends the connect message tagged with
        /// the reply's id and starts ConnectFromSession without awaiting it. A socket error goes to
        /// IpcError and fails the task; reason is handed on to decide whether stored functions are
        /// deleted.
        /// </summary>
        public void IpcConnect(int reason = 0)
        {
            Session()
                .Subscribe(response =>
                           {
                               if (response.Result.FirstOrDefault() is SessionResult sessionResult)
                               {
                                   // The previous keep-alive is disposed first so a second session
                                   // on this client does not leave two timers ticking.
                                   KeepAliveSub.Dispose();
                                   // Subscribe takes the async lambda as a plain action, so each
                                   // tick starts KeepAliveFail without Rx waiting for it to
                                   // finish.
                                   KeepAliveSub = Observable.Interval(_keepAliveInterval).Subscribe(async _ => await KeepAliveFail().ConfigureAwait(true));

                                   Token = sessionResult.Token;
                                   StartResyncTimer();
                                   Connection?.SendConnectMessage(Duid, disambId: response.Id);
                                   // The task is discarded; ConnectFromSession catches its own
                                   // exceptions and reports through CompleteTask.
                                   _ = ConnectFromSession(reason);
                               }

                           }, e => { IpcError(e); CompleteTask(false); }, () =>
                           {
                               LogBroker.Instance.TraceDebug("Session Websocket completed");
                               // No session reply (or an error one): the attempt is over.
                               if (Token == null) { Disconnect(); CompleteTask(false); }
                           });
        }

        /// <summary>
        /// The connection sequence on the socket the session opened: attach, language dictionary,
        /// rooms, then the functions of each category the attach grants into the store, each
        /// registered; then the gateway is connected (CompleteTask) until its socket goes down.
        /// </summary>
        private async Task ConnectFromSession(int reason)
        {
            try
            {
                // FirstAsync waits for the first attach reply; an error reply is turned into a
                // ByMeIpcErrorException that the catch below handles.
                var attachResponse = await Request<AttachResponse>(() => ExecAttach()).FirstAsync();
                if (attachResponse.IsError())
                    throw new ByMeIpcErrorException($"Attach error, MsgId: {attachResponse.Msgid}, Error: {attachResponse.Error}", attachResponse.Error);
                SaveAttachStatus(attachResponse);
                EndPointType = GetGatewayType();
                // Only the first result is read; an empty result throws here and ends in the
                // catch, which disconnects and fails the task.
                var gatewayResult = attachResponse.Result[0];
                SipData = gatewayResult.Sipdata;
                var newPlantHash = gatewayResult.Serverinfo?.Hash;
                // Reasons 3, 4, 7, 8, 9 and 10 set deleteSfs; for example reason 5 or 0 leaves it
                // false. The flag goes to both the dictionary download and the system function
                // load.
                var deleteSfs = reason == 3 || reason == 4 || reason == 7 || reason == 8 || reason == 9 || reason == 10;
                var res = await DownloadAndLoadLangDictionary((Duid, Token), Token, gatewayResult.Sfcategory, deleteSfs, gatewayResult.Serverinfo?.DictionaryHash, newPlantHash);
                await StartAmbientDiscovery(res);
                await GetSystemFunctionsForAllCategories(Token, deleteSfs, newPlantHash, gatewayResult.Sfcategory, attachResponse);
                // Stored only after the functions are loaded: if any earlier step throws, the
                // previous hash stays in memory and in the realm.
                SetPlantHash(newPlantHash);
                // Only a video gateway's attach carries the SIP account the app registers.
                if (Gateway.IsVideoGateway(EndPointType))
                    SipRegister(Connection?.IsCloudConnection == true);
                // The callback given takes Duid out of ConnectionSetupService's connected
                // gateways.
                await ManagedDisconnectFromAsync(Connection, () =>
                {
                    ConnectionSetupService.Instance.RemoveFromConnectedGateway(Duid);
                    return Task.CompletedTask;
                });
                // Reached only when every step above succeeded; any exception skips it and reports
                // false instead.
                CompleteTask(true);
            }
            catch (Exception e)
            {
                // Any failure in the sequence is reported, the socket is closed if open, and the
                // connection task is completed as failed.
                IpcError(e);
                Disconnect();
                CompleteTask(false);
            }
        }

		/// <summary>
		/// Adds this client to connectingGateways and opens a session; on a token it starts the
		/// keep-alive and resync, sends the connect message, registers cleanup that removes this
		/// client from both lists and deletes its functions from the store, then runs the password
		/// attach together with the conf discovery. Session errors are dropped by the empty error
		/// handler.
		/// </summary>
		public void IpcOnDemandConnect(Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient> connectedGateways, Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient> connectingGateways, string password, Action<SFDiscoveryResponse> subAction)
		{
			connectingGateways.Add(this);
			Session()
				.Subscribe(async response =>
						   {
							   if (response.Result.FirstOrDefault() is SessionResult sessionResult)
							   {
								   KeepAliveSub.Dispose();
								   KeepAliveSub = Observable.Interval(_keepAliveInterval).Subscribe(async _ => await KeepAliveFail().ConfigureAwait(true));

								   Token = sessionResult.Token;

								   StartResyncTimer();
								   Connection?.SendConnectMessage(Duid, disambId: response.Id);
								   if (Connection != null)
								   {
									   await ManagedDisconnectFromAsync(Connection, finallyAction: async delegate
									   {
										   connectedGateways.Remove(this);
										   connectingGateways.Remove(this);
										   await RealmAsyncServiceProvider.Instance.DeleteAllSfFromGateway(Duid).ConfigureAwait(true);
									   });
								   }

								   // Both requests run at once; every reply arriving within 20
								   // seconds is gathered, and only the discovery replies are kept.
								   // Each request also ends on its own 10 second timeout.
								   var discovery = (await System.Reactive.Linq.Observable.Merge<IPConnectorResponse>(OnDemandAttach(connectedGateways, connectingGateways, password), OnDemandConfDiscovery())
									   .TakeUntil(Observable.Timer(TimeSpan.FromSeconds(20)))
									   .ToList())
									   .OfType<SFDiscoveryResponse>()
									   .ToList();

								   // True when any gathered reply has a result with entries in Sf
								   // or an Idsf value.
								   var isValidDiscovery = DiscoveryHasSystemFunctions(discovery);

								   if (isValidDiscovery)
								   {
									   subAction(discovery.FirstOrDefault());
									   // A second run of the same pair with every handler empty:
									   // replies and errors are dropped, while
									   // OnDemandConfDiscovery still saves what it receives in its
									   // own Do step.
									   System.Reactive.Linq.Observable.Merge<IPConnectorResponse>(OnDemandAttach(connectedGateways, connectingGateways, password), OnDemandConfDiscovery()).Subscribe(_ => { }, delegate { }, delegate { });
								   }
								   else
								   {
									   // No usable discovery: the same cleanup is registered,
									   // removing this client from both lists and deleting its
									   // stored functions.
									   await ManagedDisconnectFromAsync(Connection, finallyAction: async delegate 
									   {
											connectedGateways.Remove(this);
											connectingGateways.Remove(this);
											await RealmAsyncServiceProvider.Instance.DeleteAllSfFromGateway(Duid).ConfigureAwait(true);
										});
								   }
							   }
						   }, e => { }, () => { LogBroker.Instance.TraceDebug("Session Websocket completed"); });
		}

		/// <summary>
		/// For a cloud gateway without an open socket, opens one on the cloud URL, waits for the
		/// first of established, error or destroyed, and runs ConnectFromSession, going on only
		/// when this client then appears among the connected gateways. It then loads the language
		/// dictionary and, for reasons other than 0, 3 and 5, refreshes offers and sceneries.
		/// </summary>
		public async Task IpcConnectFromAttach(int reason = 0)
		{
			// A cloud gateway is reached through the cloud's websocket relay, which holds the
			// gateway's session: its socket is opened here and the sequence goes on from the attach.
			if (CloudGateway != null && Connection?.IsOpen != true)
			{
				// RunContinuationsAsynchronously keeps the code after the await below from running
				// inside the socket's event callback that calls TrySetResult.
				var opened = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
				Connection = new WebSocketConnection(await GetUrl().ConfigureAwait(true), true, Model, Duid, false);
				Connection.IncomingMessage += OnIncomingMessage;
				// Only the first of these three events counts; TrySetResult ignores the later
				// ones.
				Connection.ConnectionEstablished += (sender, arg) => opened.TrySetResult(true);
				Connection.ConnectionError += (sender, arg) => opened.TrySetResult(false);
				Connection.ConnectionDestroyed += (sender, arg) => opened.TrySetResult(false);
				Connection.Open();
				if (!await opened.Task.ConfigureAwait(true))
				{
					Disconnect();
					CompleteTask(false);
					return;
				}
				await ConnectFromSession(reason).ConfigureAwait(true);
				// ConnectFromSession reports failure through CompleteTask without throwing, so
				// membership in ConnectedGateways is what shows it succeeded.
				if (!ConnectionSetupService.Instance.ConnectedGateways.Contains(this)) return;
			}

            // Set up library for callback threads and library data getters threads separation
            ByMeLibLoginUtils.MainTaskId = Task.CurrentId;

            // Runs for every client, local or cloud, before the refresh below.
            await ManageRetrieveLangDictionary(GetGatewayType()).ConfigureAwait(true);

			// For example reason 4 with no download and no export in progress runs the refresh;
			// reasons 0, 3 and 5 never do.
			if (!DownloadInProgress && !RealmAsyncServiceProvider.Instance.IsExport && reason != 0 && reason != 3 && reason != 5)
			{
				try
				{
					LogBroker.Instance.TraceDebug("Trying to updateRealm - Begin");
					IEnumerable<Comm.IPConnector.ResponseResult.SceneryResult> sceneries = null;
					// Separate realms for offers, for scenes written by AddScene, and for the
					// scene lookup below; the using declarations dispose all three when the try
					// block ends.
					using var offersRealm = ByMeRealmProvider.GetRealm();
					using var scenariesRealm = ByMeRealmProvider.GetRealm();
					// Each OfferResult carries nested Offers; every inner offer is added with the
					// outer result and its Source.
					foreach (Comm.IPConnector.ResponseResult.OfferResult item in await Offer())
					{
                        foreach (Comm.IPConnector.ResponseResult.OfferResult item2 in item.Offers)
                        {
                            DataManager.Instance.AddOffer(item2, item.Source, offersRealm, item);
                        }
					}

					using var realm = ByMeRealmProvider.GetRealm();
					sceneries = from s in await Scenery()
					            select s;
					// The previous ChangeStatusReceiver subscription is disposed before the new
					// one is stored, so only one runs.
					StreamSub.Dispose();
					StreamSub = ChangeStatusReceiver().Subscribe(delegate
					{
						LogBroker.Instance.TraceDebug("Trying to updateRealm - Done");
					});
					// The scene and macro state is reset before the received sceneries are added
					// again.
					SceneAndMacro.Reset(collapsedWithChildren: true);
					// In enterprise mode every stored scene is first collected by Uid; each
					// received scenery removes its Idsce, and what is left gets IsInvalidated.
					// Example: stored A, B, C and received A, C leaves B marked invalidated.
					Dictionary<string, Scene> scenesForDelete = DataManager.IaEnterprise ? realm.All<Scene>().ToDictionary((Scene s) => s.Uid) : null;
					foreach (Comm.IPConnector.ResponseResult.SceneryResult scenery in sceneries)
					{
						if (DataManager.IaEnterprise)
						{
							scenesForDelete.Remove(scenery.Idsce);
						}
						DataManager.Instance.AddScene(scenery, scenariesRealm);
					}
					if (DataManager.IaEnterprise)
					{
						scenesForDelete.Values.ToList().ForEach(delegate(Scene s)
						{
							s.IsInvalidated = true;
						});
					}
				}
				catch (Exception e)
				{
					// Any failure in the refresh is traced and the method returns normally.
					Utils.TraceException(e, false);
				}
			}
        }

		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = Justifications.Melveto_0001)]
		private void ClearVgipHooks()
		{
			// Each hook loses this client's HooksDone handler before the list is emptied.
			foreach (VgipRegistrationHooks hook in _hooks)
			{
				hook.HooksDone -= Hooks_OnHooksDone;
			}

			_hooks.Clear();
		}

		/// <summary>
		/// Disposes the previous timer and starts one that calls CheckSipRegisterSwitch every 10
		/// seconds; the returned task is not awaited, and CheckSipRegisterSwitch catches its own
		/// exceptions.
		/// </summary>
		private void InitSipRegisterSwitchManager()
        {
            SipRegisterSubscription.TryDispose();

            var interval = Observable
                            .Interval(TimeSpan.FromSeconds(10));

            Action action = () => CheckSipRegisterSwitch();
            var sub = interval.Subscribe(_ => action());
            SipRegisterSubscription = sub;
        }

        #region VGIP REGISTER

        private async Task CheckSipRegisterSwitch()
        {
            try
            {
                // Each tick makes a new realm subscription through SubscribeToCloudState; its
                // exceptions are traced here and the timer keeps running.
                await SubscribeToCloudState().ConfigureAwait(true);
            }
            catch (Exception e)
            {
                Utils.TraceException(e);
            }
        }


        private async Task SubscribeToCloudState()
        {
            // Queues a realm subscription on the cloud functions query with OnCloudStateChanged as
            // callback, waiting until the provider returns it.
            var subscription = await RealmAsyncServiceProvider.Instance
                    .QueueSubscriptionAsync<SystemFunctionData>(Queries.GetCloudSf, OnCloudStateChanged)
                    .ConfigureAwait(true);

            // The subscription of the previous tick is disposed, so only one callback runs.
            _disposableSubscription?.Dispose();
            _disposableSubscription = subscription;

        }

        /// <summary>
        /// Ignores callbacks with an error or without a change set; for each modified index it
        /// reads that item from a list copy of the collection and, on the first one belonging to
        /// this gateway, starts SipRegisterByConnectionType once. Example: modified indices 2 and
        /// 5, where only item 5 has this Duid, give one call.
        /// </summary>
        private void OnCloudStateChanged(Realms.IRealmCollection<SystemFunctionData> sender, Realms.ChangeSet changes, Exception error)
        {
            if (error != null || changes == null) return;

            // enable Sip operations when cloudgw get connected
            var modifiedIndex = changes.NewModifiedIndices;
            if (modifiedIndex.Length != 0)
            {
                foreach (int index in modifiedIndex)
                {
                    if (sender.ToList().ElementAt(index).GatewayUid == this.Duid)
                    {
                        LogBroker.Instance.TraceDebug("ONREGISTRATION - Cloud enabled changed");
                        // The task is discarded; SipRegisterByConnectionType traces its own
                        // exceptions.
                        _ = SipRegisterByConnectionType();
                        break;
                    }
                }
            }
        }
        #endregion

        #region ONDEMAND


        /// <summary>
        /// Loads the language dictionary, registers the gateway built from stored server data with
        /// cache reads and server data writes off, one new hooks object and the cloud SIP data,
        /// adds the LoginOut VGIP handlers, registers cleanup for disconnection, then runs the same
        /// 20 second attach and discovery check as IpcOnDemandConnect.
        /// </summary>
        public async Task IpcConnectFromOndemandAttach(Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient> connectedGateways, Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient> connectingGateways, string password, Action<SFDiscoveryResponse> subAction)
		{
			await ManageRetrieveLangDictionary(GetGatewayType()).ConfigureAwait(true);

			// When no stored server data gives a gateway, the null-conditional call skips
			// Register.
			Gateway.GetGatewayFromServerData(RealmAsyncServiceProvider.Instance.GetRealmDefaultInstance(), this.Duid)?.Register
				(
					connection: Connection,
					cacheRead: false,
					writeServerData: false,
					callExtRequestsForMultipleSP: false,
					vgipRegistrationHooks: new[] { new VgipRegistrationHooks() },
					sipDataArgs: CloudGateway?.SipData
				);

			var isValidDiscovery = false;

			Connection.SubscribeVgipHandlers(VgipHandlerRegistrations.LoginOut);

			if (Connection != null)
			{
				await ManagedDisconnectFromAsync(Connection, finallyAction: async delegate
				{
					connectedGateways.Remove(this);
					connectingGateways.Remove(this);
					await RealmAsyncServiceProvider.Instance.DeleteAllSfFromGateway(Duid).ConfigureAwait(true);
				});
			}

			// Both requests run together; replies within 20 seconds are gathered and only
			// discovery replies kept.
			var discovery = (await System.Reactive.Linq.Observable.Merge<IPConnectorResponse>(OnDemandAttach(connectedGateways, connectingGateways, password), OnDemandConfDiscovery())
				.TakeUntil(Observable.Timer(TimeSpan.FromSeconds(20)))
				.ToList())
				.OfType<SFDiscoveryResponse>()
				.ToList();

			isValidDiscovery = DiscoveryHasSystemFunctions(discovery);

			if (isValidDiscovery)
			{
				subAction(discovery.FirstOrDefault());
				// Rerun with empty handlers; replies and errors are dropped, while the conf
				// discovery still saves its functions in its Do step.
				System.Reactive.Linq.Observable.Merge<IPConnectorResponse>(OnDemandAttach(connectedGateways, connectingGateways, password), OnDemandConfDiscovery()).Subscribe(_ => { }, delegate { }, delegate { });
			}
			else
			{
				await ManagedDisconnectFromAsync(Connection, finallyAction: async delegate 
				{
					connectedGateways.Remove(this);
					connectingGateways.Remove(this);
					await RealmAsyncServiceProvider.Instance.DeleteAllSfFromGateway(Duid).ConfigureAwait(true);
				});
			}
		}
		#endregion ONDEMAND

		/// <summary>
		/// Asks for English when any VGIP hooks are held, waits for the first dictionary reply, and
		/// only then records gatewayType as EndPointType.
		/// </summary>
		private async Task ManageRetrieveLangDictionary(Gateway.GatewayTypes gatewayType)
		{
			await DoRetrieveLangDictionary(enDefaultLang: _hooks.Any()).FirstAsync();

			EndPointType = gatewayType;
		}

		/// <summary>
		/// Is cloud reachable.
		/// </summary>
		/// <returns>The cloud reachable.</returns>
		private async Task<bool> IsCloudReachable()
		{
			// GetAsync completes normally for any HTTP status, so any response counts as
			// reachable; only an exception, such as no network, gives false.
			using var httpClient = new System.Net.Http.HttpClient();
			try
			{
				await httpClient.GetAsync(Comm.Backend.Endpoint.PingUrl()).ConfigureAwait(true);
				return true;
			}
			catch
			{
				return false;
			}
		}

		/// <summary>
		/// Sip register by connection type.
		/// </summary>
		/// <returns>The register by connection type.</returns>
		private async Task SipRegisterByConnectionType()
		{
			// Runs only once the realm provider reports Loaded; otherwise the call does nothing.
			try
			{
				if (RealmAsyncServiceProvider.Instance.Status == RealmProviderStatus.Loaded)
				{
					// The connection type is switched on whichever of CloudGateway and Gateway is
					// set.
					CloudGateway?.SwitchConnectionType(Duid);
					Gateway?.SwitchConnectionType(Duid);

					var server = await RealmAsyncServiceProvider.Instance.GetGateway(Duid).ConfigureAwait(true);

					// Registers through the stored server record when one exists for Duid, and
					// through CloudGateway when none does; the result is discarded.
					_ = (server == null) ? CloudGateway?.Register(ledgw: CloudGateway, connection: Connection) : server?.Register(ledgw: CloudGateway, connection: Connection);
				}
			}
			catch (Exception e)
			{
				Utils.TraceException(e, true);
			}
		}

		/// <summary>
		/// Reads the stored sipProxy preference, whose missing value defaults to empty and so gives
		/// false.
		/// </summary>
		private bool SipCloudRegistered => Xamarin.Essentials.Preferences.Get("sipProxy", string.Empty).Contains("melveto");

		/// <summary>
		/// Clean sf categories not received by attach.
		/// </summary>
		/// <param name="permissionCategories">Permission categories.</param>
		/// <param name="gwUid">Gw UID.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = Justifications.Melveto_0006)]
		private void CleanSfCategoriesNotReceivedByAttach(List<string> permissionCategories, string gwUid, bool internalDfs)
		{
			var realm = ByMeRealmProvider.GetRealm();
			try
			{
				IPConnectorProtocol.SystemFunctionCategory.Select(c => c.Value)
					// difference between all sf categories and the received ones
					.Except(permissionCategories.Union(ExcludedCategories))
					// clean this category
					.ToList().ForEach(delegate(string category)
					{
						// Every call passes the Ii8Delos type and false, whatever gateway gwUid
						// names.
						DataManager.Instance.UpdateSystemFunction(new SFDiscoveryResponse { Source = gwUid }, realm, Gateway.GatewayTypes.Ii8Delos, category, false);
					});
			}
			catch (Exception e)
			{
				// A failure is traced, and the finally block still disposes the realm.
				Utils.TraceException(e, true);
			}
			finally
			{
				realm.TryDispose();
			}
		}

		/// <summary>
		/// Callback.
		/// </summary>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = Justifications.Melveto_0001)]
		private void Hooks_OnHooksDone(object sender, RegisterHooksEventArgs e)
		{
			// Each hooks object is detached on its first report, so its next HooksDone does not
			// reach this client.
			if (sender is VgipRegistrationHooks hooks)
			{
				hooks.HooksDone -= Hooks_OnHooksDone;
			}

			LogBroker.Instance.TraceDebug($"IpcClient: Hooks Done - Success: {e.Success}");
		}

		/// <summary>
		/// Sets the plant hash.
		/// </summary>
		/// <param name="newPlantHash">New plant hash.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = Justifications.Melveto_0001)]
		private void SetPlantHash(string newPlantHash)
		{
			PlantHash = newPlantHash;

			Realm realm = ByMeRealmProvider.GetRealm();

			try
			{
				ServerData server = Queries.GetGateways(realm).FirstOrDefault(server => server.ServerUuid == Duid);
				if (server != null)
				{
					// A write transaction is needed to change the stored record; an exception here
					// is traced and the in-memory value stays updated.
					realm.Write(() => server.Serverinfo.Hash = newPlantHash);
				}
			}
			catch (Exception e)
			{
				Utils.TraceException(e, true);
			}
			finally
			{
				realm.TryDispose();
			}
		}

		/// <summary>
		/// Discovery has system functions.
		/// </summary>
		/// <returns><c>true</c>, if has system function was discoveryed, <c>false</c> otherwise.</returns>
		private static bool DiscoveryHasSystemFunctions(SFDiscoveryResponse response)
		{
			return DiscoveryHasSystemFunctions(new List<SFDiscoveryResponse> { response });
		}

		/// <summary>
		/// Discoveries the has system functions.
		/// </summary>
		/// <returns><c>true</c>, if has system functions was discoveryed, <c>false</c> otherwise.</returns>
		/// <param name="responses">Responses.</param>
		private static bool DiscoveryHasSystemFunctions(List<SFDiscoveryResponse> responses)
		{
			var result = false;
			foreach (SFDiscoveryResponse response in responses)
			{
				foreach (SFResult sfResult in response.Result)
				{
					// Example: a result with an empty Sf and no Idsf is skipped; one with Idsf set
					// and empty Sf counts.
					if (sfResult.Sf.Count <= 0 && !sfResult.Idsf.HasValue)
					{
						continue;
					}

					result = true;
					// The break leaves only the inner loop; the outer loop goes on, but result can
					// no longer return to false.
					break;
				}
			}
			return result;
		}

		/// <summary>
		/// Releases the socket only when it reports open; otherwise it only logs.
		/// </summary>
		public void Disconnect()
		{
			LogBroker.Instance.TraceDebug("DISCONNECT: trying to disconnect " + Duid);

			if (Connection?.IsOpen == true)
			{
				LogBroker.Instance.TraceDebug("DISCONNECT: connection is alive for " + Duid + ". I have to close it");

				Connection?.Release(true);
			}
			else
			{
				LogBroker.Instance.TraceDebug("DISCONNECT: connection is not valid");
			}
		}

		/// <summary>
		/// Takes this client's events off the connection, disposes the client, releases the socket,
		/// and removes Duid from both the connected and connecting lists of ConnectionSetupService.
		/// </summary>
		public void ManagedDisconnect()
		{
			LogBroker.Instance.TraceDebug("MANAGED DISCONNECT: trying to disconnect " + Duid);

			Connection?.UnsubscribeAllEvents();
			Dispose();
			Connection?.Release(true);
			ConnectionSetupService.Instance.RemoveFromConnectedGateway(Duid);
			ConnectionSetupService.Instance.RemoveFromConnectingGateway(Duid);
		}

		/// <summary>
		/// Same teardown, but removes this instance from the lists the caller passes instead of the
		/// service's own.
		/// </summary>
		public void ManagedDisconnect(Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient> connectedGateways, Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient> connectingGateways)
		{
			Connection?.UnsubscribeAllEvents();
			Dispose();
			Connection?.Release(true);
			connectedGateways.Remove(this);
			connectingGateways.Remove(this);
		}

		public bool IsConnectAndHealthy()
		{
            // Both conditions are needed: every request's established handler clears Token, so a
            // socket that reopened without a new session reports false.
            return Connection?.IsOpen == true && !string.IsNullOrEmpty(Token);
        }

		/// <summary>
		/// Cold observable: each subscription makes a new socket, stores it as Connection, waits
		/// for it to be established, sends the session request and emits at most one matching
		/// SessionResponse. A socket error or close errors the sequence, which IpcConnect sends to
		/// IpcError.
		/// </summary>
		private IObservable<SessionResponse> Session()
		{
			return Observable.Create<SessionResponse>(observer =>
			{
				var msgId = string.Empty;

				// A port learned from an attach reply replaces the gateway's port before the
				// endpoint is read.
				if (Gateway != null && SessionPort != default)
				{
					Gateway.Port = SessionPort;
				}

				var url = Gateway?.WssEndpoint;
				var ws = new WebSocketConnection(url, true, Model, Duid, false);
				// The socket the session opens is the one the client goes on with.
				Connection = ws;
				// The reply can be handed on before DoSession has returned its id: each reply waits until it is known.
				var sent = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);

				// A timeout completes the sequence with no value, so IpcConnect's completion
				// handler finds Token still null and disconnects.
				IDisposable d = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnResponse += e, e => IPConnectorBroker.Instance.OnResponse -= e)
						.Select(x => x.EventArgs as OnResponseArgs)
						.SelectMany(async e => { await sent.Task.ConfigureAwait(false); return e; })
						.Where(e => e.Response.Id == msgId && e.Response is SessionResponse)
						.Timeout(_defaultTimeout)
						.Catch<OnResponseArgs, TimeoutException>(ex =>
						 {
							 return Observable.Empty<OnResponseArgs>();
						 })
						.Do(onResponseArgs =>
						{
							// A reply whose outcome is "error" still passes on but leaves Token
							// unset.
							if (!(onResponseArgs.Response as SessionResponse).OutcomeNotificationArgs.Outcome.Equals("error"))
							{
								Token = (onResponseArgs.Response as SessionResponse).Result.FirstOrDefault()?.Token;
							}
							msgId = onResponseArgs.Response.Id;
							LogBroker.Instance.TraceDebug("IpClient - TOKEN RECEIVED for DUID: " + Duid, true);
						})
						.Select(onResponseArgs => (onResponseArgs.Response as SessionResponse))
						.Take(1)
						.Subscribe(observer);

				ws.IncomingMessage += OnIncomingMessage;
				ws.ConnectionEstablished += (sender, arg) =>
				{
					// Each establishment starts from a cleared token and id, so a reply from an
					// earlier request no longer matches.
					_resyncTimeoutDisposable?.Dispose();
					Token = null;
					msgId = string.Empty;
					// The session request goes out on the socket just opened; its reply is matched by this id.
					msgId = IPConnectorBroker.DoSession(ws, Duid, SecureCommunicationManager.GetIfSecure()).Result;
					sent.TrySetResult(true);
				};
				ws.ConnectionError += (sender, arg) =>
				{
					observer.OnError(new ByMeWebsocketException("Root nav - websocket error, Url: " + url));
				};
				ws.ConnectionDestroyed += (sender, arg) =>
				{
					observer.OnError(new ByMeWebsocketException("Rood Nav - websocket closed, Url: " + url));
				};
				ws.Open();
				// Disposing the result detaches only the broker listener; the socket itself is
				// left to the client.
				return d;
			});
		}

		/// <summary>
		/// Sends an attach on the shared connection and emits the first matching reply whose first
		/// result names a server model. A verbose outcome may change SessionPort and raise an
		/// error, and a non-success outcome errors the sequence.
		/// </summary>
		private IObservable<AttachResponse> Attach()
		{
			return Observable.Create<AttachResponse>(async observer =>
			{
				var msgId = string.Empty;

				var url = await GetUrl();
				var ws = new WebSocketConnection(url, true, Model, Duid);

				var d = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnResponse += e, e => IPConnectorBroker.Instance.OnResponse -= e)
						.Select(x => x.EventArgs as OnResponseArgs)
						.Where(e => e.Response.Id == msgId && e.Response is AttachResponse)
						.Timeout(_defaultTimeout)
						.Catch<OnResponseArgs, TimeoutException>(ex => Observable.Empty<OnResponseArgs>())
						.Do(response =>
						{
							CompletedEventArgs data = (response.Response as AttachResponse).OutcomeNotificationArgs;

							// A verbose outcome with a key other than the two listed carries a new
							// port: it is stored in SessionPort and the sequence errors with the
							// old and new ports.
							if (data.OutcomeCompletedResult is IPConnectorConstants.Verbose verbose)
							{
								if (verbose.RuntimeInformation.KEY.Equals(IPConnectorProtocol.IPConnectorConstants.KeyMissing)
									|| verbose.RuntimeInformation.KEY.Equals(IPConnectorProtocol.IPConnectorConstants.KeyCAT))
								{
									// Port not changed.
								}
								else
								{
									var GatewayPort = 30931;
									// Example: a reported port "31000" gives SessionPort 31000; a
									// text that does not parse leaves the fixed fallback.
									if (int.TryParse(verbose.RuntimeInformation.Port, out int parsedPort))
									{
										GatewayPort = parsedPort;
									}
									SessionPort = GatewayPort;
									observer.OnError(new Exception("Session Port changed. Old Port: " + Gateway?.Port + " - New Port: " + SessionPort));
								}

								LogBroker.Instance.TraceDebug("ATTACHING WITH ERROR - Verbose time: " + verbose.TimeInformation.TimeElapsed, true);

								// The reported end point type is parsed into the gateway's virtual
								// type.
								if (verbose.RuntimeInformation.EndPointType != null)
								{
									this.Gateway.DeviceVirtualType = EnumUtils.Parse<Gateway.DeviceVirtualTypes>(verbose.RuntimeInformation.EndPointType);
								}
							}

							msgId = response.Response.Id;

							// OnError does not stop this lambda, so the steps above have already
							// run by this point.
							if (!data.Outcome.Equals("success"))
							{
								observer.OnError(new Exception("Attach - " + data.Outcome + " - " + data.OperationReport.Message));
							}
						})
						.Where(response => !string.IsNullOrEmpty((response.Response as AttachResponse)?.Result.FirstOrDefault()?.Serverinfo?.Model))
						.Select(response => (response.Response as AttachResponse))
						.Take(1)
						.Subscribe(observer);

				// Clearing msgId on a new establishment means a reply to a request sent before it
				// no longer matches the filter.
				EventHandler<EventArgs> established = (sender, arg) =>
				{
					_resyncTimeoutDisposable?.Dispose();
					Token = null;
					msgId = string.Empty;
				};

				EventHandler<EventArgs> failed = (sender, arg) =>
				{
					// ErrorType is read at run time through dynamic, since the handler is typed
					// for plain EventArgs.
					observer.OnError(new Exception("Attach - " + ((dynamic)arg).ErrorType.ToString()));
				};

				EventHandler<EventArgs> destroyed = (sender, arg) =>
				{
					observer.OnError(new Exception("Attach - " + ((dynamic)arg).ErrorType.ToString()));
				};
				// Handlers go on the shared connection; the disposable returned below takes them
				// off again.
				var handlers = AddRequestHandlers(established, failed, destroyed);

				ws.Open();
				// The attach request goes out on the client's socket; its reply is matched by this id.
				msgId = await ExecAttach();
				// Once the request has ended, its handlers leave the shared connection.
				return new CompositeDisposable(d, handlers);
			});
		}

		/// <summary>
		/// Same as Attach, except that the request is sent by ExecOnDemandAttach with the given
		/// password.
		/// </summary>
		public IObservable<AttachResponse> OnDemandAttach(Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient> connectedGateway, Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient> connectingGateway, string password)
		{
			return Observable.Create<AttachResponse>(async observer =>
			{
				var msgId = string.Empty;

				var url = await GetUrl();
				var ws = new WebSocketConnection(url, true, Model, Duid);

				var d = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnResponse += e, e => IPConnectorBroker.Instance.OnResponse -= e)
						.Select(x => x.EventArgs as OnResponseArgs)
						.Where(e => e.Response.Id == msgId && e.Response is AttachResponse)
						.Timeout(_defaultTimeout)
						.Catch<OnResponseArgs, TimeoutException>(ex => Observable.Empty<OnResponseArgs>())
						.Do(Response =>
						{
							CompletedEventArgs data = (Response.Response as AttachResponse).OutcomeNotificationArgs;

							if (data.OutcomeCompletedResult is IPConnectorConstants.Verbose verbose)
							{
								if (verbose.RuntimeInformation.KEY.Equals(IPConnectorProtocol.IPConnectorConstants.KeyMissing)
									|| verbose.RuntimeInformation.KEY.Equals(IPConnectorProtocol.IPConnectorConstants.KeyCAT))
								{
									// Port not changed.
								}
								else
								{
									// Example: "31000" gives 31000 for the session port.
									var GatewayPort = 30931; //if int.Parse doesn't work the standard port will be assigned
									if (int.TryParse(verbose.RuntimeInformation.Port, out int parsedPort))
									{
										GatewayPort = parsedPort;
									}
									SessionPort = GatewayPort;
									observer.OnError(new Exception("Session Port changed. Old Port: " + Gateway?.Port + " - New Port: " + SessionPort));
								}

								LogBroker.Instance.TraceDebug("ATTACHING WITH ERROR - Verbose time: " + verbose.TimeInformation.TimeElapsed, true);

								// The parsed value becomes the gateway's virtual type only when
								// present.
								var endPointValue = verbose.RuntimeInformation.EndPointType;

								if (endPointValue != null)
								{
									this.Gateway.DeviceVirtualType = EnumUtils.Parse<Gateway.DeviceVirtualTypes>(endPointValue);
								}
							}

							msgId = Response.Response.Id;

							if (!data.Outcome.Equals("success"))
							{
								observer.OnError(new Exception("Attach - " + data.Outcome + " - " + data.OperationReport.Message));
							}
						})
						.Where(Response => !string.IsNullOrEmpty((Response.Response as AttachResponse)?.Result.FirstOrDefault()?.Serverinfo?.Model))
						.Select(Response => (Response.Response as AttachResponse))
						.Take(1)
						.Subscribe(observer);

				EventHandler<EventArgs> established = (sender, arg) =>
				{
					_resyncTimeoutDisposable?.Dispose();
					Token = null;
					msgId = string.Empty;
				};

				EventHandler<EventArgs> failed = (sender, arg) =>
				{
					observer.OnError(new Exception("Attach - " + ((dynamic)arg).ErrorType.ToString()));
				};

				EventHandler<EventArgs> destroyed = (sender, arg) =>
				{
					observer.OnError(new Exception("Attach - " + ((dynamic)arg).ErrorType.ToString()));
				};
				// Handlers go on the shared connection and are removed when the returned
				// disposable is disposed.
				var handlers = AddRequestHandlers(established, failed, destroyed);

				ws.Open();
				// The attach request, with the password given, goes out on the client's socket; its
				// reply is matched by this id.
				msgId = await ExecOnDemandAttach(password);
				// Once the request has ended, its handlers leave the shared connection.
				return new CompositeDisposable(d, handlers);
			});
		}

		/// <summary>
		/// Adds a request's handlers to the shared connection, with OnIncomingMessage; disposing the
		/// result takes them off that connection again.
		/// </summary>
		private IDisposable AddRequestHandlers(EventHandler<EventArgs> established, EventHandler<EventArgs> failed, EventHandler<EventArgs> destroyed)
		{
			// Connection is copied once, so the removal acts on the same socket even if Connection
			// is replaced later.
			var connection = Connection;
			connection.IncomingMessage += OnIncomingMessage;
			connection.ConnectionEstablished += established;
			connection.ConnectionError += failed;
			connection.ConnectionDestroyed += destroyed;
			return Disposable.Create(() =>
			{
				connection.IncomingMessage -= OnIncomingMessage;
				connection.ConnectionEstablished -= established;
				connection.ConnectionError -= failed;
				connection.ConnectionDestroyed -= destroyed;
			});
		}

		/// <summary>
		/// Prefers the backend websocket URL for Duid when the client is for a cloud gateway, uses
		/// the local gateway's endpoint otherwise, and returns an empty string when neither is set.
		/// </summary>
		private async Task<string> GetUrl()
		{
			if (CloudGateway != null)
			{
				return await Comm.Backend.Endpoint.WebSocketUrlAsync(Duid).ConfigureAwait(true);
			}
			else if (Gateway != null)
			{
				return Gateway?.WssEndpoint;
			}
			return string.Empty;
		}

		/// <summary>
		/// The type comes from the model string, cloud gateway first; with neither gateway set the
		/// result is Undefined.
		/// </summary>
		private Gateway.GatewayTypes GetGatewayType()
		{
			if (CloudGateway != null)
			{
				return Gateway.ParseGatewayType(CloudGateway.Model);
			}
			else if (Gateway != null)
			{
				return Gateway.ParseGatewayType(Gateway.Model);
			}
			return Gateway.GatewayTypes.Undefined;
		}

		/// <summary>
		/// Waits for the first attach reply, records gatewayType and compares the reply's
		/// capability with the cloud gateway's to set the cache flag.
		/// </summary>
		private async Task<string> ManageExecAttach(Gateway.GatewayTypes gatewayType)
		{
			string msgId = string.Empty;

            // When the provider is PreLoaded, the Empty never signals and the attach runs until
            // its reply; for any other status the Return signals at once, the sequence ends with
            // no reply and FirstAsync fails.
            var attachResponse = await Attach()
					.TakeUntil(RealmAsyncServiceProvider.Instance.Status == RealmProviderStatus.PreLoaded ? Observable.Empty<Unit>() : Observable.Return(Unit.Default))
					.FirstAsync();
			
			msgId = attachResponse.Id;
			EndPointType = gatewayType;

			var capability = attachResponse.Result.FirstOrDefault()?.Capability;

			// ConfDiscovery saves configuration only while this flag is true. Example: a local
			// client has no CloudGateway, so any non-null capability differs from null and sets
			// it.
			ConnectionSetupService.Instance.UpdateCache = capability != this.CloudGateway?.Capability;

			LogBroker.Instance.TraceDebug("CIGateway - Discover -> UPDATE CACHE = " + ConnectionSetupService.Instance.UpdateCache);

			return msgId;
		}

		/// <summary>
		/// Updates the lang dictionary.
		/// </summary>
		/// <param name="response">Response.</param>
		[System.Diagnostics.CodeAnalysis.SuppressMessage("Design", "CA1031:Do not catch general exception types", Justification = Justifications.Melveto_0001)]
		private void UpdateLangDictionary(RetrieveLangDictionaryResponse response)
		{
			Utils.IsMethodOnMainThread(Utils.GetCurrentMethod());
			var res = response.Result.FirstOrDefault();
			if (res != null)
			{
				if (res.Dictionary.Count == 0)
				{
					return;
				}

				DataManager.UpdateLangDictionary(Resx.Languages.CurrentLanguage.TwoLetterISOLanguageName, response.Source, res.Hash, res.Dictionary);
			}
		}

		/// <summary>
		/// Retrieves the lang dictionary.
		/// </summary>
		/// <returns>The lang dictionary.</returns>
		private IObservable<RetrieveLangDictionaryResponse> RetrieveLangDictionary(bool enDefaultLang = false)
		{
			return Observable.Create<RetrieveLangDictionaryResponse>(
					async observer => { 
					var msgId = string.Empty;
					var model = CloudGateway?.Model ?? Gateway?.Model;
					var minorSwVersion = SetMinVersionForEpic173(model);
					string langDict = enDefaultLang ? "en" : Resx.Languages.CurrentLanguage.TwoLetterISOLanguageName;

					// English is used when the threshold from SetMinVersionForEpic173 compares
					// higher or equal to the gateway's software version, or when the chosen
					// language is one IsOldLanguage flags.
					if (minorSwVersion.IsVersionHigherOrEqualThan(CloudGateway?.SoftwareVersion ?? Gateway?.SWVersion)
					    || Resx.Languages.IsOldLanguage(langDict))
					{
					    langDict = "en";
					}

					var url = await GetUrl();
					                                                
					var ws = new WebSocketConnection(url, true, Model, Duid);

					var d = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnResponse += e, e => IPConnectorBroker.Instance.OnResponse -= e)
							.Select(x => x.EventArgs as OnResponseArgs)
							.Where(e => e.Response.Id == msgId && e.Response is RetrieveLangDictionaryResponse)
							.Timeout(_defaultTimeout)
							.Catch<OnResponseArgs, TimeoutException>(ex =>
							{
								return Observable.Empty<OnResponseArgs>();
							})
							.Do(onResponseArgs =>
							{
								var x = (onResponseArgs.Response as RetrieveLangDictionaryResponse).OutcomeNotificationArgs;

								if (x != null)
								{
									// The retry is started only when neither the UI language is
									// English nor this request is already the English one, so it
									// can happen at most once per chain.
									if ((onResponseArgs.Response as RetrieveLangDictionaryResponse).Result[0].Dictionary.Count == 0)
									{
										if (Languages.CurrentLanguage.TwoLetterISOLanguageName != "en" && !enDefaultLang)
										{
											LogBroker.Instance.TraceDebug("Try to load default language", true);
											// The English request runs on its own; this reply
											// still goes on to UpdateLangDictionary, which ignores
											// its empty dictionary.
											RetrieveLangDictionary(true).FirstAsync().SubscribeToObservableAwaiter();
										}
									}

									UpdateLangDictionary((onResponseArgs.Response as RetrieveLangDictionaryResponse));
								}
								else
								{
									// A reply without outcome data is still passed on; its id is
									// stored as msgId.
									LogBroker.Instance.TraceDebug("Incachtung: x is null. This response will be bypassed!", true);
									msgId = onResponseArgs.Response.Id;
								}
							})
							.Select(onResponseArgs => (onResponseArgs.Response as RetrieveLangDictionaryResponse))
							.Take(1)
							.Subscribe(observer);
					// Clears the token and id like the other requests, and also adds
					// OnIncomingMessage to the current Connection.
					EventHandler<EventArgs> established = (sender, arg) =>
					{
						if(Connection != null)
						{
							// Each re-establishment while the request runs adds the IncomingMessage
							// handler again.
							Connection.IncomingMessage += OnIncomingMessage;
						}
						_resyncTimeoutDisposable?.Dispose();
						Token = null;
						msgId = string.Empty;
					};
					EventHandler<EventArgs> failed = (sender, arg) =>
					{
						observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
					};
					EventHandler<EventArgs> destroyed = (sender, arg) =>
					{
						observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
					};
					var handlers = AddRequestHandlers(established, failed, destroyed);

					ws.Open();
					// Once the request has ended, its handlers leave the shared connection.
					return new CompositeDisposable(d, handlers);
				}
			);
		}
        private string SetCurrentLang()
        {
            // Uses the same threshold and old-language rule as RetrieveLangDictionary, but never
            // reads a hooks flag.
            string langDict = Resx.Languages.CurrentLanguage.TwoLetterISOLanguageName;

            string minorSwVersion = SetMinVersionForEpic173(CloudGateway?.Model ?? Gateway?.Model);

            // The same threshold test as the dictionary request: "en" when it holds, and the
            // current language otherwise.
            if (minorSwVersion.IsVersionHigherOrEqualThan(CloudGateway?.SoftwareVersion ?? Gateway?.SWVersion)
                || Resx.Languages.IsOldLanguage(langDict))
            {
                return "en";
            }

            return langDict;
        }

        /// <summary>
        /// Sets the name of the minimum version for epic173.
        /// </summary>
        /// <returns>The minimum version for epic173 name.</returns>
        /// <param name="gatewayModel">Gateway model.</param>
        private string SetMinVersionForEpic173(string gatewayModel)
        {
            // Example: Ii8Delos and Ii8Epic both give "1.7"; any type not listed, Undefined
            // included, gives "0.0.0".
            Gateway.GatewayTypes gatewayType = Gateway.ParseGatewayType(gatewayModel);

            switch (gatewayType)
            {
                case Gateway.GatewayTypes.Hac3Rb:
                    return "1.1";

                case Gateway.GatewayTypes.Hac3Km:
                    return "1.8.3";

                case Gateway.GatewayTypes.Ii8Delos:
				case Gateway.GatewayTypes.Ii8Epic:
					return "1.7";

				case Gateway.GatewayTypes.Delos3:
					return "1.10";

				default:
                    {
                        return "0.0.0";
                    }
            }
        }

		/// <summary>
		/// Discovers the tree SF.
		/// </summary>
		/// <returns>The tree S.</returns>
		/// <param name="gatewayType">Gateway type.</param>
		private IObservable<SFDiscoveryResponse> InfoDiscovery(Gateway.GatewayTypes gatewayType)
		{
			return Observable.Create<SFDiscoveryResponse>(
					async observer =>
					{
						var msgId = string.Empty;
						var url = await GetUrl();
						WebSocketConnection ws = new WebSocketConnection(url, true, Model, Duid);

						var d = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnResponse += e, e => IPConnectorBroker.Instance.OnResponse -= e)
								.Select(x => x.EventArgs as OnResponseArgs)
								.Where(e => e.Response.Id == msgId && e.Response is SFDiscoveryResponse)
								.Timeout(_defaultTimeout)
								.Catch<OnResponseArgs, TimeoutException>(ex =>
								{
									return Observable.Empty<OnResponseArgs>();
								})
								.Do(response =>
								{
									LogBroker.Instance.TraceDebug("RESPONSE msg=" + response.Response.Id, true);

									msgId = response.Response.Id;
								})
								.Select(response => response.Response as SFDiscoveryResponse)
								.Take(1)
								.Subscribe(observer);

						EventHandler<EventArgs> established = (sender, arg) =>
						{
							_resyncTimeoutDisposable?.Dispose();
							Token = null;
							msgId = string.Empty;
						};
						EventHandler<EventArgs> failed = (sender, arg) =>
						{
							observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
						};
						EventHandler<EventArgs> destroyed = (sender, arg) =>
						{
							observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
						};
						var handlers = AddRequestHandlers(established, failed, destroyed);

						// The request carries the session token set just below; it is sent on
						// Connection and its reply comes back through the broker event.
						SFDiscoveryRequest request = new SFDiscoveryRequest()
						{
							Category = "TreeInformation",
							Action = "Retrieve",
							Object = "PersonalInformation"
						};

						request.Token = Token;

						ws.Open();
						Connection.SendMessage(request);
						// Once the request has ended, its handlers leave the shared connection.
						return new CompositeDisposable(d, handlers);
					});
		}
        
        /// <summary>
        /// Confs the discovery.
        /// </summary>
        /// <returns>The discovery.</returns>
        /// <param name="gatewayType">Gateway type.</param>
        private IObservable<SFDiscoveryResponse> ConfDiscovery(Gateway.GatewayTypes gatewayType, bool deleteSfs = false)
        {
            return Observable.Create<SFDiscoveryResponse>(
                    async observer =>
                    {
                        var msgId = string.Empty;

						var url = await GetUrl();
                        var ws = new WebSocketConnection(url, true, Model, Duid);


                        var d = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnResponse += e, e => IPConnectorBroker.Instance.OnResponse -= e)
                                .Select(x => x.EventArgs as OnResponseArgs)
                                .Where(e => e.Response.Id == msgId 
                                       && (e.Response is SFDiscoveryResponse)
                                       && (e.Response as SFDiscoveryResponse)?.OutcomeNotificationArgs?.OutcomeArgs.Message == "ConfDiscovery")
                                .Timeout(_defaultTimeout)
                                .Catch<OnResponseArgs, TimeoutException>(ex =>
                                {
                                    return Observable.Empty<OnResponseArgs>();
                                })
                                .Do(response =>
                                {
                                    var data = (response.Response as SFDiscoveryResponse).OutcomeNotificationArgs;

									// An error field takes precedence over the outcome text;
									// either way OnError does not end this lambda, so the result
									// check below still runs.
									if (response.OutcomeArgs.Error != null)
									{
										observer.OnError(new Exception("ConfDiscovery - " + response.OutcomeArgs.Error.ErrorType + " - " + data.OperationReport.Message));
									}
									else
									{
										if (!data.Outcome.Equals("success"))
										{
											observer.OnError(new Exception("ConfDiscovery - " + data.Outcome + " - " + data.OperationReport.Message));
										}
									}


                                    if ((response.Response as SFDiscoveryResponse).Result.Count > 0)
                                    {
                                        if (ConnectionSetupService.Instance.UpdateCache)
                                        {
											// deleteSfs is handed on to SaveSystemFunctions with
											// the category.
											SaveSystemFunctions(response.Response as SFDiscoveryResponse, gatewayType,
													IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_GW_CONF],
													deleteSfs);
                                        }
                                    }
                                    else
                                    {
                                        observer.OnError(new Exception("ConfDiscovery - No conf returned"));
                                    }

                                    msgId = response.Response.Id;

                                })
                                .Take(1)
                                .Select(response => response.Response as SFDiscoveryResponse)
                                .Subscribe(observer);

                        EventHandler<EventArgs> established = (sender, arg) =>
                        {
                            _resyncTimeoutDisposable?.Dispose();
                            Token = null;
                            msgId = string.Empty;
                        };
                        EventHandler<EventArgs> failed = (sender, arg) =>
                        {
                            observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
                        };
                        EventHandler<EventArgs> destroyed = (sender, arg) =>
                        {
                            observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
                        };
                        var handlers = AddRequestHandlers(established, failed, destroyed);

                        SFDiscoveryRequest request = new SFDiscoveryRequest()
                        {
                            Category = IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_GW_CONF],
                            Action = "Retrieve",
                            Intent = "Discovery"

                        };

                        request.Token = Token;

                        ws.Open();
                        Connection.SendMessage(request);
                        // Once the request has ended, its handlers leave the shared connection.
                        return new CompositeDisposable(d, handlers);
                    });
        }
        
        /// <summary>
        /// Like ConfDiscovery, but the request names the SYSTEMPROTOCOL category, the returned
        /// functions are saved under the configuration category with EndPointType, and UpdateCache
        /// is not checked.
        /// </summary>
        private IObservable<SFDiscoveryResponse> OnDemandConfDiscovery()
        {
            return Observable.Create<SFDiscoveryResponse>(
                    async observer =>
                    {
                        var msgId = string.Empty;
						var url = await GetUrl();
                        WebSocketConnection ws = new WebSocketConnection(url, true, Model, Duid);


                        var d = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnResponse += e, e => IPConnectorBroker.Instance.OnResponse -= e)
                                .Select(x => x.EventArgs as OnResponseArgs)
                                .Where(e => e.Response.Id == msgId 
                                       && (e.Response is SFDiscoveryResponse)
                                       && (e.Response as SFDiscoveryResponse)?.OutcomeNotificationArgs?.OutcomeArgs.Message == "ConfDiscovery")
                                .Timeout(_defaultTimeout)
                                .Catch<OnResponseArgs, TimeoutException>(ex =>
                                {
                                    return Observable.Empty<OnResponseArgs>();
                                })
                                .Do(response =>
                                {
                                    var data = (response.Response as SFDiscoveryResponse).OutcomeNotificationArgs;

									// A reply with an error field returns early: nothing is saved
									// and no error is raised, yet the reply still passes Take and
									// is emitted.
									if (response.OutcomeArgs.Error != null)
									{
										return;
									}
									else
									{
										if (!data.Outcome.Equals("success"))
										{
											observer.OnError(new Exception("ConfDiscovery - " + data.Outcome + " - " + data.OperationReport.Message));
										}
									}

                                    var discoveryResponse = response.Response as SFDiscoveryResponse;
                                    if (discoveryResponse.Result.Count > 0)
                                    {
                                        SaveSystemFunctions(discoveryResponse, EndPointType, IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_GW_CONF]);
                                    }
                                    else
                                    {
                                        observer.OnError(new Exception("ConfDiscovery - No conf returned"));
                                    }

                                    msgId = response.Response.Id;

                                })
                                .Take(1)
                                .Select(response => response.Response as SFDiscoveryResponse)
                                .Subscribe(observer);

                        EventHandler<EventArgs> established = (sender, arg) =>
                        {
                            _resyncTimeoutDisposable?.Dispose();
                            Token = null;
                            msgId = string.Empty;
                        };
                        EventHandler<EventArgs> failed = (sender, arg) =>
                        {
                            observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
                        };
                        EventHandler<EventArgs> destroyed = (sender, arg) =>
                        {
                            observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
                        };
                        var handlers = AddRequestHandlers(established, failed, destroyed);

                        SFDiscoveryRequest request = new SFDiscoveryRequest()
                        {
                            Category = IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SYSTEMPROTOCOL],
                            Action = "Retrieve",
                            Intent = "Discovery"

                        };

                        request.Token = Token;

                        ws.Open();
                        Connection.SendMessage(request);
                        // Once the request has ended, its handlers leave the shared connection.
                        return new CompositeDisposable(d, handlers);
                    });
        }


		/// <summary>
		/// Discovers the ambients.
		/// </summary>
		/// <returns>The ambient discovery.</returns>
		/// <param name="gatewayType">Gateway type.</param>
		private IObservable<AmbientDiscoveryResponse> AmbientDiscovery(Gateway.GatewayTypes gatewayType)
		{
			return Observable.Create<AmbientDiscoveryResponse>(
					async observer =>
					{
						var msgId = string.Empty;

						var url = await GetUrl();
						var ws = new WebSocketConnection(url, true, Model, Duid);


						var d = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnResponse += e, e => IPConnectorBroker.Instance.OnResponse -= e)
								.Select(x => x.EventArgs as OnResponseArgs)
								.Where(e => e.Response.Id == msgId && e.Response is AmbientDiscoveryResponse)
								.Timeout(_defaultTimeout)
								.Catch<OnResponseArgs, TimeoutException>(ex =>
								{
									return Observable.Empty<OnResponseArgs>();
								})
								.Do(response =>
								{
									if ((response.Response as AmbientDiscoveryResponse).Result.Count > 0)
									{
										SaveAmbients(response.Response as AmbientDiscoveryResponse, EndPointType);
									}
									else
									{
										observer.OnError(new Exception("AmbientDiscovery - No Ambient returned"));
									}

									msgId = response.Response.Id;

								})
								.Take(1)
								.Select(response => response.Response as AmbientDiscoveryResponse)
								.Subscribe(observer);

						EventHandler<EventArgs> established = (sender, arg) =>
						{
							_resyncTimeoutDisposable?.Dispose();
							Token = null;
							msgId = string.Empty;
						};
						EventHandler<EventArgs> failed = (sender, arg) =>
						{
							observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
						};
						EventHandler<EventArgs> destroyed = (sender, arg) =>
						{
							observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
						};
						var handlers = AddRequestHandlers(established, failed, destroyed);

						AmbientDiscoveryRequest request = new AmbientDiscoveryRequest()
						{
							OperationName = "Retrieve",
							OperationObject = "Object"
						};

						request.Token = Token;

						ws.Open();
						Connection.SendMessage(request);
						// Once the request has ended, its handlers leave the shared connection.
						return new CompositeDisposable(d, handlers);
					});
		}

		/// <summary>
		/// Discovers the tree SF.
		/// </summary>
		/// <returns>The tree S.</returns>
		/// <param name="gatewayType">Gateway type.</param>
		/// <param name="sfCategory">Sf category.</param>
		private IObservable<SFDiscoveryResponse> SfDiscovery(Gateway.GatewayTypes gatewayType, string sfCategory, bool deleteSfs = false)
        {
            return Observable.Create<SFDiscoveryResponse>(
                    async observer =>
                    {
                        var msgId = string.Empty;

						var url = await GetUrl();
                        var ws = new WebSocketConnection(url, true, Model, Duid);


                        var d = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnResponse += e, e => IPConnectorBroker.Instance.OnResponse -= e)
                                .Select(x => x.EventArgs as OnResponseArgs)
                                .Where(e => e.Response.Id == msgId 
                                       && (e.Response is SFDiscoveryResponse) 
                                       && !(e.Response as SFDiscoveryResponse).OutcomeNotificationArgs.OutcomeArgs.Message.Equals("ConfDiscovery"))
                                .Timeout(_defaultTimeout)
                                .Catch<OnResponseArgs, TimeoutException>(ex =>
                                {
                                    return Observable.Empty<OnResponseArgs>();
                                })
                                .Do(response =>
                                {
                                    var data = (response.Response as SFDiscoveryResponse).OutcomeNotificationArgs;

									if (response.OutcomeArgs.Error != null)
									{
										observer.OnError(new Exception("SFDiscovery " + sfCategory + " - " + response.OutcomeArgs.Error.ErrorType + " - " + data.OperationReport.Message));
									}
									else
									{
										if (!data.OutcomeArgs.Outcome.Equals("success"))
										{
											observer.OnError(new Exception("SFDiscovery " + sfCategory + " - " + data.OutcomeArgs.OutcomeValue + " - " + data.OperationReport.Message));
										}
									}

                                    if ((response.Response as SFDiscoveryResponse).Result.Count > 0)
                                    {
                                        SaveSystemFunctions(response.Response as SFDiscoveryResponse,
                                                                                  gatewayType,
                                                                                  sfCategory,
                                                                                  deleteSfs);
                                    }

                                   

                                    msgId = response.Response.Id;

									// Example: outcome "Success" matches "success" ignoring case,
									// so the marker gets Id "24"; any outcome outside the three
									// listed gives "0".
									var outcome = ((SFDiscoveryResponse)response.Response).OutcomeNotificationArgs.Outcome;
                                    bool end = outcome.Equals("success", StringComparison.OrdinalIgnoreCase)
                                              || outcome.Equals("unrecognised", StringComparison.OrdinalIgnoreCase)
                                              || outcome.Equals("notSupported", StringComparison.OrdinalIgnoreCase);
                                    // OnNext hands the marker straight to the subscriber, outside
                                    // the Where and Take below, which pass a gateway reply only
                                    // when its own id is "24".
                                    observer.OnNext(new SFDiscoveryResponse { Id = end ? "24" : "0" });
                                })
                                .Where(o => o.Response.Id == "24")  // Fine invio messaggio di discovery
                                .Take(1)
                                .Select(response => response.Response as SFDiscoveryResponse)
                                .Subscribe(observer);

                        EventHandler<EventArgs> established = (sender, arg) =>
                        {
                            _resyncTimeoutDisposable?.Dispose();
                            Token = null;
                            msgId = string.Empty;
                        };
                        EventHandler<EventArgs> failed = (sender, arg) =>
                        {
                            observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
                        };
                        EventHandler<EventArgs> destroyed = (sender, arg) =>
                        {
                            observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
                        };
                        var handlers = AddRequestHandlers(established, failed, destroyed);

                        SFDiscoveryRequest request = new SFDiscoveryRequest()
                        {
                            Category = sfCategory,
                            Action = "Retrieve"

                        };

                        request.Token = Token;

                        ws.Open();
                        Connection.SendMessage(request);
                        // Once the request has ended, its handlers leave the shared connection.
                        return new CompositeDisposable(d, handlers);
                    });
        }


		/// <summary>
		/// Like SfDiscovery for the SF_GW_SAI category, without checks of error or outcome; results
		/// are saved with that category only on a first connection, and with a null category
		/// otherwise.
		/// </summary>
		private IObservable<SFDiscoveryResponse> ByAlarmSfDiscovery(Gateway.GatewayTypes gatewayTypes, bool isFirstConnection)
		{
			return Observable.Create<SFDiscoveryResponse>(
					async observer =>
					{
						var msgId = string.Empty;

						var url = await GetUrl();
						var ws = new WebSocketConnection(url, true, Model, Duid);


						var d = Observable.FromEventPattern<EventArgs>(e => IPConnectorBroker.Instance.OnResponse += e, e => IPConnectorBroker.Instance.OnResponse -= e)
								.Select(x => x.EventArgs as OnResponseArgs)
								.Where(e => e.Response.Id == msgId
									   && (e.Response is SFDiscoveryResponse)
									   && !(e.Response as SFDiscoveryResponse).OutcomeNotificationArgs.OutcomeArgs.Message.Equals("ConfDiscovery"))
								.Timeout(_defaultTimeout)
								.Catch<OnResponseArgs, TimeoutException>(ex =>
								{
									return Observable.Empty<OnResponseArgs>();
								})
								.Do(response =>
								{
									if ((response.Response as SFDiscoveryResponse).Result.Count > 0)
									{
										// Example: isFirstConnection false passes null as the
										// category to SaveSystemFunctions.
										SaveSystemFunctions((response.Response as SFDiscoveryResponse), gatewayTypes, isFirstConnection ? IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_GW_SAI] : null);
									}

									msgId = response.Response.Id;

									var outcome = ((SFDiscoveryResponse)response.Response).OutcomeNotificationArgs.Outcome;
									var end = outcome.Equals("success", StringComparison.OrdinalIgnoreCase)
											   || outcome.Equals("unrecognised", StringComparison.OrdinalIgnoreCase)
											   || outcome.Equals("notSupported", StringComparison.OrdinalIgnoreCase);
									// The same end marker as SfDiscovery, sent straight to the
									// subscriber.
									observer.OnNext(new SFDiscoveryResponse { Id = end ? "24" : "0" });
								})
								.Where(o => o.Response.Id == "24")  // Fine invio messaggio di discovery
								.Take(1)
								.Select(response => response.Response as SFDiscoveryResponse)
								.Subscribe(observer);

						EventHandler<EventArgs> established = (sender, arg) =>
						{
							_resyncTimeoutDisposable?.Dispose();
							Token = null;
							msgId = string.Empty;
						};
						EventHandler<EventArgs> failed = (sender, arg) =>
						{
							observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
						};
						EventHandler<EventArgs> destroyed = (sender, arg) =>
						{
							observer.OnError(new Exception(((dynamic)arg).ErrorType.ToString()));
						};
						var handlers = AddRequestHandlers(established, failed, destroyed);

						SFDiscoveryRequest request = new SFDiscoveryRequest()
						{
							Category = IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.SF_GW_SAI],
							Action = "Retrieve"

						};

						request.Token = Token;

						ws.Open();
						Connection.SendMessage(request);
						// Once the request has ended, its handlers leave the shared connection.
						return new CompositeDisposable(d, handlers);
					});
		}
	}
}
