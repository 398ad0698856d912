/*
 * Classifies device types: the three mts variants form one group, and that group plus both tablet
 * aspect ratios count as landscape.
 */
namespace ByMeLib
{
    public static class DeviceTypeExtension
    {
        public static bool IsMts(this DeviceType deviceType)
        {
            return deviceType == DeviceType.mts4 ||
                   deviceType == DeviceType.mts7 ||
                   deviceType == DeviceType.mts10;
        }

        public static bool IsLandscapeDevice(this DeviceType deviceType)
        {
            // Reuses IsMts, so any mts value is also landscape.
            return IsMts(deviceType) || deviceType == DeviceType.tablet4_3 || deviceType == DeviceType.tablet16_9;
        }
    }
}
