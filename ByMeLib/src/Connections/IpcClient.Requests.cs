using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading.Tasks;
using Comm.IPConnector;
using Comm.IPConnector.Request;
using Comm.IPConnector.RequestArgs;
using Comm.IPConnector.Response;
using Comm.IPConnector.ResponseResult;
using Comm.Log;
using Comm.Websocket;

namespace ByMeLib.Connections
{
    /// <summary>
    /// The request/reply plumbing the other IpcClient parts call: incoming socket messages go to
    /// the broker, requests are sent on Connection and their reply is picked from the broker's
    /// OnResponse by message id.
    /// </summary>
    public sealed partial class IpcClient : IDisposable
    {
        /// <summary>Message id of the last detach sent through CommunicationManager.</summary>
        private string _msgId;

        private ClientCommunication _communicationManager;

        private ClientCommunication CommunicationManager => _communicationManager ??= new ClientCommunication(this);

        /// <summary>Replies to DoAction requests, as the broker raises them.</summary>
        private IObservable<IPConnectorResponse> ActionResponsesSubject =>
            Observable.FromEventPattern<EventArgs>(AddDoActionHandler, RemoveDoActionHandler)
                      .Select(ToResponseArgs)
                      .Select(x => x.Response);

        /// <summary>Hands each message of this client's sockets to the broker, which raises the reply events.</summary>
        private void OnIncomingMessage(object sender, EventArgs args)
        {
            var message = (args as WssIncomingMessageEventArgs)?.Message;
            LogBroker.Instance.TraceDebug($"WS message, key = {Duid}, message = \"{message}\"");
            IPConnectorBroker.Instance.HandleResponse(Duid, message);
        }

        private static bool Predicate(OnResponseArgs args, string msgId) => args?.Response?.Msgid == msgId;

        /// <summary>
        /// Ends the connection attempt: a connected gateway moves from the connecting to the
        /// connected list and gets its keep-alive, change-status and expire receivers; a failed one,
        /// or one whose connection went while the attempt ran, only leaves the connecting list, so
        /// the watchdog tries it again. An attempt closed meanwhile (no longer in the connecting
        /// list: the connections were closed, another attempt may have begun) touches neither list.
        /// </summary>
        private void CompleteTask(bool success)
        {
            LogBroker.Instance.TraceDebug($"IpcClient {Duid}: connection ended, success = {success}");
            if (!ConnectionSetupService.Instance.ConnectingGateway.Contains(this))
                return;
            // The connecting list is left as soon as the connected one is joined, so a gateway is seen
            // in both only for that moment.
            var connected = success && Connection != null && ConnectionSetupService.Instance.AddToConnectedGateway(this);
            ConnectionSetupService.Instance.RemoveFromConnectingGateway(Duid);
            if (connected)
            {
                var storage = ConnectionSetupService.Instance.ExpireReasonStorage;
                storage.Where(expire => expire.deviceUUid == Duid).ToList().ForEach(expire => storage.Remove(expire));
                SendKeepAlive();
                RegisterChangeStatusReceiver();
                RegisterExpireStatusReceiver();
            }
        }

        /// <summary>Keep-alive tick: a keep-alive that cannot be sent is reported as a websocket error.</summary>
        private async Task KeepAliveFail()
        {
            var (sent, _) = await IPConnectorBroker.DoKeepAlive(Connection, Duid, Token).ConfigureAwait(false);
            if (!sent)
            {
                IpcError(new ByMeWebsocketException($"KeepAlive not sent for {Duid}"));
            }
        }

        /// <summary>Runs finallyAction once, when connection goes down.</summary>
        private Task ManagedDisconnectFromAsync(WebSocketConnection connection, Func<Task> finallyAction)
        {
            EventHandler<EventArgs> onDestroyed = null;
            onDestroyed = async (sender, args) =>
            {
                connection.ConnectionDestroyed -= onDestroyed;
                await finallyAction().ConfigureAwait(true);
            };
            connection.ConnectionDestroyed += onDestroyed;
            return Task.CompletedTask;
        }

        private static void LogResponse<T>(T response) where T : IPConnectorResponse =>
            LogBroker.Instance.TraceDebug($"{typeof(T).Name}: MsgId {response?.Msgid}, Error {response?.Error}");

        private IObservable<RegisterResponse> Send(RegisterArgs args) =>
            Request<RegisterResponse>(() => IPConnectorBroker.DoRegister(Connection, Duid, Token, new List<RegisterArgs> { args }));

        private IObservable<DetachResponse> Send(DetachRequest request) =>
            Request<DetachResponse>(() => Task.FromResult(Connection?.SendMessage(request) == true ? request.Msgid : null));

