/*
 * Builds Realm queries over system-function records and aggregator models by matching type and
 * subtype strings, usually ordered by ambient and then by Idsf. Most methods narrow GetAllSfData.
 * CreateAggregatorQueryByCategories maps a category to a predicate that GetSFByCategory and
 * GetSFByCategoryOrdered apply. GetLinkedMainPs reads program-id states from logic programs and
 * timer automations to pick main programs. The condominium and scenery methods add device, gateway
 * and category checks. LINQ defers execution, so each returned query runs only when it is
 * enumerated or counted.
 */
using System;
using System.Collections.Generic;
using System.Linq.Expressions;
using System.Linq;

using Comm.Log;
using Realms;
using Xamarin.Forms.Internals;
using static ByMeLib.Constants;
using static ByMeLib.Constants.ItemsCategory;

using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;



namespace ByMeLib.Database
{

	public static partial class Queries
	{

        #region Queries for Telemetry, Energy, Automations, LogicPrograms

		public static IQueryable<SystemFunctionData> GetTelemetryGasSystemFunctions(this Realm r)
		{
			return GetAllSfData(r)
				.Where(s => s.Sftype == "SF_TelemetryGas")
				.OrderBy(s => s.Idsf);
		}
		public static IQueryable<SystemFunctionData> GetTelemetryWaterSystemFunctions(this Realm r)
		{
			return GetAllSfData(r)
				.Where(s => s.Sftype == "SF_TelemetryWater")
				.OrderBy(s => s.Idsf);
		}
		public static IQueryable<EnergyData> GetEnergySettingsData(Realm r)
		{
			return r.All<EnergyData>();
		}

		public static IQueryable<SystemFunctionData> GetAutomations(this Realm r)
		{
            return GetAllSfData(r)
                .Where(sf => sf.Sftype == "SF_Automation")
                .OrderBy(sf => sf.IdAmbient)
                .ThenBy(sf => sf.Idsf);
		}
		/// <summary>
		/// Unlike GetAutomations, this query has no ordering, so callers must not rely on the order
		/// of its results.
		/// </summary>
		public static IQueryable<SystemFunctionData> GetAutomationsTechnicalAlarm(Realm r)
		{
			return GetAllSfData(r)
				.Where(sf => sf.Sftype == "SF_Automation" && sf.Sstype == "SS_Automation_TechnicalAlarm");
		}

		public static SystemFunctionData GetLp(Realm r, string uid)
		{
			// Returns null when no logic program has the given uid, because FirstOrDefault is
			// used.
			return GetAllSfData(r)
			.FirstOrDefault(x => x.Sftype == "SF_LogicProgram" && x.Uid == uid);
		}
		public static IQueryable<SystemFunctionData> GetLogicPrograms(Realm r)
		{
			// Contains is a substring test, so any subtype with "MainProgram" anywhere in it is
			// excluded here and picked up by GetMainLps instead.
			return GetAllSfData(r)
				.Where(x => x.Sftype == "SF_LogicProgram" && !(x.Sstype.Contains("MainProgram")))
				.OrderBy(x => x.IdAmbient)
				.ThenBy(x => x.Idsf);
		}

		/// <summary>
		/// Uses the same three timer subtypes as GetLpAutomations and does not check Sftype, but
		/// adds ordering by ambient and Idsf.
		/// </summary>
		public static IQueryable<SystemFunctionData> GetLogicProgramsForSceneries(Realm r)
		{
			return GetAllSfData(r)
				.Where(sf => sf.Sstype == "SS_Automation_TimerWeekly" ||
							sf.Sstype == "SS_Automation_TimerPeriodic" ||
							sf.Sstype == "SS_Automation_TimerAstronomic")
				.OrderBy(sf => sf.IdAmbient)
				.ThenBy(sf => sf.Idsf);
		}
		public static IQueryable<SystemFunctionData> GetMainLps(this Realm r)
		{
			// Uses the same predicate as the AggregatoreProgrammiLogici category, so irrigation
			// main programs are left out of both.
			return GetAllSfData(r)
				.Where(x => x.Sstype.Contains("MainProgram") && !(x.Sstype.Contains("Irrigation")))
				.OrderBy(sf => sf.IdAmbient)
				.ThenBy(sf => sf.Idsf);
		}

		public static IQueryable<SystemFunctionData> GetLpAutomations(Realm r)
		{
			return GetAllSfData(r)
			.Where(x => x.Sstype == "SS_Automation_TimerAstronomic" || x.Sstype == "SS_Automation_TimerPeriodic" || x.Sstype == "SS_Automation_TimerWeekly");
		}

