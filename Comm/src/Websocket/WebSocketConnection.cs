/*
 * Wraps one WebSocketSharp client socket to a gateway or the cloud server, and turns its open,
 * message, error and close callbacks into this class's events. The constructor builds the socket
 * and, by default, calls Open, which connects on the thread pool and starts a 10-second liveness
 * check. Sends, the graceful close and the disposal are chained in order on one task, _sending, so
 * a close never overtakes a message queued before it. The teardown paths meet in
 * ForceCloseConnection, which unhooks the handlers, drops the socket reference and, except when
 * called from Dispose, raises ConnectionDestroyed.
 */
using System;
using System.Linq;
using System.Net.Security;
using System.Reactive.Linq;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Comm.Backend;
using Comm.Common;
using Comm.Log;
using WebSocketSharp;
using Xamarin.Forms;

namespace Comm.Websocket
{
    /// <summary>
    /// Websocket connection
    /// </summary>
    public sealed class WebSocketConnection : IDisposable
    {
        #region Data Members
        /// <summary>
        /// Set to null by ForceCloseConnection, so later members test it for null. Work queued on
        /// the thread pool first copies it into a local, so nulling it later does not reach that
        /// work.
        /// </summary>
        private WebSocket WsConnection { get; set; }

        /// <summary>
        /// Serializes ForceCloseConnection, which the liveness timer, OnError, OnClose, Release and
        /// Dispose can reach from different threads. Only the first caller unhooks the socket,
        /// drops it and raises ConnectionDestroyed.
        /// </summary>
        private readonly object _closingWsLock = new object();
        #endregion
        #region The event
        /// <summary>
        /// Event. The occurrence of which is notified by direct function call.
        /// </summary>
        public event EventHandler<EventArgs> IncomingMessage;
        /// <summary>
        /// ConnectionDestroyed comes from ForceCloseConnection and from Release on an already
        /// dropped socket. ConnectionEstablished comes from the open callback on the thread pool.
        /// ConnectionError comes only from an error while the socket is open.
        /// </summary>
        public event EventHandler<EventArgs> ConnectionDestroyed;
        public event EventHandler<EventArgs> ConnectionEstablished;
        public event EventHandler<EventArgs> ConnectionError;
        /// <summary>Raised with OnGatewayRequestArgs for each request the gateway sends on this socket.</summary>
        public event EventHandler<EventArgs> OnGatewayRequestArgs;
        #endregion

        #region Constructor & destructor
        #region Properties
        private bool IsVolatile { get; }
        public Comm.Model.Gateway.GatewayTypes GatewayType { get; set; }
        public string Duid { get; set; }
        public bool IsOpen => WsConnection?.IsAlive == true;
        /// <summary>
        /// True when the socket's URL contains Endpoint.Server; false once the socket is dropped.
        /// </summary>
        public bool IsCloudConnection => WsConnection?.Url?.ToString().Contains(Endpoint.Server) == true;
        
        #endregion
        public WebSocketConnection(string url, bool isVolatile, string model, string duid, bool autoConnect = true)
        {
            IsVolatile = isVolatile;
            GatewayType = Comm.Model.Gateway.ParseGatewayType(model);
            Duid = duid;
            // The socket offers the single subprotocol "ipconnector-protocol", and its own log, at
            // Debug level, goes through LogOutput.
            WsConnection = new WebSocket(url, new[] { "ipconnector-protocol" })
            {
                Log =
                {
                    Output = LogOutput,
                    Level = LogLevel.Debug
                }
            };

            // The package refuses an SSL configuration on a plain ws:// connection.
            if (WsConnection.IsSecure)
            {
                WsConnection.SslConfiguration.ClientCertificates = new X509Certificate2Collection(Utils.CaCertificate);
                WsConnection.SslConfiguration.EnabledSslProtocols = System.Security.Authentication.SslProtocols.Tls12;
                // ___ is the SslPolicyErrors argument. A URL containing Endpoint.Server with no
                // policy error is accepted outright. Anything else, including the server URL with
                // an error, passes only if Utils.IsIssuedByCa accepts the certificate and chain.
                WsConnection.SslConfiguration.ServerCertificateValidationCallback = (_, certificate, chain, ___) =>
                {
                    if (url.Contains(Endpoint.Server) && ___ == SslPolicyErrors.None)
                        // Validation without deep check: Server virtuale funziona correttamente.
                        return true;

                    // Validation with deep check.
                    return Utils.IsIssuedByCa(certificate, chain);
                };
            }

            // OnMessage and OnClose are hooked only once the socket opens, in Connection_OnOpened,
            // so a connect that fails is reported through OnError alone.
            WsConnection.OnOpen += Connection_OnOpened;
            WsConnection.OnError += Connection_OnError;

            // With autoConnect false, nothing connects until the caller calls Open.
            if (autoConnect) Open();
        }

