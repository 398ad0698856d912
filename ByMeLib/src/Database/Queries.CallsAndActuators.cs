/*
 * Provides read-only Realm queries for call history, voice and text messages, gateways, init
 * status and system-function records such as lights, actuators, shutters and thermostat settings.
 * Most methods return deferred IQueryable results, and the plant-scoped ones filter on
 * DataManager.Instance.MainPlantUid. The system-function queries narrow GetAllSfData by Sftype and
 * Sstype strings and most sort by IdAmbient and then Idsf. The Find-based lookups and
 * GetByAlarmServerData run their query at once rather than deferring it.
 */
using System;
using System.Linq;
using Comm.Model;
using ByMeLib.DataModel;
using Realms;

namespace ByMeLib.Database
{
    public static partial class Queries
    {
        /// <summary>
        /// Keeps only messages of the main plant, newest Date first, so callers that take the first
        /// element get the latest message.
        /// </summary>
        public static IQueryable<VideoMessageItemModel> GetAllVideoMessagesDescending(Realm r)
        {
            var videoMessages =  r.All<VideoMessageItemModel>()
                .Where(m => m.PlantUid == DataManager.Instance.MainPlantUid)
                .OrderByDescending(sf => sf.Date);
            return videoMessages;
        }


        /// <summary>
        /// Same plant filter as the full list, but unordered, so it suits counting unread items
        /// rather than display.
        /// </summary>
        public static IQueryable<VideoMessageItemModel> GetNotReadVoiceMails(Realm r)
        {
            var voiceMails =  r.All<VideoMessageItemModel>()
                .Where(m => m.PlantUid == DataManager.Instance.MainPlantUid)
                .Where(sf => sf.Read == false);
            return voiceMails;
        }

        #region Call History

        /// <summary>
        /// Extension form of the call-history query, so it can be called as realm.GetCallHistory();
        /// entries from other plants are excluded.
        /// </summary>
        public static IQueryable<CallHistoryItemModel> GetCallHistory(this Realm r)
        {
            var callHistory =  r.All<CallHistoryItemModel>()
                .Where(m => m.PlantUid == DataManager.Instance.MainPlantUid)
                .OrderByDescending(sf => sf.Date);
            return callHistory;
        }

        /// <summary>
        /// Looks the entry up by primary key with Realm's Find, so it ignores the main-plant filter
        /// and returns null when no entry has that id.
        /// </summary>
        public static CallHistoryItemModel GetCallHistoryItem(Realm r,string callId)
        {
            var callHistoryItem = r.Find<CallHistoryItemModel>(callId);
            return callHistoryItem;
        }
        
        public static IQueryable<CallHistoryItemModel> GetNotReadCallHistory(Realm r)
        {
            var notReadCallHistory =  r.All<CallHistoryItemModel>()
                .Where(m => m.PlantUid == DataManager.Instance.MainPlantUid)
                .Where(sf => sf.Read == false);
            return notReadCallHistory;
        }

        /// <summary>
        /// Builds on the unread, main-plant query and adds two conditions. An entry is kept only if
        /// Incoming is true and CallStatus equals 2, so an outgoing call with status 2 is dropped.
        /// </summary>
        public static IQueryable<CallHistoryItemModel> GetMissedNotReadCallHistory(Realm r)
        {
            var callHistoryItem = GetNotReadCallHistory(r)
                .Where(call => call.Incoming && call.CallStatus == 2);
            return callHistoryItem;
        }

        #endregion
        
        #region Sip Messages

        public static IQueryable<TextMessageItemModel> GetSipMessages(Realm r)
        {
            var sipMessages =  r.All<TextMessageItemModel>()
                .Where(m => m.PlantUid == DataManager.Instance.MainPlantUid)
                .OrderByDescending(sf => sf.Date);
            return sipMessages;
        }
        
