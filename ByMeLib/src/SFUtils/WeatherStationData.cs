/*
 * Turns raw weather-station state values into display strings and a weather icon. Each Retrieve
 * method finds the first state or command of a given system function whose Sfetype matches a fixed
 * tag. It returns the state's Value, or null when the function, its list or a match is absent. The
 * formatting methods parse such strings to double, convert them to the selected temperature unit
 * or from m/s to km/h, and format them with the current culture. RetrieveWeatherCondition combines
 * the raining, night and brightness states into a WeatherCondition.
 */
using Comm.Log;
using ByMeLib.DataModel;
using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Models.Weather;
using System;
using System.Linq;

namespace ByMeLib.SFUtils
{
    public static class WeatherStationData
    {
        /// <summary>
        /// Groups thousands and keeps at most one decimal digit, rounding the rest: 1234.56 becomes
        /// "1,234.6" in an English culture, and 3.0 becomes "3".
        /// </summary>
        private const string DOUBLE_STRING_FORMAT = "#,#0.#";
        /// <summary>
        /// Lux values get no decimal digits, so 12345.6 is rounded to "12,346".
        /// </summary>
        private const string DOUBLE_LUX_STRING_FORMAT = "#,#0";

        /// <summary>
        /// The setting is read again on every access, so a change of unit takes effect on the next
        /// call with no cached state to reset.
        /// </summary>
        public static bool IsCelsiusUnit => ByMeLibUtils.IsCelsiusDegreesSelected();
        public static string CurrentTemperatureUnit =>
           IsCelsiusUnit
                ? Resx.AppResources.TemperatureCelsiusUnitMeasure
                : Resx.AppResources.TemperatureFahrenheitUniteMeasure;

        /// <summary>
        /// The string is parsed to double, passed through the metres-per-second to km/h conversion,
        /// then formatted with one optional decimal in the current culture.
        /// </summary>
        public static string WindSpeedByKilometersPerHour(string value) =>
            ByMeLibUtils.ConvertMetersPerSecondToKmsPerHour(ByMeLibUtils.ConvertToDoubleValue(value)).ToString(
                DOUBLE_STRING_FORMAT, System.Globalization.CultureInfo.CurrentCulture);

        /// <summary>
        /// Values are taken as Celsius and converted only when Fahrenheit is selected. Both
        /// branches share the one-decimal format, so in Celsius 21.46 is shown as "21.5".
        /// </summary>
        public static string TemperatureByCurrentTemperatureUnit(string value)
        {
            if (!IsCelsiusUnit)
            {
                return (Comm.Common.Utils.ToFahrenheit(ByMeLibUtils.ConvertToDoubleValue(value)))
                    .ToString(DOUBLE_STRING_FORMAT, System.Globalization.CultureInfo.CurrentCulture);
            }

            return ByMeLibUtils.ConvertToDoubleValue(value)
                .ToString(DOUBLE_STRING_FORMAT, System.Globalization.CultureInfo.CurrentCulture);
        }

        /// <summary>
        /// Unlike TemperatureByCurrentTemperatureUnit, the fraction is dropped toward zero after
        /// any Fahrenheit conversion. So 21.9 shows as "21" and -3.7 as "-3", and the format's
        /// optional decimal never prints.
        /// </summary>
        public static string TruncatedTemperatureByCurrentTemperatureUnit(string value)
        {
            if (!IsCelsiusUnit)
            {
                return (Math.Truncate(Comm.Common.Utils.ToFahrenheit(ByMeLibUtils.ConvertToDoubleValue(value))))
                    .ToString(DOUBLE_STRING_FORMAT, System.Globalization.CultureInfo.CurrentCulture);
            }

            return Math.Truncate(ByMeLibUtils.ConvertToDoubleValue(value))
                .ToString(DOUBLE_STRING_FORMAT, System.Globalization.CultureInfo.CurrentCulture);
        }

        public static string LuminosityByCulture(string value) =>
            ByMeLibUtils.ConvertToDoubleValue(value).ToString(DOUBLE_LUX_STRING_FORMAT, System.Globalization.CultureInfo.CurrentCulture);

