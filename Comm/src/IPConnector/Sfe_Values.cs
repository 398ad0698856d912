/*
 * String literals for setting values: mode words, enable and disable spellings, on and off, plus a
 * JSON document listing timezone choices.
 */
namespace Comm.IPConnector
{
    public struct Sfe_Values
    {
        public const string AUTO = "Auto";
        public const string MANUAL = "Manual";
        public const string CLIENT = "Client";
        public const string SERVER = "Server";
        /// <summary>
        /// A JSON object whose timezones array holds five objects, each with a single tz string.
        /// </summary>
        public const string TIMEZONES = "{\"timezones\":[{\"tz\":\"Europe/Rome\"},{\"tz\":\"America/Argentina/Cordoba\"},{\"tz\":\"GMT+1\"},{\"tz\":\"GMT+/-XXXX\"},{\"tz\":\"OTHERS\"}]}";
        public const string ENABLE = "Enable";
        public const string ENABLED = "Enabled";
        public const string DISABLE = "Disable";
        public const string DISABLED = "Disabled";
        public const string ON = "On";
        public const string OFF = "Off";
    }
}
