/*
 * Holds a slider knob view and moves it vertically to a fraction of TotalHeightBoundary.
 */
using Xamarin.Forms;

namespace Widgets.SimpleSlider
{
    public class VerticalKnobContainer : ByMeContentView
    {
        public double TotalHeightBoundary
        {
            get;
            set;
        }

        public double WidthBoundary
        {
            get;
            set;
        }

        public double HeightBoundary
        {
            get;
            set;
        }

        public ISlider Slider
        {
            get;
            set;
        }

        public VerticalKnobContainer()
        {
        }

        public void SetPosition(double percentage)
        {
            // Values outside 0 to 1 are ignored, so the knob stays put.
            if (percentage >= 0 && percentage <= 1)
            {
                // For example, 0.25 with a boundary of 200 moves the knob to Y offset 50 in 1
                // millisecond.
                this.TranslateTo(0, percentage * TotalHeightBoundary, 1);
            }
        }
    }
}
