/*
 * Stores, updates and removes records in a Realm database for video cameras and their zone links,
 * device settings, favourites, SIP configuration and home-screen app links, and clears stored data
 * on reset. Most methods open their own Realm from ByMeRealmProvider, query outside the
 * transaction, change data inside realm.Write, log exceptions through TraceException instead of
 * rethrowing, and dispose the Realm in finally. UpdateDeviceLanguage and
 * DeleteAllDataInWriteTransaction instead work on a Realm the caller passes in and owns. The
 * device-info methods share one pattern: change the first DeviceInfoData record, or create one
 * with PrimaryKey 0 when none exists.
 */
using ByMeLib.Connections;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Interfaces;
using ByMeLib.Models;
using ByMeLib.Services;
using Comm.Common;
using Comm.Log;
using Newtonsoft.Json;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using static ByMeLib.Constants;
using static ByMeLib.Database.Queries;
using static ByMeLib.ExtensionsAndUtils.ObjectExtensions;

namespace ByMeLib.DataModel
{
    public sealed partial class DataManager
    {
        #region CRUD

        #region DIGITAL CAMERA
        /// <summary>
        /// Removes the camera with this idsf, every zone association pointing at it and refreshes
        /// the camera count, all in one write transaction so they commit or roll back together.
        /// When no camera matches, the transaction is skipped, so associations carrying that idsf
        /// are left untouched.
        /// </summary>
        public static void DeleteDigitalCamera(int idsf)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                SfDataVideoEntryphone camera = realm.GetAllVideoentryphone().FirstOrDefault(c => c.Idsf == idsf);
                // The query is only built here; it is enumerated inside the write below, after the
                // camera is removed.
                IQueryable<ZoneCameraAssociation> associations = realm.GetAllZoneCameraAssociation().Where(a => a.CameraIdsf == idsf);
                if (camera != null)
                {
                    realm.Write(() =>
                    {
                        camera.RemoveFromDb(realm);

                        foreach (ZoneCameraAssociation association in associations)
                        {
                            realm.Remove(association);
                        }

                        // Runs inside the same transaction as the removals, as its name requires,
                        // so the stored count changes together with the deletion.
                        UpdateCameraCountInWriteTransaction(realm);
                    });
                }
            }

            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Returns true for a camera of type SF_Digital_Camera, or for any camera while a connected
        /// gateway reports model VGIP. For example, a non-digital camera with a VGIP gateway
        /// connected counts as digital here, yet IsCameraEditable still returns false for it. With
        /// no connected gateways the second test is false.
        /// </summary>
        public bool IsCameraDigital(SfDataVideoEntryphone camera)
        {
            return camera.Sftype == "SF_Digital_Camera"
                   || ConnectionSetupService.Instance.ConnectedGateways.Any(gateway => gateway.Model == "VGIP");
        }

        public bool IsCameraEditable(SfDataVideoEntryphone camera)
        {
            return camera.Sftype == "SF_Digital_Camera";
        }

