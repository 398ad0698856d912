/*
 * Static query helpers over a Realm database, most of which pick SystemFunctionData records by
 * their Sftype and, where needed, Sstype strings. They cover gateway settings, date/time
 * configuration, sensors and weather stations, clima, alarm plants, areas and zones, services,
 * energy and telemetry, and a few read other Realm types. Most build on GetAllSfData and return
 * IQueryable, sorted by Idsf alone or by IdAmbient then Idsf, so callers can refine the query
 * further. Some return an empty query instead of null when there is nothing to show.
 */
using Comm.SIP;
using Comm.Log;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using ByMeLib.DataModel;
using Realms;
using ByMeLib.ExtensionsAndUtils;
using static ByMeLib.TelemetryConstants;

namespace ByMeLib.Database
{
    public static partial class Queries
    {
		/// <summary>
		/// A null gatewayUid returns an empty queryable without querying Realm. Otherwise the
		/// matching gateway settings are sorted by Idsf.
		/// </summary>
		public static IQueryable<SystemFunctionData> GetGatewaySettingSfByGatewayUid (Realm r, string gatewayUid)
        {
            if(gatewayUid != null)
			return GetAllSfData (r).Where (sf => sf.Sftype == "SF_GatewaySetting" && sf.UuidGateway == gatewayUid).OrderBy (sf => sf.Idsf);
            else
            return Enumerable.Empty<SystemFunctionData> ().AsQueryable ();
		}
        
        public static IQueryable<SystemFunctionData> GetCloudSf (Realm r)
        {
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_Cloud");
        }
        
        public static IQueryable<SystemFunctionData> GetUsersSf (Realm r)
        {
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_User");
        }

        public static IEnumerable<ContactPCL> GetAllContacts (Realm r)
        {
            // ToList runs the query first, so the conversion through VideoGatewayHelper runs in
            // memory. Distinct then drops duplicates by ContactPCL's own equality.
            return GetAllVideoentryphoneComms ( r).ToList().Select (VideoGatewayHelper.GetContactDescriptorFromDataVideoentryphone).Distinct();
        }


        public static SystemFunctionData GetSfFromUuid (Realm r, string uuid)
        {
            // A null uuid returns null without querying. A uuid with no matching Uid also gives
            // null.
            if(uuid != null)
            return GetAllSfData (r)?.FirstOrDefault (sf => sf.Uid == uuid);
			return null;
		}

		/// <summary>
		/// Walks the date/time configs in IdAmbient then Idsf order and returns the UuidGateway of
		/// the first one whose NTP state is exactly "Server". The comparison is case-sensitive. The
		/// string "-1" comes back when none match.
		/// </summary>
		public static string GetNtpServerIdSf(Realm r)
		{
			foreach (SystemFunctionData sf in GetDateTimeConfigs(r))
			{
				// A missing States list or missing NTP state gives a null mode, which counts as
				// not a server.
				string ntpMode = sf.States?.FirstOrDefault(s => s.Sfetype == "SFE_State_NTPServerClient")?.Value;
				if (ntpMode == "Server")
				{
					LogBroker.Instance.TraceDebug("Gateway " + sf.GatewayUid + " is NtpServer");
					return sf.UuidGateway;
				}
				else
					LogBroker.Instance.TraceDebug("Gateway " + sf.GatewayUid + " is not NtpServer");
			}
			return "-1";
		}
		
        public static IQueryable<SystemFunctionData> GetDateTimeConfigs (Realm r)
        {
             // Results are sorted by IdAmbient, then by Idsf within each ambient.
             return GetAllSfData (r).Where (sf => sf.Sftype == "SF_DateTimeConfig").OrderBy (sf => sf.IdAmbient).ThenBy (sf => sf.Idsf);
        }

		public static SystemFunctionData GetDateTimeConfigByGatewayUuid(Realm r, string gatewayUuid)
		{
			// Nothing sorts the results here, so this code does not decide which record is
			// returned when several share a gateway. Returns null when none match.
			return GetAllSfData(r).FirstOrDefault(sf => sf.Sftype == "SF_DateTimeConfig" && sf.UuidGateway == gatewayUuid);
		}

