using ByMeLib.ExtensionsAndUtils;
using ByMeLib.Resx;

namespace ByMeLib.Extension
{
    public static class ExtensionHelper
    {
        /// <summary>
        /// The temperature unit the plant shows: Celsius unless Fahrenheit is chosen.
        /// </summary>
        public static string GetUnitMeasureConvertedTemperature() =>
            ByMeLibUtils.IsCelsiusDegreesSelected()
                ? AppResources.TemperatureCelsiusUnitMeasure
                : AppResources.TemperatureFahrenheitUniteMeasure;
    }
}
