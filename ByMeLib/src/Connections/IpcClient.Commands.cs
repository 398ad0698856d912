/*
 * Sends gateway commands and requests over a WebSocket IP-connector protocol. Most public
 * operations build argument lists (ActionArgs, RegisterArgs) and pass them to IPConnectorBroker
 * together with this client's Connection, Duid and Token. Each broker call is wrapped in
 * StopKeepalive before and SendKeepAlive after, so the shared KeepAliveSub is replaced around
 * every request. Replies do not come back as return values. The private Session, Attach and
 * SfDiscovery methods listen on the broker's OnResponse event, filter it with Predicate, apply
 * _defaultTimeout and forward the first match to an observer. Incoming socket messages are fed
 * back into the broker through HandleResponse.
 */
using Comm.IPConnector;
using Comm.IPConnector.RequestArgs;
using Comm.IPConnector.Response; 
using Comm.IPConnector.ResponseResult;
using Comm.Log;
using Comm.Model;
using Comm.Websocket;
using System;
using System.Collections.Generic;
using System.Diagnostics.CodeAnalysis;
using System.Linq;
using System.Reactive;
using System.Reactive.Concurrency;
using System.Reactive.Disposables;
using System.Reactive.Linq;
using System.Reactive.Subjects;
using System.Threading;
using System.Threading.Tasks;
using static ByMeLib.Constants;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Realms; 

