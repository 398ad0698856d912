/*
 * Keeps a persisted queue of LED notifications in Realm and drives the device LED from it.
 * UpdateSfNotification and UpdateEventNotification route each incoming state or gateway event to a
 * handler that adds or removes a queue record. Every update then calls ActivateLed, which reads
 * the enabled records and lights the LED through the ILedNotification dependency service. The
 * static LastPrioritySet remembers what is shown so that an unchanged priority does not re-drive
 * the LED. Each method opens and disposes its own Realm instance rather than sharing one.
 */
using Comm.Log;
using ByMeLib.DataModel;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Interfaces;
using Realms;
using System;
using System.Collections.Generic;
using System.Linq;
using static ByMeLib.Constants.NotificationLed;
using Xamarin.Essentials;
using Xamarin.Forms;
using comm = Comm.Common.Utils;
using Swordfish.NET.General;

namespace ByMeLib.LedNotification
{
	/// <summary>
	/// Class managing the led queue notification
	/// </summary>
	public sealed class LedNotificationManager
	{

		private static LedNotificationManager _instance;
		private static readonly object Padlock = new object();

		/// <summary>
		/// Lazily created singleton using double-checked locking: the outer null test skips the
		/// lock once the instance exists, and the inner test stops two threads that both passed the
		/// outer test from creating two instances.
		/// </summary>
		public static LedNotificationManager Instance
		{
			get
			{
				if (_instance == null)
				{
					lock (Padlock)
					{
						if (_instance == null)
						{
							_instance = new LedNotificationManager();
						}
					}
				}
				return _instance;
			}
		}


		/// <summary>
		/// Private constructor, so Instance is the only way to get the manager.
		/// </summary>
		LedNotificationManager()
		{
		}

		public static readonly string TAG = "LED_NOTIFICATION: ";

		/// <summary>
		/// Last priority set for event (100 = lowest)
		/// </summary>
		public static int LastPrioritySet { get; set; } = 100;

		/// <summary>
		/// Seldatix events list
		/// </summary>
		public static readonly List<string> SeldatixStateList = new List<string> { "SFE_State_AreaAlarm", "SFE_State_AreaAlarmMemory", "SFE_State_ZoneMask", "SFE_State_ZoneTamper", "SFE_State_DeviceTamperAlarm", "SFE_State_DeviceTamperAlarmMemory" };

		/// <summary>
		/// Gateway event list
		/// </summary>
		public static readonly List<string> EventList = new List<string> { "New_Text_Message", "New_Video_Message", "New_Missed_Call", "SD_Out_Of_Memory", "SFE_State_Load" };

		/// <summary>
		/// Update object SFE
		/// </summary>
		/// <param name="uidSfData"></param>
		/// <param name="sfeType"></param>
		/// <param name="value"></param>
		/// <param name="isSf"></param>
		public void UpdateSfNotification(string uidSfData, string sfeType, string value, bool isSf = true)
		{
			// An empty id skips the queue update, but the LED is still refreshed below.
			if (!string.IsNullOrEmpty(uidSfData))
			{
				LogBroker.Instance.TraceDebug(TAG + "updating notification queue: uidSfData(" + uidSfData + ") sfeType(" + sfeType + ") value(" + value + ")");
				Realm realm = ByMeRealmProvider.GetRealm();
				try
				{
					NotificationLedData notification = Queries.GetNotificationLedById(realm, uidSfData);
					// Seldatix states take precedence over the alarm state. The event branch
					// applies only when isSf is false and the id itself is a gateway event name,
					// as passed by UpdateEventNotification. Any other type leaves the queue
					// unchanged.
					if (SeldatixStateList.Contains(sfeType))
					{
						ManageSeldatixNotification(uidSfData, sfeType, value, notification);
					}
					else if (sfeType.Equals("SFE_State_Alarm"))
					{
						ManageAlarmNotification(uidSfData, sfeType, value, notification);
					}
					else if (isSf == false && EventList.Contains(uidSfData))
					{
						ManageEventNotification(uidSfData, value, notification);
					}
				}
				catch
				{
				}
				finally
				{
					realm.TryDispose();
				}
			}
			// Runs whether or not the queue changed or an exception was swallowed above.
			ActivateLed();
		}
		
