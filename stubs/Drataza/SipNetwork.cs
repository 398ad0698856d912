// Stand-in for the SIP network around the Drataza engine: the registrar that checks an account, and
// the far side of calls and messages, which the host drives from its input (`call`, `message`,
// `answer`, `hangup`). What it does goes through the engine's own queue, so the core listener hears
// it from Core.Iterate as it would from the network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;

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

        internal static void Send(ChatMessage message) => MessageSent?.Invoke(message);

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
