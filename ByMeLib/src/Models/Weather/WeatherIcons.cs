/*
 * Holds an icon and condition pair, and maps WeatherIcon values to image resource names.
 */
using Comm.Log;

namespace ByMeLib.Models.Weather
{
    public class WeatherCondition
    {
        public WeatherCondition(string icon, string condition)
        {
            Icon = icon;
            Condition = condition;
        }

        public string Icon { get; set; }

        public string Condition { get; set; }
    }

    public static class WeatherIcons
    {
        /// <summary>
        /// Sun and Rain map to day images, Cloud and Night map to night images.
        /// </summary>
        public static string GetIconByWeather(WeatherIcon weatherIcon)
        {
            switch (weatherIcon)
            {
                case WeatherIcon.Sun:
                    return "home_KNX_giorno_no";
              
                case WeatherIcon.Rain:
                    return "home_KNX_giorno_pi";

                case WeatherIcon.Cloud:
                    return "home_KNX_notte_pi";

                case WeatherIcon.Night:
                    return "home_KNX_notte_no";

                default:
                    // Any other value logs a warning and returns an empty name instead of
                    // throwing.
                    LogBroker.Instance.TraceWarning(string.Format("WeatherIcons: weatherIcon selected does NOT exist! [{0}]", weatherIcon));
                    return "";
            }
        }
    }
}
