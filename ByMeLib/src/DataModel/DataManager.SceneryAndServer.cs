/*
 * Keeps the local Realm database in step with gateway replies and user edits for system functions,
 * scenarios, the camera sequence, energy and climate settings, and gateway server records. Most
 * public methods open their own realm with GetRealm, make changes inside Write transactions,
 * report exceptions through Utils.TraceException instead of throwing, and dispose the realm in a
 * finally block. Helpers whose names end in InWriteTransaction do not open a transaction and
 * expect the caller to be inside one. The methods that return a Task do their work synchronously
 * and return an already completed task.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Linq.Expressions;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Realms;
using Comm;
using Comm.IPConnector;
using Comm.IPConnector.Request;
using Comm.IPConnector.Response;
using Comm.IPConnector.ResponseResult;
using Comm.IPConnector.RequestArgs;
using Comm.Log;
using Comm.Model;
using ByMeLib.Database;
using ByMeLib.Models;
using ByMeLib.Models.PhilipsHue;
using ByMeLib.ExtensionsAndUtils;
using static ByMeLib.Constants;
using static ByMeLib.Database.ByMeRealmProvider;
using Comm.Common;
using Xamarin.Essentials;

namespace ByMeLib.DataModel
{
    public sealed partial class DataManager
    {
        /// <summary>
        /// Applies a status reply to the system functions stored for the reply's source gateway,
        /// then refreshes the Philips Hue names. Each element is committed in its own write
        /// transaction, so if one element throws, the loop stops but earlier elements stay saved.
        /// The exception is traced and not rethrown. A result whose Idsf has no stored system
        /// function is logged and skipped.
        /// </summary>
        public static Task UpdateSystemFunction(GetStatusResponse gsr)
        {
            Realm? realm = GetRealm();
            List<GetStatusResult>? elementsList = gsr.Result;
            string? gatewayId = gsr.Source;
            // Loaded once before the loop, so each result is matched against the stored functions
            // for this gateway only.
            List<SystemFunctionData>? sfItems = realm.GetAllSfData().Where(s => s.UuidGateway == gatewayId).ToList();
            try
            {
                foreach (GetStatusResult? result in elementsList)
                {
                    List<Comm.IPConnector.Element>? elements = result.Elements;
                    SystemFunctionData? sfItem = sfItems.Find(s => s.Idsf == result.Idsf);
                    if (sfItem != null)
                    {
                        foreach (Comm.IPConnector.Element? element in elements)
                        {
                            realm.Write(() => { UpdateSfInWriteTransaction(sfItem, element); });
                        }
                    }

                    else LogBroker.Instance.TraceError("I can't update this item. It isn't in database");
                }
            }
            catch (Exception e)
            {
                Utils.TraceException(e);
            }
            finally
            {
                // The list is disposed as well as the realm, and both happen whether or not an
                // update failed.
                sfItems.TryDispose();
                realm.TryDispose();
            }

            // This runs after the finally block, so it runs even when the status update threw. It
            // opens its own realm because the one above has already been disposed.
            UpdateHueEntries();
            return Task.CompletedTask;
        }

        /// <summary>
        /// Copies each Hue application's name into the language dictionary and into the system
        /// function whose DictKey equals the application's name id. The dictionary is updated even
        /// when no system function matches. A missing application list returns early, and the
        /// finally block still disposes the realm.
        /// </summary>
        private static void UpdateHueEntries()
        {
            Realm? realm = GetRealm();
            try
            {
                var hueApplications = realm.GetPhilipsHueApplicationList()?.Applications;
                if (hueApplications == null)
                    return;

                hueApplications.ForEach(x =>
                {
                    var appKey = x?.ApplicationNameId;
                    SystemFunctionData? sf = realm.All<SystemFunctionData>()?.FirstOrDefault(y => y.DictKey == appKey);
                    LangDictionaryManager.Instance.UpdateEntry(appKey, x.ApplicationName);
                    if (sf != null)
                    {
                        // Each rename is its own small transaction, so renames made before a
                        // failure stay committed.
                        realm?.Write(() => sf.Name = x.ApplicationName);
                    }
                });
            }
            catch (Exception e)
            {
                Utils.TraceException(e);
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Must be called inside an open write transaction on the given realm. It removes every
        /// system function of the gateway except those matched by the configuration and info
        /// expressions, then recounts the aggregators so their item counts match the remaining
        /// rows. The debug line is written before any deletion, even if nothing matches.
        /// </summary>
        private void DeleteSystemFunctionsByGatewayInWriteTransaction(Realm realm, string duidGateway)
        {
            LogBroker.Instance.TraceDebug("Deleted ByAlarm SF data");
            Expression<Func<SystemFunctionData, bool>> filterByGateway =
                obj => obj.UuidGateway.Equals(duidGateway);

            // The filter combines three conditions: same gateway, not a configuration function and
            // not an info function.
            realm.GetAllSfData().Where(filterByGateway.And(Constants.SystemFunction.SfConfigExpression.Not().And(Constants.SystemFunction.SfInfoExpression.Not())))
                .ForEach(o => o.RemoveFromDb(realm));

            UpdateAggregatorsCountInWriteTransaction(realm);
        }

        /// <summary>
        /// Starts the cleanup on the thread pool and returns without waiting. Callers cannot await
        /// it, and failures are only traced.
        /// </summary>
        public void DeletePlantSystemFunctionsByAlarm()
        {
            Task.Run(
                () =>
                {
                    // The realm is opened inside the task because a Realm instance must stay on
                    // the thread that opened it.
                    Realm? realm = GetRealm();
                    try
                    {
                        // The gateways from ServerData and from the Gwx connection models are all
                        // cleaned in one transaction. If any step throws, Realm rolls the whole
                        // write back and nothing is deleted.
                        realm.Write(() =>
                        {
                            var byAlarmGateways = realm.GetByAlarmServerData();
                            LogBroker.Instance.TraceDebug("ByAlarm gateways count" + byAlarmGateways.Count.ToString());
                            foreach (ServerData? byAlarmGateway in byAlarmGateways)
                            {
                                DeleteSystemFunctionsByGatewayInWriteTransaction(realm, byAlarmGateway.ServerUuid);
                            }
                            var byAlarmGwxConnectionModels = realm.GetByAlarmGwxConnectionModels();
                            foreach (GwxConnectionModel? byAlarmGateway in byAlarmGwxConnectionModels)
                            {
                                DeleteSystemFunctionsByGatewayInWriteTransaction(realm, byAlarmGateway.DeviceUUID);
                            }
                        });
                    }
                    catch (Exception e)
                    {
                        Utils.TraceException(e);
                    }
                    finally
                    {
                        realm.TryDispose();
                    }
                }
            );
        }

        #region Sequence Camera

        /// <summary>
        /// Adds or removes cameras in the main plant's camera sequence. For an add, the id is
        /// inserted at the given position only if it is not already in the list. For a remove, the
        /// id is taken out wherever it is. Example: list 5, 7 with (9, 1, true) becomes 5, 9, 7.
        /// (5, 0, true) leaves it unchanged, and (7, 0, false) gives 5, 9.
        /// </summary>
        public static void CreateSequenceCamera(List<(int idsfCam, int posInSequenceCameras, bool boolAdd)> cameraItems)
        {
            Realm? realm = GetRealm();
            try
            {
                SequenceCameraModel? cameraModel = realm.GetAllSequenceCameraModel()
                                        .FirstOrDefault(c => c.PlantUid == Instance.MainPlantUid);

                if (cameraModel != null)
                {
                    // All items go into one transaction. A position past the end of the list
                    // throws, which rolls back every item in the batch, and the exception is
                    // traced.
                    realm.Write(() =>
                    {
                        foreach ((int idsfCam, int posInSequenceCameras, bool boolAdd) item in cameraItems)
                        {
                            if (item.boolAdd)
                            {
                                if (!cameraModel.ListItems.Contains(item.idsfCam))
                                    cameraModel.ListItems.Insert(item.posInSequenceCameras, item.idsfCam);
                            }
                            else
                                cameraModel.ListItems.Remove(item.idsfCam);
                        }
                    });
                }
                else
                {
                    // When the plant has no sequence yet, one is created with a 30 second default
                    // time. The items are applied to the unmanaged object before it is added, so a
                    // throwing item means the model is never stored.
                    cameraModel = new SequenceCameraModel
                    {
                        PlantUid = Instance.MainPlantUid,
                        TimeSequence = 30
                    };
                    cameraItems.ForEach(item =>
                    {
                        if (item.boolAdd)
                        {
                            if (!cameraModel.ListItems.Contains(item.idsfCam))
                                cameraModel.ListItems.Insert(item.posInSequenceCameras, item.idsfCam);
                        }
                        else
                            cameraModel.ListItems.Remove(item.idsfCam);
                    });
                    realm.Write(() => realm.Add(cameraModel));
                }
            }
            catch (Exception e)
            {
                Utils.TraceException(e);
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// The model is frozen before the realm is disposed, so the caller can still read it; null
        /// when the plant has none.
        /// </summary>
        public static SequenceCameraModel GetSequenceCamera()
        {
            Realm? realm = GetRealm();
            var cameraModel = realm.GetAllSequenceCameraModel()
                .FirstOrDefault(x => x.PlantUid == Instance.MainPlantUid)?.Freeze();
            
            realm.TryDispose();
            return cameraModel;
        }

        /// <summary>
        /// Sets the sequence time for the main plant. If the plant has no sequence, one is created
        /// with that time and an empty camera list.
        /// </summary>
        public static void UpdateSequenceCameraTime(int time)
        {
            Realm? realm = GetRealm();
            try
            {
                SequenceCameraModel? cameraModel = realm.GetAllSequenceCameraModel()
                                 .FirstOrDefault(c => c.PlantUid == Instance.MainPlantUid);

                if (cameraModel != null)
                {
                    realm.Write(() => cameraModel.TimeSequence = time);
                }
                else
                {
                    cameraModel = new SequenceCameraModel
                    {
                        PlantUid = Instance.MainPlantUid,
                        TimeSequence = time
                    };
                    // Add with update set to true inserts the object or replaces one with the same
                    // primary key.
                    realm.Write(() => realm.Add(cameraModel, true));
                }


            }
            catch (Exception e)
            {
                Utils.TraceException(e);
            }
            finally
            {
                realm.TryDispose();
            }        
        }
        #endregion // sequence camera

        #region Scenery

        /// <summary>
        /// Stores one SceneryData row per result in the create reply, optionally adds each one to
        /// the home favourites, and then attaches the function and activator lists to the scenario
        /// identified by idsfScenery. Everything happens in a single transaction, so a failure
        /// leaves none of these changes saved.
        /// </summary>
        public static void CreateScenery(CreateSceneResponse csr, int idsfScenery, int idAmbient, List<string> sflist, List<ActivatorArgs> activatorList, bool isAddedForHome)
        {
            Realm? realm = GetRealm();
            try
            {
                realm.Write(() =>
                {
                    foreach (CreateSceneResult? createSceneResult in csr.Result)
                    {
                        // IsLocked starts false, and UuidGateway records the gateway that answered
                        // the create request.
                        SceneryData scenery = new SceneryData
                        {
                            Idsf = createSceneResult.Idsf,
                            Sftype = createSceneResult.Sftype,
                            Sstype = createSceneResult.Sftype,
                            Name = createSceneResult.Name,
                            UuidGateway = csr.Source,
                            IdAmbient = idAmbient,
                            IsLocked = false

                        };

                        if (isAddedForHome)
                        {
                            List<FavouriteModel>? favourites = realm.GetFavouritesFor().ToList();
                            // Next order is one past the highest existing OrderView, so the new
                            // favourite lands last; e.g. orders 0, 3, 5 give 6. An empty list
                            // gives 1.
                            int orderView = (favourites?.Select(x => (int?)x.OrderView).Max()).GetValueOrDefault() + 1;
                            var favouriteModel = new FavouriteModel
                            {
                                UniqueId = createSceneResult.Idsf.ToString(),
                                ItemsCategory = ItemsCategory.Scenario,
                                ParentUniqueId = null,
                                PlantUid = Instance.MainPlantUid,
                                OrderView = orderView
                            };
                            realm.Add(favouriteModel, true);
                        }

                        realm.Add(scenery, true);
                    }

                    // This runs after the new rows are added in the same transaction, so if
                    // idsfScenery matches one of them, that row is found.
                    DataManager.ModifySceneryInWriteTransaction(idsfScenery, sflist, activatorList, realm);
                });
            }
            catch (Exception e)
            {
                Utils.TraceException(e);
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Must be called inside an open write transaction. It appends to the scenario's existing
        /// function and activator lists without clearing them, so calling it twice with the same
        /// input duplicates the entries. A null list is skipped. If the scenario is missing, the
        /// call is only logged.
        /// </summary>
        private static void ModifySceneryInWriteTransaction(int idsfScenery, IReadOnlyCollection<string>? sflist, IReadOnlyCollection<ActivatorArgs>? activatorList, Realm realm)
        {
            Expression<Func<SceneryData, bool>> withIdsf = s => s.Idsf == idsfScenery;
            SceneryData? sceneryDb = realm.GetSceneries().FirstOrDefault(withIdsf);

            if (sceneryDb != null)
            {
                if (sflist != null)
                    foreach (string? id in sflist)
                    {
                        sceneryDb.Sflist.Add(id);
                    }

                if (activatorList != null)
                    foreach (ActivatorArgs? arg in activatorList)
                    {
                        // Each ActivatorArgs is copied into a new SceneryActivator with its Idsf
                        // and Sfetype.
                        sceneryDb.Activatorlist.Add(new SceneryActivator() { Idsf = arg.Idsf, Sfetype = arg.Sfetype });
                    }

                realm.Add(sceneryDb, true);
            }

            else LogBroker.Instance.TraceError("I can't update this item. It isn't in database");
        }

        /// <summary>
        /// Replaces a scenario's name, ambient and function list, updates its localized name, and
        /// brings its home favourite in line with isAddedForHome. If no scenario has that Idsf,
        /// nothing is written and nothing is logged.
        /// </summary>
        public static void UpdateScenery(int idsfScenery, string name, int idAmbient, IEnumerable<string> sflist, bool isAddedForHome)
        {
            Expression<Func<SceneryData, bool>> withIdsf = s => s.Idsf == idsfScenery;
            Realm? realm = GetRealm();
            try
            {
                realm.Write(() =>
                {
                    SceneryData? sceneryDb = realm.GetSceneries().FirstOrDefault(withIdsf);

                    if (sceneryDb != null)
                    {
                        sceneryDb.Name = name;
                        sceneryDb.IdAmbient = idAmbient;

                        // The function list is cleared before refilling, so the stored list ends
                        // up exactly equal to sflist and does not grow.
                        sceneryDb.Sflist.Clear();
                        foreach (string id in sflist)
                        {
                            sceneryDb.Sflist.Add(id);
                        }

                        LangDictionaryManager.Instance.SetLocalizedString(name, sceneryDb.DictKey, sceneryDb.UuidGateway);
                        // A favourite matches only with category Scenario and a UniqueId equal to
                        // the scenario's Idsf as text, the same key CreateScenery uses.
                        var fav = realm.GetFavouritesFor().FirstOrDefault(f => f.ItemsCategoryInt == (int)ItemsCategory.Scenario && f.UniqueId == sceneryDb.Idsf.ToString());
                        // A favourite is added only when one is missing and wanted, and removed
                        // only when one exists and is not wanted. In the other two cases it is
                        // left unchanged.
                        if (fav == null && isAddedForHome)
                        {
                            List<FavouriteModel>? favourites = realm.GetFavouritesFor().ToList();
                            // Same ordering rule as in CreateScenery: highest OrderView plus one.
                            // An empty favourites list gives 1.
                            int orderView = (favourites?.Select(x => (int?)x.OrderView).Max()).GetValueOrDefault() + 1;
                            var favouriteModel = new FavouriteModel
                            {
                                ParentUniqueId = null,
                                UniqueId = sceneryDb.Idsf.ToString(),
                                ItemsCategory = ItemsCategory.Scenario,
                                PlantUid = Instance.MainPlantUid,
                                OrderView = orderView
                            };
                            realm.Add(favouriteModel, true);
                        }
                        else if (fav != null && !isAddedForHome)
                        {
                            realm.Remove(fav);
                        }
                    }
                });
            }
            catch (Exception e)
            {
                Utils.TraceException(e);
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Does nothing when no scenario has that Idsf, because the null-conditional chain skips
        /// the removal.
        /// </summary>
        public void DeleteScenery(int idsfScenery)
        {
            Realm? realm = GetRealm();
            // RemoveFromDb removes through the realm it receives, so it runs in a write here.
            realm.Write(() => realm.GetSceneries()?.FirstOrDefault(s => s.Idsf == idsfScenery)?.RemoveFromDb(realm));
            realm.TryDispose();
        }
        #endregion // Scenery

        #region ---  Climatizzazione --- 
        /// <summary>
        /// Stores the energy settings as a single record. The caller's object gets Id 0 before the
        /// upsert, so every save is written under that same Id.
        /// </summary>
        public static void SaveEnergySettings(EnergyData data)
        {
            Realm? realm = GetRealm();
            try
            {
                data.Id = 0;
                realm.Write(() => realm.Add(data, true));
            }
            catch (Exception e)
            {
                Utils.TraceException(e);
            }
            finally
            {
                realm.TryDispose();
            }
            
        }                  
        #endregion

        #region Clima On off modality
        /// <summary>
        /// Uses a realm owned and disposed by the caller, so it must not be called while that realm
        /// is already in a write transaction. An unknown uid writes nothing.
        /// </summary>
        public static void SaveClimaOnModality(Realm realm, string uid, int modality)
        {
            realm.Write(() =>
            {
                ClimaOnOffModalityData? climaOnOffModality = realm.GetClimaOnOffModalityData().FirstOrDefault(c => c.Uid == uid);
                if (climaOnOffModality != null)
                    climaOnOffModality.OnModality = modality;
            });
        }

        /// <summary>
        /// Same contract as SaveClimaOnModality, but it sets the off modality.
        /// </summary>
        public static void SaveClimaOffModality(Realm realm, string uid, int modality)
        {
            realm.Write(() =>
            {
                ClimaOnOffModalityData? climaOnOffModality = realm.GetClimaOnOffModalityData().FirstOrDefault(c => c.Uid == uid);
                if (climaOnOffModality != null)
                    climaOnOffModality.OffModality = modality;
            });
        }
        #endregion

        #region ---  Server  ---
        /// <summary>
        /// Saves the gateway server record described by an attach reply. A null reply or a null
        /// Result does nothing. For each result it builds the server info and server data and
        /// upserts them in separate transactions. For an alarm gateway it also marks the alarm
        /// aggregator as holding one item.
        /// </summary>
        public static void UpdateServer(AttachResponse? ar)
        {
            if (ar?.Result != null)
            {
                Realm? realm = GetRealm();
                // The server list is read before any write, so oldServerData reflects the stored
                // state from before this call.
                List<ServerData>? allServers = realm.GetGateways().ToList();
                try
                {
                    ServerData? oldServerData = allServers.Find(g => g.ServerUuid == ar.Source);

                    foreach (GatewayResult? result in ar.Result)
                    {
                        ServerInfoArgs? serverInfoArg = result.Serverinfo;

                        string? softwareversion = serverInfoArg?.Softwareversion;
                        if (string.IsNullOrEmpty(softwareversion)) //Placeholder when the gateway does not report it
                        {
                            softwareversion = "N.A.";
                        }

                        ServerInfoDataModel? serverInfo = new ServerInfoDataModel
                        {
                            ServerUuid = ar.Source,
                            ManufacturerTag = serverInfoArg?.ManufacturerTag,
                            Servertag = serverInfoArg?.Model,
                            Sfmodelversion = serverInfoArg?.Sfmodelversion,
                            Softwareversion = softwareversion,
                            Firmwareversion = serverInfoArg?.Firmwareversion,
                            Dbmodelversion = serverInfoArg?.Dbmodelversion,
                            Hardwareversion = serverInfoArg?.Hardwareversion,
                            Protocolversion = serverInfoArg?.Protocolversion,
                            MacAddress = serverInfoArg?.Mac
                        };

                        ServerData? sd = new ServerData
                        {
                            ServerUuid = ar.Source,
                            PlantName = result.PlantName,
                            PlantUid = result.PlantUID,
                            Usertype = result.Usertype,
                            Token = result.Token,
                            Serverinfo = serverInfo,
                            Password =
                                oldServerData == null ? result.Password : oldServerData.Password //Preserving gateway own password
                        };
                        // Sfcategory is a collection property, so the categories are added one by
                        // one rather than assigned.
                        foreach (string item in result.Sfcategory) sd.Sfcategory.Add(item);


                        realm.Write(() => realm.Add(sd, true));

                        string? serverModel = serverInfoArg?.Model;
                        Gateway.GatewayTypes gatewayType = Gateway.ParseGatewayType(serverModel);
                        // For an alarm gateway the alarm aggregator is marked as having one item,
                        // which also resets the notifications button on the device type checked
                        // below.
                        if (gatewayType == Gateway.GatewayTypes.ByAlarm)
                        {
                            // The aggregator list is materialized and then disposed once the alarm
                            // handling for this result is done.
                            var aggregatorList = realm.GetAllAggregatorModel().ToList();
                            AggregatorModel? byAlarmAggregator =
                                    aggregatorList.Find(a => a.AggregatorCategory == (int)SfCategory.ById_ViewByAlarm);
                            if (byAlarmAggregator != null)
                            {
                                realm.Write(() => { byAlarmAggregator.ItemsCount = 1; });

                                if (DeviceTypeExtension.IsMts(Constants.UIMeasure.DeviceType))
                                {
                                    DependencyService.Get<ByMeLib.Interfaces.ISystembarManager>()?.SetNotificationsButtonStatus("NORMAL");
                                }
                            }
                            aggregatorList.TryDispose();
                        }
                    }
                }
                catch (Exception e)
                {
                    Utils.TraceException(e);
                }
                finally
                {
                    allServers.TryDispose();
                    realm.TryDispose();
                }
            }
        }

        /// <summary>
        /// Deletes the target server inside a single transaction, using the helper that expects an
        /// open transaction. Failures are traced and not rethrown, so the returned task always
        /// completes successfully.
        /// </summary>
        public Task DeleteServer(string target)
        {
            Realm? realm = GetRealm();
            try
            {
                realm.Write(() => DeleteServerInWriteTransaction(target, realm));
            }
            catch (Exception e)
            {
                Utils.TraceException(e);
            }
            finally
            {
                realm.TryDispose();
            }
            return Task.CompletedTask;
        }
        #endregion //Server
    }
}
