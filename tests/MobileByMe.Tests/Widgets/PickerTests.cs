using System.Collections.Generic;
using ByMeLib.Enum;
using SkiaSharp;
using SkiaSharp.Views.Forms;
using Widgets.ColorSliderPicker;
using Widgets.SimpleSlider;
using Xamarin.Forms;
using Xunit;
using TimePicker = Widgets.TimePicker.TimePicker;

namespace MobileByMe.Tests.Widgets
{
    public class PickerTests
    {
        public PickerTests()
        {
            Forms.Init(new global::Android.App.Activity(), null);
        }

        [Fact]
        public void TimePickerStepsThroughTheOfferedValuesWithinItsBounds()
        {
            var picker = new TimePicker { LowerBound = 10, UpperBound = 30, Value = 10, AvailableValues = new List<double> { 10, 20, 30, 40 } };
            picker.StepUp();
            picker.StepUp();
            picker.StepUp();
            Assert.Equal(30, picker.Value);
        }

        [Fact]
        public void ReachingTheLowerBoundIsReportedAndItsMessageStaysUntilTheValueMoves()
        {
            var picker = new TimePicker { LowerBound = 0, IncreaseValue = 5, Value = 5 };
            picker.OnLowerBoundReachedEvent += (s, e) => picker.ShowBoundMessage("No timeout");

            picker.StepDown();
            Assert.True(picker.IsLowerBoundReached);
            Assert.Equal("No timeout", picker.TitleLabel.Text);

            picker.StepUp();
            Assert.Equal("5", picker.TitleLabel.Text);
        }

        [Fact]
        public void ASetPointSelectorStopsAtZeroUnlessNegativeValuesAreAllowed()
        {
            var selector = new global::Widgets.ValueSelector { LowerBound = -10, IncreaseValue = 1, Value = 0.5 };
            selector.StepDown();
            selector.StepDown();
            Assert.Equal(0, selector.Value);

            selector.AllowNegativeTime = true;
            selector.StepDown();
            Assert.Equal(-1, selector.Value);
        }

        [Fact]
        public void TimePickerShowsMinutesAsATimeOfDayOrAsHours()
        {
            Assert.Equal("09:05", TimePicker.FormatValue(545, ValueFormat.ExactTimeHHmm, false));
            Assert.Equal(1.5.ToString("0.#"), TimePicker.FormatValue(90, ValueFormat.HourFormat, true));
        }

        [Fact]
        public void TemperatureSliderKeepsStepsShowsDegreesAndOnlySetValueReportsTheChange()
        {
            var slider = new HorizontalSliderWidget { MinStepValue = 0, MaxStepValue = 360, MinValue = 4, MaxValue = 40, SetPointStep = 0.1 };
            var changes = 0;
            slider.ValueChanged += (s, e) => changes++;

            slider.SetValue(21.5);
            Assert.Equal(175, slider.Value);
            Assert.Equal(21.5, slider.GetShowedValue(), 6);

            slider.SetValuePassive(50);
            Assert.Equal(360, slider.Value);
            Assert.Equal(1, changes);
        }

        [Fact]
        public void ADragMovesTheSliderToAWholeStepAndReportsItWhenReleased()
        {
            var slider = new HorizontalSliderWidget { MinStepValue = 0, MaxStepValue = 100, MaxValue = 100 };
            slider.Layout(new Rectangle(0, 0, 240, 40));
            var changing = 0;
            var changed = new List<double>();
            slider.ValueChanging += (s, e) => changing++;
            slider.ValueChanged += (s, e) => changed.Add(e.Value);
            var canvas = (SKCanvasView)slider.Content;

            // The knob's radius (16) is kept free at both ends: 120 is the middle of the 208 long track.
            canvas.SendTouch(new SKTouchEventArgs(1, SKTouchAction.Pressed, new SKPoint(120.4f, 20), true));
            Assert.True(slider.IsScrolling);
            canvas.SendTouch(new SKTouchEventArgs(1, SKTouchAction.Released, new SKPoint(120.4f, 20), false));

            Assert.Equal(1, changing);
            Assert.Equal(new[] { 50d }, changed);
            Assert.False(slider.IsScrolling);
        }

        [Fact]
        public void AShutterTravelStartsFromWhereTheShutterWasAndADragReleaseStartsOneToo()
        {
            var slider = new VerticalSliderWidget { MinStepValue = 0, MaxStepValue = 100, MaxValue = 100 };
            slider.SetValuePassive(20);
            slider.InitAnimation();
            var started = new List<bool>();
            slider.AnimationStarted += (s, e) => started.Add(slider.IsDownAnimation);

            slider.SetValue(100);
            slider.StartAnimation(true);
            slider.StopAnimation();

            slider.Layout(new Rectangle(0, 0, 40, 412));
            var canvas = (SKCanvasView)slider.Content;
            canvas.SendTouch(new SKTouchEventArgs(1, SKTouchAction.Pressed, new SKPoint(20, 6), true));
            canvas.SendTouch(new SKTouchEventArgs(1, SKTouchAction.Released, new SKPoint(20, 6), false));
            Assert.Equal(0, slider.Value);
            Assert.Equal(new[] { true, false }, started);
        }

        [Fact]
        public void ColorPickerSetValueOnlyMovesItWhileADragReportsValueAndColour()
        {
            var picker = new ColorSliderPicker { IsColorPicker = true, MaxColors = 100 };
            picker.Layout(new Rectangle(0, 0, 20, 220));
            SliderEventArgs reported = null;
            picker.ValueChanged += (s, e) => reported = e;

            picker.SetValue(150);
            Assert.Equal(100, picker.Value);
            Assert.Null(reported);

            var canvas = (SKCanvasView)picker.Content;
            canvas.SendTouch(new SKTouchEventArgs(1, SKTouchAction.Pressed, new SKPoint(10, 110), true));
            canvas.SendTouch(new SKTouchEventArgs(1, SKTouchAction.Released, new SKPoint(10, 110), false));
            Assert.Equal(50, reported.Value);
            var hue = SKColor.FromHsl(180, 100, 50);
            Assert.Equal(hue.Red, reported.SelectedColor.R);
        }

        [Fact]
        public void TheIntensityBarTakesTheWhiteTheTemperaturePickerShows()
        {
            var pickers = new PickersDynamicDimmerHue();
            pickers.WhiteTemperature.SetValue(0);
            pickers.UpdateSlideColors();
            Assert.Equal(ColorSliderPicker.WarmWhite.Blue, pickers.Intensity.B);
        }
    }
}
