/*
 * Handles clicks on alarm-category items by opening the alarm notifications page. A PIN is asked
 * for first when no navigation stack entry has a devices or alarm item selected. When such an
 * entry exists, alarm logs are downloaded with the stored access code and a notifications page is
 * pushed without the downloaded results. Otherwise a PIN keyboard is pushed; its OK click
 * downloads with the typed PIN and, on success, stores that PIN, pushes a page with the results
 * and removes the keyboard. Bottom bar button flags are cleared and restored around these steps.
 */
using Comm.IPConnector;
using Comm.IPConnector.Response;
using Comm.Log;
using ByMeLib.DataModel;
using ByMeLib.NavigationManager;
using Widgets.CommonLandscapeView.Cameras.ByAlarm.PinKeyboard.View;
using Widgets.CommonLandscapeView.Notifications;
using Widgets.BottomNavigation;
using Widgets.PopUps;
using System;
using System.Windows.Input;
using ByMeLib.ExtensionsAndUtils;
using Xamarin.Forms;
using ByMeLib.Resx;
using System.Collections.Generic;
using System.Reactive.Linq;
using System.Linq;
using static ByMeLib.Constants;
using Comm.Common;
using Xamarin.Essentials;
using ByMeLib;

namespace Widgets.Common.CommonBehaviour
{
    public class AlarmNotificationBehaviour : IBehavior
    {
        /// <summary>
        /// Command taken from the last click and run just before a notifications page is pushed; it
        /// stays null when the args or their command are null.
        /// </summary>
        ICommand _command;
        /// <summary>
        /// Keyboard currently shown. Each PIN request replaces it, and every handler below acts on
        /// the latest instance.
        /// </summary>
        ByAlarmPinKeyboard _pinWidget;

        public event EventHandler RemoveElementEvent;
        public event EventHandler AddElementEvent;

        /// <summary>
        /// The clicked model must be an IPlantObject, or the direct cast throws.
        /// </summary>
        public bool CanDoAction(EventArgsItemClicked args)
        {
            return ((IPlantObject)args.ClickedItem.Model).Category == ItemsCategory.ELEMENT_ALARM;
        }

        public void DoAction(EventArgsItemClicked args)
        {
            _command = args?.Command;

            // Null selected items give a null category through ?. and do not match. If no entry
            // has DEVICES or BY_ALARM selected, LastOrDefault returns null and a PIN is required.
            if (ByMeLib.NavigationManager.NavigationManager.Instance.Stack.LastOrDefault(tk => ((IPlantObject)tk.SelectedItem)?.Category == ItemsCategory.DEVICES
                                                                                    || ((IPlantObject)tk.SelectedItem)?.Category == ItemsCategory.BY_ALARM) == null)
            {
                ShowPinRequest();
            }
            else
            {
                LogBroker.Instance.TraceInfo($"AlarmNotificationBehaviour: PRE  - IsAlarmNotificationButtonAvailable={BottomNavigationBar.IsAlarmNotificationButtonAvailable} " +
                            $"| IsSystemNotificationButtonAvailable={BottomNavigationBar.IsSystemNotificationButtonAvailable} ");
                // The system button stays unavailable during the download. Each branch of
                // CheckPermissionForNotifications (success, error response and observable error)
                // sets it back to true.
                BottomNavigationBar.IsSystemNotificationButtonAvailable = false;
                BottomNavigationBar.IsAlarmPendingNotification = false;
                CheckPermissionForNotifications();
                LogBroker.Instance.TraceInfo($"AlarmNotificationBehaviour: POST  - IsAlarmNotificationButtonAvailable={BottomNavigationBar.IsAlarmNotificationButtonAvailable} " +
                            $"| IsSystemNotificationButtonAvailable={BottomNavigationBar.IsSystemNotificationButtonAvailable} ");
            }
        }