        public static IQueryable<TextMessageItemModel> GetNotReadSipMessages(Realm r)
        {
            var notReadSipMessages =  r.All<TextMessageItemModel>()
                .Where(m => m.PlantUid == DataManager.Instance.MainPlantUid)
                .Where(sf => sf.Read == false);
            return notReadSipMessages;
        }
        
        /// <summary>
        /// Primary-key lookup like GetCallHistoryItem: no plant filter, and null when the id is
        /// absent.
        /// </summary>
        public static TextMessageItemModel GetSipMessageItem(Realm r,string messageId)
        {
            var sipMessageItem = r.Find<TextMessageItemModel>(messageId);
            return sipMessageItem;
        }
        
        #endregion

        public static IQueryable<VGSipConfig> GetVGSipConfig(Realm r)
        {
            return r.All<VGSipConfig>();
        }

        /// <summary>
        /// Drops init-status rows whose id is null from the unfiltered set that GetInitStatusModel
        /// returns.
        /// </summary>
        public static IQueryable<SgaInitStatusModel> GetInitStatus(Realm r)
        {
            var initStatus = GetInitStatusModel(r)
                .Where(sf => sf.id != null);
            return initStatus;
        }

        public static IQueryable<SgaInitStatusModel> GetInitStatusModel(Realm r)
        {
            return r.All<SgaInitStatusModel>();
        }

        /// <summary>
        /// Matches on Sftype only and sorts by ambient and then by Idsf, so outputs of one ambient
        /// stay together.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetOutputControls(this Realm r)
        {
            var outputControl = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_OutputControl")
                .OrderBy(sf=>sf.IdAmbient)
                .ThenBy(sf => sf.Idsf);
            return outputControl;
        }

        /// <summary>
        /// Unlike GetOutputControls, this matches on Sstype "SS_Automation_OutputControl" together
        /// with the uid. FirstOrDefault runs the query at once and returns null when nothing
        /// matches.
        /// </summary>
        public static SystemFunctionData GetOutputControlById(this Realm r, string uid)
        {
            var output = GetAllSfData(r)
                .FirstOrDefault(x => x.Sstype == "SS_Automation_OutputControl" && x.Uid == uid);
            return output;
        }

        public static IQueryable<RingtonesSettings> GetRingtonesSettings(this Realm r)
        {
            return r.All<RingtonesSettings>();
        }
        
        /// <summary>
        /// Returns every gateway record in the realm, across all plants.
        /// </summary>
        public static IQueryable<ServerData> GetGateways(this Realm r)
        {
            return r.All<ServerData>();
        }

        public static IQueryable<ServerData> GetMainPlantGateways(Realm r)
        {
            return GetServerData(r, DataManager.Instance.MainPlantUid);
        }

        /// <summary>
        /// A null or empty plantUid skips the filter, so every gateway is returned; any other value
        /// keeps only gateways whose PlantUid equals it.
        /// </summary>
        public static IQueryable<ServerData> GetServerData(Realm r, string plantUid)
        {
            var gateways = GetGateways(r);
            if (!string.IsNullOrEmpty(plantUid))
            {
                gateways = gateways.Where(gwx => gwx.PlantUid == plantUid);
            }

            return gateways;
        }

        /// <summary>
        /// Enumerates the main plant's gateways right away and copies the matches into a new List.
        /// The result is a snapshot that later realm changes do not update. Each gateway's
        /// Serverinfo.Servertag is parsed, and the gateway is kept only when it parses to BYALARM.
        /// </summary>
        public static System.Collections.Generic.List<ServerData> GetByAlarmServerData(this Realm realm)
        {
            var gateways = GetMainPlantGateways(realm);
            var byAlarms = new System.Collections.Generic.List<ServerData>();
            foreach (var g in gateways)
            {
                if (Gateway.ParseGatewayType(g.Serverinfo.Servertag) == Gateway.GatewayTypes.BYALARM)
                {
                    byAlarms.Add(g);
                }
            }

            return byAlarms;
        }

