// Stand-in for the home gateway (see GatewayServer.cs): the command rules of the shutters, scenes,
// climate units and FM radio (plant.rooms.json), where a command changes other states than its own SFE_State_ twin
// or not to the value sent.
using System.Collections.Generic;
using System.Linq;
using System.Text.RegularExpressions;
using Newtonsoft.Json.Linq;

namespace GatewayStandIn
{
    public sealed partial class GatewayServer
    {
        /// <summary>A shutter or its slats go to the position sent ("42", "0%"); Stop leaves them where they are.</summary>
        [Command("SFE_Cmd_Shutter")]
        [Command("SFE_Cmd_Slat")]
        private IEnumerable<JObject> PositionRule(JObject function, JObject command, string value)
        {
            var state = RoomsState(function, ((string)command["sfetype"]).Replace("SFE_Cmd_", "SFE_State_"));
            var position = Regex.Match(value ?? "", @"\d+").Value;
            return state == null ? new JObject[0] : new[] { position.Length > 0 ? SetElement(state, position) : state };
        }

        /// <summary>A shutter or slats without position move on Up and Down and stop (idle) on Stop.</summary>
        [Command("SFE_Cmd_ShutterWithoutPosition")]
        [Command("SFE_Cmd_SlatWithoutPosition")]
        private IEnumerable<JObject> MovingRule(JObject function, JObject command, string value)
        {
            var state = RoomsState(function, ((string)command["sfetype"]).Replace("SFE_Cmd_", "SFE_State_"));
            return state == null ? new JObject[0] : new[] { SetElement(state, value == "Stop" ? "Idle" : "Moving") };
        }

        /// <summary>A split unit's mode (Auto, Heat, Cool, Fan, Dry), whichever of its mode commands it came by, is its HVAC mode.</summary>
        [Command("SFE_Cmd_HVACContrMode")]
        [Command("SFE_Cmd_HVACContrModeNoFan")]
        [Command("SFE_Cmd_HVACContrModeNoAuto")]
        [Command("SFE_Cmd_HVACContrModeNoHeat")]
        [Command("SFE_Cmd_HVACContrModeNoAutoNoHeat")]
        private IEnumerable<JObject> ContrModeRule(JObject function, JObject command, string value)
        {
            var state = RoomsState(function, "SFE_State_HVACMode");
            return state == null ? new JObject[0] : new[] { SetElement(state, value) };
        }

        /// <summary>A split unit's vane steps (Increase, Decrease) through the positions the unit has, in their order, and stops at the first and the last.</summary>
        [Command("SFE_Cmd_Vane")]
        private IEnumerable<JObject> VaneRule(JObject function, JObject command, string value)
        {
            var state = RoomsState(function, "SFE_State_Vane");
            var positions = function["vanepositions"]?.Select(p => (string)p).ToList() ?? new List<string>();
            if (state == null || positions.Count == 0)
                return new JObject[0];
            var index = positions.IndexOf((string)state["value"]) + (value == "Decrease" ? -1 : value == "Increase" ? 1 : 0);
            return new[] { SetElement(state, positions[System.Math.Clamp(index, 0, positions.Count - 1)]) };
        }

        /// <summary>The radio tunes to the memorised frequency ("memfrequencies") at the position a select gives.</summary>
        [Command("SFE_Cmd_MemFrequencyControl")]
        private IEnumerable<JObject> MemFrequencyRule(JObject function, JObject command, string value)
        {
            var control = JObject.Parse(value);
            var frequency = (string)function["memfrequencies"]?.ElementAtOrDefault((int)control["position"]);
            var state = RoomsState(function, "SFE_State_FMFrequency");
            return (string)control["action"] != "select" || frequency == null || state == null ? new JObject[0] : new[] { SetElement(state, frequency) };
        }

        /// <summary>A scene puts its functions back in the states they had when it was saved.</summary>
        [Command("SFE_Cmd_Execute")]
        private IEnumerable<JObject> ExecuteSceneRule(JObject function, JObject command, string value)
        {
            foreach (var kept in (function["kept"] as JObject)?.Properties() ?? Enumerable.Empty<JProperty>())
                foreach (var element in kept.Value.Cast<JObject>())
                {
                    var state = Element(int.Parse(kept.Name), (string)element["sfetype"]);
                    if (state == null || (string)state["value"] == (string)element["value"])
                        continue;
                    Log($"scene {function["idsf"]}: sf {kept.Name} {state["sfetype"]} = {element["value"]}");
                    ChangeStatus(int.Parse(kept.Name), SetElement(state, (string)element["value"]));
                }
            return new JObject[0];
        }

        /// <summary>The states of the scene's functions as they are now, kept for the scene to put back.</summary>
        private void KeepSceneStates(JObject scene, JToken sflist) =>
            scene["kept"] = new JObject((sflist ?? new JArray()).Select(id => new JProperty((string)id,
                new JArray(Function((int)id)?["elements"]?.Where(e => ((string)e["sfetype"]).StartsWith("SFE_State_")).Select(e => e.DeepClone()) ?? Enumerable.Empty<JToken>()))));

        private static JObject RoomsState(JObject function, string sfetype) =>
            function["elements"].Cast<JObject>().FirstOrDefault(e => (string)e["sfetype"] == sfetype);
    }
}