		public static IQueryable<SystemFunctionData> GetDateTimeSetting (Realm r)
        {
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_DateTimeSetting").OrderBy (sf => sf.IdAmbient).ThenBy (sf => sf.Idsf);
        }

		public static SystemFunctionData GetDateTimeSettingByGatewayUuid(Realm r, string gatewayUuid)
		{
			return GetAllSfData(r).FirstOrDefault(sf => sf.Sftype == "SF_DateTimeSetting" && sf.UuidGateway == gatewayUuid);
		}

		/// <summary>
		/// Extension method on Realm. Results are sorted the same way as the date/time configs.
		/// </summary>
		public static IQueryable<SystemFunctionData> GetSensors (this Realm r)
        {
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_Sensor").OrderBy (sf => sf.IdAmbient).ThenBy (sf => sf.Idsf);
        }
        
        public static SystemFunctionData GetSensorById (this Realm r, string uid)
        {
            return GetAllSfData (r).FirstOrDefault (sf => sf.Sftype == "SF_Sensor" && sf.Uid == uid);
        }

        public static IQueryable<SystemFunctionData> GetWeatherStations (Realm r)
        {
            // Weather stations are the sensors with the weather-station subtype. These results are
            // unsorted.
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_Sensor" && sf.Sstype == "SS_Sensor_WeatherStation");
        }
        
        public static IQueryable<SystemFunctionData> GetOrderedWeatherStations (Realm r)
        {
            // The same set as GetWeatherStations, sorted by Idsf.
            return GetWeatherStations (r).OrderBy(sf => sf.Idsf);
        }

        /// <summary>
        /// Returns a query rather than a single record, so no match gives an empty sequence, not
        /// null.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetWeatherStationById (Realm r, string uid)
        {
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_Sensor" && sf.Sstype == "SS_Sensor_WeatherStation" && sf.Uid == uid);
        }
        
        public static IQueryable<SystemFunctionData> GetClimas (this Realm r)
        {
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_Clima").OrderBy (sf => sf.IdAmbient).ThenBy (sf => sf.Idsf);
        }

        public static SystemFunctionData GetClimaByUid (this Realm r, string uid)
        {
            return GetAllSfData (r).FirstOrDefault (sf => sf.Sftype == "SF_Clima" && sf.Uid == uid);
        }

        /// <summary>
        /// Uses the same filter as GetClimaByUid but keeps the IQueryable form.
        /// </summary>
        public static IQueryable<SystemFunctionData> GetClimaByUidReturnedIQueryable(this Realm r, string uid)
        {
            return GetAllSfData(r).Where(sf => sf.Sftype == "SF_Clima" && sf.Uid == uid);
        }

		/// <summary>
		/// Winter selects the heat weekly program, and any other modality selects the cool one.
		/// Returns null if the clima or the state is absent. The state type match is
		/// case-sensitive.
		/// </summary>
		public static string GetClimaWeeklyProgramming (Realm r, string uid, Constants.TemperatureModality temperatureModality)
		{
			var heatOrCoolProgramming = temperatureModality == Constants.TemperatureModality.Winter ? "SFE_State_HeatProgramWeekly" : "SFE_State_CoolProgramWeekly";
			return GetClimaByUid (r, uid)?.States.FirstOrDefault(sf => sf.Sfetype == heatOrCoolProgramming)?.Value;
        }

        public static string GetClimaSetPointsFromUid (this Realm r, string uid, Constants.TemperatureModality temperatureModality)
        {
			var heatOrCoolProgramming = temperatureModality == Constants.TemperatureModality.Winter ? "SFE_State_HeatProgramSetpoints" : "SFE_State_CoolProgramSetpoints";
			// Unlike the weekly-program lookup, this match ignores case and treats a null Sfetype
			// as no match.
			return GetClimaByUid (r, uid)?.States.FirstOrDefault (sf => sf.Sfetype?.Equals (heatOrCoolProgramming, StringComparison.InvariantCultureIgnoreCase) ?? false)
                                         ?.Value;
        }

        public static IQueryable<ClimaOnOffModalityData> GetClimaOnOffModalityData (this Realm r)
        {
            // Returns every ClimaOnOffModalityData record, with no filtering or sorting.
            return r.All<ClimaOnOffModalityData> ();
        }

