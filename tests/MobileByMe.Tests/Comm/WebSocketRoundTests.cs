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
    public class WebSocketRoundTests : IDisposable
    {
        private static readonly X509Certificate2 Ca = TestGateway.SelfSigned("CN=Test Gateway CA");

        public class TestCerts : ICerts
        {
            public X509Certificate2 GetCertificate(string fileName) => Ca;
        }

        public WebSocketRoundTests()
        {
            TestGateway.EnsureFormsPlatform();
            Info.DeviceSerial = Mocks.DeviceSerial;
            DependencyService.Register<ICerts, TestCerts>();
            ForgetCaCertificate();
        }

        /// <summary>The app's own certificates are back for the tests after this one.</summary>
        public void Dispose()
        {
            DependencyService.Register<ICerts, AndroidLibrary.DependencyServices.CertsAndroid>();
            ForgetCaCertificate();
        }

        /// <summary>Utils keeps the CA it loaded first (another class's test may have loaded the app's): it is loaded again.</summary>
        private static void ForgetCaCertificate() =>
            typeof(Utils).GetField("_caCertificate", BindingFlags.NonPublic | BindingFlags.Static).SetValue(null, null);

        /// <summary>
        /// Opens a connection to a gateway stand-in (secure when it has a certificate), sends a
        /// session request and returns whether the socket opened (null: neither opened nor
        /// refused in time), the request's id and the reply (null when none came).
        /// </summary>
        private static async Task<(bool? opened, string msgId, SessionResponse reply)> Session(X509Certificate2 gatewayCertificate)
        {
            var port = TestGateway.FreePort();
            var server = TestGateway.Start(port, gatewayCertificate, request => TestGateway.SessionReply(request));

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
                if (await Task.WhenAny(opened.Task, Task.Delay(15000)) != opened.Task)
                    return (null, null, null);
                if (!opened.Task.Result)
                    return (false, null, null);

                var msgId = await IPConnectorBroker.DoSession(connection, "AA:BB:CC:DD:EE:FF", gatewayCertificate != null);
                if (await Task.WhenAny(reply.Task, Task.Delay(15000)) != reply.Task)
                    return (true, msgId, null);
                return (true, msgId, reply.Task.Result);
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
            // A gateway certificate issued by the CA the app knows.
            var (opened, msgId, reply) = await Session(TestGateway.Issued("CN=Gateway gw1", Ca));

            Assert.True(opened);
            Assert.NotNull(reply);
            Assert.Equal(msgId, reply.Msgid);
            Assert.Equal(1234, reply.Result[0].Communication.Ipport);
        }

        [Fact]
        public async Task GatewayWithACertificateOfAnotherIssuerIsRefused()
        {
            var (opened, msgId, reply) = await Session(TestGateway.SelfSigned("CN=Somebody Else"));

            // The socket was closed by the certificate check, not left waiting.
            Assert.False(opened);
            Assert.Null(reply);
        }

        [Fact]
        public async Task GatewayWithACertificateNamedAfterTheCaButNotIssuedByItIsRefused()
        {
            var (opened, msgId, reply) = await Session(TestGateway.SelfSigned(Ca.Subject));

            Assert.False(opened);
            Assert.Null(reply);
        }

        /// <summary>
        /// Opens a connection to a plain gateway stand-in at the path given, runs the step on it while
        /// the app's log (standard error) is kept, then releases it; returns the port and the log.
        /// </summary>
        private static async Task<(int port, string log)> LoggedWhileOpen(string path, Func<WebSocketConnection, WebSocketServer, Task> step)
        {
            var port = TestGateway.FreePort();
            var server = TestGateway.Start(port, null, request => TestGateway.SessionReply(request));
            var log = new StringWriter();
            var standardError = Console.Error;
            Console.SetError(TextWriter.Synchronized(log));
            var connection = new WebSocketConnection($"ws://127.0.0.1:{port}{path}", false, "AG+", "gw1", false);
            try
            {
                var opened = new TaskCompletionSource<bool>();
                connection.ConnectionEstablished += (s, e) => opened.TrySetResult(true);
                connection.Open();
                Assert.Same(opened.Task, await Task.WhenAny(opened.Task, Task.Delay(15000)));
                await step(connection, server);
            }
            finally
            {
                connection.Release();
                Console.SetError(standardError);
                server.Stop();
            }
            return (port, log.ToString());
        }

        [Fact]
        public async Task AccessTokenOfTheUrlIsNotLoggedOnAndroid()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            var (port, log) = await LoggedWhileOpen("/ws?access_token=token-of-mario", (connection, server) => Task.CompletedTask);

            Assert.Contains($"OPENING websocket. Url: ws://127.0.0.1:{port}/ws?", log);
            Assert.DoesNotContain("token-of-mario", log);
        }

        [Fact]
        public async Task AttachPasswordIsNotLogged()
        {
            var (_, log) = await LoggedWhileOpen("/ws", (connection, server) =>
                IPConnectorBroker.DoAttach(connection, "gw1", "mario", "u-mario", "lago-pw", "AA:BB:CC:DD:EE:FF", "it", true));

            Assert.Contains("\"username\": \"mario\"", log);
            Assert.DoesNotContain("lago-pw", log);
        }

        [Fact]
        public async Task DisposedConnectionClosesItsSocket()
        {
            await LoggedWhileOpen("/ws", async (connection, server) =>
            {
                var sessions = server.WebSocketServices["/ws"].Sessions;
                Assert.Equal(1, sessions.Count);

                connection.Dispose();

                // The gateway sees the socket closed.
                for (var i = 0; i < 100 && sessions.Count > 0; i++)
                    await Task.Delay(100);
                Assert.Equal(0, sessions.Count);
            });
        }
    }
}
