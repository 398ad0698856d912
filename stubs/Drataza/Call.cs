// Stand-in for the Drataza SIP engine's calls, addresses, proxy configs, chat and settings objects:
// plain in-memory objects whose state changes reach the core listener through Core.Iterate.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace Drataza
{
    public enum GlobalState { Off, Startup, On, Shutdown, Configuring, Ready }
    public enum RegistrationState { None, Progress, Ok, Cleared, Failed }
    public enum ConfiguringState { Successful, Failed, Skipped }
    public enum CallDir { Outgoing, Incoming }
    public enum CallStatus { Success, Aborted, Missed, Declined, EarlyAborted, AcceptedElsewhere, DeclinedElsewhere }
    public enum MediaDirection { Invalid = -1, Inactive, SendOnly, RecvOnly, SendRecv }
    public enum TransportType { Udp, Tcp, Tls, Dtls }
    public enum Reason { None, NoResponse, Forbidden, Declined, NotFound, NotAnswered, Busy, Unauthorized }
    public enum ChatMessageState { Idle, InProgress, Delivered, NotDelivered, FileTransferError, FileTransferDone, DeliveredToUser, Displayed }

    public enum CallState
    {
        // Numbered as the engine numbers them (2 is a state the project never names): callers cast
        // a state to Comm's CallStatePCL, whose members carry these numbers.
        Idle, IncomingReceived, OutgoingInit = 3, OutgoingProgress, OutgoingRinging, OutgoingEarlyMedia,
        Connected, StreamsRunning, Pausing, Paused, Resuming, Referred, Error, End, PausedByRemote,
        UpdatedByRemote, IncomingEarlyMedia, Updating, Released, EarlyUpdatedByRemote, EarlyUpdating
    }

    public class Address
    {
        public string Scheme { get; set; } = "sip";
        public string Username { get; set; }
        public string Domain { get; set; }
        public TransportType Transport { get; set; }

        /// <summary>Reads "sip:user@domain[;transport=x]", with or without angle brackets.</summary>
        public static Address Parse(string text)
        {
            if (string.IsNullOrWhiteSpace(text)) return null;
            var s = text.Trim().Trim('<', '>');
            var address = new Address();
            var colon = s.IndexOf(':');
            if (colon > 0) { address.Scheme = s.Substring(0, colon); s = s.Substring(colon + 1); }
            var parameters = s.Split(';');
            var userHost = parameters[0];
            var at = userHost.IndexOf('@');
            address.Username = at >= 0 ? userHost.Substring(0, at) : null;
            address.Domain = at >= 0 ? userHost.Substring(at + 1) : userHost;
            foreach (var p in parameters.Skip(1))
            {
                if (p.StartsWith("transport=", StringComparison.OrdinalIgnoreCase)
                    && Enum.TryParse(p.Substring(10), true, out TransportType t))
                    address.Transport = t;
            }
            return address;
        }

        public string AsString()
        {
            var user = string.IsNullOrEmpty(Username) ? "" : Username + "@";
            var transport = Transport == TransportType.Udp ? "" : ";transport=" + Transport.ToString().ToLowerInvariant();
            return $"{Scheme}:{user}{Domain}{transport}";
        }

        public override string ToString() => AsString();
    }

    public class AuthInfo
    {
        public string Username { get; set; }
        public string UserId { get; set; }
        public string Password { get; set; }
        public string Ha1 { get; set; }
        public string Realm { get; set; }
        public string Domain { get; set; }
    }

    public class ErrorInfo
    {
        public string Phrase { get; set; }
        public string Protocol { get; set; }
        public string Warnings { get; set; }
    }

    public class ProxyConfig
    {
        private readonly Core _core;
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        internal ProxyConfig(Core core) { _core = core; }

        public bool Editing { get; private set; }
        public string ServerAddr { get; set; }
        public string Route { get; set; }
        public int Expires { get; set; } = 3600;
        public bool PublishEnabled { get; set; }
        public bool RegisterEnabled { get; set; }
        public string ContactParameters { get; set; }
        public string ContactUriParameters { get; set; }
        public bool PushNotificationAllowed { get; set; }
        public Address IdentityAddress { get; set; }
        public string Domain => IdentityAddress?.Domain;
        public RegistrationState State { get; internal set; }
        public Reason Error { get; internal set; }
        public ErrorInfo ErrorInfo => Error == Reason.None ? null : new ErrorInfo { Phrase = Error.ToString(), Protocol = "SIP" };

        public void Edit() => Editing = true;
        public void Done() => Editing = false;
        public void SetCustomHeader(string name, string value) => _headers[name] = value;
        public string GetCustomHeader(string name) => _headers.TryGetValue(name, out var v) ? v : null;
        public AuthInfo FindAuthInfo() => _core.FindAuthInfo(IdentityAddress?.Username, Domain);
    }

    public class CallParams
    {
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        public bool LowBandwidthEnabled { get; set; }
        public bool VideoEnabled { get; set; }
        public bool AudioEnabled { get; set; } = true;
        public MediaDirection VideoDirection { get; set; } = MediaDirection.SendRecv;
        public MediaDirection AudioDirection { get; set; } = MediaDirection.SendRecv;

        public void AddCustomHeader(string name, string value) => _headers[name] = value;
        public string GetCustomHeader(string name) => _headers.TryGetValue(name, out var v) ? v : null;

        internal CallParams Copy()
        {
            var copy = (CallParams)MemberwiseClone();
            return copy;
        }
    }

    public class CallLog
    {
        public string CallId { get; internal set; }
        public Address FromAddress { get; internal set; }
        public Address ToAddress { get; internal set; }
        public CallStatus Status { get; internal set; }
        public int Duration { get; internal set; }
    }

    public class CallStats
    {
        public float DownloadBandwidth { get; internal set; }
        public float UploadBandwidth { get; internal set; }
    }

    public class Call
    {
        private readonly Core _core;

        internal Call(Core core, CallDir dir, Address local, Address remote, CallParams callParams)
        {
            _core = core;
            Dir = dir;
            RemoteAddress = remote;
            Params = callParams ?? new CallParams();
            CallLog = new CallLog
            {
                CallId = Guid.NewGuid().ToString("N"),
                FromAddress = dir == CallDir.Outgoing ? local : remote,
                ToAddress = dir == CallDir.Outgoing ? remote : local,
                // What the log says if the call ends unanswered; Success once it is answered.
                Status = dir == CallDir.Incoming ? CallStatus.Missed : CallStatus.Aborted,
            };
        }

        private DateTime? _connectedAt;

        public CallDir Dir { get; }
        public CallState State { get; private set; } = CallState.Idle;
        public CallLog CallLog { get; }
        public CallParams Params { get; private set; }
        public Address RemoteAddress { get; }
        public string RemoteAddressAsString => RemoteAddress?.AsString();
        public Call TransfererCall { get; internal set; }
        public string ReferTo { get; private set; }

        internal void ChangeState(CallState state, string message)
        {
            if (state == CallState.Connected) _connectedAt = DateTime.UtcNow;
            if (state == CallState.End && _connectedAt != null) CallLog.Duration = (int)(DateTime.UtcNow - _connectedAt.Value).TotalSeconds;
            State = state;
            _core.RaiseCallState(this, state, message);
        }

        public void AcceptWithParams(CallParams callParams)
        {
            Params = callParams ?? Params;
            CallLog.Status = CallStatus.Success;
            ChangeState(CallState.Connected, "Connected");
            ChangeState(CallState.StreamsRunning, "Streams running");
        }

        public void AcceptEarlyMediaWithParams(CallParams callParams)
        {
            Params = callParams ?? Params;
            ChangeState(CallState.IncomingEarlyMedia, "Incoming call early media");
        }

        public void Pause() => ChangeState(CallState.Paused, "Call paused");
        public void Resume() => ChangeState(CallState.StreamsRunning, "Call resumed");
        public void Transfer(string referTo) => ReferTo = referTo;

        public void Decline(Reason reason)
        {
            CallLog.Status = CallStatus.Declined;
            ChangeState(CallState.End, reason.ToString());
        }

        /// <summary>The local side hangs up: an incoming call not answered yet counts as declined.</summary>
        public void Terminate()
        {
            if (State == CallState.End || State == CallState.Released) return;
            if (CallLog.Status != CallStatus.Success) CallLog.Status = Dir == CallDir.Incoming ? CallStatus.Declined : CallStatus.Aborted;
            ChangeState(CallState.End, "Call terminated");
        }

        /// <summary>The remote side answers an outgoing call that rings.</summary>
        internal bool RemoteAnswer()
        {
            if (Dir != CallDir.Outgoing || State != CallState.OutgoingRinging) return false;
            CallLog.Status = CallStatus.Success;
            ChangeState(CallState.Connected, "Connected");
            ChangeState(CallState.StreamsRunning, "Streams running");
            return true;
        }

        /// <summary>The remote side hangs up: an incoming call not answered yet is missed, an outgoing one declined.</summary>
        internal void RemoteHangUp()
        {
            if (State == CallState.End || State == CallState.Released) return;
            if (CallLog.Status != CallStatus.Success) CallLog.Status = Dir == CallDir.Incoming ? CallStatus.Missed : CallStatus.Declined;
            ChangeState(CallState.End, "Call terminated by remote");
        }
    }

    public class ChatMessage
    {
        private readonly Dictionary<string, string> _headers = new Dictionary<string, string>();

        public string MessageId { get; internal set; } = Guid.NewGuid().ToString("N");
        public Address FromAddress { get; internal set; }
        public Address ToAddress { get; internal set; }
        public string Text { get; internal set; }
        public long Time { get; internal set; } = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
        public ChatMessageState State { get; internal set; }

        public void AddCustomHeader(string name, string value) => _headers[name] = value;
        public string GetCustomHeader(string name) => _headers.TryGetValue(name, out var v) ? v : null;
    }

    public class ChatRoom
    {
        internal ChatRoom(Address local, Address remote) { LocalAddress = local; PeerAddress = remote; }

        public Address LocalAddress { get; }
        public Address PeerAddress { get; }
        public List<ChatMessage> History { get; } = new List<ChatMessage>();

        public ChatMessage CreateMessage(string text) => new ChatMessage { Text = text, FromAddress = LocalAddress, ToAddress = PeerAddress };

        /// <summary>The message goes out on the SIP network (SipNetwork.MessageSent) and is kept in the room's history.</summary>
        public void SendChatMessage(ChatMessage message)
        {
            message.State = ChatMessageState.Delivered;
            History.Add(message);
            SipNetwork.Send(message);
        }

        public override string ToString() => PeerAddress?.AsString();
    }

    public class PayloadType
    {
        public PayloadType(string mimeType) { MimeType = mimeType; Enabled = true; }
        public string MimeType { get; }
        public bool Enabled { get; private set; }
        public int Enable(bool enabled) { Enabled = enabled; return 0; }
    }

    /// <summary>
    /// The engine's settings: sections of key/value pairs read from the factory file and then the
    /// rc file; Sync writes them back to the rc file.
    /// </summary>
    public class Config
    {
        private readonly string _path;
        private readonly SortedDictionary<string, SortedDictionary<string, string>> _sections = new SortedDictionary<string, SortedDictionary<string, string>>();

        internal Config(string path, string factoryPath)
        {
            _path = path;
            Load(factoryPath);
            Load(path);
        }

        private void Load(string path)
        {
            if (string.IsNullOrEmpty(path) || !File.Exists(path)) return;
            string section = null;
            foreach (var raw in File.ReadAllLines(path))
            {
                var line = raw.Trim();
                if (line.Length == 0 || line.StartsWith("#")) continue;
                if (line.StartsWith("[") && line.EndsWith("]")) { section = line.Substring(1, line.Length - 2); continue; }
                var eq = line.IndexOf('=');
                if (section != null && eq > 0) Set(section, line.Substring(0, eq).Trim(), line.Substring(eq + 1).Trim());
            }
        }

        private void Set(string section, string key, string value)
        {
            if (!_sections.TryGetValue(section, out var keys)) _sections[section] = keys = new SortedDictionary<string, string>();
            keys[key] = value;
        }

        public string GetString(string section, string key, string defaultValue)
            => _sections.TryGetValue(section, out var keys) && keys.TryGetValue(key, out var v) ? v : defaultValue;

        public void SetString(string section, string key, string value) => Set(section, key, value);
        public void SetInt(string section, string key, int value) => Set(section, key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));
        public void SetBool(string section, string key, bool value) => Set(section, key, value ? "1" : "0");
        public void SetFloat(string section, string key, float value) => Set(section, key, value.ToString(System.Globalization.CultureInfo.InvariantCulture));

        public string Dump()
        {
            var sb = new StringBuilder();
            foreach (var section in _sections)
            {
                sb.Append('[').Append(section.Key).Append("]\n");
                foreach (var kv in section.Value) sb.Append(kv.Key).Append('=').Append(kv.Value).Append('\n');
                sb.Append('\n');
            }
            return sb.ToString();
        }

        public void Sync()
        {
            if (!string.IsNullOrEmpty(_path)) File.WriteAllText(_path, Dump());
        }
    }
}
