/*
 * Mutable record of one SIP call: caller, direction, status, ids, start time, media id, domain and
 * refer id; CallArgs sets IsVideoEnabled on it.
 */
namespace Comm.SIP
{
    public class CallPCL
    {
        public string UsernameCaller { get; set; } //CALLER

        public bool IsVideoEnabled { get; set; }

        public bool IsDirectionIncoming { get; set; }

        public CallStatusPCL CallStatus { get; set; }

        public string CallId { get; set; }

        public string FromSipId { get; set; }

        public long StartDate { get; set; }

        public string MediaSipId { get; set; }

        public string Domain { get; set; }

        public string ReferCallId { get; set; }
    }
}
