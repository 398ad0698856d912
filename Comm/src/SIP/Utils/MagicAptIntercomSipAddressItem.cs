/*
 * Struct wrapping one SIP address string in its sipAddress property.
 */
namespace Comm.SIP.Utils
{
	public struct MagicAptIntercomSipAddressItem
	{
		public string sipAddress { get; set; }
	}
}
