// Stand-in for the home gateway, a server that commands the plant's devices: a websocket server on
// 127.0.0.1 (path /ws, sub-protocol ipconnector-protocol) answering the IPConnector requests over a
// plant read from a JSON file (plant.json beside it, with the plant.*.json beside that merged in).
// Every reply is computed from the request and the plant's current state; a changed state is
// pushed to the attached clients as changestatus. Its DNS-SD record (the service the app browses,
// with the TXT keys it reads) is answered by unicast on UDP 127.0.0.1 at the same port number,
// since multicast does not reach 127.0.0.1; a video gateway takes its SIP messages there too (GatewayServer.Sip.cs).
// A request is answered by the method marked [Request("function")], a command by the rule marked
// [Command("SFE_Cmd_...")] (else it sets its SFE_State_...); other files of this partial class add theirs.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Net.WebSockets;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using Makaretu.Dns;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GatewayStandIn
{
    public sealed partial class GatewayServer : IDisposable
    {
        public const string ServiceType = "_melveto-devctrl._tcp.local";

        // Error codes of the protocol (Comm.IPConnector.ErrorCodes).
        private const int ErrPermissionDenied = 2, ErrInvalidToken = 5, ErrMalformedArgs = 7, ErrUnknownFunction = 8,
            ErrData = 10, ErrInvalidUser = 12, ErrSession = 16, ErrSceneNotSaved = 20, ErrInvalidPwd = 21, ErrLangNotSupported = 31;

        /// <summary>Requests answered without the token the attach gave.</summary>
        private static readonly HashSet<string> WithoutToken = new HashSet<string> { "session", "connect", "attach", "keepalive", "detach" };

        private readonly JObject _plant;
        private readonly object _gate = new object();
        private readonly List<Client> _clients = new List<Client>();
        private readonly Dictionary<string, Func<Client, JObject, JArray>> _handlers = new Dictionary<string, Func<Client, JObject, JArray>>();
        private readonly Dictionary<string, Func<JObject, JObject, string, IEnumerable<JObject>>> _rules = new Dictionary<string, Func<JObject, JObject, string, IEnumerable<JObject>>>();
        private readonly HttpListener _server;
        private readonly UdpClient _dnsSd;
        private long _msgId = 1000;

        public int Port { get; }
        public Action<string> Log { get; set; } = Console.WriteLine;
        private string DeviceUid => (string)_plant["gateway"]["deviceuid"];

        public GatewayServer(JObject plant, int port)
        {
            _plant = plant;
            Port = port;
            // One handler per request function (a reply is sent for each non-null result), one rule per command.
            foreach (var method in typeof(GatewayServer).GetMethods(BindingFlags.Instance | BindingFlags.NonPublic))
            {
                foreach (var request in method.GetCustomAttributes<RequestAttribute>())
                    _handlers[request.Function] = method.CreateDelegate<Func<Client, JObject, JArray>>(this);
                foreach (var command in method.GetCustomAttributes<CommandAttribute>())
                    _rules[command.Sfetype] = method.CreateDelegate<Func<JObject, JObject, string, IEnumerable<JObject>>>(this);
            }
            // .NET's own listener serves the websocket: websocket-sharp's server dropped a socket whose first
            // message came while it was still opening it (handed on through delegate BeginInvoke, which .NET lacks).
            _server = new HttpListener();
            _server.Prefixes.Add($"http://127.0.0.1:{port}/ws/");
            _dnsSd = new UdpClient(new IPEndPoint(IPAddress.Loopback, port));
        }

        /// <summary>The plant of the file, with the plant.*.json files beside it merged in (their lists appended).</summary>
        public static GatewayServer FromFile(string path, int port)
        {
            var plant = JObject.Parse(File.ReadAllText(path));
            var folder = Path.GetDirectoryName(Path.GetFullPath(path));
            foreach (var part in Directory.GetFiles(folder, "plant.*.json").Where(f => Path.GetFullPath(f) != Path.GetFullPath(path)).OrderBy(f => f))
                plant.Merge(JObject.Parse(File.ReadAllText(part)), new JsonMergeSettings { MergeArrayHandling = MergeArrayHandling.Concat });
            return new GatewayServer(plant, port);
        }

        public void Start()
        {
            _server.Start();
            Task.Run(AcceptClients);
            Task.Run(AnswerDnsSd);
            Log($"gateway {DeviceUid} ({_plant["gateway"]["model"]}) of plant {_plant["plantuid"]} on ws://127.0.0.1:{Port}/ws, DNS-SD on udp 127.0.0.1:{Port}");
        }

        public void Dispose()
        {
            _dnsSd.Dispose();
            List<Client> open;
            lock (_gate)
                open = _clients.ToList();
            foreach (var client in open)
                client.Close();
            // The listener's own cleanup writes to the connections it handed on as websockets, some closed already.
            try { _server.Close(); }
            catch (Exception e) when (e is ObjectDisposedException || e is IOException) { }
        }

        /// <summary>Each websocket opened on /ws (sub-protocol ipconnector-protocol, when asked) becomes a client.</summary>
        private async Task AcceptClients()
        {
            try
            {
                while (true)
                {
                    var context = await _server.GetContextAsync();
                    _ = Task.Run(async () =>
                    {
                        if (!context.Request.IsWebSocketRequest)
                        {
                            context.Response.StatusCode = 400;
                            context.Response.Close();
                            return;
                        }
                        var protocol = (context.Request.Headers["Sec-WebSocket-Protocol"] ?? "").Contains("ipconnector-protocol") ? "ipconnector-protocol" : null;
                        await new Client(this, (await context.AcceptWebSocketAsync(protocol, TimeSpan.Zero)).WebSocket).Receive();
                    });
                }
            }
            catch (Exception e) when (e is HttpListenerException || e is ObjectDisposedException) { }
        }

        /// <summary>A change made at the plant itself: the element takes the value and the attached clients are told.</summary>
        public bool Set(int idsf, string sfetype, string value)
        {
            lock (_gate)
            {
                var element = Element(idsf, sfetype);
                if (element == null)
                    return false;
                element["value"] = value;
                ChangeStatus(idsf, element);
                return true;
            }
        }

        /// <summary>The gateway ends its clients' attach: each is sent an expire request with the reason and the seconds to wait.</summary>
        public void Expire(int reason, int seconds)
        {
            lock (_gate)
            {
                foreach (var client in _clients.Where(c => c.Token != null))
                {
                    client.Push(Request(client, "expire", new JArray(new JObject { ["reason"] = reason, ["value"] = seconds }), true));
                    client.Token = null;
                }
            }
            Log($"expire reason {reason}, reconnect after {seconds} s");
        }

        /// <summary>The current elements of a function, as getstatus gives them.</summary>
        public JArray State(int idsf)
        {
            lock (_gate)
                return (JArray)Function(idsf)?["elements"]?.DeepClone();
        }

        public IEnumerable<JObject> Functions(string category)
        {
            lock (_gate)
                return _plant["functions"].Cast<JObject>().Where(f => (string)f["category"] == category).Select(f => (JObject)f.DeepClone()).ToList();
        }

        private void Handle(Client client, string text)
        {
            JObject request;
            try { request = JObject.Parse(text); }
            catch (JsonException) { Log("malformed message dropped"); return; }
            var function = (string)request["function"];
            if ((string)request["type"] != "request")
            {
                Log($"{function} answered by {client.Source} (error {request["error"]})");
                return;
            }

            JArray result;
            var error = 0;
            lock (_gate)
            {
                try
                {
                    if (!_handlers.TryGetValue(function ?? string.Empty, out var handler))
                        throw new Refused(ErrUnknownFunction);
                    if (!WithoutToken.Contains(function) && (client.Token == null || (string)request["token"] != client.Token))
                        throw new Refused(ErrInvalidToken);
                    result = handler(client, request);
                }
                catch (Refused refused)
                {
                    error = refused.Code;
                    result = new JArray();
                }
                catch (Exception e) when (e is NullReferenceException || e is InvalidCastException || e is ArgumentException || e is FormatException)
                {
                    error = ErrMalformedArgs;
                    result = new JArray();
                }
            }
            Log($"{function} {request["msgid"]}: {(error == 0 ? "ok" : "error " + error)}");
            if (result == null)
                return;
            client.Push(new JObject
            {
                ["type"] = "response",
                ["function"] = function,
                ["source"] = DeviceUid,
                ["target"] = request["source"],
                ["msgid"] = request["msgid"],
                ["error"] = error,
                ["result"] = result,
            }.ToString(Formatting.None));
        }

        #region Requests

        [Request("session")]
        private JArray Session(Client client, JObject request)
        {
            client.SessionToken = NewToken();
            client.Source = (string)request["source"];
            return new JArray(new JObject
            {
                ["serverinfo"] = ServerInfo(null),
                ["communication"] = new JObject { ["ipport"] = Port },
                ["token"] = client.SessionToken,
            });
        }

        [Request("attach")]
        private JArray Attach(Client client, JObject request)
        {
            if (client.SessionToken == null)
                throw new Refused(ErrSession);
            var args = (JObject)request["args"][0];
            var credential = args["credential"];
            var user = _plant["users"].FirstOrDefault(u => (string)u["username"] == (string)credential["username"] || (string)u["useruid"] == (string)credential["useruid"]);
            if (user == null)
                throw new Refused(ErrInvalidUser);
            if ((string)user["password"] != (string)credential["password"])
                throw new Refused(ErrInvalidPwd);
            client.Token = NewToken();
            client.Source = (string)request["source"];
            var result = new JObject
            {
                ["serverinfo"] = ServerInfo((string)args["clientinfo"]?["lang"]),
                ["plantname"] = _plant["plantname"],
                ["plantuid"] = _plant["plantuid"],
                ["usertype"] = user["usertype"],
                ["token"] = client.Token,
                ["sfcategory"] = _plant["sfcategory"].DeepClone(),
            };
            if (_plant["sipdata"] != null)
                result["sipdata"] = _plant["sipdata"].DeepClone();
            return new JArray(result);
        }

        [Request("retrievelangdictionary")]
        private JArray RetrieveLangDictionary(Client client, JObject request)
        {
            var lang = (string)request["args"][0]["lang"];
            var dictionary = _plant["dictionaries"]?[lang] ?? throw new Refused(ErrLangNotSupported);
            return new JArray(new JObject { ["lang"] = lang, ["hash"] = Hash(dictionary), ["dictionary"] = dictionary.DeepClone() });
        }

        [Request("ambientdiscovery")]
        private JArray AmbientDiscovery(Client client, JObject request) =>
            new JArray(_plant["ambients"].Select(a => new JObject
            {
                ["idambient"] = a["idambient"],
                ["name"] = a["name"],
                ["dictkey"] = a["dictkey"],
                ["idparent"] = a["idparent"],
                ["hash"] = Hash(a),
            }));

        /// <summary>The functions of the category asked, grouped by room (only the rooms asked, when some are).</summary>
        [Request("sfdiscovery")]
        private JArray SfDiscovery(Client client, JObject request)
        {
            var category = (string)request["args"][0]["sfcategory"];
            var parameters = request["params"]?.FirstOrDefault();
            var rooms = parameters?["idambient"]?.Select(i => (int)i).ToList() ?? new List<int>();
            if (category == "Sai" && (string)parameters?["accesscode"] != (string)_plant["accesscode"])
                throw new Refused(ErrInvalidPwd);
            var functions = _plant["functions"].Where(f => (string)f["category"] == category && (rooms.Count == 0 || rooms.Contains((int?)f["idambient"] ?? -1)));
            // The alarm's functions, asked with the PIN, come as one list: the by-alarm discovery reads no rooms.
            if (category == "Sai")
                return new JArray(functions.Select(SfItem));
            return new JArray(functions.GroupBy(f => (int?)f["idambient"]).Select(room => new JObject { ["idambient"] = room.Key, ["sf"] = new JArray(room.Select(SfItem)) }));
        }

        private static JObject SfItem(JToken f) => new JObject
        {
            ["idsf"] = f["idsf"], ["sftype"] = f["sftype"], ["sstype"] = f["sstype"], ["name"] = f["name"], ["elements"] = f["elements"].DeepClone(),
        };

        [Request("connect")]
        private JArray Connect(Client client, JObject request) => null;

        [Request("keepalive")]
        private JArray KeepAlive(Client client, JObject request) => new JArray();

        [Request("register")]
        private JArray Register(Client client, JObject request) => Register(client, request, true);

        [Request("unregister")]
        private JArray Unregister(Client client, JObject request) => Register(client, request, false);

        private JArray Register(Client client, JObject request, bool register)
        {
            foreach (var item in request["args"])
            {
                var idsf = (int)item["idsf"];
                if (Function(idsf) == null)
                    throw new Refused(ErrData);
                if (register)
                    client.Registered.Add(idsf);
                else
                    client.Registered.Remove(idsf);
            }
            return new JArray();
        }

        [Request("getstatus")]
        private JArray GetStatus(Client client, JObject request) =>
            new JArray(request["args"].Select(item =>
            {
                var function = Function((int)item["idsf"]) ?? throw new Refused(ErrData);
                var asked = item["sfetype"]?.Select(t => (string)t).ToList() ?? new List<string>();
                return new JObject
                {
                    ["idsf"] = function["idsf"],
                    ["elements"] = new JArray(function["elements"].Where(e => asked.Count == 0 || asked.Contains((string)e["sfetype"])).Select(e => e.DeepClone())),
                };
            }));

        /// <summary>
        /// A command sets the state it commands (SFE_Cmd_X sets SFE_State_X, or the element itself
        /// when there is no such state) in the form the state has (a plain number stays one: "16%"
        /// sets "16"), and the change is pushed to the attached clients.
        /// </summary>
        [Request("doaction")]
        private JArray DoAction(Client client, JObject request)
        {
            foreach (var action in request["args"])
            {
                var idsf = (int)action["idsf"];
                var sfetype = (string)action["sfetype"];
                var command = Element(idsf, sfetype) ?? throw new Refused(ErrData);
                if ((bool?)command["enable"] == false)
                    throw new Refused(ErrPermissionDenied);
                var changed = _rules.TryGetValue(sfetype, out var rule)
                    ? rule(Function(idsf), command, (string)action["value"])
                    : new[] { SetState(Element(idsf, sfetype.Replace("SFE_Cmd_", "SFE_State_")) ?? command, (string)action["value"]) };
                foreach (var state in changed)
                {
                    Log($"sf {idsf}: {state["sfetype"]} = {state["value"]}");
                    ChangeStatus(idsf, state);
                }
            }
            return new JArray();
        }

        [Request("createscene")]
        private JArray CreateScene(Client client, JObject request)
        {
            var args = request["args"][0];
            var scene = new JObject
            {
                ["idsf"] = _plant["functions"].Max(f => (int)f["idsf"]) + 1,
                ["category"] = "Scene",
                ["idambient"] = args["idambient"],
                ["sftype"] = "SF_Scene",
                ["sstype"] = "SS_Scene",
            };
            SetScene(scene, args);
            ((JArray)_plant["functions"]).Add(scene);
            Log($"scene {scene["idsf"]} \"{scene["name"]}\" kept with functions {args["sflist"]?.ToString(Formatting.None)}");
            return new JArray(new JObject
            {
                ["idsf"] = scene["idsf"], ["sftype"] = scene["sftype"], ["sstype"] = scene["sstype"], ["name"] = scene["name"], ["elements"] = scene["elements"].DeepClone(),
            });
        }

        [Request("modifyscene")]
        private JArray ModifyScene(Client client, JObject request)
        {
            var args = request["args"][0];
            var scene = Function((int)args["idsf"]);
            if ((string)scene?["sftype"] != "SF_Scene")
                throw new Refused(ErrSceneNotSaved);
            if (args["idambient"] != null)
                scene["idambient"] = args["idambient"];
            SetScene(scene, args);
            Log($"scene {scene["idsf"]} \"{scene["name"]}\" modified");
            return new JArray();
        }

        [Request("deletescene")]
        private JArray DeleteScene(Client client, JObject request)
        {
            var scene = Function((int)request["args"][0]["idsf"]);
            if ((string)scene?["sftype"] != "SF_Scene")
                throw new Refused(ErrData);
            scene.Remove();
            Log($"scene {scene["idsf"]} deleted");
            return new JArray();
        }

        [Request("detach")]
        private JArray Detach(Client client, JObject request)
        {
            client.Token = null;
            client.Registered.Clear();
            return new JArray();
        }

        #endregion

        private void SetScene(JObject scene, JToken args)
        {
            scene["name"] = args["name"];
            KeepSceneStates(scene, args["sflist"]);
            scene["elements"] = new JArray(
                new JObject { ["sfetype"] = "SFE_Cmd_Execute", ["value"] = "", ["enable"] = true },
                new JObject { ["sfetype"] = "SFE_State_SFList", ["value"] = (args["sflist"] ?? new JArray()).ToString(Formatting.None), ["enable"] = true },
                new JObject { ["sfetype"] = "SFE_State_ActivatorList", ["value"] = (args["activatorlist"] ?? new JArray()).ToString(Formatting.None), ["enable"] = true },
                new JObject { ["sfetype"] = "SFE_State_Locked", ["value"] = "false", ["enable"] = true });
        }

        private static JObject SetElement(JObject element, string value)
        {
            element["value"] = value;
            return element;
        }

        /// <summary>The state takes the value sent in its own form: a percentage ("16%") is the plain number of a state that holds one.</summary>
        private static JObject SetState(JObject state, string value)
        {
            var percentage = Regex.Match(value ?? "", @"^(-?\d+(\.\d+)?)%$");
            return SetElement(state, percentage.Success && double.TryParse((string)state["value"], NumberStyles.Float, CultureInfo.InvariantCulture, out _) ? percentage.Groups[1].Value : value);
        }

        private JObject Function(int idsf) => _plant["functions"].Cast<JObject>().FirstOrDefault(f => (int)f["idsf"] == idsf);

        private JObject Element(int idsf, string sfetype) =>
            Function(idsf)?["elements"].Cast<JObject>().FirstOrDefault(e => (string)e["sfetype"] == sfetype);

        private void ChangeStatus(int idsf, JObject element)
        {
            var args = new JArray(new JObject { ["idsf"] = idsf, ["elements"] = new JArray(new JObject { ["sfetype"] = element["sfetype"], ["value"] = element["value"] }) });
            foreach (var client in _clients.Where(c => c.Token != null))
                client.Push(Request(client, "changestatus", args, false));
        }

        private string Request(Client client, string function, JArray args, bool requiredResponse) => new JObject
        {
            ["type"] = "request",
            ["function"] = function,
            ["source"] = DeviceUid,
            ["target"] = client.Source,
            ["token"] = client.Token,
            ["msgid"] = (++_msgId).ToString(),
            ["args"] = args,
            ["params"] = new JArray(new JObject { ["requiredresp"] = requiredResponse }),
        }.ToString(Formatting.None);

        private JObject ServerInfo(string lang)
        {
            var info = (JObject)_plant["gateway"].DeepClone();
            info["hash"] = Hash(new JArray(_plant["ambients"], _plant["functions"].Select(f => new JArray(f["idsf"], f["name"], f["category"]))));
            if (_plant["dictionaries"]?[lang ?? string.Empty] is JToken dictionary)
                info["dictionaryhash"] = Hash(dictionary);
            return info;
        }

        private static string NewToken() => Convert.ToBase64String(RandomNumberGenerator.GetBytes(12));

        private static string Hash(JToken content) =>
            Convert.ToHexString(SHA1.HashData(Encoding.UTF8.GetBytes(content.ToString(Formatting.None)))).Substring(0, 8);

        /// <summary>Answers the DNS-SD questions for the service: its instance, port, TXT record and the 127.0.0.1 address.</summary>
        private async Task AnswerDnsSd()
        {
            var service = new DomainName(ServiceType);
            var instance = DomainName.Join(new DomainName(DeviceUid), service);
            var host = new DomainName(DeviceUid + ".local");
            var gateway = _plant["gateway"];
            while (true)
            {
                UdpReceiveResult received;
                try { received = await _dnsSd.ReceiveAsync(); }
                catch (ObjectDisposedException) { return; }
                catch (SocketException) { continue; }
                try { if (await TakeSipMessage(received)) continue; }
                catch (Exception) { continue; }
                var query = new Message();
                try { query.Read(received.Buffer, 0, received.Buffer.Length); }
                catch (Exception) { continue; }
                if (query.IsResponse || !query.Questions.Any(q => q.Name == service))
                    continue;
                var answer = query.CreateResponse();
                answer.Answers.Add(new PTRRecord { Name = service, DomainName = instance });
                answer.AdditionalRecords.Add(new SRVRecord { Name = instance, Target = host, Port = (ushort)Port });
                answer.AdditionalRecords.Add(new TXTRecord
                {
                    Name = instance,
                    Strings = new List<string>
                    {
                        $"model={gateway["model"]}", $"deviceuid={DeviceUid}", $"mac={gateway["mac"]}",
                        $"softwareversion={gateway["softwareversion"]}", $"protocolversion={gateway["protocolversion"]}",
                        $"plantuid={_plant["plantuid"]}", $"plantname={_plant["plantname"]}",
                    },
                });
                answer.AdditionalRecords.Add(new ARecord { Name = host, Address = IPAddress.Loopback });
                var bytes = answer.ToByteArray();
                await _dnsSd.SendAsync(bytes, bytes.Length, received.RemoteEndPoint);
            }
        }

        [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
        private sealed class RequestAttribute : Attribute
        {
            public string Function { get; }
            public RequestAttribute(string function) => Function = function;
        }

        /// <summary>A command's rule: (function, command element, value) gives the elements it changed.</summary>
        [AttributeUsage(AttributeTargets.Method, AllowMultiple = true)]
        private sealed class CommandAttribute : Attribute
        {
            public string Sfetype { get; }
            public CommandAttribute(string sfetype) => Sfetype = sfetype;
        }

        private sealed class Refused : Exception
        {
            public int Code { get; }
            public Refused(int code) => Code = code;
        }

        /// <summary>One client socket: its session, its attach (token) and the functions it registered.</summary>
        private sealed class Client
        {
            private readonly GatewayServer _server;
            private readonly WebSocket _socket;
            public string SessionToken { get; set; }
            public string Token { get; set; }
            public string Source { get; set; }
            public HashSet<int> Registered { get; } = new HashSet<int>();

            public Client(GatewayServer server, WebSocket socket)
            {
                _server = server;
                _socket = socket;
            }

            public void Push(string message)
            {
                lock (_socket)
                    if (_socket.State == WebSocketState.Open)
                        try { _socket.SendAsync(Encoding.UTF8.GetBytes(message), WebSocketMessageType.Text, true, CancellationToken.None).Wait(); }
                        catch (Exception e) when (e is WebSocketException || e is AggregateException || e is ObjectDisposedException) { }
            }

            /// <summary>Hands its messages on one after the other until the socket closes; then it is a client no more.</summary>
            public async Task Receive()
            {
                lock (_server._gate)
                    _server._clients.Add(this);
                var buffer = new byte[64 * 1024];
                var message = new MemoryStream();
                try
                {
                    while (true)
                    {
                        var received = await _socket.ReceiveAsync(new ArraySegment<byte>(buffer), CancellationToken.None);
                        if (received.MessageType == WebSocketMessageType.Close)
                            break;
                        message.Write(buffer, 0, received.Count);
                        if (!received.EndOfMessage)
                            continue;
                        var text = Encoding.UTF8.GetString(message.ToArray());
                        message.SetLength(0);
                        _server.Handle(this, text);
                    }
                    lock (_socket)
                        if (_socket.State == WebSocketState.CloseReceived)
                            _socket.CloseOutputAsync(WebSocketCloseStatus.NormalClosure, null, CancellationToken.None).Wait();
                }
                catch (Exception e) when (e is WebSocketException || e is AggregateException || e is ObjectDisposedException) { }
                finally
                {
                    lock (_server._gate)
                        _server._clients.Remove(this);
                    _socket.Dispose();
                }
            }

            /// <summary>The gateway goes away: the socket is closed as it is when a gateway shuts down.</summary>
            public void Close()
            {
                lock (_socket)
                    if (_socket.State == WebSocketState.Open)
                        try { _socket.CloseOutputAsync(WebSocketCloseStatus.EndpointUnavailable, "gateway stopped", CancellationToken.None).Wait(1000); }
                        catch (Exception e) when (e is WebSocketException || e is AggregateException || e is ObjectDisposedException) { }
            }
        }
    }
}