        /// <summary>
        /// Adds with the update flag, so an object whose primary key already exists is overwritten
        /// instead of making Add throw. The link is tagged with MainPlantUid, which
        /// DeleteZoneCameraAssociation filters on.
        /// </summary>
        public void AddZoneCameraAssociation(int zoneIdsf, int cameraIdsf)
        {
            ZoneCameraAssociation association = new ZoneCameraAssociation {ZoneIdsf = zoneIdsf, CameraIdsf = cameraIdsf, PlantUid = MainPlantUid};

            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() => realm.Add(association, true));
            }

            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Removes only the first association found for this zone within the main plant; the camera
        /// id plays no part in the match, and further matches stay in the database.
        /// </summary>
        public void DeleteZoneCameraAssociation(int zoneIdsf)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                ZoneCameraAssociation association = realm.GetAllZoneCameraAssociation().FirstOrDefault(a => a.ZoneIdsf == zoneIdsf && a.PlantUid == MainPlantUid);
                if (association != null)
                {
                    realm.Write(() => realm.Remove(association));
                }
            }

            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }
        #endregion

        #region DEVICE INFO
        /// <summary>
        /// Falls back to returning the key itself when the dictionary has no entry, so callers
        /// always receive a string to display.
        /// </summary>
        public static string GetTranslation(string key)
        {
            return !Constants.TranslationsDictionary.ContainsKey(key) ? key : Constants.TranslationsDictionary[key];
        }


        /// <summary>
        /// Makes sure a DeviceInfoData record exists, creating one with PrimaryKey 0 only when the
        /// table is empty; an existing record is not modified.
        /// </summary>
        public static void UpdateDevice()
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                if (realm.GetDeviceInfo().FirstOrDefault() == null)
                {
                    realm.Write(() =>
                    {
                        DeviceInfoData di = new DeviceInfoData
                        {
                            PrimaryKey = 0
                        };
                        realm.Add(di, true);
                    });
                }
            }
            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Sets only TemperatureType; a newly created record keeps the default values for its other
        /// fields. The work runs synchronously before Task.CompletedTask is returned, and failures
        /// are logged rather than surfaced through the task.
        /// </summary>
        public static Task UpdateDevice(Constants.TemperatureConfiguration temperatureConfiguration)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() =>
                {
                    // The lookup sits inside the write transaction, so checking for the record and
                    // creating it happen in one transaction.
                    DeviceInfoData di = realm.GetDeviceInfo()
                        .FirstOrDefault();
                    if (di != null)
                    {
                        di.TemperatureType = (int) temperatureConfiguration;
                    }
                    else
                    {
                        DeviceInfoData di1 = new DeviceInfoData
                        {
                            PrimaryKey = 0,
                            TemperatureType = (int) temperatureConfiguration
                        };
                        realm.Add(di1, true);
                    }
                });
            }
            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Same update-or-create pattern as above, writing DateFormat and HourFormat together.
        /// </summary>
        public static Task UpdateDevice(Constants.DateFormat dateFormat, Constants.HourFormat hourFormat)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() =>
                {
                    DeviceInfoData di = realm.GetDeviceInfo()
                        .FirstOrDefault();
                    if (di != null)
                    {
                        di.DateFormat = (int) dateFormat;
                        di.HourFormat = (int) hourFormat;
                    }
                    else
                    {
                        DeviceInfoData di1 = new DeviceInfoData
                        {
                            PrimaryKey = 0,
                            DateFormat =  (int) dateFormat,
                            HourFormat = (int) hourFormat
                        };
                        realm.Add(di1, true);
                    }
                });
            }
            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// Writes all three display settings in one transaction, so they are saved or lost
        /// together.
        /// </summary>
        public static Task UpdateDevice(Constants.TemperatureConfiguration temperatureConfiguration, Constants.DateFormat dateFormat, Constants.HourFormat hourFormat)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() =>
                {
                    DeviceInfoData di = realm.GetDeviceInfo()
                        .FirstOrDefault();
                    if (di != null)
                    {
                        di.TemperatureType = (int) temperatureConfiguration;
                        di.DateFormat = (int) dateFormat;
                        di.HourFormat = (int) hourFormat;
                    }
                    else
                    {
                        DeviceInfoData di1 = new DeviceInfoData
                        {
                            PrimaryKey = 0,
                            TemperatureType = (int)temperatureConfiguration,
                            DateFormat =  (int) dateFormat,
                            HourFormat = (int) hourFormat
                        };
                        realm.Add(di1, true);
                    }
                });
            }
            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
            return Task.CompletedTask;
        }

        /// <summary>
        /// WriteAsync passes its own Realm instance to the callback, and the lookup and insert use
        /// that instance rather than the caller's realm. The caller keeps ownership of realm and
        /// must dispose it; ConfigureAwait(true) resumes on the captured context.
        /// </summary>
        public async Task UpdateDeviceLanguage(Realm realm, string language)
        {
            await realm.WriteAsync(tempRealm =>
            {
                DeviceInfoData di = tempRealm.GetDeviceInfo()
                    .FirstOrDefault();
                if (di != null)
                {
                    di.Language = language;
                }
                else
                {
                    DeviceInfoData di1 = new DeviceInfoData
                    {
                        PrimaryKey = 0,
                        Language = language
                    };
                    // Added without the update flag; this branch is reached only when no
                    // DeviceInfoData record was found.
                    tempRealm.Add(di1, false);
                }
            }).ConfigureAwait(true);
        }

        /// <summary>
        /// Saves the chosen weather station per user, gateway and key on the DeviceInfoData record.
        /// The Uid joins the three with underscores, for example userId "u1", gatewayId "gw7" and
        /// key "main" give "u1_gw7_main". A station with that Uid gets its WeatherStationId
        /// replaced; otherwise the new station is appended.
        /// </summary>
        public static Task UpdateDeviceFavoriteWeatherStation(string userId, string gatewayId, string key, string value)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() =>
                {
                    FavoriteWeatherStation favoriteStation = new FavoriteWeatherStation
                    {
                        Uid = $"{userId}_{gatewayId}_{key}", UserId = userId, GatewayId = gatewayId, WeatherStationId = value
                    };
                    List<DeviceInfoData> deviceInfoEnlist = realm.GetDeviceInfo().ToList();
                    DeviceInfoData di = deviceInfoEnlist.FirstOrDefault();
                    if (di != null) //DeviceInfo Found
                    {
                        // If FavoriteWeatherStations is null, the null-conditional calls skip both
                        // the lookup and the add, and nothing is saved.
                        FavoriteWeatherStation existingStation = di.FavoriteWeatherStations?.FirstOrDefault(station => station.Uid == favoriteStation.Uid);
                        if (existingStation == null) //Add if don't exist
                        {
                            di.FavoriteWeatherStations?.Add(favoriteStation);
                        }
                        else
                        {
                            existingStation.WeatherStationId = favoriteStation.WeatherStationId;
                        }
                    }
                    else
                    {
                        // With no DeviceInfoData yet, a record is created already holding this
                        // station and then upserted.
                        DeviceInfoData di1 = new DeviceInfoData
                        {
                            PrimaryKey = 0
                        };
                        di1.FavoriteWeatherStations.Add(favoriteStation);
                        realm.Add(di1, true);
                    }
                    deviceInfoEnlist.TryDispose();
                });
            }
            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
            return Task.CompletedTask;
        }
        #endregion

        #region FAVORITES
        /// <summary>
        /// Appends a favourite under parentUid with OrderView one above the largest existing value.
        /// For example, existing orders 1, 2 and 5 give 6. The plant is taken from
        /// Instance.MainPlantUid.
        /// </summary>
        public void AddFavourite(string parentUid, string uid, Constants.ItemsCategory itemsCategory, bool isPlateCamera)
        {
            FavouriteModel fav;
            Realm realm = ByMeRealmProvider.GetRealm();
            List<FavouriteModel> ff = realm.GetFavouritesFor(parentUid).ToList();
            try
            {
                // A parent with no favourites yet starts the order at 1.
                int order = ff.Select(x => (int?)x.OrderView).Max() ?? 0;
                order += 1;
                fav = new FavouriteModel
                {
                    ParentUniqueId = parentUid, UniqueId = uid, ItemsCategory = itemsCategory, PlantUid = Instance.MainPlantUid, OrderView = order, IsPlateCamera = isPlateCamera
                };
                // Added without the update flag; if the model defines a primary key and it already
                // exists, Add throws and the catch logs it.
                realm.Write(() => realm.Add(fav));
            }
            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                ff.TryDispose();
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Removes every favourite matching parent, uid and category, compared through
        /// ItemsCategoryInt. The remaining favourites keep their OrderView values, so gaps can
        /// appear; AddFavourite still appends after the largest value.
        /// </summary>
        public static void DeleteFavourite(string parentUid, string uid, Constants.ItemsCategory itemsCategory)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                IQueryable<FavouriteModel> favs = realm.GetAllFavouriteModel()
                    .Where(f => f.ParentUniqueId == parentUid && f.UniqueId == uid && f.ItemsCategoryInt == (int) itemsCategory);
                // Skips opening a write transaction when nothing matches.
                if (favs.Any())
                {
                    realm.Write(() =>
                    {
                        foreach (FavouriteModel item in favs)
                        {
                            realm.Remove(item);
                        }
                    });
                }
            }
            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }
        #endregion

        #region VGSIP CONFIG
        /// <summary>
        /// Keeps at most one VGSipConfig: all existing ones are removed and the new one, holding
        /// only the Domain of statePCL, is added in the same transaction. An exception inside the
        /// write rolls back both steps.
        /// </summary>
        public static void SaveVgSipConfig(Comm.SIP.RegistrationStatePcl statePCL)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                VGSipConfig config = new VGSipConfig {Domain = statePCL.Domain};
                realm.Write(() =>
                {
                    realm.RemoveAll<VGSipConfig>();
                    realm.Add(config);
                });
            }
            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }
        #endregion

        #region HOME LINKS
        /// <summary>
        /// Upserts the given object through this method's own Realm, which is disposed before
        /// returning.
        /// </summary>
        public void SaveCloseCallWithKey(SystemFunctionData closeCallWithKeySf)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() => realm.Add(closeCallWithKeySf, true));
            }
            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Upserts a home item of category ApplicationRef built from the app name and package name.
        /// </summary>
        public static void SaveAppHomeLink(string appName, string packageName)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() =>
                {
                    HomeItem app = new HomeItem( ItemsCategory.ApplicationRef, appName, packageName);
                    realm.Add(app, true);
                });
            }
            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }

        /// <summary>
        /// Removes the first ApplicationRef home item with this package name; other item categories
        /// with the same package name are not matched.
        /// </summary>
        public static void RemoveAppHomeLink(string packageName)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                HomeItem homeItem = realm.GetAllHomeItem()
                    .FirstOrDefault(hi => hi.HomeCategory == (int)ItemsCategory.ApplicationRef && hi.PackageName == packageName);
                if (homeItem != null)
                {
                    realm.Write(()=> realm.Remove(homeItem));
                }
            }
            catch (Exception e)
            {
                e.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }
        #endregion
        #endregion

        #region DELETE DATABASE
        /// <summary>
        /// Must be called while a write transaction is open on the given realm, because it removes
        /// objects directly and never opens one. With logout false, connection models, gateway
        /// dictionaries, EnergyData and ClimaOnOffModalityData are kept. Exceptions are logged and
        /// not rethrown, so the removals that ran before a failure remain part of the caller's
        /// transaction.
        /// </summary>
        public void DeleteAllDataInWriteTransaction(Realm realm, bool logout = true)
        {
            try
            {
                LogBroker.Instance.TraceDebug("DeleteAllDataInWriteTransaction Start");

                if (logout)
                {
                    realm.RemoveAll<GwxConnectionModel>();
                }

                realm.GetGateways()
                    .ForEach(s =>
                    {
                        if (logout)
                        {
                            // The gateway's ServerUuid is read to drop its dictionary before the
                            // gateway itself is cascade-deleted on the next line.
                            LangDictionaryManager.Instance.DeleteGatewayDictionaryInWriteTransaction(s.ServerUuid, realm);
                        }

                        s.DeleteCascadeInWriteTransaction(realm);
                    });
                realm.GetAllSceneryData().ForEach(s => s.RemoveFromDb(realm));
                realm.GetAllSceneActivatorData().ForEach(s => s.RemoveFromDb(realm));

                realm.RemoveAll<AmbientDataModel>();
                realm.RemoveAll<VGSipConfig>();
                // Null entries in the sequence are skipped.
                realm.GetAllSfData()?.ForEach(s =>
                {
                    if (s != null) s.RemoveFromDb(realm);
                });
                // Cameras of type SF_Digital_Camera survive this reset; those are removed through
                // DeleteDigitalCamera.
                realm.GetAllVideoentryphone()?.Where(sf => sf.Sftype != "SF_Digital_Camera")
                    .ForEach(s => s.RemoveFromDb(realm));

                if (logout)
                {
                    realm.RemoveAll<EnergyData>();
                    realm.RemoveAll<ClimaOnOffModalityData>();
                }

                // Counts are recalculated after all removals so they match what is left in the
                // database.
                UpdateAggregatorsCountInWriteTransaction(realm);
                AggregatorModel an = realm.GetAllAggregatorModel()
                    .FirstOrDefault(a => a.AggregatorCategory == (int)Constants.RootItemsId.Notifications);
                if (an != null)
                {
                    // The Notifications aggregator is zeroed explicitly after the recount. On MTS
                    // devices the system bar notification button is also hidden, and the ?. skips
                    // this when no ISystembarManager is registered.
                    an.ItemsCount = 0;
                    if (Constants.UIMeasure.DeviceType.IsMts())
                    {
                        DependencyService.Get<ISystembarManager>()?.SetNotificationsButtonStatus("HIDDEN");
                    }
                }
                LogBroker.Instance.TraceDebug("DeleteAllDataInWriteTransaction End");
            }
            catch (Exception e)
            {
                e.TraceException();
            }
        }
        #endregion
    }
}
