/*
 * The four weather icons: sun, rain, cloud and night.
 */
namespace ByMeLib.Models.Weather
{
    public enum WeatherIcon
    {
        Sun,
        Rain,
        Cloud,
        Night
    }
}
