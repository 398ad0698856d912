/*
 * Brings a gateway connection (BSP) into service after attach and takes it down again.
 * ConnectFromAttach discovers and registers system functions, doing a per-category discovery when
 * the plant hash changed and an alarm-only discovery when it did not. ConnectFromAttachByAlarmOnly
 * moves the gateway from connecting to connected in ConnectionSetupService and clears its stored
 * expire reasons. It then starts keep-alive, status receivers and the plant hash, plus SIP setup
 * for two server types; if the move fails it disconnects. Stop records why the connection ended in
 * the same ConnectionSetupService storage before disconnecting.
 */
using System;
using System.Collections.Generic;
using System.Xml.Linq;
using System.Linq;
using System.Threading.Tasks;
using Comm;
using Comm.Model;
using static Comm.Model.Gateway;
using Xamarin.Forms.Internals;
using Comm.Log;
using ByMeLib.DataModel;
using Comm.IPConnector.Response;
using Comm.IPConnector;
using System.Collections.Immutable;
using Realms;
using System.Reactive.Linq;

namespace ByMeLib.Connections
{
	public sealed partial class IpcClient : IDisposable
	{
		public async Task<(string duid, string token)> ConnectFromAttach(bool deleteSfs, string token)
		{
			var newPlantHash = _byMeTypes.GetPlantHash(BypassLogin, true);

			var realm = Realm.GetInstance(_byMeRealmConfiguration.CommRealmConfiguration);

			// Full discovery runs when deleteSfs is set or the new hash is null or differs from
			// BSP.PlantHash; only an equal, non-null hash takes the alarm-only branch.
			if (deleteSfs || (newPlantHash?.Equals(BSP.PlantHash) != true))
			{
				// A null hash still reaches the full branch but without forcing: deleteSfs false
				// and newPlantHash null gives forceSfDiscovery false.
				var forceSfDiscovery = deleteSfs || (newPlantHash != null && !newPlantHash.Equals(BSP.PlantHash));

				// Categories are discovered and registered one after another; a response that is
				// null or has no system functions is not registered.
				foreach (var category in permissionCategories.Except(ExcludedCategories))
				{
					var systemFunctionsDiscoveryResponse = await BSP.SfDiscovery(BSP.EndPointType, category, forceSfDiscovery);

					if (DiscoveryHasSystemFunctions(systemFunctionsDiscoveryResponse))
						await BSP.Register(systemFunctionsDiscoveryResponse);
				}
			}
			else
			{
				var systemFunctionsDiscoveryResponse = await BSP.ByAlarmSfDiscovery(BSP.EndPointType, true);

				if (DiscoveryHasSystemFunctions(systemFunctionsDiscoveryResponse))
					await BSP.Register(systemFunctionsDiscoveryResponse);
			}

			// The caller's token is passed back unchanged, paired with the gateway's Duid.
			return (BSP.Duid, token);
		}

		/// <summary>
		/// Declared async void, so callers cannot await the SIP registration and cloud subscription
		/// that complete after its first await.
		/// </summary>
		public async void ConnectFromAttachByAlarmOnly(string newPlantHash)
		{
			LogBroker.Instance.TraceDebug(

			#region Tracing Information
				"Stream subscription called for " + BSP.Duid
			#endregion

			);
			var addedToConnectedGateway = ConnectionSetupService.Instance.AddToConnectedGateway(BSP);

			LogBroker.Instance.TraceDebug(
			#region Tracing Information
			$"{BSP.Duid} addedToConnectedGateway = {addedToConnectedGateway}"
			#endregion
			);

			if (addedToConnectedGateway)
			{
				ConnectionSetupService.Instance.RemoveFromConnectingGateway(BSP.Duid);

				// Matches are copied with ToList first, so entries are not removed from
				// ExpireReasonStorage while it is being enumerated.
				ConnectionSetupService.Instance.ExpireReasonStorage
						.Where(gateway => gateway.Gateway == BSP.Duid)
						.ToList()
						.ForEach(item =>
						{
							ConnectionSetupService.Instance.ExpireReasonStorage.Remove(item);
							LogBroker.Instance.TraceDebug(
							#region Tracing Information
								$"ExpireStorage: reason = {item.Reason} for {item.Gateway} managed"
							#endregion
							);
						});

				LogBroker.Instance.TraceDebug(
				#region Tracing Information
					"KeepAlive for " + BSP.Duid
				#endregion
				);
				BSP.SendKeepAlive();

				LogBroker.Instance.TraceDebug(
				#region Tracing Information
					"Changestatus for " + BSP.Duid
				#endregion
				);
				BSP.RegisterChangeStatusReceiver();

				LogBroker.Instance.TraceDebug(
				#region Tracing Information
					"Expire for " + BSP.Duid
				#endregion
				);
				BSP.RegisterExpireStatusReceiver();

				LogBroker.Instance.TraceDebug(
				#region Tracing Information
					"Set hash plant " + newPlantHash + " for " + BSP.Duid
				#endregion
				);
				BSP.SetPlantHash(newPlantHash);

				// Both server types drop existing VGIP hooks; only MyHomeServerOpen adds a fresh
				// hooks object that reports completion to BSP.Hooks_OnHooksDone.
				if (BSP.EndPointType == GatewayTypes.MyHomeServer1 || BSP.EndPointType == GatewayTypes.MyHomeServerOpen)
				{
					BSP.ClearVgipHooks();

					if (BSP.EndPointType == GatewayTypes.MyHomeServerOpen)
					{
						VgipRegistrationHooks vgipHooks = new VgipRegistrationHooks();
						BSP._hooks.Add(vgipHooks);

						vgipHooks.HooksDone += BSP.Hooks_OnHooksDone;
					}

					LogBroker.Instance.TraceDebug(
					#region Tracing Information
						"ONREGISTRATION - Register sip after connection"
					#endregion
					);
					// SIP registration is awaited before the switch manager is initialised and the
					// cloud state subscription starts.
					await BSP.SipRegisterByConnectionType().ConfigureAwait(true);
					BSP.InitSipRegisterSwitchManager();

					await BSP.SubscribeToCloudState().ConfigureAwait(true);
				}
			}
			else
			{
				LogBroker.Instance.TraceDebug(
				#region Tracing Information
					"ReuseConnection and addedToConnectedGateway are false for " + BSP.Duid
				#endregion
				);
				BSP.ManagedDisconnect();
			}
		}

