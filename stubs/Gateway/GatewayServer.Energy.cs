// Stand-in for the home gateway (see GatewayServer.cs): the command rules of the energy, weather,
// irrigation and alarm functions (plant.energy.json, alarmgateway/plant.json), where a command changes
// other states than its own SFE_State_ twin, and the plant's event log (the plant's "log" list, to
// which an arming adds its entry) that getlog reads.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using Newtonsoft.Json.Linq;

namespace GatewayStandIn
{
    public sealed partial class GatewayServer
    {
        /// <summary>A load switched by hand takes the state sent ("Forced on"...).</summary>
        [Command("SFE_Cmd_LoadTimed")]
        private IEnumerable<JObject> LoadTimedRule(JObject function, JObject command, string value) =>
            Changed(function, "SFE_State_Load", value);

        /// <summary>The partial count of a pulse counter starts again from the number sent (the edited count), else from zero.</summary>
        [Command("SFE_Cmd_PartialCounterReset")]
        private IEnumerable<JObject> PartialCounterResetRule(JObject function, JObject command, string value) =>
            Changed(function, "SFE_State_PartialCounter", long.TryParse(value, NumberStyles.Integer, CultureInfo.InvariantCulture, out var count) ? count.ToString(CultureInfo.InvariantCulture) : "0");

        /// <summary>The weather station's absolute extremes start again from the current readings.</summary>
        [Command("SFE_Cmd_AbsoluteReset")]
        private IEnumerable<JObject> AbsoluteResetRule(JObject function, JObject command, string value) =>
            Changed(function, "SFE_State_AbsoluteSensorTemperatureMin", StateOf(function, "SFE_State_SensorTemperature"))
                .Concat(Changed(function, "SFE_State_AbsoluteSensorTemperatureMax", StateOf(function, "SFE_State_SensorTemperature")))
                .Concat(Changed(function, "SFE_State_AbsoluteWindSpeedMax", StateOf(function, "SFE_State_WindSpeed")));

        /// <summary>Start/stop of the irrigation: an idle one waters its first zone, a watering one stops (zone 0).</summary>
        [Command("SFE_Cmd_ImmediateStartStop")]
        private IEnumerable<JObject> ImmediateStartStopRule(JObject function, JObject command, string value) =>
            Changed(function, "SFE_State_ActiveZone", ActiveZone(function) == 0 ? "1" : "0");

        /// <summary>The watering goes on to the next zone of the programme, and stops after the last.</summary>
        [Command("SFE_Cmd_SkipZone")]
        private IEnumerable<JObject> SkipZoneRule(JObject function, JObject command, string value)
        {
            var zones = (JObject.Parse(StateOf(function, "SFE_State_ProgramSettings") ?? "{}")["OutputsActivationPeriod"] as JArray)?.Count ?? 0;
            var zone = ActiveZone(function);
            return Changed(function, "SFE_State_ActiveZone", (zone == 0 || zone >= zones ? 0 : zone + 1).ToString(CultureInfo.InvariantCulture));
        }

        /// <summary>An alarm area is armed in the mode sent ({"mode":"Tot"}...) or disarmed ("Dis"), if the area offers that mode.</summary>
        [Command("SFE_Cmd_Insert")]
        private IEnumerable<JObject> InsertRule(JObject function, JObject command, string value)
        {
            var mode = (string)JObject.Parse(value)["mode"];
            var offered = JArray.Parse(StateOf(function, "SFE_AvailableInsertMode") ?? "[]").Select(m => (string)m["mode"]);
            if (!offered.Contains(mode))
                throw new Refused(ErrData);
            AddLog("info", "byalarm_operation", "LOG_AREA_INSERT", (string)function["name"], mode);
            return Changed(function, "SFE_State_Insert", mode);
        }

        /// <summary>An alarm zone is excluded ("Excl") or included again ("Incl").</summary>
        [Command("SFE_Cmd_Inclusion")]
        private IEnumerable<JObject> InclusionRule(JObject function, JObject command, string value) =>
            Changed(function, "SFE_State_Excluded", (value == "Excl").ToString());

        /// <summary>
        /// The log entries of the levels and categories asked, newest first, within from..to when
        /// given, skipping and counting as asked; an access code, when sent, must be the plant's.
        /// </summary>
        [Request("getlog")]
        private JArray GetLog(Client client, JObject request)
        {
            var args = request["args"][0];
            var accessCode = (string)request["params"]?.FirstOrDefault()?["accesscode"];
            if (accessCode != null && accessCode != (string)_plant["accesscode"])
                throw new Refused(ErrInvalidPwd);
            var levels = args["levels"]?.Select(l => (string)l).ToList();
            var categories = args["categories"]?.Select(c => (string)c).ToList();
            long from = (long?)args["from"] ?? 0, to = (long?)args["to"] ?? 0;
            var count = (int?)args["count"] ?? 0;
            var entries = (_plant["log"] ?? new JArray())
                .Where(e => levels == null || levels.Contains((string)e["level"]))
                .Where(e => categories == null || categories.Contains((string)e["category"]))
                .Where(e => (from == 0 || (long)e["timestamp"] >= from) && (to == 0 || (long)e["timestamp"] <= to))
                .OrderByDescending(e => (long)e["timestamp"])
                .Skip((int?)args["skip"] ?? 0);
            return new JArray((count > 0 ? entries.Take(count) : entries).Select(e => e.DeepClone()));
        }

        private void AddLog(string level, string category, string dictkey, params string[] parameters)
        {
            var entry = new JObject
            {
                ["timestamp"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(), ["level"] = level, ["role"] = "user",
                ["category"] = category, ["dictkey"] = dictkey,
                ["params"] = new JObject(parameters.Select((p, i) => new JProperty("p" + (i + 1), p))),
            };
            if (_plant["log"] is JArray log)
                log.Add(entry);
            else
                _plant["log"] = new JArray(entry);
        }

        private static int ActiveZone(JObject function) =>
            int.TryParse(StateOf(function, "SFE_State_ActiveZone"), out var zone) ? zone : 0;

        private static string StateOf(JObject function, string sfetype) =>
            (string)function["elements"].FirstOrDefault(e => (string)e["sfetype"] == sfetype)?["value"];

        private static IEnumerable<JObject> Changed(JObject function, string sfetype, string value) =>
            function["elements"].Cast<JObject>().Where(e => (string)e["sfetype"] == sfetype).Select(e => SetElement(e, value)).ToList();
    }
}
