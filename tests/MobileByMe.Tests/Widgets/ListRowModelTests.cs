using System.Collections.Generic;
using ByMeLib.ApplicationManagement;
using ByMeLib.ApplicationManagement.Fdroid;
using Widgets.ByMeListWidget.ByMeRowWidget;
using Widgets.ByMeListWidget.ByMeRowWidget.FDroidRow;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Widgets
{
    public class ListRowModelTests
    {
        [Fact]
        public void AppRowOffersAnUpdateOnlyWhenTheRepositoryHasANewerVersion()
        {
            var row = new AppRowModel(new InstalledAppInfo { AppName = "Player", VersionName = "1.0", VersionCode = 3 });
            Assert.True(row.IsToUninstall);

            row.SetRemoteAppInfo(new RemoteAppInfo
            {
                AppName = "Player",
                Versions = new List<PackageModel> { new PackageModel { VersionCode = 5, VersionName = "1.2" }, new PackageModel { VersionCode = 2, VersionName = "0.9" } }
            });
            Assert.True(row.IsToUpdate);
            Assert.NotEqual("", row.DescriptionHtml);

            row.SetRemoteAppInfo(new RemoteAppInfo { AppName = "Player", Versions = new List<PackageModel> { new PackageModel { VersionCode = 3, VersionName = "1.0" } } });
            Assert.False(row.IsToUpdate);
            Assert.Equal("", row.DescriptionHtml);
        }

        [Fact]
        public void RowTextForAutomationPrefersTheHtmlTitleOverItsParts()
        {
            var row = new RowModel { MainText = new List<(string, Color)> { ("Living", Color.White), ("room", Color.Yellow) } };
            Assert.Equal("Living room", row.RawMainText);

            row.MainTextHtml = "<font color='#FFFFFF'>Kitchen</font>";
            Assert.Equal("Kitchen", row.RawMainText);
        }
    }
}
