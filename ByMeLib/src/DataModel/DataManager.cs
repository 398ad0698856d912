/*
 * DataManager is a single shared object that keeps app state in two stores: simple values in
 * Xamarin.Essentials Preferences, and records in a Realm database. The main plant's uid and type
 * live in Preferences, and GetMainPlant resolves the uid against a JSON plant list stored there
 * too. Each Realm helper follows the same pattern: it gets a realm from ByMeRealmProvider, does
 * its work inside a Write transaction, traces any exception instead of throwing it, and calls
 * TryDispose on the realm in finally. The ambient update runs in one transaction: it first removes
 * the gateway's stored ambients that are no longer reported, then upserts each reported ambient
 * together with the ids of all its descendants.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Comm.Common;
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.Log;
using static Comm.Model.Gateway;
using ByMeLib.ApplicationManagement.Fdroid;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models;
using Newtonsoft.Json;
using Realms;
using Xamarin.Essentials;

namespace ByMeLib.DataModel
{
    public sealed partial class DataManager
    {
        public static event EventHandler<InvalidateStreamEventArgs> InvalidateStream;
        
		/// <summary>
		/// Stored under the "PersistentPlantUid" key and empty when never set. The setter saves the
		/// value first and then passes it to SfSanityCheck, so clearing it to empty also goes
		/// through that check.
		/// </summary>
		public string MainPlantUid
		{
			get => Preferences.Get("PersistentPlantUid", string.Empty);
			set 
			{
				Preferences.Set("PersistentPlantUid", value);
				SfSanityCheck(value);
			}
		}

        /// <summary>
        /// Stored under the "MainPlantType" key; unlike MainPlantUid, setting it runs no extra
        /// check.
        /// </summary>
        public string MainPlantType
        {
            get => Preferences.Get("MainPlantType", string.Empty);
            set => Preferences.Set("MainPlantType", value);
        }

        public Plant GetMainPlant()
        {
            // The "[]" default turns a missing key into an empty list, so the lookup below finds
            // nothing and the method returns null.
            var plants = Preferences.Get("plants", "[]");
            LogBroker.Instance.TraceInfo($"GetMainPlant => jsonPlants: {plants}");
            
            // A stored JSON "null" deserializes to a null list; the ?. on the next line then
            // yields a null plant instead of throwing.
            var plantList = JsonConvert.DeserializeObject<List<Plant>>(plants);
            // Matches on the singleton's MainPlantUid, which is the same object as this instance,
            // so it always compares against the currently persisted uid.
            var mainPlant = plantList?.Find(plant => plant.PlantUid == DataManager.Instance.MainPlantUid);

            // The ?? Enumerable.Empty fallback gives string.Join a non-null sequence when the
            // plant or its gateways are missing, so the log line itself cannot throw.
            LogBroker.Instance.TraceInfo($"GetMainPlant => mainPlant is null? {mainPlant == null} | Gateways count: {mainPlant?.Gateways?.Count()} -> {string.Join(" | ", mainPlant?.Gateways?.Select(g => $"{g.DeviceUUID} {g.Model} {g.DisplayName}") ?? Enumerable.Empty<string>())}");
            return mainPlant;
        }
        
        /// <summary>
        /// Clears main plant info so that the app connects to the new main plant
        /// </summary>
        public void ClearMainPlant()
        {
            // Assigns through the properties rather than calling Preferences directly, so the
            // setter's SfSanityCheck call also runs for the empty value.
            MainPlantUid = string.Empty;
            MainPlantType = string.Empty;
        }

        /// <summary>
        /// gets or sets the access code for alarm
        /// </summary>
        public string AccessCodeByAlarm = string.Empty;

        /// <summary>
        /// Starts as true and stays true until some code assigns it.
        /// </summary>
        public bool IsCurrentUserAdminOfCurrentPlant = true;
        private static DataManager _instance;

        /// <summary>
        /// The dictionary is created once in the constructor; the field is readonly, but entries
        /// can still be added and removed.
        /// </summary>
        public readonly Dictionary<string, IFDroidInstaller> FdroidInstallers;

        /// <summary>
        /// Private, so Instance is the only place where an object is created.
        /// </summary>
        private DataManager()
        {
            FdroidInstallers = new Dictionary<string, IFDroidInstaller>();
        }

        public static DataManager Instance
        {
            get
            {
                // Fast path: once the instance exists, it is returned without taking the lock.
                if (_instance != null) return _instance;

                lock (Padlock)
                {
                    // Second check inside the lock: two threads can both pass the first check, and
                    // this keeps the one that enters second from creating another instance.
                    if (_instance != null) return _instance;

                    _instance = new DataManager();
                }

                return _instance;
            }
        }

        #region Save & get Previous shutter value

        /// <summary>
        /// Returns -1 both when nothing was saved and when the read throws, so callers should treat
        /// -1 as "no previous value".
        /// </summary>
        public static int GetPreviousShutterValue()
        {
            try
            {
                return Preferences.Get("ShutterValueKey", -1);
            }
            catch (Exception ex)
            {
                ex.TraceException();
                return -1;
            }
        }

        /// <summary>
        /// Failures are traced and swallowed, so the caller cannot tell whether the value was
        /// stored.
        /// </summary>
        public static void SetPreviousShutterValue(int shutterValue)
        {
            try
            {
                Preferences.Set("ShutterValueKey", shutterValue);
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
        }
        
        #endregion
        
        #region Save & get MTS buzzer enablement

        /// <summary>
        /// Gets the MTS buzzer state.
        /// </summary>
        /// <returns>True if buzzer is enabled and False if it's disabled.</returns>
        public static bool IsMTSBuzzerEnabled()
        {
            try
            {
                return Preferences.Get("IsBuzzerEnabled", false);
            }
            catch (Exception ex)
            {
                ex.TraceException();
                return false;
            }
        }

        /// <summary>
        /// As with the shutter value, a failed write is only traced.
        /// </summary>
        public static void SetMTSBuzzerEnabled(bool isEnabled)
        {
            try
            {
                Preferences.Set("IsBuzzerEnabled", isEnabled);
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
        }
        #endregion
        #region Save & get dictionary Hash and Json
        /// <summary>
        /// The record key is language, a dash, then gateway uid; for example "en" and "G1" give
        /// "en-G1". Returns null when no record exists. The caller supplies the realm and keeps
        /// ownership of it, so it is not disposed here.
        /// </summary>
        public static string GetCurrentDictionaryHash(Realm realm, string language, string geatewayUid)
        {
            return realm.Find<LangDictionaryModel>(language + "-" + geatewayUid)?.Hash;
        }

        public static void UpdateLangDictionary(string language, string geatewayUid, string hash, Dictionary<string, string> dictionary)
        {
            var realm = ByMeRealmProvider.GetRealm();
            // Either the stored record or a new unmanaged one built outside the transaction; the
            // upsert at the end of the write makes a new one persistent.
            var currentDictionary = realm.Find<LangDictionaryModel>(language + "-" + geatewayUid) ?? new LangDictionaryModel
            {
                GatewayLang = language + "-" + geatewayUid
            };
            try
            {
                realm.Write(() =>
                {
                    currentDictionary.Hash = hash;
                    // Deletes the old item objects themselves. Clearing the list alone would only
                    // unlink them and leave them in the database.
                    foreach (var item in currentDictionary.Items)
                    {
                        realm.Remove(item);
                    }
                    currentDictionary.Items.Clear();
                    // Item keys extend the record key with the entry key; for example "en", "G1"
                    // and "ok" give "en-G1-ok". Select is lazy, so items are built only in the
                    // foreach below, inside the transaction.
                    var dictionaryItems = dictionary.Select(kvp =>
                    {
                        var item = new LangDictionaryItem
                        {
                            Key = language + "-" + geatewayUid + "-" + kvp.Key,
                            Value = kvp.Value,
                        };
                        return item;
                    });
                    foreach (var item in dictionaryItems)
                    {
                        currentDictionary.Items.Add(item);
                    }
                    // With update set to true, Add overwrites an object that has the same primary
                    // key instead of failing on a duplicate.
                    realm.Add(currentDictionary, true);
                });
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                // Runs whether the write succeeded or an exception was traced.
                realm.TryDispose();
            }
        }
        #endregion
        #region Saved app list from FDroid database
        public static void SaveApp(InstalledApp app)
        {
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                // A null app is silently ignored; a non-null one is upserted.
                if (null != app)
                {
                    realm.Write(() => realm.Add(app, true));
                }
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }
        public static InstalledApp GetSavedeApp(string packageName)
        {
            var realm = ByMeRealmProvider.GetRealm();
            // The found object is cloned before the realm is released on the next line; an unknown
            // package returns null.
            var app = Queries.GetAllInstalledApp(realm).FirstOrDefault(a => a.PackageName == packageName)?.Clone();
            realm.TryDispose();
            return app;
        }

        public static void SetDownloadingApp(string packageName, bool isinDownloadingPhase)
        {
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() =>
                {
                    // The lookup happens inside the write, so the flag is changed on the managed
                    // object; an unknown package leaves the database untouched.
                    var app = Queries.GetAllInstalledApp(realm).FirstOrDefault(a => a.PackageName == packageName);
                    if (null != app)
                    {
                        app.IsInDownloadingPhase = isinDownloadingPhase;
                    }
                });
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }
        public static bool IsAppInDownloadingPhase(string packageName)
        {
            var realm = ByMeRealmProvider.GetRealm();
            var app = Queries.GetAllInstalledApp(realm).FirstOrDefault(a=>a.PackageName==packageName);
            // The value is read before the realm is released; an unknown package gives false.
            var result = app?.IsInDownloadingPhase ?? false;
            realm.TryDispose();
            return result;
        }


        public static bool IsAnyAppInDownloadingPhase()
        {
            var realm = ByMeRealmProvider.GetRealm();
            // The ?. makes the result nullable; a null query result becomes false on return.
            var result = Queries.GetAllInstalledApp(realm)?.Any(a=> a.IsInDownloadingPhase);
            realm.TryDispose();
            return result ?? false;
        }

        public static void ResetAppFDroid()
        {
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() =>
                {
                    // Clears the downloading flag on every saved app in a single transaction.
                    foreach (var app in Queries.GetAllInstalledApp(realm))
                    {
                        app.IsInDownloadingPhase = false;
                    }
                });
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }
        #endregion
        #region Save Video Recordings
        /// <summary>
        /// Runs synchronously and returns an already-completed task; exceptions are traced, not
        /// surfaced through the task.
        /// </summary>
        public static Task SaveVoiceMail(VoiceMailRealm voiceMail)
        {
            var realm = ByMeRealmProvider.GetRealm();
            try
            {
                if (null != voiceMail)
                {
                    realm.Write(() => realm.Add(voiceMail, true));
                }   
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
            return Task.CompletedTask;
        }

        #endregion
        
        public void ResetRingtoneSettings()
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() =>
                {
                    // When no settings record exists, the assignment on the next line throws, the
                    // catch below traces the exception, and nothing is written.
                    RingtonesSettings ringtonesSettings = realm.All<RingtonesSettings>().FirstOrDefault();
                    ringtonesSettings.CallRingtonesPath = "Ringtones/AnalogueDream.mp3";
                    realm.Add(ringtonesSettings, true);
                });
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }
        
        public void UpdateRingtonesSettings(RingtonesSettings settings)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                // Upserts the given object as-is, replacing any stored settings that share its
                // primary key.
                realm.Write(() => { realm.Add(settings, true); });
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }
        
        public static void SaveLauncherSetting()
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() =>
                {
                    // Adds the launcher item only if none of that category exists, so repeated
                    // calls do not create duplicates.
                    if (!Queries.GetAllSettingItemModel(realm).Any(s => s.SettingCategory == (int)Constants.ItemsCategory.ChangeDefaultLauncher))
                    {
                        SettingItemModel launcherItem = new SettingItemModel(Constants.ItemsCategory.ChangeDefaultLauncher, 5, SettingItemType.Plant);
                        realm.Add(launcherItem, true);
                    }
                });
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }

        public static void DeleteLauncherSettings()
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() =>
                {
                    // Every setting item in the launcher category is removed, not just the first
                    // one.
                    var models = Queries.GetAllSettingItemModel(realm).Where(s => s.SettingCategory ==  (int)Constants.ItemsCategory.ChangeDefaultLauncher);

                    realm.RemoveRange(models);
                });
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }

        #region Ambients Update

        public void UpdateAmbients(AmbientDiscoveryResponse adr, GatewayTypes gatewayType)
        {
            Realm realm = ByMeRealmProvider.GetRealm();
            try
            {
                realm.Write(() =>
                {
                    // The diff runs first, so ambients that the gateway no longer reports are
                    // removed before the reported ones are upserted, all in one transaction.
                    AmbientsDiff(adr, realm);
                    List<AmbientResult> ambients = adr.Result;
                    foreach (var ambient in ambients)
                    {
                        var childrenList = new List<int>();
                        // Collects all descendants, not just direct children; for the tree in the
                        // comment below, "appartamento 1" gets bagno, doccia, cucina, tavolo,
                        // frigo in that depth-first order.
                        GetChildrenAmbient(ambient.IdAmbient, ambients, ref childrenList);

                        AmbientDataModel ambientDataModel = new AmbientDataModel()
                        {
                            IdAmbient = (gatewayType == GatewayTypes.DomusTek) ? -1 : ambient.IdAmbient,
                            Name = ambient.Name,
                            Hash = ambient.Hash,
                            IdParent = ambient.IdParent,
                            UuidGateway = adr.Source,
                            DictKey = ambient.DictKey
                        };

                        foreach (var children in childrenList)
                        {
                            ambientDataModel.ChildrenAmbient.Add(children);
                        }
                        realm.Add(ambientDataModel, true);
                    }
                });
            }
            catch (Exception ex)
            {
                ex.TraceException();
            }
            finally
            {
                realm.TryDispose();
            }
        }

        private void AmbientsDiff(AmbientDiscoveryResponse adr, Realm realm)
        {
            List<AmbientDataModel> gwAmbients = Queries.GetAmbientsByGateway(realm, adr.Source).ToList();
            // Works on a list snapshot of the gateway's stored ambients, walked backwards, and
            // checks each one against every reported id.
            for (int i = gwAmbients.Count - 1; i >= 0; i--)
            {
                bool isPresent = false;
                foreach (AmbientResult ambientResult in adr.Result)
                {
                    if (ambientResult.IdAmbient == gwAmbients[i].IdAmbient)
                    {
                        isPresent = true;
                        break;
                    }
                }

                if (!isPresent)
                {
                    // Looks the ambient up again by id and removes the first match, if there is
                    // one.
                    AmbientDataModel ambientDataModel = Queries.GetAmbientById(realm, gwAmbients[i].IdAmbient).FirstOrDefault();
                    if(ambientDataModel != null)
                        realm.Remove(ambientDataModel);
                }
            }
            gwAmbients.TryDispose();
        }

        private static void GetChildrenAmbient(int ambient, IEnumerable<AmbientResult> list, ref List<int> childrenList)
        {
            //  << appartamento 1 >> children [ bagno, cucina]
            //森森森 bagno children [ doccia ]
            //森森森 cucina children [ tavolo, frigo]
            // << appartamento 2 >> children [ bagno2, cucina2]
            //森森森 bagno2 children [ doccia2 ]
            //森森森 cucina2 children [ tavolo2, frigo2]

            if (list != null)
            {
                // For each direct child (IdParent equal to the given id), adds the child first and
                // then recurses into it, which produces the depth-first order. A null list adds
                // nothing.
                foreach (AmbientResult ares in list.Where(a => a.IdParent == ambient))
                {
                    childrenList.Add(ares.IdAmbient);
                    GetChildrenAmbient(ares.IdAmbient, list, ref childrenList);
                }
            }
        }
        #endregion
        /// <summary>
        /// Changes managed aggregator objects, so the caller must already be inside a realm write
        /// transaction.
        /// </summary>
        private static void UpdateCameraCountInWriteTransaction(Realm realm)
        {
            var aggregators = Queries.GetAllAggregatorModel(realm);
            foreach (var aggregator in aggregators)
            {
                if (aggregator.AggregatorCategory == (int)AggregatorCategories.Camera)
                {
                    // Sums the three counts; for example 2 cameras, 1 digital camera and 3 plates
                    // give 6 for each camera-category aggregator.
                    aggregator.ItemsCount = Queries.GetVideoentryphoneCamera(realm).Count()
                        + Queries.GetVideoentryphoneDigitalCamera(realm).Count() +
                        Queries.GetVideoentryphonePlates(realm).Count();
                }
            }
        }

      
    }
}