namespace ByMeLib.Connections
{
    public sealed partial class IpcClient : IDisposable
    {
        /// <summary>
        /// Holds the category names for the Gw, NetworkingConfiguration and NetworkingStatus keys,
        /// read once from IPConnectorProtocol.SystemFunctionCategory when the type is initialised.
        /// </summary>
        private static readonly List<string> ExcludedCategories = new List<string>
        {
            IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.Gw],
            IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.NetworkingConfiguration],
            IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.NetworkingStatus]
        };

        #region public methods
        /// <summary>
        /// The old subscription is disposed first, so KeepAliveSub holds at most one KeepAlive
        /// subscription. An error reaching the handler, after the Retry(2) inside KeepAlive, is
        /// reported through IpcError and then the client disconnects.
        /// </summary>
        public void SendKeepAlive()
        {
            LogBroker.Instance.TraceDebug("Trying to dispose Old KeepAlive subscription for " + Duid, true);
            StopKeepalive();
            LogBroker.Instance.TraceDebug("KeepAlive started for " + Duid, true);
            KeepAliveSub = KeepAlive()
                .Subscribe(
                _ => { },
                ex =>
                {
                    IpcError(ex);
                    Disconnect();
                }
                );
        }

        public void StopKeepalive()
        {
            // Logs whether TryDispose reported success. KeepAliveSub is then reset to
            // Disposable.Empty, so a later StopKeepalive or Dispose acts on a harmless no-op
            // instead of the old subscription.
            LogBroker.Instance.TraceDebug(KeepAliveSub.TryDispose() ? "KeepAlive stopped for " + Duid : "KeepAlive NOT stopped for " + Duid, true);
            KeepAliveSub = Disposable.Empty;
        }

        /// <summary>
        /// Returns the message id from DoAction, which SendCommandObs matches against response ids.
        /// When the token is missing or the connection is unusable, it logs each reason and returns
        /// a fixed text instead of an id.
        /// </summary>
        public string SendCommand(List<ActionArgs> actionArgs, string passCode = null, bool logOnMqtt = true)
        {
            // On iOS the connection counts as ready without checking IsOpen. Elsewhere a null
            // Connection counts as not open.
            var connectionIsRead = Constants.DeviceInfoMobile.IsIOS ? true : Connection?.IsOpen ?? false;
            if (!String.IsNullOrEmpty(Token) && connectionIsRead)
            {
                // The keepalive is stopped for the duration of the synchronous DoAction call. If
                // DoAction throws, SendKeepAlive is not reached and the keepalive stays stopped.
                StopKeepalive();
                var res = IPConnectorBroker.DoAction(Connection, Duid, Token, actionArgs, passCode, logOnMqtt);
                SendKeepAlive();
                return res;
            }
            if (String.IsNullOrEmpty(Token))
                LogBroker.Instance.TraceDebug("I can't perform SendCommand to " + Duid + ". Token is null or empty", true);

            // A null connection and a closed connection are logged separately. On iOS this branch
            // can still run when only the token is missing.
            if (Connection == null)
                LogBroker.Instance.TraceDebug("I can't perform SendCommand to " + Duid + ". Connection is null", true);
            else if (Connection?.IsOpen == false)
                LogBroker.Instance.TraceDebug("I can't perform SendCommand to " + Duid + ". Connection is not open", true);

            return "Not a valid msg id";
        }
        /// <summary>
        /// Sends a single-element command when an observer subscribes. The first
        /// ActionResponsesSubject item whose Id equals the returned message id is cast to
        /// DoActionResponse and delivered, and then the sequence completes. With no match within
        /// _defaultTimeout, the observer gets a TimeoutException.
        /// </summary>
        public IObservable<DoActionResponse> SendCommandObs(string value, ActionCommand command) =>
            Observable.Create<DoActionResponse>(observer =>
            {
                var actionArgs = new List<ActionArgs>
                {
                    new ActionArgs
                    {
                        Sfetype = command.Sfetype,
                        Value = value,
                        Idsf = command.Idsf
                    }
                };

                // If SendCommand could not send, actionMsgId is the fixed error text, so unless a
                // response carries that same Id the wait ends in the timeout.
                var actionMsgId = SendCommand(actionArgs);
                var sub = ActionResponsesSubject.Where(x => x.Id == actionMsgId)
                    .Timeout(_defaultTimeout)
                    .Select(x => (DoActionResponse)x)
                    .Take(1)
                    .Subscribe(observer);

                // Disposing only stops waiting for the reply; the command has already been sent.
                return () =>
                {
                    sub.Dispose();
                };
            });

        /// <summary>
        /// Requests status for whole system functions: each id becomes a RegisterArgs with no
        /// element types. DoGetStatus runs on the thread pool, so the method and the keepalive
        /// restart do not wait for the request to finish.
        /// </summary>
        public void GetStatus(IEnumerable<int> idsfs)
        {
            var listSf = new List<RegisterArgs>();
            foreach (var idsf in idsfs)
            {
                listSf.Add(new RegisterArgs
                {
                    Idsf = idsf
                });
            }
            StopKeepalive();
            Task.Run(() => { IPConnectorBroker.DoGetStatus(Connection, Duid, Token, listSf); });
            SendKeepAlive();
        }

        /// <summary>
        /// Requests status for one system function, narrowed to the Sfetype of each given state. An
        /// empty states sequence sends the id with an empty type list.
        /// </summary>
        public void GetStatus(int idsf, IEnumerable<StateSFData> states)
        {
            var listSf = new List<RegisterArgs>();
            var registerArgs = new RegisterArgs { Idsf = idsf };
            foreach (var state in states)
            {
                registerArgs.Sfetype.Add(state.Sfetype);
            }

            listSf.Add(registerArgs);
            StopKeepalive();
            Task.Run(() => { IPConnectorBroker.DoGetStatus(Connection, Duid, Token, listSf); });
            SendKeepAlive();
        }

        /// <summary>
        /// Narrowest status request: one system function and one element type, sent on the thread
        /// pool like the other overloads.
        /// </summary>
        public void GetStatusOfSfe(int idsf, string sfetype)
        {
            var listSf = new List<RegisterArgs>();
            var registerArgs = new RegisterArgs { Idsf = idsf };
            registerArgs.Sfetype.Add(sfetype);
            listSf.Add(registerArgs);
            StopKeepalive();
            Task.Run(() => { IPConnectorBroker.DoGetStatus(Connection, Duid, Token, listSf); });
            SendKeepAlive();
        }

        /// <summary>
        /// Subscribing runs the async body, which returns Disposable.Empty without signalling the
        /// observer. Retry(2) resubscribes once after an error before passing it on to
        /// SendKeepAlive's error handler.
        /// </summary>
        [SuppressMessage("ReSharper", "FunctionNeverReturns")]
        IObservable<KeepaliveResponse> KeepAlive(long currentRetryDelay = 0) => Observable.Create<KeepaliveResponse>(async observer =>
        {
            return await Task.FromResult(Disposable.Empty);
        })
        .Retry(2);

        /// <summary>
        /// Turns a discovery response into registration arguments. A result with a non-empty Sf
        /// list yields one RegisterArgs per system function, with element types filtered by
        /// IsValidSFE_ForRegister. A result without Sf entries but with an Idsf yields one
        /// RegisterArgs built from its own Elements. Results with neither are skipped. Example: a
        /// result with two Sf entries, the first holding SFE_State_RGB and SFE_X, yields two
        /// entries, and the first lists only SFE_X.
        /// </summary>
        private static List<RegisterArgs> RegisterToAllSystemFunctions(SFDiscoveryResponse response)
        {
            var listRegisterArgs = new List<RegisterArgs>();
            foreach (var result in response.Result)
            {
                var sfs = result.Sf;
                if (sfs.Count > 0)
                {
                    foreach (var sf in sfs)
                    {
                        var registerArgs = new RegisterArgs
                        {
                            Idsf = sf.Idsf
                        };

                        sf.Elements.ForEach(el =>
                        {
                            string sfeType = el.Sfetype;
                            if (IsValidSFE_ForRegister(sfeType))
                                registerArgs.Sfetype.Add(sfeType);
                        });
                        listRegisterArgs.Add(registerArgs);
                    }
                }
                else if (result.Idsf != null)
                {
                    // This branch does not apply IsValidSFE_ForRegister, so every element type of
                    // the result is registered.
                    var registerArgs = new RegisterArgs
                    {
                        Idsf = result.Idsf.GetValueOrDefault()
                    };

                    result.Elements.ForEach(el =>
                    {
                        registerArgs.Sfetype.Add(el.Sfetype);
                    });

                    listRegisterArgs.Add(registerArgs);
                }
            }

            return listRegisterArgs;
        }
        /// <summary>
        /// Rejects exactly two element types. Any other string, including null, falls to default
        /// and is accepted.
        /// </summary>
        private static bool IsValidSFE_ForRegister(string sfeType)
        {
            switch (sfeType)
            {
                case "SFE_State_RGB": return false;
                case "SFE_AvailableInsertMode": return false;
                default: return true;
            }
        }

        /// <summary>
        /// Builds an unregister request from the system functions stored in the local realm for
        /// this gateway. Each function contributes its id plus the Sfetype of every state and every
        /// command. With unregisterInfoAndConfig false, functions matching the config or info
        /// expressions are dropped from the query first.
        /// </summary>
        public async Task UnregisterToAllSystemFunctions(bool unregisterInfoAndConfig = true)
        {
            var db = ByMeRealmProvider.GetRealm();
            var res = db.GetSFbyTarget(Duid);
            if (!unregisterInfoAndConfig)
                res = res.Where(SystemFunction.SfConfigExpression.Not().And(SystemFunction.SfInfoExpression.Not()));

            // ToList materialises the converted SystemFunctionData objects before the realm is
            // disposed, and the loop below reads only these.
            var systemFunctions = res.AsEnumerable().Select(i => i.ToUnmanaged() as SystemFunctionData).ToList();
            db.TryDispose();

            var listRegisterArgs = new List<RegisterArgs>();
            foreach (var sf in systemFunctions)
            {
                var registerArgs = new RegisterArgs { Idsf = sf.Idsf };
                foreach (var o in sf.States)
                {
                    registerArgs.Sfetype.Add(o.Sfetype);
                }

                foreach (var o in sf.Commands)
                {
                    registerArgs.Sfetype.Add(o.Sfetype);
                }

                listRegisterArgs.Add(registerArgs);
            }

            StopKeepalive();

            var gatewayType = Gateway.ParseGatewayType(Model);
            // For Xmpp and Web gateway types, the broker still receives an unregister call but
            // with an empty list. Other types get the full list.
            var listRegisterArgsToSend = gatewayType == Gateway.GatewayTypes.Xmpp || gatewayType == Gateway.GatewayTypes.Web
                ? new List<RegisterArgs>()
                : listRegisterArgs;

            // ConfigureAwait(false) lets SendKeepAlive run on any thread instead of returning to
            // the caller's context.
            await Task.Run(() => { IPConnectorBroker.DoUnregister(Connection, Duid, Token, listRegisterArgsToSend); })
                .ConfigureAwait(continueOnCapturedContext: false);

            SendKeepAlive();
        }

        public void DetachGateway(DetachAction action = DetachAction.NONE)
        {
            // The unregister is started but not awaited before Detach is subscribed.
            UnregisterToAllSystemFunctions();
            // ManagedDisconnect runs on each item from Detach and also after an error, so the
            // client disconnects on either outcome.
            Detach(action).Subscribe(_ => { ManagedDisconnect(); }, err =>
            {
                LogBroker.Instance.TraceError("Detach Error " + err.Message + " " + err.StackTrace);
                ManagedDisconnect();
            });
        }

        /// <summary>
        /// Skips the unregister step and passes both gateway collections on to ManagedDisconnect.
        /// </summary>
        public void DetachGateway(Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient> connectedGateways, Swordfish.NET.Collections.ConcurrentObservableCollection<IpcClient> connectingGateways, DetachAction action = DetachAction.NONE)
        {
            Detach(action).Subscribe(_ => { ManagedDisconnect(connectedGateways, connectingGateways); }, err =>
            {
                LogBroker.Instance.TraceError("Detach Error " + err.Message + " " + err.StackTrace);
                ManagedDisconnect(connectedGateways, connectingGateways);
            });
        }

        /// <summary>
        /// Like the other scene and app requests below, this runs the broker call synchronously
        /// between StopKeepalive and SendKeepAlive.
        /// </summary>
        public void CreateScenery(int selectedAmbient, string scenarioName, List<int> sfList, List<ActivatorArgs> activatorList)
        {
            StopKeepalive();
            IPConnectorBroker.DoCreateScene(Connection, Duid, Token, selectedAmbient, scenarioName, sfList, activatorList);
            SendKeepAlive();
        }

        public void ModifyScene(int? selectedAmbient, string scenarioName, int sceneryId, List<int> sfList, List<ActivatorArgs> activatorList)
        {
            StopKeepalive();
            // Unlike scene creation, the modify request also sends the two-letter ISO code of the
            // current UI language.
            IPConnectorBroker.DoModifyScene(Connection, Duid, Token, sceneryId, scenarioName, selectedAmbient, sfList, activatorList, Languages.CurrentLanguage.TwoLetterISOLanguageName);
            SendKeepAlive();
        }

        public void CreateApp(string appName, string appType, int idAmbient, string deviceCategory, Comm.IPConnector.ParamsItem.DeviceData deviceData, bool requiredResp)
        {
            StopKeepalive();
            // App requests go through the IPConnectorBroker.Instance object, while the scene,
            // status and action calls use static broker members.
            IPConnectorBroker.Instance.DoCreateApp(Connection, Duid, Token, appName, appType, idAmbient, deviceCategory, deviceData, requiredResp);
            SendKeepAlive();
        }

        public void ModifyAppInfo(int appId, int idAmbient, string appName, string language, bool requiredResp)
        {
            StopKeepalive();
            IPConnectorBroker.Instance.DoModifyAppInfo(Connection, Duid, Token, appId, idAmbient, appName, language, requiredResp);
            SendKeepAlive();
        }

        public void ModifyAppContent(int appId, string action, string devCategory, Comm.IPConnector.ParamsItem.DeviceData deviceData, bool requiredResp)
        {
            StopKeepalive();
            IPConnectorBroker.Instance.DoModifyAppContent(Connection, Duid, Token, appId, action, devCategory, deviceData, requiredResp);
            SendKeepAlive();
        }

        public string DeleteScene(int idsf)
        {
            StopKeepalive();
            // Returns the broker's result string unchanged.
            var res = IPConnectorBroker.DoDeleteScene(Connection, Duid, Token, idsf);
            SendKeepAlive();
            return res;
        }

        public string GetLog(string passCode, List<string> levels, List<string> categories, bool onlyOneNotification = false)
        {
            StopKeepalive();
            // onlyOneNotification limits the request to 1 entry, otherwise to 250; from and to are
            // sent as 0.
            var maxNotification = onlyOneNotification ? 1 : 250;
            // ReSharper disable once InconsistentNaming
            var msgid = IPConnectorBroker.Instance.DoGetLog(Connection, Duid, Token, passCode, levels, categories, from: 0, to: 0, count: maxNotification);
            SendKeepAlive();
            return msgid;
        }

        public async Task<string> ExecByAlarmDiscovery(string passCode)
        {
            StopKeepalive();
            // The keepalive restarts only after the broker task yields its message id, on whatever
            // thread that task completes on.
            var msgid = await IPConnectorBroker.DoSFDiscovery_ByAlarm(Connection, Duid, Token, passCode).ConfigureAwait(false);
            SendKeepAlive();
            return msgid;
        }

        #endregion public methods
        #region private methods
        /// <summary>
        /// Matches stored system functions that belong to this gateway by comparing GatewayUid with
        /// Duid.
        /// </summary>
        bool DeleteSFWhereGWUid(SystemFunctionData x) => x.GatewayUid == Duid;
        /// <summary>
        /// Opens a separate WebSocket to the gateway's secure endpoint and waits for the first
        /// broker response that Predicate accepts. Messages arriving on that socket are routed into
        /// the broker, which raises OnResponse, and the socket is closed when the reply arrives. On
        /// timeout it reports the error, closes the socket, disconnects, calls CompleteTask(false)
        /// and passes the TimeoutException to the observer.
        /// </summary>
        IDisposable Session(IObserver<SessionResponse> observer)
        {
            var msgId = string.Empty;

            // Gateway.Port is overwritten with SessionPort, and the change remains in effect after
            // this call.
            if (Gateway != null && SessionPort != 0)
            {
                Gateway.Port = SessionPort;
            }
            var url = Gateway?.WssEndpoint; 
            var ws = new WebSocketConnection(url, true, Model, Duid);
            // The OnResponse subscription is made before ws.Open, so a reply cannot arrive before
            // something is listening.
            var sub = Observable.FromEventPattern<EventArgs>(
                   handler => IPConnectorBroker.Instance.OnResponse += handler,
                   handler => IPConnectorBroker.Instance.OnResponse -= handler
               )
                .Select(x => (OnResponseArgs)x.EventArgs)
                .Where(x => Predicate(x, msgId))
                .Timeout(_defaultTimeout)
                .Catch<OnResponseArgs, TimeoutException>(err => { IpcError(err); ws?.Close(); Disconnect(); CompleteTask(false); return Observable.Throw<OnResponseArgs>(err); })
                .Do(_ => ws?.Close())
                .Select(x => (SessionResponse)x.Response)
                .Take(1)
                .Subscribe(observer);

            ws.IncomingMessage += (sender, args) =>
            {
                var message = (args as WssIncomingMessageEventArgs)?.Message;
                LogBroker.Instance.TraceDebug($"WS message, key = {Duid}, message = \"{message}\"");
                IPConnectorBroker.Instance.HandleResponse(Duid, message);
            };

            ws.ConnectionEstablished += (sender, args) => { LogBroker.Instance.TraceDebug($"WS .ConnectionEstablished key = {Duid}"); };

            ws.ConnectionError += (sender, args) => { LogBroker.Instance.TraceError($"WS .ConnectionError key = {Duid}"); };

            ws.ConnectionDestroyed += (sender, args) => { LogBroker.Instance.TraceDebug($"WS .ConnectionDestroyed key = {Duid}"); };

            ws.Open();

            return sub;
        }

        /// <summary>
        /// Follows the Session pattern, but the socket is built from GetUrl and stored in
        /// Connection. Each matching AttachResponse goes through SaveAttachStatus before the
        /// observer sees it. Both the reply and a timeout close the stored Connection.
        /// </summary>
        async Task<IDisposable> Attach(IObserver<AttachResponse> observer)
        {
            var msgId = string.Empty;
            var url = await GetUrl().ConfigureAwait(false); //Important to avoid deadlock
            Connection = new WebSocketConnection(url, false, Model, Duid);
            var sub = Observable.FromEventPattern<EventArgs>(
                   handler => IPConnectorBroker.Instance.OnResponse += handler,
                   handler => IPConnectorBroker.Instance.OnResponse -= handler
               )
                .Select(x => (OnResponseArgs)x.EventArgs)
                .Where(x => Predicate(x, msgId))
                .Timeout(_defaultTimeout)
                .Catch<OnResponseArgs, TimeoutException>(err => { IpcError(err); Connection?.Close(); Disconnect(); CompleteTask(false); return Observable.Throw<OnResponseArgs>(err); })
                .Do(_ => Connection?.Close())
                .Select(x => (AttachResponse)x.Response)
                .Do(SaveAttachStatus)
                .Take(1)
                .Subscribe(observer);

            // Handlers are attached before Open, so messages and events raised while connecting
            // are handled and logged.
            Connection.IncomingMessage += (sender, args) =>
            {
                var message = (args as WssIncomingMessageEventArgs)?.Message;
                LogBroker.Instance.TraceDebug($"WS message, key = {Duid}, message = \"{message}\"");
                IPConnectorBroker.Instance.HandleResponse(Duid, message);
            };

            Connection.ConnectionEstablished += (sender, args) => { LogBroker.Instance.TraceDebug($"WS .ConnectionEstablished key = {Duid}"); };

            Connection.ConnectionError += (sender, args) => { LogBroker.Instance.TraceError($"WS .ConnectionError key = {Duid}"); };

            Connection.ConnectionDestroyed += (sender, args) => { LogBroker.Instance.TraceDebug($"WS .ConnectionDestroyed key = {Duid}"); };

            Connection.Open();

            return sub;
        }

        /// <summary>
        /// Subscribes to OnResponse first, then sends the discovery request and stores the returned
        /// id in msgId. The Where lambda captures the msgId variable, not its value, so responses
        /// checked after the assignment are compared with the real id. Unlike Session and Attach, a
        /// timeout completes the sequence without an item instead of raising an error.
        /// </summary>
        async Task<IDisposable> SfDiscovery(IObserver<SFDiscoveryResponse> observer)
        {
            var msgId = string.Empty;
            var stream = Observable.FromEventPattern<EventArgs>(
                   handler => IPConnectorBroker.Instance.OnResponse += handler,
                   handler => IPConnectorBroker.Instance.OnResponse -= handler
               )
                .Select(x => (OnResponseArgs)x.EventArgs)
                .Where(x => Predicate(x, msgId))
                .Timeout(_defaultTimeout)
                .Catch<OnResponseArgs, TimeoutException>(err => { IpcError(err); CompleteTask(false); return Observable.Empty<OnResponseArgs>(); })
                .Select(x => (SFDiscoveryResponse)x.Response)
                .Take(1)
                .Subscribe(observer);

            string id = await IPConnectorBroker.DoSfDiscovery_ConfGateway(Connection, Duid, Token).ConfigureAwait(continueOnCapturedContext: false);
            msgId = id;

            return stream;
        }
        #endregion private methods

        /// <summary>
        /// Stops hooks, streams, the keepalive and the status receivers. Connection itself is not
        /// disposed here; DisposeConnection does that.
        /// </summary>
        public void Dispose()
        {
            ClearVgipHooks();
            DisposeStreamSubscription();
            StopKeepalive();
            UnregisterChangeStatusReceiver();
            UnregisterExpireStatusReceiver();
            _disposableSubscription?.Dispose();
            SipRegisterSubscription.TryDispose();
            LogBroker.Instance.TraceDebug("MEMORY: Disposed stream and keepalive subscriptions for " + Duid + " ");
        }

        /// <summary>
        /// Disposes the socket and clears the reference, so later checks such as the one in
        /// SendCommand see a null Connection.
        /// </summary>
        public void DisposeConnection()
        {
            Connection.TryDispose();
            Connection = null;
        }
    }
}
