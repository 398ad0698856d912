// Stand-in for the Drataza SIP/video engine's core (Core, Factory, CoreListener and the engine's
// platform entry points). No network or media runs here: the core keeps its settings, proxy
// configs, auth infos and calls in memory, and hands state changes to the listener when Iterate runs.
using System;
using System.Collections.Generic;
using System.Linq;

namespace Drataza
{
    public static class DratazaAndroid
    {
        public static IntPtr AndroidContext { get; private set; }
        public static IntPtr JniEnvironment { get; private set; }

        public static void setAndroidContext(IntPtr jniEnv, IntPtr context)
        {
            JniEnvironment = jniEnv;
            AndroidContext = context;
        }
    }

    public static class DratazaWrapper
    {
        public static bool NativeLogHandlerSet { get; private set; }
        public static void setNativeLogHandler() => NativeLogHandlerSet = true;
    }

    public enum LogLevel { Debug = 1, Trace = 2, Message = 4, Warning = 8, Error = 16, Fatal = 32 }

    public class LoggingService
    {
        public static LoggingService Instance { get; } = new LoggingService();
        public LogLevel LogLevel { get; set; } = LogLevel.Message;
    }

    public class CoreListener
    {
        public Action<Core, GlobalState, string> OnGlobalStateChanged { get; set; }
        public Action<Core, Call, CallState, string> OnCallStateChanged { get; set; }
        public Action<Core, ChatRoom, ChatMessage> OnMessageReceived { get; set; }
        public Action<Core, Call, CallStats> OnCallStatsUpdated { get; set; }
        public Action<Core, ProxyConfig, RegistrationState, string> OnRegistrationStateChanged { get; set; }
        public Action<Core, ConfiguringState, string> OnConfiguringStatus { get; set; }
    }

    public class Factory
    {
        public static Factory Instance { get; } = new Factory();

        public CoreListener CreateCoreListener() => new CoreListener();

        public Core CreateCore(CoreListener listener, string configPath, string factoryConfigPath, IntPtr systemContext, IntPtr context)
            => new Core(listener, configPath, factoryConfigPath);

        public Address CreateAddress(string address) => Address.Parse(address);

        public AuthInfo CreateAuthInfo(string username, string userid, string passwd, string ha1, string realm, string domain)
            => new AuthInfo { Username = username, UserId = userid, Password = passwd, Ha1 = ha1, Realm = realm, Domain = domain };
    }

    public class MsFactory
    {
        public List<string> DevicesInfo { get; } = new List<string>();

        public void addDevicesInfo(string manufacturer, string model, string platform, uint flags, int delay, int recommendedRate)
            => DevicesInfo.Add($"{manufacturer};{model};{platform};{flags};{delay};{recommendedRate}");
    }

    public class ImNotifPolicy
    {
        public bool SendDeliveredNotifications { get; set; } = true;
        public bool SendDisplayedNotifications { get; set; } = true;
        public void Clear() { SendDeliveredNotifications = false; SendDisplayedNotifications = false; }
    }

    public class Transports
    {
        public int TcpPort { get; set; }
        public int TlsPort { get; set; }
        public int UdpPort { get; set; } = 5060;
    }

    public class Core
    {
        public static string Version => "stand-in";

        private readonly CoreListener _listener;
        private readonly List<Call> _calls = new List<Call>();
        private readonly List<ProxyConfig> _proxyConfigs = new List<ProxyConfig>();
        private readonly List<AuthInfo> _authInfos = new List<AuthInfo>();
        private readonly Queue<Action> _pending = new Queue<Action>();
        private readonly Dictionary<string, ChatRoom> _chatRooms = new Dictionary<string, ChatRoom>();
        private Transports _transports = new Transports();

        internal Core(CoreListener listener, string configPath, string factoryConfigPath)
        {
            _listener = listener;
            Config = new Config(configPath, factoryConfigPath);
            SipNetwork.Attach(this);
            Post(() => _listener?.OnGlobalStateChanged?.Invoke(this, GlobalState.On, "Ready"));
        }