		/// <summary>
		/// Manage gateway event notification
		/// </summary>
		/// <param name="uidSfData"></param>
		/// <param name="value"></param>
		/// <param name="notification"></param>
		void ManageEventNotification(string uidSfData, string value, NotificationLedData notification)
		{
			if (notification != null)
			{
				// The value is compared case-insensitively with "True"/"False", so "false" removes
				// a stored record. A "true" that arrives while a record already exists does
				// nothing, and neither does any other text.
				if (value.Equals(false.ToString(), StringComparison.OrdinalIgnoreCase))
				{
					RemoveNotification(notification.NotificationId);
				}
			}
			else
			{
				if (value.Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
				{
					AddNotification(new NotificationLedData(uidSfData, value));
				}
			}
		}

		/// <summary>
		/// Manage alarm state notification
		/// </summary>
		/// <param name="uidSfData"></param>
		/// <param name="sfeType"></param>
		/// <param name="value"></param>
		/// <param name="notification"></param>
		void ManageAlarmNotification(string uidSfData, string sfeType, string value, NotificationLedData notification)
		{
			if (notification != null)
			{
				// Only "No alarm" clears a stored alarm and only "Alarm" adds one; other values
				// leave the queue unchanged.
				if (value.Equals("No alarm", StringComparison.OrdinalIgnoreCase))
				{
					RemoveNotification(notification.NotificationId);
				}
			}
			else
			{
				if (value.Equals("Alarm", StringComparison.OrdinalIgnoreCase))
				{
					AddNotification(new NotificationLedData(uidSfData, sfeType, value));
				}
			}
		}

		/// <summary>
		/// Manage Seldatix notification
		/// </summary>
		/// <param name="uidSfData"></param>
		/// <param name="sfeType"></param>
		/// <param name="value"></param>
		/// <param name="notification"></param>
		void ManageSeldatixNotification(string uidSfData, string sfeType, string value, NotificationLedData notification)
		{
			if (notification != null)
			{
				if (value.Equals(false.ToString(), StringComparison.OrdinalIgnoreCase))
				{
					RemoveNotification(notification.NotificationId);
				}
			}
			else
			{
				if (value.Equals(true.ToString(), StringComparison.OrdinalIgnoreCase))
				{
					AddNotification(new NotificationLedData(uidSfData, sfeType, value));
				}
			}
		}

		/// <summary>
		/// Update event notification
		/// </summary>
		/// <param name="eventType"></param>
		/// <param name="value"></param>
		public void UpdateEventNotification(string eventType, string value)
		{
			// The event type serves as the record id and the state type is empty, so routing
			// depends on the EventList branch.
			UpdateSfNotification(eventType, "", value, false);
		}



		/// <summary>
		/// Activate the Led with the first enabled notification
		/// </summary>
		public void ActivateLed()
		{
			Realm realm = ByMeRealmProvider.GetRealm();
			try
			{
				List<NotificationLedData> notificationList = Queries.GetNotificationLeds(realm).Where(n => n.IsEnable).ToList();
				if (notificationList.Count > 0)
				{
					NotificationLedData notification = notificationList.FirstOrDefault();
					// The LED is re-driven only when the first enabled record's priority differs
					// from the last one shown. Example: if LastPrioritySet is 3 and the first
					// record still has priority 3, nothing is sent.
					if (notification != null && notification.Priority != LastPrioritySet)
					{
						DependencyService.Get<ILedNotification>().ActivateLed(notification.Color, notification.MsON, notification.MsOFF);
						LastPrioritySet = notification.Priority;
					}
				}
				else
				{
					// With no enabled records the LED is cleared and the priority is reset to the
					// 100 sentinel.
					DependencyService.Get<ILedNotification>().ClearLed();
					LastPrioritySet = 100;
				}
				notificationList.TryDispose();

			}
			catch (Exception e)
			{
				comm.TraceException(e);
			}
			finally
			{
				realm.TryDispose();
			}
		}

		void AddNotification(NotificationLedData notificationLedData)
		{
			Realm realm = ByMeRealmProvider.GetRealm();
			try
			{
				// The second argument makes this an upsert, so a record whose id already exists is
				// replaced rather than duplicated.
				realm.Write(() => realm.Add(notificationLedData, true));
				LogBroker.Instance.TraceDebug(TAG + "notification added to queue");
			}
			catch (Exception e)
			{
				comm.TraceException(e);
			}
			finally
			{
				realm.TryDispose();
			}
		}

		void RemoveNotification(string notificationId)
		{
			Realm realm = ByMeRealmProvider.GetRealm();
			try
			{
				// The record is looked up again by id in this method's own Realm instance instead
				// of using the caller's object, because the removal is written through this
				// instance.
				NotificationLedData notification = realm.Find<NotificationLedData>(notificationId);
				if (notification != null)
				{
					realm.Write(() =>
					realm.Remove(notification));
					LogBroker.Instance.TraceDebug(TAG + "notification removed to queue");
				}
			}
			catch (Exception e)
			{
				comm.TraceException(e);
			}
			finally
			{
				realm.TryDispose();
			}
		}

		public void RemoveAllNotifications()
		{
			Realm realm = ByMeRealmProvider.GetRealm();
			try
			{
				realm.Write(() =>
				{
					realm.RemoveAll<NotificationLedData>();
				}
				);
			}
			catch (Exception e)
			{
				comm.TraceException(e);
			}
			finally
			{
				realm.TryDispose();
			}
			DependencyService.Get<ILedNotification>().ClearLed();
			// Resetting the priority makes the next ActivateLed send whatever record is first,
			// even one that was shown before.
			LastPrioritySet = 100;
		}

		public void ResetLedNotificationPreferences()
		{
			// Removes the stored preference for each key of the event dictionary, using the key's
			// string form.
			Constants.NotificationLed.NotificationEventDictionary.ForEach(entry =>
			{
				Preferences.Remove(entry.Key.ToString());
			});
		}

		public void DisableLedNotification(GatewayGroupModels gwModel)
		{
			Realm realm = ByMeRealmProvider.GetRealm();
			try
			{
				// State records are matched to a gateway group through their SfeType and event
				// records through their NotificationId. A key missing from the dictionary throws,
				// and the catch below logs it. If that happens while the lists are built, nothing
				// is removed.
				List<NotificationLedData> list = realm.All<NotificationLedData>().ToList().Where(gw => !EventList.Contains(gw.NotificationId) && NotificationGatewayDictionary[gw.SfeType] == gwModel).ToList();
				List<NotificationLedData> listEvents = realm.All<NotificationLedData>().ToList().Where(gw => EventList.Contains(gw.NotificationId) && NotificationGatewayDictionary[gw.NotificationId] == gwModel).ToList();

				// Each record is found again and removed in its own write transaction.
				foreach (NotificationLedData notification in list.Concat(listEvents))
				{
					NotificationLedData data = realm.Find<NotificationLedData>(notification.NotificationId);
					realm.Write(() =>
					realm.Remove(data));
				}
				list.TryDispose();
				listEvents.TryDispose();
			}
			catch (Exception ex)
			{
				LogBroker.Instance.TraceDebug(ex.Message);
			}
			finally
			{
				realm.TryDispose();
			}
			// Refreshes the LED after the removals, including when the catch was hit.
			Instance.ActivateLed();
		}
	}
}
