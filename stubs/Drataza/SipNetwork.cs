// Stand-in for the SIP network around the Drataza engine: the registrar that checks an account, the
// far side of calls and messages, which the host drives from its input (`call`, `message`,
// `answer`, `hangup`), and the far side of the video gateway's SIP id (it keeps what the app's
// requests set and answers those that ask). What it does goes through the engine's own queue, so
// the core listener hears it from Core.Iterate as it would from the network.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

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
            var reply = GatewayReply(message.ToAddress?.Username, message.FromAddress?.Username, message.Text);
            var core = Registered();
            if (reply != null && core != null)
                core.Post(() => core.ReceiveMessage(message.ToAddress, reply, "blue"));
        }

        private static readonly Dictionary<string, JObject> Gateways = new Dictionary<string, JObject>();

        /// <summary>
        /// The video gateway's SIP id keeps for the host's run, per SIP id, what SET_APT_PARAMS;{"PARAM":
        /// "vm_timeout","VALUE":n} (the answering machine's delay) and NICK_CHANGE;name (the sender's
        /// nickname) set, from the plant file DRATAZA_REGISTRAR names at first (its SF_AwmSettings, its
        /// sipdata's devicename), and answers GET_INIT_STATUS and GET_NICKS with it as the app reads
        /// them: GET_INIT_STATUS_REPLY;[{"dndOnOff":..,"mailboxOnOff":..,"mailboxTimeout":..,
        /// "mailboxTimeoutValues":[..]}] and GET_NICKS_REPLY;[{"EXT":..,"ROLE":..,"NAME":..}]. Null: no reply.
        /// </summary>
        private static string GatewayReply(string gateway, string from, string text)
        {
            var request = (text ?? "").Split(new[] { ';' }, 2);
            lock (Gateways)
            {
                if (!Gateways.TryGetValue(gateway ?? "", out var kept))
                {
                    if (!new[] { "SET_APT_PARAMS", "NICK_CHANGE", "GET_INIT_STATUS", "GET_NICKS" }.Contains(request[0])) return null;
                    Gateways[gateway ?? ""] = kept = FromPlant();
                }
                var status = (JObject)kept["status"];
                var nicks = (JObject)kept["nicks"];
                switch (request[0])
                {
                    case "SET_APT_PARAMS" when request.Length > 1:
                        var param = JObject.Parse(request[1]);
                        if ((string)param["PARAM"] == "vm_timeout") status["mailboxTimeout"] = param["VALUE"];
                        return null;
                    case "NICK_CHANGE" when request.Length > 1:
                        nicks[from] = request[1];
                        return null;
                    case "GET_INIT_STATUS":
                        return "GET_INIT_STATUS_REPLY;" + new JArray(status).ToString(Formatting.None);
                    case "GET_NICKS":
                        return "GET_NICKS_REPLY;" + new JArray(nicks.Properties().Select(n => new JObject { ["EXT"] = n.Name, ["ROLE"] = "", ["NAME"] = n.Value })).ToString(Formatting.None);
                }
                return null;
            }
        }

        private static JObject FromPlant()
        {
            var path = Environment.GetEnvironmentVariable("DRATAZA_REGISTRAR");
            var plant = !string.IsNullOrEmpty(path) && File.Exists(path) ? JToken.Parse(File.ReadAllText(path)) : new JObject();
            string Awm(string sfetype) => (string)plant.SelectTokens("$..[?(@.sftype == 'SF_AwmSettings')].elements[?(@.sfetype == '" + sfetype + "')].value").FirstOrDefault();
            return new JObject
            {
                ["status"] = new JObject
                {
                    ["dndOnOff"] = false,
                    ["mailboxOnOff"] = Awm("SFE_AwmEnable") == "1",
                    ["mailboxTimeout"] = int.TryParse(Awm("SFE_AnswerAfterSeconds"), out var timeout) ? timeout : 0,
                    ["mailboxTimeoutValues"] = new JArray((Awm("SFE_Braverex_AnswerAfterSeconds") ?? "").Split(',').Where(v => int.TryParse(v, out _)).Select(int.Parse)),
                },
                ["nicks"] = new JObject(plant.SelectTokens("$..[?(@.sipid && @.devicename)]").Select(o => new JProperty((string)o["sipid"], o["devicename"]))),
            };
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
