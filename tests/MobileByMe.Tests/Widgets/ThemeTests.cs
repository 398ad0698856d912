using ByMeLib.Helper;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Widgets
{
    public class ThemeTests
    {
        [Fact]
        public void AppColoursAndStylesComeFromTheWidgetsTheme()
        {
            // UIHelper finds Widgets.Themes.MelvetoTheme by name and reads it, so the theme's XAML must load.
            Assert.Equal(Color.FromHex("#FFC006"), UIHelper.Yellow);
            Assert.Equal(Color.FromHex("#BF212121"), UIHelper.DisabledButtonOverlay);
            Assert.Equal(typeof(global::Widgets.CustomButton.CloseButton), UIHelper.PoupUpButtonStyle.TargetType);
        }
    }
}