        /// <summary>
        /// These checks lower-case the text, remove every space and compare exactly, so "Raining"
        /// and " RAIN ING " both match. A null argument throws, so callers test for null first.
        /// </summary>
        public static bool IsItRaining(string rainingState) => rainingState.ToLower().Trim().Replace(" ", "").Equals("raining");
        public static bool IsItNight(string nightState) => nightState.ToLower().Trim().Replace(" ", "").Equals("night");
        public static bool IsItBright(string brightnessState) => brightnessState.ToLower().Trim().Replace(" ", "").Equals("on");

        /// <summary>
        /// Only the first state with a matching tag is used; any later duplicates are ignored.
        /// </summary>
        public static string RetrieveCurrentTemperature(ISystemFunction weatherStationSf) =>
                weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_SensorTemperature")?.Value;
        public static string RetrieveCurrentWindSpeed(ISystemFunction weatherStationSf) =>
                weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_WindSpeed")?.Value;
        public static string RetrieveCurrentBrightness(ISystemFunction weatherStationSf) =>
                weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_Luminosity")?.Value;
        public static string RetrieveDailyMinTemperature(ISystemFunction weatherStationSf) =>
                weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_SensorTemperatureMin")?.Value;
        public static string RetrieveDailyMaxTemperature(ISystemFunction weatherStationSf) =>
                weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_SensorTemperatureMax")?.Value;
        public static string RetrieveDailyMaxWindSpeed(ISystemFunction weatherStationSf) =>
                weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_WindSpeedMax")?.Value;
        public static string RetrieveAbsMinTemperature(ISystemFunction weatherStationSf) =>
                weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_AbsoluteSensorTemperatureMin")?.Value;
        public static string RetrieveAbsMaxTemperature(ISystemFunction weatherStationSf) =>
                weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_AbsoluteSensorTemperatureMax")?.Value;
        public static string RetrieveAbsMaxWindSpeed(ISystemFunction weatherStationSf) =>
                weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_AbsoluteWindSpeedMax")?.Value;
        /// <summary>
        /// Uses the same lookup as the state readers but over Commands, returning the whole
        /// ActionCommand rather than a value.
        /// </summary>
        public static ActionCommand RetrieveAbsResetCommand(ISystemFunction weatherStationSf) =>
                weatherStationSf?.Commands?.FirstOrDefault(state => state.Sfetype == "SFE_Cmd_AbsoluteReset");


        /// <summary>
        /// Gives null and logs an error unless all three states (raining, night and brightness
        /// output) are present.
        /// </summary>
        public static WeatherCondition RetrieveWeatherCondition(ISystemFunction weatherStationSf)
        {
            var isRaining = weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_ItsRaining")?.Value;
            var isNight = weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_ItsNight")?.Value;
            var brightness = weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_BrightnessOutput1")?.Value;
            var description = weatherStationSf?.States?.FirstOrDefault(state => state.Sfetype == "SFE_State_ItsRaining")?.Value;
            // The description depends only on the rain state, so a dry night gets the no-rain text
            // while its icon is the night icon.
            description = description != null && IsItRaining(description) ? Resx.AppResources.WeatherRaining : Resx.AppResources.WeatherNoRaining;

            if (isRaining != null && isNight != null && brightness != null)
            {
                // The order of checks sets precedence: rain beats night, and night beats
                // brightness, so a rainy night shows the rain icon. With none true, the cloud icon
                // is used.
                if (IsItRaining(isRaining)) return new WeatherCondition(WeatherIcons.GetIconByWeather(WeatherIcon.Rain), description);
                if (IsItNight(isNight)) return new WeatherCondition(WeatherIcons.GetIconByWeather(WeatherIcon.Night), description);
                if (IsItBright(brightness)) return new WeatherCondition(WeatherIcons.GetIconByWeather(WeatherIcon.Sun), description);
                return new WeatherCondition(WeatherIcons.GetIconByWeather(WeatherIcon.Cloud), description);
            }
            LogBroker.Instance.TraceError("WEATHER_STATION_WIDGET: No Weather state condition found!");
            return null;
        }

    }
}
