using System;
using System.IO;
using System.Reflection;
using System.Threading;
using System.Net;
using System.Net.Sockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading.Tasks;
using Comm.Common;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.Websocket;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Xunit;

namespace MobileByMe.Tests.Comm
{
    /// <summary>
    /// A session over a real websocket on this machine: the client sends through the broker, a
    /// gateway stand-in in the test answers, and the reply comes back through the broker's event.
    /// </summary>
    [Collection("IPConnectorBroker")] // the broker is one instance: its event tests run one at a time
    public class WebSocketRoundTests
    {
        private static readonly X509Certificate2 Ca = SelfSigned("CN=Test Gateway CA");

        public class TestCerts : ICerts
        {
            public X509Certificate2 GetCertificate(string fileName) => Ca;
        }

        private class GatewayStandIn : WebSocketBehavior
        {
            public GatewayStandIn()
            {
                Protocol = IPConnectorProtocol.ProtocolTag;
            }

            protected override void OnMessage(MessageEventArgs e)
            {
                var request = JObject.Parse(e.Data);
                Send(Mocks.SessionResponse.Replace("\"msgid\":\"0\"", $"\"msgid\":\"{request["msgid"]}\""));
            }
        }

        /// <summary>
        /// The least of a Forms platform, for DependencyService and Device when nothing has
        /// started Forms in this test run.
        /// </summary>
        private class TestPlatform : IPlatformServices
        {
            public bool IsInvokeRequired => false;
            public OSAppTheme RequestedTheme => OSAppTheme.Unspecified;
            public string RuntimePlatform => "Test";
            public void BeginInvokeOnMainThread(Action action) => action();
            public Ticker CreateTicker() => throw new NotSupportedException();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => throw new NotSupportedException();
            public string GetMD5Hash(string input) => throw new NotSupportedException();
            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes) => 14;
            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => throw new NotSupportedException();
            public IIsolatedStorageFile GetUserStoreForApplication() => throw new NotSupportedException();
            public void OpenUriAction(Uri uri) { }
            public void StartTimer(TimeSpan interval, Func<bool> callback) { }
            public void QuitApplication() { }
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => default;
        }

        public WebSocketRoundTests()
        {
            try
            {
                _ = Device.PlatformServices;
            }
            catch (InvalidOperationException)
            {
                Device.PlatformServices = new TestPlatform();
            }
            Info.DeviceSerial = Mocks.DeviceSerial;
            DependencyService.Register<ICerts, TestCerts>();
        }

        private static X509Certificate2 SelfSigned(string subject)
        {
            using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            var request = new CertificateRequest(subject, key, HashAlgorithmName.SHA256);
            using var cert = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            return X509CertificateLoader.LoadPkcs12(cert.Export(X509ContentType.Pfx), null);
        }

        private static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>
        /// Opens a connection to a gateway stand-in (secure when it has a certificate), sends a
        /// session request and returns the reply, or null when no connection or reply came.
        /// </summary>
        private static async Task<(string msgId, SessionResponse reply)> Session(X509Certificate2 gatewayCertificate, int openWithinMillis = 15000)
        {
            var port = FreePort();
            var server = new WebSocketServer(IPAddress.Loopback, port, gatewayCertificate != null);
            if (gatewayCertificate != null)
            {
                server.SslConfiguration.ServerCertificate = gatewayCertificate;
                server.SslConfiguration.EnabledSslProtocols = System.Security.Authentication.SslProtocols.Tls12;
            }
            server.AddWebSocketService<GatewayStandIn>("/ws");
            server.Start();

            var reply = new TaskCompletionSource<SessionResponse>();
            var opened = new TaskCompletionSource<bool>();
            IPConnectorBroker.IPConnectorBroker_OnSessionResponse handler = (s, e) => reply.TrySetResult(e.Response as SessionResponse);
            IPConnectorBroker.Instance.OnSession += handler;
            var scheme = gatewayCertificate != null ? "wss" : "ws";
            var connection = new WebSocketConnection($"{scheme}://127.0.0.1:{port}/ws", false, "AG+", "gw1", false);
            try
            {
                connection.ConnectionEstablished += (s, e) => opened.TrySetResult(true);
                connection.ConnectionDestroyed += (s, e) => opened.TrySetResult(false);
                connection.IncomingMessage += (s, e) =>
                    IPConnectorBroker.Instance.HandleResponse(connection.Duid, ((WssIncomingMessageEventArgs)e).Message);
                connection.Open();
                if (await Task.WhenAny(opened.Task, Task.Delay(openWithinMillis)) != opened.Task || !opened.Task.Result)
                    return (null, null);

                var msgId = await IPConnectorBroker.DoSession(connection, "AA:BB:CC:DD:EE:FF", gatewayCertificate != null);
                if (await Task.WhenAny(reply.Task, Task.Delay(15000)) != reply.Task)
                    return (msgId, null);
                return (msgId, reply.Task.Result);
            }
            finally
            {
                IPConnectorBroker.Instance.OnSession -= handler;
                connection.Release();
                server.Stop();
            }
        }

        [Fact]
        public async Task SessionIsAnsweredOverASecureWebsocket()
        {
            // A gateway certificate standing for the CA the app knows.
            var (msgId, reply) = await Session(SelfSigned(Utils.CaCertificate.Subject));

            Assert.NotNull(reply);
            Assert.Equal(msgId, reply.Msgid);
            Assert.Equal(1234, reply.Result[0].Communication.Ipport);
        }

        [Fact]
        public async Task GatewayWithACertificateOfAnotherIssuerIsRefused()
        {
            var (msgId, reply) = await Session(SelfSigned("CN=Somebody Else"), 400);

            Assert.Null(msgId);
            Assert.Null(reply);
        }

        [Fact]
        public async Task PlainWebsocketGatewayIsReached()
        {
            var (msgId, reply) = await Session(null);

            Assert.NotNull(reply);
            Assert.Equal(msgId, reply.Msgid);
        }
    }
}