        public static SystemFunctionData GetSystemFunctionDataByUid(this Realm r, string uid)
        {
            var sfData = r.Find<SystemFunctionData>(uid);
            return sfData;
        }

        /// <summary>
        /// Builds one OR expression with an entry for each id, and every entry also requires
        /// UuidGateway to equal gatewayId.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetSystemFunctionsByUniqueIds(
            Realm realm, 
            string gatewayId,
            System.Collections.Generic.IEnumerable<string> listId,
            bool useWithIdSf = false)
        {
            // The seed is always false, so OR-ing terms onto it leaves only the listed ids. An
            // empty listId leaves the expression false, and the query matches nothing.
            System.Linq.Expressions.Expression<Func<SystemFunctionData, bool>> expr =  _ => false;
            expr = listId.Aggregate(
                expr, 
                (current, elem) =>
                {
                    if (useWithIdSf)
                    {
                        // When useWithIdSf is true, each element is compared with Idsf as an
                        // integer. The TryParse result is ignored, so a text that does not parse
                        // becomes 0. For example, listId ["3","x"] matches Idsf 3 or Idsf 0 on
                        // that gateway.
                        int.TryParse(elem, out var stringElem);
                        return current.Or(sf => sf.Idsf == stringElem && sf.UuidGateway == gatewayId);
                    }
                    else
                    {
                        // Otherwise the element is compared with Uid as text, with no parsing.
                        return current.Or(sf => sf.Uid == elem && sf.UuidGateway == gatewayId);
                    }

                });

            return GetAllSfData(realm)
                .Where(expr);
        }

        /// <summary>
        /// Matches the root ambient and any listed child ambient. For example, idAmbient 1 with
        /// childrenAmbient [4,5] keeps records whose IdAmbient is 1, 4 or 5. A null list keeps only
        /// ambient 1.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetSfWithAmbientAsRoot(Realm realm, int idAmbient, System.Collections.Generic.IList<int> childrenAmbient)
        {
            System.Linq.Expressions.Expression<Func<SystemFunctionData, bool>> expr = s => s.IdAmbient == idAmbient;
            if (childrenAmbient != null)
            {
                // Each child id becomes its own lambda and is OR-ed onto the root condition, so
                // the final Where sees a single expression.
                expr = childrenAmbient
                    .Select(ambient => (System.Linq.Expressions.Expression<Func<SystemFunctionData, bool>>) (s => s.IdAmbient == ambient))
                    .Aggregate(expr, (current, child) => current.Or(child));
            }

            return GetAllSfData(realm)
                .Where(expr);
        }

        /// <summary>
        /// Matches on Sftype alone, with no ordering or gateway filter.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetCalls(this Realm r)
        {
            var calls = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_Call");
            return calls;
        }

        public static IQueryable<SystemFunctionData> GetCloseCallWithKey(this Realm r)
        {
            var calls = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_FlagCloseCallWithKey");
            return calls;
        }

        public static IQueryable<SystemFunctionData> GetDnd(Realm r)
        {
            var dnd = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_FlagDND");
            return dnd;
        }

        public static IQueryable<SystemFunctionData> GetLights(this Realm r)
        {
            var lights = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_Light")
                .OrderBy(sf => sf.IdAmbient)
                .ThenBy(sf => sf.Idsf);
            return lights;
        }

        /// <summary>
        /// Requires both Sftype "SF_Actuator" and the 2F light subtype. Results are ordered by Idsf
        /// alone, so records from different ambients are mixed.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetActuatorLights(Realm r)
        {
            var actuatorLights = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_Actuator" && sf.Sstype == "SS_Actuator_Light_2F")
                .OrderBy(sf => sf.Idsf);
            return actuatorLights;
        }

