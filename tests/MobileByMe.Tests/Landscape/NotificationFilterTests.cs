using Widgets.CommonLandscapeView.Notifications;
using Widgets.HeaderFilter;
using Xunit;

namespace MobileByMe.Tests.Landscape
{
    public class NotificationFilterTests
    {
        [Fact]
        public void ASystemFilterAsksForItsKindAndNoKindAsksForAll()
        {
            Assert.Equal(new[] { "fault", "info", "maintenance", "upgrade" },
                NotificationsSystemPage.CategoriesFor(new FilterButtonClicked(Filter.FilterSystemVideo, Filter.FilterNoSelected)));
            Assert.Equal(new[] { "maintenance" },
                NotificationsSystemPage.CategoriesFor(new FilterButtonClicked(Filter.FilterSystemAutomation, Filter.FilterSystemMaintenance)));
            Assert.Equal("byalarm_tamper", NotificationsTemplatePage.GetCategoryFormFilter(Filter.FilterAlarmTamper));
        }
    }
}
