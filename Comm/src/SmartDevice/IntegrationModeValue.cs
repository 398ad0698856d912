/*
 * Integration mode strings: iot, smart or pro, all lowercase.
 */
namespace Comm.SmartDevice
{
    public readonly struct IntegrationModeValue
    {
        public const string IoT = "iot";
        public const string Smart = "smart";
        public const string Pro = "pro";
    }
}