        public static ClimaOnOffModalityData GetClimaOnOffModalityDataByUid (Realm r, string uid)
        {
            return GetClimaOnOffModalityData (r).FirstOrDefault (sf => sf.Uid == uid);
        }

        public static IQueryable<SystemFunctionData> GetAreas (this Realm r)
        {
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_Area").OrderBy (sf => sf.IdAmbient).ThenBy (sf => sf.Idsf);
        }
        
        public static IQueryable<SystemFunctionData> GetZones (Realm r)
        {
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_Zone").OrderBy (sf => sf.Idsf);
        }

        public static IQueryable<SystemFunctionData> GetSaiPlant (Realm r)
        {
            // Only the plant-wide entries (both the plain and Seldatix2 variants) are returned.
            // GetNotMainSaiPlant returns the complement.
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_SaiPlant" && (sf.Sstype == "SS_SaiPlant_All" || sf.Sstype == "SS_SaiPlant_All_Seldatix2")).OrderBy (sf => sf.Idsf);
        }

        public static IQueryable<SystemFunctionData> GetByAlarmSystemFunctionDatas (Realm r)
        {
            // Combines plant, area and zone records into one unsorted query.
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_SaiPlant" || sf.Sftype =="SF_Area" || sf.Sftype =="SF_Zone");
        }

        public static IQueryable<SystemFunctionData> GetByAlarmNotificationsSf (Realm r)
        {
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_Service" && sf.Sstype == "SS_Service_Seldatix");
        }

        public static IQueryable<SystemFunctionData> GetGatewayNotificationSf (Realm r)
        {
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_Service" && sf.Sstype == "SS_Service_Gw");
        }

	    public static IQueryable<SystemFunctionData> GetServicessSf (Realm r)
		{
			return GetAllSfData (r).Where (sf => sf.Sftype == "SF_Service");
		}

        public static IQueryable<SystemFunctionData> GetSaiPlantWithCheckOnNumberOfAreas (Realm r)
        {
            // With two or more areas, returns the plant-wide entries sorted by IdAmbient then
            // Idsf, which differs from GetSaiPlant's Idsf-only sort. With zero or one area,
            // returns a filter on the type "Default SFtype" instead. That is empty unless some
            // record carries that type.
            return GetAllSfData (r).Where (sf => sf.Sftype == "SF_Area").Count () > 1 ? GetAllSfData (r).Where (sf => sf.Sftype == "SF_SaiPlant" && (sf.Sstype == "SS_SaiPlant_All" || sf.Sstype == "SS_SaiPlant_All_Seldatix2")).OrderBy (sf => sf.IdAmbient).ThenBy (sf => sf.Idsf) :
                GetAllSfData (r).Where (sf => sf.Sftype == "Default SFtype");

        }

	    public static IQueryable<SystemFunctionData> GetNotMainSaiPlant (Realm r)
        {
	        return GetAllSfData (r).Where (sf => sf.Sftype == "SF_SaiPlant" && (sf.Sstype != "SS_SaiPlant_All" && sf.Sstype != "SS_SaiPlant_All_Seldatix2")).OrderBy (sf => sf.IdAmbient).ThenBy (sf => sf.Idsf);
        }

        public static IQueryable<CommandItemModel> GetAnomaliesAlarmCommand (Realm r)
        {
	        // Anomaly commands are offered only when a Seldatix2 is in the plant. Otherwise the method
	        // falls through to the empty query below.
	        if (ByMeLibUtils.IsSeldatix2InPlant ())
	        {
		        // ToList moves the filtering into memory, where the ByMeLibUtils check can run. A
		        // plant counts when at least one of its states is a valid anomaly state whose
		        // value is "Alarm" or "memory", ignoring case. The "== true" test treats a null
		        // States list as not counting.
		        if ( GetNotMainSaiPlant (r).ToList ().Count (sf => sf.States?.Any (
			        state => ByMeLibUtils.IsValidSaiPlantAnomalyState (state.Sfetype) && (state.Value.Equals ("Alarm", StringComparison.OrdinalIgnoreCase) || state.Value.Equals ("memory", StringComparison.OrdinalIgnoreCase))) == true) > 0)
		        {

			        // Returns the commands in the Alarm priority category, sorted by
			        // OrderParameter.
			        return r.All<CommandItemModel> ().Where (s => s.CommandCategory == (int)PriorityCommand.Alarm).OrderBy (s => s.OrderParameter);
		        }
	        }

            // Only commands whose category is int.MinValue match this fallback. It serves as the
            // no-anomaly result.
            return r.All<CommandItemModel> ().Where (cmd => cmd.CommandCategory == int.MinValue);
        }

