/*
 * Handles SIP registration, gateway error reporting and the expire protocol for one gateway
 * client. SipRegister builds registration data from the realm, including door-lock addresses
 * gathered from plates on Vdes gateways, and passes it to RegisterVideoGateway; without SIP data
 * it unregisters instead. The change-status and expire streams are held in ChangeStatusSub and
 * ExpireSub, each replaced with Disposable.Empty after disposal so it can be disposed again
 * safely. An expire request disposes the client, records the reason, then either deletes the
 * gateway's data or schedules a reconnection through a timer held in
 * _posponeReconnectionTimerDisposable.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.NavigationManager;
using Comm;
using Comm.Common;
using static Comm.Common.GwxBroker;
using Comm.IPConnector;
using Comm.IPConnector.Request;
using Comm.IPConnector.ResponseResult;
using Comm.Log;
using Comm.Model;
using Comm.Websocket;
using Newtonsoft.Json;
using Xamarin.Essentials;
using Xamarin.Forms;
using System.Reactive;
using ByMeLib.Connections;
using ByMeLib.Models;
using System.Reactive.Disposables;
using System.Reactive.Subjects;
using System.Reactive.Linq;
using Comm.SIP;
using ByMeLib.LedNotification;

namespace ByMeLib.Connections
{
    public sealed partial class IpcClient : IDisposable
    {
        /// <summary>
        /// The cloudConnection argument only picks the domain and proxy pair; IsCloudConnection in
        /// the event args comes from Connection instead. Any exception is logged by the catch and
        /// swallowed, so a failed registration is not retried here.
        /// </summary>
        private void SipRegister(bool cloudConnection = false)
        {
            try
            {
                // A null SipData or a null Sipid both take the unregister branch below.
                if (SipData?.Sipid != null)
                {
                    var domain = SipData.Cdomain;
                    var proxy = SipData.Cproxy;

                    // Cloud calls use Cdomain/Cproxy; local calls use Domain/Proxy.
                    if (!cloudConnection)
                    {
                        domain = SipData.Domain;
                        proxy = SipData.Proxy;
                    }

                    LogBroker.Instance.TraceDebug($"Register SIP: proxy - {proxy} : cloud - {cloudConnection}");

                    if (RegisterVideoGateway != null)
                    {
                        Realms.Realm realm = Database.ByMeRealmProvider.GetRealm();

                        // Get Magic Apartment address sip
                        IList<StateSFData> states = (Queries.GetVideoDoorEntrySystem(realm).FirstOrDefault().ToUnmanaged() as SystemFunctionData)?.States;
                        // Each value is null when the video door entry system or the matching
                        // state is absent; the null is passed through unchanged in the event args.
                        string sipAddressPicg = states?.FirstOrDefault(sfe => sfe.Sfetype == "SFE_Sip_Address_Picg")?.Value;
                        string sipAddressMagicApt = states?.FirstOrDefault(sfe => sfe.Sfetype == "SFE_Sip_Address_MagicApt")?.Value;
                        string sipDoorLockMsgBody = states?.FirstOrDefault(sfe => sfe.Sfetype == "SFE_Sip_DoorLock_MsgBody")?.Value;

                        // Only Vdes gateways replace the Picg address and door-lock body with
                        // per-plate maps built from the plates' door-lock actuators.
                        if (EndPointType == Gateway.GatewayTypes.Vdes)
                        {
                            var sipAddresses = new Dictionary<string, string>();
                            var sipMsgBodies = new Dictionary<string, string>();

                            // Plates
                            List<SfDataVideoEntryphone> plates = Queries.GetVideoentryphonePlates(realm).AsEnumerable().Select(v => v.ToUnmanaged() as SfDataVideoEntryphone).ToList();
                            foreach (var plate in plates)
                            {
                                string actuatorId = plate.Idsf.ToString();
                                
                                // Plates whose SFE_State_DoorLock value is missing or not an
                                // integer are skipped.
                                if (int.TryParse(plate.States?.FirstOrDefault(st => st.Sfetype == "SFE_State_DoorLock")?.Value, out int idActuator))
                                {
                                    // Get actuator address and relative msg message
                                    List<SystemFunctionData> actuators = Queries.GetActuatorAccessSip(realm).AsEnumerable().Select(v => v.ToUnmanaged() as SystemFunctionData).ToList();
                                    SystemFunctionData actuator = actuators.FirstOrDefault(sf => sf.Idsf == idActuator);
                                    if (actuator != null)
                                    {
                                        string address = actuator.States?.FirstOrDefault(sfe => sfe.Sfetype == "SFE_Sip_Address")?.Value;
                                        string msg = actuator.States?.FirstOrDefault(sfe => sfe.Sfetype == "SFE_State_MsgBody")?.Value;
                                        if (address != null && msg != null)
                                        {
                                            // Both maps are keyed by the plate Idsf, so a repeated
                                            // plate Idsf makes Add throw and the outer catch ends
                                            // the whole registration. Example: plate 12 with
                                            // door-lock value "7" and actuator 7 having both
                                            // states gives the entry "12" in each map.
                                            sipAddresses.Add(actuatorId, address);
                                            sipMsgBodies.Add(actuatorId, msg);
                                        }
                                    }

                                    actuators.TryDispose();
                                }
                            }
                            plates.TryDispose();

                            // Entries are added to both maps together, so either both are empty or
                            // both are filled; when empty the values read from the video door
                            // entry system stay.
                            if (sipAddresses.Count > 0 && sipMsgBodies.Count > 0)
                            {
                                sipAddressPicg = JsonConvert.SerializeObject(sipAddresses);
                                sipDoorLockMsgBody = JsonConvert.SerializeObject(sipMsgBodies);
                            }
                        }
                        realm.TryDispose();

                        // Previous password and proxy are read from preferences to decide
                        // ShouldUnregister; this file never writes them.
                        string oldPassword = Preferences.Get("sipPassword", string.Empty);
                        string oldProxy = Preferences.Get("sipProxy", string.Empty);
                        
                        // Send action
                        RegisterVideoGateway.Invoke(new RegisterVideoGatewayEventArgs
                        {
                            Sipid = SipData.Sipid,
                            Domain = domain,
                            SerialNumber = Info.DeviceSerial,
                            Proxy = proxy,
                            IsCloudConnection = Connection.IsCloudConnection,
                            SipDeviceName = SipData.Devicename,
                            Password = SipData.Pwd,
                            GatewayType = EndPointType,
                            SipAddressPicg = sipAddressPicg,
                            SipAddressMagicApt = sipAddressMagicApt,
                            SipDoorLockMsgBody = sipDoorLockMsgBody,
                            ShouldUnregister = (!string.IsNullOrEmpty(oldPassword) && oldPassword != SipData.Pwd) || (!Connection.IsCloudConnection && !string.IsNullOrEmpty(oldProxy) && oldProxy != proxy),
                        });
                        // The device name is set only after the registration action has been
                        // invoked.
                        Constants.VG2FHelper.SetSipDeviceName(SipData.Devicename, null);
                    }
                    else
                    {
                        LogBroker.Instance.TraceError($"The {nameof(RegisterVideoGateway)} action is null");
                    }
                }
                else
                {
                    // Without SIP data the device name is removed only if an address is present,
                    // but the engine is unregistered every time.
                    if (VG2FHelper.HasSipAddress)
                    {
                        VG2FHelper.RemoveSipDeviceName();
                        LogBroker.Instance.TraceDebug("SipRegister: removeSip");
                    }
                    LogBroker.Instance.TraceDebug("Unregister SIP");
                    DependencyService.Get<IDratazaManager>().GetDratazaEngine().Unregister();
                    // On Mts devices the video message, missed call and text message LED events
                    // are cleared after unregistering.
                    if (Constants.UIMeasure.DeviceType.IsMts())
                    {
                        LedNotificationManager.Instance.UpdateEventNotification("New_Video_Message", "False");
                        LedNotificationManager.Instance.UpdateEventNotification("New_Missed_Call", "False");
                        LedNotificationManager.Instance.UpdateEventNotification("New_Text_Message", "False");
                    }
                }
            }
            catch (Exception x)
            {
                x.TraceException();
            }
        }

        #region Error handling

        /// <summary>
        /// Only ByMeIpcErrorException raises IpConnectorError, with its Error cast to ErrorCodes,
        /// and only ByMeWebsocketException raises WebSocketError; timeouts and all other exceptions
        /// are only logged. Both events are raised with a null sender.
        /// </summary>
        private void IpcError(Exception exc)
        {
            switch(exc)
            {
                case ByMeIpcErrorException error:
                    LogBroker.Instance.TraceWarning($"Source: {Duid}, {error.Message}");
                    IpConnectorError?.Invoke(null, new IpConnectorErrorArgs(Duid, (ErrorCodes)error.Error));
                    break;

                case ByMeIpcTimeoutException timeout:
                    LogBroker.Instance.TraceWarning($"Source: {Duid}, {timeout.Message}");
                    break;

                case ByMeWebsocketException websocket:
                    LogBroker.Instance.TraceWarning($"Source: {Duid}, {websocket.Message}");
                    WebSocketError?.Invoke(null, new EventArgsCompleted($"WebSocket error, Duid {Duid}", true, Duid));
                    break;

                default:
                    LogBroker.Instance.TraceWarning($"Source: {Duid}, {exc}");
                    break;
            }
        }

        #endregion

        #region Subscription

        private void DisposeStreamSubscription()
        {
            // TryDispose's result only picks the log text; the field is reset either way so a
            // later call disposes a no-op.
            LogBroker.Instance.TraceDebug(StreamSub.TryDispose() ? $"StreamSubscription Disposed for {Duid}" : $"StreamSubscription NOT Disposed for {Duid}");
            StreamSub = Disposable.Empty;
        }

        private void RegisterChangeStatusReceiver()
        {
            // Disposing the previous subscription first keeps only one handler per client, so a
            // request is never applied twice.
            UnregisterChangeStatusReceiver();
            LogBroker.Instance.TraceDebug($"Register ChangeStatus for {Duid}");
            // The subscription is replaced on each call, so there is at most one. On a stream
            // error it subscribes again while there is a connection to listen to (without one,
            // subscribing fails at once and would recurse until the stack overflows).
            ChangeStatusSub = ChangeStatusReceiver().Subscribe(changeStatusRequest =>
            {
                if (changeStatusRequest != null)
                {
                    LogBroker.Instance.TraceDebug($"ChangeStatusRequest MsgId: {changeStatusRequest.Msgid} managed");
                    // The system function is updated before any response is sent, whether or not a
                    // response is required.
                    DataManager.UpdateSystemFunction(changeStatusRequest);
                    LogBroker.Instance.TraceDebug($"ChangeStatusRequest MsgId: {changeStatusRequest.Msgid}. SystemFunction Updated");
                    // A response is sent only when the request has at least one param and the
                    // first one has Requiredresp set; the reply always carries result code 0 and
                    // echoes the request Msgid.
                    if (Connection != null && changeStatusRequest.Params.Count > 0 && changeStatusRequest.Params[0].Requiredresp)
                    {
                        if (Connection != null)
                        {
                            IPConnectorBroker.Instance.DoChangeStatusResponse(Connection, Duid, Token, 0, changeStatusRequest.Msgid);
                        }
                        else
                        {
                            LogBroker.Instance.TraceWarning($"I can't send ChangeStatusResponse MsgId:{changeStatusRequest.Msgid}. Gateway {Duid} is not connected.");
                        }
                    }
                    else
                    {
                        LogBroker.Instance.TraceWarning($"ChangeStatus MsgId: {changeStatusRequest.Msgid} doesn't require response");
                    }
                }
                else
                {
                    LogBroker.Instance.TraceWarning("ChangeStatusRequest is null");
                }
            }, ex =>
            {
                ex.TraceException();
                if (Connection != null)
                    RegisterChangeStatusReceiver();
            });
        }

        private void UnregisterChangeStatusReceiver()
        {
            LogBroker.Instance.TraceDebug(ChangeStatusSub.TryDispose() ? $"ChangeStatusReceiver unregistered for {Duid}" : $"ChangeStatusReceiver NOT unregistered for {Duid}");
            ChangeStatusSub = Disposable.Empty;
        }

        /// <summary>
        /// Like the change-status stream, the old subscription is disposed first, but here a stream
        /// error is only logged and no new subscription is made.
        /// </summary>
        private void RegisterExpireStatusReceiver()
        {
            UnregisterExpireStatusReceiver();
            ExpireSub = ExpireReceiver().Subscribe(request =>
            {
                LogBroker.Instance.TraceDebug($"ExpireRequest MsgId: {request.Msgid} managed");
                // Event subscriptions are dropped and the client is disposed before ExecExpire
                // runs; ExecExpire then still reads Duid, Token, Model and Connection.
                Connection?.UnsubscribeAllEvents();
                Dispose();
                ExecExpire(request);
            },
            ex => ex.TraceException());
        }
        
        /// <summary>
        /// Args must hold at least one entry, since its reason and value are read by index without
        /// a check; Params may be null or empty, in which case no response is sent.
        /// </summary>
        private void ExecExpire(ExpireGatewayRequest expireRequest)
        {
            //send expire response only if connection is still healthy.
            if (expireRequest.Params?.Count > 0 && expireRequest.Params[0].Requiredresp && IsConnectAndHealthy())
            {
                IPConnectorBroker.Instance.DoExpireResponse(Connection, Duid, Token, 0);
            }

            var reason = expireRequest.Args[0].reason;
            var expireTime = expireRequest.Args[0].value;
            
            LogBroker.Instance.TraceDebug($"Exec expire on {Duid} with reason = {reason}");

            LogBroker.Instance.TraceDebug("ExpireStorage: add expire value");
            // The (Duid, reason) pair is stored for every expire, before any navigation or
            // reconnection.
            ConnectionSetupService.Instance.ExpireReasonStorage.Add((Duid, reason));

            // Vdec and Vdes gateways also notify OnExpireVideoGateway for every reason, posted to
            // the main thread so the handler runs there.
            if (Gateway.ParseGatewayType(Model) == Gateway.GatewayTypes.Vdec || Gateway.ParseGatewayType(Model) == Gateway.GatewayTypes.Vdes)
            {
                if (ConnectionSetupService.Instance.OnExpireVideoGateway != null)
                {
                    MainThread.BeginInvokeOnMainThread(() =>
                    {
                        ConnectionSetupService.Instance.OnExpireVideoGateway.Invoke(reason);
                    });
                }
            }
            
            // Reasons 1, 2, 3, 5, 6, 7 and 10 reconnect and return home unless a download is in
            // progress; 8 and 9 reconnect without navigation; 4 deletes the gateway; any other
            // value only has the storage and video notification done above.
            switch (reason)
            {
                case 1:
                case 2:
                case 3:
                case 5:
                case 6:
                case 7:
                case 10:
                    ReconnectAfterExpire(Duid, expireTime, backToHome : !DownloadInProgress, reason);
                    break;
                
                case 8:
                case 9:
                    ReconnectAfterExpire(Duid, expireTime, backToHome: false, reason);
                    break;
                
                case 4:
                    //delete gateway from realm
                    ExpireDeleteUser(Duid, backToHomePage: !DownloadInProgress);
                    break;
            }
        }

        /// <summary>
        /// The client is put in the connecting set before its connection is released and it leaves
        /// the connected set, then the reconnection is scheduled after expireTime seconds. The key
        /// argument is used only for logging and scheduling, while the set updates use Duid.
        /// </summary>
        private void ReconnectAfterExpire(string key, int expireTime, bool backToHome, int reason)
        {
            if (backToHome)
            {
                NavigationManager.NavigationManager.Instance.ForceBackToHome();
            }
            
            LogBroker.Instance.TraceDebug($"{key} must exec a new reconnection after {expireTime}");
            ConnectionSetupService.Instance.AddToConnectingGateway(this);
            Connection?.Release(true);
            ConnectionSetupService.Instance.RemoveFromConnectedGateway(Duid);
            LogBroker.Instance.TraceDebug($"START Pospone reconnection function for {key}");
            PosponeReconnection(key, expireTime, reason);
        }

        /// <summary>
        /// Mts devices keep their gateway data; other devices delete the server for key and, if the
        /// main plant has no gateways left, clear PersistentPlantUid and open the plants page.
        /// </summary>
        private void ExpireDeleteUser(string key, bool backToHomePage)
        {
            if (backToHomePage)
            {
                NavigationManager.NavigationManager.Instance.ForceBackToHome();
            }
            
            Connection?.Release(true);
            ConnectionSetupService.Instance.RemoveFromConnectedGateway(Duid);

            if (!Constants.UIMeasure.DeviceType.IsMts())
            {
                DataManager.Instance.DeleteServer(key);
                Realms.Realm realm = Database.ByMeRealmProvider.GetRealm();
                // Example: if the deleted gateway was the last one whose PlantUid equals
                // MainPlantUid, the count is 0 and the user is sent to plant selection.
                if (Queries.GetGateways(realm).Where(s => s.PlantUid == DataManager.Instance.MainPlantUid).ToList().Count == 0)
                {
                    Preferences.Set("PersistentPlantUid", string.Empty);
                    NavigationManager.NavigationManager.Instance.GoToPlantsPage();
                }
                realm.TryDispose();
            
                LogBroker.Instance.TraceDebug($"All data and server deleted for {key} after expire");
            }
            else
            {
                LogBroker.Instance.TraceDebug($"Mts ${this.Duid} doesn't have to delete gateways after expire with reason = 4");
            }
        }

        /// <summary>
        /// Cloud gateways (CloudGateway set) reconnect through IpcConnectFromAttach, awaited; local
        /// ones call IpcConnect. Both receive the expire reason.
        /// </summary>
        private void PosponeReconnection(string key, int expireTime, int reason)
        {
            Action reconnectionAction = async () =>
            {
                LogBroker.Instance.TraceDebug($"EXPIRED Pospone reconnection for {key}");
                // The timer is disposed as the action's first step, so in normal use the repeating
                // interval below produces a single reconnection.
                _posponeReconnectionTimerDisposable.TryDispose();
                
                if (CloudGateway != null)
                {
                    // CloudConnection
                    LogBroker.Instance.TraceDebug("Exec attach for cloud gateway after expire");
                    await IpcConnectFromAttach(reason).ConfigureAwait(false);
                }
                else
                {
                    // LocalConnection
                    LogBroker.Instance.TraceDebug("Exec session for local gateway after expire");
                    IpcConnect(reason);
                }
            };

            // Example: expireTime 30 fires the first tick after 30 seconds and repeats every 30
            // seconds until disposed; 0 or a negative value reconnects at once on a pool thread.
            if(expireTime >= 1)
            {
                IObservable<long> timer = Observable.Interval(TimeSpan.FromSeconds(expireTime));
                _posponeReconnectionTimerDisposable = timer.Subscribe(_ =>
                {
                    // Each tick runs the async action on the thread pool instead of the timer's
                    // thread.
                    Task.Run(reconnectionAction);
                });
            }
            else
            {
                Task.Run(reconnectionAction);
            }
        }

        /// <summary>
        /// Public so callers can stop a pending scheduled reconnection; the field is not reset
        /// here, unlike the subscription fields.
        /// </summary>
        public void DisposePosponeReconnectionTimer()
        {
            LogBroker.Instance.TraceDebug($"Disposing posponeReconnectionTimer for {Duid}");
            _posponeReconnectionTimerDisposable.TryDispose();
        }

        private void UnregisterExpireStatusReceiver()
        {
            // Same pattern as the other unregister methods: dispose, log the outcome, then reset
            // the field to Disposable.Empty.
            LogBroker.Instance.TraceDebug(ExpireSub.TryDispose() ? $"ExpireReceiver unregistered for {Duid}" : $"ExpireReceiver NOT unregistered for {Duid}");
            ExpireSub = Disposable.Empty;
        }

        #endregion
    }
}
