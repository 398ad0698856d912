/*
 * Wi-Fi configuration result strings: OK or SSID_NOT_REACHABLE.
 */
namespace Comm.SmartDevice
{
    public readonly struct SetWiFiConfigErrorValue
    {
        public const string Ok = "OK";
        public const string NotReachable = "SSID_NOT_REACHABLE";
    }
}