        private void CheckPermissionForNotifications()
        {
            // Same five log sources as the list in OnPinOkClicked.
            List<string> sourceList = new List<string>
            {
                "byalarm_alarm",
                "byalarm_fault",
                "byalarm_maintenance",
                "byalarm_operation",
                "byalarm_tamper"
            };
            // Holds the PIN saved after an accepted entry. A rejected PIN or a failed download
            // clears it to empty.
            string pin = DataManager.Instance.AccessCodeByAlarm;
            Widgets.CommonLandscapeView.Notifications.NotificationsTemplatePage.Download(Widgets.HeaderFilter.Filter.FilterAlarm, sourceList, pin,false)
                .Subscribe(logResponse =>
                {
                    if (!logResponse.IsError())
                    {
                        // Page creation and navigation are posted to the main thread from the
                        // subscription callback.
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            _command?.Execute(null);
                            // Unlike the PIN path, the page gets no downloaded result or source,
                            // only the flag set to true.
                            NotificationsByAlarmPage notificationsByAlarm = new NotificationsByAlarmPage(null, true, null);
                            await Application.Current.MainPage.Navigation.TryPushAsync(notificationsByAlarm).ConfigureAwait(true);
                            // The button is re-enabled only once the push has been awaited.
                            BottomNavigationBar.IsSystemNotificationButtonAvailable = true;
                        });
                    }
                    else
                    {
                        BottomNavigationBar.IsSystemNotificationButtonAvailable = true;
                    }


                }, error =>
                {
                    BottomNavigationBar.IsSystemNotificationButtonAvailable = true;
                });

        }

        private void ShowPinRequest()
        {
            try
            {
                // A new keyboard is made per request. OK is not wired here but on Appearing, so it
                // is handled only while the keyboard is shown.
                _pinWidget = new ByAlarmPinKeyboard();
                _pinWidget.CloseButtonClicked += OnCloseButtonClicked;
                _pinWidget.Disappearing += OnDisappearing;
                _pinWidget.Appearing += OnAppearing;
                _pinWidget.Disposed += OnDisposed;

                // The push is not awaited, so the catch only sees exceptions raised before the
                // call returns its task.
                Application.Current.MainPage.Navigation.TryPushAsync(_pinWidget);
            }
            catch (Exception e)
            {
                e.TraceException();
            }
        }

        private void OnCloseButtonClicked(object s, EventArgs e)
        {
            // Closing removes the keyboard and re-enables both notification buttons. It then
            // detaches all five handlers so the keyboard no longer calls into this behaviour.
            Application.Current.MainPage.Navigation.RemovePage(_pinWidget);
            BottomNavigationBar.IsAlarmNotificationButtonAvailable = true;
            BottomNavigationBar.IsSystemNotificationButtonAvailable = true;

            _pinWidget.CloseButtonClicked -= OnCloseButtonClicked;
            _pinWidget.OkClicked -= OnPinOkClicked;
            _pinWidget.Disappearing -= OnDisappearing;
            _pinWidget.Appearing -= OnAppearing;
            _pinWidget.Disposed -= OnDisposed;
        }

        private void OnDisappearing(object s, EventArgs e)
        {
            // Pairs with OnAppearing; OK clicks are ignored while the keyboard is hidden.
            _pinWidget.OkClicked -= OnPinOkClicked;
        }

        private void OnAppearing(object s, EventArgs e)
        {
            _pinWidget.OkClicked += OnPinOkClicked;
        }

        private void OnDisposed(object s, EventArgs e)
        {
            // Same detaching as the close path, for a keyboard disposed without the close button.
            _pinWidget.CloseButtonClicked -= OnCloseButtonClicked;
            _pinWidget.OkClicked -= OnPinOkClicked;
            _pinWidget.Disappearing -= OnDisappearing;
            _pinWidget.Appearing -= OnAppearing;
            _pinWidget.Disposed -= OnDisposed;
        }

        private void OnPinOkClicked(object sender, OkEventArgs e)
        {
            LogBroker.Instance.TraceDebug("ByAlarm pin_okclicked() | pin: ***");
            // Disabled so the PIN cannot be submitted again while the download runs. Both failure
            // paths re-enable it, and on success the keyboard is removed.
            _pinWidget.OkEnabled = false;
            List<string> sourceList = new List<string>
            {
                "byalarm_alarm",
                "byalarm_fault",
                "byalarm_maintenance",
                "byalarm_operation",
                "byalarm_tamper"
            };
            Widgets.CommonLandscapeView.Notifications.NotificationsTemplatePage.Download(Widgets.HeaderFilter.Filter.FilterAlarm, sourceList, e.Pin, false)
                .Subscribe(logResponse =>
                {
                    if (logResponse.IsError())
                    {
                        // Fallback text for any error code other than 2 or 21, which map to the
                        // permission and PIN messages.
                        string error = "Gateway error";
                        switch (logResponse.Error)
                        {
                            case 2:
                                error = AppResources.ByAlarmPermissionDenied;
                                break;
                            case 21:
                                error = AppResources.ByAlarmPinError;
                                break;
                        }
                        MainThread.BeginInvokeOnMainThread(() =>
                        {
                            _pinWidget.SetErrorMessage(error);
                            _pinWidget.OkEnabled = true;
                        });
                        // Clears the stored code so a rejected PIN is not reused by
                        // CheckPermissionForNotifications on a later click.
                        DataManager.Instance.AccessCodeByAlarm = string.Empty;
                    }
                    else
                    {
                        MainThread.BeginInvokeOnMainThread(async () =>
                        {
                            _command?.Execute(null);
                            // The PIN is stored only after the download succeeded with it.
                            DataManager.Instance.AccessCodeByAlarm = e.Pin;
                            BottomNavigationBar.IsAlarmPendingNotification = false;
                            NotificationsByAlarmPage page = new Widgets.CommonLandscapeView.Notifications.NotificationsByAlarmPage(logResponse.Result, false, logResponse.Source);
                            await Application.Current.MainPage.Navigation.TryPushAsync(page);
                            // The keyboard is removed only after the results page push completes.
                            Application.Current.MainPage.Navigation.RemovePage(_pinWidget);
                        });
                    }

                }, error =>
                {
                    // This path handles the observable failing rather than an error response. It
                    // shows a generic gateway popup instead of a message on the keyboard.
                    DataManager.Instance.AccessCodeByAlarm = string.Empty;

                    ShowErrorView();
                    MainThread.BeginInvokeOnMainThread(() => _pinWidget.OkEnabled = true);
                });
        }

        private void ShowErrorView()
        {
            // Popup with only the confirmation button; the close, accept, second button,
            // suggestion and timeout parts are hidden.
            ErrorPopUp page = new Widgets.PopUps.ErrorPopUp(false)
            {
                IsAcceptButtonVisible = false,
                IsCloseButtonVisible = false,
                ErrorPopUpTitle_ET1 = AppResources.ByAlarmErrorTitle,
                IsSuggestionVisible = false,
                PopUp_ET2_Text = AppResources.ByAlarmGatewayErrorMessage,
                IsTimeOutVisible = false,
                B2IsVisible = false,
                B1Text = AppResources.ConfirmationText
            };
            // Declared before assignment so the lambda can refer to itself when unsubscribing. One
            // handler serves both the confirmation and close events and detaches from both on the
            // first call.
            EventHandler onPopUpClosed = null;
            onPopUpClosed = (s, e) =>
            {
                _pinWidget.OkEnabled = true;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.Navigation.RemovePage(page);
                });

                page.B1Cliked -= onPopUpClosed;
                page.CloseClicked -= onPopUpClosed;
            };
            page.B1Cliked += onPopUpClosed;
            page.CloseClicked += onPopUpClosed;
            MainThread.BeginInvokeOnMainThread(() =>
            {
                // Pushed through the main thread because ShowErrorView runs from the download's
                // error callback.
                Application.Current.MainPage.Navigation.TryPushAsync(page);
            });
        }
    }
}
