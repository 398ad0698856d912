// Stand-in for the video gateway's SIP configuration function: the devices associated with its SIP
// account. SFE_Cmd_SipAssociationAdd puts the {duid, name} the app sends into the function's
// SFE_State_SipAssociations list (an entry of the same duid is replaced); SFE_Cmd_SipAssociationRemove
// takes the duid out.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GatewayStandIn
{
    public sealed partial class GatewayServer
    {
        [Command("SFE_Cmd_SipAssociationAdd")]
        private IEnumerable<JObject> AddSipAssociation(JObject function, JObject command, string value) => SetSipAssociations(function, value, true);

        [Command("SFE_Cmd_SipAssociationRemove")]
        private IEnumerable<JObject> RemoveSipAssociation(JObject function, JObject command, string value) => SetSipAssociations(function, value, false);

        private static IEnumerable<JObject> SetSipAssociations(JObject function, string value, bool add)
        {
            var user = JObject.Parse(value);
            var state = function["elements"].Cast<JObject>().First(e => (string)e["sfetype"] == "SFE_State_SipAssociations");
            var users = new JArray(JArray.Parse((string)state["value"] ?? "[]")
                .Where(u => !string.Equals((string)u["duid"], (string)user["duid"], StringComparison.Ordinal)));
            if (add) users.Add(user);
            return new[] { SetElement(state, users.ToString(Formatting.None)) };
        }
    }
}
