/*
 * Declares slider callbacks for settled and ongoing translation, direct value setting, and
 * ValueChanged and ValueChanging handlers exposed as settable properties rather than events.
 */
using System;

namespace Widgets.SimpleSlider
{
    public interface ISlider
    {
        void OnPositionChanged(double translation);
        void OnPositionChanging(double translation);
        void SetValue(double value);
        EventHandler<SliderEventArgs> ValueChanged { get; set; }
        EventHandler<SliderEventArgs> ValueChanging { get; set; }
    }
}
