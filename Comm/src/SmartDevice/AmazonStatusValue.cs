/*
 * Connection status strings: not_configured, connected or error, all in lowercase snake case.
 */
namespace Comm.SmartDevice
{
    public readonly struct AmazonStatusValue
    {
        public const string NotConfigured = "not_configured";
        public const string Connected = "connected";
        public const string Error = "error";
    }
}