        /// <summary>
        /// Routes the package's own log into LogBroker by level: Error and Fatal as errors, Warn as
        /// warnings, and anything else, a null entry included, as debug. For example "GET
        /// /ws?access_token=abc&amp;x=1" is logged as "GET /ws?access_token=&amp;x=1".
        /// </summary>
        private void LogOutput(LogData logData, string logPath)
        {
            // The handshake's request line carries the URL: its access token is left out, as GetMinimalUrl leaves it out.
            string msg = System.Text.RegularExpressions.Regex.Replace(logData?.Message ?? "", "access_token=[^&\\s]*", "access_token=");
            // Shutdown notices are dropped, not logged.
            if (msg.Contains("The socket has been shut down")) return;
            if (logData?.Level == LogLevel.Error || logData?.Level == LogLevel.Fatal)
                LogBroker.Instance.TraceError(msg);
            else if (logData?.Level == LogLevel.Warn)
                LogBroker.Instance.TraceWarning(msg);
            else
                LogBroker.Instance.TraceDebug(msg);
        }

        #endregion
        #region Public Methods
        /// <summary>
        /// Returns at once; the outcome arrives through Connection_OnOpened or Connection_OnError.
        /// The liveness subscription is kept in _isAliveTimerDisposable, which the teardown paths
        /// dispose.
        /// </summary>
        public void Open()
        {
            LogBroker.Instance.TraceDebug($@"OPENING websocket. Url: {GetMinimalUrl()}, " +
                                          $"Model: {GatewayType}");

            // Connection start: the result is managed by event handler (Connection_OnOpened, Connection_OnClosed).
            // The package's ...Async forms use delegate BeginInvoke, which this runtime refuses:
            // its blocking forms run on the thread pool instead, here and below.
            Task.Run(() => WsConnection?.Connect());

            // Runs every 10 seconds. If the socket is gone, the timer stops itself. If the socket
            // is not alive, Release(false) force-closes it and raises ConnectionDestroyed. A
            // connect still in progress at a tick also counts as not alive.
            Action pingAction = () =>
            {

                if (WsConnection != null)
                {
                    LogBroker.Instance.TraceDebug($"Check if websocket is alive for {GatewayType} : {Duid}", logMqtt: false);
                    try
                    {
                        if (!WsConnection.IsAlive)
                        {
                            LogBroker.Instance.TraceDebug($"Websocket is not alive for {GatewayType} : {Duid}");
                            Release(false);
                        }
                        else
                        {
                            LogBroker.Instance.TraceDebug($"Websocket is alive for {GatewayType} : {Duid}", logMqtt: false);
                        }
                    }
                    catch (Exception e)
                    {
                        // Exceptions from the check are logged and swallowed, so the ticks go on.
                        LogBroker.Instance.TraceDebug($"Websocket ping exception for {GatewayType} : {Duid}", logMqtt: false);
                        Utils.TraceException(e);
                    }
                }
                else
                {
                    _isAliveTimerDisposable?.Dispose();
                }
            };

            var test = Observable.Interval(TimeSpan.FromSeconds(10));
            _isAliveTimerDisposable = test.Subscribe(_ => { pingAction(); });
        }

        /// <summary>
        /// The liveness subscription; disposed by Release, Dispose, UnsubscribeAllEvents, the error
        /// and close callbacks, and by the timer itself.
        /// </summary>
        private IDisposable _isAliveTimerDisposable;

