/*
 * Maps Philips Hue type codes to a display name and to an image resource name. Both maps are
 * read-only wrappers, and a code missing from a map makes its indexer throw, so TryGetValue is the
 * lookup for codes that may be unknown.
 */
using ByMeLib.Resx;
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;

namespace ByMeLib.Models.PhilipsHue
{
    public static class DictionaryHue
    {
        /// <summary>
        /// Each value is a function rather than a string, so the resource text is read at call time
        /// and follows the culture current at that moment.
        /// </summary>
        public static readonly IDictionary<string, Func<string>> MappingPhilipsHueTypeName = new ReadOnlyDictionary<string, Func<string>>(
            new Dictionary<string, Func<string>>()
            {
                {"1042", new Func<string>(() => AppResources.PhilipsSwitchName)},
                {"1043", new Func<string>(() => AppResources.PhilipsDimmerName)},
                {"1044", new Func<string>(() => AppResources.PhilipsDynamicDimmerName)},
                {"1045", new Func<string>(() => AppResources.PhilipsDimmerRgbName)},
                {"1046", new Func<string>(() => AppResources.PhilipsDynamicDimmerRgbName)},
            });

        /// <summary>
        /// Codes 1042 and 1043 share the same image.
        /// </summary>
        public static readonly IDictionary<string, string> MappingPhilipsHueTypeImage = new ReadOnlyDictionary<string, string>(
            new Dictionary<string, string>()
            {
                {"1042", "SS_PhLamp_OnOff" },
                {"1043", "SS_PhLamp_OnOff" },
                {"1044", "SS_PhLamp_Whi" },
                {"1045", "SS_PhLamp_RGB" },
                {"1046", "SS_PhLamp_RGBWhi" }
            });
    }
}
