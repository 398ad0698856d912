/*
 * Supplies SkiaSharp color stops for a hue wheel, a warm-to-cold white scale and a white-to-black
 * intensity scale. It also converts HSL values in the 0 to 1 range into a System.Drawing.Color.
 */
using System;
using System.Collections.Generic;
using System.Drawing;
using SkiaSharp;

namespace ByMeLib.ExtensionsAndUtils
{
    public static class ColorUtils
    {
        /// <summary>
        /// Keys come from degrees 0 to 360 in 60-degree steps, passed through NormalizeInRange. The
        /// first and last entries are both pure red, so the gradient closes back on its starting
        /// color.
        /// </summary>
        public static Dictionary<float, SKColor> GetHueSkColorAccordingToHsvStandard()
        {
            Func<float, float> toNormalizedHue = degrees => MathUtils.NormalizeInRange(degrees, 360, 0, 1, 0);

            return new Dictionary<float, SKColor>
            {
                { toNormalizedHue(0), new SKColor(255,0,0)},
                { toNormalizedHue(60), new SKColor(255,255,0)},
                { toNormalizedHue(120), new SKColor(0,255,0)},
                { toNormalizedHue(180), new SKColor(0,255,255)},
                { toNormalizedHue(240), new SKColor(0,0,255)},
                { toNormalizedHue(300), new SKColor(255,0,255)},
                { toNormalizedHue(360), new SKColor(255, 0,0)}
            };
        }

        public static SKColor[] GetWhiteTemperatureColors()
        {
            return new SKColor[]
            {
                new SKColor(255, 223, 128),
                new SKColor(255,255,255),
                new SKColor(123, 190, 245),
            };
        }

        public static SKColor[] GetIntensityColors()
        {
            return new SKColor[]
            {
                new SKColor(255, 255, 255),
                new SKColor(57, 57, 57),
                new SKColor(0,0,0),
            };
        }

        /// <summary>
        /// A lightness of 0 skips all branches and gives black. A saturation of 0 gives a gray with
        /// each channel equal to l. For example, h=0, s=1, l=0.5 gives temp2=1 and temp1=0. Red
        /// samples at 1/3 and gets 1, green samples at 0 and gets 0, and blue samples at -1/3,
        /// wraps to 2/3 and gets 0, which yields (255,0,0).
        /// </summary>
        public static Color ColorFromHsl(double h, double s, double l)
        {
            double r = 0;
            double g = 0;
            double b = 0;

            if (l != 0)
            {
                if (s == 0)
                {
                    r = g = b = l;
                }
                else
                {
                    double temp2;
                    if (l < 0.5)
                        temp2 = l * (1.0 + s);
                    else
                        temp2 = l + s - (l * s);

                    double temp1 = 2.0 * l - temp2;

                    r = GetColorComponent(temp1, temp2, h + 1.0 / 3.0);
                    g = GetColorComponent(temp1, temp2, h);
                    b = GetColorComponent(temp1, temp2, h - 1.0 / 3.0);
                }
            }

            // The int cast truncates, so 0.5 becomes 127 rather than 128. Alpha is left at 255.
            return Color.FromArgb((int)(255 * r), (int)(255 * g), (int)(255 * b));
        }

        /// <summary>
        /// Wraps the hue offset into the 0 to 1 range with a single add or subtract of 1, then
        /// reads a piecewise linear curve. It rises from temp1 to temp2 over the first sixth, holds
        /// temp2 until one half, falls back by two thirds, then stays at temp1.
        /// </summary>
        private static double GetColorComponent(double temp1, double temp2, double temp3)
        {
            if (temp3 < 0.0)
                temp3 += 1.0;
            else if (temp3 > 1.0)
                temp3 -= 1.0;

            if (temp3 < 1.0 / 6.0)
                return temp1 + (temp2 - temp1) * 6.0 * temp3;
            else if (temp3 < 0.5)
                return temp2;
            else if (temp3 < 2.0 / 3.0)
                return temp1 + ((temp2 - temp1) * ((2.0 / 3.0) - temp3) * 6.0);
            return temp1;
        }
    }
}