        /// <summary>The last message's send: each send, and the release's close, go after it.</summary>
        private Task _sending = Task.CompletedTask;

        /// <summary>
        /// Returns true when the message was queued, not when it was delivered: delivery happens
        /// later on the thread pool, and its outcome is only logged. Returns false, with nothing
        /// queued, when the socket is not open or the message is null or empty.
        /// </summary>
        public bool Send(string message, bool logOnMqtt = true)
        {
            if (IsOpen)
            {
                if (!string.IsNullOrEmpty(message))
                {
                    LogBroker.Instance.TraceDebug($@"SENDING MESSAGE on websocket. Url: {GetMinimalUrl()}: " +
                                                  $@"{LoggedMessage(message)}", logOnMqtt);

                    try
                    {
                        var ws = WsConnection;
                        Task sending;
                        // The lock makes reading and replacing _sending one step, so two
                        // concurrent callers cannot chain onto the same task. Each send starts
                        // after the previous one ends, faulted or not: Send("a"), Send("b") and
                        // then Release give a, then b, then the close.
                        lock (this)
                            _sending = sending = _sending.ContinueWith(_ => ws?.Send(message), TaskScheduler.Default);
                        // Logs only; a failed send is not reported to the caller.
                        sending.ContinueWith(t => { LogBroker.Instance.TraceDebug($"SEND Completed = {!t.IsFaulted}", logOnMqtt); });
                        return true;
                    }
                    catch (Exception e)
                    {
                        Utils.TraceException(e);
                    }
                }
            }

            LogBroker.Instance.TraceDebug($@"Websocket is not open. NOT SENDING MESSAGE: Url: {GetMinimalUrl()}: " +
                                          $@"{(string.IsNullOrEmpty(message) ? message : LoggedMessage(message))}", logOnMqtt);
            return false;
        }

        /// <summary>A message as it is logged: indented, the values of its passwords and secrets masked.</summary>
        private static string LoggedMessage(string message)
        {
            // Parses the message as JSON, so text that is not JSON makes this throw.
            var json = Newtonsoft.Json.Linq.JToken.Parse(message);
            // The recursive path matches a property named password, secret or accesscode at any
            // depth. ToList collects the matches before Replace alters the tree.
            // {"a":{"password":"p"}} is logged as {"a":{"password":"***"}}.
            foreach (var secret in json.SelectTokens("$..['password','secret','accesscode']").ToList())
                secret.Replace("***");
            return json.ToString(Newtonsoft.Json.Formatting.Indented);
        }

        /// <summary>
        /// Serializes the request with JsonKungFoo.SerializeRequest and passes it to Send, with the
        /// same queued-not-delivered result.
        /// </summary>
        public bool SendMessage<T>(T request) where T : Comm.IPConnector.Request.IPConnectorRequest =>
            Send(JsonKungFoo.SerializeRequest(request));

        /// <summary>
        /// Tells the gateway target that this socket belongs to the session just opened: a
        /// "connect" request carrying the session reply's message id.
        /// </summary>
        public bool SendConnectMessage(string target, string disambId) =>
            Send(new Newtonsoft.Json.Linq.JObject
            {
                ["type"] = "request",
                ["function"] = "connect",
                ["source"] = Comm.IPConnector.Info.DeviceSerial,
                ["target"] = target,
                ["msgid"] = disambId,
            }.ToString(Newtonsoft.Json.Formatting.None));

        /// <summary>Closes the socket (Release without the open check).</summary>
        public void Close() => Release(false);

