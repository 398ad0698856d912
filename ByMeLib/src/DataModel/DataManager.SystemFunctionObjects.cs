/*
 * Turns system-function results reported by gateways into Realm objects and keeps them current.
 * The factory methods build system functions, video entryphones, sceneries and scene activators
 * from SFItem elements, filing each element as a state or a command according to substrings of its
 * Sfetype. UpdateSystemFunctionByAlarm replaces every stored by-alarm function in one write
 * transaction. UpdateSystemFunction and ForceUpdateSystemFunction change values on records already
 * stored. Methods that take a Realm and call Add or Remove, including UpdateSfInWriteTransaction,
 * must run inside a write transaction, because Realm rejects changes made outside one.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Database;
using Comm.Common;
using Realms;
using Comm.IPConnector.Request;
using Comm.IPConnector.Response;
using Comm.Log;
using Comm.IPConnector.ResponseResult;
using Realms.Exceptions;
using Comm.IPConnector.RequestArgs;
using Newtonsoft.Json;
using Comm.IPConnector;
using Comm.Model;
using Constants = ByMeLib.Constants;


namespace ByMeLib.DataModel
{
	public sealed partial class DataManager
    {
		/// <summary>
		/// Picks a list by category first and gateway type second. A combination that matches no
		/// branch, such as PlantSeldatix with BigData, returns an empty list, not null.
		/// </summary>
		private static IEnumerable<string> CreateListOfSfToBeDeleted (Gateway.GatewayTypes gatewayType, string sfCategory) {
			List<string> sfToBeDeletedList = new List<string> ();

			// The System and SfConfig categories are tested before the gateway type, so they apply
			// to every gateway. Only the SfConfig list differs between video, IoT and other
			// gateways.
			if (sfCategory == IPConnectorProtocol.SystemFunctionCategory [IPConnectorProtocol.SystemFunctionCategoryKeys.SystemCategory]) {

				sfToBeDeletedList = Constants.SystemFunction.SfInfoList;
			} else if (sfCategory == IPConnectorProtocol.SystemFunctionCategory [IPConnectorProtocol.SystemFunctionCategoryKeys.SfConfigCategory]) {
				if (Gateway.IsVideoGateway (gatewayType)) {
					sfToBeDeletedList = Constants.SystemFunction.SfConfigVideoGatewayList;
				} else if (Gateway.IsIoT (gatewayType)) {
					sfToBeDeletedList = Constants.SystemFunction.SfConfigIoTList;
				} else {
					sfToBeDeletedList = Constants.SystemFunction.SfConfigList;
				}
			} else {

				// For every other category the gateway type decides. A gateway type with no case
				// here also falls through to the empty list.
				switch (gatewayType) {
				case Gateway.GatewayTypes.PlantAg:
					if (sfCategory == IPConnectorProtocol.SystemFunctionCategory [IPConnectorProtocol.SystemFunctionCategoryKeys.GlobalFunctions]) {
						sfToBeDeletedList = Constants.SystemFunction.SfPlantAgList;
					} else if (sfCategory == IPConnectorProtocol.SystemFunctionCategory [IPConnectorProtocol.SystemFunctionCategoryKeys.BigData]) {
						sfToBeDeletedList = Constants.SystemFunction.SfBigDataList;
					} else if (sfCategory == IPConnectorProtocol.SystemFunctionCategory [IPConnectorProtocol.SystemFunctionCategoryKeys.AppLogic]) {
						sfToBeDeletedList = Constants.SystemFunction.SfLogicProgramList;
                    }
                    else if (sfCategory == IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.AggregatorPhilipsHue])
                    {
                        sfToBeDeletedList = Constants.SystemFunction.SfPhilipsHueList;
                    }
                    else if (sfCategory == IPConnectorProtocol.SystemFunctionCategory[IPConnectorProtocol.SystemFunctionCategoryKeys.AggregatorHomeKit])
                    {
                        sfToBeDeletedList = Constants.SystemFunction.SfHomeKitList;
                    }
                    break;
				case Gateway.GatewayTypes.PlantSeldatix:
					if (sfCategory == IPConnectorProtocol.SystemFunctionCategory [IPConnectorProtocol.SystemFunctionCategoryKeys.GlideScenarioModality]) {
						sfToBeDeletedList = Constants.SystemFunction.SfPlantSeldatixList;
					}
					break;
                // VideoBase and VideoStb share the same case and the same list.
                case Gateway.GatewayTypes.VideoBase:
				case Gateway.GatewayTypes.VideoStb:
					if (sfCategory == IPConnectorProtocol.SystemFunctionCategory [IPConnectorProtocol.SystemFunctionCategoryKeys.GlobalFunctions]) {
						sfToBeDeletedList = Constants.SystemFunction.SfPlantVideoGateway;
					}
					break;
				case Gateway.GatewayTypes.IoT:
					if (sfCategory == IPConnectorProtocol.SystemFunctionCategory [IPConnectorProtocol.SystemFunctionCategoryKeys.GlobalFunctions]) {
						sfToBeDeletedList = Constants.SystemFunction.SfPlantIoTList;
					} else if (sfCategory == IPConnectorProtocol.SystemFunctionCategory [IPConnectorProtocol.SystemFunctionCategoryKeys.BigData]) {
						sfToBeDeletedList = Constants.SystemFunction.SfBigDataList;
					}
					break;
                }
			}

			return sfToBeDeletedList;
		}

		/// <summary>
		/// Runs only for PlantAg gateways. It collects the idsf of every SS_Clima_Zone and
		/// SS_Clima_Control function in the discovery result, then removes this gateway's stored
		/// clima on/off records whose idsf was not reported. Example: stored 4, 7 and 9 with 4 and
		/// 9 reported removes only 7. An unknown gateway, or a result that is null or empty,
		/// removes nothing.
		/// </summary>
		void MakeClimaOnOffModalityDiff (SFDiscoveryResponse sfdr, Realm realm)
		{
			ServerData gateway = Queries.GetGateways (realm).FirstOrDefault (g => g.ServerUuid == sfdr.Source);
			if (gateway != null) {
				var gatewayType = Gateway.ParseGatewayType (gateway.Serverinfo.Servertag);
				if (gatewayType == Gateway.GatewayTypes.PlantAg) {
					if (sfdr?.Result?.Count > 0) {
						var search = new List<int> ();

						foreach (var data in sfdr.Result) {
							var q_search = data.Sf.Where (s => s.Sstype == "SS_Clima_Zone" || s.Sstype == "SS_Clima_Control").Select (s => s.Idsf);
							search.AddRange (q_search);
						}

						// ToList takes a snapshot, so removing records in the loop below does not
						// change the sequence being enumerated.
						var actual = Queries.GetClimaOnOffModalityData (realm).Where (c => c.UuidGateway == sfdr.Source).ToList ();

						foreach (var idsf in actual.Select (s => s.Idsf).Except (search).ToList ()) {
							// Each record to remove is fetched again by gateway and idsf instead
							// of being taken from the snapshot.
							ClimaOnOffModalityData data = Queries.GetClimaOnOffModalityData (realm).FirstOrDefault (c => c.UuidGateway == sfdr.Source && c.Idsf == idsf);
							if (data != null) {
								realm.Remove (data);
							}
						}

						actual.TryDispose ();
					}
				}
			}
		}

		/// <summary>
		/// Adds a record only when no record with this idsf exists. The check matches on idsf
		/// alone, whatever the gateway. Example: idsf 12 from source "gw" gives Uid "12-gw",
		/// OnModality 0, and OffModality 5 for a clima regulator or 3 otherwise.
		/// </summary>
		void AddClimaOnOfModalityData(Realm realm, int idsf, string source, bool isClimaRegulator) 
		{
			var data = Queries.GetClimaOnOffModalityData (realm).FirstOrDefault (s => s.Idsf == idsf);
            if (data == null)
            {
				var newClimaOnOff = new ClimaOnOffModalityData ();
				newClimaOnOff.Uid = string.Format("{0}-{1}", idsf, source);
				newClimaOnOff.Idsf = idsf;
				newClimaOnOff.UuidGateway = source;
				newClimaOnOff.OnModality = 0;
				newClimaOnOff.OffModality = isClimaRegulator ? 5 : 3;
				realm.Add (newClimaOnOff, update: true);
			}
		}

		/// <summary>
		/// Deletes all stored by-alarm functions and recreates them from the response inside a
		/// single write, so readers never see a half-replaced set. An exception inside the write is
		/// logged, and the transaction is not committed.
		/// </summary>
		public Task UpdateSystemFunctionByAlarm (SFDiscoveryResponse sfdr)
		{
			using (var realm = ByMeRealmProvider.GetRealm ()) {
				var byAlarmSistemFunctionItems = Queries.GetByAlarmSystemFunctionDatas (realm).ToList ();
				byAlarmSistemFunctionItems.Reverse ();
				try {
					realm.Write (() => 
					{
						foreach (var sf in byAlarmSistemFunctionItems)
						{
							sf.RemoveFromDb (realm);
						}
						LogBroker.Instance.TraceDebug ("Old byAlarm SAI systemfunction for gateway " + sfdr.Source + " deleted (not Info and Config systemfunction)");

						foreach (SFResult sfresult in sfdr.Result)
						{
							// Copies each SFResult into an SFItem so the SFItem overload can be
							// reused. A missing Idsf becomes 0.
							SFItem sfItem = new SFItem
							                {
								Idsf = sfresult.Idsf.GetValueOrDefault (),
								Name = sfresult.Name,
								Sftype = sfresult.Sftype,
								Sstype = sfresult.Sstype,
								Elements = sfresult.Elements,
								DictKey = sfresult.DictKey
							};

							// No ambient is attached. Invalid applications come back as null and
							// are not added.
							var newSystemFunction = CreateSystemFunctionDataObject(sfItem, null, sfdr.Source);
							if (newSystemFunction != null) realm.Add<SystemFunctionData>(newSystemFunction, update: true);
						}
					});
				} catch (Exception e) {
					Comm.Common.Utils.TraceException (e);
				} finally {
					byAlarmSistemFunctionItems.TryDispose ();
				}
			}

			// All work above is synchronous. The returned task is already complete.
			return Task.CompletedTask;
		}

		/// <summary>
		/// Returns null when Idsf is missing. The object's Uid is "idsf-source", and each element's
		/// Uid is "source-idsf-sfetype". Example: source "gw", idsf 12 and "SFE_Cmd_On" give a
		/// command with Uid "gw-12-SFE_Cmd_On".
		/// </summary>
		private SystemFunctionData CreateSystemFunctionDataObject (SFResult sf, string source)
		{
			if (sf.Idsf.HasValue) {
				var systemFunctionDataObject = new SystemFunctionData { Idsf = sf.Idsf.Value, Name = sf.Name, DictKey = sf.DictKey, Sftype = sf.Sftype, Sstype = sf.Sstype, UuidGateway = source };
                systemFunctionDataObject.Uid = string.Format("{0}-{1}", sf.Idsf, source);

                foreach (Comm.IPConnector.Element element in sf.Elements) {
					// The "cmd" test runs first, so a type that contains both "cmd" and "label"
					// becomes a command only.
					if (element.Sfetype.IndexOf ("cmd", StringComparison.CurrentCultureIgnoreCase) >= 0) {
						ActionCommand commandFromElement = new ActionCommand { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
						systemFunctionDataObject.Commands.Add(commandFromElement);
					}
					else if (element.Sfetype.IndexOf("label", StringComparison.CurrentCultureIgnoreCase) >= 0) {
						// A label element becomes both a state and a command with the same Uid.
						// Its value also replaces the function's Name.
						StateSFData stateFromElement = new StateSFData { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
						systemFunctionDataObject.States.Add(stateFromElement);
						systemFunctionDataObject.Name = stateFromElement.Value;

						ActionCommand labelCommand = new ActionCommand { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
						systemFunctionDataObject.Commands.Add(labelCommand);
					}
					else {
						StateSFData stateFromElement = new StateSFData { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
						systemFunctionDataObject.States.Add(stateFromElement);
					}
				}

				// Application functions are kept only when IsValid passes. Non-application
				// functions are always returned.
				if ((systemFunctionDataObject.IsApplication() && systemFunctionDataObject.IsValid()) || !systemFunctionDataObject.IsApplication()) return systemFunctionDataObject; else return null;
			}

			return null;
        }

		/// <summary>
		/// Same element sorting as the SFResult overload, but it also sets IdAmbient. It has no
		/// null check on Idsf, because SFItem carries a plain value.
		/// </summary>
		private SystemFunctionData CreateSystemFunctionDataObject(SFItem sf, int? idAmbient, string source)
		{
			var systemFunctionDataObject = new SystemFunctionData { IdAmbient = idAmbient, Idsf = sf.Idsf, Name = sf.Name, DictKey = sf.DictKey, Sftype = sf.Sftype, Sstype = sf.Sstype, UuidGateway = source };
			systemFunctionDataObject.Uid = string.Format("{0}-{1}", sf.Idsf, source);

			foreach (var element in sf.Elements)
			{
				if (element.Sfetype.IndexOf("cmd", StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					ActionCommand commandFromElement = new ActionCommand { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
					systemFunctionDataObject.Commands.Add(commandFromElement);
				}
				else if (element.Sfetype.IndexOf("label", StringComparison.CurrentCultureIgnoreCase) >= 0)
				{
					StateSFData stateFromElement = new StateSFData { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
					systemFunctionDataObject.States.Add(stateFromElement);
					systemFunctionDataObject.Name = stateFromElement.Value;

					ActionCommand labelCommand = new ActionCommand { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
					systemFunctionDataObject.Commands.Add(labelCommand);
				}
				else
				{
					StateSFData stateFromElement = new StateSFData { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
					systemFunctionDataObject.States.Add(stateFromElement);
				}
			}

			if ((systemFunctionDataObject.IsApplication() && systemFunctionDataObject.IsValid()) || !systemFunctionDataObject.IsApplication()) return systemFunctionDataObject; else return null;
		}

		/// <summary>
		/// Builds an intercom or video entryphone object and never returns null. It sorts elements
		/// with different substrings from the other factories: "sip" or "state" become states, and
		/// "label" becomes a state, a command and the Name. Only "command" matches commands; a bare
		/// "cmd" does not. Elements that match none of these are dropped. No Uid is set on the
		/// object itself here.
		/// </summary>
		private SfDataVideoEntryphone CreateSfDataIntercomsObject (SFItem sf, int? idAmbient, string source, Gateway.GatewayTypes gatewayType, int? idAmbientUser)
		{
			var systemFunctionDataObject = new SfDataVideoEntryphone ();
			systemFunctionDataObject.IdAmbient = idAmbient;
			systemFunctionDataObject.IdAmbientUser = idAmbientUser;
			systemFunctionDataObject.Idsf = sf.Idsf;
			systemFunctionDataObject.Name = sf.Name;
			systemFunctionDataObject.Sftype = sf.Sftype;
			systemFunctionDataObject.Sstype = sf.Sstype;
			systemFunctionDataObject.UuidGateway = source;

			systemFunctionDataObject.DictKey = sf.DictKey;
			// IsLocal is true only for a VideoBase gateway with the Sftype SF_Intercom, SF_MTS or
			// SF_Mobile.
			systemFunctionDataObject.IsLocal = 
				gatewayType == Gateway.GatewayTypes.VideoBase && 
				(sf.Sftype == "SF_Intercom" || sf.Sftype == "SF_MTS" || sf.Sftype == "SF_Mobile");

			foreach (var element in sf.Elements) {
				// The exact, case-sensitive type SFE_Sip_Address_Hires is skipped, even though it
				// contains "sip".
				if (!"SFE_Sip_Address_Hires".Equals(element.Sfetype)) {
					if (element.Sfetype.IndexOf("sip", StringComparison.CurrentCultureIgnoreCase) >= 0 ||
					    element.Sfetype.IndexOf("state", StringComparison.CurrentCultureIgnoreCase) >= 0) {
						var videoState = new StateSFData { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
						systemFunctionDataObject.States.Add (videoState);
					}
					else if (element.Sfetype.IndexOf ("label", StringComparison.CurrentCultureIgnoreCase) >= 0) {
						var videoState = new StateSFData { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
						systemFunctionDataObject.States.Add(videoState);
						systemFunctionDataObject.Name = videoState.Value;

						ActionCommand labelCommand = new ActionCommand { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
						systemFunctionDataObject.Commands.Add(labelCommand);
					}
					else if (element.Sfetype.IndexOf("command", StringComparison.CurrentCultureIgnoreCase) >= 0) {
						ActionCommand commandFromElement = new ActionCommand { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
						systemFunctionDataObject.Commands.Add(commandFromElement);
					}
				}
			}

			// The video gateway info dictionary is updated only when running on iOS.
			if (Constants.DeviceInfoMobile.IsIOS) {
				UpdateVgInfoDictionary (systemFunctionDataObject, gatewayType);
			}

			return systemFunctionDataObject;
		}

		private SceneryData CreateSceneryDataObject(SFItem sf, string source, int? idAmbient)
		{
			// A null ambient is stored as 0.
			int idAmbientLoc = idAmbient.GetValueOrDefault ();

			var sceneryDataObject = new SceneryData { Idsf = sf.Idsf, Sftype = sf.Sftype, Sstype = sf.Sftype, Name = sf.Name, DictKey = sf.DictKey, IdAmbient = idAmbientLoc, UuidGateway = source };
			foreach (var element in sf.Elements)
			{
				// The SFList value is a JSON array of ints, stored as strings. Example: "[3,8]"
				// adds "3" and "8".
				if (element.Sfetype == "SFE_State_SFList")
				{
					int[] sfListInt = JsonConvert.DeserializeObject<int[]>(element.Value);
					foreach (var sfint in sfListInt)
					{
						sceneryDataObject.Sflist.Add(sfint.ToString());
					}
				}
				else if (element.Sfetype == "SFE_State_ActivatorList")
				{
					ActivatorArgs[] actValue = JsonConvert.DeserializeObject<ActivatorArgs[]>(element.Value);
					foreach (var item in actValue)
					{
						sceneryDataObject.Activatorlist.Add(new SceneryActivator { Idsf = item.Idsf, Sfetype = item.Sfetype });
					}
				}
				else if (element.Sfetype.IndexOf("_cmd_", StringComparison.CurrentCultureIgnoreCase) >= 0)
				{									
					ActionCommand commandFromElement = new ActionCommand { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
					sceneryDataObject.Commands.Add(commandFromElement);
				}
				else if (element.Sfetype == "SFE_State_Locked") {
					// A blank value means unlocked. Other values are lowercased before being
					// parsed as a JSON bool, so "True" reads as true.
					if (string.IsNullOrWhiteSpace (element.Value))
						sceneryDataObject.IsLocked = false;
					else
						sceneryDataObject.IsLocked = JsonConvert.DeserializeObject<bool>(element.Value.ToLower ());
				}
			}
			return sceneryDataObject;
		}

		/// <summary>
		/// Every element becomes a command, with no filtering by type.
		/// </summary>
		private SceneActivatorData CreateSceneActivatorObject(SFItem sf, string source)
		{
			var newSceneActivatorObject = new SceneActivatorData
			                              {
				Idsf = sf.Idsf,
				Sftype = sf.Sftype,
				Sstype = sf.Sstype,
				DictKey = sf.DictKey,
				Name = sf.Name,
				UuidGateway = source
			};

			foreach (var element in sf.Elements)
			{
				ActionCommand commandFromElement = new ActionCommand { Uid = string.Format("{0}-{1}-{2}", source, sf.Idsf, element.Sfetype), Idsf = sf.Idsf, Sfetype = element.Sfetype, Value = element.Value, Enable = element.Enable };
				newSceneActivatorObject.Commands.Add(commandFromElement);

			}
			return newSceneActivatorObject;
		}

		/// <summary>
		/// Writes the forced value straight into the StateSFData whose primary key is uid, which
		/// has the "source-idsf-sfetype" form. sfeType is used only in the warning. A missing or
		/// deleted state is logged, and exceptions are logged, not thrown.
		/// </summary>
		public static void ForceUpdateSystemFunction (string uid ,string sfeType, string forcedValue) {
			AccessParameterString aps = new AccessParameterString ();
			aps.sfeType = sfeType;
			aps.forcedValue = forcedValue;

			using (var realm = ByMeRealmProvider.GetRealm()) {
				try {
					var sfItem = realm.Find<StateSFData>(uid);

					if (sfItem != null && sfItem.IsValid) {
						realm.Write (() => sfItem.Value = aps.forcedValue);
					} else {
						LogBroker.Instance.TraceWarning ("I can't update the SFE " + aps.sfeType + ". NOT FOUND in database");
					}
				} catch (Exception e) {
					Comm.Common.Utils.TraceException (e);
				}
			}
		}

		public static void UpdateSystemFunction(ChangeStatusGatewayRequest csr)
		{
			using (var realm = ByMeRealmProvider.GetRealm()){ 
				// Both collections are loaded once, before the loop, and searched in memory for
				// each argument.
				var sfItems = Queries.GetAllSfData(realm).ToList();
				var videoenitryphoneItems = Queries.GetAllVideoentryphone(realm).ToList();
				try
				{
					var changeStatusArgs = csr.Args;
					var gatewayId = csr.Source;
					foreach (var args in changeStatusArgs)
					{
						var elements = args.Elements;
						// Functions are matched on idsf and gateway. The entryphone fallback below
						// matches on idsf alone.
						ISystemFunctionData sfItem = sfItems.Find(s => s.Idsf == args.Idsf && s.UuidGateway == gatewayId);
						if (sfItem == null)
						{
							sfItem = videoenitryphoneItems.Find(s => s.Idsf == args.Idsf);
						}
						// A null item or a deleted object fails the IsValid check and is logged
						// instead of updated.
						var sfRealmObject = sfItem as RealmObject;
						if (sfRealmObject != null && sfRealmObject.IsValid){
							foreach (var element in elements)
							{
								// Each element is written in its own transaction, so an exception
								// partway through keeps the elements already written.
								realm.Write(() => UpdateSfInWriteTransaction(sfItem, element));
							}
						}
						else
							LogBroker.Instance.TraceDebug("I can't update this item. It isn't in database");
					}
				}
				catch (Exception e)
				{
					Comm.Common.Utils.TraceException(e);
				}
				finally
				{
					sfItems.TryDispose();
					videoenitryphoneItems.TryDispose();
				}
			}
		}

		/// <summary>
		/// Must be called inside a write transaction. States are searched first, so when a state
		/// matches, a command with the same Sfetype, as label elements create, is left unchanged.
		/// An element that matches neither a state nor a command changes nothing.
		/// </summary>
		private static void UpdateSfInWriteTransaction(ISystemFunctionData sfItem, Comm.IPConnector.Element element)
		{
			var state = sfItem.States?.FirstOrDefault(s => s.Sfetype == element?.Sfetype);
			if (state != null)
			{
				var isToBeUpdated = false;
				// A label is updated only when the function's Name differs from the new value. It
				// sets both the state and the Name, ignores Enable, and raises InvalidateStream
				// for the video entryphone category.
				if (state.Sfetype == "SFE_Label" && sfItem.Name != element.Value) {
					isToBeUpdated = true;
					state.Value = element.Value;
					sfItem.Name = state.Value;
					InvalidateStream?.Invoke(null, new InvalidateStreamEventArgs { Category = Constants.ItemsCategory.AggregatorVideoEntryphone });
				}
				else if (state.Value != element.Value || state.Enable != element.Enable) {
					isToBeUpdated = true;
					state.Value = element.Value;
					state.Enable = element.Enable;
				}
				if (isToBeUpdated)
					LogBroker.Instance.TraceDebug(string.Format("Updating The STATE: Gateway = {0} State = {1}. Value = {2} IsEnabled = {3}.", sfItem.GatewayUid, element.Sfetype, element.Value, element.Enable));

				return;
			}
			ActionCommand command = sfItem.Commands?.FirstOrDefault(s => s.Sfetype == element?.Sfetype);
			if (command != null)
			{
				// Commands take only the Enable flag. The element's Value is not copied.
				if (command.Enable != element.Enable)
				{
					LogBroker.Instance.TraceDebug(string.Format("Updating the COMMAND: Gateway = {0} Command = {1}. IsEnabled = {2}.", sfItem.GatewayUid, element.Sfetype, element.Enable));
					command.Enable = element.Enable;
				}
			}
		}

		/// <summary>
		/// Carries the Sfetype and forced value that ForceUpdateSystemFunction reads back when
		/// writing and logging.
		/// </summary>
		class AccessParameterString {
			public string sfeType, forcedValue;
		}
    }
}
