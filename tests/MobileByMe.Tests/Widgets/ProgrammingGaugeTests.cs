using System.Linq;
using ClimaGauge;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.ClimaGauge;
using Widgets.ClimaGauge.AddSliceStrategy;
using Xamarin.Forms;
using Xunit;

namespace MobileByMe.Tests.Widgets
{
    public class ProgrammingGaugeTests
    {
        [Fact]
        public void KnobsChooseAnIntervalInTwentyMinuteStepsAndTheColourGoesToThePie()
        {
            Forms.Init(new global::Android.App.Activity(), null);
            var pie = new Pie(new ClimaSliceAddStrategy());
            var gauge = new ProgrammingGauge(true, pie);
            KnobArgs moved = null;
            gauge.KnobMove += (s, e) => moved = e;
            var canvas = (SKCanvasView)((StackLayout)((ContentView)gauge.Content).Content).Children[0];
            canvas.Layout(new Rectangle(0, 0, 200, 200));
            var size = canvas.CanvasSize;

            // Three o'clock on the ring is six in the morning; the second knob starts an hour later.
            canvas.SendTouch(new SKTouchEventArgs(1, SKTouchAction.Pressed, new SKPoint(size.Width * 0.9f, size.Height / 2), true));
            canvas.SendTouch(new SKTouchEventArgs(1, SKTouchAction.Released, new SKPoint(size.Width * 0.9f, size.Height / 2), false));
            Assert.Equal("06:00", moved.Slice.SliceInTime.GetFormattedStartTime());
            Assert.Equal("07:00", moved.Slice.SliceInTime.GetFormattedEndTime());

            gauge.AddDeltaToSecondInterval(25);
            Assert.Equal("07:20", moved.Slice.SliceInTime.GetFormattedEndTime());

            gauge.AssignColorToSelectedArea(Color.Red);
            Assert.Null(gauge.Selection);
            var red = Color.Red.ToSKColor();
            Assert.Equal(4, pie.Count(s => s.Color == red));
        }
    }
}