        /// <summary>
        /// With isOpenChecking true and the socket open, queues a normal close behind the pending
        /// sends; the close callback then runs ForceCloseConnection. Otherwise it force-closes at
        /// once. On an already dropped socket it still raises ConnectionDestroyed and returns.
        /// </summary>
        public void Release(bool isOpenChecking = true)
        {
            // The timer stops first, so a tick cannot force-close the socket while the graceful
            // close is pending.
            _isAliveTimerDisposable?.Dispose();

            if (WsConnection == null)
            {
                ConnectionDestroyed?.Invoke(this, EventArgs.Empty);

                LogBroker.Instance.TraceDebug($"NULL Websocket for {GatewayType}");

                return;
            }

            if (isOpenChecking && IsOpen)
            {
                LogBroker.Instance.TraceDebug($@"RELEASING WebSocket. Url: {GetMinimalUrl()}, " +
                                              $"IsVolatile: {IsVolatile}, " +
                                              $"Model: {GatewayType}.");

                // Connection close: the result is managed by event handler (Connection_OnClosed). It goes
                // after the messages sent before (the expire answer was lost when the close ran first).
                var ws = WsConnection;
                _sending.ContinueWith(_ => ws?.Close(CloseStatusCode.Normal), TaskScheduler.Default); // Sets a normal close reason.
            }
            else
            {
                LogBroker.Instance.TraceDebug($"Force Websocket closing for {GatewayType}");

                ForceCloseConnection(true);
            }
        }
        #endregion
        #region Private Methods
        /// <summary>
        /// invokeCloseExternally chooses whether ConnectionDestroyed is raised; only Dispose passes
        /// false.
        /// </summary>
        private void ForceCloseConnection(bool invokeCloseExternally)
        {
            lock (_closingWsLock)
            {
                if (WsConnection != null)
                {
                    // Handlers come off before disposal, so the close performed by disposing does
                    // not re-enter Connection_OnClosed or Connection_OnError.
                    WsConnection.OnOpen -= Connection_OnOpened;
                    WsConnection.OnError -= Connection_OnError;
                    WsConnection.OnMessage -= Connection_OnMessage;
                    WsConnection.OnClose -= Connection_OnClosed;

                    // The socket dropped is closed too, after the messages sent before: else it stays open with its threads.
                    var ws = WsConnection;
                    _sending.ContinueWith(_ => ((IDisposable) ws).Dispose(), TaskScheduler.Default);
                    // Nulling inside the lock makes any later call find nothing and only log.
                    WsConnection = null;

                    if (invokeCloseExternally)
                    {
                        LogBroker.Instance.TraceDebug($"Invoke Connection Detroyed {GatewayType}");
                        // Raised while the lock is held, so a handler that blocks also holds up
                        // other teardown callers.
                        ConnectionDestroyed?.Invoke(this, EventArgs.Empty);
                    }
                }
                else
                {
                    LogBroker.Instance.TraceDebug($"NULL Connection for {GatewayType}");
                }
            }
        }

        private void Connection_OnOpened(object sender, EventArgs e)
        {
            // Returns when the socket was dropped before its open callback ran.
            if (WsConnection == null)
                return;

            LogBroker.Instance.TraceDebug($@"OPENED WebSocket. Url: {GetMinimalUrl()}, " +
                                          $"IsVolatile {IsVolatile}, " +
                                          $"Model: {GatewayType}");

            // Set an event dispatcher to receive any message.
            WsConnection.OnMessage += Connection_OnMessage;

            // Set an event dispatcher to receive any notification of error.
            // E.g: IP address is changed - Phisical disconnect - Server turned off;
            WsConnection.OnClose += Connection_OnClosed;

            // Raised once the package's open has returned: a reply that came in while it was still
            // running would be handed on through delegate BeginInvoke, which this runtime refuses.
            Task.Run(() => ConnectionEstablished?.Invoke(this, EventArgs.Empty));
        }

        /// <summary>
        /// Stops the timer in both cases. An error on an open socket closes it abnormally on the
        /// thread pool and raises ConnectionError; the resulting close callback tears it down. An
        /// error before opening tears it down here and raises ConnectionDestroyed.
        /// </summary>
        private void Connection_OnError(object sender, ErrorEventArgs e)
        {
            _isAliveTimerDisposable?.Dispose();

            if (IsOpen)
            {
                LogBroker.Instance.TraceError($@"WebSocket Connection error: {e.Message}. Connection is open, " +
                                              $@"IsVolatile {IsVolatile}, " +
                                              $"Model: {GatewayType}");

                var ws = WsConnection;
                Task.Run(() => ws?.Close(CloseStatusCode.Abnormal, "Closed for error " + e.Message));
                // Raised without waiting for the close, so handlers may still see the socket open.
                ConnectionError?.Invoke(this, EventArgs.Empty);
            }
            else
            {
                LogBroker.Instance.TraceError($@"WebSocket Connection error: {e.Message}. Connection is NOT open," +
                                              $@"IsVolatile {IsVolatile}, " +
                                              $"Model: {GatewayType}");

                ForceCloseConnection(true);
            }
        }

