/*
 * A contact entry pairing a display name with a SIP id.
 */
namespace Comm.SIP
{
    public class ContactPCL
    {
        public string DisplayName { get; set; }

        public string SipId { get; set; }
    }
}
