// Stand-in for the cloud backend the app talks to (Comm.Backend.Endpoint): HTTPS on 127.0.0.1 with a
// certificate made at start, signed by a CA made with it (written as cloud-ca-<port>.crt for the
// app's assets). It answers the reachability check and ping, the F-Droid index of a folder of packages,
// historical data (kept as received), the token endpoint for the one user it is started with, the
// websocket relay to the gateway stand-in, and MQTTnet's broker (over websocket, /mqtt) for the log
// topics. Every answer is computed from the request and its state.
using System;
using System.Collections.Concurrent;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.WebSockets;
using System.Security.Cryptography;
using System.Security.Cryptography.X509Certificates;
using System.Text;
using System.Text.Json;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Xml.Linq;
using Microsoft.AspNetCore.Builder;
using Microsoft.AspNetCore.Hosting;
using Microsoft.AspNetCore.Hosting.Server.Features;
using Microsoft.AspNetCore.Http;
using Microsoft.Extensions.DependencyInjection;
using Microsoft.Extensions.Logging;
using MQTTnet;
using MQTTnet.AspNetCore;
using MQTTnet.Protocol;
using MQTTnet.Server;

namespace CloudStandIn {
    public sealed class Cloud : IDisposable {
        readonly string user, password, dataDir, gatewayUrl, repoDir;
        readonly TimeSpan tokenLifetime;
        readonly byte[] tokenKey = RandomNumberGenerator.GetBytes (32);
        readonly ConcurrentDictionary<string, string> refreshTokens = new ConcurrentDictionary<string, string> ();
        readonly ConcurrentDictionary<string, int> logConfigVersions = new ConcurrentDictionary<string, int> ();
        int sessions;
        WebApplication app;
        MqttServer broker;

        /// <summary>What the app posted to historicaldata, as received: plant, device, body.</summary>
        public ConcurrentQueue<(string Plant, string Device, string Body)> HistoricalData { get; } = new ConcurrentQueue<(string, string, string)> ();
        /// <summary>The messages published to the broker: topic, payload.</summary>
        public ConcurrentQueue<(string Topic, string Payload)> Published { get; } = new ConcurrentQueue<(string, string)> ();
        public string Url { get; private set; }
        public string CaPath { get; private set; }
        public Action<string> Log { get; set; } = Console.WriteLine;
        /// <summary>Cancelled when the server stops (Stop, Ctrl+C, SIGTERM).</summary>
        public CancellationToken Stopping => app.Lifetime.ApplicationStopping;

        public void Stop () => app.StopAsync ().GetAwaiter ().GetResult ();

        Cloud (string user, string password, string dataDir, string gatewayUrl, TimeSpan tokenLifetime, string repoDir)
        {
            this.user = user; this.password = password; this.dataDir = dataDir; this.gatewayUrl = gatewayUrl;
            this.tokenLifetime = tokenLifetime; this.repoDir = repoDir;
        }

