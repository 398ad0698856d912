// Stand-in for the video gateway (see GatewayServer.cs) as the far side of its SIP id (its entry-phone
// system's SFE_Sip_Address): the SIP network stand-in (stubs/Drataza SipNetwork) hands it each SIP
// message as a datagram at its UDP port ("MESSAGE sip:to@domain SIP/2.0", "From: sip:from@domain",
// a blank line, the text). SET_APT_PARAMS;{"PARAM":"vm_timeout","VALUE":n} sets the answering
// machine's SFE_AnswerAfterSeconds and NICK_CHANGE;name the SFE_Label of the sender's function (the
// one of its SIP id), each pushed as changestatus; GET_INIT_STATUS and GET_NICKS are answered from
// the plant's state by a datagram back (a MESSAGE from the SIP id, Panda: blue).
using System.Linq;
using System.Net.Sockets;
using System.Text;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GatewayStandIn
{
    public sealed partial class GatewayServer
    {
        /// <summary>True for a SIP message (taken when it is for this gateway's SIP id, answered when it asks); false for any other datagram.</summary>
        private async Task<bool> TakeSipMessage(UdpReceiveResult received)
        {
            var message = Regex.Match(Encoding.UTF8.GetString(received.Buffer), @"^MESSAGE sip:([^@]+)@([^\s;]+)\S* SIP/2.0\r\nFrom: sip:([^@]+)@\S+\r\n\r\n(.*)$", RegexOptions.Singleline);
            if (!message.Success)
                return false;
            string reply;
            lock (_gate)
            {
                var functions = _plant["functions"].Cast<JObject>().ToList();
                JObject Of(string sftype) => functions.FirstOrDefault(f => (string)f["sftype"] == sftype);
                string Value(JObject function, string sfetype) => (string)function?["elements"].FirstOrDefault(e => (string)e["sfetype"] == sfetype)?["value"];
                if (message.Groups[1].Value != Value(Of("SF_VideoDoorEntrySystem"), "SFE_Sip_Address"))
                    return true;
                Log($"SIP message from {message.Groups[3].Value}: {message.Groups[4].Value}");
                var awm = Of("SF_AwmSettings");
                var request = message.Groups[4].Value.Split(';', 2);
                var text = request.Length > 1 ? request[1] : "";
                switch (request[0])
                {
                    case "SET_APT_PARAMS" when (string)JObject.Parse(text)["PARAM"] == "vm_timeout":
                        Set((int)awm["idsf"], "SFE_AnswerAfterSeconds", (string)JObject.Parse(text)["VALUE"]);
                        return true;
                    case "NICK_CHANGE":
                        var sender = functions.FirstOrDefault(f => Value(f, "SFE_Sip_Address") == message.Groups[3].Value && Value(f, "SFE_Label") != null);
                        if (sender != null) Set((int)sender["idsf"], "SFE_Label", text);
                        return true;
                    case "GET_INIT_STATUS":
                        reply = "GET_INIT_STATUS_REPLY;" + new JArray(new JObject
                        {
                            ["dndOnOff"] = functions.Any(f => Value(f, "SFE_FlagDND") == "1"),
                            ["mailboxOnOff"] = Value(awm, "SFE_AwmEnable") == "1",
                            ["mailboxTimeout"] = int.Parse(Value(awm, "SFE_AnswerAfterSeconds")),
                            ["mailboxTimeoutValues"] = new JArray(Value(awm, "SFE_Braverex_AnswerAfterSeconds").Split(',').Select(int.Parse)),
                        }).ToString(Formatting.None);
                        break;
                    case "GET_NICKS":
                        reply = "GET_NICKS_REPLY;" + new JArray(functions.Where(f => Value(f, "SFE_Label") != null).Select(f => new JObject
                        {
                            ["EXT"] = Value(f, "SFE_Sip_Address"), ["ROLE"] = f["sftype"], ["NAME"] = Value(f, "SFE_Label"),
                        })).ToString(Formatting.None);
                        break;
                    default:
                        return true;
                }
            }
            var domain = message.Groups[2].Value;
            var bytes = Encoding.UTF8.GetBytes($"MESSAGE sip:{message.Groups[3].Value}@{domain} SIP/2.0\r\nFrom: sip:{message.Groups[1].Value}@{domain}\r\nPanda: blue\r\n\r\n{reply}");
            await _dnsSd.SendAsync(bytes, bytes.Length, received.RemoteEndPoint);
            return true;
        }
    }
}
