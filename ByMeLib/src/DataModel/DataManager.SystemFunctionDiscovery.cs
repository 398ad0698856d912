/*
 * Rebuilds the local Realm store from a gateway's system-function discovery response and then
 * recomputes the item counts that decide which aggregator menus show. UpdateSystemFunction runs
 * everything in one write transaction: it first deletes the gateway's old records when asked, then
 * converts each discovered item into a scene, scene activator, videoentryphone, KNX or generic
 * record and upserts it, and finally calls UpdateAggregatorsCountInWriteTransaction so the counts
 * reflect the new data before the commit. The delete helpers and the count update rely on already
 * being inside a write transaction. EnsureIoTGateways is called only after the transaction has
 * finished.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using Realms;
using static ByMeLib.DataModel.SystemFunctionExtensions;
using Comm.Log;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using static Comm.Model.Gateway;
using Xamarin.Forms.Internals;
using Xamarin.Forms;
using Comm.IPConnector.ResponseResult;
using static ByMeLib.ExtensionsAndUtils.ObjectExtensions;

namespace ByMeLib.DataModel
{
    /// <summary>
    /// Provides utilities to handle different aspects of a Lean Mode System.
    /// </summary>
    public sealed partial class DataManager
    {
        /// <summary>
        /// Recounts every aggregator from the current Realm contents and writes the counts back
        /// onto the aggregator objects, so it must run inside a write transaction such as the one
        /// opened by UpdateSystemFunction. Categories with no matching case keep the reset counts.
        /// Energy and ById_ViewByAlarm aggregators also keep their ItemsCount.
        /// </summary>
        public void UpdateAggregatorsCountInWriteTransaction(Realm realm)
        {
            // ToList takes a snapshot, so the loop walks a fixed list while it changes the
            // objects' properties.
            var aggregators = realm.GetAllAggregatorModel().ToList(); //Getting the aggregator model list to update
            foreach (var aggregator in aggregators)
            {
                // Only the ElectricityMenu, GasMenu and WaterMenu cases set this again, so it
                // stays 0 for every other category.
                aggregator.ItemsCountForSubAggregators = 0; //Setting every aggregator sub aggregator count to 0

                // The Energy category keeps its previous ItemsCount, since no case below
                // recomputes it; so does the alarm's, which the alarm gateway's attach sets.
                if (aggregator.AggregatorCategory != AggregatorCategory.Energy && aggregator.AggregatorCategory != (int)SfCategory.ById_ViewByAlarm)
                {
                    aggregator.ItemsCount = 0; //Setting aggregator count to 0
                }

                switch (aggregator.AggregatorCategory)
                {
                    case AggregatorCategory.LightScene:
                        // Counts SF_Light items plus SF_Actuator items whose Sstype is one of the
                        // two light subtypes. An actuator with any other subtype is not counted.
                        aggregator.ItemsCount = realm.GetAllSfData()
                            .Count(sf => sf.Sftype.Equals("SF_Light") || (sf.Sftype == "SF_Actuator" &&
                                (sf.Sstype == "SS_Actuator_Light_2F" || sf.Sstype == "SS_Actuator_Light_Sip")));
                        break;

                    case AggregatorCategory.ClimaScene:
                        aggregator.ItemsCount = realm.GetAllSfData().Count(sf => sf.Sftype.Equals("SF_Clima"));
                        break;

                    case AggregatorCategory.ShutterScene:
                        aggregator.ItemsCount = realm.GetAllSfData().Count(sf => sf.Sftype.Equals("SF_Shutter"));
                        break;

                    case AggregatorCategory.AutomationMenu:
                        // Each menu case from here on replaces the reset value with a count taken
                        // from one Realm query.
                        aggregator.ItemsCount = realm.GetAutomations().Count();
                        break;

                    case AggregatorCategory.LpsMenu:
                        aggregator.ItemsCount = realm.GetMainLps().Count();
                        break;

                    case AggregatorCategory.VariousMenu:
                        aggregator.ItemsCount = realm.GetVariousActuators().Count();
                        break;

                    case AggregatorCategory.VideoEntryphoneMenu:
                        // Plates are counted here and again in VideoCctvMenu, so one plate adds 1
                        // to both menus.
                        aggregator.ItemsCount = realm.GetVideoentryphoneIntercoms().Count() + realm.GetVideoentryphonePlates().Count();
                        break;

                    case AggregatorCategory.VideoCctvMenu:
                        aggregator.ItemsCount = realm.GetVideoentryphoneCamera().Count() +
                                                realm.GetVideoentryphoneDigitalCamera().Count() +
                                                realm.GetVideoentryphonePlates().Count();
                        break;

                    case AggregatorCategory.EnergyMenu:
                        // The result is indexed by position. The checks below read indexes 0 to 3
                        // only as flags, with no meaning attached to them here.
                        var energyTypesAvailable = realm.GetEnergyTypesAvailableInWriteTransaction();
                        // Exactly one flag set, at index 0 or 3, gives 1. For example
                        // [true,false,false,false] gives 1, while [false,true,false,false] falls
                        // through to the else branch.
                        if (energyTypesAvailable.Count(t => t == true) == 1 &&
                            (energyTypesAvailable[0] || energyTypesAvailable[3]))
                        {
                            aggregator.ItemsCount = 1;
                        }
                        else
                        {
                            // Two or more flags set, or any KNX energy device, gives 1. Otherwise
                            // the result is 0, so a single flag at index 1 or 2 with no KNX
                            // devices hides the menu.
                            aggregator.ItemsCount = energyTypesAvailable.Count(t => t == true) > 1 || realm.GetEnergyKnxDevices().Any() ? 1 : 0;
                        }
                        break;

                    case AggregatorCategory.ElectricityMenu:
                        // Only the sub-aggregator count is set. ItemsCount stays at its reset
                        // value, so the visibility log below reports 0 for this menu.
                        aggregator.ItemsCountForSubAggregators = realm.GetElectricitySystemFunctions().Count() +
                                                                 realm.GetTelemetryEnergyMeasureSystemFunctions().Count() +
                                                                 realm.GetElectricityMeasureSystemFunctions().Count() +
                                                                 realm.GetTelemetryElectricityData().Count();
                        break;

                    case AggregatorCategory.GasMenu:
                        var energyTypesAvailableForGas = realm.GetEnergyTypesAvailableInWriteTransaction();
                        // The checks mirror EnergyMenu. When several types exist or a KNX device
                        // is present, the combined menu shows and this one stays at 0.
                        if(energyTypesAvailableForGas.Count(t => t == true) > 1 || realm.GetEnergyKnxDevices().Any())
                        {
                            aggregator.ItemsCount = 0;
                        }
                        else if(energyTypesAvailableForGas[1])
                        {
                            aggregator.ItemsCount = 1;
                        }
                        aggregator.ItemsCountForSubAggregators = realm.GetTelemetryGasSystemFunctions().Count();
                        break;

                    case AggregatorCategory.WaterMenu:
                        var energyTypesAvailableForWater = realm.GetEnergyTypesAvailableInWriteTransaction();
                        if(energyTypesAvailableForWater.Count(t => t == true) > 1 || realm.GetEnergyKnxDevices().Any())
                        {
                            aggregator.ItemsCount = 0;
                        }
                        else if(energyTypesAvailableForWater[2])
                        {
                            aggregator.ItemsCount = 1;
                        }
                        aggregator.ItemsCountForSubAggregators = realm.GetTelemetryWaterSystemFunctions().Count();
                        break;

                    case AggregatorCategory.AudioZonesMenu:
                        aggregator.ItemsCount = realm.GetAudioZones().Count();
                        break;

                    case AggregatorCategory.SensorsMenu:
                        aggregator.ItemsCount = realm.GetSensors().Count();
                        break;

                    case AggregatorCategory.Accesses:
                        // The sum of four separate queries, so one item returned by two of them is
                        // counted twice.
                        aggregator.ItemsCount = realm.GetAccesses().Count() + realm.GetActuatorAccess().Count() +
                                                realm.GetActuatorAccessSip().Count() +
                                                realm.GetKeyButtons().Count();
                        break;

                    case AggregatorCategory.IrrigationMenu:
                        aggregator.ItemsCount = realm.GetIrrigations().Count();
                        break;

                    case AggregatorCategory.Vg2F:
                        var sipDeviceName = VG2FHelper.GetSipDeviceName();
                        var sipIdsf = VG2FHelper.GetSipIdsf();
                        // Leaves out any intercom whose name equals the SIP device name or whose
                        // Idsf equals the SIP Idsf, and then counts only the non-local ones.
                        aggregator.ItemsCount = realm.GetVideoentryphoneIntercoms().Where(sf => sf.Name != sipDeviceName && sf.Idsf != sipIdsf).Count(sf => !sf.IsLocal);
                        break;
                }
                // Only ItemsCount decides the logged visibility. ItemsCountForSubAggregators is
                // ignored here.
                var aggregatorVisibility = aggregator.ItemsCount > 0 ? "visible" : "NOT VISIBLE";
                LogBroker.Instance.TraceDebug($"Aggregator {aggregator.Category} has {aggregator.ItemsCount} items so it is {aggregatorVisibility}", true);
            }
            // Disposes the snapshot list after all aggregators are updated.
            aggregators.TryDispose();
        }

        /// <summary>
        /// Updates the system function.
        /// </summary>
        /// <param name="sfdr">Sfdr.</param>
        /// <param name="realm">Realm.</param>
        /// <param name="gatewayType">Gateway type.</param>
        /// <param name="sfCategory">Sf category.</param>
        /// <param name="isVideoentryphoneSf">If set to <c>true</c> is videoentryphone sf.</param>
        /// <param name="deleteSfs">If set to <c>true</c> delete sfs.</param>
        public void UpdateSystemFunction(SFDiscoveryResponse sfdr, Realm realm,
                                         GatewayTypes gatewayType, string sfCategory,
                                         bool isVideoentryphoneSf = false, bool deleteSfs = false)
        {
            // Deletion, inserts and the recount share this single transaction, so they commit
            // together.
            realm.Write(() =>
            {
                // Deleting first means stale items of the listed types from this gateway are
                // removed before the fresh ones are upserted.
                if (deleteSfs)
                {

                    DeleteOldSfByGatewayInWriteTransaction(sfdr, realm, gatewayType, sfCategory);
                }
                else
                {
                    LogBroker.Instance.TraceDebug($"{sfdr.Source}: sfDiscovery {sfCategory} No need to delete SF", true);
                }
                // Only for an EV gateway answering the first protocol category.
                if (sfCategory == IPConnectorProtocol.SystemFunctionCategory[0] && gatewayType == GatewayTypes.EV)
                {
                    MakeClimaOnOffModalityDiff(sfdr, realm);
                }
                // A result that carries SF items is split into those items. A result with no items
                // is stored as a first-level SF built from the result itself.
                foreach (SFResult result in sfdr.Result)
                {
                    List<SFItem> sfItems = result.Sf;
                    int? idAmbient = result.IdAmbient;
                    SystemFunctionData sfData;
                    if (sfItems.Count > 0)
                    {
                        foreach (SFItem sfItem in sfItems)
                        {
                            switch (sfItem.Sftype)
                            {
                                case "SF_Scene":
                                    SceneryData sdata = CreateSceneryDataObject(sfItem, sfdr.Source, idAmbient);
                                    // continue moves to the next SF item, which here has the same
                                    // effect as break. A null scene is skipped and never added.
                                    if (sdata == null) continue;
                                    // With update: true, Realm replaces an existing object that
                                    // has the same primary key instead of throwing.
                                    realm.Add(sdata, update: true);
                                    LogBroker.Instance.TraceDebug($"New {sdata.Sftype} for GW {sfdr.Source} added", false);
                                    break;
                                case "SF_SceneActivator":
                                    SceneActivatorData sadata = CreateSceneActivatorObject(sfItem, sfdr.Source);
                                    if (sadata == null) continue;
                                    realm.Add(sadata, update: true);
                                    LogBroker.Instance.TraceDebug($"New {sadata.Sftype} for GW {sfdr.Source} added", false);
                                    break;
                                default:
                                    if (isVideoentryphoneSf)
                                    {
                                        // Builds a map from Idsf to IdAmbientUser from the
                                        // videoentryphones stored now, leaving out digital
                                        // cameras. If the delete step above already removed a
                                        // record, its value is no longer available.
                                        var sfVideoentryphonesItem = realm.GetAllVideoentryphone()
                                            .Where(s => s.Sftype != "SF_Digital_Camera")
                                            .ToList();
                                        // ToDictionary throws ArgumentException if two stored
                                        // videoentryphones share an Idsf.
                                        var sfVideoentryphoneIdAmbientUserDictionary =
                                            sfVideoentryphonesItem.ToDictionary(s => s.Idsf, s => s.IdAmbientUser);
                                        // An Idsf that is not in the map leaves idUserAmbient as
                                        // null.
                                        sfVideoentryphoneIdAmbientUserDictionary.TryGetValue(
                                            sfItem.Idsf, out int? idUserAmbient);
                                        var idRoomSf = idAmbient;
                                        if (gatewayType == GatewayTypes.VG2F)
                                        {
                                            idRoomSf = -1; // for VG2F IS_ROOM = -1 if it is a SF
                                        }
                                        // The map and snapshot are released before the new item is
                                        // written, because only the looked-up value is needed.
                                        sfVideoentryphoneIdAmbientUserDictionary.Clear();
                                        sfVideoentryphonesItem.TryDispose();
                                        // Videoentryphone mode takes priority. In this mode, KNX
                                        // and generic handling are never reached for an item.
                                        UpdateVideoentryphoneSf(sfdr, sfItem, idRoomSf, realm, gatewayType, idUserAmbient);
                                    }
                                    else if (IsKnxSf(sfItem))
                                    {
                                        UpdateKnxSf(sfItem, idAmbient, sfdr.Source, realm);
                                    }
                                    else
                                    {
                                        sfData = CreateSystemFunctionDataObject(sfItem, idAmbient, sfdr.Source);
                                        if (sfData != null)
                                        {
                                            realm.Add(sfData, update: true);
                                            LogBroker.Instance.TraceDebug($"New {sfData.Sftype} for GW {sfdr.Source} added", false);
                                            // Zone and control clima items also get on/off
                                            // modality data. The last argument is true only for
                                            // SS_Clima_Control.
                                            if(sfItem.Sstype == "SS_Clima_Zone" || sfItem.Sstype == "SS_Clima_Control")
                                            {
                                                AddClimaOnOfModalityData(realm, sfItem.Idsf, sfdr.Source, sfItem.Sstype == "SS_Clima_Control");
                                            }
                                        }
                                    }
                                    break;
                            }
                        }
                    }
                    else
                    {
                        // Falls back to the result-level overload when the result carries no
                        // individual items.
                        sfData = CreateSystemFunctionDataObject(result, sfdr.Source);
                        if (sfData != null)
                        {
                            realm.Add(sfData, update: true);
                            LogBroker.Instance.TraceDebug($"First level New {sfData.Sftype} for GW {sfdr.Source} added", false);
                        }
                    }
                }
                // The recount runs after every insert so it counts the new data before the commit.
                UpdateAggregatorsCountInWriteTransaction(realm);
            });

            // Runs outside the write lambda, after the transaction has finished.
            EnsureIoTGateways();
        }

        /// <summary>
        /// Stores a KNX synoptic item as one SystemFunctionData with the Uid "{Idsf}-{source}".
        /// Each element becomes a state and a command that share the Uid
        /// "{source}-{Idsf}-{Sfetype}". For example, Idsf 12 from source "gw1" with element SFE_X
        /// gives the SF Uid "12-gw1" and the element Uid "gw1-12-SFE_X".
        /// </summary>
        private void UpdateKnxSf(SFItem sf, int? idAmbient, string source, Realm realm)
        {
            var data = new SystemFunctionData()
            {
                IdAmbient = idAmbient,
                Idsf = sf.Idsf,
                Name = sf.Name,
                DictKey = sf.DictKey,
                Sftype = sf.Sftype,
                Sstype = sf.Sstype,
                UuidGateway = source,
                Uid = $"{sf.Idsf}-{source}",
            };
            foreach (var element in sf.Elements)
            {
                // The state copies the element's Value and Enable.
                var commandData = new StateSFData
                {
                    Uid = $"{source}-{sf.Idsf}-{element.Sfetype}",
                    Idsf = sf.Idsf,
                    Sfetype = element.Sfetype,
                    Value = element.Value,
                    Enable = element.Enable,
                };

                // The command copies Uid, Idsf, Sfetype and Enable from the state but not Value.
                var commandActionCommand = new ActionCommand
                {
                    Uid = commandData.Uid,
                    Idsf = commandData.Idsf,
                    Sfetype = commandData.Sfetype,
                    Enable = commandData.Enable
                };

                data.Commands.Add(commandActionCommand);
                data.States.Add(commandData);
            }

            // A single upsert stores the SF together with its attached command and state lists.
            realm.Add(data, update: true);
        }

        private bool IsKnxSf(SFItem sf)
        {
            // A null item gives a null Sstype, so the method returns false.
            return sf?.Sstype == "SS_Synoptic";
        }

        private void UpdateVideoentryphoneSf(SFDiscoveryResponse sfdr, SFItem sf,
                                             int? idAmbient, Realm realm, GatewayTypes gatewayType,
                                             int? idUserAmbient)
        {
            // Intercom-like types go through the intercom builder. Actuator, call and SIP config
            // types use the generic builder. Any other type uses the VG2F builder.
            switch (sf.Sftype)
            {
                case "SF_Intercom":
                case "SF_Plate":
                case "SF_Tvcc":
                case "SF_MTS":
                case "SF_Mobile":
                case "SF_Porter":
                    // The idUserAmbient carried over from the stored record is passed on only for
                    // this group.
                    var videoentryphoneSfdata = CreateSfDataIntercomsObject(sf, idAmbient,
                                                                            sfdr.Source, gatewayType,
                                                                            idUserAmbient);
                    realm.Add(videoentryphoneSfdata, update: true);
                    LogBroker.Instance.TraceDebug($"New {videoentryphoneSfdata.Sftype} for GW {sfdr.Source} added", false);
                    break;
                case "SF_Actuator":
                case "SF_Call":
                case "SF_SIPConfig":
                    var sfdata = CreateSystemFunctionDataObject(sf, idAmbient, sfdr.Source);
                    // A null generic record is skipped. Returning here has the same effect as
                    // break.
                    if (sfdata == null) return;
                    realm.Add(sfdata, update: true);
                    LogBroker.Instance.TraceDebug($"New {sfdata.Sftype} for GW {sfdr.Source} added", false);
                    break;
                default:
                    var vg2FSfdata = CreateSystemFunctionDataForVg2FObject(sf, idAmbient, sfdr.Source);
                    if (vg2FSfdata != null)
                    {
                        realm.Add(vg2FSfdata, update: true);
                        LogBroker.Instance.TraceDebug($"New {vg2FSfdata.Sftype} for GW {sfdr.Source} added", false);
                    }
                    break;
            }
        }

        /// <summary>
        /// Records per-SIP-address settings through the platform user-defaults service: whether the
        /// address belongs to a VG2F gateway, and a display name for it.
        /// </summary>
        private void UpdateVgInfoDictionary(SfDataVideoEntryphone sfItem, GatewayTypes gwType)
        {
            // Takes the value of the first SFE_Sip_Address state, compared without regard to case.
            // A missing States list or a missing state gives null.
            string sipId = sfItem.States?.FirstOrDefault(x =>
                x.Sfetype.Equals("SFE_Sip_Address", StringComparison.OrdinalIgnoreCase))
                ?.Value;
            bool isVg2F = gwType == GatewayTypes.VG2F;
            // Nothing is stored when there is no SIP address.
            if (!string.IsNullOrEmpty(sipId))
            {
                // If no service is registered, both setter calls are skipped through the
                // null-conditional operator.
                var userDefaultService = DependencyService.Get<IUserDefaultsDependencyService>();
                userDefaultService?.SetIsVgIp(sipId, isVg2F);
                // Takes whichever comes first in States order: a label state or the SIP address
                // state, this time compared by exact case. The name can therefore be the address
                // itself.
                var sfeNameSip =
                    sfItem?.States?.FirstOrDefault(sfe =>
                        sfe.Sfetype == "SFE_Label" || sfe.Sfetype == "SFE_Sip_Address");
                // Falls back to the item's Name when no such state exists or its value is null.
                userDefaultService?.SetSipName(sipId, sfeNameSip?.Value ?? sfItem?.Name);
            }
        }

        /// <summary>
        /// Builds a generic SF for VG2F and other unlisted videoentryphone types. Each element is
        /// written both as a command and as a state, and the two share the Uid
        /// "{source}-{Idsf}-{Sfetype}". Unlike the KNX builder, the command here also keeps Value.
        /// </summary>
        private SystemFunctionData CreateSystemFunctionDataForVg2FObject(SFItem sf, int? idAmbient, string source)
        {
            var sfData = new SystemFunctionData()
            {
                IdAmbient = idAmbient,
                Idsf = sf.Idsf,
                Name = sf.Name,
                DictKey = sf.DictKey,
                Sftype = sf.Sftype,
                Sstype = sf.Sstype,
                UuidGateway = source,
                Uid = $"{sf.Idsf}-{source}"
            };
            foreach (var element in sf.Elements)
            {
                // commands
                var commandData = new ActionCommand()
                {
                    Uid = $"{source}-{sf.Idsf}-{element.Sfetype}",
                    Idsf = sf.Idsf,
                    Sfetype = element.Sfetype,
                    Value = element.Value,
                    Enable = element.Enable
                };
                sfData.Commands.Add(commandData);
                // states
                var stateData = new StateSFData()
                {
                    Uid = $"{source}-{sf.Idsf}-{element.Sfetype}",
                    Idsf = sf.Idsf,
                    Sfetype = element.Sfetype,
                    Value = element.Value,
                    Enable = element.Enable
                };
                sfData.States.Add(stateData);
                // fill label element too
                if (element.Sfetype.IndexOf("label", StringComparison.CurrentCultureIgnoreCase) >= 0)
                {
                    sfData.Name = stateData.Value;
                }
            }
            return sfData;
        }

        /// <summary>
        /// For each plant video type in SfPlantVideoGateway, removes the stored videoentryphone
        /// comm records of that type that belong to the given gateway. Records from other gateways
        /// or of other types are kept.
        /// </summary>
        public void DeleteAllVideoEntryPhoneDataAfterResponseSeven(Realm realm, string gatewayUuid)
        {
            foreach (string sfType in Constants.SystemFunction.SfPlantVideoGateway)
            {
                // The query is left lazy. Any tests it, and ForEach then enumerates it to remove
                // each match.
                var sfToDelete = realm.GetAllVideoentryphoneComms().Where(vep =>
                    vep.Sftype == sfType && vep.UuidGateway == gatewayUuid);
                if (sfToDelete.Any())
                {
                    sfToDelete.ForEach(v => v.RemoveFromDb(realm));
                    LogBroker.Instance.TraceDebug($"Old {sfType} for gateway {gatewayUuid} deleted", false);
                }
            }
        }

        /// <summary>
        /// Deletes the stored records of this gateway for each SF type that
        /// CreateListOfSfToBeDeleted returns for the gateway type and category. Scenes and scene
        /// activators use their own queries. Every other type is cleared from both the generic SF
        /// data and the analogue videoentryphones.
        /// </summary>
        private void DeleteOldSfByGatewayInWriteTransaction(SFDiscoveryResponse sfdr, Realm realm,
                                                 GatewayTypes gatewayType, string sfCategory)
        {
            string gatewayUuid = sfdr.Source;
            foreach (string sfType in CreateListOfSfToBeDeleted(gatewayType, sfCategory))
            {
                // SF_FlagCloseCallWithKey is kept for VG2F gateways, so discovery does not erase
                // it.
                if (sfType == "SF_FlagCloseCallWithKey" &&
                    gatewayType == GatewayTypes.VG2F)
                {
                    continue;
                }
                if (sfType == "SF_Scene")
                {
                    // ToList materialises the matches, so removal walks a fixed snapshot rather
                    // than a query whose results would change as records are deleted.
                    var scenariesToBeDeleted = realm.GetSceneries(true)
                        .Where(s => s.UuidGateway == gatewayUuid)
                        .ToList();
                    if (scenariesToBeDeleted.Count > 0)
                    {
                        scenariesToBeDeleted.ForEach(s => s.RemoveFromDb(realm));
                        LogBroker.Instance.TraceDebug($"Old {sfType} for GW {gatewayUuid} deleted", false);
                    }
                    scenariesToBeDeleted.TryDispose();
                }
                else if (sfType == "SF_SceneActivator")
                {
                    var scenesToBeDeleted = realm.GetSceneActivatorByGateway(gatewayUuid)
                        .ToList();
                    if (scenesToBeDeleted.Count > 0)
                    {
                        scenesToBeDeleted.ForEach(s => s.RemoveFromDb(realm));
                        LogBroker.Instance.TraceDebug($"Old {sfType} for GW {gatewayUuid} deleted", false);
                    }
                    scenesToBeDeleted.TryDispose();
                }
                else
                {
                    // Generic SF records of this type and gateway are removed first.
                    var sfToBeDeleted = realm.GetAllSfData()
                   .Where(sf => sf.Sftype == sfType && sf.UuidGateway == gatewayUuid)
                   .ToList();
                    if (sfToBeDeleted.Count > 0)
                    {
                        sfToBeDeleted.ForEach(s => s.RemoveFromDb(realm));
                        LogBroker.Instance.TraceDebug($"Old {sfType} for GW {gatewayUuid} deleted", false);
                    }
                    sfToBeDeleted.TryDispose();
                    // Analogue videoentryphones of the same type for the same gateway are then
                    // removed, so one type name can clear records from both stores.
                    var videoentryphoneToBeDeleted = realm.GetAllAnalogicVideoentryphoneByGateway(gatewayUuid)
                        .Where(vep => vep.Sftype == sfType)
                        .ToList();
                    if (videoentryphoneToBeDeleted.Count > 0)
                    {
                        videoentryphoneToBeDeleted.ForEach(v => v.RemoveFromDb(realm));
                        LogBroker.Instance.TraceDebug($"Old {sfType} for GW {gatewayUuid} deleted", false);
                    }
                    videoentryphoneToBeDeleted.TryDispose();
                }
            }
        }
    }
}
