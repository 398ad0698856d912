/*
 * Shows one toggle row per entry of NotificationLed.NotificationEventDictionary, each with a
 * localized title and a right button whose state is read from Preferences under the event's name.
 * Toggling that button writes the new state to Preferences and to the first matching notification
 * LED record in the realm database, then calls LedNotificationManager.Instance.ActivateLed. The
 * list source is filled once in the constructor, and Dispose only unhooks the tap handler.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using static ByMeLib.Constants;
using ByMeLib.Database;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Helper;
using ByMeLib.LedNotification;
using Comm.Common;
using Syncfusion.DataSource.Extensions;
using Widgets.ByMeListWidget;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.NotificationLedRow;
using Xamarin.Essentials;
using Xamarin.Forms;
using Resx = ByMeLib.Resx;
namespace Widgets.CommonLandscapeView.OpzioniNotifiche
{
    public sealed class NotificationsList:ByMeContentView
    {
        private ByMeList _notificationsList;
        private ObservableCollection<RowModel> _notificationsListSource;

        public NotificationsList()
        {
            CreateNotificationsList();
        }
        
        private void CreateNotificationsList()
        {
            _notificationsListSource = new ObservableCollection<RowModel>();

            _notificationsList = new ByMeList
            {
                ItemsSource = _notificationsListSource,
            };

            _notificationsList.IconTapped += List_IconTapped;
            
            // Row order follows the dictionary's enumeration order.
            NotificationLed.NotificationEventDictionary.ForEach(entry =>
            {
                
                var (title, description, isEnable) = GetText(entry.Key);

                _notificationsListSource.Add(new NotificationLedRowModel
                {
                    MainText = new List<(string, Color)>
                    {
                        (title, Color.White),
                    },
                    Description = new List<(string, Color)>
                    {
                        (description, UIHelper.LightGray),
                    },
                    NotificationEvent = entry.Key,
                    IsRightButtonActive = isEnable,
                });

                // Queued once per entry and each assigns the same list, so with an empty
                // dictionary Content is never set.
                MainThread.BeginInvokeOnMainThread(() => Content = _notificationsList);
            });
        }
        
        /// <summary>
        /// Events not in the switch get an empty title, and the description is returned as
        /// initialized. isEnable reads the preference keyed by the enum name, e.g.
        /// NotificationEvent.Alarm uses key "Alarm", and is false when nothing was stored.
        /// </summary>
        private (string title, string? description, Boolean isEnable) GetText(NotificationLed.NotificationEvent notificationEvent)
        {
            var title = string.Empty;
            var description = string.Empty;
            
            switch (notificationEvent)
            {
                case NotificationLed.NotificationEvent.Alarm:
                    title = Resx.AppResources.AlarmNotificationRowTitle;
                    break;
                case NotificationLed.NotificationEvent.AreaMemoryAlarm:
                    title = Resx.AppResources.AreaMemoryAlarmNotificationRowTitle;
                    break;
                case NotificationLed.NotificationEvent.DeviceTamperAlarm:
                    title = Resx.AppResources.DeviceTamperAlarmNotificationRowTitle;
                    break;
                case NotificationLed.NotificationEvent.DeviceTamperMemoryAlarm:
                    title = Resx.AppResources.DeviceTamperMemoryAlarmNotificationTitle;
                    break;
                case NotificationLed.NotificationEvent.EnergyLoad:
                    title = Resx.AppResources.EnergyLoadNotificationRowTitle;
                    break;
                case NotificationLed.NotificationEvent.NewMissedCall:
                    title = Resx.AppResources.NewMissedCallNotificationRowTitle;
                    break;
                case NotificationLed.NotificationEvent.NewTextMessage:
                    title = Resx.AppResources.NewTextMessageNotificationRowTitle;
                    break;
                case NotificationLed.NotificationEvent.NewVideoMessage:
                    title = Resx.AppResources.NewVideoMessageNotificationRowTitle;
                    break;
                case NotificationLed.NotificationEvent.SDOutOfMemory:
                    title = Resx.AppResources.SDOutOfMemoryNotificationRowTitle;
                    break;
                case NotificationLed.NotificationEvent.TechnicalAlarm:
                    title = Resx.AppResources.TechnicalMemoryAlarmNotificationRowTitle;
                    break;
                case NotificationLed.NotificationEvent.ZoneMaskAlarm:
                    title = Resx.AppResources.ZoneMaskAlarmNotificationRowTitle;
                    break;
                case NotificationLed.NotificationEvent.ZoneTamperAlarm:
                    title = Resx.AppResources.ZoneTamperAlarmNotificationRowTitle;
                    break;
            }


            var isEnable = Preferences.Get(notificationEvent.ToString(), false);

            return (title, description, isEnable);
        }

        /// <summary>
        /// Reacts only to the right button of a notification LED row; other rows and buttons are
        /// ignored.
        /// </summary>
        private void List_IconTapped(object sender, ByMeRowIconTapped e)
        {
            if (e is NotificationLedRowIconTapped item && e.Id == RowButton.RightButton)
            {
                var value = string.Empty;
                // The preference is written before the database, so it keeps the new state even if
                // the realm update below throws.
                Preferences.Set(item.NotificationEvent.ToString(), item.IsActive);

                
                var realm = ByMeRealmProvider.GetRealm();
                try
                {
                    // The dictionary value is matched against either SfeType or NotificationId; if
                    // the event is missing, TryGetValue leaves value null. Only the first matching
                    // record is updated, and no match changes nothing.
                    NotificationLed.NotificationEventDictionary.TryGetValue(item.NotificationEvent, out value);
                    var notificationElementList = realm.GetNotificationLeds().FirstOrDefault(
                        s => s.SfeType == value || s.NotificationId == value);
                    if (notificationElementList != null)
                        realm.Write(() => { return notificationElementList.IsEnable = item.IsActive; } );
                }
                catch (Exception ex)
                {
                    // Errors are logged and swallowed, so ActivateLed below still runs.
                    Utils.TraceException(ex, true);
                }
                finally
                {
                    // Runs in finally so the realm is released on both the success and the error
                    // path.
                    realm.TryDispose();
                }
               
                LedNotificationManager.Instance.ActivateLed();
            }

        }
        
        
        /// <summary>
        /// Unhooks the tap handler attached in CreateNotificationsList.
        /// </summary>
        public override void Dispose()
        {
            _notificationsList.IconTapped -= List_IconTapped;
        }
    }
}