        public Config Config { get; }
        public MsFactory MsFactory { get; } = new MsFactory();
        public ImNotifPolicy ImNotifPolicy { get; } = new ImNotifPolicy();
        public IEnumerable<PayloadType> AudioPayloadTypes { get; } = new[] { "opus", "SILK", "speex", "PCMU", "PCMA" }.Select(m => new PayloadType(m)).ToList();
        public IEnumerable<PayloadType> VideoPayloadTypes { get; } = new[] { "VP8", "H264" }.Select(m => new PayloadType(m)).ToList();

        public int MaxCalls { get; set; } = 5;
        public bool NetworkReachable { get; set; }
        public bool RingDuringIncomingEarlyMedia { get; set; }
        public bool VideoCaptureEnabled { get; set; }
        public bool VideoPreviewEnabled { get; set; }
        public bool AudioAdaptiveJittcompEnabled { get; set; }
        public bool QrcodeVideoPreviewEnabled { get; set; }
        public bool VideoDisplayEnabled { get; set; }
        public bool VideoAdaptiveJittcompEnabled { get; set; }
        public string Ring { get; set; }
        public string RootCa { get; set; }
        public bool ServerCertificatesVerified { get; private set; }
        public float MicGainDb { get; set; }
        public float PlaybackGainDb { get; set; }
        public bool MicEnabled { get; set; } = true;
        public int DownloadBandwidth { get; set; }
        public string VideoDisplayFilter { get; set; } = "MSAndroidTextureDisplay";
        public IntPtr NativeVideoWindowId { get; set; }

        public void VerifyServerCertificates(bool yesno) => ServerCertificatesVerified = yesno;

        public IEnumerable<Call> Calls => _calls.ToList();
        public int CallsNb => _calls.Count;
        public Call CurrentCall => _calls.LastOrDefault(c => c.State != CallState.Paused);

        public ProxyConfig DefaultProxyConfig { get; set; }
        public IEnumerable<ProxyConfig> ProxyConfigList => _proxyConfigs.ToList();
        public IEnumerable<AuthInfo> AuthInfoList => _authInfos.ToList();

        public string Identity => (DefaultProxyConfig?.IdentityAddress ?? Address.Parse("sip:anonymous@localhost")).AsString();

        public Transports Transports
        {
            get => new Transports { TcpPort = _transports.TcpPort, TlsPort = _transports.TlsPort, UdpPort = _transports.UdpPort };
            set => _transports = value;
        }

        public Address InterpretUrl(string url)
        {
            if (string.IsNullOrWhiteSpace(url)) return null;
            var text = url.Contains(":") ? url : $"sip:{url}";
            if (!text.Contains("@") && DefaultProxyConfig != null) text += "@" + DefaultProxyConfig.Domain;
            return Address.Parse(text);
        }

        public Address CreateAddress(string address) => Address.Parse(address);

        public CallParams CreateCallParams(Call call) => call?.Params?.Copy() ?? new CallParams();

        public Call InviteAddressWithParams(Address addr, CallParams callParams)
        {
            if (_calls.Count >= MaxCalls) return null;
            var local = DefaultProxyConfig?.IdentityAddress ?? Address.Parse("sip:anonymous@localhost");
            var call = new Call(this, CallDir.Outgoing, local, addr, callParams);
            _calls.Add(call);
            call.ChangeState(CallState.OutgoingInit, "Starting outgoing call");
            call.ChangeState(CallState.OutgoingProgress, "Outgoing call in progress");
            call.ChangeState(CallState.OutgoingRinging, "Remote ringing");
            return call;
        }

        /// <summary>An INVITE from the network: rings as a new incoming call, or is refused as busy past MaxCalls.</summary>
        internal Call ReceiveCall(Address from)
        {
            var local = DefaultProxyConfig.IdentityAddress;
            var call = new Call(this, CallDir.Incoming, local, from, new CallParams { VideoEnabled = true });
            if (_calls.Count >= MaxCalls)
            {
                call.CallLog.Status = CallStatus.Missed;
                return null;
            }
            _calls.Add(call);
            call.ChangeState(CallState.IncomingReceived, "Incoming call");
            return call;
        }

