/*
 * Wi-Fi security modes. WiFiNetwork.Image treats only OPEN as unprotected.
 */
namespace MelsaRel.Provisioning
{
	public enum WiFiSecurity
	{
		OPEN,
		WEP,
		WPAPSK,
		WPA2PSK,
		WPAWPA2PSK,
		WPA2Enterprise,
		WPA3PSK,
		WPA2WPA3PSK,
		WAPIPSK
	}
}