        private IObservable<KeepaliveResponse> Send(KeepaliveArgs args) =>
            Request<KeepaliveResponse>(() =>
            {
                var request = new KeepaliveRequest { Target = Duid, Token = Token };
                request.Args.Add(args);
                return Task.FromResult(Connection?.SendMessage(request) == true ? request.Msgid : null);
            });

        /// <summary>Runs the configuration discovery again, which syncs the time with an NTP-server gateway.</summary>
        internal IDisposable ResyncNtpServer() =>
            DoConfDiscovery(EndPointType, false).Subscribe(_ => { }, IpcError);

        /// <summary>The offers the gateway lists.</summary>
        private async Task<List<OfferResult>> Offer() =>
            (await Request<OfferResponse>(() => SendFunction("offer")).FirstAsync()).Result;

        /// <summary>The sceneries the gateway lists.</summary>
        private async Task<List<SceneryResult>> Scenery() =>
            (await Request<SceneryResponse>(() => SendFunction("scenery")).FirstAsync()).Result;

        /// <summary>Sends a request of the given function to this gateway; its message id, or null when not sent.</summary>
        private Task<string> SendFunction(string function)
        {
            var msgId = IPConnectorProtocol.NextMessageId;
            var sent = Connection?.Send(new Newtonsoft.Json.Linq.JObject
            {
                ["type"] = "request",
                ["function"] = function,
                ["source"] = Info.DeviceSerial,
                ["target"] = Duid,
                ["token"] = Token,
                ["msgid"] = msgId,
            }.ToString(Newtonsoft.Json.Formatting.None)) == true;
            return Task.FromResult(sent ? msgId : null);
        }

        /// <summary>
        /// Sends on subscribe; yields the reply of type T with the sent message id, or times out. The
        /// reply can be handed on before send has returned the id, so each reply waits until it is known.
        /// </summary>
        private IObservable<T> Request<T>(Func<Task<string>> send) where T : IPConnectorResponse =>
            Observable.Create<T>(async observer =>
            {
                string msgId = null;
                var sent = new TaskCompletionSource<bool>(TaskCreationOptions.RunContinuationsAsynchronously);
                var sub = Observable.FromEventPattern<EventArgs>(
                        h => IPConnectorBroker.Instance.OnResponse += h,
                        h => IPConnectorBroker.Instance.OnResponse -= h)
                    .Select(ToResponseArgs)
                    .SelectMany(async x => { await sent.Task.ConfigureAwait(false); return x; })
                    .Where(x => x?.Response is T && Predicate(x, msgId))
                    .Select(x => (T)x.Response)
                    .Timeout(_defaultTimeout)
                    .Take(1)
                    .Subscribe(observer);
                msgId = await send().ConfigureAwait(false);
                sent.SetResult(true);
                return sub;
            });

        /// <summary>The broker's detach reply events and requests, bound to this client.</summary>
        private sealed class ClientCommunication
        {
            private readonly IpcClient _client;

            public ClientCommunication(IpcClient client) => _client = client;

            public event EventHandler<EventArgs> OnDetach
            {
                add => IPConnectorBroker.Instance.OnDetach += value.Invoke;
                remove => IPConnectorBroker.Instance.OnDetach -= value.Invoke;
            }

            public event EventHandler<EventArgs> OnResponse
            {
                add => IPConnectorBroker.Instance.OnResponse += value;
                remove => IPConnectorBroker.Instance.OnResponse -= value;
            }

            public Task<string> DoDetachAsync() => IPConnectorBroker.DoDetach(_client.Connection, _client.Duid, _client.Token);
        }
    }

    /// <summary>Keep-alive argument carrying the client tag.</summary>
    public class KeepaliveArgs : ArgItem
    {
        public string Clienttag { get; set; }

        public KeepaliveArgs(string clienttag) => Clienttag = clienttag;
    }

    public static class HelpersExtension
    {
        /// <summary>Client tag sent with keep-alives: this device's serial, as in attach.</summary>
        public static readonly string defaultTag = Info.DeviceSerial;

        public static DetachRequest CreateDetachArgs(string token, DetachAction action)
        {
            var request = new DetachRequest { Token = token };
            request.Args.Add(new DetachArgs { User = action.ToString().ToLower() });
            return request;
        }

        /// <summary>Addresses the request to the gateway of the connection when it has no target yet.</summary>
        public static void TrySetClientDescription(IPConnectorRequest request, WebSocketConnection connection)
        {
            if (string.IsNullOrEmpty(request.Target))
            {
                request.Target = connection?.Duid;
            }
        }
    }
}