        /// <summary>
        /// Logs the close code, reason and cleanness, or Undefined for a null argument, then tears
        /// the connection down and raises ConnectionDestroyed.
        /// </summary>
        private void Connection_OnClosed(object sender, CloseEventArgs e)
        {
            _isAliveTimerDisposable?.Dispose();

            LogBroker.Instance.TraceDebug($@"CLOSED Connection for {GatewayType}. " +
                                          @"ReasonCode: " + (e != null ? ((CloseStatusCode) e.Code).ToString() : "Undefined") + @", " +
                                          @"Reason: " + (e != null ? e.Reason : "Undefined") + @", " +
                                          @"Was cleanly closed: " + (e != null ? e.WasClean.ToString() : "Undefined"));

            ForceCloseConnection(true);
        }

        /// <summary>
        /// IncomingMessage gets every message first. OnGatewayRequestArgs then gets only the
        /// messages JsonKungFoo marks as type "request" and can parse, tagged with this
        /// connection's Duid. Parsing is skipped when nothing listens to OnGatewayRequestArgs.
        /// </summary>
        private void Connection_OnMessage(object sender, MessageEventArgs e)
        {
            //Forward the incoming Ws event.
            IncomingMessage?.Invoke(this, new WssIncomingMessageEventArgs(e.Data));
            if (OnGatewayRequestArgs != null && JsonKungFoo.IsType(e.Data, "request"))
            {
                var request = JsonKungFoo.ParseGatewayRequest(e.Data);
                if (request != null)
                    OnGatewayRequestArgs.Invoke(this, new Comm.IPConnector.OnGatewayRequestArgs(request) { GatewayIdentifier = Duid });
            }
        }
        #endregion
        /// <summary>
        /// Stops the timer and removes every handler of IncomingMessage, ConnectionDestroyed,
        /// ConnectionEstablished and ConnectionError. Handlers of OnGatewayRequestArgs stay, and
        /// the socket itself is left as it is.
        /// </summary>
        public void UnsubscribeAllEvents()
        {
            _isAliveTimerDisposable?.Dispose();

            // GetInvocationList returns a copy, so removing handlers while looping over it is
            // allowed.
            var invocationList = IncomingMessage?.GetInvocationList();
            if (invocationList != null)
            {
                foreach (var i in invocationList)
                {
                    IncomingMessage -= i as EventHandler<EventArgs>;
                }
            }

            invocationList = ConnectionDestroyed?.GetInvocationList();
            if (invocationList != null)
            {
                foreach (var i in invocationList)
                {
                    ConnectionDestroyed -= i as EventHandler<EventArgs>;
                }
            }

            invocationList = ConnectionEstablished?.GetInvocationList();
            if (invocationList != null)
            {
                foreach (var i in invocationList)
                {
                    ConnectionEstablished -= i as EventHandler<EventArgs>;
                }
            }

            invocationList = ConnectionError?.GetInvocationList();
            if (invocationList != null)
            {
                foreach (var i in invocationList)
                {
                    ConnectionError -= i as EventHandler<EventArgs>;
                }
            }
        }

        private string GetMinimalUrl()
        {
            string url = WsConnection?.Url?.ToString();
            if (url?.Contains("access_token=") == true)
            {
                return url.Substring(0, url.IndexOf("access_token=", StringComparison.Ordinal));
            }

            return url;
        }

        /// <summary>
        /// Stops the timer and drops the socket without raising ConnectionDestroyed. The socket's
        /// own disposal still waits for queued sends.
        /// </summary>
        public void Dispose()
        {
            _isAliveTimerDisposable?.Dispose();
            ForceCloseConnection(false);
        }
    }
}
