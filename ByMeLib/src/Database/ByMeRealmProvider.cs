/*
 * Opens and tracks the app's Realm database instances from one shared configuration, created on
 * first use. The configuration sets the file name, the schema version, a rule for compacting on
 * launch, and a migration callback that upgrades data from older schema versions in steps.
 * GetRealm builds the configuration under a lock and retries once if it gets a closed instance. On
 * a "less than last set version" RealmException it deletes the database file and rebuilds the
 * configuration before opening again. Each returned instance is handed with a caller label to a
 * shared list, which RemoveInstance prunes. Compact and SecureRealmWrite log failures instead of
 * rethrowing them.
 */
using Comm.Common;
using Comm.Log;
using ByMeLib.DataModel;
using ByMeLib.Interfaces;
using ByMeLib.Models;
using ByMeLib.Models.PhilipsHue;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Runtime.CompilerServices;
using Realms;
using Realms.Exceptions;
using Xamarin.Forms;

namespace ByMeLib.Database
{
	public static class ByMeRealmProvider
	{
		public static readonly object RealmWriteLock = new object();

		/// <summary>
		/// Padlock guards creating and replacing _realmConfiguration, while InstancesLock guards
		/// RealmInstancesList and the count copied into Utils.
		/// </summary>
		private static readonly object Padlock = new object();
		private static readonly object InstancesLock = new object();

		private static RealmConfiguration _realmConfiguration = null;

		/// <summary>
		/// Set after the first instance is obtained and never reset; volatile makes the flag
		/// visible to other threads without a lock.
		/// </summary>
		private static volatile bool _realmOpened = false;

		/// <summary>
		/// Bytes per megabyte (1,048,576), used to turn Realm's byte counts into MB.
		/// </summary>
		private const double ConvertToMb = 1024.0 * 1024.0;
		
		/// <summary>
		/// Each entry pairs an instance with a label, either the bare caller method name or
		/// "[File.Method]".
		/// </summary>
		public static readonly List<(Realm, string)> RealmInstancesList = new List<(Realm, string)>();