        /// <summary>A MESSAGE from the network: kept in its chat room and handed to the listener.</summary>
        internal void ReceiveMessage(Address from, string text, string panda = null)
        {
            var room = GetChatRoom(from, DefaultProxyConfig.IdentityAddress);
            var message = new ChatMessage { FromAddress = from, ToAddress = room.LocalAddress, Text = text, State = ChatMessageState.Delivered };
            if (panda != null) message.AddCustomHeader("Panda", panda);
            room.History.Add(message);
            Post(() => _listener?.OnMessageReceived?.Invoke(this, room, message));
        }

        public void TerminateAllCalls()
        {
            foreach (var call in _calls.ToList()) call.Terminate();
        }

        public ChatRoom GetChatRoom(Address remote, Address local)
        {
            if (remote == null || local == null) return null;
            var key = remote.AsString() + "|" + local.AsString();
            if (!_chatRooms.TryGetValue(key, out var room))
            {
                room = new ChatRoom(local, remote);
                _chatRooms[key] = room;
            }
            return room;
        }

        public void AddAuthInfo(AuthInfo info) => _authInfos.Add(info);
        public void ClearAllAuthInfo() => _authInfos.Clear();

        internal AuthInfo FindAuthInfo(string username, string domain)
            => _authInfos.FirstOrDefault(a => a.Username == username && (a.Domain == domain || a.Realm == domain));

        public ProxyConfig CreateProxyConfig() => new ProxyConfig(this);

        public void AddProxyConfig(ProxyConfig config)
        {
            if (!_proxyConfigs.Contains(config)) _proxyConfigs.Add(config);
        }

        public void ClearProxyConfig()
        {
            foreach (var config in _proxyConfigs)
            {
                var cleared = config;
                Post(() => { cleared.State = RegistrationState.Cleared; _listener?.OnRegistrationStateChanged?.Invoke(this, cleared, RegistrationState.Cleared, "Unregistration done"); });
            }
            _proxyConfigs.Clear();
            DefaultProxyConfig = null;
        }

        /// <summary>
        /// Every enabled config goes to Progress, then to Ok when its auth info is an account the
        /// registrar knows (SipNetwork.Registrar), else to Failed.
        /// </summary>
        public void RefreshRegisters()
        {
            foreach (var config in _proxyConfigs.Where(p => p.RegisterEnabled).ToList())
            {
                var c = config;
                Post(() =>
                {
                    c.State = RegistrationState.Progress;
                    _listener?.OnRegistrationStateChanged?.Invoke(this, c, RegistrationState.Progress, "Refresh registration");
                    var auth = c.FindAuthInfo();
                    var ok = auth != null && SipNetwork.Registrar.Accepts(auth.Username, auth.Password, c.Domain);
                    c.State = ok ? RegistrationState.Ok : RegistrationState.Failed;
                    c.Error = ok ? Reason.None : Reason.Unauthorized;
                    _listener?.OnRegistrationStateChanged?.Invoke(this, c, c.State, ok ? "Registration successful" : "Unauthorized");
                });
            }
        }

        /// <summary>
        /// Runs the state changes queued since the last call, in order, on the caller's thread.
        /// </summary>
        public void Iterate()
        {
            int count;
            lock (_pending) count = _pending.Count;
            for (int i = 0; i < count; i++)
            {
                Action action;
                lock (_pending) action = _pending.Dequeue();
                action();
            }
        }

        internal void Post(Action action)
        {
            lock (_pending) _pending.Enqueue(action);
        }

        internal void RaiseCallState(Call call, CallState state, string message)
        {
            Post(() => _listener?.OnCallStateChanged?.Invoke(this, call, state, message));
            if (state == CallState.End || state == CallState.Error)
            {
                _calls.Remove(call);
                Post(() => { call.ChangeState(CallState.Released, "Call released"); });
            }
        }
    }
}