		/// <summary>
		/// Deletes every passed entry from the Realm inside one write transaction, then saves each
		/// non-empty list; only the video entryphone save is awaited.
		/// </summary>
		private async Task ManagedSplitSystemFunctions(List<SfDataVideoEntryphone> systemFunctionsLl, List<SystemFunctionData> systemFunctionsS,
			List<SystemFunctionData> systemFunctionsA, List<SystemFunctionData> systemFunctionsL)
		{
			#region Remove old data

			var realm = Realm.GetInstance(_byMeRealmConfiguration.CommRealmConfiguration);
			realm.Write(() =>
			{
				foreach (var ll in systemFunctionsLl)
				{
					ll.RemoveFromDb(realm);
				}

				foreach (var s in systemFunctionsS)
				{
					s.RemoveFromDb(realm);
				}

				foreach (var a in systemFunctionsA)
				{
					a.RemoveFromDb(realm);
				}

				foreach (var l in systemFunctionsL)
				{
					l.RemoveFromDb(realm);
				}
			});

			#endregion

			#region Save new systems function in db

			if (systemFunctionsLl.Count != 0)
				await SfDataVideoEntryphoneService.Instance.SaveDataList(systemFunctionsLl);

			if (systemFunctionsS.Count != 0)
				SystemFunctionDataService.Instance.SaveDataList(systemFunctionsS);

			if (systemFunctionsA.Count != 0)
				SystemFunctionDataService.Instance.SaveDataList(systemFunctionsA);

			if (systemFunctionsL.Count != 0)
				SystemFunctionDataService.Instance.SaveDataList(systemFunctionsL);

			#endregion
		}

		public async Task Stop(int? reason = null, bool needForceOff = false)
		{
			// A forced stop stamps the disconnect time, emits the SSDP connection fault signal,
			// and marks an attach error if the gateway is still connecting.
			if (needForceOff)
			{
				BSP.HandleGatewayDisconnectedTracker.LastHandleGatewayDisconnectedDateTimeUtc = DateTime.UtcNow;

				LogBroker.Instance.TraceDebug(
				#region Tracing Information\
					"1 - CONNECTION SSDP - forceOffState"
				#endregion
				);

				_byMeNotificationService.NotificationSignals.OnNext(ByMeNotificationSignals.ConnectionFaultSSDP);
					
				if (ConnectionSetupService.Instance.IsGatewayInConnectingStatus(BSP.Duid).Value)
					BSP.ChangestatusDuringAttachError("Connection_Offline");

					LogBroker.Instance.TraceDebug(
					#region Tracing Information\
						"2 - CONNECTION SSDP -  startAttachError"
					#endregion
					);
				}

			LogBroker.Instance.TraceDebug(
			#region Tracing Information
				"Stop connection " + BSP.Duid + " for reason: " + reason
			#endregion
			);

			// An explicit reason updates the stopping-reason storage; otherwise an Unknown entry
			// is appended to the expire storage, which ConnectFromAttachByAlarmOnly clears for
			// this Duid on the next successful connect.
			if (reason.HasValue)
			{
				ConnectionSetupService.Instance.UpdateStoppingReasonStorage(BSP.Duid, reason.Value);
			}
			else
			{
				ConnectionSetupService.Instance.ExpireReasonStorage.Add((BSP.Duid, (int)GatewayExpitationReason.Unknown));
			}

			BSP.ManagedDisconnect();
		}

		public bool IsConnected()
		{
			// An unknown (null) connection state counts as disconnected.
			return BSP.IsConnected() ?? false;
		}

		private static bool DiscoveryHasSystemFunctions(SFDiscoveryResponse discoveryResponse)
		{
			// False for a null response or zero system functions, which makes the callers skip
			// Register.
			return discoveryResponse != null && discoveryResponse.SystemFunctions.Count != 0;
		}
	}
}