        /// <summary>
        /// Same as GetActuatorLights except for the Sip light subtype.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetActuatorLightsSip(this Realm r)
        {
            var actuatorLights = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_Actuator" && sf.Sstype == "SS_Actuator_Light_Sip")
                .OrderBy(sf => sf.Idsf);
            return actuatorLights;
        }

        /// <summary>
        /// Access actuators of the 2F subtype, ordered by Idsf.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetActuatorAccess(this Realm r)
        {
            var actuatorAccess = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_Actuator" && sf.Sstype == "SS_Actuator_Access_2F")
                .OrderBy(sf => sf.Idsf);
            return actuatorAccess;
        }

        public static IQueryable<SystemFunctionData> GetActuatorAccessSip(this Realm r)
        {
            var actuatorAccess = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_Actuator" && sf.Sstype == "SS_Actuator_Access_Sip")
                .OrderBy(sf => sf.Idsf);
            return actuatorAccess;
        }

        /// <summary>
        /// The local variable is named actuatorAccess, but the filter selects the Sip automation
        /// subtype.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetActuatorAutomationSip(this Realm r)
        {
            var actuatorAccess = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_Actuator" && sf.Sstype == "SS_Actuator_Automation_Sip")
                .OrderBy(sf => sf.Idsf);
            return actuatorAccess;
        }

        public static IQueryable<SystemFunctionData> GetKeyButtons(this Realm r)
        {
            var keyButton = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_Key_Button");
            return keyButton;
        }

        /// <summary>
        /// Uses the same filter and ordering as GetActuatorAccess, so both return the same records.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetVG2FActuator(Realm r)
        {
            var vG2FActuator = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_Actuator" && sf.Sstype == "SS_Actuator_Access_2F")
                .OrderBy(sf => sf.Idsf);
            return vG2FActuator;
        }

        /// <summary>
        /// Matches on Sstype only, so synoptic records of any Sftype are included.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetSynoptics(Realm r)
        {
            var synoptics = GetAllSfData(r)
                .Where(x => x.Sstype == "SS_Synoptic");
            return synoptics;
        }

        /// <summary>
        /// Narrows the synoptic records to Sftype "SF_Energy". The result is typed as IQueryable of
        /// RealmObject, which relies on IQueryable covariance, so callers must cast back to
        /// SystemFunctionData to read its fields.
        /// </summary>
        public static IQueryable<RealmObject> GetEnergyKnxDevices(this Realm r)
        {
            var energyKnxDevices = GetAllSfData(r)
                .Where(x => x.Sstype == "SS_Synoptic" && x.Sftype == "SF_Energy");
            return energyKnxDevices;
        }
        
        /// <summary>
        /// Sorted by ambient and then by Idsf, like the other settings queries below.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetAwmSettings(this Realm r)
        {
            var awmSettings = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_AwmSettings")
                .OrderBy(sf => sf.IdAmbient)
                .ThenBy(sf => sf.Idsf);
            return awmSettings;
        }

        public static IQueryable<SystemFunctionData> GetAwmGreetingsMSG(Realm r)
        {
            var awmGreetingsMSG = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_AwmGreetingsMsg")
                .OrderBy(sf => sf.IdAmbient)
                .ThenBy(sf => sf.Idsf);
            return awmGreetingsMSG;
        }

        public static IQueryable<SystemFunctionData> GetSipConfig(Realm r)
        {
            var sipConfig = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_SIPConfig")
                .OrderBy(sf => sf.IdAmbient)
                .ThenBy(sf => sf.Idsf);
            return sipConfig;
        }