        /// <summary>Listens on server ("host:port", the host this machine), CA written to dataDir and caDir.</summary>
        public static Cloud Start (string server, string user, string password, string dataDir, string gatewayUrl, string caDir, TimeSpan tokenLifetime, string repoDir)
        {
            var cloud = new Cloud (user, password, dataDir, gatewayUrl, tokenLifetime, repoDir);
            var port = server.Contains (':') ? int.Parse (server.Substring (server.LastIndexOf (':') + 1)) : 443;
            var (ca, certificate) = MakeCertificates ();

            var builder = WebApplication.CreateBuilder (new WebApplicationOptions { ContentRootPath = AppContext.BaseDirectory });
            builder.Logging.ClearProviders ();
            builder.WebHost.ConfigureKestrel (k => k.Listen (IPAddress.Loopback, port, l => l.UseHttps (h => {
                h.ServerCertificate = certificate;
                h.ServerCertificateChain = new X509Certificate2Collection (ca);
            })));
            builder.Services.AddHostedMqttServer (o => o.WithoutDefaultEndpoint ()).AddMqttConnectionHandler ().AddConnections ();
            var app = cloud.app = builder.Build ();
            app.UseWebSockets ();
            app.UseMqttServer (broker => {
                cloud.broker = broker;
                broker.InterceptingPublishAsync += cloud.OnPublish;
            });
            app.MapMqtt ("/mqtt");
            app.MapMethods ("/", new[] { "GET", "HEAD" }, () => $"cloud stand-in for {user}");
            app.MapGet ("/ping", () => $"pong {DateTime.UtcNow:o}");
            app.MapPost ("/oauth2/token", cloud.Token);
            app.MapPost ("/plants/{plant}/devices/{device}/historicaldata", cloud.ReceiveHistoricalData);
            app.MapGet ("/fdroid/repo/index.xml", cloud.FdroidIndex);
            app.MapGet ("/fdroid/repo/{file}", cloud.FdroidPackage);
            app.Map ("/ws/{duid}", cloud.Relay);
            app.StartAsync ().GetAwaiter ().GetResult ();
            Directory.CreateDirectory (dataDir);
            cloud.CaPath = Path.Combine (caDir ?? dataDir, $"cloud-ca-{port}.crt");
            Directory.CreateDirectory (Path.GetDirectoryName (cloud.CaPath));
            File.WriteAllText (cloud.CaPath, ca.ExportCertificatePem ());
            var address = app.Services.GetRequiredService<Microsoft.AspNetCore.Hosting.Server.IServer> ().Features.Get<IServerAddressesFeature> ().Addresses.First ();
            cloud.Url = "https://" + server.Substring (0, server.Contains (':') ? server.LastIndexOf (':') : server.Length) + ":" + new Uri (address).Port;
            return cloud;
        }

