using System.Linq;
using ByMeLib.DataModel;
using ByMeLib.Models.PhilipsHue;
using Realms;

namespace ByMeLib.Database
{
    public static partial class Queries
    {
        /// <summary>
        /// Which energy types the plant measures: electricity, gas, water and thermal energy, by
        /// index. Reads only, so it can run inside a write transaction.
        /// </summary>
        public static bool[] GetEnergyTypesAvailableInWriteTransaction(this Realm r) => new[]
        {
            r.GetElectricitySystemFunctions().Any() || r.GetElectricityMeasureSystemFunctions().Any() ||
            r.GetTelemetryEnergyMeasureSystemFunctions().Any() || r.GetTelemetryElectricityData().Any(),
            r.GetTelemetryGasSystemFunctions().Any(),
            r.GetTelemetryWaterSystemFunctions().Any(),
            GetTelemetryThermostatSystemFunctions(r).Any(),
        };

        /// <summary>The Philips Hue applications, as the lights function's application state lists them; null when none does.</summary>
        public static ApplicationHueList GetPhilipsHueApplicationList(this Realm r)
        {
            var json = GetLightsHue(r).AsEnumerable()
                                      .SelectMany(sf => sf.States)
                                      .FirstOrDefault(s => s.Sfetype == Constants.LightState.State_PhilipsHueApplication)?.Value;
            return string.IsNullOrEmpty(json) ? null : ApplicationHueList.Parse(json);
        }
    }
}