		public static SystemFunctionData GetLpAutomation(Realm r, string uid)
		{
			// Returns null when no timer automation has the given uid.
			return GetAllSfData(r)
			.FirstOrDefault(x => (x.Sstype == "SS_Automation_TimerAstronomic" || x.Sstype == "SS_Automation_TimerPeriodic" || x.Sstype == "SS_Automation_TimerWeekly") && x.Uid == uid);
		}
		public static IQueryable<SystemFunctionData> GetLinkedMainPs(Realm r)
		{
			// Gathers the SFE_State_ProgramId value of every logic program and timer automation. A
			// record without that state contributes null, which matches no main program.
			var ids = GetLogicPrograms(r).AsEnumerable().Select(x => x.States.FirstOrDefault(sfe => "SFE_State_ProgramId".Equals(sfe.Sfetype))?.Value)
			.Concat(GetLpAutomations(r).AsEnumerable().Select(x => x.States.FirstOrDefault(sfe => "SFE_State_ProgramId".Equals(sfe.Sfetype))?.Value));

			var list = new List<SystemFunctionData>();
			// Compares each main program's Idsf as text with the collected state values. For
			// example, Idsf 12 is kept only when some state value is exactly "12".
			GetMainLps(r).AsEnumerable().Where(mp => ids.Contains(mp.Idsf.ToString())).ForEach(list.Add);
			// The seed predicate is false, so an empty list yields a query that matches nothing
			// rather than everything.
			Expression<Func<SystemFunctionData, bool>> searchF = _ => false;

			// Chains one Idsf equality per matched program. For matched ids 3 and 7 the result is
			// false OR Idsf==3 OR Idsf==7. Rebuilding the filter on GetMainLps keeps the result a
			// Realm query instead of an in-memory list.
			searchF = list.Aggregate(searchF,
				(current, elem) => current.Or(sf => sf.Idsf == elem.Idsf));
			return GetMainLps(r).Where(searchF);
		}
		public static IQueryable<SystemFunctionData> GetAstroTimerLogicProgram(this Realm r)
		{
			return GetAllSfData(r)
				.Where(sf => sf.Sftype == "SF_AstroTimerLogicProgram");
		}

		public static IQueryable<SystemFunctionData> GetCalendarTimerLogicProgram(Realm r)
		{
			return GetAllSfData(r)
				.Where(sf => sf.Sftype == "SF_CalendarTimerLogicProgram");
		}
        #endregion

       public static IQueryable<SystemFunctionData> GetAccesses(this Realm r)
		{
			return GetAllSfData(r)
				.Where(sf => sf.Sftype.Equals("SF_Access"))
				.OrderBy(sf => sf.IdAmbient)
				.ThenBy(sf => sf.Idsf);
		}

		public static IQueryable<SystemFunctionData> GetSFItemsWithAmbientID(Realm r, int idAmbient)
		{
			// The ambient filter is joined with And to the excludedSf and excludedSs filters, so
			// every condition must hold.
			var searchExpression = ((Expression<Func<SystemFunctionData, bool>>)(sf => sf.IdAmbient == idAmbient))
				.And(excludedSf)
				.And(excludedSs);

			return GetAllSfData(r)
				.Where(searchExpression)
				.OrderBy(sf => sf.Idsf);
		}

		public static IQueryable<SystemFunctionData> GetSFItemsWithAmbientIDForAmbientView(this Realm r, int idAmbient)
		{
			// Applies the same conditions as GetSFItemsWithAmbientID plus
			// excludedSsForAmbientView, so the ambient view can show fewer items.
			var searchExpression = ((Expression<Func<SystemFunctionData, bool>>)(sf => sf.IdAmbient == idAmbient))
				.And(excludedSf)
				.And(excludedSs) 
				.And(excludedSsForAmbientView);

			return GetAllSfData(r)
				.Where(searchExpression)
				.OrderBy(sf => sf.Idsf);
		}

		public static IQueryable<SystemFunctionData> GetSFbyTarget(this Realm r, string target)
		{
			// Selects the records whose UuidGateway equals target.
			return GetAllSfData(r)
				.Where(sf => sf.UuidGateway == target)
				.OrderBy(sf => sf.IdAmbient)
				.ThenBy(sf => sf.Idsf);
		}

