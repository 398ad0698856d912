/*
 * Error kinds, covering connectivity, mDNS discovery, websocket and IP connector failures.
 */
namespace ByMeLib.Services
{
	public enum ByMeError
	{
		NoConnectivity,
		NotFoundOnMdns,
		Websocket,
		IpConnectorError
	}
}
