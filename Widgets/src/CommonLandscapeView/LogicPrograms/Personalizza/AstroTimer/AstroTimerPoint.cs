/*
 * Astro timer points: dawn, sunset, and a duration.
 */
namespace Widgets.CommonLandscapeView.LogicPrograms.Personalizza.AstroTimer
{
    public enum AstroTimerPoint
    {
        Dawn,
        Sunset,
        Duration,
    }
}
