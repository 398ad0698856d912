/*
 * Maps Sunset, Dawn and Duration to their localized resource strings, and throws
 * ArgumentOutOfRangeException for any other value. List item names and offset descriptions are
 * built from it.
 */
using System;

namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.AstroTimer
{
    public static class AstroTimerPointExt
    {
        public static string Localize(this AstroTimerPoint point)
        {
            switch (point)
            {
                case AstroTimerPoint.Sunset: return ByMeLib.Resx.AppResources.Sunset;
                case AstroTimerPoint.Dawn:  return ByMeLib.Resx.AppResources.Dawn;
                case AstroTimerPoint.Duration: return ByMeLib.Resx.AppResources.Duration;
                default:
                    throw new ArgumentOutOfRangeException(nameof(point), point, null);
            }
        }
    }
}
