/*
 * Holds the MyAptSga SIP id, a referee SIP id and a domain.
 */
namespace Comm.SIP
{
    public struct MessengerParams
    {
        public string MyAptSgaSipId { get; set; }

        public string RefereeSipId { get; set; }

        public string UseDomain { get; set; }
    }
}
