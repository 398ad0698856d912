/*
 * Configuration progress strings, moving from not_configured through in_progress to configured.
 */
namespace Comm.SmartDevice
{
    public readonly struct ConfigStatusValue
    {
        public const string NotConfigured = "not_configured";
        public const string InProgress = "in_progress";
        public const string Configured = "configured";
    }
}
