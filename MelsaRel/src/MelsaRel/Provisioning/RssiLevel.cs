/*
 * Signal-strength buckets, weakest first. WiFiNetwork.Image embeds their numeric value in the
 * image name.
 */
namespace MelsaRel.Provisioning
{
	public enum RssiLevel
	{
		Low,
		Medium,
		High,
		Max
	}
}
