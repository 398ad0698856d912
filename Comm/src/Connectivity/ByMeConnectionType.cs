namespace Comm.Connectivity
{
    /// <summary>
    /// Numeric values may be stored or compared, so existing numbers must not change.
    /// </summary>
    public enum ByMeConnectionType
    {
        None = 0,
        LAN = 1,
        Wifi = 2,
        Mobile = 3,
        // Other names the app's parts use.
        WiFi = Wifi,
        WAN = Mobile
    }
}
