/*
 * Two status strings for a configuration document: sync or pending.
 */
namespace Comm.SmartDevice
{
    public readonly struct ConfDocStatusValue
    {
        public const string Sync = "sync";
        public const string Pending = "pending";
    }
}