        /// <summary>
        /// In C#, &amp;&amp; binds tighter than ||. So the two automation Sstype values in the
        /// first two terms match with any Sftype, while the last three Sstype values match only
        /// when Sftype is "SF_Automation".
        /// </summary>
        public static IQueryable<SystemFunctionData> GetVariousActuators(this Realm r)
        {
            var variousActuators = GetAllSfData(r)
                .Where(sf => sf.Sstype == "SS_Actuator_Automation_2F"
                             || sf.Sstype == "SS_Actuator_Automation_Sip"
                             || sf.Sftype == "SF_Automation" && sf.Sstype == "SS_Automation_OnOff"
                             || sf.Sftype == "SF_Automation" && sf.Sstype == "SS_Synoptic"
                             || sf.Sftype == "SF_Automation" && sf.Sstype == "SS_Automation_OutputControl")
                .OrderBy(sf => sf.IdAmbient)
                .ThenBy(sf => sf.Idsf);
            return variousActuators;
        }

        public static IQueryable<SystemFunctionData> GetShutters(this Realm r)
        {
            var shutters = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_Shutter")
                .OrderBy(sf => sf.IdAmbient)
                .ThenBy(sf => sf.Idsf);
            return shutters;
        }

        /// <summary>
        /// Sorted by Name, unlike the other config queries, which sort by Idsf.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetSmartThermostatConfigSf(Realm r)
        {
            var mainConfig = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_Thermostat_Config")
                .OrderBy(sf => sf.Name);
            return mainConfig;
        }

        /// <summary>
        /// A null gatewayUid gives an in-memory empty sequence rather than a realm query, so it
        /// never reflects later changes. An empty string still runs the realm query.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetThermostatSfsByGatewayUid(Realm r, string gatewayUid)
        {
            if (gatewayUid != null)
            {
                // The parentheses group the eight Sftype alternatives, so the gateway condition
                // applies to all of them rather than only to the last one.
                var thermostatSfs = GetAllSfData(r)
                    .Where(sf => (sf.Sftype == "SF_Thermostat_Config"
                                  || sf.Sftype == "SF_GatewaySetting"
                                  || sf.Sftype == "SF_DateTimeConfig"
                                  || sf.Sftype == "SF_Clima"
                                  || sf.Sftype == "SF_Output_Config"
                                  || sf.Sftype == "SF_Input_Config"
                                  || sf.Sftype == "SF_Wifi_Config"
                                  || sf.Sftype == "SF_UI_Config")
                                 && sf.UuidGateway == gatewayUid)
                    .OrderBy(sf => sf.Idsf);
                return thermostatSfs;
            }

            return Enumerable.Empty<SystemFunctionData>().AsQueryable();
        }
        
        public static IQueryable<SystemFunctionData> GetVocalAssistantConfigsSf(Realm r)
        {
            var mainConfig = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_VocalAssistant_Config")
                .OrderBy(sf => sf.Idsf);
            return mainConfig;
        }

        /// <summary>
        /// Same structure as the thermostat query, but it adds SF_FW_Update and omits the clima,
        /// input and wifi config types. A null gatewayUid again gives an in-memory empty result.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetVocalAssistantSfsByGatewayUid(Realm r, string gatewayUid)
        {
            if (gatewayUid != null)
            {
                var thermostatSfs = GetAllSfData(r)
                    .Where(sf => (sf.Sftype == "SF_VocalAssistant_Config"
                                  || sf.Sftype == "SF_GatewaySetting"
                                  || sf.Sftype == "SF_DateTimeConfig"
                                  || sf.Sftype == "SF_Output_Config"
                                  || sf.Sftype == "SF_UI_Config"
                                  || sf.Sftype == "SF_FW_Update")
                                 && sf.UuidGateway == gatewayUid)
                    .OrderBy(sf => sf.Idsf);
                return thermostatSfs;
            }

            return Enumerable.Empty<SystemFunctionData>().AsQueryable();
        }
        
        /// <summary>
        /// Returns gateway-setting records for all gateways, ordered by Idsf, with no gateway or
        /// plant filter.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetGatewaySettingSfs(Realm r)
        {
            var gwSettings = GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_GatewaySetting")
                .OrderBy(sf => sf.Idsf);
            return gwSettings;
        }
        
    }
}
