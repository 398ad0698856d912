// Stand-in for the home gateway (see GatewayServer.cs): the Philips Hue integration of plant.hue.json.
// The bridges function keeps the bridges seen (SFE_State_CurrentBridges), which SFE_Cmd_Associate
// associates or drops; the lights function keeps the bridges' lights (SFE_State_CurrentLights) and the
// lighting applications (SFE_State_PhilipsHueApplication). createapp makes an application of a light
// in a room, modifyappcontent adds a light to an application or takes it out, modifyappinfo moves an
// application to another room; each pushes the states it changed.
using System;
using System.Collections.Generic;
using System.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace GatewayStandIn
{
    public sealed partial class GatewayServer
    {
        [Command("SFE_Cmd_Associate")]
        private IEnumerable<JObject> AssociateRule(JObject function, JObject command, string value)
        {
            var associate = JObject.Parse(value);
            return HueList(function, "SFE_State_CurrentBridges", "bridges", bridges =>
            {
                var bridge = bridges.FirstOrDefault(b => (string)b["bridgeId"] == (string)associate["bridgeId"]) ?? throw new Refused(ErrData);
                bridge["associated"] = (string)associate["action"] == "Add";
            });
        }

        [Command("SFE_Cmd_Blink")]
        private IEnumerable<JObject> BlinkRule(JObject function, JObject command, string value)
        {
            var blink = JObject.Parse(value);
            HueList(function, "SFE_State_CurrentLights", "lights", lights => HueLight(lights, blink));
            Log($"bridge {blink["bridgeId"]}: light {blink["lightId"]} blinks");
            return new JObject[0];
        }

        [Request("createapp")]
        private JArray CreateApp(Client client, JObject request)
        {
            var args = (JObject)request["args"][0];
            var lights = HueFunction("SF_PhilipsHue_Config_Lights");
            var id = 0;
            foreach (var state in HueList(lights, "SFE_State_PhilipsHueApplication", "applications", apps =>
            {
                id = apps.Select(a => int.Parse((string)a["applicationId"])).DefaultIfEmpty(0).Max() + 1;
                apps.Add(new JObject
                {
                    ["applicationId"] = id.ToString(), ["applicationName"] = Arg(args, "name"), ["applicationNameId"] = $"HUE_APP_{id}",
                    ["applicationType"] = Arg(args, "apptype"), ["environmentId"] = (string)Arg(args, "idambient"),
                });
            }).Concat(HueList(lights, "SFE_State_CurrentLights", "lights", l => HueLight(l, (JObject)Arg(args, "devicedata"))["applicationId"] = id.ToString())))
                ChangeStatus((int)lights["idsf"], state);
            Log($"hue application {id} \"{Arg(args, "name")}\" in room {Arg(args, "idambient")}");
            return new JArray(id.ToString());
        }

        [Request("modifyappcontent")]
        private JArray ModifyAppContent(Client client, JObject request)
        {
            var args = (JObject)request["args"][0];
            var lights = HueFunction("SF_PhilipsHue_Config_Lights");
            var app = (string)Arg(args, "appid");
            HueList(lights, "SFE_State_PhilipsHueApplication", "applications", apps => { if (!apps.Any(a => (string)a["applicationId"] == app)) throw new Refused(ErrData); });
            foreach (var state in HueList(lights, "SFE_State_CurrentLights", "lights", l => HueLight(l, (JObject)Arg(args, "devicedata"))["applicationId"] = (string)Arg(args, "action") == "Add" ? app : ""))
                ChangeStatus((int)lights["idsf"], state);
            Log($"hue application {app}: {Arg(args, "action")} light {Arg(args, "devicedata")?.ToString(Formatting.None)}");
            return new JArray();
        }

        [Request("modifyappinfo")]
        private JArray ModifyAppInfo(Client client, JObject request)
        {
            var args = (JObject)request["args"][0];
            var lights = HueFunction("SF_PhilipsHue_Config_Lights");
            foreach (var state in HueList(lights, "SFE_State_PhilipsHueApplication", "applications", apps =>
            {
                var app = apps.FirstOrDefault(a => (string)a["applicationId"] == (string)Arg(args, "appid")) ?? throw new Refused(ErrData);
                app["environmentId"] = (string)Arg(args, "idambient");
                app["applicationName"] = Arg(args, "name");
            }))
                ChangeStatus((int)lights["idsf"], state);
            Log($"hue application {Arg(args, "appid")} now in room {Arg(args, "idambient")}");
            return new JArray();
        }

        private JObject HueFunction(string sftype) => _plant["functions"].Cast<JObject>().FirstOrDefault(f => (string)f["sftype"] == sftype) ?? throw new Refused(ErrData);

        private static JToken Arg(JObject args, string name) => args.GetValue(name, StringComparison.OrdinalIgnoreCase);

        private static JObject HueLight(JArray lights, JObject device) =>
            (JObject)lights.FirstOrDefault(l => (string)l["bridgeId"] == (string)Arg(device, "bridgeId") && (string)l["lightId"] == (string)Arg(device, "lightId")) ?? throw new Refused(ErrData);

        /// <summary>The list kept as JSON in a state of the function, changed by the action; gives the state changed.</summary>
        private static IEnumerable<JObject> HueList(JObject function, string sfetype, string key, Action<JArray> change)
        {
            var state = function["elements"].Cast<JObject>().First(e => (string)e["sfetype"] == sfetype);
            var content = JObject.Parse((string)state["value"]);
            change((JArray)content[key]);
            return new[] { SetElement(state, content.ToString(Formatting.None)) };
        }
    }
}
