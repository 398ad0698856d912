/*
 * Tells whether a setting item belongs to the plant or to a device.
 */
namespace ByMeLib.DataModel
{
	public enum SettingItemType
	{
		Plant,
		Device
	}
}
