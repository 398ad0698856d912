/*
 * Opens the system notifications page when its icon is clicked. If DataManager holds no alarm
 * access code, the page is pushed onto the current navigation stack. Otherwise DoAction enables
 * the alarm notification button and navigates home with the page, on the main thread. Neither
 * event is ever raised.
 */
using System;
using Widgets;
using ByMeLib;
using ByMeLib.DataModel;
using ByMeLib.Connections;
using Xamarin.Forms;
using Widgets.IconWidget;
using Widgets.BottomNavigation;
using Widgets.CommonLandscapeView.Notifications;
using Xamarin.Essentials;
using ByMeLib.NavigationManager;
using ByMeLib.ExtensionsAndUtils;

namespace Widgets.Common.CommonBehaviour
{
    public class SystemNotificationBehaviour : IBehavior
    {
        public bool CanDoAction(EventArgsItemClicked args)
        {
            return ((IPlantObject)args.ClickedItem.Model).Category == Constants.ItemsCategory.SystemNotification;
        }

        public void DoAction(EventArgsItemClicked args)
        {
            // A null or empty code chooses the plain push path.
            var accessCode = DataManager.Instance.AccessCodeByAlarm;

            if (string.IsNullOrEmpty(accessCode))
            {
                CreateSystemNotificationPage();
                return;
            }
            // The flag is set before navigation is queued, so it is already true when the home
            // view is built.
            BottomNavigationBar.IsAlarmNotificationButtonAvailable = true;
            // GoHome runs later on the main thread, so DoAction returns before navigation happens.
            MainThread.BeginInvokeOnMainThread(() => NavigationManager.Instance.GoHome(true, new NotificationsSystemPage()));
        }

        private static void CreateSystemNotificationPage()
        {
            var systemNotificationPage = new NotificationsSystemPage();

            // The push task is not awaited.
            Application.Current.MainPage.Navigation.TryPushAsync(systemNotificationPage);
        }

        public event EventHandler RemoveElementEvent;

        public event EventHandler AddElementEvent;
    }
}
