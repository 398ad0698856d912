using System.Globalization;
using ByMeLib.Resx;
using Widgets.ViewModels;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Widgets
{
    public class LanguageChangeTests
    {
        /// <summary>
        /// A language change is published under the empty message key (DeviceInfo.SetLanguage);
        /// view models must hear it: their date labels are rebuilt and their localized strings
        /// tell bindings to read again.
        /// </summary>
        [Fact]
        public void LanguageChange_RebuildsDatesAndRefreshesLocalizedStrings()
        {
            var vm = new BaseViewModel();
            var datesBefore = vm.Dates;
            string changed = null;
            vm.LocalizedStrings.PropertyChanged += (s, e) => changed = e.PropertyName;
            Assert.Equal(AppResources.DateFormat1Uppercase, datesBefore[global::ByMeLib.Constants.DateFormat.GGMMAA]);

            MessagingCenter.Send<object, CultureChangedMessage>(this, string.Empty, new CultureChangedMessage(new CultureInfo("it")));

            Assert.NotSame(datesBefore, vm.Dates);
            Assert.Equal("Item[]", changed);
        }
    }
}
