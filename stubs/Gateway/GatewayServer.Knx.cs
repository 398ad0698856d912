// Stand-in for the home gateway (see GatewayServer.cs): the rule of the bus (KNX) devices' elements.
// A bus device's state element holds its description as JSON (name, type, value, range); a command
// of the same sfetype sets the value in that description.
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GatewayStandIn
{
    public sealed partial class GatewayServer
    {
        [Command("SFE_Synoptic_Switch")]
        [Command("SFE_Synoptic_Setpoint")]
        [Command("SFE_Synoptic_UpDown")]
        [Command("SFE_Synoptic_OpenClose")]
        [Command("SFE_Synoptic_Scaling")]
        [Command("SFE_Synoptic_DimmingControl")]
        [Command("SFE_Synoptic_ControlBlinds")]
        private IEnumerable<JObject> BusDeviceRule(JObject function, JObject command, string value)
        {
            var state = function["elements"].Cast<JObject>()
                .FirstOrDefault(e => (string)e["sfetype"] == (string)command["sfetype"] && ((string)e["value"])?.StartsWith("{") == true);
            if (state == null)
                return new JObject[0];
            var description = JObject.Parse((string)state["value"]);
            description["value"] = value;
            return new[] { SetElement(state, description.ToString(Formatting.None)) };
        }
    }
}
