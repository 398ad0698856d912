using System.Collections.Generic;
using Widgets.CommonLandscapeView.Cameras.ByAlarm.PinKeyboard.View;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Landscape
{
    public class SetPointKeypadTests
    {
        [Fact]
        public void TypedValueReplacesTheInitialOneKeepsItsDecimalsAndIsHandedOnOnlyInsideTheRange()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            var accepted = new List<string>();
            var keypad = new NumValueKeyboard(true)
            {
                NewValueAccepted = (s, e) => accepted.Add((string)s),
                InitialValue = "21,5",
                MaxDecimalCiphers = 2,
                RANGEMIN = -100,
                RANGEMAX = 100,
                RangeMin = 0,
                RangeMax = 30
            };

            foreach (var key in new[] { "4", "0" })
                keypad.Press(key);
            Assert.Equal("40", keypad.Text);
            Assert.False(keypad.Accept());   // the device's own range (0..30) takes the type's place
            Assert.Empty(accepted);

            foreach (var key in new[] { "C", "C", "2", "5", ",", "5", "5", "5", "-" })
                keypad.Press(key);
            Assert.Equal("25,55", keypad.Text);   // third decimal and the sign (no negative value) refused
            Assert.True(keypad.Accept());
            Assert.Equal(new[] { "25,55" }, accepted);
        }
    }
}
