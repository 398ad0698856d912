/*
 * Struct pairing a display name with a SIP address string.
 */
namespace Comm.SIP.Utils
{
	public struct SipXferAddressItem
	{
		public string DisplayName { get; set; }

		public string SipAddress { get; set; }
	}
}
