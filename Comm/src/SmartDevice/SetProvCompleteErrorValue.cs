/*
 * Result strings: OK, or MISSING_DATA, which lacks any ERR_ prefix.
 */
namespace Comm.SmartDevice
{
    public readonly struct SetProvCompleteErrorValue
    {
        public const string Ok = "OK";
        public const string MissingData = "MISSING_DATA";
    }
}
