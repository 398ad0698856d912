/*
 * Platform contract for device information and settings. It covers network addressing with DHCP or
 * static configuration, and hardware and software identity. It also covers screen size and
 * density, language, date and time, and silent mode. Changes to silent mode are announced through
 * IsSilentModeChanged.
 */
using System;
using System.Globalization;
using System.Threading.Tasks;

namespace ByMeLib.Interfaces
{
    public interface IDeviceInfoManager
    {
        string GetMacAddress();
        string GetIpAddress();
        string GetDhcpIpAddress();
        string GetStaticIpAddress();
        bool IsDhcpEnabled();
        string GetNetmask();
        string GetDnsServer();
        string GetNetworkGatewayIp();
        /// <summary>
        /// DNS servers come as an array, so a static configuration can carry more than one.
        /// </summary>
        void SetStaticNetworkConfiguration(string ipAddress, string netmaskString, string gatewayString, string[] dnsServer);
        void SetDhcpConfiguration();
        void SetCodecAudioParams();
        Task<bool> IsIpAddressNotUsed(string ipAddress);
        string GetSerialNumber();
        string GetDeviceName();
        string GetHardwareVersion();
        string GetSoftwareVersion();
        string GetOsVersion();
        DeviceType GetDeviceType();
        float GetDeviceWidth();
        float GetDeviceHeight();
        float GetDeviceScreenDensity();
        string GetPlatformSpecificLanguage();
        void SetLanguage(CultureInfo language);
        void SetSystemLanguage(CultureInfo language);
        /// <summary>
        /// The timezone is optional and defaults to null, and the date itself may be null.
        /// </summary>
        bool TrySetDateTime(DateTime? dateFromNtpServer, string timezone = null);
        event EventHandler<SilentModeChangedEventArgs> IsSilentModeChanged;
        bool GetIsSilent();
        void SetSilentMode(bool isSilent);
        void SetSilentSysBarIcon();
    }
}
