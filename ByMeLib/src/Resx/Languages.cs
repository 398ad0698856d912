using System.Linq;
using System.Collections.Generic;
using System.Globalization;

namespace ByMeLib.Resx
{
    /// <summary>
    /// The app's language: the one in use, the one used when the device's language is not
    /// offered, and the ones offered.
    /// </summary>
    public static class Languages
    {
        public static CultureInfo DefaultCulture { get; } = new CultureInfo("en");

        public static IList<CultureInfo> AdmittedLanguages { get; } = new List<CultureInfo>
        {
            new CultureInfo("en"),
            new CultureInfo("it"),
            new CultureInfo("ar")
        };

        public static CultureInfo CurrentLanguage { get; set; } = DefaultCulture;

        /// <summary>A language the app no longer offers (not among the admitted ones).</summary>
        public static bool IsOldLanguage(string twoLetterName) =>
            AdmittedLanguages.All(c => c.TwoLetterISOLanguageName != twoLetterName);
    }
}
