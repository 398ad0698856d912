/*
 * Static helpers for a 24-hour circular gauge drawn in a unit circle. They normalise touch points
 * into the range -1 to 1 and test whether a point lies on the knob ring. They also set up a
 * centred, scaled canvas and convert between minutes, degrees and radians. Angles are in degrees
 * from 0 to 360, with midnight at 270 degrees, and one full lap equals 1440 minutes.
 */
using System;
using ByMeLib.ExtensionsAndUtils;
using SkiaSharp;
using Widgets;

namespace ClimaGauge
{
    public class GaugeUtils
    {
        public const float RadiusGoniometricCircle = 1;
        public const float MinutesInOneHour = 60;
        public const float StrokeWidthLineInGoniometricCircle = 0.005f;

        public const float MidnightAngle = 270;
        public const float AlmostMidnightAngle = 269.995f;
        public const float LapCorner = 360;
        public const int MinutesInADay = 1440;
        const float HalfLapCorner = LapCorner / 2;

        public static SKPoint GetNormalizedLocationInMinus1Plus1Range(SKPoint touchLocation, ByMeSkCanvasView view)
        {
            return Widgets.Common.SkiaUtil.GetNormalizedLocationInLowerUpperBoundRange(touchLocation, view, -1, 1);
        }

        /// <summary>
        /// True when the point lies in the ring between radius 0.5 and radius 1, both bounds
        /// included. For example, (0.6, 0) gives 0.36, which is inside, while (0.3, 0.3) gives
        /// 0.18, which is below 0.25 and outside.
        /// </summary>
        public static bool IsItARightKnobLocation(SKPoint touchLocation)
        {
            var (x, y) = (touchLocation.X, touchLocation.Y);
            var sumOfSqures = Math.Pow(x, 2) + Math.Pow(y, 2);

            return sumOfSqures >= Math.Pow(GaugeUtils.RadiusGoniometricCircle / 2, 2) && sumOfSqures <= Math.Pow(GaugeUtils.RadiusGoniometricCircle, 2);
        }
        
        /// <summary>
        /// After scaling by half the shorter side, radius 1 reaches the nearest edge. On a 400x300
        /// canvas the scale is 150.
        /// </summary>
        public static void CenterScaleRotateCanvas(SKCanvas canvas, int width, int height, float rotation, float dxDivider = 2f, float dyDivider = 2f)
        {
            canvas.Translate(width / dxDivider, height / dyDivider);
            canvas.Scale(Math.Min(width, height) / 2f);
            canvas.RotateDegrees(rotation);
        }
        
        /// <summary>
        /// Every minute equals 0.25 degrees. Positive minutes subtract from the angle and negative
        /// minutes add to it. For example, 270 and 60 minutes gives 255. The C# remainder keeps the
        /// sign, so 10 and 60 minutes gives -5.
        /// </summary>
        public static double AddDeltaAngleFromAStartAngleAndADeltaMinutes(double startAngle, int minutes)
        {
            var sign = minutes < 0 ? 1 : -1;
            var deltaAngle = sign * (Math.Abs(minutes) * LapCorner / MinutesInADay);
            var endAngle = (startAngle + deltaAngle) % LapCorner;

            return endAngle;
        }
        
        /// <summary>
        /// Returns the shortest separation between two angles. For example, 350 and 10 give (340 +
        /// 180) % 360 - 180 = -20, and the absolute value is 20.
        /// </summary>
        public static float AngleDifference(float x, float y, bool inDegrees = true)
        {
            float TAU = (float)(inDegrees ? LapCorner : 2 * Math.PI);
            var HALF_TAU = TAU / 2;
            
            return Math.Abs((((Math.Abs(x - y)) + HALF_TAU) % TAU) - HALF_TAU);
        }

        public static double ConvertToRadians(double degrees)
        {
            return Math.PI / (LapCorner / 2) * degrees;
        }
        
        /// <summary>
        /// Atan2 output lies between -π and π, which maps to -180 to 180 degrees. Negative results
        /// are then shifted up, so -π/2 becomes 270.
        /// </summary>
        public static double ConvertToDegrees(double radians)
        {
            return TransformNegativeAngleInPositiveAngle((float)(LapCorner / 2 / Math.PI * radians));
        }
        
        /// <summary>
        /// Adds 360 only once, so inputs below -360 stay negative.
        /// </summary>
        public static float TransformNegativeAngleInPositiveAngle(float calculatedAngle)
        {
            var threeSixty = LapCorner;
            var result = calculatedAngle;

            if (calculatedAngle < 0)
            {
                result = threeSixty + calculatedAngle;                
            }

            return result;
        }

        public static double CalculateAngleFromCoordinate(float x, float y)
        {
            return Math.Atan2(y, x);
        }

        public static double CalculateEndAngle(int minutes, double knobAngle)
        {
            return ConvertToRadians(AddDeltaAngleFromAStartAngleAndADeltaMinutes(ConvertToDegrees(knobAngle), minutes));
        }
        
        /// <summary>
        /// Values from 0 up to but not including 360 use the first mapping. Values up to 1440,
        /// including negative ones, use the second mapping. Anything above 1440 returns 0.
        /// </summary>
        public static float GetAngleFromMinutes(float minutes)
        {
            var lap = LapCorner;

            float knobAngle = 0;
            
            if (minutes >= 0 && minutes < lap )
            {
                knobAngle = (float) minutes
                    .NormalizeInRange(lap, LapCorner / 2 + LapCorner / 4, 360, 0);
            }
            else if (minutes <= 24 * 60)
            {
                knobAngle = (float) minutes
                    .NormalizeInRange(24 * 60, 0, LapCorner / 2 + LapCorner / 4, lap);
            }

            return knobAngle;
        }

        /// <summary>
        /// False only when the value is exactly 270.
        /// </summary>
        public static bool IsNotMidnight(int value)
        {
            return value < LapCorner / 2 + LapCorner / 4 || value > LapCorner / 2 + LapCorner / 4;
        }
    }
}
