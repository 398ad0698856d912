// Stand-in for the SIP network around the Drataza engine: the registrar that checks an account, and
// the far side of calls and messages, which the host drives from its input (`call`, `message`,
// `answer`, `hangup`); a message to the video gateway's SIP id is handed to the gateway stand-in,
// which answers as that far side. What it does goes through the engine's own queue, so
// the core listener hears it from Core.Iterate as it would from the network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;

namespace Drataza
{
    public static class SipNetwork
    {
        private static readonly List<Core> Cores = new List<Core>();

        /// <summary>Raised for each message an engine sends.</summary>
        public static event Action<ChatMessage> MessageSent;

        public static class Registrar
        {
            /// <summary>
            /// The accounts are the video gateway's: the JSON objects holding "sipid" and "pwd" (any
            /// case) in the file DRATAZA_REGISTRAR names (the gateway stand-in's plant file). Read on
            /// each registration, so a changed file counts at the next one.
            /// </summary>
            public static bool Accepts(string username, string password, string domain)
            {
                var path = Environment.GetEnvironmentVariable("DRATAZA_REGISTRAR");
                if (string.IsNullOrEmpty(path) || !File.Exists(path) || string.IsNullOrEmpty(username)) return false;
                var accounts = Newtonsoft.Json.Linq.JToken.Parse(File.ReadAllText(path))
                    .SelectTokens("$..*").OfType<Newtonsoft.Json.Linq.JObject>().Where(o => Get(o, "sipid") != null && Get(o, "pwd") != null);
                return accounts.Any(o => Get(o, "sipid") == username && Get(o, "pwd") == password
                                         && (domain == Get(o, "domain") || domain == Get(o, "cdomain")));
            }

            private static string Get(Newtonsoft.Json.Linq.JObject o, string name)
                => o.GetValue(name, StringComparison.OrdinalIgnoreCase)?.ToString();
        }

        internal static void Attach(Core core)
        {
            lock (Cores) Cores.Add(core);
        }

        internal static void Send(ChatMessage message)
        {
            MessageSent?.Invoke(message);
            var core = Registered();
            if (core != null)
                Task.Run(() => HandToGateways(message, core));
        }

        /// <summary>
        /// A message goes as a SIP MESSAGE datagram ("MESSAGE to SIP/2.0", "From: from", a blank line,
        /// the text) to each gateway stand-in ZEROCONF_RESPONDER names (host:port, comma-separated):
        /// the video gateway whose SIP id it is addressed to takes it, and its reply, if one comes,
        /// reaches the engine, while still registered, as a message from that id (with the reply's Panda header).
        /// </summary>
        private static async Task HandToGateways(ChatMessage message, Core core)
        {
            using var udp = new UdpClient(new IPEndPoint(IPAddress.Loopback, 0));
            using var wait = new CancellationTokenSource(2000);
            var datagram = Encoding.UTF8.GetBytes($"MESSAGE {message.ToAddress} SIP/2.0\r\nFrom: {message.FromAddress}\r\n\r\n{message.Text}");
            foreach (var gateway in (Environment.GetEnvironmentVariable("ZEROCONF_RESPONDER") ?? "").Split(',', StringSplitOptions.RemoveEmptyEntries))
                await udp.SendAsync(datagram, datagram.Length, IPEndPoint.Parse(gateway));
            try
            {
                var reply = Encoding.UTF8.GetString((await udp.ReceiveAsync(wait.Token)).Buffer).Split("\r\n\r\n", 2);
                var panda = Regex.Match(reply[0], @"^Panda: (\S+)", RegexOptions.Multiline);
                core.Post(() => { if (core.DefaultProxyConfig?.State == RegistrationState.Ok) core.ReceiveMessage(message.ToAddress, reply[1], panda.Success ? panda.Groups[1].Value : null); });
            }
            catch (OperationCanceledException) { }
        }

        private static Core Registered()
        {
            lock (Cores) return Cores.LastOrDefault(c => c.DefaultProxyConfig?.State == RegistrationState.Ok);
        }

        private static Address AddressOf(string from, Core core)
            => Address.Parse(from.Contains("@") ? from : $"sip:{from}@{core.DefaultProxyConfig.Domain}");

        /// <summary>Someone calls the registered account; false when no engine is registered.</summary>
        public static bool Call(string from)
        {
            var core = Registered();
            if (core == null) return false;
            core.Post(() => core.ReceiveCall(AddressOf(from, core)));
            return true;
        }

        /// <summary>Someone sends the registered account a message; false when no engine is registered.</summary>
        public static bool Message(string from, string text)
        {
            var core = Registered();
            if (core == null) return false;
            core.Post(() => core.ReceiveMessage(AddressOf(from, core), text));
            return true;
        }

        /// <summary>The called side answers the outgoing call that rings; false when none rings.</summary>
        public static bool Answer()
        {
            var call = Current(c => c.Dir == CallDir.Outgoing && c.State == CallState.OutgoingRinging, out var core);
            if (call == null) return false;
            core.Post(() => call.RemoteAnswer());
            return true;
        }

        /// <summary>The far side of the newest call hangs up; false when there is no call.</summary>
        public static bool HangUp()
        {
            var call = Current(c => true, out var core);
            if (call == null) return false;
            core.Post(() => call.RemoteHangUp());
            return true;
        }

        private static Call Current(Func<Call, bool> match, out Core core)
        {
            lock (Cores)
            {
                core = Cores.LastOrDefault(c => c.Calls.Any(match));
                return core?.Calls.Last(match);
            }
        }
    }
}