        static (X509Certificate2 Ca, X509Certificate2 Server) MakeCertificates ()
        {
            var from = DateTimeOffset.UtcNow.AddDays (-1);
            var to = DateTimeOffset.UtcNow.AddDays (30);
            using var caKey = RSA.Create (2048);
            var caRequest = new CertificateRequest ($"CN=Cloud stand-in CA {Guid.NewGuid ():N}", caKey, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            caRequest.CertificateExtensions.Add (new X509BasicConstraintsExtension (true, false, 0, true));
            caRequest.CertificateExtensions.Add (new X509KeyUsageExtension (X509KeyUsageFlags.KeyCertSign | X509KeyUsageFlags.CrlSign, true));
            caRequest.CertificateExtensions.Add (new X509SubjectKeyIdentifierExtension (caRequest.PublicKey, false));
            var ca = caRequest.CreateSelfSigned (from, to);

            using var key = RSA.Create (2048);
            var request = new CertificateRequest ("CN=localhost", key, HashAlgorithmName.SHA256, RSASignaturePadding.Pkcs1);
            var names = new SubjectAlternativeNameBuilder ();
            names.AddDnsName ("localhost");
            names.AddIpAddress (IPAddress.Loopback);
            request.CertificateExtensions.Add (names.Build ());
            request.CertificateExtensions.Add (new X509BasicConstraintsExtension (false, false, 0, false));
            request.CertificateExtensions.Add (new X509EnhancedKeyUsageExtension (new OidCollection { new Oid ("1.3.6.1.5.5.7.3.1") }, false));
            request.CertificateExtensions.Add (X509AuthorityKeyIdentifierExtension.CreateFromCertificate (ca, true, false));
            using var signed = request.Create (ca, from, to, RandomNumberGenerator.GetBytes (16));
            using var withKey = signed.CopyWithPrivateKey (key);
            return (ca, X509CertificateLoader.LoadPkcs12 (withKey.Export (X509ContentType.Pkcs12), null));
        }

        #region Sign-in and tokens

        /// <summary>
        /// Signs the user in as the sign-in service would: a new refresh token and an access token
        /// valid for lifetime (the started lifetime by default), as the account properties the app keeps.
        /// </summary>
        public Dictionary<string, string> SignIn (TimeSpan? lifetime = null)
        {
            var refreshToken = Convert.ToHexString (RandomNumberGenerator.GetBytes (16));
            refreshTokens[refreshToken] = user;
            return Tokens (refreshToken, lifetime ?? tokenLifetime);
        }

        /// <summary>Leaves the account where the app reads it: oauth2_account in its preferences file under androidData.</summary>
        public static string LeaveAccount (string androidData, Dictionary<string, string> account)
        {
            if (string.IsNullOrEmpty (androidData))
                return null;
            var path = Path.Combine (androidData, "shared_prefs", "xamarin.essentials.json");
            var preferences = File.Exists (path) ? JsonSerializer.Deserialize<Dictionary<string, string>> (File.ReadAllText (path)) : new Dictionary<string, string> ();
            preferences["oauth2_account"] = JsonSerializer.Serialize (account);
            Directory.CreateDirectory (Path.GetDirectoryName (path));
            File.WriteAllText (path, JsonSerializer.Serialize (preferences));
            return path;
        }

        /// <summary>Forgets every refresh token: the next renewal is refused.</summary>
        public int Revoke ()
        {
            var count = refreshTokens.Count;
            refreshTokens.Clear ();
            return count;
        }

        Dictionary<string, string> Tokens (string refreshToken, TimeSpan lifetime)
        {
            var expires = DateTimeOffset.UtcNow.Add (lifetime).ToUnixTimeSeconds ();
            var header = Base64Url (Encoding.UTF8.GetBytes ("{\"alg\":\"HS256\",\"typ\":\"JWT\"}"));
            var payload = Base64Url (JsonSerializer.SerializeToUtf8Bytes (new { sub = user, exp = expires }));
            var signature = Base64Url (HMACSHA256.HashData (tokenKey, Encoding.ASCII.GetBytes (header + "." + payload)));
            return new Dictionary<string, string> {
                ["access_token"] = header + "." + payload + "." + signature,
                ["refresh_token"] = refreshToken,
                ["token_type"] = "Bearer",
                ["expires_in"] = ((long) lifetime.TotalSeconds).ToString (),
            };
        }

        static string Base64Url (byte[] bytes) => Convert.ToBase64String (bytes).TrimEnd ('=').Replace ('+', '-').Replace ('/', '_');

        /// <summary>The user of a valid, unexpired bearer token signed here, else null.</summary>
        string BearerUser (HttpRequest request)
        {
            var parts = request.Headers.Authorization.ToString ().Replace ("Bearer ", "").Split ('.');
            if (parts.Length != 3 || Base64Url (HMACSHA256.HashData (tokenKey, Encoding.ASCII.GetBytes (parts[0] + "." + parts[1]))) != parts[2])
                return null;
            var json = parts[1].Replace ('-', '+').Replace ('_', '/');
            using var payload = JsonDocument.Parse (Convert.FromBase64String (json.PadRight (json.Length + (4 - json.Length % 4) % 4, '=')));
            return payload.RootElement.GetProperty ("exp").GetInt64 () > DateTimeOffset.UtcNow.ToUnixTimeSeconds () ? payload.RootElement.GetProperty ("sub").GetString () : null;
        }

        /// <summary>OAuth2 token endpoint: grant_type refresh_token (a token issued here) or password (the started user).</summary>
        async Task<IResult> Token (HttpRequest request)
        {
            var form = await request.ReadFormAsync ();
            string refreshToken = form["refresh_token"];
            var granted = form["grant_type"] == "refresh_token" && refreshToken != null && refreshTokens.TryGetValue (refreshToken, out var owner) && owner == user
                || form["grant_type"] == "password" && form["username"] == user && form["password"] == password;
            Log ($"token: {form["grant_type"]} {(granted ? "granted" : "refused")}");
            if (!granted)
                return Results.Json (new { error = "invalid_grant" }, statusCode: 400);
            if (form["grant_type"] == "password")
                return Results.Json (SignIn ());
            return Results.Json (Tokens (refreshToken, tokenLifetime));
        }

        #endregion

        async Task<IResult> ReceiveHistoricalData (HttpRequest request, string plant, string device)
        {
            var who = BearerUser (request);
            if (who != user) {
                Log ($"historicaldata for plant {plant}: unauthorized");
                return Results.Unauthorized ();
            }
            var body = await new StreamReader (request.Body).ReadToEndAsync ();
            HistoricalData.Enqueue ((plant, device, body));
            var folder = Path.Combine (dataDir, "historicaldata");
            Directory.CreateDirectory (folder);
            File.AppendAllText (Path.Combine (folder, $"{plant}_{device}.log"), $"{DateTime.UtcNow:o} {body}{Environment.NewLine}");
            Log ($"historicaldata: plant {plant}, device {device}, {body.Length} bytes from {who}");
            return Results.Ok ();
        }

        /// <summary>
        /// The repository index made from the folder of packages: each `id_versioncode.apk` is one
        /// package of application `id`; its text lines (`package=`, `versioncode=`, `version=`, `name=`)
        /// stand for what the APK's manifest holds (the index reads the version name and the label).
        /// </summary>
        IResult FdroidIndex ()
        {
            var packages = (Directory.Exists (repoDir) ? Directory.GetFiles (repoDir, "*.apk") : Array.Empty<string> ())
                .Select (path => (Path: path, Match: Regex.Match (Path.GetFileName (path), @"^(.+)_(\d+)\.apk$")))
                .Where (p => p.Match.Success)
                .Select (p => (p.Path, Id: p.Match.Groups[1].Value, Code: p.Match.Groups[2].Value,
                    Fields: File.ReadLines (p.Path).Select (l => l.Split ('=', 2)).Where (f => f.Length == 2).ToDictionary (f => f[0].Trim (), f => f[1].Trim ())));
            var index = new XElement ("fdroid", new XElement ("repo", new XAttribute ("name", "cloud stand-in")),
                packages.GroupBy (p => p.Id).OrderBy (g => g.Key).Select (app => new XElement ("application", new XAttribute ("id", app.Key),
                    new XElement ("id", app.Key),
                    new XElement ("name", app.Select (p => p.Fields.GetValueOrDefault ("name")).FirstOrDefault (n => n != null) ?? app.Key),
                    app.OrderByDescending (p => long.Parse (p.Code)).Select (p => new XElement ("package",
                        new XElement ("version", p.Fields.GetValueOrDefault ("version") ?? p.Code),
                        new XElement ("versioncode", p.Code),
                        new XElement ("apkname", Path.GetFileName (p.Path)),
                        new XElement ("added", File.GetLastWriteTimeUtc (p.Path).ToString ("yyyy-MM-dd")))))));
            Log ($"fdroid index: {index.Elements ("application").Count ()} applications");
            return Results.Text (new XDocument (index).ToString (), "application/xml");
        }

        /// <summary>A package of the repository, as the app downloads it to install it.</summary>
        IResult FdroidPackage (string file)
        {
            var path = Path.Combine (repoDir, Path.GetFileName (file));
            if (!file.EndsWith (".apk") || !File.Exists (path)) {
                Log ($"fdroid: {file} not found");
                return Results.NotFound ();
            }
            Log ($"fdroid: {file} downloaded");
            return Results.File (path, "application/vnd.android.package-archive", file);
        }

        #region Relay

        /// <summary>The gateway's websocket relayed: the app's socket joined to one opened to the gateway stand-in.</summary>
        async Task Relay (HttpContext context, string duid)
        {
            if (!context.WebSockets.IsWebSocketRequest || gatewayUrl == null) {
                context.Response.StatusCode = gatewayUrl == null ? 502 : 400;
                return;
            }
            var protocol = context.WebSockets.WebSocketRequestedProtocols.FirstOrDefault ();
            // The cloud holds the gateway's session: the app's socket goes on from the attach. A
            // socket the gateway drops before the session's reply is opened again (three tries).
            ClientWebSocket gateway = null;
            string reply = null;
            for (var attempt = 1; reply == null; attempt++) {
                gateway?.Dispose ();
                gateway = new ClientWebSocket ();
                if (protocol != null)
                    gateway.Options.AddSubProtocol (protocol);
                var session = $"cloud-session-{Interlocked.Increment (ref sessions)}";
                try {
                    await gateway.ConnectAsync (new Uri (gatewayUrl), context.RequestAborted);
                    await gateway.SendAsync (Encoding.UTF8.GetBytes (JsonSerializer.Serialize (new { type = "request", function = "session", source = "cloud", target = duid, msgid = session, args = Array.Empty<object> () })),
                        WebSocketMessageType.Text, true, context.RequestAborted);
                    var buffer = new byte[64 * 1024];
                    string received;
                    do {
                        var frame = await gateway.ReceiveAsync (buffer, context.RequestAborted);
                        if (frame.MessageType == WebSocketMessageType.Close)
                            throw new WebSocketException ("closed before the session's reply");
                        received = Encoding.UTF8.GetString (buffer, 0, frame.Count);
                    } while (!received.Contains (session));
                    reply = received;
                } catch (Exception e) when (attempt < 3) {
                    Log ($"relay {duid}: gateway {gatewayUrl} dropped the socket ({e.Message}), again");
                    await Task.Delay (200);
                } catch (Exception e) {
                    Log ($"relay {duid}: gateway {gatewayUrl} unreachable: {e.Message}");
                    gateway.Dispose ();
                    context.Response.StatusCode = 502;
                    return;
                }
            }
            using var _ = gateway;
            using var device = await context.WebSockets.AcceptWebSocketAsync (protocol);
            Log ($"relay {duid}: app joined to {gatewayUrl} ({(reply.Contains ("\"error\":0") ? "session open" : "session refused")})");
            await Task.WhenAny (Pump (device, gateway), Pump (gateway, device));
            Log ($"relay {duid}: closed");
        }

        static async Task Pump (WebSocket from, WebSocket to)
        {
            var buffer = new byte[64 * 1024];
            try {
                while (true) {
                    var received = await from.ReceiveAsync (buffer, CancellationToken.None);
                    if (received.MessageType == WebSocketMessageType.Close) {
                        await to.CloseOutputAsync (received.CloseStatus ?? WebSocketCloseStatus.NormalClosure, received.CloseStatusDescription, CancellationToken.None);
                        return;
                    }
                    await to.SendAsync (new ArraySegment<byte> (buffer, 0, received.Count), received.MessageType, received.EndOfMessage, CancellationToken.None);
                }
            } catch (Exception) {
                to.Abort ();
            }
        }

        #endregion

        #region Broker

        Task OnPublish (InterceptingPublishEventArgs e)
        {
            var topic = e.ApplicationMessage.Topic;
            var payload = e.ApplicationMessage.ConvertPayloadToString ();
            Published.Enqueue ((topic, payload));
            // A device's own config (device/<serial>/logmngrconfig/v10) tells its serial and version.
            var config = Regex.Match (topic, "^device/([^/]*)/logmngrconfig/v10$");
            if (config.Success) {
                using var json = JsonDocument.Parse (payload);
                logConfigVersions[config.Groups[1].Value] = json.RootElement.TryGetProperty ("version", out var v) ? v.GetInt32 () : 0;
            }
            Log ($"mqtt {topic}: {payload}");
            return Task.CompletedTask;
        }

        /// <summary>Sends each device seen on the broker a cloud log config newer than its own (retained).</summary>
        public string SetCloudLog (bool enable)
        {
            foreach (var (serial, version) in logConfigVersions.ToArray ()) {
                var config = JsonSerializer.Serialize (new { version = version + 1, enableCloudLog = enable, CloudSystemLevel = "debug" });
                var message = new MqttApplicationMessageBuilder ().WithTopic ($"device/{serial}/logmngrconfig/c2d/v10").WithPayload (config).WithRetainFlag ().Build ();
                broker.InjectApplicationMessage (new InjectedMqttApplicationMessage (message)).GetAwaiter ().GetResult ();
                logConfigVersions[serial] = version + 1;
                Log ($"cloud log config for device '{serial}': {config}");
            }
            return $"cloud log {(enable ? "on" : "off")} for {logConfigVersions.Count} device(s)";
        }

        #endregion

        public void Dispose ()
        {
            app?.StopAsync ().GetAwaiter ().GetResult ();
            (app as IAsyncDisposable)?.DisposeAsync ().AsTask ().GetAwaiter ().GetResult ();
            if (CaPath != null && !CaPath.StartsWith (dataDir))
                File.Delete (CaPath);
        }
    }
}
