/*
 * Slider event data: a numeric value and a selected colour held as three byte channels, each 0 to
 * 255.
 */
using System;

namespace Widgets.SimpleSlider
{
    public class SliderEventArgs: EventArgs
    {
        public double Value { get; set; }
        public ColorRGB SelectedColor { get; set; }
    }

    public class ColorRGB
    {
        public Byte R { get; set; }
        public Byte G { get; set; }
        public Byte B { get; set; }

        /// <summary>
        /// Parameters shadow the property names, so "this." is needed to assign the properties.
        /// </summary>
        public ColorRGB(Byte R, Byte G, Byte B)
        {
            this.R = R;
            this.G = G;
            this.B = B;
        }
    }

}
