using System.Collections.Generic;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;
using Widgets.HeaderFilter;
using Xamarin.Forms;

namespace Widgets.CommonLandscapeView.Notifications
{
    /// <summary>
    /// The system notifications: the automation and entryphone gateways' logs, by source (main
    /// filter) and by kind (fault, info, maintenance, upgrade). It opens on the automation logs of
    /// every kind, the sibling of NotificationsByAlarmPage for the alarm ones.
    /// </summary>
    public sealed class NotificationsSystemPage : ByMeContentPage
    {
        private static readonly List<string> AllCategories = new List<string> { "fault", "info", "maintenance", "upgrade" };
        private readonly NotificationsTemplatePage _template;

        public NotificationsSystemPage()
        {
            NavigationPage.SetHasNavigationBar(this, false);
            _template = new NotificationsTemplatePage(AppResources.SystemNotificationPageTitle, false, false, true);
            _template.AddFilters(new List<Filter>
            {
                Filter.FilterSystemAutomation,
                Filter.FilterSystemVideo,
                Filter.FilterDivider,
                Filter.FilterSystemFault,
                Filter.FilterSystemInfo,
                Filter.FilterSystemMaintenance,
                Filter.FilterSystemUpgrade
            }, Filter.FilterSystemAutomation, Filter.FilterNoSelected);
            Content = _template;
            _template.DownloadNotification(Filter.FilterSystemAutomation, AllCategories);
        }

        /// <summary>
        /// The categories a filter choice asks for: every kind when none is picked, else the one.
        /// </summary>
        public static List<string> CategoriesFor(FilterButtonClicked e) =>
            e.CategoryFilter == Filter.FilterNoSelected
                ? new List<string>(AllCategories)
                : new List<string> { NotificationsTemplatePage.GetCategoryFormFilter(e.CategoryFilter) };

        private void FilterClicked(object sender, FilterButtonClicked e) =>
            _template.DownloadNotification(e.MainCategoryFilter, CategoriesFor(e));

        protected override void OnAppearing()
        {
            base.OnAppearing();
            _template.OnAppearing();
            _template.FilterClicked += FilterClicked;
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();
            _template.OnDisappearing();
            _template.FilterClicked -= FilterClicked;
        }

        public override void Dispose()
        {
            _template.TryDispose();
        }
    }
}
