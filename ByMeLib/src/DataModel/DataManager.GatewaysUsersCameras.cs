/*
 * Stores and removes gateways, gateway connections, the last logged-in user and cameras in the
 * Realm database. Most methods open their own realm from ByMeRealmProvider, change it inside
 * Write, log any exception instead of throwing it, and dispose the realm in finally.
 * DeleteServerInWriteTransaction is the exception: it uses the caller's realm and needs a write
 * transaction already open on it. Cameras are identified by Idsf. SaveDigitalCamera assigns that
 * id, UpdateAmbient and UpdateDigitalCamera look a camera up by it, and GetDigitalCameras returns
 * a frozen copy that can still be read after its realm is disposed.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using Realms;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using ByMeLib.Database;
using ByMeLib.DataModel;
using ByMeLib.Models;
using Comm.Log;
using Comm.Model;

using ByMeLib.Interfaces;
using Comm.Common;
using ByMeLib.ExtensionsAndUtils;

namespace ByMeLib.DataModel
{
	public sealed partial class DataManager
	{
		/// <summary>
		/// Removes everything tied to one gateway uuid, whether it is stored as a ServerData, a
		/// GwxConnectionModel or both. It never calls Write, so the caller must already be inside a
		/// write transaction on realm. Exceptions are logged and swallowed, so the caller's
		/// transaction goes on with whatever was already removed.
		/// </summary>
		public void DeleteServerInWriteTransaction(string target, Realm realm)
		{
			try
			{
				ServerData gtwSrv = ByMeLib.Database.Queries.GetGateways(realm).FirstOrDefault(obj => obj.ServerUuid.Equals(target));
				GwxConnectionModel gwx = ByMeLib.Database.Queries.GetGwxConnectionModels(realm).FirstOrDefault(obj => obj.DeviceUUID.Equals(target));
				// The tags are read before the records are deleted, because a removed Realm object
				// can no longer be read.
				string gtwTag = gtwSrv?.Serverinfo.Servertag;
				string gwxTag = gwx?.Model;
				gtwSrv?.DeleteCascadeInWriteTransaction(realm);
				if(gwx != null) realm.Remove(gwx);
				Gateway.GatewayTypes gtwType = Gateway.ParseGatewayType(gtwTag);
				Gateway.GatewayTypes gwxType = Gateway.ParseGatewayType(gwxTag);
				LangDictionaryManager.Instance.DeleteGatewayDictionaryInWriteTransaction(target, realm);
				// The cleanup branch is chosen from whichever of the two tags parses to a known
				// type. SCS is tested first, then VOIP or KNX bridge, then vocal assistant.
				if(gtwType == Gateway.GatewayTypes.SCS || gwxType == Gateway.GatewayTypes.SCS)
				{
					realm.RemoveRange<AmbientDataModel>(ByMeLib.Database.Queries.GetAllAmbientDataModel(realm).Where(obj => obj.UuidGateway.Equals(target)));
					ByMeLib.Database.Queries.GetSceneriesByGateway(realm, target).ForEach(s => SystemFunctionExtensions.RemoveFromDb(s, realm));

					ByMeLib.Database.Queries.GetAllSfData(realm).Where(obj => obj.UuidGateway.Equals(target)).ForEach(o => SystemFunctionExtensions.RemoveFromDb(o, realm));
					// Aggregator counts are recomputed after their system functions are gone, so
					// the totals match what remains.
					UpdateAggregatorsCountInWriteTransaction(realm);

					// This removes every EnergyData record, not only those tied to the target
					// gateway.
					realm.RemoveAll<EnergyData>();

				}
				else if(gtwType == Gateway.GatewayTypes.VOIP || gwxType == Gateway.GatewayTypes.VOIP || gtwType == Gateway.GatewayTypes.KNX_BRIDGE || gwxType == Gateway.GatewayTypes.KNX_BRIDGE)
				{
					// Digital cameras are excluded here, so they survive the removal of the
					// gateway's entryphones.
					IQueryable<SfDataVideoEntryphone> videoEntryphoneList = ByMeLib.Database.Queries.GetAllVideoentryphone(realm).Where(obj => obj.UuidGateway.Equals(target) && obj.Sftype != "SF_Digital_Camera");
					IQueryable<SystemFunctionData> sfList = ByMeLib.Database.Queries.GetAllSfData(realm).Where(obj => obj.UuidGateway.Equals(target));

					// The zone-camera associations are removed first, while each entryphone is
					// still valid and its Idsf can be read.
					foreach (var obj in videoEntryphoneList)
					{
						realm.RemoveRange<ZoneCameraAssociation>(ByMeLib.Database.Queries.GetAllZoneCameraAssociation(realm).Where(a => a.CameraIdsf == obj.Idsf));
					}
					videoEntryphoneList.ForEach(s => SystemFunctionExtensions.RemoveFromDb(s, realm));
					sfList.ForEach(o => SystemFunctionExtensions.RemoveFromDb(o, realm));
					UpdateAggregatorsCountInWriteTransaction(realm);
				}
				else if(gtwType == Gateway.GatewayTypes.VOCAL_ASSISTANT || gwxType == Gateway.GatewayTypes.VOCAL_ASSISTANT)
				{
					ByMeLib.Database.Queries.GetAllSfData(realm).Where(obj => obj.UuidGateway.Equals(target)).ForEach(o => SystemFunctionExtensions.RemoveFromDb(o, realm));
					// The aggregator with category 51 has its count set to zero rather than being
					// recounted. On MTS devices the notifications button is also hidden.
					AggregatorModel VoiceCallingContacts = ByMeLib.Database.Queries.GetAllAggregatorModel(realm).FirstOrDefault(a => a.AggregatorCategory == 51);
					if (VoiceCallingContacts != null)
					{
						VoiceCallingContacts.ItemsCount = 0;
						if (DeviceTypeExtension.IsMts(Constants.UIMeasure.DeviceType))
						{
							DependencyService.Get<ISystembarManager>()?.SetNotificationsButtonStatus("HIDDEN");
						}
					}
				}
				else if (gwxType == Gateway.GatewayTypes.THERMOSTAT)
				{
					ByMeLib.Database.Queries.GetAllSfData(realm).Where(obj => obj.UuidGateway.Equals(target)).ForEach(o => SystemFunctionExtensions.RemoveFromDb(o, realm));
					UpdateAggregatorsCountInWriteTransaction(realm);
				}
			}
			catch (Exception ex)
			{
				Comm.Common.Utils.TraceException(ex);
			}
		}

		/// <summary>
		/// Adds the connection, or overwrites the stored one with the same primary key because
		/// update is true. The method disposes the realm only if it opened that realm itself, so a
		/// realm passed in by the caller stays open.
		/// </summary>
		public static void AddGwxConnectionModel(GwxConnectionModel gwx, Realms.Realm realm = null)
		{
			bool localRealm = (realm == null);
			if (realm == null)
			{
				realm = ByMeRealmProvider.GetRealm();
			}
			try
			{
				realm.Write(() =>
				{
					return realm.Add<GwxConnectionModel>(gwx, true);
				});
			}
			catch (Exception ex)
			{
				Utils.TraceException(ex);
			}
			finally
			{
				if (localRealm) realm.TryDispose();
			}
		}

		/// <summary>
		/// Looks up the connection by its primary key. A missing key only logs a message and
		/// changes nothing.
		/// </summary>
		public static void RemoveGwxConnectionModel(string gwxUid)
		{
			Realms.Realm realm = ByMeRealmProvider.GetRealm();
			try
			{
				realm.Write(() =>
				{
					var toDelete = realm.Find<GwxConnectionModel>(gwxUid);
					if (toDelete != null)
					{
						realm.Remove(toDelete);
						LogBroker.Instance.TraceDebug("GwxConnectionModel deleted");
					}
					else
					{
						LogBroker.Instance.TraceDebug("No GwxConnectionModel deleted");
					}
				});
			}
			catch (Exception ex)
			{
				Utils.TraceException(ex);
			}
			finally
			{
				realm.TryDispose();
			}
		}

		// Alla creazione del plant con IoT, verifica la corretta presenza anche in Realm delle SF di sistema
		public void EnsureIoTGateways()
		{
			Realms.Realm realm = ByMeRealmProvider.GetRealm();
			// Only admin connections of the main plant are checked.
			List<GwxConnectionModel> gwxes = Queries.GetGwxConnectionModels(realm).Where(x => (x.PlantUid == MainPlantUid && x.Admin)).ToList();
			try
			{
				// For IoT models SVS, STW and STL that have no matching system functions yet, two
				// placeholders are created. They are a config function with Idsf 1 and a
				// GatewaySetting function with Idsf 2 that carries a device-name state. For
				// example, uuid "abc" gives Uid values "1-abc" and "2-abc", and the state Uid
				// "abc-2-SFE_State_DeviceName".
				foreach (var gwx in gwxes.Where(x => (Gateway.IsIoT(x.Model))))
				{
					if (gwx.Model == "SVS")
					{
						List<SystemFunctionData> gwxSfDatas = Queries.GetVocalAssistantSfsByGatewayUid(realm, gwx.DeviceUUID).ToList();
						if (gwxSfDatas.Count == 0)
						{
							LogBroker.Instance.TraceDebug("Create MOCK for " + gwx.Model + " " + gwx.DeviceUUID + " " + gwx.DisplayName + " in plant " + MainPlantUid);
							SystemFunctionData sfConfig = new SystemFunctionData
							{
								Idsf = 1,
								Name = gwx.DisplayName,
								Sftype = "SF_VocalAssistant_Config",
								Sstype = "SS_VocalAssistant_Config",
								UuidGateway = gwx.DeviceUUID,
								Uid = "1-" + gwx.DeviceUUID
							};
							SystemFunctionData sfGateway = new SystemFunctionData
							{
								Idsf = 2,
								Name = "GatewaySetting",
								Sftype = "SF_GatewaySetting",
								Sstype = "SS_GatewaySetting",
								UuidGateway = gwx.DeviceUUID,
								Uid = "2-" + gwx.DeviceUUID,
								States = { new StateSFData
								{
									Idsf = 2,
									Uid = gwx.DeviceUUID + "-2-SFE_State_DeviceName",
									Sfetype = "SFE_State_DeviceName",
									Value = gwx.DisplayName,
									Enable = true
								} }
							};
							// Both are added with update set to true, so a repeat run overwrites
							// records with the same Uid instead of failing.
							realm.Write(() =>
							{
								realm.Add(sfConfig, true);
								realm.Add(sfGateway, true);
							});
						}
						gwxSfDatas.TryDispose();
					}
					else if (gwx.Model == "STW" || gwx.Model == "STL")
					{
						List<SystemFunctionData> gwxSfDatas = Queries.GetThermostatSfsByGatewayUid(realm, gwx.DeviceUUID).ToList();
						if (gwxSfDatas.Count == 0)
						{
							LogBroker.Instance.TraceDebug("Create MOCK for " + gwx.Model + " " + gwx.DeviceUUID + " " + gwx.DisplayName + " in plant " + MainPlantUid);
							SystemFunctionData sfConfig = new SystemFunctionData
							{
								Idsf = 1,
								Name = gwx.DisplayName,
								Sftype = "SF_Thermostat_Config",
								Sstype = "SS_Thermostat_Config",
								UuidGateway = gwx.DeviceUUID,
								Uid = "1-" + gwx.DeviceUUID
							};
							SystemFunctionData sfGateway = new SystemFunctionData
							{
								Idsf = 2,
								Name = "GatewaySetting",
								Sftype = "SF_GatewaySetting",
								Sstype = "SS_GatewaySetting",
								UuidGateway = gwx.DeviceUUID,
								Uid = "2-" + gwx.DeviceUUID,
								States = { new StateSFData
								{
									Idsf = 2,
									Uid = gwx.DeviceUUID + "-2-SFE_State_DeviceName",
									Sfetype = "SFE_State_DeviceName",
									Value = gwx.DisplayName,
									Enable = true
								} }
							};
							realm.Write(() =>
							{
								realm.Add(sfConfig, true);
								realm.Add(sfGateway, true);
							});
						}
						gwxSfDatas.TryDispose();
					}
				}
			}
			catch (Exception ex)
			{
				Utils.TraceException(ex);
			}
			finally
			{
				gwxes.TryDispose();
				realm.TryDispose();
			}
		}

		/// <summary>
		/// Replaces all stored users with the given one, so at most one User remains.
		/// </summary>
		public static void UpdateLastUser(User user)
		{
			LogBroker.Instance.TraceDebug("DataManager - UpdateLastUser started");
			LogBroker.Instance.TraceDebug("DataManager - Get Realm instance");
			Realm realm = ByMeRealmProvider.GetRealm();
			try
			{
				if (realm != null)
				{
					LogBroker.Instance.TraceDebug("DataManager - VALID Realm instance");
				}
				else
				{
					LogBroker.Instance.TraceDebug("DataManager - INVALID Realm instance");
				}

				LogBroker.Instance.TraceDebug("DataManager - Start write user to Reaml");
				realm.Write(() =>
				{
					// An exception inside the lambda is caught here, so Write still commits
					// whatever steps succeeded. For example, the users may be removed without the
					// new one being added.
					try
					{
						LogBroker.Instance.TraceDebug("DataManager - I'm into the try/catch");
						realm.RemoveAll<User>();
						LogBroker.Instance.TraceDebug("DataManager - All users removed from Realm");
						realm.Add(user, true);
						LogBroker.Instance.TraceDebug("DataManager - New user added to Realm");
					}
					catch (Exception ex)
					{
						LogBroker.Instance.TraceDebug("DataManager - OOPS !!! there is an exception");
						Utils.TraceException(ex);
					}
				});

				LogBroker.Instance.TraceDebug("DataManager - Realm write successfully completed");
			}
			catch (Exception ex)
			{
				Utils.TraceException(ex);
			}
			finally
			{
				realm.TryDispose();
				LogBroker.Instance.TraceDebug("DataManager - Realm disposed correctly");
			}
		}

		/// <summary>
		/// Clears every stored User in a single write.
		/// </summary>
		public static void RemoveLastUser()
		{
			Realms.Realm realm = ByMeRealmProvider.GetRealm();
			try
			{
				realm.Write(() =>
				{
					realm.RemoveAll<User>();
				});
			}
			catch (Exception ex)
			{
				Utils.TraceException(ex);
			}
			finally
			{
				realm.TryDispose();
			}
		}

		/// <summary>
		/// The new Idsf is the smallest positive number not used by another video entryphone
		/// function (digital camera, plate, TVCC...). For example, ids {1, 2, 4} give 3, and none
		/// gives 1. Idsf is their primary key, so a shared id would overwrite the stored function.
		/// </summary>
		public void SaveDigitalCamera(string cameraName, string cameraAddress, int? idAmbient)
		{
			int newId = 0;
			List<int> cameraIds = new List<int>();
			Realms.Realm realm = ByMeRealmProvider.GetRealm();
			// Ids are collected from all video entryphone functions, not only digital cameras, so
			// the new id collides with none of them.
			List<SfDataVideoEntryphone> cameraList = Queries.GetAllVideoentryphone(realm)
															.ToList();
			try
			{
				foreach (SfDataVideoEntryphone camera in cameraList)
				{
					cameraIds.Add(camera.Idsf);
				}

				bool cycle = false;
				while (!cycle)
				{
					// newId starts at 0 and is incremented before the first check, so the smallest
					// id it can produce is 1.
					newId += 1;
					if (!cameraIds.Contains(newId))
					{
						cycle = true;
					}
				}

				SfDataVideoEntryphone newCamera = new SfDataVideoEntryphone
				{
					Idsf = newId,
					Name = cameraName,
					IdAmbient = idAmbient,
					Address = cameraAddress,
					Sftype = "SF_Digital_Camera",
					PlantUid = MainPlantUid
				};
				// The camera count is updated in the same transaction as the insert, so the count
				// matches the stored cameras.
				realm.Write(() =>
				{
					realm.Add(newCamera, true);
					UpdateCameraCountInWriteTransaction(realm);
				});
			}
			catch (Exception ex)
			{
				Utils.TraceException(ex);
			}
			finally
			{
				cameraList.TryDispose();
				realm.TryDispose();
			}
		}

		/// <summary>
		/// Sets the camera's ambient. Digital cameras keep it in IdAmbient and other entryphone
		/// functions in IdAmbientUser. Omitting idAmbient stores null. An unknown idSf does
		/// nothing.
		/// </summary>
		public void UpdateAmbient(int idSf, int? idAmbient = default(int?))
		{
			Realms.Realm realm = ByMeRealmProvider.GetRealm();
			try
			{
				realm.Write(() =>
				{
					// This takes the first video entryphone with this Idsf, whatever its type.
					SfDataVideoEntryphone camera = Queries.GetAllVideoentryphone(realm).FirstOrDefault(c => c.Idsf == idSf);
					if (camera != null)
					{
						if (camera.Sftype == "SF_Digital_Camera")
						{
							camera.IdAmbient = idAmbient;
						}
						else
						{
							camera.IdAmbientUser = idAmbient;
						}
					}
				});
			}
			catch (Exception ex)
			{
				Utils.TraceException(ex);
			}
			finally
			{
				realm.TryDispose();
			}
		}

		/// <summary>
		/// Renames and readdresses a camera only when it is a digital camera with this Idsf. Any
		/// other id is a no-op.
		/// </summary>
		public void UpdateDigitalCamera(int idSfCamera, string cameraName, string cameraAddress)
		{
			Realms.Realm realm = ByMeRealmProvider.GetRealm();
			try
			{
				realm.Write(() =>
				{
					SfDataVideoEntryphone digitalCamera = Queries.GetAllVideoentryphone(realm)
																.FirstOrDefault(c => ((c.Sftype == "SF_Digital_Camera") && (c.Idsf == idSfCamera)));
					if (digitalCamera != null)
					{
						digitalCamera.Name = cameraName;
						digitalCamera.Address = cameraAddress;
					}
				});
			}
			catch (Exception ex)
			{
				Utils.TraceException(ex);
			}
			finally
			{
				realm.TryDispose();
			}
		}

		/// <summary>
		/// Returns the digital camera or TVCC with this Idsf, or null if there is none.
		/// </summary>
		public SfDataVideoEntryphone GetDigitalCameras(int idSF)
		{
			Realms.Realm realm = ByMeRealmProvider.GetRealm();
			SfDataVideoEntryphone cameraToShot = Queries.GetAllVideoentryphone(realm)
														.FirstOrDefault(c => (((c.Sftype == "SF_Digital_Camera")
														|| (c.Sftype == "SF_Tvcc"))
														&& (c.Idsf == idSF)));
			// Freezing gives a read-only copy that stays readable after the live realm below is
			// disposed.
			cameraToShot = cameraToShot?.Freeze();
			realm.TryDispose();
			return cameraToShot;
		}
	}
}