		public static IQueryable<SystemFunctionData> GetSFByCategoryOrdered(Realm r, ItemsCategory cat)
		{
			// Identical to GetSFByCategory except for the ambient-then-Idsf ordering.
			var searchExpression = CreateAggregatorQueryByCategories(cat);
			var res = GetAllSfData(r);
			return res
				.Where(searchExpression)
				.OrderBy(sf => sf.IdAmbient)
				.ThenBy(sf => sf.Idsf);
		}

		public static IQueryable<SystemFunctionData> GetSFByCategory(Realm r, ItemsCategory cat)
		{
			var searchExpression = CreateAggregatorQueryByCategories(cat);

			var res = GetAllSfData(r);
			return res.Where(searchExpression);
		}
		/// <summary>
		/// Several category values share one predicate: the aggregator case and its related all-on,
		/// all-off, open or close commands resolve to the same record set.
		/// </summary>
		static Expression<Func<SystemFunctionData, bool>> CreateAggregatorQueryByCategories(ItemsCategory cat)
		{
			// ricostruzione delle query per categoria in base agli aggregatori
			switch (cat)
			{
				case AggregatoreLuci:
				case LightsAllOff:
			   // && binds tighter than ||, so this matches every SF_Light, plus SF_Actuator
			   // records only with the two light subtypes.
			   return sf => sf.Sftype == "SF_Light" || sf.Sftype == "SF_Actuator" && (sf.Sstype == "SS_Actuator_Light_2F" || sf.Sstype == "SS_Actuator_Light_Sip");

				case AggregatoreTapparelle:
				case CloseAllShutters:
				case OpenAllShutters:
				   return sf => sf.Sftype == "SF_Shutter";

				case AggregatoreAllarme:
				   return sf => sf.Sftype == "SF_Area" || sf.Sftype == "SF_SaiPlant";

				case AggregatoreClima:
                case ClimaAllOn:
                case ClimaAllOff:
                    return sf => sf.Sftype == "SF_Clima";
				case AggregatorVideoEntryphone:
				case AggregatoreCondominio:
				    return sf => sf.Sftype == "SF_Intercom";

				case AggregatorActuatorsVarious:
					// Takes actuators whose subtype is neither access nor light, so they do not
					// overlap with the lights and access categories. It adds three specific
					// automation subtypes.
					return sf => (sf.Sftype == "SF_Actuator" && !(sf.Sstype == "SS_Actuator_Access_2F" || sf.Sstype == "SS_Actuator_Access_Sip" || sf.Sstype == "SS_Actuator_Light_2F" || sf.Sstype == "SS_Actuator_Light_Sip")) ||
						         (sf.Sftype == "SF_Automation" && sf.Sstype == "SS_Automation_OnOff") ||
								 (sf.Sftype == "SF_Automation" && sf.Sstype == "SS_Automation_OutputControl") ||
								 (sf.Sftype == "SF_Automation" && sf.Sstype == "SS_Synoptic");
				    
				case CamerasAggregator:
				    return sf => sf.Sftype == "SF_Tvcc" || sf.Sftype == "SF_Digital_Camera";

				case AggregatoreEnergia:
				    // The energy aggregator combines the electricity, water and gas sets of the
				    // next three cases with generic SF_Telemetry.
				    return sf => sf.Sftype == "SF_Energy" || sf.Sftype == "SF_TelemetryGas" || sf.Sftype == "SF_TelemetryWater" || sf.Sftype == "SF_Telemetry";
				case AggregatoreElettricità:
				    return sf => sf.Sftype == "SF_Energy";
				case AggregatoreAcqua:
				    return sf => sf.Sftype == "SF_TelemetryWater";
				case AggregatoreGas:
				    return sf => sf.Sftype == "SF_TelemetryGas";

				case AggregatoriMultimedia:
				    return sf => sf.Sftype == "SF_Audio" && sf.Sstype == "SS_Audio_Zone";

				case AggregatoriAccess:
				    // Access covers SF_Access, actuators with the two access subtypes and all key
				    // buttons.
				    return sf => sf.Sftype.Equals("SF_Access") ||
						( sf.Sftype == "SF_Actuator" && (sf.Sstype == "SS_Actuator_Access_2F" || sf.Sstype == "SS_Actuator_Access_Sip")) ||
						(sf.Sftype == "SF_Key_Button");

				case AggregatoreProgrammiLogici:
				    return sf => sf.Sstype.Contains("MainProgram") && !(sf.Sstype.Contains("Irrigation"));
				case AggregatoreSensori:
				    return sf => sf.Sftype == "SF_Sensor";
				
                case AggregatoreIrrigazione:
					return sf => sf.Sftype == "SF_Irrigation";

                case EnableGreetingsMessageCategory:
                        return sf => sf.Sftype == "SF_AwmSettings";

                case AbsentModeCategory:
                        return sf => sf.Sftype == "SF_FlagDND";


				default:
				    // Unlisted categories get a predicate requiring a negative Idsf instead of
				    // null, so callers can always pass the result to Where.
				    return s => s.Idsf < 0;
			}
		}

