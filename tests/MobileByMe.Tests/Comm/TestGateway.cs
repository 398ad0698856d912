using System;
using System.IO;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Threading;
using System.Threading.Tasks;
using Comm.IPConnector;
using Newtonsoft.Json.Linq;
using WebSocketSharp;
using WebSocketSharp.Server;
using Xamarin.Forms;
using Xamarin.Forms.Internals;

namespace MobileByMe.Tests.Comm
{
    /// <summary>
    /// A websocket gateway stand-in on 127.0.0.1 for the tests: each request it receives is
    /// answered with the text the test gives for it (no answer when that is null).
    /// </summary>
    public static class TestGateway
    {
        private class Behavior : WebSocketBehavior
        {
            private readonly Func<JObject, string> _answer;

            public Behavior(Func<JObject, string> answer)
            {
                _answer = answer;
                Protocol = IPConnectorProtocol.ProtocolTag;
            }

            protected override void OnMessage(MessageEventArgs e)
            {
                var reply = _answer(JObject.Parse(e.Data));
                if (reply != null)
                    Send(reply);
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

        public static void EnsureFormsPlatform()
        {
            try
            {
                _ = Device.PlatformServices;
            }
            catch (InvalidOperationException)
            {
                Device.PlatformServices = new TestPlatform();
            }
        }

        public static X509Certificate2 SelfSigned(string subject)
        {
            using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            var request = new CertificateRequest(subject, key, HashAlgorithmName.SHA256);
            request.CertificateExtensions.Add(new X509BasicConstraintsExtension(true, false, 0, true));
            using var cert = request.CreateSelfSigned(DateTimeOffset.Now.AddDays(-1), DateTimeOffset.Now.AddDays(1));
            return X509CertificateLoader.LoadPkcs12(cert.Export(X509ContentType.Pfx), null);
        }

        /// <summary>A certificate of that subject issued (signed) by the issuer given, which holds its private key.</summary>
        public static X509Certificate2 Issued(string subject, X509Certificate2 issuer)
        {
            using var key = ECDsa.Create(ECCurve.NamedCurves.nistP256);
            var request = new CertificateRequest(subject, key, HashAlgorithmName.SHA256);
            using var cert = request.Create(issuer, issuer.NotBefore, issuer.NotAfter, RandomNumberGenerator.GetBytes(16));
            using var withKey = cert.CopyWithPrivateKey(key);
            return X509CertificateLoader.LoadPkcs12(withKey.Export(X509ContentType.Pfx), null);
        }

        public static int FreePort()
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            var port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            return port;
        }

        /// <summary>Starts a gateway on the given port at /ws (secure when it has a certificate).</summary>
        public static WebSocketServer Start(int port, X509Certificate2 certificate, Func<JObject, string> answer)
        {
            var server = new WebSocketServer(IPAddress.Loopback, port, certificate != null);
            if (certificate != null)
            {
                server.SslConfiguration.ServerCertificate = certificate;
                server.SslConfiguration.EnabledSslProtocols = System.Security.Authentication.SslProtocols.Tls12;
            }
            server.AddWebSocketService("/ws", () => new Behavior(answer));
            server.Start();
            return server;
        }

        /// <summary>The session reply of the code's own mock, answering the given request with the token given.</summary>
        public static string SessionReply(JObject request, string token = null)
        {
            var reply = JObject.Parse(Mocks.SessionResponse);
            reply["msgid"] = request["msgid"];
            if (token != null)
                reply["result"][0]["token"] = token;
            return reply.ToString(Newtonsoft.Json.Formatting.None);
        }
    }
}