		/// <summary>
		/// Returns a realm instance
		/// </summary>
		public static Realm GetRealm(bool isFirstInstanceMts = false, [CallerMemberName] string callingMethod = "", [CallerFilePath] string callingFilePath="")
		{
			// When this flag is set, the launcher's swap and cleanup actions run before the
			// database is opened.
			if (isFirstInstanceMts)
			{
				DependencyService.Get<IApplicationLauncher>().TryToSwapDb();
				DependencyService.Get<IApplicationLauncher>().DeleteApksFromDownload();
			}

			Realm realm;

			// Double-checked creation: the outer test skips the lock once a configuration exists,
			// and the inner test stops a second thread from building another one.
			if (_realmConfiguration == null)
			{
				lock (Padlock)
				{
					if (_realmConfiguration == null)
					{
						_realmConfiguration = GetRealmConfiguration();
					}
				}
			}
			else if (_realmOpened && _realmConfiguration.MigrationCallback != null)
			{
				// This branch runs only when the configuration already existed. Once an instance
				// has opened, migration has already happened, so the callback is cleared for later
				// opens.
				_realmConfiguration.MigrationCallback = null;
			}

			try
			{
				realm = Realm.GetInstance(_realmConfiguration);

				// Only one retry is made; if the second instance is also closed, it is still
				// returned and the problem is only logged.
				if (realm.IsClosed)
				{
					LogBroker.Instance.TraceDebug("Realm - GetInstance returned a closed realm!");

					realm = Realm.GetInstance(_realmConfiguration);

					if (realm.IsClosed)
						LogBroker.Instance.TraceDebug("Realm - Unable to recover :(");
					else
						LogBroker.Instance.TraceDebug("Realm - Recovered by reinstantiating the realm!");
				}
			}
			catch (RealmException rex)
			{
				Utils.TraceException(rex, false);

				// Only this message causes the file to be deleted and the configuration rebuilt.
				// Any other RealmException goes straight to the second GetInstance below, which
				// can throw to the caller.
				if (!string.IsNullOrEmpty(rex.Message) && rex.Message.Contains("is less than last set version"))
				{
					lock (Padlock)
					{
						Realm.DeleteRealm(_realmConfiguration);

						_realmConfiguration = GetRealmConfiguration();
					}
				}

				realm = Realm.GetInstance(_realmConfiguration);
			}

			_realmOpened = true;

			AddInstance(callingMethod, callingFilePath, realm);

			return realm;
		}
		public static void RemoveInstance(Realm realm)
		{
			lock (InstancesLock)
			{
				// The first pass drops entries for this instance. The second also clears entries
				// for instances that were closed without being passed here.
				RealmInstancesList.RemoveAll(tuple => Equals(realm, tuple.Item1));
				RealmInstancesList.RemoveAll(tuple => tuple.Item1.IsClosed);
				Utils.RealmCurrentInstances = RealmInstancesList.Count;
			}
		}
		private static void AddInstance(string callingMethod, string callingFilePath, Realm realm)
		{
			lock (InstancesLock)
			{
				TrackRealmInstancesList(callingMethod, callingFilePath, realm);
                Utils.RealmCurrentInstances = RealmInstancesList.Count;
			}
		}
		private static void TrackRealmInstancesList(string callingMethod, string callingFilePath, Realm realm)
		{
			try
			{
				var metricString = callingMethod;

				// Filepath Format Access: [Parent project].["class or module"]."Method"
				var index = callingFilePath.LastIndexOf('\\');
				// Backslash is tried first, then forward slash, so both Windows and Unix style
				// paths work.
				if (index == -1)
				{
					index = callingFilePath.LastIndexOf('/');
				}

				// If there is no separator, or it is the first character, the label stays the bare
				// method name. Example: path "/src/Database/ByMeRealmProvider.cs" and method
				// "GetRealm" give "[ByMeRealmProvider.GetRealm]".
				if (index > 0)
				{
					var parentClass = callingFilePath.Substring(index + 1).Split('.')[0];
					metricString = $"[{parentClass}.{callingMethod}]";
				}

				RealmInstancesList.Add((realm, metricString));
			}
			catch (Exception ex)
			{
				// If building the label fails, the instance is not added to the list; the failure
				// is only logged.
				LogBroker.Instance.TraceDebug("[TEST] crash " + ex.Message + ":" + ex.StackTrace, false);
			}
		}
		private static RealmConfiguration GetRealmConfiguration()
		{
			// ShouldDeleteIfMigrationNeeded is false, so an older file goes through
			// MigrationCallback instead of being discarded.
			var configuration = new RealmConfiguration("byme-mobile.db")
			{
				SchemaVersion = 56,

				ShouldDeleteIfMigrationNeeded = false,

				// ShouldCompactOnLaunch gives us a callback called every time the realm
				// is open. We can use it to get informations about our database and evaluate if reduce the dimention with the compact method

				// @param totalBytes: The total size of the underlying Realm file, in bytes.
				// @param usedBytes:  The number of bytes used by data in the Realm file.

				ShouldCompactOnLaunch = (ulong totalBytes, ulong usedBytes) =>
				{
					try
					{
						double currentTotalSizeInMB = totalBytes / ConvertToMb;
						double currentUsedSizeInMB = usedBytes / ConvertToMb;
						// Because these are double divisions, a totalBytes of zero gives NaN
						// instead of throwing, and the size check below then returns false.
						double usedBytesPercentage = ((double)usedBytes / (double)totalBytes) * 100.0;

						LogBroker.Instance.TraceDebug($"Realm current Total Size: {currentTotalSizeInMB:0.##}MB", false);
						LogBroker.Instance.TraceDebug($"Realm current Used Size: {currentUsedSizeInMB:0.##}MB", false);
						LogBroker.Instance.TraceDebug($"Realm current Used Percentage : {usedBytesPercentage:0.##}%", false);

						// Compact the database if more than 50% of the Realm is unused && a minimum required size of 10MB

						var needCompactTest = totalBytes > (10 * ConvertToMb) && (((double)usedBytes / (double)totalBytes) < 0.50);

						// Example: 40 MB total with 15 MB used is 37.5% used and above 10 MB, so
						// it returns true. An 8 MB file never compacts, whatever its usage.
						return needCompactTest;
					}
					catch (Exception ex)
					{
						Utils.TraceException(ex);
						return false;
					}
				},
				MigrationCallback = (migration, oldSchemaVersion) =>

				{
					LogBroker.Instance.TraceDebug("MigrationCallback invoked", false);

					#region Migrations

					// The steps are separate ifs, not else-ifs, so an old version runs every later
					// step in order. For example, from version 25 the steps for 26, 27, 28, 30 and
					// onward all run.
					if (oldSchemaVersion < 24)
						migration.NewRealm.RemoveAll();

					if (oldSchemaVersion < 26)
					{
						var items = Queries.GetAllSceneryData(migration.NewRealm);
						// Count() and ElementAt(i) are evaluated on the live query each time round
						// the loop.
						for (var i = 0; i < items.Count(); i++)
						{
							var tmpItem = items.ElementAt(i);

							if (tmpItem != null)
								tmpItem.IsLocked = false;
						}
					}

					if (oldSchemaVersion < 27)
					{
						var items = Queries.GetAllSfData(migration.NewRealm);
						for (var i = 0; i < items.Count(); i++)
						{
							var tmpItem = items.ElementAt(i);

							if (tmpItem != null)
								tmpItem.IsActive = 0;
						}
					}

					if (oldSchemaVersion < 28)
					{
						var items = Queries.GetAllFavouriteModel(migration.NewRealm);

						// Numbering follows the query's result order and starts at 1: the first
						// item gets 1, the third gets 3.
						for (var i = 0; i < items.Count(); i++)
						{
							var tmpItem = items.ElementAt(i);

							if (tmpItem != null)
								tmpItem.OrderView = i + 1;
						}
					}

					if (oldSchemaVersion < 30)
					{
						var items = migration.NewRealm.All<Bridge>();

						for (var i = 0; i < items.Count(); i++)
						{
							var tmpItem = items.ElementAt(i);

							if (tmpItem != null)
								tmpItem.Connected = false;
						}
					}

					if (oldSchemaVersion < 32)
					{
						var items = Queries.GetAllVideoentryphone(migration.NewRealm);

						for (var i = 0; i < items.Count(); i++)
						{
							var tmpItem = items.ElementAt(i);

							if (tmpItem != null)
								tmpItem.IsLocal = false;
						}
					}

					if (oldSchemaVersion < 33)
					{
						var items = Queries.GetAllVideoentryphone(migration.NewRealm);

						for (var i = 0; i < items.Count(); i++)
						{
							var tmpItem = items.ElementAt(i);

							if (tmpItem != null)
								tmpItem.IdAmbientUser = null;
						}
					}

					if (oldSchemaVersion < 35)
					{
						var items = Queries.GetAllSceneryData(migration.NewRealm);
						var oldItems = migration.OldRealm.DynamicApi.All("SceneryData");

						for (var i = 0; i < items.Count(); i++)
						{
							var tmpItem = items.ElementAt(i);
							// New and old SceneryData are paired by position i. IdAmbient is read
							// dynamically from the old schema, and a failure on one item is logged
							// without stopping the loop.
							var oldItem = oldItems.ElementAt(i);

							if (tmpItem != null)
							{
								try
								{
									tmpItem.IdAmbient = (int?)oldItem?.IdAmbient;
								}
								catch (Exception ex)
								{
									Utils.TraceException(ex);
								}
							}
						}
					}

					if (oldSchemaVersion < 36)
					{
						var items = Queries.GetAllFavouriteModel(migration.NewRealm);

						for (var i = 0; i < items.Count(); i++)
						{
							var tmpItem = items.ElementAt(i);

							if (tmpItem != null)
								tmpItem.IsPlateCamera = false;
						}
					}

					if (oldSchemaVersion < 37)
					{
						var items = migration.NewRealm.All<NotificationLedData>();
						foreach (var tmpHistory in items)
						{
							tmpHistory.IsEnable = false;
						}
					}

					if (oldSchemaVersion < 38)
					{
						migration.NewRealm.RemoveAll<VideoMessageItemModel>();
					}

					if (oldSchemaVersion < 39)
					{
						// Only the first RingtonesSettings object, if any, is reset.
						var tmpItem = migration.NewRealm.All<RingtonesSettings>().FirstOrDefault();
						if (tmpItem != null)
							tmpItem.SettingKey = 0;
					}

					if (oldSchemaVersion < 47)
					{
						migration.NewRealm.RemoveAll<VideoMessageItemModel>();
						migration.NewRealm.RemoveAll<CallHistoryItemModel>();
						migration.NewRealm.RemoveAll<TextMessageItemModel>();
					}

					if (oldSchemaVersion < 49)
					{
						// Create new ZoneCameraAssoc
						var oldItms = migration.OldRealm.DynamicApi.All("ZoneCameraAssocation");
						// Reads the old "ZoneCameraAssocation" class through the dynamic API and
						// creates ZoneCameraAssociation objects stamped with the main plant uid.
						foreach (var oldItm in oldItms)
						{
							if (oldItm != null)
							{
								try
								{
									var zoneCameraAssoc = new ZoneCameraAssociation
									{
										CameraIdsf = (int)oldItm.CameraIdsf,
										ZoneIdsf = (int)oldItm.ZoneIdsf,
										PlantUid = DataManager.Instance.MainPlantUid
									};

									// The update flag makes Add replace an existing object with
									// the same primary key instead of failing on a duplicate.
									migration.NewRealm.Add(zoneCameraAssoc, true);
								}
								catch (Exception ex)
								{
									Utils.TraceException(ex);
								}
							}
						}
					}

					if (oldSchemaVersion < 51)
					{
						var oldItems = migration.OldRealm.DynamicApi.All("ServerData");
						var items = migration.NewRealm.All<ServerData>();
						for (var i = 0; i < items.Count(); i++)
						{
							// Server Data plain password to encrypted password
							var tmpItem = items.ElementAt(i);
							// As with SceneryData above, old and new records are paired by
							// position, and each password is copied from the old object through
							// the new Password property.
							var oldItem = oldItems.ElementAt(i);

							try
							{
								tmpItem.Password = (string)oldItem.Password;
							}
							catch (Exception ex)
							{
								Utils.TraceException(ex);
							}
						}

						var oldGwxItems = migration.OldRealm.DynamicApi.All("GwxConnectionModel");
						var gwxItems = migration.NewRealm.All<GwxConnectionModel>();
						for (var k = 0; k < gwxItems.Count(); k++)
						{
							// GwxConnectionModel Data plain password to encrypted password
							var gwxTmpItem = gwxItems.ElementAt(k);
							var oldGwxItem = oldGwxItems.ElementAt(k);

							try
							{
								gwxTmpItem.Password = (string)oldGwxItem.Password;
							}
							catch (Exception ex)
							{
								Utils.TraceException(ex);
							}
						}
					}

					if (oldSchemaVersion < 53)
					{
						// Aggiorno tutte le videocitofoni digitali associando il PlantUid del server
						var items = migration.NewRealm.All<SfDataVideoEntryphone>();
						foreach (var tmpHistory in items)
						{
							// Only entries whose Sftype is "SF_Digital_Camera" get the main plant
							// uid; other types are left unchanged.
							if (tmpHistory.Sftype == "SF_Digital_Camera")
							{
								tmpHistory.PlantUid = DataManager.Instance.MainPlantUid;
							}
						}
					}

					#endregion
				}
			};

			// The path and schema version are logged each time a configuration is built, including
			// the rebuild after a delete.
			var dbPath = configuration.DatabasePath;
			LogBroker.Instance.TraceDebug("Database path: " + dbPath);

			var dbVersion = configuration.SchemaVersion;
			LogBroker.Instance.TraceDebug($"Database version: {dbVersion}");

			return configuration;
		}
		public static void PrintRealmInstancesList()
		{
			lock (InstancesLock)
			{
				LogBroker.Instance.TraceDebug("[TEST]");

				// Entries are grouped by label and sorted by ascending count, so the most frequent
				// callers are logged last.
				var groupedDictionary = RealmInstancesList.GroupBy(info => info.Item2).Select(group => new {
					Metric = group.Key,
					Count = group.Count()
				}).OrderBy(x => x.Count);

				foreach (var item in groupedDictionary)
				{
					LogBroker.Instance.TraceInfo($"[TEST] RealmInstancesList[{item.Metric}] : {item.Count}");
				}

				LogBroker.Instance.TraceDebug("[TEST]");
			}
		}
		public static bool Compact()
		{
			try
			{
				// Uses whatever configuration GetRealm last built; an exception is logged and
				// reported as false.
				return Realm.Compact(_realmConfiguration);
			}
			catch (Exception ex)
			{
				Comm.Common.Utils.TraceException(ex);
			}

			return false;
		}
		public static void SecureRealmWrite(Realm realmInstance, Action action)
		{
			try
			{
				// Runs the action inside a write transaction. Any exception, including one thrown
				// by the action, is logged as a warning and swallowed, so the caller gets no sign
				// that the write failed.
				realmInstance.Write(() => { action(); });
			}
			catch (Exception ex)
			{
				LogBroker.Instance.TraceWarning("Exception during realm write " + ex.Message);
			}
		}
	}
}
