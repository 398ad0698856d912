using System;
using System.Collections.Generic;
using Widgets.SimpleSlider;
using Xunit;

namespace MobileByMe.Tests.Widgets
{
    public class SliderTests
    {
        class RecordingSlider : ISlider
        {
            public readonly List<double> Positions = new List<double>();
            public void OnPositionChanged(double translation) => Positions.Add(translation);
            public void OnPositionChanging(double translation) { }
            public void SetValue(double value) { }
            public EventHandler<SliderEventArgs> ValueChanged { get; set; }
            public EventHandler<SliderEventArgs> ValueChanging { get; set; }
        }

        [Fact]
        public void KnobMovesToTheShareOfTheTrackAndIgnoresPositionsOutsideIt()
        {
            var slider = new RecordingSlider();
            var knob = new HorizontalKnobContainer { TotalWidthBoundary = 200, WidthBoundary = 150, Slider = slider };

            knob.SetPosition(0.5);
            Assert.Equal(100, knob.TranslationX);

            knob.SetPosition(1.5);  // not a share of the track
            knob.SetPosition(0.9);  // 180 lies past the knob's boundary
            Assert.Equal(100, knob.TranslationX);
            Assert.Equal(new[] { 100d }, slider.Positions);
        }
    }
}
