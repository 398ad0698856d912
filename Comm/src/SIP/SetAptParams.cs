/*
 * Single string constant naming the vm_timeout parameter key.
 */
namespace Comm.SIP
{
    public struct SetAptParams
    {
        public const string VmTimeout = "vm_timeout";
    }

}
