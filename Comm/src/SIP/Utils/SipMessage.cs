/*
 * One SIP text message: id, recipient, text, integer state and long date, plus Panda and Koala
 * strings.
 */
namespace Comm.SIP.Utils
{
    public class SipMessage
    {
        public string MessageId { get; set; }
        public string Recipient { get; set; }
        public string Text { get; set; }
        public int State { get; set; }
        public long Date { get; set; }
        public string Panda { get; set; }
        public string Koala { get; set; }
    }
}
