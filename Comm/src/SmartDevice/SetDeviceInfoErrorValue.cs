/*
 * Result strings for a set-device-info reply: OK for success, otherwise an ERR_-prefixed reason
 * such as already configured or bad data.
 */
namespace Comm.SmartDevice
{
    public readonly struct SetDeviceInfoErrorValue
    {
        public const string Ok = "OK";
        public const string DeviceAlreadyConfigured = "ERR_DEVICE_ALREADY_CONFIGURED";
        public const string MissingData = "ERR_MISSING_DATA";
        public const string MalformedData = "ERR_MALFORMED_DATA";
        public const string ValueNotSupported = "ERR_VALUE_NOT_SUPPORTED";
    }
}
