using System.Linq;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.BottomNavigation;
using Widgets.CustomButton;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Widgets
{
    public class TopBarTests
    {
        public TopBarTests()
        {
            Forms.Init(new global::Android.App.Activity(), null);
        }

        static void Tap(View button)
        {
            var canvas = button as ByMeButton ?? (ByMeButton)((ContentView)button).Content;
            canvas.SendTouch(new SKTouchEventArgs(1, SKTouchAction.Pressed, new SKPoint(1, 1), true));
            canvas.SendTouch(new SKTouchEventArgs(1, SKTouchAction.Released, new SKPoint(1, 1), false));
        }

        [Fact]
        public void TheMaskShowsCloseAndTheCentredTitleAndCloseRunsItsCommandWithTheParameter()
        {
            object received = null;
            var topBar = new global::Widgets.TopBar.TopBar
            {
                VisibilityMask = "10010",
                Title = "Lights",
                LeftButtonTappedCommand = new Command(p => received = p),
                LeftButtonCommandParameter = true
            };
            var grid = (Grid)topBar.Content;
            var buttons = grid.Children.OfType<SvgButton>().ToList();
            var labels = grid.Children.OfType<Label>().ToList();

            Assert.True(buttons.First().IsVisible);
            Assert.False(buttons.Last().IsVisible);
            var centred = labels.Single(l => l.HorizontalTextAlignment == TextAlignment.Center);
            Assert.True(centred.IsVisible);
            Assert.Equal("Lights", centred.Text);
            Assert.False(labels.Single(l => l != centred).IsVisible);

            Tap(buttons.First());
            Assert.Equal(true, received);
        }

        [Fact]
        public void AnAlarmTapIsTakenOnceUntilTheNavigationMakesTheButtonAvailableAgain()
        {
            var bar = new BottomNavigationBar();
            var taps = 0;
            bar.AlarmClicked += (s, e) => taps++;
            var alarm = ((Grid)bar.Content).Children.OfType<CircularButton>().ElementAt(2);
            try
            {
                Tap(alarm);
                Tap(alarm);
                Assert.Equal(1, taps);

                BottomNavigationBar.IsAlarmNotificationButtonAvailable = true;
                Tap(alarm);
                Assert.Equal(2, taps);
            }
            finally
            {
                BottomNavigationBar.IsAlarmNotificationButtonAvailable = true;
            }
        }
    }
}
