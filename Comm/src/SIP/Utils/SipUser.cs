/*
 * Pairs a Duid string with a user's name.
 */
namespace Comm.SIP.Utils
{
    public class SipUser
    {
        public string Duid { get; set; }
        public string Name { get; set; }
    }
}
