/*
 * Shows the by-alarm notifications list inside a NotificationsTemplatePage and handles leaving it.
 * The constructor builds the template with alarm and central filters, then either downloads alarm
 * notifications with the stored by-alarm access code or shows a list passed in. Header filter
 * clicks rebuild the sub-filter row and start a new download with the matching category strings.
 * Home and system-notification requests come from the template's static events or the back button.
 * They either navigate at once when the page was opened from inside by-alarm, or first push a
 * confirmation popup whose second command clears the access code, runs the navigation saved in
 * _execCommandOnAcceptCommandPopup and disposes the template.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Input;
using ByMeLib;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.NavigationManager;
using ByMeLib.Resx;
using Comm.IPConnector.ResponseResult;
using Comm.Log;
using Widgets.BottomNavigation;
using Widgets.HeaderFilter;
using Widgets.PopUps;
using Xamarin.Essentials;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Filter = Widgets.HeaderFilter.Filter;
using DataModel = ByMeLib.DataModel;

namespace Widgets.CommonLandscapeView.Notifications
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public sealed class NotificationsByAlarmPage : ByMeContentPage
    {
        private ConfirmationPopUp _alertPopup;
        /// <summary>
        /// Set by the caller; when true, home and system-notification requests skip the
        /// confirmation popup and navigate directly.
        /// </summary>
        private readonly Boolean _wasAlreadyInsideByAlarm;
        private NotificationsTemplatePage _template;
        /// <summary>
        /// Category strings requested when the Alarm main filter is active with no sub-filter; the
        /// constructor also uses them for the first download.
        /// </summary>
        private readonly List<string> _allCategories = new List<string>
        {
            "byalarm_alarm",
            "byalarm_tamper",
            "byalarm_fault",
            "byalarm_maintenance",
            "byalarm_operation"
        };
       
        /// <summary>
        /// Category strings requested when the central main filter is active with no sub-filter.
        /// </summary>
        private readonly List<string> _allCentralCategories = new List<string>
        {
            "fault",
            "info",
            "maintenance",
            "upgrade"
        };
        private ICommand _goHomeCommand = null;
        private ICommand _goToSystemNotification = null;
        /// <summary>
        /// Navigation deferred until the popup's second command runs; set by _goHomeCommand or
        /// _goToSystemNotification right after they push the popup. Its result tells that command
        /// whether the popup is left to the navigation (true) or must still be removed from the
        /// stack (false).
        /// </summary>
        private Func<bool> _execCommandOnAcceptCommandPopup;

        /// <summary>
        /// With no notifications passed, the list is filled by a download; otherwise the given list
        /// and gateway are shown as they are and no download starts here.
        /// </summary>
        public NotificationsByAlarmPage(System.Collections.Generic.IList<GetLogResult> notifications = null, Boolean wasAlreadyInsideByAlarm = false, String gateway = null)
        {
            Xamarin.Forms.NavigationPage.SetHasNavigationBar(this, false);
            BottomNavigationBar.IsSystemNotificationButtonAvailable = true;
            _wasAlreadyInsideByAlarm = wasAlreadyInsideByAlarm;

            // InitView must run before the branch below, since both branches use _template.
            InitView();
            CreateCommands();
            
            if (notifications == null)
            {
                _template.DownloadNotification(HeaderFilter.Filter.FilterAlarm, _allCategories ,DataModel.DataManager.Instance.AccessCodeByAlarm);
            }
            else
            {
                _template.AddNotifications(notifications, gateway);
            }
            // The handler unsubscribes itself, so it reacts to one reconnection only.
            NavigationManager.ReconnectedAfterExpire += OnReconnectedAfterExpire;
        }

        /// <summary>
        /// Clears the stored by-alarm access code and enables the alarm notification button again.
        /// </summary>
        private void OnReconnectedAfterExpire(Object sender, System.EventArgs e)
        {
            DataModel.DataManager.Instance.AccessCodeByAlarm = string.Empty;
            LogBroker.Instance.TraceDebug($"Notification Page: Pin code canceled", true, false);
            BottomNavigationBar.IsAlarmNotificationButtonAvailable = true;
            NavigationManager.ReconnectedAfterExpire -= OnReconnectedAfterExpire;
        }


        void CreateCommands()
        {
            // First command given to ConfirmationPopUp: closes the popup, re-enables the system
            // notification button and disposes the template without running any deferred
            // navigation.
            var okCommand = new Command(() =>
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    Application.Current.MainPage.Navigation.RemovePage(_alertPopup);
                    BottomNavigationBar.IsSystemNotificationButtonAvailable = true;
                    Dispose();
                });
            });

            // Second command given to ConfirmationPopUp: clears the access code, then runs the
            // deferred navigation if one was set; with none set the result counts as false and the
            // popup is removed.
            var cancelCommand = new Command(() =>
            {
                DataModel.DataManager.Instance.AccessCodeByAlarm = string.Empty;
                LogBroker.Instance.TraceDebug("Pin code canceled", true, false);
                // The deferred action queues its own navigation on the main thread before the
                // popup removal below is queued, so the navigation is requested first.
                var isGoHome = _execCommandOnAcceptCommandPopup?.Invoke() ?? false;
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    if (!isGoHome)
                    {
                        Application.Current.MainPage.Navigation.RemovePage(_alertPopup);
                    }

                    _alertPopup = null;
                    Dispose();
                });
            });

            if (_alertPopup == null)
            {
                _alertPopup = new ConfirmationPopUp(okCommand, cancelCommand, true)
                {
                    AcceptButtonVisible = true,
                    IsAutoClosingEnabled = false,
                    PopUpTitle = AppResources.ByAlarmExitTitle,
                    PopUpText = AppResources.ByAlarmExitMessage
                };
            }


            // The back button and the template's home button both end up here.
            _goHomeCommand = new Command(() =>
            {
                // Opened from inside by-alarm: removes the first NotificationsByAlarmPage on the
                // stack, which need not be this instance, and enables both bottom bar buttons
                // without asking.
                if (_wasAlreadyInsideByAlarm)
                {
                    NotificationsByAlarmPage foundPage = (Xamarin.Forms.Application.Current.MainPage.Navigation.NavigationStack?
                        .FirstOrDefault(p => p is NotificationsByAlarmPage)) as NotificationsByAlarmPage;
                     
                    // If no such page is on the stack, nothing is removed or disposed, but the
                    // buttons are still enabled.
                    if (foundPage is not null)
                    {
                        Application.Current.MainPage.Navigation.RemovePage(foundPage);
                        Dispose();
                    }
                    BottomNavigationBar.IsAlarmNotificationButtonAvailable = true;
                    BottomNavigationBar.IsSystemNotificationButtonAvailable = true;
                }
                else
                {
                    // The popup is pushed now; the navigation home runs only if the popup's second
                    // command is chosen.
                    Application.Current.MainPage.Navigation.TryPushAsync(_alertPopup);
                    _execCommandOnAcceptCommandPopup = () =>
                    {
                        MainThread.BeginInvokeOnMainThread(async () => 
                        { 
                            NavigationManager.Instance
                                .GoHome(false, null)
                                ;
                            await NavigationManager.PopToRootAsync().ConfigureAwait(false);
                        });
                        // True tells the second command not to remove the popup itself, leaving it
                        // to the home navigation.
                        return true;
                    };
                }
            });

            // Same two paths as _goHomeCommand, but the target is NotificationsSystemPage.
            _goToSystemNotification = new Command(() =>
            {
                if (_wasAlreadyInsideByAlarm)
                {
                    // Hands a new NotificationsSystemPage to GoHome and clears the pending system
                    // notification flag.
                    NavigationManager.Instance.GoHome(true, new NotificationsSystemPage());
                    BottomNavigationBar.IsSystemPendingNotification = false;
                }
                else
                {
                    Application.Current.MainPage.Navigation.TryPushAsync(_alertPopup);
                    _execCommandOnAcceptCommandPopup = () =>
                    {
                        MainThread.BeginInvokeOnMainThread(() => 
                        {
                            // The system page is pushed and this page removed from the stack, then
                            // both buttons are enabled and the pending flag cleared.
                            Application.Current.MainPage.Navigation.TryPushAsync(new NotificationsSystemPage());
                            Application.Current.MainPage.Navigation.RemovePage(this);
                            BottomNavigationBar.IsAlarmNotificationButtonAvailable = true;
                            BottomNavigationBar.IsSystemNotificationButtonAvailable = true;
                            BottomNavigationBar.IsSystemPendingNotification = false;
                        });
                        // False makes the second command remove the popup, since nothing here
                        // takes it off the stack.
                        return false;
                    };
                }
            });
        }

        /// <summary>
        /// Returning true stops the default back navigation, so back behaves like the home button,
        /// including the confirmation popup.
        /// </summary>
        protected override bool OnBackButtonPressed()
        {
            _goHomeCommand?.Execute(null);
            return true;
        }

        /// <summary>
        /// Builds the template and its header filters: the two main filters, a divider and the
        /// alarm sub-filters, with Alarm selected and no sub-filter, matching the constructor's
        /// first download of _allCategories.
        /// </summary>
        void InitView()
        {
            _template = new NotificationsTemplatePage(AppResources.AlarmNotificationPageTitle, true, false, true);
            _template.AddFilters(new List<Filter>
            {
                HeaderFilter.Filter.FilterAlarm,
                HeaderFilter.Filter.FilterAlarmCentral,
                HeaderFilter.Filter.FilterDivider,
                HeaderFilter.Filter.FilterAlarmAll,
                HeaderFilter.Filter.FilterAlarmFault,
                HeaderFilter.Filter.FilterAlarmMaintenance,
                HeaderFilter.Filter.FilterAlarmOperation,
                HeaderFilter.Filter.FilterAlarmTamper
            }, HeaderFilter.Filter.FilterAlarm, Filter.FilterNoSelected);

            Content = _template;
        }
        
        /// <summary>
        /// Subscriptions made here are removed in OnDisappearing; the home and system events are
        /// static on NotificationsTemplatePage, so every appearance must be paired with a
        /// disappearance or a handler is attached twice.
        /// </summary>
        protected override void OnAppearing()
        {
            LogBroker.Instance.TraceInfo($"NotificationsByAlarmPage: PRE  - IsAlarmNotificationButtonAvailable={BottomNavigationBar.IsAlarmNotificationButtonAvailable} | IsSystemNotificationButtonAvailable={BottomNavigationBar.IsSystemNotificationButtonAvailable} ",true);
            
            base.OnAppearing();
            if (_template != null)
            {
                _template.OnAppearing();
                _template.FilterClicked += FilterClicked;
            }

            NotificationsTemplatePage.HomeButtonClicked += HomeButtonClicked;
            NotificationsTemplatePage.NotificationSystemButtonClicked += NotificationSystemButtonClicked;
            LogBroker.Instance.TraceInfo($"NotificationsByAlarmPage: POST  - IsAlarmNotificationButtonAvailable={BottomNavigationBar.IsAlarmNotificationButtonAvailable} | IsSystemNotificationButtonAvailable={BottomNavigationBar.IsSystemNotificationButtonAvailable} ",true);
            
            // On Mts devices the system bar's notification button is set to ACTIVE while this page
            // is visible and back to NORMAL in OnDisappearing.
            if (ByMeLib.Constants.UIMeasure.DeviceType.IsMts())
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    DependencyService.Get<ByMeLib.Interfaces.ISystembarManager>()?.SetNotificationsButtonStatus("ACTIVE");
                });
            }
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _template.OnDisappearing();
            LogBroker.Instance.TraceInfo($"NotificationsByAlarmPage: PRE  - IsAlarmNotificationButtonAvailable={BottomNavigationBar.IsAlarmNotificationButtonAvailable} | IsSystemNotificationButtonAvailable={BottomNavigationBar.IsSystemNotificationButtonAvailable} ",true);
            // Leaving the page always enables the alarm notification button again.
            BottomNavigationBar.IsAlarmNotificationButtonAvailable = true;
            LogBroker.Instance.TraceInfo($"NotificationsByAlarmPage: POST  - IsAlarmNotificationButtonAvailable={BottomNavigationBar.IsAlarmNotificationButtonAvailable} | IsSystemNotificationButtonAvailable={BottomNavigationBar.IsSystemNotificationButtonAvailable} ",true);
            _template.FilterClicked -= FilterClicked;
            NotificationsTemplatePage.HomeButtonClicked -= HomeButtonClicked;
            NotificationsTemplatePage.NotificationSystemButtonClicked -= NotificationSystemButtonClicked;
            
            if (ByMeLib.Constants.UIMeasure.DeviceType.IsMts())
            {
                MainThread.BeginInvokeOnMainThread(() =>
                {
                    DependencyService.Get<ByMeLib.Interfaces.ISystembarManager>()?.SetNotificationsButtonStatus("NORMAL");
                });
            }
        }

        private void HomeButtonClicked(object sender, EventArgs e)
        {
            _goHomeCommand?.Execute(null);
        }

        private void NotificationSystemButtonClicked(object sender, EventArgs e)
        {
            _goToSystemNotification?.Execute(null);
        }

        
        /// <summary>
        /// Example: main Alarm with no sub-filter sends all five byalarm categories; main Alarm
        /// with a sub-filter sends only the one category GetCategoryFormFilter returns for it; a
        /// main filter other than Alarm or central sends one category from the sub-filter, even
        /// when that is FilterNoSelected.
        /// </summary>
        private void FilterClicked(object sender, FilterButtonClicked e)
        {
            // Queued on the main thread, so the filter row may be rebuilt after the download below
            // has started.
            SelectCategories(e);
            List<string> categories = new List<string>();

            switch (e.MainCategoryFilter)
            {
                case Filter.FilterAlarm :
                    if (e.CategoryFilter == Filter.FilterNoSelected)
                    {
                        // Assigns the field's list itself, not a copy.
                        categories = _allCategories;
                    }
                    else
                    {
                        var category = NotificationsTemplatePage.GetCategoryFormFilter(e.CategoryFilter);
                        categories.Add(category);
                    }
                    break;
                case Filter.FilterAlarmCentral :
                    if (e.CategoryFilter == Filter.FilterNoSelected)
                    {
                        categories = _allCentralCategories;
                    }
                    else
                    {
                        var category = NotificationsTemplatePage.GetCategoryFormFilter(e.CategoryFilter);
                        categories.Add(category);
                    }
                    break;
                default:
                    categories.Add(NotificationsTemplatePage.GetCategoryFormFilter(e.CategoryFilter));
                    break;
            }

            // Uses the current access code, which cancel or a reconnection may already have
            // cleared.
            _template.DownloadNotification(e.MainCategoryFilter, categories ,DataModel.DataManager.Instance.AccessCodeByAlarm);
        }

        /// <summary>
        /// Only a main-filter click with no sub-filter changes the row: central swaps in the system
        /// fault, info, maintenance and upgrade sub-filters, Alarm restores the alarm sub-filters
        /// used by InitView. Sub-filter clicks leave the row unchanged.
        /// </summary>
        private void SelectCategories(FilterButtonClicked e)
        {
            MainThread.BeginInvokeOnMainThread(() =>
            {
                if (e.MainCategoryFilter == Filter.FilterAlarmCentral && e.CategoryFilter == Filter.FilterNoSelected)
                {
                    _template.RemoveFilters();
                    _template.AddFilters(new List<Filter>
                    {
                        HeaderFilter.Filter.FilterAlarm,
                        HeaderFilter.Filter.FilterAlarmCentral,
                        HeaderFilter.Filter.FilterDivider,
                        HeaderFilter.Filter.FilterSystemFault,
                        HeaderFilter.Filter.FilterSystemInfo,
                        HeaderFilter.Filter.FilterSystemMaintenance,
                        HeaderFilter.Filter.FilterSystemUpgrade
                    }, HeaderFilter.Filter.FilterAlarmCentral, Filter.FilterNoSelected);
                }
                if (e.MainCategoryFilter == Filter.FilterAlarm && e.CategoryFilter == Filter.FilterNoSelected)
                {
                    _template.RemoveFilters();
                    _template.AddFilters(new List<Filter>
                    {
                        HeaderFilter.Filter.FilterAlarm,
                        HeaderFilter.Filter.FilterAlarmCentral,
                        HeaderFilter.Filter.FilterDivider,
                        HeaderFilter.Filter.FilterAlarmAll,
                        HeaderFilter.Filter.FilterAlarmFault,
                        HeaderFilter.Filter.FilterAlarmMaintenance,
                        HeaderFilter.Filter.FilterAlarmOperation,
                        HeaderFilter.Filter.FilterAlarmTamper
                    }, HeaderFilter.Filter.FilterAlarm, Filter.FilterNoSelected);
                } 
            });
           
        }

        /// <summary>
        /// Disposes only the template; it is called from the popup commands and the home path as
        /// well as at teardown.
        /// </summary>
        public override void Dispose()
        {
            _template.TryDispose();
        }
    }
}