        public static IQueryable<ZoneCameraAssociation> GetAllZoneCameraAssociation (this Realm r)
        {
            // Filters on DataManager.Instance.MainPlantUid as it stands when the query is built.
            return r.All<ZoneCameraAssociation> ().Where (z => z.PlantUid == DataManager.Instance.MainPlantUid);
        }

        public static IQueryable<SystemFunctionData> GetEnergySystemFunctions (this Realm r)
        {
			return GetAllSfData(r).Where(s => s.Sftype == "SF_Energy").OrderBy(s => s.Idsf);
		}

        public static IQueryable<SystemFunctionData> GetLoads(Realm r)
        {
            // Checks only Sstype, so a load subtype matches under any Sftype.
            return GetAllSfData (r).Where (s => s.Sstype == "SS_Energy_Load");
        }

        public static IQueryable<SystemFunctionData> GetElectricitySystemFunctions (this Realm r)
        {
            // Matches single- and three-phase load control, each with or without production,
            // sorted by Idsf.
            return GetAllSfData (r).Where (s => s.Sftype == "SF_Energy" && (s.Sstype == "SS_Energy_LoadControl1P" || s.Sstype == "SS_Energy_LoadControl3P" ||
                                                                                     s.Sstype == "SS_Energy_LoadControl1PProduction" || s.Sstype == "SS_Energy_LoadControl3PProduction")).OrderBy (s => s.Idsf);
        }

        public static IQueryable<SystemFunctionData> GetTelemetryEnergyMeasureSystemFunctions(this Realm r)
        {
			// Keeps the L1, L2, L3 and GL measure realizations defined in TelemetryConstants,
			// sorted by Idsf.
			return GetAllSfData(r).Where(s => s.Sftype == "SF_TelemetryEnergy" && (s.Sstype == TelemetryConstants.EnergyRealization.Measure.L1 || s.Sstype == TelemetryConstants.EnergyRealization.Measure.L2 || s.Sstype == TelemetryConstants.EnergyRealization.Measure.L3 || s.Sstype == TelemetryConstants.EnergyRealization.Measure.GL)).OrderBy(s => s.Idsf);
		}

		public static IQueryable<SystemFunctionData> GetElectricityLoadSystemFunctions(Realm r)
        {
            // Uses the same filter and sort as GetElectricitySystemFunctions, but is not an
            // extension method.
            return GetAllSfData (r).Where (s => s.Sftype == "SF_Energy" && (s.Sstype == "SS_Energy_LoadControl1P" || s.Sstype == "SS_Energy_LoadControl3P" ||
                                                                                     s.Sstype == "SS_Energy_LoadControl1PProduction" || s.Sstype == "SS_Energy_LoadControl3PProduction")).OrderBy (s => s.Idsf);
        }

        public static IQueryable<SystemFunctionData> GetElectricityMeasureSystemFunctions (this Realm r)
        {
            // Single- and three-phase energy measures, sorted by Idsf.
            return GetAllSfData (r).Where (s => s.Sftype == "SF_Energy" &&
                                                (s.Sstype == "SS_Energy_Measure1P" || s.Sstype == "SS_Energy_Measure3P")).OrderBy (s => s.Idsf);
        }

        public static IQueryable<SystemFunctionData> GetEnergyMeasureCounters (Realm r)
        {
            // Energy records with the measure-counter subtype, sorted by Idsf.
            return GetAllSfData (r).Where (s => s.Sftype == "SF_Energy" &&
                                                (s.Sstype == "SS_Energy_MeasureCounter")).OrderBy (s => s.Idsf);
        }

        public static IQueryable<SystemFunctionData> GetTelemetryThermostatSystemFunctions (Realm r)
        {
            // Every SF_Telemetry record of any subtype, sorted by Idsf.
            return GetAllSfData (r).Where (s => s.Sftype == "SF_Telemetry").OrderBy (s => s.Idsf);
		}
	}
}