        #region DoorEntryphone / Hands Free Sets
		public static IQueryable<SystemFunctionData> GetMailBox(this Realm r)
		{     
			return GetAllSfData(r)
			.Where(sf => sf.Sftype == "SF_AwmMailbox")
            .OrderBy(sf => sf.IdAmbient)
            .ThenBy(sf => sf.Idsf);

		}

        public static IQueryable<RealmObject> GetCondominiumData(Realm r, bool includeCondominiumAggregator)
		{
			// SIP device identity is used below to drop the SIP device from the intercom list.
			var sipDeviceName = VG2FHelper.GetSipDeviceName();
			var sipIdsf = VG2FHelper.GetSipIdsf();

			// A record is kept only if both its name and its Idsf differ from the SIP values, so a
			// match on either one excludes it. Local intercoms are also dropped.
			var intercoms = GetVideoentryphoneIntercoms(r)
				.Where(sf => sf.Name != sipDeviceName && sf.Idsf != sipIdsf)
				.Where(sf => !sf.IsLocal);

			// Count() runs the query. With four or more remote intercoms, the aggregator replaces
			// the individual entries.
			if (intercoms.Count() > 3)
			{
				if (includeCondominiumAggregator)
					return GetCondominiumAggregator(r);
				else
				   return GetCondominiumAggregator(r).Where(agg => agg.ItemsCount < 0);
			}
			else
				return intercoms;
		}

		public static IQueryable<AggregatorModel> GetCondominiumAggregator(Realm r)
		{
			return GetAllAggregatorModel(r)
				.Where(a => a.AggregatorCategory == (int)AggregatoreCondominio)
				.Where(a => a.ItemsCount > 0);
		}      

		#endregion Handsfree / Doorentryphone methods

        #region Access Methods

		#endregion 

		#region Aggregatori

        public static IQueryable<AggregatorModel> GetAggregators(Realm r)
		{
			// The condominium aggregator is left out here because GetCondominiumData decides
			// separately whether to show it.
			return GetAllAggregatorModel(r)
				.Where(x => x.ItemsCount > 0 && x.AggregatorCategory != (int)AggregatoreCondominio)
				.OrderBy(x => x.OrderParameter);
		
		}

        public static IQueryable<AggregatorModel> GetEnergyAggregators(Realm r)
        {
			// Filters on ItemsCountForSubAggregators instead of ItemsCount and does not check the
			// category.
			return GetAllAggregatorModel(r)
				.Where(a => a.ItemsCountForSubAggregators > 0)
				.OrderBy(a => a.OrderParameter);
		}

		#endregion Aggregatori

        #region Scenery Methods

        /// <summary>
        /// Returns the children of the given category.
        /// Check is made against the "SceneryCategories" static dictionary.
        /// </summary>
        /// <returns>Query filtered by the given category.</returns>
        /// <param name="r">Realm istance</param>
        /// <param name="category">Category</param>
        public static IQueryable<SystemFunctionData> GetAggregatorChildrenForSceneryCategory(Realm r, ItemsCategory category)
		{
			// A disallowed category is logged and answered with an empty in-memory queryable, not
			// a Realm query.
			if (!SceneryCategoriesAllowed.Contains(category))
            {
				LogBroker.Instance.TraceError($"category not allowed! (category: {category})", true);
				return Enumerable.Empty<SystemFunctionData>()
					.AsQueryable();
			}

			// Each entry pairs a function that builds the base query from the Realm with an
			// optional extra filter, which may be null.
			var data = SceneryCategoriesData[category];
			var l = data.Item1;
			var exp = data.Item2;
			var gwId = ByMeLibUtils.GetP378AgDuid();

			// Both branches keep only records on the gateway from GetP378AgDuid that pass
			// _isNotKnx. The category filter is added only when it is present.
			return (exp != null)
				? l(r)
                .Where(sf => sf.UuidGateway == gwId)
					.Where(_isNotKnx)
					.Where(exp)
				: l(r).Where(sf => sf.UuidGateway == gwId)
					.Where(_isNotKnx);
        }

		#endregion
	}
}
